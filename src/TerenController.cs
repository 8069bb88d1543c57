using UnityEngine;

/// <summary>
/// The board of the ball mini-game; pressed holds the arrow highlights (up, down, left, right).
/// </summary>
public class TerenController : MonoBehaviour {

	public static TerenController instance;
	public GameObject[] pressed;
	public Rigidbody ball;
	Vector3 ballStart;

	void Awake () {
		instance = this;
	}

	void Start () {
		ballStart = ball.transform.localPosition;
	}

	/// <summary>
	/// Puts the ball back at its start, at rest.
	/// </summary>
	public void JustRestart () {
		ball.transform.localPosition = ballStart;
		ball.velocity = Vector3.zero;
	}
}
