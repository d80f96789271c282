/*
 * When its Action is triggered, applies this object's colour and name to the shared ClothColor.
 */
using UnityEngine;

public class Cloth : MonoBehaviour {
	public Color32 _color;
	public ClothColor _cloth;
	public string _name;
	public void Action()
	{
		SetClothColor();
	}
	void SetClothColor()
	{
		_cloth.SetColor(_color, _name);
	}
}
