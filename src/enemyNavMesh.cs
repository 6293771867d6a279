using UnityEngine;

/// <summary>
/// Drives the tank's NavMeshAgent toward the player while enabled. EnemyTendency switches it off
/// while the tank takes aim, and PlayerTendency when the tank is destroyed.
/// </summary>
public class enemyNavMesh : MonoBehaviour {

	Transform playerTrans;
	NavMeshAgent agent;

	void Start () {
		playerTrans = GameObject.Find("Player").transform;
		agent = GetComponent<NavMeshAgent>();
	}

	void Update () {
		agent.destination = playerTrans.position;
	}
}
