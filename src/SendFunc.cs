/*
 * Sends the configured messages to the target whenever this object is enabled or disabled.
 */
using UnityEngine;

public class SendFunc : MonoBehaviour
{
    public GameObject _object;
    public string EnableFunction;
    public string DisableFunction;

    void OnEnable()
    {
        _object.SendMessage(EnableFunction);
    }

    void OnDisable()
    {
        _object.SendMessage(DisableFunction);
    }
}
