/*
 * Each Action adds 100 to the bank, then hides the object so it can be collected only once.
 */
using UnityEngine;

public class GetMoney : MonoBehaviour {
	

	public void Action()
	{
		Bank.Instance.AddMoney(100);
		gameObject.SetActive(false);
	}
}
