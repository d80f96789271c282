using UnityEngine;

/// <summary>
/// The game's language, set in the scene: 0 English, 1 Russian.
/// </summary>
public class LangManager : MonoBehaviour
{
	public int Lang_status;
}
