using UnityEngine;

/// <summary>
/// Detecta saque.
/// </summary>
public class DetectaSaque : MonoBehaviour 
{
	public GameObject boundaryTapa;
	
	/// <summary>
	/// Limitador del saque que obliga al estar top ha colocar las pelotas
	/// </summary>
	public GameObject initButton;
	
	/// <summary>
	/// Sonido de la tapa
	/// </summary>
	public AudioClip soundClip;
	private AudioSource audioSource;

	public GameObject newRecord;

	
	public int points = 100;

	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// Cuando otro objeto coliciona con este objeto lanza esta función
	/// </summary>
	void OnTriggerEnter(Collider _other)
	{
		// Every entry, not just the first, shows boundaryTapa, hides initButton and newRecord, and
		// adds points.
		if(_other.gameObject.tag =="Ball")
		{
			boundaryTapa.SetActive (true);
			initButton.SetActive(false);
			newRecord.SetActive(false);

			if(soundClip != null)
			{
				audioSource.PlayOneShot(soundClip);
			}
			OutOfBounds.PinballAddPoints(points);	

			
			
		}
	}
}
