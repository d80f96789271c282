/*
 * Runs a three-digit lottery. A ticket costs 500 from the shared bank and draws three digits; the
 * text then counts through 0-0-0 to 9-9-9 before showing the draw, and only 7-7-7 wins. Reloaded
 * blocks new tickets from the moment one starts until Relog finishes flashing. EnableObject is the
 * only other place that resets it. PlayerPrefs keys mark one-time tips as already shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Lottery : MonoBehaviour
{   
    public GameObject EndScreen;
    public GameObject WINsalute;
    public GameObject TIPS_DREAM;
    public GameObject TIPS_BetterNextTime;
    public GameObject TIPS_NoHaveMoney;

    public Text LuckyText;

    private int x;
    private int y;
    private int z;

    private bool Reloaded;

    public AudioSource PCaudio;
    public AudioClip winClip;

    public void EnableObject() {
        LuckyText.text = "?-?-?";
        // The key acts as a show-once flag, so the dream tip appears only the first time, because
        // the key persists in PlayerPrefs.
        if (!PlayerPrefs.HasKey("DREAM")) {
            PlayerPrefs.SetString("DREAM", "My Dream");
            TIPS_DREAM.SetActive(true);
        }

        Reloaded = false;
    }


    public void Action(int _x) {
        BuyTicket();
    }

    void BuyTicket() {
        if (!Reloaded) {
            Reloaded = true;

            if (Bank.Instance.GetCurrentMoney() >= 500)
            {
                Bank.Instance.RemoveMoney(500);

                // Random.Range with int arguments excludes the upper bound, so each digit is 0 to
                // 9 and a ticket wins with a 1 in 1000 chance.
                x = Random.Range(0, 10);
                y = Random.Range(0, 10);
                z = Random.Range(0, 10);

                StartCoroutine(Luck());
            } else {
                // With less than 500 nothing is charged, and Relog flashes X-X-X instead of
                // drawing.
                TIPS_NoHaveMoney.SetActive(true);
                StartCoroutine(Relog());
            }
        }
    }

    IEnumerator Relog() {
        LuckyText.text = "X-X-X";
        yield return new WaitForSeconds(0.15f);
        LuckyText.text = "?-?-?";
        yield return new WaitForSeconds(0.15f);

        LuckyText.text = "X-X-X";
        yield return new WaitForSeconds(0.15f);
        LuckyText.text = "?-?-?";
        yield return new WaitForSeconds(0.15f);

        LuckyText.text = "X-X-X";
        yield return new WaitForSeconds(0.15f);
        LuckyText.text = "?-?-?";

        Reloaded = false;
    }

    IEnumerator Luck() {
        LuckyText.text = "0-0-0";
        yield return new WaitForSeconds(0.1f);
        LuckyText.text = "1-1-1";
        yield return new WaitForSeconds(0.1f);
        LuckyText.text = "2-2-2";
        yield return new WaitForSeconds(0.1f);
        LuckyText.text = "3-3-3";
        yield return new WaitForSeconds(0.1f);
        LuckyText.text = "4-4-4";
        yield return new WaitForSeconds(0.1f);
        LuckyText.text = "5-5-5";
        yield return new WaitForSeconds(0.1f);
        LuckyText.text = "6-6-6";
        yield return new WaitForSeconds(0.1f);
        LuckyText.text = "7-7-7";
        yield return new WaitForSeconds(0.1f);
        LuckyText.text = "8-8-8";
        yield return new WaitForSeconds(0.1f);
        LuckyText.text = "9-9-9";
        yield return new WaitForSeconds(0.1f);                              
        LuckyText.text = "?-?-?";
        yield return new WaitForSeconds(0.25f);

        // The digits are joined with dashes, giving text like "3-0-7".
        LuckyText.text = x + "-" + y + "-" + z;

        if (x == 7 && y == 7 && z == 7)
            WINNER();
        else 
            if (!PlayerPrefs.HasKey("BetterNextTime")) {
                PlayerPrefs.SetString("BetterNextTime", "LULW");
                TIPS_BetterNextTime.SetActive(true);
            }

        // After 2 seconds the result gives way to the Relog flashing, which also clears Reloaded
        // so another ticket can be bought.
        yield return new WaitForSeconds(2f);
        StartCoroutine(Relog());
    }

    void WINNER() {
        PCaudio.pitch = 1.3f;
        PCaudio.PlayOneShot(winClip, 0.85f);
        WINsalute.SetActive(true);
        EndScreen.SetActive(true);
        GetAchievements(10);
    }

    /// <summary>
    /// Builds the id as ACHIEVEMENT_ plus a two-digit number, so 10 gives ACHIEVEMENT_10 and 7
    /// would give ACHIEVEMENT_07. It unlocks only when the Steam helper exists and is active and
    /// the achievement is not already set.
    /// </summary>
    void GetAchievements(int _id)
    {
        //Steam achievements
        if (SteamAchievements.instance && SteamAchievements.instance.gameObject.activeSelf)
        {
            //Send achievements
            if (!SteamAchievements.instance.GetSteamAchievementStatus("ACHIEVEMENT_" + (_id < 10 ? "0" : string.Empty) + _id))
            {
                SteamAchievements.instance.UnlockSteamAchievment("ACHIEVEMENT_" + (_id < 10 ? "0" : string.Empty) + _id);
            }
        }
    }
}
