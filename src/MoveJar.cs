/*
 * Drives a draggable jar that slides along x, falls under extra gravity, and locks once it is
 * pushed far enough left. The drag handlers move it sideways between minX and maxX. Update then
 * keeps it from going back right and, for jarHemija jars, raises onAboutToFall a single time once
 * it passes minX. ChangeSpriteToBroken turns it into a static broken sprite and releases
 * keyObject.
 */
using UnityEngine;
using UnityEngine.Events;

public class MoveJar : MonoBehaviour
{
    public UnityEvent onBroken;

    public UnityEvent onAboutToFall;

    Vector3 position = new Vector3(2.15f, 0.15f, 0);
    public float minX, maxX;

    public bool jarHemija;

    /// <summary>
    /// Holds the leftmost x seen so far. Once noRight is set, the jar may still move left but can
    /// never return to the right of this value.
    /// </summary>
    float left;

    public GameObject keyObject;

    public GameObject destroyedVersion;

    public float height;


    public Sprite brokenSprite;
    Rigidbody rigidbody;
    
    Vector3 targetPos;

    bool noRight = false;

    bool once = false; 


    bool enableDrag = false;
    void Start()
    {
        rigidbody = GetComponent<Rigidbody>();
        enableDrag = true;
        targetPos = transform.localPosition;
        left = transform.position.x;
    }

    private void FixedUpdate()
    {
        // Adds 1.6 times gravity on each physics step, on top of any gravity the Rigidbody already
        // applies.
        rigidbody.AddForce(Physics.gravity * 1.6f);
    }

    void Update()
    {
        // Acts as a hard floor one unit left of minX; for example, a minX of 0.5 keeps x at or
        // above -0.5.
        if (transform.position.x < minX - 1)
        {
            Vector3 change = transform.position;
            change.x = minX - 1;
            transform.position = change;
        }
        if (noRight)
        {

            if (transform.position.x < left)
            {
                left = transform.position.x;
            }
            if (transform.position.x > left)
            {
                Vector3 change = transform.position;
                change.x = left;
                transform.position = change;
            }
        }
        if (!jarHemija)
        {
            // Non-jarHemija jars lock at the fixed x of 1.2, whatever minX is.
            if (transform.position.x < 1.2f)
            {
                noRight = true;
                enableDrag = false;
            }
        }
        else
        {
            if (transform.position.x < minX )
            {
                // The once flag makes onAboutToFall fire only on the first frame past minX.
                if(!once)
                {
                    noRight = true;
                    enableDrag = false;
                    onAboutToFall.Invoke();
                    once = true;
                }
                
            }
        }



    }
        public void OnObjectPressed()
    {
        
    }

    public void ChangeSpriteToBroken()
    {
        // Destroy takes effect at the end of the frame, so GetComponent<Collider> below can still
        // return this BoxCollider.
        Destroy(GetComponent<BoxCollider>());
        onBroken.Invoke();
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.BOTTLE_BREAK);
        GetComponent<SpriteRenderer>().sprite = brokenSprite;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Collider>().enabled = false;
        GetComponent<ObjectClickEvents>().onDrag = null;

        if (keyObject != null)
        {
            keyObject.SetActive(true);
        }

        transform.eulerAngles = Vector3.zero;

        transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        transform.position = new Vector3(transform.position.x, transform.position.y + 0.23f, transform.position.z);
        if (keyObject != null)
        {
            // This runs after the rotation reset, the scaling and the lift, so the local offset is
            // measured in the jar's final upright frame at 0.9 scale.
            keyObject.transform.position = transform.TransformPoint(new Vector3(0.268f, 0.079f, 0));
        }

        transform.rotation = Quaternion.identity;

        
    }
    public void OnObjectRelesed()
    {
       
    }

    public void OnObjectClick()
    {
        
    }


    public void OnObjectDrag()
    {
        if (enableDrag)
        {
            Debug.Log("TEST?2");
            // The pointer is projected at the jar's own depth, and only its x is used; y and z
            // keep their current values.
            float dist = transform.position.z - Camera.main.transform.position.z;

            targetPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, dist);
            targetPos = Camera.main.ScreenToWorldPoint(targetPos);
            Vector3 targetPos1 = new Vector3(targetPos.x, transform.position.y, transform.position.z);

            // Reaching minX switches dragging off for good, but the jar still moves to that x on
            // this frame. Past maxX, x is clamped: with maxX 3 and the pointer at 4, x becomes 3.
            if (targetPos1.x <= minX)
            {
                enableDrag = false;
            }
            else if (targetPos1.x >= maxX)
            {
                targetPos1 = new Vector3(maxX, targetPos1.y, targetPos1.z);

            }


            transform.position = targetPos1;
        }

    }

    public void NewDrag(int hint)
    {
        // While a hint is playing, drags are ignored unless hint matches the current hint step;
        // otherwise this behaves the same as OnObjectDrag.
        if (HintWithAssets.instance.playHint && HintWithAssets.currentStep != hint) { return; }

        if (enableDrag)
        {
            Debug.Log("TEST?2");
            float dist = transform.position.z - Camera.main.transform.position.z;

            targetPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, dist);
            targetPos = Camera.main.ScreenToWorldPoint(targetPos);
            Vector3 targetPos1 = new Vector3(targetPos.x, transform.position.y, transform.position.z);

            if (targetPos1.x <= minX)
            {
                enableDrag = false;
            }
            else if (targetPos1.x >= maxX)
            {
                targetPos1 = new Vector3(maxX, targetPos1.y, targetPos1.z);

            }


            transform.position = targetPos1;
        }

    }

    public void DestroyDelay()
    {
        Destroy(GetComponent<ObjectClickEvents>());
    }
}
