using UnityEngine;

/// <summary>
/// Applies force to the other objects in the scene when hitted
/// </summary>
public class BounceObject : MonoBehaviour 
{
	public float explosionStrength = 100f;

	/// <summary>
	/// Adds an explosion force to the rigidbody that hits this object
	/// </summary>
	void OnCollisionEnter(Collision _other)
	{
		// Pushes away from this object's centre. The push fades with distance and is zero beyond 5
		// units.
		_other.rigidbody.AddExplosionForce(explosionStrength, transform.position, 5);
	}
}
