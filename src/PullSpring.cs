/*
 * Launches the ball from a button. clickSaque pushes it with an explosion force of 10000 centred
 * on this object within a 5-unit radius, resets the score through PinballAddPoints(-1) and plays
 * the launch sound if one is set.
 */
using UnityEngine;

public class PullSpring : MonoBehaviour {

    public GameObject ball;
    public AudioClip soundClip;
    private AudioSource audioSource;
    public string inputButtonName = "Pull";
    public float distance = 50;
    public float speed = 1;
    public float power = 2000;

    // Use this for initialization
    void Start () {
        audioSource = GetComponent<AudioSource>();
    }
	
	public void clickSaque(){
		ball.GetComponent<Rigidbody>().AddExplosionForce(10000f, transform.position,5.0f);
		OutOfBounds.PinballAddPoints(-1);

		if(soundClip != null){
			audioSource.PlayOneShot(soundClip);
		}
	}
	
}
