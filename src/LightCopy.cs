/*
 * Switches two lights together and keeps the button rotation and every lamp material in step,
 * saving the state under SAVENAME. Setting _intensity writes both lights and calls lamp. Reading
 * it also calls lamp, so Save refreshes the visuals as well.
 */
using UnityEngine;

public class LightCopy : MonoBehaviour
{
	private bool LightEnabled;
	public Light _lightX;
	public Light _lightY;
	public Transform button;
	public GameObject[] _lamps;
	public Material _EnabledMaterial;
	public Material _DisabledMaterial;
	AudioSource aSource;
	public AudioClip sound;

	public string SAVENAME = string.Empty;

	void Start()
	{
		aSource = GetComponent<AudioSource>();
		Load();
	}

	/// <summary>
	/// Forces the off state without playing the click sound.
	/// </summary>
	public void EventOFF()
    {
		LightEnabled = false;
        SwitchOn(LightEnabled);
		Save();
	}

	public void Action()
	{
        Switcher();
	}
 
	void Switcher()
	{
		LightEnabled = !LightEnabled;
		aSource.PlayOneShot(sound, 1);

		SwitchOn(LightEnabled);
		Save();
	}
 
	void SwitchOn(bool _enabled)
	{
		if(_enabled)
		_intensity = 1;
		else
		_intensity = 0;
	}
 
	public float _intensity
	{
		set
		{
			_lightX.intensity = value;
			_lightY.intensity = value;
			lamp();
		}
		get
		{
			lamp();
			return _lightX.intensity;
		}
	}
 
	/// <summary>
	/// The visuals follow _lightX only. An intensity of exactly 0 gives the off button angle (-87
	/// on X) and the disabled material. Any other value gives -92 and the enabled material.
	/// </summary>
	void lamp()
	{
		if(_lightX.intensity == 0f)
		{
			button.localRotation = Quaternion.Euler(-87, 90, -90);
			for (int i = 0; i < _lamps.Length; i++)
			{
				_lamps[i].GetComponent<MeshRenderer>().material = _DisabledMaterial;
			}
		}
		else
		{
			button.localRotation = Quaternion.Euler(-92, 90, -90);
			for (int i = 0; i < _lamps.Length; i++)
			{
				_lamps[i].GetComponent<MeshRenderer>().material = _EnabledMaterial;
			}
		}
	}

	void Save()
	{
		PlayerPrefs.SetFloat(SAVENAME + "i", _intensity);

		if (LightEnabled)
			PlayerPrefs.SetString(SAVENAME + "bool", "true");
		else
			PlayerPrefs.SetString(SAVENAME + "bool", "false");
	}

	/// <summary>
	/// The saved intensity drives what is shown. The separately loaded LightEnabled decides which
	/// way the next toggle goes.
	/// </summary>
	void Load()
	{
		if (PlayerPrefs.HasKey(SAVENAME + "i"))
		{
			_intensity = PlayerPrefs.GetFloat(SAVENAME + "i");
		}
		if (PlayerPrefs.HasKey(SAVENAME + "bool"))
		{
			string _passed = PlayerPrefs.GetString(SAVENAME + "bool");
			if (_passed == "true")
				LightEnabled = true;
			else if (_passed == "false")
				LightEnabled = false;
		}
	}

}
