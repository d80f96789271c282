/*
 * Turns every Behaviour in scripts on or off together, with one loop in each method.
 */
using UnityEngine;

public class MonoBehEditor : MonoBehaviour
{

    public Behaviour[] scripts;

    public void AllEnable(){
        for(int i=0;i<scripts.Length;i++){
            scripts[i].enabled=true;
        }
    }

    public void AllDisable(){
        for(int i=0;i<scripts.Length;i++){
            scripts[i].enabled=false;
        }
    }
}
