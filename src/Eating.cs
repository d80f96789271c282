/*
 * Hides food items one at a time on each use and stores the eaten count under SaveKey. Each use
 * also adds HUNGER_COUNT through LogicManager, and Start hides the same items again after a
 * reload.
 */
using UnityEngine;

public class Eating : MonoBehaviour
{
	public int HUNGER_COUNT;
	public GameObject[] Foods;
	int FoodState;
	public AudioSource aSource;
	public AudioClip clip;
	public Collider boxCollider;
    public string SaveKey = string.Empty;
 
	void Start()
	{
        if (PlayerPrefs.HasKey(SaveKey))
        {
            FoodState = PlayerPrefs.GetInt(SaveKey);
            for (int i = 0; i < FoodState; i++)
            {
                Foods[i].SetActive(false);
            }
            if (FoodState >= Foods.Length)
            boxCollider.enabled = false;
        }
    }
 
	public void Action()
	{
		// The collider works as a lock: it stays off for one second after each bite. With three
		// foods, FoodState is 3 after the third bite, and 3 <= 2 fails, so the collider never
		// comes back.
		if(boxCollider.enabled)
		{
			boxCollider.enabled = false;
			Eat();
		}
	}
 
	void Eat()
	{
		aSource.PlayOneShot(clip, 0.95f);
		Foods[FoodState].SetActive(false);
		FoodState ++;
        PlayerPrefs.SetInt(SaveKey, FoodState);

        Invoke("Delayed", 1);
		LogicManager.Instance.HungryAdd(HUNGER_COUNT);
	}
 
	void Delayed()
	{
		if(FoodState <= Foods.Length - 1)
		boxCollider.enabled = true;
	}
}
