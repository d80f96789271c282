/*
 * Sets a shared material's colour and stores the colour's name in PlayerPrefs under "Colors". On
 * start it restores one of four named colours, and Cloth objects call SetColor to change it.
 */
using UnityEngine;

public class ClothColor : MonoBehaviour {
	
	public Material mesh;
	private string _name;
	public Color32 GreenColor;
	public Color32 BlueColor;
	public Color32 OrangeColor;
	public Color32 YellowColor;
	// Use this for initialization
	void Start () 
	{
        if (PlayerPrefs.HasKey("Colors"))
        {
            _name = PlayerPrefs.GetString("Colors");
            // A missing key or an unrecognised stored name leaves the material's current colour
            // untouched.
            if (_name == "Green")
            {
                SetColor(GreenColor, "Green");
            }
            else if (_name == "Yellow")
            {
                SetColor(YellowColor, "Yellow");
            }
            else if (_name == "Orange")
            {
                SetColor(OrangeColor, "Orange");
            }
            else if (_name == "Blue")
            {
                SetColor(BlueColor, "Blue");
            }
        }
	}
	public void SetColor(Color32 _color, string _name)
	{
		mesh.color = _color;
		// Every call stores the name, including the restoring calls made from Start.
		PlayerPrefs.SetString("Colors", _name);
	}
}
