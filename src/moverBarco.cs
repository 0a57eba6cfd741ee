using UnityEngine;

public class moverBarco : MonoBehaviour {

	public Transform wayPoint;

	public float travelTime;


	// Use this for initialization
	void Start () {
		// Issued once, so the boat moves linearly to the waypoint over travelTime.
		iTween.MoveTo(gameObject, iTween.Hash("position", wayPoint, "time", travelTime, "easetype", "linear", "oncomplete", "MoveToWaypoint", "Looktarget", wayPoint.position, "looktime", 0.4));
	}
	
	// Update is called once per frame
	void Update () {


    }
}
