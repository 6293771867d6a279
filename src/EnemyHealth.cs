/*
 * Makes the enemy's health bar start full by setting its slider's maximum and current value to
 * EnemyMaxHealth.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealth : MonoBehaviour {
	
	// The maximum health of the enemy.
	public int EnemyMaxHealth = 1;
	
	void Start()
	{
		// Both lookups require a child "EnemyHealthCanv" with a "Slider" child carrying a Slider
		// component.
		gameObject.transform.FindChild ("EnemyHealthCanv").
			       FindChild ("Slider").
						        GetComponent<Slider> ().maxValue = EnemyMaxHealth;
		gameObject.transform.FindChild ("EnemyHealthCanv").
			          FindChild ("Slider").
							        GetComponent<Slider> ().value = EnemyMaxHealth;
	}
}
