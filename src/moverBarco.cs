using UnityEngine;

public class moverBarco : MonoBehaviour {

	public Transform wayPoint;

	public float travelTime;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Called from Update, so MoveTo is issued again on every frame.
		iTween.MoveTo(gameObject, iTween.Hash("position", wayPoint, "time", travelTime, "easetype", "linear", "oncomplete", "MoveToWaypoint", "Looktarget", wayPoint.position, "looktime", 0.4));


    }
}
