using UnityEngine;
using System.Collections;

/// <summary>
/// Bouncer, if hit then the script adds a force to the ball, a sound FX and changes its scale and color for a time and restores them
/// </summary>
public class Bouncer : MonoBehaviour 
{
	public float scaleBase = 3f;
	public float scaleTo = 3.2f;

	public int points = 10;

	public AudioClip soundClip;

	/// <summary>
	/// AudioSource to play the sound
	/// </summary>
	private AudioSource audioSource;

	public GameObject prefab;

	public float explosionStrength = 5000f;

	/// <summary>
	/// MeshRenderer of the object, to change the color when hit
	/// </summary>
	private MeshRenderer bouncerRenderer;

	private Color initColor;
	
	
	void Start () 
	{
		// Reading .material gives this renderer its own copy, so a colour change affects this
		// bouncer only.
		initColor = GetComponent<MeshRenderer>().material.color;

		audioSource = GetComponent<AudioSource>();
	}
	
	

	/// <summary>
	/// When other object touch this object fire the function
	/// </summary>
	void OnCollisionEnter(Collision _other)
	{
		if(_other.transform.tag == "Ball")
		{
			if(soundClip != null)
			{
				audioSource.PlayOneShot(soundClip);
			}

			// The push fades with distance from the centre and stops at 5 units.
			_other.rigidbody.AddExplosionForce(explosionStrength, transform.position, 5);
			OutOfBounds.PinballAddPoints(points);
			
			// scaleTo and scaleBase are absolute scales, not factors. The restore sets scaleBase,
			// not the scale from the scene.
			transform.localScale = new Vector3(scaleTo, scaleTo, scaleTo);
			// The hit colour keeps the base RGB but forces full opacity. The restore puts back the
			// original alpha.
			GetComponent<MeshRenderer>().material.color = new Color(initColor.r, initColor.g, initColor.b, 1.0f);
			
			// Overlapping hits each start a coroutine, so the first to finish restores the look.
			StartCoroutine(restartBumper(0.25f));

			//Instantiate the object with the text with the points
			GameObject auxObject =  (GameObject) Instantiate(prefab, new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), Quaternion.identity );
			auxObject.GetComponent<TxtPointsScript> ().points = this.points;

			auxObject.GetComponent<TxtPointsScript>().numColor = 0;
		}
	}


	IEnumerator restartBumper(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		transform.localScale = new Vector3(scaleBase, scaleBase, scaleBase);
		GetComponent<MeshRenderer>().material.color = new Color(initColor.r, initColor.g, initColor.b, initColor.a);
	}
}
