/*
 * Drives one settings button. Each Action call dims the button image, then sends a volume step
 * (±0.05) or sensitivity step (±5) to the target object, or toggles its option animation. The
 * image shade is restored a tenth of a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class PCsettings : MonoBehaviour
{
    public bool Positive;

    bool Trigger;

    public Image img;

    public GameObject _Object;

    public void Action(string _func)
    {
        img.color = new Color32(0, 0, 0, 120);
        if (_func == "Volume")
        {
            if (Positive)
            {
                _Object.SendMessage("SetVolume", 0.05f);
            }

            else
            {
                _Object.SendMessage("SetVolume", -0.05f);
            }
        }

        if (_func == "Sens")
        {
            if (Positive)
            {
                _Object.SendMessage("SetSens", 5f);
            }

            else
            {
                _Object.SendMessage("SetSens", -5f);
            }
        }

        if (_func == "Option")
        {
            // Trigger keeps its value between calls, so each Option press flips xOption.
            Trigger = !Trigger;

            if (Trigger)     _Object.GetComponent<Animator>().SetBool("xOption", true);

            else _Object.GetComponent<Animator>().SetBool("xOption", false);
        }

        Invoke("Disable", .1f);
    }


    void Disable()
    {
        img.color = new Color32(0, 0, 0, 90);
    }
}
