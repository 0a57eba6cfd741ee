/*
 * Keeps the pinball score and handles the ball leaving play. The static PINBALL_POINTS is fed by
 * PinballAddPoints from scoring objects and redrawn every frame. When the ball hits this object,
 * it is stopped and sent back to its start, the PlayerPrefs best score is replaced if beaten, and
 * the launch UI and end layer are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutOfBounds : MonoBehaviour {

    public static int PINBALL_POINTS = 0;

    public Transform ball;
    private Vector3 startingPos;
    public GameObject boundaryTapa;
    public GameObject initButton;
    public Text txtPoints;
    public Text txtBestPoints;
    public AudioClip soundClipNewRecord;
    public AudioClip soundClip;
    public AudioSource audioSource;
    public GameObject newRecord;
    public GameObject _winLayer;

    void Start() {
        // Gravity pulls along negative z as well as y, so the ball rolls toward negative z on the
        // table.
        UnityEngine.Physics.gravity = new UnityEngine.Vector3(0, -4.0F, -10.0F);
        PINBALL_POINTS = 0;
        int bestScore = PlayerPrefs.GetInt("PINBALL_SCORE",0);
        txtBestPoints.text = bestScore.ToString("0000000000");
        startingPos = ball.position;
    }

    void Update() {
        // Pads the score to ten digits, so 5000 shows as 0000005000.
        txtPoints.text = PINBALL_POINTS.ToString("0000000000");
    }

    void OnCollisionEnter(Collision _other) {
        if(_other.gameObject.tag == "Ball") {
            _other.rigidbody.velocity = Vector3.zero;
            _other.transform.position = startingPos;

            //SONIDO
            if(soundClip != null){
                audioSource.PlayOneShot(soundClip);
            }

            int bestScore = PlayerPrefs.GetInt("PINBALL_SCORE",0);
            if(PINBALL_POINTS > bestScore){
                if(soundClipNewRecord != null){
                    audioSource.PlayOneShot(soundClipNewRecord);
                }
                newRecord.SetActive(true);
                PlayerPrefs.SetInt("PINBALL_SCORE",PINBALL_POINTS);
                txtBestPoints.text = PINBALL_POINTS.ToString("0000000000");
            }

            boundaryTapa.SetActive(false);
            initButton.SetActive(true);
            _winLayer.SetActive(true);
        }
    }

    public static void PinballAddPoints(int points){
        PINBALL_POINTS += points;
        // -1 is a reset signal from PullSpring: it is added and then overwritten with 0, so the
        // score restarts at each launch.
        if(points == -1) {          //Sacar la BOLA
            PINBALL_POINTS = 0;
        }   
    }
}
