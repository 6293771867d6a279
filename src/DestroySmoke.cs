using UnityEngine;
using System.Collections;

public class DestroySmoke : MonoBehaviour {
	
	public float LifeTime;
	
	void Start()
	{
		StartCoroutine(WaitToMakeLoopFalse());
	} 

	/// <summary>
	/// Looping is turned off after 2 seconds, so existing particles can fade before the object is
	/// removed LifeTime seconds later.
	/// </summary>
	IEnumerator WaitToMakeLoopFalse() {
		
		yield return new WaitForSeconds (2.00f);
		//Destroy the calling GameObject after LifeTime in seconds.
		gameObject.GetComponent<ParticleSystem>().loop=false;
		Destroy(gameObject, LifeTime);
	}
}
