using UnityEngine;

public class CamScript : MonoBehaviour
{
    public float speed = 1.0f;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            speed = 90.0f;
        }
        // deltaTime makes speed degrees per second; 90 gives a quarter turn.
        transform.Rotate(Vector3.up * speed * Time.deltaTime);
    }
}
