/*
 * Shoots one reusable bullet that Update moves toward the target at six units per second. When a
 * collider with the matching tag enters this object, the bullet's animation is triggered, the
 * named RaidSystem message is sent, the camera shakes and a hit sound plays.
 */
using UnityEngine;

public class raidItem : MonoBehaviour
{
    public cameraShake shake;

    public GameObject bullet;
    public Transform bulletPos;
    public Transform target;

    public AudioSource aSource;
    public AudioClip hitSnd;
    public AudioClip shotSnd;

    public string voidName = string.Empty;
    public string bulletTag = string.Empty;

    public void Shot()
    {
        // The same bullet object is reused, so it is put back at the spawn point before being
        // enabled.
        bullet.transform.position = bulletPos.position;
        bullet.SetActive(true);
        aSource.PlayOneShot(shotSnd, .6f);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == bulletTag)
        {
           
            other.GetComponent<Animator>().SetTrigger("bullet");
            RaidSystem.Instance.SendMessage(voidName);

            StartCoroutine(shake.Shake(.15f, .03f));

            aSource.PlayOneShot(hitSnd, .6f);
        }


    }
    void Update()
    {
        if (bullet.activeSelf)
        {
            bullet.transform.position = Vector3.MoveTowards(bullet.transform.position, target.position, 6 * Time.deltaTime);
        }
    }
}
