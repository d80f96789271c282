/*
 * Switches one light between EnableLightValue and zero, keeps the button rotation and lamp
 * material in step, and saves the state under SAVENAME. Setting _intensity writes the light and
 * calls lamp, and reading it calls lamp too.
 */
using UnityEngine;

public class LightScript : MonoBehaviour
{
	private bool LightEnabled;
	public Light _light;
	public Transform button;
	public GameObject _lamp;
	public Material _EnabledMaterial;
	public Material _DisabledMaterial;
	/// <summary>
	/// If this is 0, the on state looks off, because lamp tests for exactly zero.
	/// </summary>
	public float EnableLightValue = 1;
	AudioSource aSource;
	public AudioClip sound;

	public string SAVENAME = string.Empty;

	void Start()
    {
		aSource = GetComponent<AudioSource>();
		Load();
    }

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
		_intensity = EnableLightValue;
		else
		_intensity = 0;
	}
 
	public float _intensity
	{
		set
		{
			_light.intensity = value;
			lamp();
		}
		get
		{
			lamp();
			return _light.intensity;
		}
	}
 
	void lamp()
	{
		// An intensity of exactly 0 gives the off button angle (-87 on X) and the disabled
		// material. Any other value gives -92 and the enabled material.
		if(_light.intensity == 0f)
		{
			button.localRotation = Quaternion.Euler(-87, 90, -90);
			_lamp.GetComponent<MeshRenderer>().material = _DisabledMaterial;
		}
		else
		{
			button.localRotation = Quaternion.Euler(-92, 90, -90);
			_lamp.GetComponent<MeshRenderer>().material = _EnabledMaterial;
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

	void Load()
	{
		if (PlayerPrefs.HasKey(SAVENAME + "i"))
		{
			// Restoring through the property also restores the button angle and material.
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
