/*
 * Each Action flips isOpened and moves the object toward the Open or Close transform for one
 * second. avalible blocks new toggles until that ends, then isOpened is saved under SAVENAME.
 * Start jumps straight to the saved pose.
 */
using System.Collections;
using UnityEngine;
 
public class itemDoors : MonoBehaviour
{
	public float speed;
	private bool isOpened;
	public Transform Open;
	public Transform Close;

	private bool avalible = true;

	public string SAVENAME = string.Empty;

	void Start()
    {
        Load();
    }
 
	public void Action()
	{
		if(avalible)
		{
			avalible = false;
            isOpened = !isOpened;
			StartCoroutine(Loop(1f));
		}
	}
 
	IEnumerator Loop(float _time)
	{
		float _t = 0f;
		// This runs for _time seconds whether or not the target is reached. With speed 90, it
		// moves at most 1.2 units and turns at most 90 degrees in one second.
		while (_t < 1)
		{
			if (!isOpened)
			{
				transform.position = Vector3.MoveTowards(transform.position, Close.transform.position, speed/75 * Time.deltaTime);
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Close.transform.rotation, speed * Time.deltaTime);
			}
			else
			{
				transform.position = Vector3.MoveTowards(transform.position, Open.transform.position, speed / 75 * Time.deltaTime);
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Open.transform.rotation, speed * Time.deltaTime);
			}

			yield return null;
			_t += Time.deltaTime / _time;
		}
		avalible = true;
		Save();
	}

	void Save()
	{
		if (isOpened)
			PlayerPrefs.SetString(SAVENAME + "isOpened", "true");
		else
			PlayerPrefs.SetString(SAVENAME + "isOpened", "false");
	}

	void Load()
	{
		// A stored value other than "true" or "false" leaves the scene pose and isOpened as they
		// are.
		if (PlayerPrefs.HasKey(SAVENAME + "isOpened"))
        {
			string _isOpen = PlayerPrefs.GetString(SAVENAME + "isOpened");
			if (_isOpen == "true")
			{
				isOpened = true;
				transform.position = Open.transform.position;
				transform.rotation = Open.transform.rotation;
			}
			else if (_isOpen == "false")
			{
				isOpened = false;
				transform.position = Close.transform.position;
				transform.rotation = Close.transform.rotation;
			}
		}
	}
}
