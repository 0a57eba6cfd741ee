/*
 * Rocket bonus. When an object tagged Ball enters its trigger, it plays a sound, adds points to
 * the shared score, starts the rocket animation and spawns a floating points label two units above
 * itself. Two timers follow: after 5.5 s the ball gets an impulse of explosionZ along z, and after
 * 6.5 s the animator is switched off again.
 */
using UnityEngine;
using System.Collections;

public class Lanzadera : MonoBehaviour {

    /*   RECOMPENSA  */
    public GameObject prefab;
    public AudioClip soundClip;
    public AudioSource audioSource;
    /*   ELEMENTS    */
    public Rigidbody ballRigidboy;
    public Animator rocketAnimator;
    /*  PROPIEDADES  */
    public int points = 5000;
    public float explosionZ = 500;

    private void OnTriggerEnter(Collider _other)
    {
        if(_other.transform.tag == "Ball")
        {
            //SONIDO
            if(soundClip != null){
                audioSource.PlayOneShot(soundClip);
            }
            OutOfBounds.PinballAddPoints(points);
            StartCoroutine(despegue(5.5f));
            StartCoroutine(apagarAnimacion(6.5f));
            rocketAnimator.enabled = true;
            rocketAnimator.Play("RocketIdle");

            //IMÁGEN
			GameObject clone = (GameObject)Object.Instantiate(prefab, new Vector3(transform.position.x, transform.position.y+2, transform.position.z), Quaternion.identity);
			TxtPointsScript script = clone.GetComponent<TxtPointsScript>();
			script.points = points;
            // Color index 2 selects initColor3 in TxtPointsScript.
            script.numColor = 2;
        }
    }

    private IEnumerator despegue(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        ballRigidboy.AddForce(0, 0, explosionZ, ForceMode.Impulse);
    }
    private IEnumerator apagarAnimacion(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        rocketAnimator.enabled = false;
    }
}
