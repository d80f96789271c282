/*
 * Drives a setup panel that collects a user name and token, keeps them in PlayerPrefs between
 * sessions and switches a manager object on or off. On enable, the fields are straightened and
 * refilled from saved values. TwitchConnect validates, saves and activates, while a missing value
 * starts a short wobble on that field instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class twSetup : MonoBehaviour
{

  public InputField usernameField;
  public InputField tokenField;

  public GameObject twitchManager;

  private void OnEnable()
  {

    // Resets the rotation in case the panel was disabled mid-wobble, which would otherwise leave a
    // field tilted.
    usernameField.transform.rotation = Quaternion.identity;
    tokenField.transform.rotation = Quaternion.identity;

    // A missing key leaves whatever text the field already holds.
    if (PlayerPrefs.HasKey("TwitchUserName"))
    {
      usernameField.text = PlayerPrefs.GetString("TwitchUserName");
    }

    if (PlayerPrefs.HasKey("TwitchToken"))
    {
      tokenField.text = PlayerPrefs.GetString("TwitchToken");
    }

  }


  public void GetToken()
  {
    Application.OpenURL("https://twitchapps.com/tmi/");
  }

  public void TwitchConnect()
  {
    // Only an empty string or exactly one space counts as missing. The name is checked first, so
    // with both missing only the name field wobbles.
    if (usernameField.text == string.Empty || usernameField.text == " ")
    {
      StartCoroutine(ERROR_NO_NAME());
      return;
    }
    if (tokenField.text == string.Empty || tokenField.text == " ")
    {
      StartCoroutine(ERROR_NO_TOKEN());
      return;
    }
    // Values are written only after both checks pass.
    PlayerPrefs.SetString("TwitchUserName", usernameField.text);
    PlayerPrefs.SetString("TwitchToken", tokenField.text);
    PlayerPrefs.Save();
    twitchManager.SetActive(true);
  }

  /// <summary>
  /// Tilts the field to -1, 0, +1 and 0 degrees around Z twice, with seven 0.015 s waits, so it
  /// takes at least about 0.105 s and always ends level.
  /// </summary>
  IEnumerator ERROR_NO_NAME()
  {
    usernameField.transform.rotation = Quaternion.Euler(0, 0, -1);
    yield return new WaitForSeconds(0.015f);
    usernameField.transform.rotation = Quaternion.Euler(0, 0, 0);
    yield return new WaitForSeconds(0.015f);
    usernameField.transform.rotation = Quaternion.Euler(0, 0, 1);
    yield return new WaitForSeconds(0.015f);
    usernameField.transform.rotation = Quaternion.Euler(0, 0, 0);
    yield return new WaitForSeconds(0.015f);
    usernameField.transform.rotation = Quaternion.Euler(0, 0, -1);
    yield return new WaitForSeconds(0.015f);
    usernameField.transform.rotation = Quaternion.Euler(0, 0, 0);
    yield return new WaitForSeconds(0.015f);
    usernameField.transform.rotation = Quaternion.Euler(0, 0, 1);
    yield return new WaitForSeconds(0.015f);
    usernameField.transform.rotation = Quaternion.Euler(0, 0, 0);
  }

  /// <summary>
  /// Same wobble as ERROR_NO_NAME, applied to the token field.
  /// </summary>
  IEnumerator ERROR_NO_TOKEN()
  {
    tokenField.transform.rotation = Quaternion.Euler(0, 0, -1);
    yield return new WaitForSeconds(0.015f);
    tokenField.transform.rotation = Quaternion.Euler(0, 0, 0);
    yield return new WaitForSeconds(0.015f);
    tokenField.transform.rotation = Quaternion.Euler(0, 0, 1);
    yield return new WaitForSeconds(0.015f);
    tokenField.transform.rotation = Quaternion.Euler(0, 0, 0);
    yield return new WaitForSeconds(0.015f);
    tokenField.transform.rotation = Quaternion.Euler(0, 0, -1);
    yield return new WaitForSeconds(0.015f);
    tokenField.transform.rotation = Quaternion.Euler(0, 0, 0);
    yield return new WaitForSeconds(0.015f);
    tokenField.transform.rotation = Quaternion.Euler(0, 0, 1);
    yield return new WaitForSeconds(0.015f);
    tokenField.transform.rotation = Quaternion.Euler(0, 0, 0);
  }

  /// <summary>
  /// Only deactivates the manager; the saved name and token stay in PlayerPrefs.
  /// </summary>
  public void TwitchDisconnect()
  {
    twitchManager.SetActive(false);
  }

}
