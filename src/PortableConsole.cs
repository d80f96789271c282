/*
 * On use, reads the saved battery1 and battery2 values. It shows the not-work tip only when both
 * equal 2, and the no-battery tip otherwise. The collider stays off for one second between uses.
 */
using UnityEngine;

public class PortableConsole : MonoBehaviour
{
	public GameObject TIPS_NoBattery;
	public GameObject TIPS_NotWork;
	private int chargeX;
	private int chargeY;
	public Collider _collider;

	public void Action()
	{
		TryEnable();
	}
 
	void TryEnable()
	{
		if(_collider.enabled)
		{
            _collider.enabled = false;
            Invoke("Delayed", 1);
            if (PlayerPrefs.HasKey("battery1"))
            {
                // A missing key counts as 0, so with no save data the no-battery tip appears.
                chargeX = PlayerPrefs.GetInt("battery1");
            }
            else chargeX = 0;
            if (PlayerPrefs.HasKey("battery2"))
            {
                chargeY = PlayerPrefs.GetInt("battery2");
            }
            else chargeY = 0;

            if (chargeX == 2 && chargeY == 2)
            {
                TIPS_NotWork.SetActive(true);
            }
            else TIPS_NoBattery.SetActive(true);
        }
	}

	void Delayed()
    {
        _collider.enabled = true;
    }
}
