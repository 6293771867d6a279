/*
 * Drives the player tank. Each frame it raycasts from the screen centre, and when the crosshair
 * stays on the same enemy body longer than Time_EnemyTakeShootPos, it enables that enemy's
 * EnemyTendency. The fire button only sets a flag, which Update consumes to fire one shot: the
 * shot spends a round from a five-round magazine, plays effects and raycasts along the tank's
 * forward axis, and EnemyTar then applies damage or destruction by the hit collider's tag.
 * Emptying the magazine starts a timed reload coroutine. TankUpgrade.TankDamage grows over time
 * and with each reload; this lengthens reloads and shows the upgrade button once it reaches
 * TankMaxDamage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerTendency : MonoBehaviour {
	//Following is used for RayCast
	RaycastHit hit;

	public AudioClip tank_shoot_sound, tank_reload_sound, enemyTank_blast_sound, enemyTank_thrust_sound, tank_floor_sound;
	Animation anim;
	bool isShootClicked;
	public  Slider sliderZoom;
	public GameObject gun_point_Other_partical;
	/// <summary>
	/// Seconds the crosshair has stayed on the enemy named in prev_goname; reset when the name
	/// changes or the threshold is passed.
	/// </summary>
	float crosshairFocusTime = 0;

	/// <summary>
	/// Static, so Start resets it to 5 on each load; when a round is spent it also indexes the
	/// children of bunchOfMissileLoader.
	/// </summary>
	public static int playerBulletCount;
	public GameObject TrriggerButton;
	public static GameObject targetedForHeadshot;

	public GameObject[] bulletsHall;
	private LineRenderer laserline;

	Slider enemyHealthBar;
	public float AmountToDamageMissileLoadTime;
	public GameObject Prtcl_PlayerBarrel, Prtcl_TankDestroy, Prtcl_EnemyTankHit, Prtcl_TenTDestroy, Prtcl_FloorBlast, Prtcl_TankPostDestroy, Prtcl_Smoke;
	string prev_goname = string.Empty, curr_goname = string.Empty;
	public GameObject bunchOfMissileLoader;
	public GameObject upgreadOptionButton;
	public static bool isClickedVidAdButton;
	public float AmountToDamageSpeed = 0.05f;


	/// <summary>
	/// Default of one second of steady aim before an enemy's EnemyTendency is switched on.
	/// </summary>
	public static float Time_EnemyTakeShootPos = 1.00f;
	
	void Start()
	{		
		isClickedVidAdButton = false;
		laserline = GetComponent<LineRenderer>();
		playerBulletCount = 5;
		targetedForHeadshot = gameObject;
		isShootClicked = false;

		GetComponent<Animation>().Play("IdleTanks");
	}

	void Update()
	{
		TrriggerButton.transform.GetChild(0).GetComponent<Text>().text = playerBulletCount+"";
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width/2, Screen.height/2, 0));
		if (Physics.Raycast(ray, out hit, Mathf.Infinity)) 
		{
				if (hit.transform.gameObject.tag == "Enemybody")
				{
					curr_goname = hit.transform.gameObject.name;
					// Targets are compared by name, so two enemies sharing a name count as one; a
					// frame whose ray hits a non-enemy leaves both the timer and the stored name
					// unchanged.
					if(prev_goname == curr_goname)
					{
							crosshairFocusTime += Time.deltaTime;
							if(crosshairFocusTime > Time_EnemyTakeShootPos){
									hit.transform.gameObject.GetComponent<EnemyTendency>().enabled = true;
									crosshairFocusTime = 0;	
									} 
					}
					else{ 	prev_goname = curr_goname;
							crosshairFocusTime = 0;	
					}
						
				}
		}
		
		// The button only raises this flag, so at most one shot fires per frame, on the next
		// Update after the click.
		if(isShootClicked)
		{
			shoot_gunLogicRayCast();
			GetComponent<AudioSource>().PlayOneShot(tank_shoot_sound);
			isShootClicked = false;
		}

		Vector3 fwd = transform.TransformDirection(Vector3.forward) * 100;
		Debug.DrawRay(transform.position, fwd, Color.green);

		// Limit speeed for slow machine
		if(TankUpgrade.TankMovementSpeed > 3.5f){
			// Example: speed 4, damage 1 and max 3 give a new speed of 2.
			TankUpgrade.TankMovementSpeed = Mathf.Abs(TankUpgrade.TankDamage - TankUpgrade.TankMaxDamage);
		}

		// With AmountToDamageSpeed at 0.05, damage rises by one unit every 20 seconds until it
		// reaches TankMaxDamage.
		if(TankUpgrade.TankDamage < TankUpgrade.TankMaxDamage)
			TankUpgrade.TankDamage += Time.deltaTime * AmountToDamageSpeed;
		else
		{
		if(!isClickedVidAdButton)
			upgreadOptionButton.SetActive(true);
		}
      

	}

	private void shoot_gunLogicRayCast() {

		Vector3 fwd = transform.TransformDirection(Vector3.forward);


		StartCoroutine(shotEffect());

		// Instantiade missile at post position

		Instantiate(Prtcl_PlayerBarrel, gameObject.transform.FindChild("missileSpawner").position, Quaternion.identity);

		playerBulletCount--;
		// Images hide from the highest index down: a count of 5 becomes 4 and hides child 4, and
		// the last shot hides child 0.
		bunchOfMissileLoader.transform.GetChild(playerBulletCount).gameObject.GetComponent<Image>().enabled =false;

		GetComponent<Animation>().Play("tankBarrelThrust");
		print(":"+ TankUpgrade.TankDamage+" >= "+ TankUpgrade.TankMaxDamage + ":" );	
		// The trigger stays disabled until LoadMissile_animation refills the magazine, so the
		// button cannot fire again before the reload.
		if(playerBulletCount <= 0)
		{

 			GetComponent<Animation>()["ShootReload"].speed = 0.8f;
			GetComponent<Animation>().Play("ShootReload");
			
			TrriggerButton.GetComponent<Button>().interactable = false;
			StartCoroutine(LoadMissile_animation());

		}
	// Cast from the tank's own position and forward axis, not from the screen-centre ray used for
	// aiming in Update.
	if (Physics.Raycast(transform.position, fwd, out hit, Mathf.Infinity))
		 EnemyTar(hit.collider);
	}

	IEnumerator shotEffect()
	{
		laserline.enabled = true;	
		yield return new WaitForSeconds(.07f);
		laserline.enabled = false;
	}

	void EnemyTar(Collider c){
				laserline.SetPosition (0, gameObject.transform.GetChild(0).position);
				laserline.SetPosition (1, hit.point);
		

				if(c.gameObject.tag == "Enemybody")
				{
				
					GameObject tempTank = c.gameObject;
					enemyHealthBar = c.transform.FindChild("EnemyHealthCanv").FindChild("Slider").GetComponent<Slider>();
					// Health is kept in EnemyMaxHealth and drops by one per hit, and the slider
					// mirrors it: 3 becomes 2 and the enemy survives, while 1 becomes 0 and it is
					// destroyed.
					c.GetComponent<EnemyHealth>().EnemyMaxHealth--;
					enemyHealthBar.value =  c.GetComponent<EnemyHealth>().EnemyMaxHealth;

					//Show shoot enemy tank
					Vector3 explosionPos = c.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).position;
					if(enemyHealthBar.value > 0)
					{
							tempTank.GetComponent<AudioSource>().PlayOneShot(enemyTank_thrust_sound);							Instantiate(Prtcl_EnemyTankHit,explosionPos,Quaternion.identity);
							print("This Local Pos : "+c.gameObject.transform.position);
					}
					else
					{
						// Retagging stops later crosshair checks and shots from treating the wreck
						// as a live enemy body.
						tempTank.tag = "Enemydeadbody";
						GetComponent<AudioSource>().PlayOneShot(enemyTank_blast_sound);
						ScoreCollectin.score++;

						// EnemyTp1 gets its navigation switched off; any other enemy body gets the
						// post explosion, with tent and smoke effects placed 6 and 12 units below
						// the explosion point.
						if(tempTank.name == "EnemyTp1")
						{		
							Instantiate(Prtcl_TankDestroy,new Vector3(explosionPos.x, explosionPos.y+2, explosionPos.z),Quaternion.identity);
							tempTank.GetComponent<NavMeshAgent>().enabled = false;

							tempTank.GetComponent<enemyNavMesh>().enabled = false;
						}
						else
						{
							Instantiate(Prtcl_TankPostDestroy,explosionPos,Quaternion.identity);
							
							Instantiate(Prtcl_TenTDestroy,new Vector3(explosionPos.x, explosionPos.y-6, explosionPos.z),Quaternion.identity);
							Instantiate(Prtcl_Smoke,new Vector3(explosionPos.x, explosionPos.y-12, explosionPos.z),Quaternion.Euler(new Vector3(277,0,0)));
						}

						tempTank.GetComponent<EnemyTendency>().enabled = false;
		
						// Deactivates the whole parent, which is the object whose activeSelf Radar
						// checks.
						c.transform.parent.gameObject.SetActive(false);
					}						
				}
				else if(c.gameObject.tag == "StoneMate")
				{
							
							Vector3 explosionPos = hit.point;
							Instantiate(Prtcl_TenTDestroy,explosionPos,c.transform.rotation);
							Instantiate(Prtcl_PlayerBarrel,explosionPos,c.transform.rotation);
							// Stones remove the collider's own object, while tents remove its
							// parent.
							Destroy(c.gameObject);
				}
				else if(c.gameObject.tag == "WarTent")
				{
							GetComponent<AudioSource>().PlayOneShot(enemyTank_blast_sound);
							Vector3 explosionPos = hit.point;
							Instantiate(Prtcl_TenTDestroy,new Vector3(explosionPos.x, explosionPos.y+4, explosionPos.z),c.transform.rotation);
							Instantiate(Prtcl_TankDestroy,new Vector3(explosionPos.x, explosionPos.y+4, explosionPos.z),c.transform.rotation);
							Instantiate(Prtcl_Smoke,new Vector3(explosionPos.x, explosionPos.y+4, explosionPos.z),c.transform.rotation);
							Destroy(c.transform.parent.gameObject);
				}
				else if(c.gameObject.tag == "FloorMate1")
				{
							GetComponent<AudioSource>().PlayOneShot(tank_floor_sound);
							Vector3 explosionPos = hit.point;
							Instantiate(Prtcl_FloorBlast,new Vector3(explosionPos.x, explosionPos.y+9, explosionPos.z),c.transform.rotation);
				}
	}

	public IEnumerator LoadMissile_animation()
	{
		// Example: TankDamage 2 gives a 4 + 1 = 5 second wait; each reload then adds 0.3 damage,
		// so later reloads take longer.
		float LoadingDelay = 4 + TankUpgrade.TankDamage/2;
		yield return new WaitForSeconds(LoadingDelay);
		TrriggerButton.GetComponent<Button>().interactable = true;
		playerBulletCount = 5;
		for (int i=0;i<5;i++)
		bunchOfMissileLoader.transform.GetChild(i).gameObject.GetComponent<Image>().enabled =true;
		TankUpgrade.TankDamage += 0.3f;
		GetComponent<AudioSource>().PlayOneShot(tank_reload_sound);				
		GetComponent<Animation>().Play("IdleTanks");
	}

	public void OnClickShowViDeoAdsOption()
	{   
		print("I CLICKED..");
		// Once this is set, Update no longer shows the upgrade button.
		isClickedVidAdButton = true;
		GameObject.Find("CanvShowVidOption").transform.GetChild(0).gameObject.SetActive(true);
	}
	
	public void OnClickgun_fire()
	{
		isShootClicked = true;	
	}
}
