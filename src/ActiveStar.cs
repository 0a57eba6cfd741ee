using UnityEngine;
using System.Collections;

/// <summary>
/// Active star, when you touch it the text with the points appear and disappear
/// </summary>
public class ActiveStar : MonoBehaviour 
{
	public int points = 125;

	/// <summary>
	/// Prefab that has the text for the points
	/// </summary>
	public GameObject prefab;

	public GameObject starsObjects;

	public GameObject[] stars;

	private Vector3 initPos;

	public AudioClip soundClip;

	public AudioSource audioSource;


	// Use this for initialization
	void Start () 
	{
		// Captured once, so every restore returns the star to its start position.
		initPos = transform.position;
	}
	
	/// <summary>
	/// When other object touch this object fire the function
	/// </summary>
	void OnTriggerEnter(Collider _other)
	{	
		if(_other.transform.tag == "Ball")
		{
			// Drops the star one unit while hit. restartObject lifts it back after one second.
			transform.position = new Vector3(initPos.x , initPos.y-1, initPos.z);

			if(soundClip != null)
			{
				audioSource.PlayOneShot(soundClip);
			}

			// Stars are switched back on only when their container was hidden. Stars turned off
			// while it shows stay off.
			if(! starsObjects.activeSelf)
			{
				for(int i=0; i<stars.Length; i++)
				{
					stars[i].SetActive(true);
				}
			}
				
			starsObjects.SetActive(true);

			//Add points to the total
			OutOfBounds.PinballAddPoints(points);


			// Each hit starts its own restore, so repeated hits only move the star back to initPos
			// again.
			StartCoroutine(restartObject(1.0f));

			//Instantiate the object with the text with the points
			GameObject auxObject =  (GameObject) Instantiate(prefab, new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), Quaternion.identity );
			// Each scoring object passes its own numColor to the points text.
			auxObject.GetComponent<TxtPointsScript> ().points = this.points;

			auxObject.GetComponent<TxtPointsScript>().numColor = 2;
		}
	}


	IEnumerator restartObject(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		transform.position = new Vector3(initPos.x , initPos.y, initPos.z);
	}

}
