/*
 * Collectible star. When the ball enters its trigger, it plays a sound, starts its particle
 * effect, hides itself, adds points and spawns a floating points label. A static counter is shared
 * by all stars, and the sixth hit hides the whole starsObjects group and restarts the count.
 */
using UnityEngine;

public class Star : MonoBehaviour {

    /*   RECOMPENSA  */
    public GameObject prefab;
    public GameObject starsObjects;
    public AudioClip soundClip;
    public AudioSource audioSource;
    /*   ELEMENTS    */
    public GameObject particleObject;
    /*  PROPIEDADES  */
    public int points = 1000;
    public static int numStarsCollision = 0;

    void Start(){
        // Every Star's Start resets the shared counter, so the count begins at 0 when the scene
        // loads.
        numStarsCollision = 0;
    }

    private void OnTriggerEnter(Collider _other)
    {
        if (_other.transform.tag == "Ball")
        {           
            
            //SONIDO
            if(soundClip != null){
                audioSource.PlayOneShot(soundClip);
            }

            //PARTICULA
            particleObject.SetActive(true);
            particleObject.GetComponent<ParticleSystem>().Play();

            gameObject.SetActive(false);           
            numStarsCollision ++;
            if(numStarsCollision == 6){
                starsObjects.SetActive(false);
                numStarsCollision = 0;
            }
            OutOfBounds.PinballAddPoints(points);
            
            //IMÁGEN
			GameObject clone = (GameObject)Object.Instantiate(prefab, new Vector3(transform.position.x, transform.position.y+2, transform.position.z), Quaternion.identity);
			TxtPointsScript script = clone.GetComponent<TxtPointsScript>();
			script.points = points;
            // Color index 1 selects initColor2 in TxtPointsScript.
            script.numColor = 1;
        }
    }
}
