/*
 * Kicker zone. When the ball enters the trigger, it adds points, clears the ball's linear and
 * angular velocity, moves the ball to this object's position and applies the impulse (impulseX,
 * impulseY, impulseZ). Every exit therefore follows the same launch. A floating points label is
 * spawned only when points is nonzero.
 */
using UnityEngine;

public class ZoneImpulse : MonoBehaviour {

    /*   RECOMPENSA  */
    public GameObject prefab;
    public AudioClip soundClip;
    public AudioSource audioSource;
    /*  PROPIEDADES  */
    public float impulseX;
    public float impulseY;
    public float impulseZ;
    public int points = 10;

    private void OnTriggerEnter(Collider _other) {
        if(_other.transform.tag == "Ball") {
            //SONIDO
            if(soundClip != null){
                audioSource.PlayOneShot(soundClip);
            }

            OutOfBounds.PinballAddPoints(points);
            // Clearing both velocities first makes the outgoing path independent of how the ball
            // arrived.
            _other.GetComponent<Rigidbody>().velocity = Vector3.zero;
            _other.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            _other.GetComponent<Transform>().position = transform.position;
            _other.GetComponent<Rigidbody>().AddForce(impulseX, impulseY, impulseZ,ForceMode.Impulse);

            if(points != 0){
                //IMÁGEN
                GameObject clone = (GameObject)Object.Instantiate(prefab, new Vector3(transform.position.x, transform.position.y+2, transform.position.z), Quaternion.identity);
			    TxtPointsScript script = clone.GetComponent<TxtPointsScript>();
			    script.points = points;
                script.numColor = 2;
            }
        }
    }
}
