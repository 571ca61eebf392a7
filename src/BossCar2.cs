/*
 * Drives a boss car in a lane-based chase. InitBoss loads its settings and references from a
 * BossParams; after that, Update moves it along z to close in, surge ahead or fall back, and
 * reports its screen position to the game manager. Once ReachedStop or one of the PositionBoss
 * methods runs, repeating invokes throw molotovs and pick lane changes, and FixedUpdate carries
 * out each lane change through the rigidbody's x velocity. BossShot and BossShot2 subtract damage
 * and flash and swell the car, handing off to an explosion sequence at zero HP. Each death path
 * ends with TinyPool.Destroy under "BossPool", and OnEnable and InitBoss reset the per-fight flags
 * so the same object can start a new fight.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Awake reads the Rigidbody and the inspector references (rearCollider, playerRange, cuboid,
/// bossCarMain, shotBits) without checks, so they must be set on the object.
/// </summary>
public class BossCar2 : MonoBehaviour {
	public GameObject bullet;
	public GameObject bossMuzzle;
	/// <summary>
	/// Units per second shared by FixedUpdate's lane changes and PositionBoss; moveCloser
	/// overwrites it.
	/// </summary>
	private float speed = 50f;
	private int hp = 15;
	/// <summary>
	/// Units per second used by smoothMovement, set once in Start as baseMove / moveTime, e.g. 0.5
	/// / 0.01 = 50.
	/// </summary>
	private float inverseMoveTime;
	public static bool isHit;
	public Text hpText;
	/// <summary>
	/// Static, so shared by every BossCar2; dodgeTraffic sets it when the car sits on no lane value
	/// and clears it once a glide starts.
	/// </summary>
	public static bool dodgeCar;
	/// <summary>
	/// Static and shared by every instance; BossShot sets it for an insta hit and the death paths
	/// clear it after reporting.
	/// </summary>
	public static bool instaKill;
	private Rigidbody rb;
	public GameObject splosion, splosion8bit;
	public GameObject rendering;
	public GameObject nade;
	private bool destroyed;
	private bool inPosition;
	private int damageToTake;
	/// <summary>
	/// Set from BossParams in InitBoss or by FatBoss(); fat bosses dodge traffic, throw bigger
	/// molotovs and die through the longer FatBossExplode sequence.
	/// </summary>
	private bool fatBoss;
	private Vector3 originalPos1;
	public GameObject coin;
	private bool shake;
	public bool initialSpawn = true;
    private GameObject player;
    private GameObject gameMan;
	private GameObject carPass;
	public GameObject rearCollider;
	private BossRearCollider rearColliderScript;
	public GameObject advanceCollider;
	private float nadeTime = 2.5f;
	private GameManager gameManScript;
	private Material[] mats1;
	private bool playerAlive = true;
	private float shakeDuration = 0.1f;
	private float shakeAmount = 0.1f;
	private float decreaseFactor = 1f;
	private float baseMove = 0.5f;
	public float moveTime = 0.01f;
    public GameObject cuboid;
	private CarPass carPassScript;
	private Ferrari playerScript;

	private float movespeed = 10f; 
	private Material bossMats;
	public Texture whiteTexture;
	public Texture origTexture;
	private bool positionOnce;
	private bool moveBackNow;
	private Vector3 origScale;
	/// <summary>
	/// Brief hit swell, origScale plus 0.2 on every axis; ScaleChange puts origScale back.
	/// </summary>
	private Vector3 hitScale;
	private bool crit;
	private bool currentExploding;
	private bool alreadyDead;
	private bool catchingUp;
	private bool losing;

	/// <summary>
	/// LANES
	/// </summary>
	private float lane1 = -7.3f;
	/// <summary>
	/// X positions of the lanes from left to right, lane1 being -7.3; dodgeTraffic compares the
	/// rounded x to these exactly.
	/// </summary>
	private float lane2 = -2.5f;
	private float lane3 = 3f;
	private float lane4 = 7.3f;
	/// end lanes


	private int lane1int = -5;
	private int lane2int = -1;
	private int lane3int = 1;
	private int lane4int = 5;


	private bool stay;
	private bool dodgeLeft;
	private bool dodgeRight;
	/// <summary>
	/// Lane-change requests set by dodgeTraffic2; FixedUpdate clears each once its x threshold is
	/// passed.
	/// </summary>
	private bool moveLane4ToLane3;
	private bool moveLane3ToLane4;
	private bool moveLane1ToLane2;
	private bool moveLane2ToLane1;
	private bool moveLane2ToLane3;
	private bool moveLane3ToLane2;
	private bool attackCar;
	private int counter;
	/// <summary>
	/// Lets BossShot2 run the death sequence only once per InitBoss.
	/// </summary>
	private bool callOnce;
	public GameObject shotBits;
	private BossTurn bossObjectScript;
	/// <summary>
	/// Destinations picked at random by dodgeTraffic: from lane2 the car goes to -5 or 1.52, from
	/// lane3 (rightLanes) to -1.43 or 5.3.
	/// </summary>
	private float[] leftLanes = {-5f, 1.52f};
	private float[] rightLanes = {-1.43f, 5.3f};
	public GameObject bossCarMain;
	public static bool moveBack = false; 
	private Vector3 textPosition;
	private bool callRoutine;
	private int originalHp;
	/// <summary>
	/// The single RedFlash iterator, kept so StopCoroutine can be handed the same instance.
	/// </summary>
	private IEnumerator redFlashRoutine;
	public Texture redTexture;
	private bool redFlashStarted;
	private bool bossExploding;
	private bool speedy;
	private int hpComparator;
	private bool movingAround;
	private bool playerLockedOn;
	public GameObject playerRange;
	private PlayerRange playerRangeScript;
	/// <summary>
	/// Keeps throwNade from being scheduled more than once until Speedy (for fat bosses) or
	/// InitBoss clears it.
	/// </summary>
	private bool alreadyAttacking;
	private bool tutorial;
	private bool allowShoot;
	public GameObject coolShot;




	/// <summary>
	/// Runs once per object and caches the component lookups the other methods use; state changed
	/// during a fight must be reset in InitBoss or OnEnable instead.
	/// </summary>
	void Awake() {
		allowShoot = true;
		tutorial = false;
		playerLockedOn = false;
		movingAround = false;
		speedy = false;
		bossExploding = false;
		redFlashStarted = false;
		// Creating the iterator does not start it; it only runs if passed to StartCoroutine.
		redFlashRoutine = RedFlash();
		callRoutine = false;
		rb = GetComponent<Rigidbody>();
		shotBits.SetActive(false);
		dodgeLeft = false;
		dodgeRight = false;
		moveLane4ToLane3 = false;
		moveLane3ToLane4 = false;
		moveLane1ToLane2 = false;
		moveLane2ToLane1 = false;
		moveLane3ToLane2 = false;
		moveLane2ToLane3 = false;
		UnityEngine.Debug.Log("AWAKE");
		rearColliderScript = rearCollider.GetComponent<BossRearCollider>();
		playerRangeScript = playerRange.GetComponent<PlayerRange>();
		// Cars whose name contains "SClass" take their hit and paint textures on material slot 1,
		// others on slot 0; Renderer.materials returns this renderer's own instances, so texture
		// swaps affect only this car.
		if(this.gameObject.name.Contains("SClass")){
			bossMats = cuboid.GetComponent<Renderer>().materials[1];
		} else {
			bossMats = cuboid.GetComponent<Renderer>().materials[0];
		}
		positionOnce = false;
		crit = false;
		currentExploding = false;
		catchingUp = true;
		bossObjectScript = bossCarMain.GetComponent<BossTurn>();

	}

    /// <summary>
    /// Runs on every activation, reuse included, so each appearance starts closing in with the
    /// retreat switched off.
    /// </summary>
    private void OnEnable()
    {
        hpComparator = 1;
        catchingUp = true;
        losing = false;
    }


    /// <summary>
    /// Each lane flag drives the rigidbody along x at speed until x passes its threshold, then
    /// clears itself and zeroes velocity. Example: moveLane3ToLane4 from x 3 pushes right at 50
    /// units/s each physics step until x exceeds 6.4. The blocks are independent, so if two flags
    /// were set together the later block's velocity would hold for that step.
    /// </summary>
    private void FixedUpdate()
    {
        if (moveLane3ToLane4)
        {
            // The stop happens on the first physics step past the threshold, so the car can
            // overshoot it by up to one step of travel.
            if (transform.position.x <= 6.4f)
            {
                bossObjectScript.turnRight();
                GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0) * speed;
            }
            else
            {
                moveLane3ToLane4 = false;
                GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0) * 0f;
            }
        }

        if (moveLane4ToLane3)
        {
            if (transform.position.x >= 2.5f)
            {
                bossObjectScript.turnLeft();
                GetComponent<Rigidbody>().velocity = new Vector3(-1, 0, 0) * speed;
            }
            else
            {
                moveLane4ToLane3 = false;
                GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0) * 0f;
            }
        }

        if (moveLane1ToLane2)
        {
            if (transform.position.x <= -3.0f)
            {
                bossObjectScript.turnRight();
                GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0) * speed;
            }
            else
            {
                moveLane1ToLane2 = false;
                GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0) * 0f;
            }
        }

        if (moveLane2ToLane1)
        {
            if (transform.position.x >= -7.9f)
            {
                bossObjectScript.turnLeft();
                GetComponent<Rigidbody>().velocity = new Vector3(-1, 0, 0) * speed;
            }
            else
            {
                moveLane2ToLane1 = false;
                GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0) * 0f;
            }
        }

        if (moveLane2ToLane3)
        {
            if (transform.position.x <= 1.8f)
            {
                bossObjectScript.turnRight();
                GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0) * speed;
            }
            else
            {
                moveLane2ToLane3 = false;
                GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0) * 0f;
            }
        }

        if (moveLane3ToLane2)
        {
            if (transform.position.x >= -2.6f)
            {
                bossObjectScript.turnLeft();
                GetComponent<Rigidbody>().velocity = new Vector3(-1, 0, 0) * speed;
            }
            else
            {
                moveLane3ToLane2 = false;
                GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0) * 0f;
            }
        }
    }
 


	// Update is called once per frame
	void Update () {
		
		// gameManScript is only assigned in InitBoss, so InitBoss must run before the first
		// Update.
		textPosition = Camera.main.WorldToScreenPoint(transform.position);
		gameManScript.TargetTextPosition(textPosition);
		// Local-space z motion at per-second rates: 20 back while catching up, 130 forward while
		// losing, 50 forward during Speedy; the flags are separate, so their effects add if more
		// than one is set.
		if(catchingUp) {
			transform.Translate(new Vector3(0, 0, -1) * 20 * Time.deltaTime);
		}

		if(losing) {
			transform.Translate(new Vector3(0, 0, 1) * 130 * Time.deltaTime);
		}
		if(speedy) {
			transform.Translate(new Vector3(0, 0, 1) * 50 * Time.deltaTime);
		}
	}

	/// <summary>
	/// Chooses a lane change from x rounded to two decimals, using bands around each lane rather
	/// than exact values. Edge lanes can only move inward; middle lanes pick a side with
	/// Random.Range(1, 3), which returns 1 or 2. Example: x 2.94 is in 1.6 to 3.8, and a roll of 2
	/// sets moveLane3ToLane2. An x outside every band, such as 4.5 mid-move, requests nothing.
	/// </summary>
	public void dodgeTraffic2() {
		float[] lanes = {lane1, lane2, lane3, lane4};
		float x = transform.position.x;
		x = (float)System.Math.Round(x, 2);
		if((x >= 5.48f) && (x <= 7.6f)) {
			moveLane4ToLane3 = true;
		}
		else if((x >= 1.6f) && (x <= 3.8f)){
			int direction = UnityEngine.Random.Range(1, 3);
			if(direction == 1){
				moveLane3ToLane4 = true;
			} else {
				moveLane3ToLane2 = true;
			}
		}else if((x >= -3.0f) && (x <= -1.3f)){
			int direction = UnityEngine.Random.Range(1, 3);
			if(direction == 1) {
				moveLane2ToLane1 = true;
			} else {
				moveLane2ToLane3 = true;
			}

		} else if((x >= -8.7f) && (x <= -7.3f)){
            moveLane1ToLane2 = true;
		} else {
		}
	}

	/// <summary>
	/// Each Dodge coroutine holds one dodge flag true for a few hundredths of a second, then clears
	/// it.
	/// </summary>
	public IEnumerator DodgeLane1() {
		dodgeRight = true;
        yield return new WaitForSeconds(0.04f);
		dodgeRight = false;
	}

	public IEnumerator DodgeLane2() {
        dodgeLeft = true;
        yield return new WaitForSeconds(0.045f);
        dodgeLeft = false;
	}

	public IEnumerator DodgeLane3() {
        dodgeRight = true;
        yield return new WaitForSeconds(0.05f);	
		dodgeRight = false;
	}

	public IEnumerator DodgeLane4() {
        dodgeLeft = true;
        yield return new WaitForSeconds(0.05f);
        dodgeLeft = false;
    }

	public IEnumerator DodgeLeftSide() {
        dodgeLeft = true;
        yield return new WaitForSeconds(0.04f);
        dodgeLeft = false;
	}

	public IEnumerator DodgeRightSide() {
        dodgeRight = true;
        yield return new WaitForSeconds(0.04f);
        dodgeRight = false;
	}

	/// <summary>
	/// Clears the movement flags and starts the attack schedule from attackCar and fatBoss. A fat
	/// boss that attacks both throws molotovs and changes lanes, more slowly in the tutorial (every
	/// 4 s and 2.5 s instead of 3 s and 2 s). A plain attacking boss only throws, and a fat boss
	/// that does not attack only changes lanes.
	/// </summary>
	public void ReachedStop() {
		gameManScript.BossPositioned();
		movingAround = false;
		catchingUp = false;
		losing = false;
		if(attackCar && fatBoss) {
			if(!alreadyAttacking){
			alreadyAttacking = true;
			if(tutorial){
				InvokeRepeating("throwNade", 0.0f, 4f);
			} else {
				InvokeRepeating("throwNade", 0.0f, 3f);
			}
			}
			if(tutorial) {
				InvokeRepeating("dodgeTraffic2", 0.0f, 2.5f);
			} else {
				InvokeRepeating("dodgeTraffic2", 0.0f, 2f);
			}
		} else if(attackCar){
			if(!alreadyAttacking){
			alreadyAttacking = true;
			InvokeRepeating("throwNade", 0.0f, 3f);
			}
		} else if(fatBoss) {
			InvokeRepeating("dodgeTraffic2", 0.0f, 2f);
		}

	}

	public void CatchUp() {
		losing = false;
		catchingUp = true;
	}

	public void ShootPlayer(){
		shootPlayer();
	}

	private void resetShot() {
		allowShoot = true;
	}

	/// <summary>
	/// CancelInvoke stops every repeating throw and dodge on this script before Update moves the
	/// car away at 130 units/s; CatchUp reverses the retreat.
	/// </summary>
	public void LosingCar() {
		CancelInvoke();
		catchingUp = false;
		losing = true;
	}

	/// <summary>
	/// Resets the car for a new fight from BossParams. Order matters here: player is stored before
	/// the rear collider and range scripts receive it, and gameManScript is stored before
	/// BossHPStart and StartTarget use it.
	/// </summary>
	public void InitBoss(BossParams initParams) {
		speedy = false;
		playerRange.SetActive(true);
		tutorial = initParams.getTutorial();
		alreadyAttacking = false;
		rb.useGravity = false;
		rb.angularVelocity = Vector3.zero;
		rb.velocity = Vector3.zero;
		attackCar = false;
		callOnce = true;
		alreadyDead = false;
		counter = initParams.getCounter();
		// Tutorial bosses attack from counter 3 on. Otherwise a boss attacks from counter 6 on,
		// and only on rolls 1 to 3 of Random.Range(1, 5), which returns 1 to 4, so three rolls in
		// four. Example: counter 7 with a roll of 4 leaves attackCar false.
		if(tutorial) {
			if(counter > 2) {
				attackCar = true;
			}
		} else {
			if(counter > 5) {
				int randomizer = UnityEngine.Random.Range(1, 5);
				UnityEngine.Debug.Log("randomizer: " + randomizer);
				if(randomizer == 1 || randomizer == 2 || randomizer == 3) {
					attackCar = true;
				}
			}
		}
		fatBoss = initParams.getFatBoss();
		destroyed = false;
		hp = initParams.getHP();
		UnityEngine.Debug.Log("<<<<<<<<<<<<<<<BOSS CREATED>>>>>>>>>, BOSS HP: " + hp);
		originalHp = hp;
		damageToTake = initParams.getDamage();
		player = initParams.getPlayer();
		rearColliderScript.GetPlayer(player);
		playerRangeScript.GetPlayer(player);
		gameMan = initParams.getGameMan();
		carPass = initParams.getCarPass();
		playerAlive = true;
		gameManScript = initParams.getGameScript();
		carPassScript = initParams.getCarPassScript();
		playerScript = player.GetComponent<Ferrari>();
		// The material and origTexture get the same texture, so the flash coroutines restore the
		// right paint.
		bossMats.mainTexture = initParams.getTexture();
		origTexture = initParams.getTexture();
		moveBackNow = true;
		gameManScript.BossHPStart(hp);
		origScale = transform.localScale;
		// Example: origScale (1, 1, 1) gives hitScale (1.2, 1.2, 1.2).
		hitScale = new Vector3(origScale.x + 0.2f, origScale.y + 0.2f, origScale.z + 0.2f);
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		// shakeCar loops until the coroutines are stopped, which the death paths and driveAway do
		// with StopAllCoroutines.
		StartCoroutine(shakeCar());
		gameManScript.StartTarget();
	}

	/// <summary>
	/// Bobs the car 0.2 up, then down, every 0.05 s, ending each cycle at the starting height.
	/// </summary>
	public IEnumerator shakeCar() {
		while(true) {
			transform.Translate(0, 0.2f, 0);
			yield return new WaitForSeconds(0.05f);
			transform.Translate(0, -0.2f, 0);
			yield return new WaitForSeconds(0.05f);
		}
	}

	/// <summary>
	/// baseMove reaches smoothMovement only through Start. Called before Start, this gives 0.1 /
	/// 0.01 = 10 units/s instead of 50; called after Start, it leaves inverseMoveTime unchanged.
	/// </summary>
	public void FatBoss() {
		fatBoss = true;
		nadeTime = 1;
		baseMove = 0.1f;
	}

	public void TestRun(int lol) {
	}

	/// <summary>
	/// Start runs once per object, not on later activations, so inverseMoveTime keeps this value
	/// across reuse.
	/// </summary>
	void Start () {
		shake = false;
		inverseMoveTime = baseMove / moveTime;
	}

	/// <summary>
	/// Two quick 0.2 bobs over about 0.09 s, ending at the starting height.
	/// </summary>
	public IEnumerator shakeBoss() {
		transform.Translate(0, 0.2f, 0);
		yield return new WaitForSeconds(0.03f);
		transform.Translate(0, -0.2f, 0);
		yield return new WaitForSeconds(0.03f);
		transform.Translate(0, 0.2f, 0);
		yield return new WaitForSeconds(0.03f);
		transform.Translate(0, -0.2f, 0);
	}

	/// <summary>
	/// Spawns one to four coins, since Random.Range(0, 4) gives 0 to 3 and one is added. z1 grows
	/// by the loop index each pass, so four coins land at z offsets 0, 1, 3 and 6 from the car,
	/// each scaled 0.25 and turned 90 degrees about y.
	/// </summary>
	private void CoinDrop() {
		Vector3 spawnCoin = new Vector3();
		spawnCoin = this.transform.position;
		float z = this.transform.position.z;
		z = z + 3;
		spawnCoin.z = z;
		int randInt = UnityEngine.Random.Range(0, 4);
		randInt = randInt + 1;
		Vector3 spawnCoin1 = new Vector3();
		spawnCoin1 = this.transform.position;
		float z1 = this.transform.position.z;
		for(int i = 0; i < randInt; i++) {
			z1 += i;
			spawnCoin1.z = z1;
			GameObject listCoin1 = TinyPool.Spawn("CoinPool", spawnCoin1, Quaternion.identity, new Vector3(0.25f, 0.25f, 0.25f));
			listCoin1.transform.Rotate(new Vector3(0f, 90f, 0f));
		}
	}

	private void resetShot2() {
		coolShot.SetActive(false);
	}

	/// <summary>
	/// Damage path without crits. coolShot shows for 0.2 s; then, unless BossHugeExplode has set
	/// bossExploding, the car flashes white, swells and loses damage HP. Example: hp 15 and damage
	/// 20 leaves -5, and callOnce lets the death sequence run only this once. insta is not read
	/// here.
	/// </summary>
	public void BossShot2(bool insta, int damage) {
		coolShot.SetActive(true);
		Invoke("resetShot2", 0.2f);
		UnityEngine.Debug.Log("^^^^^^^^BOss Shot2 DAMAGE SET TO: " + damage);
		if(!bossExploding) {
			gameManScript.BossHit();
			bossMats.mainTexture = whiteTexture;
			StartCoroutine(TextureFlash());
			this.transform.localScale = this.hitScale;
			StartCoroutine(ScaleChange());
			originalPos1 = transform.localPosition;
			UnityEngine.Debug.Log("------------------------------HP - DAMAGE: " + damage);
			hp = hp - damage;
			gameManScript.BossHPChange(hp);
			
			if(hp <= 0 && callOnce) {
				callOnce = false;
				CancelInvoke();
				inPosition = false;
				TinyPool.Spawn("BossExplosionPool", new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
				BossFullyDies();
			}
		}
	}

	/// <summary>
	/// Surges forward at 50 units/s for 0.6 s with the rear collider and player range off, then
	/// turns them back on, calls BossStopOn and resumes catching up. Fat bosses lose their
	/// repeating calls, and clearing alreadyAttacking lets ReachedStop schedule the throws again.
	/// movingAround pauses throwNade until ReachedStop clears it.
	/// </summary>
	public IEnumerator Speedy() {
		if(fatBoss){
		CancelInvoke();
		alreadyAttacking = false;
		}

		rearCollider.SetActive(false);
		playerRange.SetActive(false);
		playerScript.BossSpeeding();
		movingAround = true;
		catchingUp = false;
		speedy = true;
		yield return new WaitForSeconds(0.6f);
		UnityEngine.Debug.Log("44444 rear collider setting active...");
		rearCollider.SetActive(true);
		playerRange.SetActive(true);
		gameManScript.BossStopOn();
		catchingUp = true;
		speedy = false;

	}

	public IEnumerator StopBits() {
		yield return new WaitForSeconds(0.15f);
		shotBits.SetActive(false);
	}

	/// <summary>
	/// Every 0.15 s spawns explosions 1 above and 1 below the car plus particles, then restarts
	/// itself, so it runs until StopAllCoroutines or deactivation. Each pass also starts another
	/// KeepFlashing chain, which restarts itself too.
	/// </summary>
	public IEnumerator KeepExploding() {
		gameManScript.BulletSound();
		TinyPool.Spawn("BossExplosionPool", new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
		TinyPool.Spawn("BossExplosionPool", new Vector3(this.transform.position.x, this.transform.position.y - 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
		TinyPool.Spawn("BossParticlePool", new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
		yield return new WaitForSeconds(0.15f);
		StartCoroutine(KeepExploding());
		StartCoroutine(KeepFlashing());
	}

	

	/// <summary>
	/// The rear collider stays off while the player is locked on; playerUnlocked turns it back on.
	/// </summary>
	public void playerLocked() {
		playerLockedOn = true;
		rearCollider.gameObject.SetActive(false);
	}

	public void playerUnlocked() {
		playerLockedOn = false;
		rearCollider.SetActive(true);
	}

	/// <summary>
	/// Grows the car from origScale plus 0.2 to plus 0.9 in steps 0.03 s apart, about 0.21 s in
	/// all, then calls BossFullyDies. bossExploding makes BossShot2 ignore hits during the swell.
	/// </summary>
	public IEnumerator BossHugeExplode() {
		bossExploding = true;
		transform.localScale = new Vector3(origScale.x + 0.2f, origScale.y + 0.2f, origScale.z + 0.2f);
		yield return new WaitForSeconds(0.03f);
		transform.localScale = new Vector3(origScale.x + 0.3f, origScale.y + 0.3f, origScale.z + 0.3f);
		yield return new WaitForSeconds(0.03f);
		transform.localScale = new Vector3(origScale.x + 0.4f, origScale.y + 0.4f, origScale.z + 0.4f);
		yield return new WaitForSeconds(0.03f);
		transform.localScale = new Vector3(origScale.x + 0.5f, origScale.y + 0.5f, origScale.z + 0.5f);
		yield return new WaitForSeconds(0.03f);
		transform.localScale = new Vector3(origScale.x + 0.6f, origScale.y + 0.6f, origScale.z + 0.6f);
		yield return new WaitForSeconds(0.03f);
		transform.localScale = new Vector3(origScale.x + 0.7f, origScale.y + 0.7f, origScale.z + 0.7f);
		yield return new WaitForSeconds(0.03f);
		transform.localScale = new Vector3(origScale.x + 0.8f, origScale.y + 0.8f, origScale.z + 0.8f);
		yield return new WaitForSeconds(0.03f);
		transform.localScale = new Vector3(origScale.x + 0.9f, origScale.y + 0.9f, origScale.z + 0.9f);
		BossFullyDies();
	}

	/// <summary>
	/// Final cleanup after BossShot2 and BossHugeExplode. Fat bosses report to the game manager
	/// with the tutorial flag, which is then cleared. It spawns a blast and a wreck from
	/// "bossDeadPool" (0.62 on y and z for normal bosses, 0.92 for fat ones), re-enables both
	/// colliders and returns the car to the pool.
	/// </summary>
	public void BossFullyDies() {
		if(fatBoss) {
			UnityEngine.Debug.Log("23233231232313123131213FAT BOSS DIED....");
			if(tutorial) {
				UnityEngine.Debug.Log("F A T BOSS DIED DURING TUTORIAL....................");
				gameManScript.FatBossDied(true);
				tutorial = false;
			} else {
				UnityEngine.Debug.Log("F A T boss died during not tutorial....");
				gameManScript.FatBossDied(false);
			}
		    
		} else {
		   
		}
		bossExploding = false;
		StopCoroutine(redFlashRoutine);
		redFlashStarted = false;
		TinyPool.Spawn("NadeExplodeNewPool", new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.identity, new Vector3(2.8f, 2.8f, 2.8f));
		gameManScript.BossDied(Camera.main.WorldToScreenPoint(transform.position));
		carPassScript.BossOff();
		UnityEngine.Debug.Log("22222 Setting rear collider on");
		rearCollider.SetActive(true);
		advanceCollider.SetActive(true);
		// Stopping coroutines after the spawns and before the pool return keeps the shake and
		// flash loops from running on, this caller included.
		StopAllCoroutines();
		GameObject g;
		if(fatBoss) {
			g = TinyPool.Spawn("bossDeadPool", new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.Euler(0,-90f, 0), new Vector3(0.95f, 0.92f, 0.92f));
		} else {
			g = TinyPool.Spawn("bossDeadPool", new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.Euler(0,-90f, 0), new Vector3(0.95f, 0.62f, 0.62f));
		}
		g.GetComponent<BossDead>().Init();
		TinyPool.Destroy("BossPool", this.gameObject);
	}

	public void BossDied() {

	}

	/// <summary>
	/// Knock-out path: it starts the endless explosions, turns off both colliders and tells the
	/// player script it is no longer behind the boss. AddExplosionForce uses force 300 from a point
	/// 0.5 lower on x, 0.2 lower on y and 2 lower on z than the car, with radius 1.3 and upward
	/// modifier 3. Gravity switches on 0.05 s later, and the car falls until OnTriggerEnter meets
	/// FloorA.
	/// </summary>
	public IEnumerator BossWipe() {
        gameManScript.BossFlip();
        StartCoroutine(KeepExploding());
		rearCollider.SetActive(false);
		advanceCollider.SetActive(false);
		playerScript.NotBehindBoss();
		rb.AddExplosionForce(300f, new Vector3(this.transform.position.x - 0.5f, this.transform.position.y - 0.2f, this.transform.position.z - 2f), 1.3f, 3f);
        yield return new WaitForSeconds(0.05f);
		rb.useGravity = true;
		yield return new WaitForSeconds(2f);
	}



	/// <summary>
	/// Main damage path. Random.Range(0, 15) returns 0 to 14, so one roll in fifteen is a crit that
	/// quadruples damage, e.g. 5 becomes 20, and the HP text shows it as a crit. A true insta sets
	/// the static instaKill, which forces the death branch whatever HP is left.
	/// </summary>
	public void BossShot(bool insta, int damage) {
		this.transform.localScale = this.hitScale;
		StartCoroutine(ScaleChange());
		if(insta) {
			instaKill = true;
		}
		gameManScript.BossHit();
		originalPos1 = transform.localPosition;
		bossMats.mainTexture = whiteTexture;
		StartCoroutine(TextureFlash());
		int randCrit = UnityEngine.Random.Range(0, 15);
		if(randCrit == 1) {
			crit = true;
			damage = damage * 4;
		}
		UnityEngine.Debug.Log("*****&&&&&&&&&***********damage dealt: " + damage);
		hp = hp - damage;
		gameManScript.BossHPChange(hp);		
		GameObject hpText = TinyPool.Spawn("HPPool", new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
		if(crit) {
			hpText.GetComponent<HPText>().crit(true, damage.ToString());
			crit = false;
		} else {
			hpText.GetComponent<HPText>().crit(false, damage.ToString());
		}
		if(hp > 0 && !instaKill) {
			
		} else {
			// Fat bosses die through FatBossExplode, which returns the car to the pool about a
			// second later; others drop coins and return at once. currentExploding, set while
			// FatBossExplode runs, suppresses the extra explosion here.
			CancelInvoke();
			if(fatBoss) {
			  StartCoroutine(FatBossExplode());
			} else {
				if(!currentExploding) {
				if(!alreadyDead) {
				TinyPool.Spawn("BossExplosionPool", new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
				}
				}
				alreadyDead = true;
			// Reporting and clearing the static flag keeps it from carrying over to the next boss.
			if(instaKill) {
				gameManScript.BossDiedInstaKill();
				instaKill = false;
			} else {

			}
			
			CoinDrop();
			carPassScript.BossOff();
			inPosition = false;
			alreadyDead = false;
			TinyPool.Destroy("BossPool", this.gameObject);
		}
			
			
		}
	}

	public IEnumerator ScaleChange() {
		yield return new WaitForSeconds(0.08f);
		this.transform.localScale = this.origScale;
	}

	public IEnumerator ShotBits() {
		UnityEngine.Debug.Log("SHOT BITS BEING CALLED");
		shotBits.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		shotBits.SetActive(false);
	}

	/// <summary>
	/// Spawns eleven explosions 0.1 s apart, about one second in all, some shifted 1 on x. It then
	/// reports a pending insta-kill, clears fatBoss, stops the repeating calls and returns the car
	/// to the pool. changeLight runs after TinyPool.Destroy within the same frame.
	/// </summary>
	public IEnumerator FatBossExplode() {
		currentExploding = true;
    	TinyPool.Spawn("BossExplosionPool", new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
		yield return new WaitForSeconds(0.1f);
		TinyPool.Spawn("BossExplosionPool", new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
		yield return new WaitForSeconds(0.1f);
		TinyPool.Spawn("BossExplosionPool", new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
		yield return new WaitForSeconds(0.1f);
		TinyPool.Spawn("BossExplosionPool", new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
		yield return new WaitForSeconds(0.1f);
		TinyPool.Spawn("BossExplosionPool", new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
		yield return new WaitForSeconds(0.1f);
		TinyPool.Spawn("BossExplosionPool", new Vector3(this.transform.position.x + 1, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
		yield return new WaitForSeconds(0.1f);
		TinyPool.Spawn("BossExplosionPool", new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
		yield return new WaitForSeconds(0.1f);
		TinyPool.Spawn("BossExplosionPool", new Vector3(this.transform.position.x + 1, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
		yield return new WaitForSeconds(0.1f);
		TinyPool.Spawn("BossExplosionPool", new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
		yield return new WaitForSeconds(0.1f);
		TinyPool.Spawn("BossExplosionPool", new Vector3(this.transform.position.x + 1, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
		yield return new WaitForSeconds(0.1f);
		TinyPool.Spawn("BossExplosionPool", new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(1, 1, 1));
	
		if(instaKill) {
			gameManScript.BossDiedInstaKill();
			instaKill = false;
		}
		fatBoss = false;
		CancelInvoke();
		carPassScript.BossOff();
		inPosition = false;
		currentExploding = false;
		TinyPool.Destroy("BossPool", this.gameObject);
		gameManScript.changeLight();
	}

	/// <summary>
	/// Acts only once initialSpawn is false. It moves the car back along local z by speed times
	/// Time.deltaTime, so a steady approach needs a call each frame. Setting the shared speed to 2
	/// also slows FixedUpdate's lane changes and PositionBoss.
	/// </summary>
	public void moveCloser() {
		if(!initialSpawn) {
		float desiredPos = transform.position.z;
		float greaterPos = desiredPos - 1;
		if(transform.position.z > greaterPos){
                speed = 2;
	            transform.Translate(Vector3.back * speed * Time.deltaTime);
            }
            else
            {
                transform.Translate(Vector3.back * speed * Time.deltaTime);
                speed = 0;
            }
        }
	}	

	/// <summary>
	/// Ends the BossWipe fall. Touching a collider tagged FloorA stops the red flash and spawns a
	/// blast scaled 3 and one coin at y 1.4. It then re-enables both colliders, stops every
	/// coroutine, including the endless KeepExploding, and returns the car to the pool.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if(col.tag.Equals("FloorA")) {
			UnityEngine.Debug.Log("1111111111111111111111111111111111BOSS CAR DESTROYEEEEEEED");
			StopCoroutine(redFlashRoutine);
			redFlashStarted = false;
			TinyPool.Spawn("NadeExplodeNewPool", new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.identity, new Vector3(3f, 3f, 3f));
			carPassScript.BossOff();
			TinyPool.Spawn("CoinPool", new Vector3(this.transform.position.x, 1.4f, this.transform.position.z), Quaternion.Euler(0, 0, 0), new Vector3(0.25f, 0.25f, 0.25f));
			UnityEngine.Debug.Log("33333 Rear collider setting active...");
			rearCollider.SetActive(true);
			advanceCollider.SetActive(true);
			StopAllCoroutines();
			TinyPool.Destroy("BossPool", gameObject);
		}
	}

	/// <summary>
	/// Ends the back-off loop in PositionBoss, which then starts the attack schedule.
	/// </summary>
	public void stopNow() {
		moveBackNow = false;
	}
	/// <summary>
	/// Compares x, rounded to two decimals, with the lane values exactly, then glides to the chosen
	/// target through smoothMovement. Example: x -2.5 is lane2 and picks -5 or 1.52 from leftLanes.
	/// Any other x, such as mid-glide or after stopping at 1.52, sets dodgeCar and returns without
	/// moving.
	/// </summary>
	public void dodgeTraffic(){

		UnityEngine.Debug.Log("DODGE TRAFFIC, FAT BOSS....");

		float[] lanes = {lane1, lane2, lane3, lane4};
		float x = transform.position.x;
		x = (float)System.Math.Round(x, 2);
		float target = 0f;
		Vector3 move = transform.position;
		if(x == lane1) {
			target = lane2;
			move.x = lane2;
		} else if(x == lane2) {
			target = leftLanes[UnityEngine.Random.Range(0, 2)]; 
			move.x = target;
		} else if(x == lane3) {
			int randRightDir = UnityEngine.Random.Range(0, 2);
			target = rightLanes[randRightDir];
			move.x = target;
		} else if(x == lane4) {
			target = lane3;
			move.x = lane3;
		} else {
			dodgeCar = true;
			return;
		}
		StartCoroutine(smoothMovement(move));
		dodgeCar = false;
    }


    /// <summary>
    /// Each frame moves the rigidbody toward end by at most inverseMoveTime times Time.deltaTime
    /// through MovePosition, stopping once the squared distance reaches float.Epsilon. Example: at
    /// 50 units/s with 0.02 s frames, a 5 unit glide takes about 5 frames. Starting another
    /// smoothMovement does not stop this one.
    /// </summary>
    private IEnumerator smoothMovement (Vector3 end) {
    	  float sqrRemainingDistance = (transform.position - end).sqrMagnitude;
    	  while(sqrRemainingDistance > float.Epsilon){
    	  	Vector3 newPosition = Vector3.MoveTowards(transform.position, end, inverseMoveTime * Time.deltaTime);
    	  	rb.MovePosition(newPosition);
    	  	sqrRemainingDistance = (transform.position - end).sqrMagnitude;
    	  	yield return null;
    	  }
    }

    /// <summary>
    /// Fires only while playerAlive, which driveAway clears. The bullet spawns 1 above the car and
    /// is aimed with LookAt at a point 1 above the player; the muzzle shows for 0.02 s.
    /// </summary>
    private void shootPlayer() {
    	if(playerAlive) {
    	bossMuzzle.SetActive(true);
    	StartCoroutine(MuzzleHide());
    	GameObject bullet = TinyPool.Spawn("BossBulletPool", new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z), Quaternion.identity, new Vector3(0.05f, 1, 0.3f));
    	bullet.transform.LookAt(new Vector3(player.transform.position.x, player.transform.position.y + 1, player.transform.position.z));
    	StartCoroutine(AfterShot());
    	}
	}
	
	public IEnumerator MuzzleHide() {
		yield return new WaitForSeconds(0.02f);
		bossMuzzle.SetActive(false);
	}

	/// <summary>
	/// Glides to z 18 and starts the schedule at once: dodgeTraffic every 0.5 s for a fat boss,
	/// otherwise throwNade every 3 s.
	/// </summary>
	public void PositionBoss2() {
		UnityEngine.Debug.Log("FAT BOSS, start dodging!!");
		StartCoroutine(smoothMovement(new Vector3(transform.position.x, transform.position.y, 18)));
		inPosition = true;
		if(fatBoss) {
			UnityEngine.Debug.Log("this is fat boss, start dodging coroutine");
			InvokeRepeating("dodgeTraffic", 0.0f, 0.5f);
		} else {
			InvokeRepeating("throwNade", 0.0f, 3f);
		}
	}

	/// <summary>
	/// Slides along local -x at speed, waiting 0.01 s (at least one frame) per step, until stopNow
	/// clears moveBackNow. InitBoss sets moveBackNow true, so the loop only ends through stopNow;
	/// it then enables the advance collider and starts the same schedule as PositionBoss2.
	/// </summary>
	public IEnumerator PositionBoss() {
		UnityEngine.Debug.Log("*********************************_______bosscar2 POSITION BOSS");
		while(moveBackNow) {
        UnityEngine.Debug.Log("BOSS IS MOVING BACK NOW");
		transform.Translate(new Vector3(-1f, 0f, 0f) * speed * Time.deltaTime);
        yield return new WaitForSeconds(0.01f);
    	}

    	if(!moveBackNow) {
    		UnityEngine.Debug.Log("MOVE BACK NOW IS FINISHED.......");
    		advanceCollider.SetActive(true);
			if(fatBoss) {
				UnityEngine.Debug.Log("Fat boss?????????");
    			InvokeRepeating("dodgeTraffic", 0.0f, 0.5f);
			} else {
				UnityEngine.Debug.Log("NOT FAT BOSS");
				InvokeRepeating("throwNade", 0.0f, 3f);
			}
		}
	}

	public IEnumerator AfterShot() {
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// Sets red and green to 1 on the first child MeshRenderer's material, keeping blue and alpha;
	/// reading .material gives that renderer its own copy.
	/// </summary>
	private void unredify() {
		Color tempColour = gameObject.GetComponentInChildren<MeshRenderer>().material.color;
		gameObject.GetComponentInChildren<MeshRenderer>().material.color = new Color(1, 1, tempColour.b, tempColour.a);
	}

	public IEnumerator Flash() {
		yield return new WaitForSeconds(.1f);
		for(int i = 0; i < mats1.Length; i++) {
			mats1[i].color = new Color(100, 0, 0);
		}
	} 

	/// <summary>
	/// Puts the paint back 0.05 s after a hit set the white texture.
	/// </summary>
	public IEnumerator TextureFlash() {
	  	yield return new WaitForSeconds(0.05f);
		bossMats.mainTexture = origTexture;
	}

	/// <summary>
	/// Swaps red and original textures every 0.15 s without end; it is stopped through the stored
	/// redFlashRoutine instance.
	/// </summary>
	public IEnumerator RedFlash() {
		while(true) {
			bossMats.mainTexture = redTexture;
			yield return new WaitForSeconds(0.15f);
			bossMats.mainTexture = origTexture;
			yield return new WaitForSeconds(0.15f);
		}
	}

	/// <summary>
	/// Swaps white and original textures every 0.2 s and starts a fresh copy of itself at the end
	/// of each cycle.
	/// </summary>
	public IEnumerator KeepFlashing() {
		bossMats.mainTexture = whiteTexture;
		yield return new WaitForSeconds(0.2f);
		bossMats.mainTexture = origTexture;
		yield return new WaitForSeconds(0.2f);
		StartCoroutine(KeepFlashing());
	}
	

	/// <summary>
	/// Skipped while movingAround is set during Speedy. Fat bosses throw from y 2 with a molotov
	/// scaled 4, others from y 1.5 scaled 3; both pass the same NadeParams to Molotov.Throw.
	/// </summary>
	private void throwNade() {
		if(!movingAround){
		NadeParams nadeParams = new NadeParams(0, 1.5f, -3f, gameMan, gameManScript, playerScript);
		GameObject molotov;
		if(fatBoss) {
			molotov = TinyPool.Spawn("MolotovPool", new Vector3(transform.position.x, 2f, transform.position.z), Quaternion.identity, new Vector3(4f, 4f, 4f));
		} else {
			molotov = TinyPool.Spawn("MolotovPool", new Vector3(transform.position.x, 1.5f, transform.position.z), Quaternion.identity, new Vector3(3, 3, 3));
		}
		molotov.GetComponent<Molotov>().Throw(nadeParams);
		}

	}

	/// <summary>
	/// Ends the fight without a kill: stops coroutines and invokes, restores the paint, and glides
	/// the car to z 150 if it is active. StopAllCoroutines runs first so the new smoothMovement is
	/// not stopped by it, and clearing playerAlive keeps shootPlayer from firing.
	/// </summary>
	public void driveAway() {
		StopAllCoroutines();
		CancelInvoke();
	    StopCoroutine(redFlashRoutine);
	    redFlashStarted = false; 
		bossMats.mainTexture = origTexture;
		if(this.gameObject.activeSelf){
		StartCoroutine(smoothMovement(new Vector3(transform.position.x, transform.position.y, 150)));
		}
		playerAlive = false;
	}
}
