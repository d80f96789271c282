using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shooter mini-game's manager: a round starts when it is enabled, kills add to the score.
/// </summary>
public class mGameManager : MonoBehaviour
{
	public static mGameManager Instance;

	public GameObject player;
	public GameObject[] enemies;
	public Text scoreText;

	private int score;

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		score = 0;
		scoreText.text = score.ToString();
		player.SetActive(true);
		for (int i = 0; i < enemies.Length; i++)
		{
			enemies[i].SetActive(true);
		}
	}

	public void level(int _score)
	{
		score += _score;
		scoreText.text = score.ToString();
	}

	public void DisableAllEnemies()
	{
		for (int i = 0; i < enemies.Length; i++)
		{
			enemies[i].SetActive(false);
		}
	}
}
