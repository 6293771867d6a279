/*
 * Spins its object about the local Z axis at 20 degrees per second in LateUpdate.
 */
using UnityEngine;

public class RadarRotation : MonoBehaviour {
    void Start()
    {
       
    }

	void LateUpdate() {
       
		gameObject.transform.Rotate (0, 0, 20 * Time.deltaTime);
	}
}
