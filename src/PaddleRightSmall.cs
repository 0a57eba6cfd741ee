/*
 * Right-side counterpart of the left flipper script. A touch held on the right half of the screen
 * drives this HingeJoint's motor with power toward targetVel, and releasing drops the force to
 * zero. playSound limits the flip sound to one play per press, re-armed once the touch ends.
 */
using UnityEngine;

public class PaddleRightSmall : MonoBehaviour {

    public static HingeJoint hinge;
    public static JointMotor motor;

    public AudioClip soundClip;
    private AudioSource audioSource;

    public float targetVel = 400.0f;
    public float power = 3000;
    public string inputKeyName = "right";
    private bool playSound = true;

    // Use this for initialization
    void Start () {
        audioSource = GetComponent<AudioSource>();
        hinge = GetComponent<HingeJoint>();
        motor = hinge.motor;
        // Starts with zero force, so the flipper rests until the first touch.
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
                // The strict greater-than means a touch exactly at Screen.width/2 moves neither
                // flipper. One qualifying touch is enough, and extra fingers add no force.
                if(touches[i].position.x > (Screen.width/2)){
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
            // The motor is a struct copy, so each change applies only when assigned back; this
            // happens every frame in both branches.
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
