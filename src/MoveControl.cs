/*
 * Pushes a rigidbody around the X–Y plane with force from the Horizontal and Vertical input axes.
 */
using UnityEngine;

public class MoveControl : MonoBehaviour
{

    public float speed = 1;

    private Rigidbody rb;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        // Z position and every rotation are frozen, so input forces only slide the body in X and
        // Y.
        rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY |
                         RigidbodyConstraints.FreezeRotationZ;
    }

    private void FixedUpdate()
    {
        // Axis values lie in −1..1, so with speed 1 each force component is at most 1.
        float horizontalAxis = Input.GetAxis("Horizontal") *speed;
        float verticalAxis = Input.GetAxis("Vertical") * speed;
        Vector3 movementVector = new Vector3(horizontalAxis, verticalAxis, 0);
        // This sets scene-wide gravity along −Z on every physics step, which the frozen Z position
        // keeps from moving this body.
        Physics.gravity = new Vector3(0, 0, -1);
        rb.AddForce(movementVector);
    }
    
}
