/*
 * Drives an enemy tank turret that aims at a target placed at the player's camera and fires a
 * hitscan shot at the player. OnEnable positions the shared "bulletRoundFig" target, and for
 * "EnemyTp1" it halts navigation and sets the alerted animation. Each Update turns the upper part
 * toward the target and raycasts from the barrel. A hit costs the shared GameOver.PlayerHealth_
 * one point, shakes the camera, plays a sound and briefly shows the laser. Four seconds later
 * LeaveAimToShootPlayer resumes patrolling and turns this component off.
 */
using UnityEngine;
using System.Collections;

public class EnemyTendency : MonoBehaviour {

	Transform playerTrans, targetToShootTrans;
	
	Vector3 lookPos;

	public GameObject enemyBullet;
	public Transform enemyStartBulletTrans;
    Animator Enemy_anim;

    RaycastHit hit;
	GameObject tankUpperPart;
	LineRenderer laserline;


    /// <summary>
    /// These shared statics bound a random offset and are used by every instance.
    /// </summary>
    public static float bulletRoundFigMin=5.00f;
	public static float bulletRoundFigMax = -5.00f;
	public static float Time_EnemyStartShoot=10.00f;

    bool CanDamage;
	public GameObject ShakeCamera_;
    // Use this for initialization
    void Start () {
        CanDamage = true;

        laserline=GetComponent<LineRenderer>();
		playerTrans=GameObject.Find("Player").transform;
		tankUpperPart=transform.
					   FindChild("EnemyTank").
				       FindChild("UpperBase_").gameObject;
	}

	private void OnEnable()
	{
        // OnEnable runs before Start, so the target is placed here before the first Update reads
        // it.
        GameObject.Find("bulletRoundFig").transform.position = GameObject.Find("Player").transform.FindChild("Main Camera").position;
	   
		targetToShootTrans=GameObject.Find("bulletRoundFig").transform;
		
		float bulletRoundFigUpDown = Random.Range (bulletRoundFigMin, bulletRoundFigMax);
		bulletRoundFigUpDown = 0.00f;
		// The offset is zero at this point, so the target sits exactly at the camera position.
		targetToShootTrans.position = new Vector3 (targetToShootTrans.position.x + bulletRoundFigUpDown,
		                                            targetToShootTrans.position.y + bulletRoundFigUpDown,
		                                            targetToShootTrans.position.z + bulletRoundFigUpDown);
		print("Enable..");
		if (gameObject.name == "EnemyTp1") {
			TakeAimToPlayer ();
		}
        
	}
	
	// Update is called once per frame
	void Update () {
     
		lookPos = targetToShootTrans.position - tankUpperPart.transform.position;
		
		var rot = Quaternion.LookRotation(lookPos);
      
		// The factor Time.deltaTime*2 turns the turret only part of the way each frame: at 60 fps
		// about 3% of the remaining angle.
		tankUpperPart.transform.rotation=Quaternion.Slerp(tankUpperPart.transform.rotation,rot,Time.deltaTime*2.00f);



        shoot_gunLogic();
      
	}


	
	public void shoot_gunLogic()
    {

		Transform startBullTf=tankUpperPart.transform.FindChild("UpperBase").FindChild("EnemyStartBullPos");
        Vector3 fwd = startBullTf.TransformDirection(Vector3.forward);
		// This draws to the hit point stored by the previous frame's raycast.
		Debug.DrawLine (startBullTf.position, hit.point, Color.cyan);

        // CanDamage limits hits to one per second: it is cleared on a hit and restored by
        // WaitforPlayerDamage.
        if (Physics.Raycast(startBullTf.position, fwd,out hit, Mathf.Infinity) && (hit.collider.tag == "Player") && CanDamage)
        {
			ShakeCamera_.transform.FindChild("ShakeCamera").gameObject.SetActive(true);
            CanDamage = false;
            GameOver.PlayerHealth_--;
			print ("PLAYER HEALTHHHHHHHHHHHHHHH " + GameOver.PlayerHealth_);
            StartCoroutine(WaitforPlayerDamage());
            StartCoroutine(shotEffect());
			playerTrans.FindChild("Main Camera").FindChild("enemyShootToPlayer").GetComponent<AudioSource>().Play();

            // The laser runs from the barrel to the player's hit point and stays visible for 0.7
            // seconds through shotEffect.
            laserline.SetPosition(0, startBullTf.position);
            laserline.SetPosition(1, hit.point);
        }


        // This runs every frame, so a new 4-second coroutine is started each Update; each one that
        // finishes calls LeaveAimToShootPlayer again.
        StartCoroutine(waitToDisablePlayer());
		
    }

    IEnumerator WaitforPlayerDamage()
    {
        yield return new WaitForSeconds(1.00f);
        CanDamage = true;
        
    }
    IEnumerator shotEffect()
    {
        laserline.enabled = true;

        yield return new WaitForSeconds(0.7f);
        laserline.enabled = false;

    }
    IEnumerator waitToDisablePlayer()
    {
        yield return new WaitForSeconds(4.00f);
        LeaveAimToShootPlayer();

    }

	void TakeAimToPlayer()
	{
		gameObject.GetComponent<enemyNavMesh>().enabled = false;
		gameObject.GetComponent<NavMeshAgent>().enabled = false;
		Enemy_anim = gameObject.GetComponent<Animator>();
		Enemy_anim.SetBool("isAlerted", true);
	}
	/// <summary>
	/// Dead bodies are skipped. Only "EnemyTp1" restores navigation, clears the alert and disables
	/// this component, which stops Update from aiming and shooting until it is enabled again.
	/// </summary>
	void LeaveAimToShootPlayer()
	{
		if (gameObject.tag != ("Enemydeadbody")) {
			if (gameObject.name == "EnemyTp1") {
				gameObject.GetComponent<enemyNavMesh> ().enabled = true;
				gameObject.GetComponent<NavMeshAgent>().enabled = true;
				Enemy_anim = gameObject.GetComponent<Animator> ();
				Enemy_anim.SetBool ("isAlerted", false);
				gameObject.GetComponent<EnemyTendency> ().enabled = false;
			}
		}
	}

}
