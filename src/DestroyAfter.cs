using UnityEngine;

public class DestroyAfter : MonoBehaviour {

	// The time the GameObject should live before being destroyed.
	public float LifeTime;
	
	/// <summary>
	/// A LifeTime of 0 destroys the object at the end of this frame.
	/// </summary>
	void Start () {
		//Destroy the calling GameObject after LifeTime in seconds.
		Destroy(gameObject, LifeTime);
	}
}
