using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The raid mini-game's manager: raidItem sends the hit method its voidName names, one for each
/// side.
/// </summary>
public class RaidSystem : MonoBehaviour
{
	public static RaidSystem Instance;

	public Text LeftText;
	public Text RightText;

	private int leftHits;
	private int rightHits;

	void Awake()
	{
		Instance = this;
	}

	public void LeftHit()
	{
		leftHits++;
		LeftText.text = leftHits.ToString();
	}

	public void RightHit()
	{
		rightHits++;
		RightText.text = rightHits.ToString();
	}
}
