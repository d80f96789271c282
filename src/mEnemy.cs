/*
 * Controls one enemy that chases a target on a NavMesh, fires at it and takes damage from player
 * particles. OnEnable resets health and the name label and starts ShotRate. ShotRate keeps
 * rescheduling itself, and when the target is close it fires through Shot and picks a new offset
 * that FixedUpdate adds to the chase destination. At zero health the enemy deactivates, spawns a
 * death effect and reports to mGameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class mEnemy : MonoBehaviour
{
    private NavMeshAgent agent;
    
    public Transform target;

    public Transform bulletPos;

    private float speed;

    private Animator animator;

    public mPooling shotPools,diePools;

    public ParticleSystem particle;

    public Animator shotAnimator;

    public Transform stats;

    public Transform _healthBar;

    private bool DamageDelay;

    private float health = 100;

    public AudioClip shotSound;
    public AudioClip hitSound;
    public CamShaker shaker;

    private Vector3 targetVector;
    private float X, Z;

    public TextMesh nameText;
    /// <summary>
    /// Copied to nameText only in OnEnable, so SetName must be called before activation for the
    /// name to show on that activation.
    /// </summary>
    private string _name=string.Empty;

    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();

        animator = GetComponent<Animator>();
    }

    public void SetName(string _n){
        _name = _n;
    }

    void OnEnable()
    {
        DamageDelay = false;
        nameText.text = _name;   

        _healthBar.localScale = Vector3.one;

        health = 100;

        agent.speed = UnityEngine.Random.Range(0.85f, 1.05f);

        StartCoroutine(ShotRate());
    }

	void OnParticleCollision(GameObject other)
	{
        if (other.tag == ("wBullet"))
        {
            if (!DamageDelay){
                // DamageDelay gives one second of immunity after each hit. From 100, four hits of
                // 25 bring health to 0.
                StartCoroutine(TakeDamage(25));
            }
        }
	}

    IEnumerator TakeDamage(float _dmg){

        DamageDelay = true;

        health-=_dmg;
         _healthBar.localScale = new Vector3(health / 100, 1f, 1f);

        if(health<=0){
            // Deactivation stops this coroutine, so DamageDelay stays true until OnEnable clears
            // it.
            gameObject.SetActive(false);
            PCAudioSource.Instance.PlayOneShot(hitSound, 0.75f);
            diePools.CreatePoolBullet(new Vector3(transform.position.x, transform.position.y + 0.175f, transform.position.z), transform.rotation);
             mGameManager.Instance.level(25);
        }else{
             StartCoroutine(shaker.Shake(0.15f, 0.01f));
        }

        yield return new WaitForSeconds(1f);
        DamageDelay = false;
    }

   

    void FixedUpdate()
    {
        stats.rotation = Quaternion.Lerp(stats.rotation,Quaternion.identity,30f*Time.fixedDeltaTime);

        speed = agent.velocity.magnitude;

        if (speed == 0.0f)
        {
			animator.SetBool("idle", true);
        }else{
            animator.SetBool("idle", false);
        }

        targetVector = new Vector3(target.position.x+X, target.position.y, target.position.z+Z);

        // Within stoppingDistance plus 0.25, the agent's own turning is switched off and
        // RotateTowards faces the target instead. Farther out, the agent steers itself at 1600
        // degrees per second.
        if (Vector3.Distance(transform.position, target.position) <= agent.stoppingDistance+0.25f)
        {
            agent.angularSpeed = 0f;

            if (Vector3.Distance(transform.position, target.position) <= 0.6f)
            {
                var fromTarget = transform.position - target.position;

                // At 0.6 or closer the enemy retreats directly away. Standing 0.5 from the target
                // aims 1.75 beyond its own position.
                agent.SetDestination(transform.position + fromTarget * 3.5f);
            }
            else
            {
                agent.SetDestination(targetVector);
            }

            RotateTowards(target.position);
        }
        else
        {
            agent.angularSpeed = 1600;

            agent.SetDestination(targetVector);
        }
    }

    IEnumerator ShotRate() // РЕЙТ стрельбы, случайные значения
    {
        // Each wait is random in the 1.5 to 2.5 second range. A shot needs the target within
        // stoppingDistance plus 1, and the offset X, Z (each within ±1.15) changes only after a
        // shot.
        yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f, 2.5f));

        float _d = Vector3.Distance(transform.position, target.position);

        if (_d <= agent.stoppingDistance+1f)
        {

            shotAnimator.SetTrigger("Shot");

            StartCoroutine(Shot());

            X = UnityEngine.Random.Range(-1.15f, 1.15f);
            Z = UnityEngine.Random.Range(-1.15f, 1.15f);
        }

        // Starts a fresh copy of itself instead of looping, so the chain continues until the
        // object is disabled.
        StartCoroutine(ShotRate());
    }

    IEnumerator Shot() {

        yield return new WaitForSeconds(0.3f);

        PCAudioSource.Instance.PlayOneShot(shotSound, 0.75f);

        shotPools.CreatePoolBullet(bulletPos.position, bulletPos.rotation);

        particle.Play();
    }


    void RotateTowards(Vector3 x_target)
    {
        Vector3 dirToTarget = (x_target - transform.position).normalized;
        Quaternion lookRot = Quaternion.LookRotation(dirToTarget);
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRot, Time.deltaTime * 3f);
    }
}
