using UnityEngine;

/// <summary>
/// BlackHole, if touched the ball is sent to a new position (exitHole), the angular velocity and velocity is reset to 0.
/// The black hole adds points to the total
/// </summary>
public class BlackHole : MonoBehaviour 
{
	private Color initColor;

	public int points = 500;

	public AudioClip soundClip;

	public AudioSource audioSource;

	/// <summary>
	/// Exit hole's position transform to set the position of the ball.
	/// </summary>
	public Transform exitHoleTransform;

	/// <summary>
	/// The ball. Needs set the same ball in OutOfbounds
	/// </summary>
	public GameObject ball;

	
	// Use this for initialization
	void Start () 
	{}
	
	void OnTriggerEnter(Collider _other)
	{
		if(_other.transform.tag == "Ball")
		{
			if(soundClip != null)
			{
				audioSource.PlayOneShot(soundClip);
			}

			//Add points
			OutOfBounds.PinballAddPoints(points);

			// Both velocities are zeroed before the move, so the ball leaves exitHoleTransform at
			// rest rather than keeping its entry speed.
			ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
			ball.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			// Moves the ball set in the inspector, which need not be the collider that entered.
			ball.transform.position = exitHoleTransform.position;


		}
	}
}
