using UnityEngine;
using System.Collections;

/// <summary>
/// Bumper, if hit then the script adds a force to the ball, a sound FX and changes its scale and color for a time and restores them
/// </summary>
public class Bumper : MonoBehaviour 
{
	public float scaleTo = 1.2f;

	public int points = 25;

	public AudioClip soundClip;

	/// <summary>
	/// AudioSource to play the sound
	/// </summary>
	private AudioSource audioSource;


	public float explosionZ = 100f, explosionX = 100f;
	
	/// <summary>
	/// Is the Object that is hit
	/// </summary>
	public Transform bumperTransform;

	public GameObject prefab;
	
	/// <summary>
	/// MeshRenderer of the object, to change the color when hit
	/// </summary>
	public MeshRenderer bumperRenderer;

	private Color initColor;
	
	
	void Start () 
	{
		// The renderer may sit on another object. Its colour is captured once here for the
		// restore.
		initColor = bumperRenderer.material.color;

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

			// A fixed impulse along +x and +z, whatever the hit direction.
			_other.rigidbody.AddForce(explosionX,0, explosionZ, ForceMode.Impulse);
			OutOfBounds.PinballAddPoints(points);
			
			// Only x and z grow, and y stays 1. restartBumper puts back (1,1,1), not the scene
			// scale.
			bumperTransform.localScale = new Vector3(scaleTo, 1, scaleTo);
			// Alpha drops to 0.8 for a quarter second. The restore uses the colour captured in
			// Start.
			bumperRenderer.material.color = new Color(initColor.r, initColor.g, initColor.b, 0.8f);

			StartCoroutine(restartBumper(0.25f));

			//Instantiate the object with the text with the points
			GameObject auxObject =  (GameObject) Instantiate(prefab, new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), Quaternion.identity );
			auxObject.GetComponent<TxtPointsScript> ().points = this.points;

			auxObject.GetComponent<TxtPointsScript>().numColor = 4;
		}
	}


	IEnumerator restartBumper(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		bumperTransform.localScale = new Vector3(1, 1, 1);
		bumperRenderer.material.color = new Color(initColor.r, initColor.g, initColor.b, initColor.a);
	}
}
