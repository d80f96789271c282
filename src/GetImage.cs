/*
 * At start, loads an image file from _path and puts the same texture on three raw image monitors,
 * enabling them. An empty path leaves the monitors unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class GetImage : MonoBehaviour {
	public string _path;
	public RawImage monitor1;

	public RawImage monitor2;

	public RawImage monitor3;
	void Start ()
	{
		GettingImage();
	}

	void GettingImage()
	{
        if (_path != string.Empty)
        {
            Texture2D tex = new Texture2D(1920, 1080); //набросок текстуры

            // LoadImage resizes the texture to the file's own dimensions.
            tex.LoadImage(File.ReadAllBytes(_path)); //загрузка из каталога

            monitor1.texture = tex;

            monitor1.enabled = true;

            monitor2.texture = tex;

            monitor2.enabled = true;

            monitor3.texture = tex;

            monitor3.enabled = true;
        }
    }
}
