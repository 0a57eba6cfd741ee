/*
 * Drives the left flipper through its HingeJoint motor. Each frame it looks for a touch on the
 * left half of the screen; while one is held the motor gets full power, and otherwise its force
 * drops to zero so the flipper stops pushing. The flip sound plays once per press and is re-armed
 * when no touch remains.
 */
using UnityEngine;

public class PaddleLeft : MonoBehaviour {

    public static HingeJoint hinge;
    public static JointMotor motor;

    public AudioClip soundClip;
    private AudioSource audioSource;

    public float targetVel = 400.0f;
    public float power = 3000;
    public string inputKeyName = "left";
    private bool playSound = true;

    // Use this for initialization
    void Start () {
        audioSource = GetComponent<AudioSource>();
        // hinge and motor are static, so every PaddleLeft shares them.
        hinge = GetComponent<HingeJoint>();
        motor = hinge.motor;
        motor.force = 0;
        motor.targetVelocity = 90;
        motor.freeSpin = false;
        hinge.motor = motor;
        hinge.useMotor = true;
    }

    // Update is called once per frame
    void Update () {
        bool input = false;
        if(Input.touchCount > 0){
            Touch[] touches = Input.touches;
            for(int i=0; i < Input.touchCount; i++){
                // Ended and Canceled touches don't count, so lifting the finger releases the
                // flipper on that frame.
                if(touches[i].position.x < (Screen.width/2)){
                    if (touches[i].phase.Equals(TouchPhase.Began)) {
                        input = true;
                    } else if (touches[i].phase.Equals(TouchPhase.Moved)) {
                        input = true;
                    } else if (touches[i].phase.Equals(TouchPhase.Stationary)) {
                        input = true;
                    }
                }
            }
        }
        if(input){
            if(playSound && soundClip != null){
				audioSource.PlayOneShot(soundClip);
				playSound = false;
			}
            
            motor.force = power;
            motor.targetVelocity = targetVel;
            motor.freeSpin = false;
            // JointMotor is a struct, so the edited copy only takes effect once it is assigned
            // back to hinge.motor.
            hinge.motor = motor;
            hinge.useMotor = true;
        } else {
            motor.force = 0;
            motor.targetVelocity = targetVel;
            motor.freeSpin = false;
            hinge.motor = motor;
            hinge.useMotor = true;

			playSound = true;
        }
    }
}
