/*
 * Passes an animation event's string argument to the target as a message name.
 */
using UnityEngine;

public class SendFuctionByAnimEvent : MonoBehaviour
{
    public GameObject _object;

    public void Action(string _name)
    {
        _object.SendMessage(_name);
    }
}
