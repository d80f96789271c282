/*
 * The last Bank to wake becomes Instance, through which callers add, remove and read one integer
 * sum.
 */
using UnityEngine;

/// <summary>
/// Holds the player's money.
/// </summary>
public class Bank : MonoBehaviour
{
	public static Bank Instance;

	private int money;

	void Awake()
	{
		Instance = this;
	}

	public void AddMoney(int _money)
	{
		money += _money;
	}

	public void RemoveMoney(int _money)
	{
		money -= _money;
	}

	public int GetCurrentMoney()
	{
		return money;
	}
}
