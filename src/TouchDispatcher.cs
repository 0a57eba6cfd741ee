using UnityEngine;

/// <summary>
/// Sends every touch of the frame to the receivers as OnTouchBegin, OnTouchMove or OnTouchEnd, with
/// the screen position (Vector2) and the finger id (int).
/// </summary>
public class TouchDispatcher : MonoBehaviour
{
	public GameObject[] receivers;

	void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			string message = touch.phase == TouchPhase.Began ? "OnTouchBegin"
				: touch.phase == TouchPhase.Ended ? "OnTouchEnd" : "OnTouchMove";
			foreach (GameObject receiver in receivers)
			{
				receiver.SendMessage(message, new object[] { touch.position, touch.fingerId });
			}
		}
	}
}
