using UnityEngine;
using System.Collections;

/// <summary>
/// Adds force to the ball, plays a sound if the AudioClip is attached and the audiosource, the scale of the object is changed for a time and points are added
/// </summary>
public class BtnBouncer : MonoBehaviour 
{
	public float explosionStrength = 5000f;

	public int points = 100;

	public AudioClip soundClip;

	public AudioSource audioSource;

	/// <summary>
	/// Initial scale, restart the scale to that value
	/// </summary>
	private Vector3 initScale;

	public GameObject prefab;
	
	// Use this for initialization
	void Start () 
	{
		// Captured once, so every restore returns to this scale.
		initScale = transform.localScale;
	}
	
	void OnTriggerEnter(Collider _other)
	{
		if(_other.transform.tag == "Ball")
		{
			if(soundClip != null)
			{
				audioSource.PlayOneShot(soundClip);
			}

			// A trigger supplies a Collider, so the Rigidbody is fetched from it. The push stops
			// at 5 units.
			_other.GetComponent<Rigidbody>().AddExplosionForce(explosionStrength, transform.position, 5);
			OutOfBounds.PinballAddPoints(points);
			
			// Narrows only x, by a fixed 0.2, e.g. 1.0 to 0.8, for 0.15 seconds.
			transform.localScale = new Vector3(initScale.x - 0.2f, initScale.y, initScale.z);
			
			StartCoroutine(restartObject(0.15f));


			//Instantiate the object with the text with the points
			GameObject auxObject =  (GameObject) Instantiate(prefab, new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), Quaternion.identity );
			auxObject.GetComponent<TxtPointsScript> ().points = this.points;

			auxObject.GetComponent<TxtPointsScript>().numColor = 3;
		}
	}


	IEnumerator restartObject(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		transform.localScale = initScale;
	}
}
