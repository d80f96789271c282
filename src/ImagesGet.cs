/*
 * Loads every .jpg and .png file from an Images folder in the working directory into textures at
 * start, and shows the current one as a preview sprite. NextImage and BackImage step through the
 * textures with wraparound. SetImage puts the current texture on every assigned renderer as both
 * its main texture and its emission map. If nothing loads, the app icon is hidden and the preview
 * is left unset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class ImagesGet : MonoBehaviour {

    public GameObject ImgAppIcon;

    public List<string> Files = new List<string>();
    public List<Texture2D> typTexture =new List<Texture2D>();

    string _path;

    public Image PreviewImage;
    public Renderer[] _render;

    /// <summary>
    /// Index into typTexture that the preview, SetImage and both step methods share; it starts at
    /// 0.
    /// </summary>
    int CurrentImgState;

    private void Start()
    {
        _path = Directory.GetCurrentDirectory() + "/Images";

        // A missing Images folder counts as an empty one.
        string[] files = Directory.Exists(_path) ? Directory.GetFiles(_path) : new string[0];

        if (files.Length == 0)
        {
            Debug.Log("No files");
            ImgAppIcon.SetActive(false);
            return;
        }

        for (int i = 0; i < files.Length; i++)
        {
            // The suffix check is case-sensitive, so files ending in .JPG or .PNG are skipped.
            if (files[i].EndsWith(".jpg") || files[i].EndsWith(".png"))
            {
                Files.Add(files[i]);
                // LoadImage resizes the texture to the decoded image, so the 1280x720 size is only
                // initial.
                Texture2D tex = new Texture2D(1280, 720);
                tex.LoadImage(File.ReadAllBytes(files[i]));
                typTexture.Add(tex);
            }
        }

        if (typTexture.Count == 0)
        {
            Debug.Log("No files");
            ImgAppIcon.SetActive(false);
            return;
        }

        // The sprite covers the whole texture, with its pivot at the bottom-left corner (0,0).
        PreviewImage.sprite = Sprite.Create(typTexture[CurrentImgState], new Rect(0, 0, typTexture[CurrentImgState].width, typTexture[CurrentImgState].height), new Vector2());
    }


    public void AddTextures(Texture2D _tex)
    {
        typTexture.Add(_tex);
    }

    public void SetImage()
    {
        for (int i = 0; i < _render.Length; i++)
        {
            _render[i].material.mainTexture = typTexture[CurrentImgState];
            // A white base color leaves the texture untinted, and the near-white emission makes
            // the image appear lit.
            _render[i].material.color = Color.white;
            _render[i].material.SetColor("_EmissionColor", new Color32(230, 230, 230, 255));
            _render[i].material.SetTexture("_EmissionMap", typTexture[CurrentImgState]);
        }
    }

    public void NextImage()
    {
        CurrentImgState++;

        // With 3 images, index 2 + 1 = 3 wraps to 0.
        if(CurrentImgState >= typTexture.Count)
        {
            CurrentImgState = 0;
        }

        PreviewImage.sprite = Sprite.Create(typTexture[CurrentImgState], new Rect(0, 0, typTexture[CurrentImgState].width, typTexture[CurrentImgState].height), new Vector2());
    }

    public void BackImage()
    {
        CurrentImgState--;

        if (CurrentImgState < 0)
        {
            // With 3 images, index 0 - 1 = -1 wraps to 2.
            CurrentImgState = typTexture.Count - 1;
        }

        PreviewImage.sprite = Sprite.Create(typTexture[CurrentImgState], new Rect(0, 0, typTexture[CurrentImgState].width, typTexture[CurrentImgState].height), new Vector2());
    }

    public void OpenImageFile()
    {
        Application.OpenURL(_path);
    }
}
