/*
 * Opens the given URL through the platform, usually in the default browser.
 */
using UnityEngine;

public class CreditsLinker : MonoBehaviour {

	public void LinkOpen(string _link){
		Application.OpenURL(_link);
	}
}
