/*
 * Relays a call to another object by sending it a named message, passing _functionValue as the
 * argument unless that value equals 993535, in which case no argument is sent.
 */
using UnityEngine;

public class FindObject : MonoBehaviour {

    public GameObject _object;
    public string _functionName;
    public int _functionValue;

    public void Action()
    {
        if(_functionValue == 993535) _object.transform.SendMessage(_functionName);      
        else _object.transform.SendMessage(_functionName, _functionValue);
    }
}
