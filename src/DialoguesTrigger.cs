/*
 * Shows a target object and disables its collider on use, storing a PlayerPrefs key so later loads
 * keep the collider off.
 */
using UnityEngine;

public class DialoguesTrigger : MonoBehaviour
{
    public GameObject _gameObject;
	public Collider _collider;
	
	public string _saveKey;
 
	void Action()
	{
		OpenFile();
	}
 
	void Start()
	{
		if(PlayerPrefs.HasKey(_saveKey))
		{
			_collider.enabled = false; // сделал так как лучше нечего не нашел
		}
	}
 
	void OpenFile()
	{
		_gameObject.SetActive(true);
		_collider.enabled = false;
		PlayerPrefs.SetString(_saveKey, _saveKey + "X");
	}
}
