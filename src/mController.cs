/*
 * Drives the player character. Update reads movement axes only while EnterExit reports IsENTER,
 * and it reads the Jump button to fire. FixedUpdate applies the stored velocity and turns the body
 * toward the input. Enemy bullets entering the trigger cost health, which is shown by scaling a
 * bar. At zero health the player spawns a death effect, has mGameManager disable all enemies and
 * deactivates itself.
 */
#region Using Directives



using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
#endregion

#region Monobehaviour Handler
public class mController : MonoBehaviour
{
    private Rigidbody rb;
	private float _horizontal;
	private float _vertical;
	private float r_angle;
	private float _turner;
	private const float _zero=0;
	private Quaternion y_rotation;
	private Vector3 moveInput, moveVelocity;
	private Animator animator;
	public Animator animatorShot;
    public ParticleSystem particle;

	public float walk_speed = 4f;
    // Local Rotation Speed
    public float rotation_speed = 20f;
    // Jump Force
    public float jump_force = 8f;

	private bool shotDelayed;

    public ParticleSystem shot;
    public ParticleSystem shotColliders;

    public AudioClip shotSound;
    public AudioClip hitSound;

    public GameObject[] ENEMIES;

    private float _healths=100;

	public mPooling DieParticle;

    public Transform stats;
    public Transform health_slider;
    #endregion

    #region Built-in Functions
    void Start()
    {
		rb = GetComponent<Rigidbody>();
		animator = GetComponent<Animator>();
    }

	void OnEnable(){

        // Deactivating the object on death stops its coroutines, so a pending Shot may never clear
        // the lock. Resetting the lock and health here makes each activation start fresh.
        shotDelayed = false;
        _healths = 100;

        // The key is written before the tutorial runs, so the tutorial shows only on the first
        // activation while that PlayerPrefs key is absent.
        if (!PlayerPrefs.HasKey("mGameTutor"))
        {
            PlayerPrefs.SetString("mGameTutor", "EZ");
            StartCoroutine(TUTORIAL());
        }        
    }

    public GameObject TUTOR;
	IEnumerator TUTORIAL(){
		TUTOR.SetActive(true);
		yield return new WaitForSeconds(4f);
		TUTOR.SetActive(false);
	}

    void Update()
    {
        // Resets the stats child's world rotation every frame, so it does not turn with the body.
        stats.rotation = Quaternion.identity;

        if (EnterExit.Instance.IsENTER==true){
			_horizontal = Input.GetAxisRaw("Horizontal");
		    _vertical = Input.GetAxisRaw("Vertical");
		}else{
			_horizontal = _zero;
			_vertical = _zero;
		}

		if(_horizontal!=_zero || _vertical!=_zero){
			animator.SetBool("idle",false);
		}else{
			animator.SetBool("idle",true);
		}

		moveInput = new Vector3(_horizontal, 0f, _vertical);
		// Normalizing keeps diagonal input at walk_speed. For example, (1,0,1) becomes length 1,
		// which gives 4 units per second instead of about 5.66.
		moveVelocity = moveInput.normalized * walk_speed;

        if (Input.GetButtonDown("Jump") && !shotDelayed)
        {
			shotDelayed = true;
			animatorShot.SetTrigger("Shot");
			StartCoroutine(Shot());
		}
    }

    public CamShaker shaker;
    IEnumerator Shot()
    {
        yield return new WaitForSeconds(0.1f);

        shot.Play();
        particle.Play();
        shotColliders.Play();
        PCAudioSource.Instance.PlayOneShot(shotSound, 0.75f);

        yield return new WaitForSeconds(1f);
        shotDelayed = false;
    }

    void FixedUpdate()
    {
        health_slider.localScale = new Vector3(_healths / 100, 1f, 1f);
        rb.MovePosition(transform.position + moveVelocity * Time.fixedDeltaTime);

        if (_vertical != _zero || _horizontal != _zero)
        {
            // Atan2(h, v) measures yaw from +Z: v=1 gives 0 degrees and h=1 gives 90 degrees. Zero
            // input is skipped, so the body keeps its last facing.
            r_angle = Mathf.Atan2(_horizontal, _vertical) * Mathf.Rad2Deg;
            y_rotation = Quaternion.Euler(transform.eulerAngles.x, r_angle, transform.eulerAngles.z);
            rb.rotation = Quaternion.Lerp(transform.rotation, y_rotation, rotation_speed * Time.deltaTime);
        }
    }
    #endregion

    #region Checkpoint
    void OnTriggerEnter(Collider other)
    {
        if(other.tag== ("wBulletE")){ 
            StartCoroutine(shaker.Shake(0.15f, 0.01f));
            PCAudioSource.Instance.PlayOneShot(hitSound, 0.75f);
            // From 100, seven hits are needed: six hits leave 10, and the seventh gives -5.
            _healths -= 15;

            if (_healths <= 0){

                DieParticle.CreatePoolBullet(new Vector3(transform.position.x, transform.position.y + 0.175f, transform.position.z), transform.rotation);

                mGameManager.Instance.DisableAllEnemies();
                gameObject.SetActive(false);
            }
        }
    }
    #endregion
}
