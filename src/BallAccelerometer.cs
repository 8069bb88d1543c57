/*
 * Moves a ball's Rigidbody from the Horizontal and Vertical input axes or from calls to
 * AddForceOnClick, and lights TerenController's pressed indicator objects for the held directions.
 * Awake publishes the static instance for other scripts. Start caches the Rigidbody that Update
 * and AddForceOnClick both use. When the ball falls below a set local height, the level restarts.
 */
using UnityEngine;

public class BallAccelerometer : MonoBehaviour
{
    public static BallAccelerometer instance;
    Rigidbody rb;
    /// <summary>
    /// Scaled by Time.deltaTime, so at 60 fps a full axis value of 1 gives about 250 * 0.0167 ≈ 4.2
    /// force per frame.
    /// </summary>
    private float speed = 250f;
    
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Force is added only while both velocity components are under 3, which caps how fast
        // input can drive the ball.
        if (Mathf.Abs(rb.velocity.x) < 3f && Mathf.Abs(rb.velocity.y) < 3f)
        {
            rb.AddForce(new Vector2(Input.GetAxis("Horizontal") * speed * Time.deltaTime, Input.GetAxis("Vertical") * speed * Time.deltaTime));
        }
        if(transform.localPosition.y < -0.05)
        {
            // Looks up the object named "mini igrica" each frame the ball is below -0.05.
            GameObject.Find("mini igrica").GetComponent<TerenController>().JustRestart();
        }
        if (Input.GetAxisRaw("Horizontal") == 1)
        {
            if(TerenController.instance != null)
            {
                // Indicator indices map as 3 right, 2 left, 0 up, 1 down.
                TerenController.instance.pressed[3].SetActive(true);
            }
        }
        else if (!Input.GetMouseButton(0) && TerenController.instance != null)
        {
            // Indicators switch off only while the left mouse button is up, so a held click keeps
            // them lit.
            TerenController.instance.pressed[3].SetActive(false);
        }

        if (Input.GetAxisRaw("Horizontal") == -1)
        {
            if (TerenController.instance != null)
            {
                TerenController.instance.pressed[2].SetActive(true);
            }
        }
        else if (!Input.GetMouseButton(0) && TerenController.instance != null)
        {
            TerenController.instance.pressed[2].SetActive(false);
        }

        if (Input.GetAxisRaw("Vertical") == 1)
        {
            if (TerenController.instance != null)
            {
                TerenController.instance.pressed[0].SetActive(true);
            }
        }
        else if (!Input.GetMouseButton(0) && TerenController.instance != null)
        {
            TerenController.instance.pressed[0].SetActive(false);
        }

        if (Input.GetAxisRaw("Vertical") == -1)
        {
            if (TerenController.instance != null)
            {
                TerenController.instance.pressed[1].SetActive(true);
            }
        }
        else if (!Input.GetMouseButton(0) && TerenController.instance != null)
        {
            TerenController.instance.pressed[1].SetActive(false);
        }
    }

    /// <summary>
    /// Applies the same speed cap and scaling as keyboard input, with x and y acting like axis
    /// values, so (1, 0) pushes right.
    /// </summary>
    public void AddForceOnClick(float x, float y)
    {
        if (Mathf.Abs(rb.velocity.x) < 3f && Mathf.Abs(rb.velocity.y) < 3f)
        {
            rb.AddForce(new Vector2(x * speed * Time.deltaTime, y * speed * Time.deltaTime));
        }
    }
}
