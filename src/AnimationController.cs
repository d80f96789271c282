/*
 * Each frame, feeds the Controller's sideways and forward movement, halved, to the Animator's
 * moveX and moveY parameters. While the game is paused it eases the last values toward zero
 * instead, and it zeroes the Controller's movement fields so the character settles into idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationController : MonoBehaviour
{
    private Animator animator;
    public Controller controller;

    float x;
    float y;
    float z;
    float c;

	public Rigidbody rb;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }
    private void Update()
    {
        if (controller.isPaused == false)
        {
            animator.SetFloat("moveY", controller.moveY / 2);
            animator.SetFloat("moveX", controller._horizontal / 2);
            x = controller._horizontal / 2;
            y = controller.moveY / 2;
        }
        else
        {
            // A lerp factor of 10 * deltaTime closes about a sixth of the remaining gap per frame
            // at 60 fps.
            if (x != 0) x = Mathf.Lerp(x, 0, 10 * Time.deltaTime);
            if (y != 0) y = Mathf.Lerp(y, 0, 10 * Time.deltaTime);
            animator.SetFloat("moveY", y);
            animator.SetFloat("moveX", x);
            controller._horizontal = 0;
            controller.moveY = 0;
        }
    }
}
