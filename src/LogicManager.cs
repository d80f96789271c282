using UnityEngine;

/// <summary>
/// Keeps the player's fullness; food adds to it.
/// </summary>
public class LogicManager : MonoBehaviour
{
	public static LogicManager Instance;

	public int Hungry;

	void Awake()
	{
		Instance = this;
	}

	public void HungryAdd(int _count)
	{
		Hungry += _count;
	}
}
