/*
 * Moves a rigidbody character from raw input and lets it grab, carry and throw objects tagged
 * mPIG. Update reads input and raycasts forward for a pig. While carrying, it keeps the pig
 * kinematic and trigger and pulls it to DRAGPOS, with Jump toggling grab and throw. FixedUpdate
 * applies the stored velocity and turns the body toward the input. OnEnable places the player at
 * the spawn point, and OnDisable throws any carried pig.
 */
using System.Collections;
using UnityEngine;

public class fController : MonoBehaviour
{
    private Rigidbody rb;
    private float _horizontal;
    private float _vertical;
    private float r_angle;
    private float _turner;
    private const float _zero = 0;
    
    public float walk_speed = 4f;
    public float rotation_speed = 20f;
    public float jump_force = 8f;

    Quaternion y_rotation;
    Vector3 moveInput;
    Vector3 moveVelocity;

    private Animator animator;

    public Animator HandAnimator;

    public Transform RaycastPos;
    public float DragRadius;
    public Transform DRAGPOS;

    private Rigidbody pigRB;
    private BoxCollider pigCollider;
    private Transform PigTarget;

    private bool isDrag;

    // SAVE
    public Transform SPAWN_POSITION;

    public AudioClip CatchSound;
    public AudioClip PigHrr;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
    }

    void OnEnable() {
        transform.position = SPAWN_POSITION.position;
        HandAnimator.SetBool("isTake", false);
    }

    void Update()
    {
        _horizontal = Input.GetAxisRaw("Horizontal");
        _vertical = Input.GetAxisRaw("Vertical");

        if (_horizontal != 0 || _vertical != 0) {
            animator.SetBool("idle", false);
        } else {
            animator.SetBool("idle", true);
        }

        if (isDrag == false) {
            // Speed is reassigned every frame, so the inspector value of walk_speed is overridden:
            // 1 when free and 0.6 when carrying.
            walk_speed = 1f;
            animator.speed = 1f;
            HandAnimator.SetBool("isTake", false);
            RaycastHit hit;

            if (Physics.Raycast(RaycastPos.position, transform.forward, out hit, DragRadius)) {
                if (hit.collider.tag == "mPIG") {
                    if (Input.GetButtonDown("Jump")) {
                        pigRB = hit.transform.GetComponent<Rigidbody>();
                        pigCollider = hit.transform.GetComponent<BoxCollider>();
                        PigTarget = hit.transform;
                        isDrag = true;
                        PCAudioSource.Instance.PlayOneShot(CatchSound, 0.5f);
                        StartCoroutine(PigSounds());
                    }
                }
            }
        } else {
            walk_speed = 0.6f;
            animator.speed = 0.6f;
            HandAnimator.SetBool("isTake", true);

            pigCollider.isTrigger = true;
            pigRB.isKinematic = true;
            // At 60 fps the blend is 0.75, so the pig covers three quarters of the gap each frame.
            // Below 45 fps, 45 * deltaTime reaches 1 and Lerp snaps it onto DRAGPOS.
            PigTarget.position = Vector3.Lerp(PigTarget.position, DRAGPOS.position, 45 * Time.deltaTime);
            PigTarget.rotation = DRAGPOS.rotation;  

            // A fresh Jump press is needed to throw, since GetButtonDown is true only on the press
            // frame and the grab happened in the other branch.
            if (Input.GetButtonDown("Jump")) {
                isDrag = false;
                pigRB.isKinematic = false;
                // A fixed impulse of 750/60 = 12.5, so the throw is as strong at any frame rate.
                pigRB.AddForce(transform.forward * 750 / 60, ForceMode.Impulse);
                pigCollider.isTrigger = false;
                pigRB = null;
                pigCollider = null;
                PigTarget = null;
                PCAudioSource.Instance.PlayOneShot(CatchSound, 0.5f);
            }
        } 

        moveInput = new Vector3(_horizontal, 0, _vertical);
        // Normalizing keeps diagonal input at the same speed as straight input, so (1,0,1) becomes
        // about (0.71,0,0.71).
        moveVelocity = moveInput.normalized * walk_speed;
    }

    IEnumerator PigSounds() {
        // Plays up to two grunts 2 to 3.5 seconds after the grab, each only if the pig is still
        // carried at that moment.
        yield return new WaitForSeconds(Random.Range(2f, 3.5f));
        if (isDrag)
            PCAudioSource.Instance.PlayOneShot(PigHrr, 0.5f);
        yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
        if (isDrag)
            PCAudioSource.Instance.PlayOneShot(PigHrr, 0.5f);
    }

    void OnDisable() {
        if (isDrag) {
            isDrag = false;
            pigRB.isKinematic = false;
            pigRB.AddForce(transform.forward * 750 / 60, ForceMode.Impulse);
            pigCollider.isTrigger = false;
            pigRB = null;
            pigCollider = null;
            PigTarget = null;
        }
    }

    void FixedUpdate()
    {
        rb.MovePosition(transform.position + moveVelocity * Time.fixedDeltaTime);

        if (_vertical != 0 || _horizontal != 0)
        {
            // Atan2(x, z) in degrees gives 0 for forward input and 90 for right.
            r_angle = Mathf.Atan2(_horizontal, _vertical) * Mathf.Rad2Deg;
            // Keeps the body's pitch and roll as Euler angles and turns only the yaw.
            y_rotation = Quaternion.Euler(transform.eulerAngles.x, r_angle, transform.eulerAngles.z);
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so with a step of 0.02
            // and rotation_speed 20 each step covers 40 percent of the remaining turn.
            rb.rotation = Quaternion.Lerp(transform.rotation, y_rotation, rotation_speed * Time.deltaTime);
        }
    }
}
