/*
 * Moves a 2D cursor in local space by adding up mouse axis input scaled by a sensitivity, clamped
 * to a screen-shaped area, and eases a separate mouse model toward each frame's motion. On press,
 * a 2D raycast from the cursor finds the object under it and acts on its tag: it sends messages
 * for settings, apps and actions, or, for an xEditor object, parents it to the cursor so it drags
 * along until release puts it back under folders. Every press plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseScript : MonoBehaviour {

    public Slider _slider;

    float mouseX;
    float mouseY;
    float mouseSensitivity = 15;
    float _mouseX;
    float _mouseY;

    public AudioClip clickSnd;
    AudioSource aSource;
    Vector3 offset;
    public Transform folders,mouseObj;
    Vector3 mouseObjPos;

    private void Start()
    {
        aSource = GameObject.FindGameObjectWithTag("MainSound").GetComponent<AudioSource>();
    }

    public void SetSens(float _s)
    {
        // _s is a step, not a new value; for example, 98 + 5 clamps to 100. The slider is then
        // updated to show the result.
        mouseSensitivity += _s;
        if (mouseSensitivity < 5) mouseSensitivity = 5;
        if (mouseSensitivity > 100) mouseSensitivity = 100;
        _slider.value = mouseSensitivity;
    }

    void Update()
    {
        if(Input.GetButtonDown("Fire1"))
        {
            RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.forward, 120);
            if (hit.collider != null)
            {
                if(hit.transform.tag == "xVolume") hit.transform.SendMessage("Action","Volume");
                if (hit.transform.tag == "xSens") hit.transform.SendMessage("Action", "Sens");
                if (hit.transform.tag == "xOption") hit.transform.SendMessage("Action", "Option");
                if (hit.transform.tag == "xEditor") hit.transform.SetParent(transform);
                if (hit.transform.tag == "xApp") hit.transform.SendMessage("OpenFile");
                if (hit.transform.tag == "xAppClose") hit.transform.SendMessage("CloseFile");
                if (hit.transform.tag == "xAction") hit.transform.SendMessage("Action");
            }
            aSource.PlayOneShot(clickSnd,0.1f);
        }
        if (Input.GetButtonUp("Fire1"))
        {
            RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.forward, 120);
            if (hit.collider != null)
            {
                // The object is returned to folders only if the release ray still hits an xEditor
                // object.
                if (hit.transform.tag == "xEditor") hit.transform.SetParent(folders.transform);
            }
        }

            mouseX += Input.GetAxis("Mouse X") * mouseSensitivity;
            mouseY += Input.GetAxis("Mouse Y") * mouseSensitivity; 
            // The model's target comes from this frame's raw motion rather than the running total,
            // so it eases back toward rest when the mouse stops.
            mouseObjPos = new Vector3(-Input.GetAxis("Mouse Y") / 50, 0, Input.GetAxis("Mouse X") / 35);
            mouseObj.localPosition = Vector3.Lerp(mouseObj.localPosition, mouseObjPos, 1.5f * Time.deltaTime);

        mouseX = Mathf.Clamp(mouseX, -1050, 1030);
        // The vertical range depends on x: at x of 270 or more, the top limit drops from 770 to
        // 580.
        if(transform.localPosition.x < 270)mouseY = Mathf.Clamp(mouseY, -720, 770);
        else mouseY = Mathf.Clamp(mouseY, -750, 580);

        transform.localPosition = new Vector2(mouseX,mouseY);
    }
}
