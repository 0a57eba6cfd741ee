/*
 * Clock-reading puzzle: three hh:mm options are shown and one is drawn on the hands; each correct
 * pick fills one progress slot until all are filled and the win layer appears. onClickOption
 * judges a pick and schedules reset, which draws new options and unlocks input.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Puzzle 10. Esfera
/// </summary>
public class Game10_Clock : MonoBehaviour {

    public RectTransform littleHand;

    public RectTransform bigHand;

	public RawImage[] timeBckImage;

	public Text[] txtTimeOptions;

	private int numOptCorrect;

	public string[] txtWhatTimeIdioma;

	public Text txtWhatTime;

	/// <summary>
	/// Todos los sonidos que explican el funcionamiento del puzzle, uno por idioma
	/// </summary>
	public AudioClip[] soundInit;

	public AudioClip soundOK;

	public AudioClip soundError;

	private AudioSource audioSource;

	public Animator animator;

	private bool _STOP_GAME;

	public Color colorError;

	public Color colorOk;

	public Color colorNormal;

	public RawImage[] arrayAciertos;

	private int numAciertos;

	public Text txtMinutes;

	public Text txtHours;

	public string[] idiomaMinutes;

	public string[] idiomaHours;


	public GameObject _winLayer;

	// Use this for initialization
	void Start () 
	{
		audioSource = GetComponent<AudioSource>();
		
		calculateRandomTimes();

		// Common.IDIOMA starts at 1, so it is shifted to a zero-based index; each language array
		// needs one entry per language.
		audioSource.PlayOneShot( soundInit[Common.IDIOMA-1]);


		txtWhatTime.text = txtWhatTimeIdioma[Common.IDIOMA-1];

		txtMinutes.text = idiomaMinutes[Common.IDIOMA-1];
		txtHours.text = idiomaHours[Common.IDIOMA-1];

	}
	
	// Update is called once per frame
	void Update () {}


	private void calculateRandomTimes()
	{
		// Integer Random.Range excludes the max: index 0..2, hours 0..12, minutes 0..59.
		numOptCorrect = Random.Range(0,3);

		int[] antNumbers = new int[3]{-1,-1,-1};

		for(int i=0; i<3; i++)
		{
			string numStr = string.Empty;

			int hours = 0;
			int minute = Random.Range (0,60);

			bool numIsOk = false;
			// Hours are redrawn until they differ from every earlier option, so no two choices
			// share an hour; minutes may repeat.
			while(!numIsOk)
			{
				hours = Random.Range(0,13);

				numIsOk = true;
			
				for(int j=0; j<i; j++)
				{
					if(antNumbers[j] == hours)
					{
						numIsOk = false;
					}
				}
			}

			antNumbers[i] = hours;

			// Zero-padded, e.g. hours 7 and minute 5 give "07:05".
			if(hours < 10)
			{
				numStr+="0";
			}
			

			numStr += hours + ":";

			if(minute < 10)
			{
				numStr+="0";
			}

			numStr+=minute;
			
			if(i == numOptCorrect)
			{
				// 30 degrees per hour and 6 per minute, negative to turn clockwise: 3:15 gives -90
				// on both hands.
				littleHand.rotation = Quaternion.Euler(0f,0f,-hours * 360/12);
				bigHand.rotation = Quaternion.Euler(0f,0f,-minute * 360/60);
			}
			
			txtTimeOptions[i].text = numStr;
		}

		print("Correcta pos: "+numOptCorrect);
	}



	public void onClickOption( int numOpt )
	{
		if(_STOP_GAME) { return;}

		if(numOpt == numOptCorrect) 
		{
			// Blocks further clicks until reset runs.
			_STOP_GAME = true;

			animator.Play("ClockOk");
			audioSource.PlayOneShot(soundOK);

			timeBckImage[numOpt].color = colorOk;

			arrayAciertos[numAciertos].color = colorOk;
			numAciertos++;

			if(numAciertos >= arrayAciertos.Length)
			{
				_winLayer.SetActive(true);	
			}
			else
			{
				// Called by name, so renaming reset breaks it; after the last slot no reset runs
				// and input stays locked.
				Invoke("reset",2.0f);
			}
		}
		else 
		{
			animator.Play("ClockError");
			audioSource.PlayOneShot(soundError);
			timeBckImage[numOpt].color = colorError;
			// A wrong pick marks the current slot but does not advance; a later correct pick
			// recolors it.
			arrayAciertos[numAciertos].color = colorError;
		}
	}

	public void reset()
	{
		calculateRandomTimes();
		animator.Play("ClockIdle");

		for(int i=0; i< timeBckImage.Length; i++){
			timeBckImage[i].color = colorNormal;
		}
		_STOP_GAME = false;
	}


}
