/*
 * Drives one draggable piece in a sorting puzzle: the player drags it, and on release it either
 * glides back to its start or, if it overlaps a box, is judged against its kutija id. Pressed,
 * Relesed and Clicked only set flags and targets, Move sets the position directly, and Update
 * animates scale and position from those flags each frame. The static selected and finished fields
 * are shared by every piece, so KutijaClick judges whichever piece is selected and, on a wrong
 * box, sends every finished piece back to its start and resets the counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class Slovo1 : MonoBehaviour {

    // game object where to move slovo after its right place is reached
    public Transform boxPosition;


    // id in which box is that slovo
    // 1 - grcka
    // 2 - rim
    // 3 - egipat
    public int kutija;

    //if slovo is in one of boxes it can be set on deffrent position
    public Vector3 finishPosition;

    //counter of right placed slovos
    public GameObject counter;

    //starting slovo position
    private Vector3 startPosition;

    //scale when object is pressed or selected
    private Vector3 scaleUpSize;

    /// <summary>
    /// Scale captured in Start; the shrink phase in Update eases back to it.
    /// </summary>
    private Vector3 normalScaleSize;

    /// <summary>
    /// Update grows the piece toward scaleUpSize while scaleUp is true, and otherwise shrinks it
    /// toward normalScaleSize while scaleDown is true, so scaleUp wins if both are set.
    /// </summary>
    private bool scaleUp;
    private bool scaleDown;

    /// <summary>
    /// When true, the end of each grow starts a shrink and the end of each shrink starts a grow, so
    /// a selected piece pulses until DeactivateSelected clears it.
    /// </summary>
    private bool scaleUpDown;

    /// <summary>
    /// Elapsed seconds of the current scale phase, used as the Lerp factor; Lerp clamps it at 1, so
    /// the phase ends by the time it reaches 1, and it is reset to 0.
    /// </summary>
    private float speed;

    /// <summary>
    /// Half-width, in world units, of the square around startPosition inside which a release counts
    /// as a click.
    /// </summary>
    private float clickRange;

    /// <summary>
    /// Shared by all pieces: the piece that is pulsing or being judged, or null when none.
    /// </summary>
    public static GameObject selected;

    /// <summary>
    /// Shared list of pieces placed in their right box; a wrong placement empties it.
    /// </summary>
    public static List<GameObject> finished;

    /// <summary>
    /// Fast glide: each frame covers 13% of the remaining distance to lerpPosition, so its speed
    /// depends on frame rate.
    /// </summary>
    private bool lerpToPosition;

    /// <summary>
    /// Shared target for both glides; whichever of lerpToPosition or MoveToPosition is on steers
    /// toward it.
    /// </summary>
    private Vector3 lerpPosition;

    /// <summary>
    /// False while ToKutija is judging this piece, which skips Move and the return glide in
    /// Relesed; DeactivateSelected sets it back to true.
    /// </summary>
    private bool moveEnabled;

    // na kojoj se kutiji nalazi slovo
    private int toKutija;

    /// <summary>
    /// Slow move at a fixed 0.003 units per frame, first into the box and then on to
    /// finishPosition.
    /// </summary>
    private bool MoveToPosition;

    // Use this for initialization
    void Start () {
        // -1 means the piece is over no box; OnTriggerEnter and OnTriggerExit keep this value
        // current.
        toKutija = -1;

        moveEnabled = true;

        clickRange = 0.5f;

        startPosition = transform.position;
        // Every piece runs this, so the shared list and the selection start empty when the scene
        // loads.
        finished = new List<GameObject>();

        selected = null;

        speed = 0;

        // An absolute target of 1.2 on x and y, whatever the starting scale; z stays 1.
        scaleUpSize = new Vector3(1.2f, 1.2f, 1);

        normalScaleSize = transform.localScale;

    }
	
	// Update is called once per frame
	void Update () {


        if (scaleUp)
        {
            // Example: at 60 fps, speed grows by about 0.0167 per frame. Because each Lerp starts
            // from the current scale, the gap closes faster than linearly, and at speed 1 the
            // scale lands exactly on the target.
            speed += Time.deltaTime;
            transform.localScale = Vector3.Lerp(transform.localScale, scaleUpSize, speed);
            // Unity's Vector3 equality is approximate (within about 1e-5), so a nearly equal scale
            // also ends the phase.
            if(transform.localScale == scaleUpSize)
            {
                speed = 0;
                scaleUp = false;
                // Hand over to the shrink phase only while pulsing.
                if (scaleUpDown) scaleDown = true;
            }

        }
        else if (scaleDown)
        {
            speed += Time.deltaTime;
            transform.localScale = Vector3.Lerp(transform.localScale, normalScaleSize, speed);
            if (transform.localScale == normalScaleSize)
            {
                speed = 0;
                scaleDown = false;

                if (scaleUpDown)
                    scaleUp = true;
            }
        }

        if(lerpToPosition)
        {
            // Example: a piece 10 units away is 8.7 units away after one frame and 7.57 after two.
            transform.position = Vector3.Lerp(transform.position, lerpPosition, 0.13f);
            // A piece gliding back stops at its start, unmasked; only MoveToPosition masks a piece
            // and sends it on to finishPosition.
            if(transform.position == lerpPosition)
            {
                lerpToPosition = false;
            }
        }

        if (MoveToPosition)
        {
            // Example: a 1-unit trip takes about 334 frames.
            transform.position = Vector3.MoveTowards(transform.position, lerpPosition, 0.003f);
            if (transform.position == lerpPosition)
            {
                // On arrival the piece and up to three child sprites are set to show only inside a
                // sprite mask: child 0, child 1 and child 1's first child. The wrong branch of
                // KutijaClick reverses these same sprites.
                if (transform.gameObject != null)
                {
                    transform.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                    if(transform.childCount != 0)
                    {
                        if(transform.GetChild(0).GetComponent<SpriteRenderer>() != null)
                        {
                            transform.GetChild(0).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                        }
                        if(transform.childCount > 1)
                        {
                            if(transform.GetChild(1).transform.childCount != 0)
                            {
                                if (transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>() != null)
                                {
                                    transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                                }
                            }
                            if (transform.GetChild(1).GetComponent<SpriteRenderer>() != null)
                            {
                                transform.GetChild(1).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                            }
                        }
                    }
                    // Second leg: retarget to finishPosition, read as local to the parent, so the
                    // piece needs a parent here. Example: an unscaled parent at (5,0,0) and
                    // finishPosition (0,1,0) give a target of (5,1,0).
                    transform.GetComponent<Slovo1>().lerpPosition = transform.parent.TransformPoint(transform.GetComponent<Slovo1>().finishPosition);
                }
                // If the box position already equals the finish point, the move ends now.
                // Otherwise it continues next frame, and on arrival it recomputes the same target
                // and stops.
                if (transform.position == lerpPosition)
                {
                    MoveToPosition = false;
                }
            }
        }
    }

    public void Pressed()
    {
        // A piece that was pulsing before is released before this one is grabbed.
        DeactivateSelected();

        scaleUpDown = false;
        scaleUp = true;
        scaleDown = false;
        // Cancelling both glides keeps Update from pulling the piece away while it is dragged.
        lerpToPosition = false;
        MoveToPosition = false;
    }

    public void Relesed()
    {
        scaleDown = true;
        scaleUp = false;

        if (moveEnabled)
        {
            // The glide home starts first. If ToKutija below accepts the piece, KutijaClick
            // overwrites lerpPosition, and this same glide then heads for the box instead.
            lerpPosition = startPosition;
            lerpToPosition = true;
        }

        // Released while overlapping a box, so the piece is judged now.
        if (toKutija != -1)
        {
            ToKutija(toKutija);
        }
    }

    public void Clicked()
    {
        // Example: with start (2,1) and range 0.5, position (2.3,1.4) counts as a click and
        // (2.6,1) does not; z is ignored.
        if(transform.position.x > startPosition.x - clickRange &&
            transform.position.x < startPosition.x + clickRange &&
           transform.position.y > startPosition.y - clickRange &&
           transform.position.y < startPosition.y + clickRange)
        {
            scaleUpDown = true;
            scaleUp = true;

            // Recorded so that a later KutijaClick call judges this piece.
            selected = this.gameObject;
        }
    }

    public void Move()
    {
        if (moveEnabled)
        {
            // The z term is the piece's depth in front of the camera, so ScreenToWorldPoint keeps
            // the piece's own z. Example: a piece at z 0 and a camera at z -10 facing +z give
            // depth 10 and a result at z 0.
            Vector3 mouseScreenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
            Vector3 objPosChanger = Camera.main.ScreenToWorldPoint(mouseScreenPos);
            transform.position = objPosChanger;
        }
    }

    public void DeactivateSelected()
    {
        // Acts on the shared selected piece, which need not be this one.
        if (selected != null)
        {
            selected.GetComponent<Slovo1>().moveEnabled = true;
            selected.GetComponent<Slovo1>().scaleUpDown = false;
            selected.GetComponent<Slovo1>().scaleUp = false;
            selected.GetComponent<Slovo1>().scaleDown = true;
            selected = null;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Box identity comes from the name of the other collider's GameObject. The ids match the
        // kutija values, and a box named Kutija counts as id 1.
        if (other.gameObject.name.Equals("kutijaEgipat"))
        {
            toKutija = 3;
        }
        else if (other.gameObject.name.Equals("kutijaGrcka"))
        {
            toKutija = 1;
        }
        else if (other.gameObject.name.Equals("kutijaRim"))
        {
            toKutija = 2;
        }
        else if (other.gameObject.name.Equals("Kutija"))  //novi level
        {
            toKutija = 1;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving any known box clears the id, even if the piece still overlaps another box.
        if (other.gameObject.name.Equals("kutijaEgipat") || other.gameObject.name.Equals("kutijaGrcka") || other.gameObject.name.Equals("kutijaRim") || other.gameObject.name.Equals("Kutija"))
        {
            toKutija = -1;
        }
    }

    public void ToKutija(int id)
    {
        // Makes this piece the one KutijaClick judges and locks dragging until DeactivateSelected.
        selected = this.gameObject;
        moveEnabled = false;
        KutijaClick(id);
    }

    // predji u odredjenu kutiju
    // odredjuje kojoj kutiji je ovo prosledjeno
    // 1 - grcka
    // 2 - rim
    // 3 - egipat
    public void KutijaClick(int id)
    {
        // Nothing happens when no piece is selected.
        if (selected != null)
        {
            // da li je program dobio tacnu kutiju
            if (selected.GetComponent<Slovo1>().kutija == id)
            {
                // With its collider off, a placed piece gets no more trigger events.
                selected.GetComponent<Collider>().enabled = false;
                selected.GetComponent<Slovo1>().lerpPosition = selected.GetComponent<Slovo1>().boxPosition.transform.position;
                selected.GetComponent<Slovo1>().MoveToPosition = true;
                finished.Add(selected);

                // Uses this instance's counter field, not the selected piece's.
                counter.GetComponent<Counter>().IncriseCounter();
            }
            else
            {
                // One wrong box undoes all progress: every placed piece gets its collider and
                // dragging back, glides to its start and is unmasked.
                foreach (GameObject os in finished)
                {
                    os.GetComponent<Collider>().enabled = true;
                    os.GetComponent<Slovo1>().moveEnabled = true;
                    os.GetComponent<Slovo1>().lerpPosition = os.GetComponent<Slovo1>().startPosition;
                    os.GetComponent<Slovo1>().lerpToPosition = true;
                    os.GetComponent<Slovo1>().MoveToPosition = false;
                    os.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                    if (os.transform.childCount != 0)
                    {
                        if (os.transform.GetChild(0).GetComponent<SpriteRenderer>() != null)
                        {
                            os.transform.GetChild(0).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                        }
                        if (os.transform.childCount > 1)
                        {
                            if(os.transform.GetChild(1).transform.childCount != 0)
                            {
                                if (os.transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>() != null)
                                {
                                    os.transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                                }
                            }
                            if (os.transform.GetChild(1).GetComponent<SpriteRenderer>() != null)
                            {
                                os.transform.GetChild(1).GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
                            }
                        }
                    }
                }
                finished.Clear();

                counter.GetComponent<Counter>().ResetCounter();
            }
            // Runs after both outcomes, stopping the pulse and clearing selected.
            DeactivateSelected();
        }
    }

   
}
