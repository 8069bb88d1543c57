/*
 * Moves a ball Rigidbody with the keyboard axes or on-screen buttons, caps each velocity axis at
 * maxForce, and lights the matching button highlight. FixedUpdate and BallAddForceClick share
 * forceX and forceY, so keys and buttons feed the same on-and-off pattern. Finish freezes the
 * ball, then closes the mini game and finishes the level, both found at fixed parent depths.
 */
using UnityEngine;

public class MoveMove : MonoBehaviour
{
    public float speed;
    public float maxForce;

    Vector3 targetPos;
    public GameObject[] pressed;

    Rigidbody rb;
    float forceX, forceY;


    /// <summary>
    /// Set in Awake, so it refers to the last MoveMove that woke.
    /// </summary>
    public static MoveMove instance;
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        targetPos = transform.position;
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        // A force above maxForce on one step is set to zero on the next. With speed 10, maxForce 5
        // and axis 1, forceX goes 10, 0, 10, 0, so the push lands every other step. Negative
        // forces never exceed a positive maxForce, so left and down push on every step.
        forceX = forceX > maxForce ? 0 : Input.GetAxis("Horizontal") * speed;
        forceY = forceY > maxForce ? 0 : Input.GetAxis("Vertical") * speed;


        // Velocity is clamped on each axis to plus or minus maxForce before the force is added, so
        // it can pass the cap for a short time within a step.
        if (Mathf.Abs(rb.velocity.x) >= maxForce)
        {
            Vector3 change = rb.velocity;
            if (rb.velocity.x > 0)
            {
                change.x = maxForce;
                rb.velocity = change;
            }
            if (rb.velocity.x < 0)
            {


                change.x = -maxForce;
                rb.velocity = change;

            }
        }
        if (Mathf.Abs(rb.velocity.y) >= maxForce)
        {
            Vector3 change = rb.velocity;
            if (rb.velocity.y > 0)
            {
                change.y = maxForce;
                rb.velocity = change;
            }
            if (rb.velocity.y < 0)
            {


                change.y = -maxForce;
                rb.velocity = change;

            }
        }




        rb.AddForce(new Vector2(forceX, forceY));


        // pressed holds the up, down, left and right highlights at indices 0 to 3, and each one
        // stays lit while mouse button 0 is held.
        if (Input.GetAxisRaw("Horizontal") == 1)
        {
            pressed[3].SetActive(true);
        }
        else
        {
            if (!Input.GetMouseButton(0)) { pressed[3].SetActive(false); }
        }
        if (Input.GetAxisRaw("Horizontal") == -1)
        {
            pressed[2].SetActive(true);
        }
        else
        {
            if (!Input.GetMouseButton(0)) { pressed[2].SetActive(false); }
        }
        if (Input.GetAxisRaw("Vertical") == 1)
        {
            pressed[0].SetActive(true);
        }
        else
        {
            if (!Input.GetMouseButton(0)) { pressed[0].SetActive(false); }

        }
        if (Input.GetAxisRaw("Vertical") == -1)
        {
            pressed[1].SetActive(true);
        }
        else
        {
            if (!Input.GetMouseButton(0)) { pressed[1].SetActive(false); }

        }




    }
    /// <summary>
    /// Same force and velocity cap as FixedUpdate, driven by button x and y instead of axes.
    /// </summary>
    public void BallAddForceClick(float x, float y)
    {
        forceX = forceX > maxForce ? 0 : x * speed;
        forceY = forceY > maxForce ? 0 : y * speed;


        if (Mathf.Abs(rb.velocity.x) >= maxForce)
        {
            Vector3 change = rb.velocity;
            if (rb.velocity.x > 0)
            {
                change.x = maxForce;
                rb.velocity = change;
            }
            if (rb.velocity.x < 0)
            {


                change.x = -maxForce;
                rb.velocity = change;

            }
        }
        if (Mathf.Abs(rb.velocity.y) >= maxForce)
        {
            Vector3 change = rb.velocity;
            if (rb.velocity.y > 0)
            {
                change.y = maxForce;
                rb.velocity = change;
            }
            if (rb.velocity.y < 0)
            {


                change.y = -maxForce;
                rb.velocity = change;

            }
        }




        rb.AddForce(new Vector2(forceX, forceY));
    }

    void OnMove()
    {
    }

    public void Finish()
    {
        StartCoroutine(FinishDelay());
    }

    System.Collections.IEnumerator FinishDelay()
    {
        GetComponent<Rigidbody>().isKinematic = true;
        
        // The ball is already kinematic during both waits, so it stays still while the sound
        // plays, the mini game closes and the level finishes.
        yield return new WaitForSeconds(1.3f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);

        // Needs a MiniGameContrloller three parents up and a Level five parents up; if either is
        // missing, GetComponent returns null and the call throws.
        transform.parent.parent.parent.GetComponent<MiniGameContrloller>().Close();
        yield return new WaitForSeconds(.4f);
        transform.parent.parent.parent.parent.parent.GetComponent<Level>().FinishLevel();

    }
}
