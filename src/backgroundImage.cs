using UnityEngine;
using Microsoft.Win32;
using System.IO;

/// <summary>
/// Puts the current Windows desktop wallpaper on the listed renderers, or defaultTexture when none
/// is set.
/// </summary>
public class backgroundImage : MonoBehaviour
{
    public Texture defaultTexture;
    public Renderer[] _render;

    string _path;

    public ImagesGet _img;

    // Use this for initialization
    void Start()
    {
        SetBackgroundImage();
    }

    void SetBackgroundImage()
    {
        // Reads the wallpaper path under HKEY_CURRENT_USER. It falls back to string.Empty when the
        // value is missing.
        _path = Registry.GetValue("HKEY_CURRENT_USER\\Control Panel\\Desktop", "Wallpaper", string.Empty).ToString();

        // LoadImage resizes the texture to the image's own size. 1280x720 is only the starting
        // size. A wallpaper file that is gone or can't be decoded gives the default texture.
        var tex = new Texture2D(1280, 720);
        if (_path != string.Empty && File.Exists(_path) && tex.LoadImage(File.ReadAllBytes(_path)))
        {
			
            for (int i = 0; i < _render.Length;i++){
                _render[i].material.mainTexture = tex;
                _render[i].material.color = Color.white;
                // The same texture goes into the emission map, so the surface shows the image lit.
                _render[i].material.SetColor("_EmissionColor", new Color32(230, 230, 230, 255));
                _render[i].material.SetTexture("_EmissionMap", tex);
            }

            // Only a loaded wallpaper is handed to _img. The default texture is not.
            _img.AddTextures(tex);
        }
        else
        {
            for (int i = 0; i < _render.Length; i++)
            {
                _render[i].material.color = Color.white;
                _render[i].material.mainTexture = defaultTexture;
                _render[i].material.SetColor("_EmissionColor", new Color32(230, 230, 230, 255));
                _render[i].material.SetTexture("_EmissionMap", defaultTexture);
            }
        }
    }

}
