/*
 * Spawns traffic, pickups and boss cars from TinyPool at this object's z. The GenerateCars
 * coroutine ticks every invoker seconds, and each tick runs CreateInstance: a requested boss comes
 * first, then a due pickup, otherwise one traffic vehicle. Other scripts steer it through flags
 * and timing: CarPass calls generateBoss, GeneratePick marks a pickup due every 2 seconds, and
 * SlowTime, NormalTime and BossDied change invoker. GetRefs, PlayerRef and DamageSet should run
 * before Init starts the loops, because boss creation reads what they store.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CarGenerator : MonoBehaviour {

	bool hardcoreMode;
	/// <summary>
	/// Four lane x positions; the integer Random.Range(0, 4) used below returns 0 to 3, so every
	/// lane can be picked.
	/// </summary>
	float[] lanes = {-7.3f, -2.5f, 3f, 7.3f };
	public GameObject car;
	public GameObject[] carList;
	public GameObject[] bossList;
	public GameObject[] pickupList;
	int bossCounter;
	bool createBoss;
	bool createPickup;
	float pickupCooldown = 4f;
	/// <summary>
	/// Static, so one value is shared by every CarGenerator; while it is false, neither spawn
	/// method creates anything.
	/// </summary>
	public static bool running = true;
	bool slowTime;
	public Text bossCounterText;
	public Text plusOneText;
	public Text bossText;
	private int bossDamage;
	private bool fatBoss;
	private GameObject playerReference;
	private GameObject gameManagerReference;
	private GameObject carPassReference;
	private GameManager gameManagerScript;
	private CarPass carPassScript;
	/// <summary>
	/// Seconds between spawn ticks; GenerateCars reads it on every loop, so a change applies at the
	/// next wait.
	/// </summary>
	float invoker = 0.6f;
	bool rotateOnce;
	int trafficSelection;
	public Texture[] bossColourList;
	public Texture[] bossColourListFerrari;
	private int bossColorSelection;
	Material[] lolz;
	private GameObject bossStop;
	public Light mainLight;
	private GameObject carChoice;
	private GameObject newCar;
	private GameObject bossCar;
	private Ferrari playerScriptRef;
	bool paused;
	bool isTutorial;
	/// <summary>
	/// 0 means the next boss is the car boss and 1 the Ferrari boss; CreateInstance flips it after
	/// each non-fat boss.
	/// </summary>
	int bossType;

	int currentBossType;
	int currentBossColor;
	bool gameContinued;

	// Use this for initialization
	void Start () {
		gameContinued = false;
		bossType = 0;
		isTutorial = false;
		paused = false;
		bossColorSelection = 0;
		hardcoreMode = false;
		invoker = 0.15f;
		if (hardcoreMode) {
			invoker = 0.25f;
		}

	}

	public void DamageSet ( int damageSet) {
			bossDamage = damageSet;
	}

	void OnEnable () {
		paused = false;
		StopAllCoroutines ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void pauseToggle(){
		if (paused == false) {
			paused = true;

		} else {
			paused = false;
		}
	}

	/// <summary>
	/// Clears a pending boss and the fat-boss lock, stores the continue data and resets the tick to
	/// 0.3 seconds. StopAllCoroutines runs before the restart, so repeated calls never leave two
	/// spawn loops running.
	/// </summary>
	public void Init (int bossCount, bool tutorial, int bossStyle, int bossColor, bool continued) {
		createBoss = false;
		gameContinued = continued;
		currentBossType = bossStyle;
		currentBossColor = bossColor;
		isTutorial = tutorial;
			

		invoker = 0.3f;
		StopAllCoroutines ();
		if (fatBoss == true) {
			fatBoss = false;
		}
		// A bossCount of 0 or less keeps the current counter, and while that counter is 0 no boss
		// can spawn.
		if (bossCount > 0) {
			bossCounter = bossCount;

		}
		StartCoroutine ("GenerateCars");
			StartCoroutine ("GeneratePick");

	}

	public int GetCurrentBoss() {
			return 1;
	}

	public void PlayerRef(GameObject aPlayer){
		playerReference = aPlayer;
		playerScriptRef = aPlayer.GetComponent<Ferrari> ();
	}

	public void GetRefs(CarGenParams refParams){
		gameManagerReference = refParams.getGameMan ();
		carPassReference = refParams.getCarPass ();
		gameManagerScript = refParams.getGameManScript ();
		carPassScript = refParams.getCarPassScript ();
		bossStop = refParams.getBossStop ();
	}

	public void SetInvoker(float invokernew){
		invoker = invokernew;
	}

	/// <summary>
	/// Alternate spawn path with the same priority as CreateInstance, but the boss is a BossCar
	/// from BossPool and pickups and traffic use Instantiate.
	/// </summary>
	void generateCar(){
		if (running) {
			if(createBoss){
				bossCounterText.text = string.Empty + bossCounter;
				StartCoroutine (HideText ());
				// The counter is shown before it is raised, and the raised value sets HP: a
				// counter of 2 shows 2 and builds a boss with counter 3 and 30 HP.
				bossCounter++;
				BossParams bossParamObject = new BossParams(bossCounter, bossCounter * 10, bossDamage,playerReference, gameManagerReference, carPassReference, gameManagerScript, carPassScript, bossColourList[bossColorSelection], false, isTutorial);
				GameObject bossChoice = bossList [Random.Range (0, bossList.Length)];

				float xpos = lanes [Random.Range (0, 4)];

				GameObject newCarS = TinyPool.Spawn ("BossPool", new Vector3 (xpos, 0.15f, transform.position.z), Quaternion.identity, new Vector3(1.5f, 1.5f, 1.5f));
				newCarS.transform.Rotate (new Vector3 (0, 270, 0));
				newCarS.GetComponent<BossCar> ().InitBoss (bossParamObject);
					gameManagerScript.GetBossReference (newCarS);
				createBoss = false;
			}
		  else if(createPickup){
				GameObject pickChoice;
				GameObject pickUp = pickupList [Random.Range (0, pickupList.Length)];

				pickChoice = Instantiate (pickUp, new Vector3 (lanes [Random.Range (0, 4)], 0.332f, transform.position.z), Quaternion.identity) as GameObject;
					
					createPickup = false;
				}

					else {
						
				carChoice = carList [Random.Range (0, carList.Length)];

						if (carChoice.transform.name.Contains ("truck")) {
							newCar = Instantiate (carChoice, new Vector3 (lanes [Random.Range (0, 4)], 1.42f, transform.position.z), Quaternion.identity) as GameObject;
							newCar.transform.Rotate (new Vector3 (-90, 0, 0));
							if (slowTime) {
								newCar.GetComponent<EnemyFerrari> ().SlowTime ();
							}
						} else {
							newCar = Instantiate (carChoice, new Vector3 (lanes [Random.Range (0, 4)], 0.332f, transform.position.z), Quaternion.identity) as GameObject;
							newCar.transform.Rotate (new Vector3 (-90, -90, 0));
							if (slowTime) {
								newCar.GetComponent<EnemyFerrari> ().SlowTime ();
							}
						}

				if (newCar.transform.name.Contains ("truck")) {
				} else {

				}
					}
			}
		}
			

	/// <summary>
	/// Only raises the flag; the boss appears on the next tick that passes CreateInstance's checks.
	/// </summary>
	public void generateBoss(){
				createBoss = true;
	}

	public void resetCounter(){
	}

	/// <summary>
	/// Resets the count to 0, which blocks bosses until Init passes a positive count, and starts
	/// type and colour again from the first entries.
	/// </summary>
	public void restartPlay(){
		bossCounter = 0;
		bossType = 0;
		bossColorSelection = 0;
		currentBossType = 0;
	}

	public IEnumerator HideText(){
		yield return new WaitForSeconds(0.4f);
	}

	public void SlowTime(){
		slowTime = true;
		invoker = 1.2f;
	}

	public void NormalTime(){
		slowTime = false;
		invoker = 0.42f;
	}

	/// <summary>
	/// Lifts the fat-boss lock and shortens the tick by 0.1 while it is at least 0.3: 0.42 becomes
	/// 0.32, then 0.22, then stays.
	/// </summary>
	public void BossDied(){
		fatBoss = false;
		if (invoker >= 0.3f) {
			invoker = invoker - 0.1f;
		}
	}

	public void LevelComplete(){
	}

	/// <summary>
	/// At most one object spawns per tick; when paused, the tick still passes with nothing made.
	/// </summary>
	IEnumerator GenerateCars (){
		             
	while (true) {
		if (paused == false) {
			CreateInstance ();
		} 
		yield return new WaitForSeconds (invoker);

			}
	}

	IEnumerator GeneratePick (){
		while (true) {
			yield return new WaitForSeconds (2f);
			if (paused == false) {
				createPickup = true;
			}
		}
	}

	void CreateInstance(){
	// While fatBoss is true nothing spawns at all, not traffic, pickups or bosses, until BossDied
	// or Init clears it.
	if (running == true && fatBoss == false) {
			// A boss needs both a request and a counter above 0; otherwise the request stays
			// pending and this tick falls through to pickups or traffic.
			if (createBoss == true && bossCounter > 0) {
				// Re-arms the stop trigger, which BossStop switches off when the boss reaches it.
				bossStop.SetActive (true);

				if (bossCounter > 0) {
				StartCoroutine (HideText ());
			}


			// Every fifth count makes a fat boss: counters 5, 10 and 15 qualify, while 6 does not.
			if(bossCounter%5 == 0){                // fat boss allocation
					fatBoss = true;
					gameManagerScript.FatBossText ();
				}

				// After a continue, the saved type and colour apply to one boss; gameContinued is
				// cleared below, so later bosses go back to alternating.
				if (gameContinued) {
					bossType = currentBossType;
					bossColorSelection = currentBossColor;
				}


				BossParams bossParamObject;
				// Type 1 or a fat boss takes its texture from the Ferrari colour list, and every
				// other boss from the car list. HP is counter times 10, so counter 5 gives 50.
				if(bossType == 0 && fatBoss == false){              // Make Boss
					bossParamObject = new BossParams (bossCounter, bossCounter * 10, bossDamage, playerReference, gameManagerReference, carPassReference, gameManagerScript, carPassScript, bossColourList [bossColorSelection], fatBoss, isTutorial);
					// Reported before bossType flips and the colour index advances, so GameManager
					// gets the values this boss actually uses.
					gameManagerScript.BossCreatedSpecs (bossType, bossColorSelection);
				} else if (bossType == 1 || fatBoss == true) {
					bossParamObject = new BossParams (bossCounter, bossCounter * 10, bossDamage, playerReference, gameManagerReference, carPassReference, gameManagerScript, carPassScript, bossColourListFerrari [bossColorSelection], fatBoss, isTutorial);
					gameManagerScript.BossCreatedSpecs (bossType, bossColorSelection);
				} else {
					bossParamObject = new BossParams (bossCounter, bossCounter * 10, bossDamage, playerReference, gameManagerReference, carPassReference, gameManagerScript, carPassScript, bossColourList [bossColorSelection], fatBoss, isTutorial);
					gameManagerScript.BossCreatedSpecs (bossType, bossColorSelection);
				}
				gameContinued = false;
				float xpos = lanes [Random.Range (0, 4)];

				if(bossCounter%5 == 0){                // doubling fat boss?
					fatBoss = true;
				}

				// A fat boss is a 1.8-scale Ferrari boss plus a checkpoint at x -8 on the same z,
				// and it leaves bossType unchanged.
				if(fatBoss == true){
					bossCar = TinyPool.Spawn ("CatchBossFerrariPool", new Vector3(xpos, 0.15f, transform.position.z), Quaternion.Euler( new Vector3(0, 0, 0) ), new Vector3(1.8f, 1.8f, 1.8f));

					GameObject checkPoint = TinyPool.Spawn ("CheckpointPool", new Vector3(-8f, 0.15f, transform.position.z), Quaternion.identity, new Vector3(3f, 1.89f, 1f));

					gameManagerScript.FatBossMade ();
				}
				else{
					// Non-fat bosses alternate: type 0 spawns the car boss and sets 1, and type 1
					// spawns the Ferrari boss and sets 0.
					if(bossType == 0){
						bossCar = TinyPool.Spawn ("CatchBossPool" , new Vector3(xpos, 0.15f, transform.position.z), Quaternion.Euler( new Vector3(0, 0, 0) ), new Vector3(1f, 1f, 1.3f));
						bossType = 1;       // Ferrari boss
					}
					else
					{
						bossCar = TinyPool.Spawn ("CatchBossFerrariPool", new Vector3(xpos, 0.15f, transform.position.z), Quaternion.Euler( new Vector3(0, 0, 0) ), new Vector3(1f, 1f, 1.3f));
						bossType = 0;          // Car boss
					}

               // Only non-fat bosses go through BossCreated and are handed to the player script; a
               // fat boss reports through FatBossMade instead.
               gameManagerScript.BossCreated ();
				playerScriptRef.GetBossRef (bossCar);
				}

				// The colour index cycles 0, 1, 2, 3, 0, so both texture arrays need at least four
				// entries.
				if (bossColorSelection < 3) {
					bossColorSelection++;
				} else {
					bossColorSelection = 0;
				}

					gameManagerScript.GetBossReference (bossCar);
					bossCar.GetComponentInChildren<BossCar2>().InitBoss (bossParamObject);

				createBoss = false;                               // CREATE BOSS
			}
				else if(createPickup){
							int pickSelect = Random.Range (1, 5);     // pickup selection
							// With the selection set to 4, a double-damage pickup spawns only when
							// Random.Range(0, 10) returns 1, one due pickup in ten; the rest pass
							// with nothing spawned.
							pickSelect = 4;
							int lanechoice = Random.Range (0, 4);

				if (pickSelect == 1) {                 // rapid pickup
					TinyPool.Spawn ("RapidFirePool", new Vector3(lanes [Random.Range (0, 4)], 0.332f, transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
				} else if (pickSelect == 2) {                 // shield pickup
					TinyPool.Spawn ("ShieldPool", new Vector3(lanes [Random.Range (0, 4)], 0.332f, transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
				} else if (pickSelect == 3) {                 // charge
					TinyPool.Spawn ("ChargePool", new Vector3(lanes [Random.Range (0, 4)], 0.332f, transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
				} else if (pickSelect == 4) {
					if(Random.Range(0, 10)==1){
					TinyPool.Spawn ("DoubleDamagePool", new Vector3(lanes [lanechoice], 0.9532f, transform.position.z), Quaternion.identity, new Vector3(1.5f, 1, 1.5f));    //double damage
					} else {
					}
				} else if (pickSelect == 5) {
						TinyPool.Spawn ("DoubleDamagePool", new Vector3(lanes [lanechoice], 0.9532f, transform.position.z), Quaternion.identity, new Vector3(1.5f, 1, 1.5f));
				}
					          
					createPickup = false;
				}

					else {
						
				// The chosen prefab is only read for its name: one containing lowercase "truck"
				// spawns from TruckFixPool, and anything else picks a colour slot.
				carChoice = carList [Random.Range (0, carList.Length)];

						if (carChoice.transform.name.Contains ("truck")) {
					newCar = TinyPool.Spawn ("TruckFixPool", new Vector3(lanes [Random.Range (0, 4)], 1.72f, transform.position.z), Quaternion.Euler (new Vector3 (0, 0, 0)), new Vector3(1.1f, 1.1f, 1.4f));
						} else {
					// Random.Range(0, 5) returns 0 to 4, and slots 2 and 3 both use
					// OrangeCarFixPool, so orange comes twice as often as red, yellow or amber.
					trafficSelection = Random.Range (0, 5);          // New traffic selection
					if (trafficSelection == 0) {
						newCar = TinyPool.Spawn ("RedCarFixPool", new Vector3 (lanes [Random.Range (0, 4)], 0.532f, transform.position.z), Quaternion.Euler (new Vector3 (0, 0, 0)), new Vector3 (0.9f, 0.8f, 0.8f));
					} else if (trafficSelection == 1) {
						newCar = TinyPool.Spawn ("YellowCarFix2Pool", new Vector3 (lanes [Random.Range (0, 4)], 0.532f, transform.position.z), Quaternion.Euler (new Vector3 (0, 0, 0)), new Vector3 (0.9f, 0.8f, 0.8f));
					} else if (trafficSelection == 2) {
						newCar = TinyPool.Spawn ("OrangeCarFixPool", new Vector3 (lanes [Random.Range (0, 4)], 0.532f, transform.position.z), Quaternion.Euler (new Vector3 (0, 0, 0)), new Vector3 (0.9f, 0.8f, 0.8f));
					} else if (trafficSelection == 3) {
						newCar = TinyPool.Spawn ("OrangeCarFixPool", new Vector3 (lanes [Random.Range (0, 4)], 0.532f, transform.position.z), Quaternion.Euler (new Vector3 (0, 0, 0)), new Vector3 (0.9f, 0.8f, 0.8f));
					} else if (trafficSelection == 4) {
						newCar = TinyPool.Spawn ("AmberCarFixPool", new Vector3 (lanes [Random.Range (0, 4)], 0.532f, transform.position.z), Quaternion.Euler (new Vector3 (0, 0, 0)), new Vector3 (0.9f, 0.8f, 0.8f));
					} else {
						newCar = TinyPool.Spawn ("RedCarFixPool", new Vector3 (lanes [Random.Range (0, 4)], 0.532f, transform.position.z), Quaternion.Euler (new Vector3 (0, 0, 0)), new Vector3 (0.9f, 0.8f, 0.8f));
					}
						}
					}
			}
		}
}
