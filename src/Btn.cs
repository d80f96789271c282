/*
 * Logs a message each time the mouse pointer enters this object's collider.
 */
using UnityEngine;

public class Btn:MonoBehaviour
{
    private void OnMouseEnter()
    {
        CLICK();
    }
    public void CLICK()
    {
        Debug.Log("Work");
    }
}
