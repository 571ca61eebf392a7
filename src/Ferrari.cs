/*
 * Drives the player car: it reads held screen buttons, swipes, taps and keys, moves the car
 * sideways inside clamped x ranges, fires pooled bullets, reacts to trigger contacts with pickups,
 * coins, the floor and traffic, and handles the approach and lock-on behind a boss. Awake caches
 * components and managers by tag. InitPlayer then loads per-run stats from PlayerParams and sets
 * isAlive and gameRunning, and it is the only place that sets bossStopRef. Update runs held fire,
 * the lock-on forward push or pull-back, and button steering. FixedUpdate carries out the
 * lane-change flags set by SwipeInput or KeyboardNoRigid and turns moveLeft/moveRight into
 * rigidbody velocity. Timed effects run as coroutines or Invoke and share fields such as damage,
 * dDamage, speed, timeLeft and pickupBannerText, and every death path clears gameRunning and
 * notifies the GameManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using System;



public class Ferrari : MonoBehaviour {

    /// <summary>
    /// Sideways speed multiplier for the steering methods: 5 normally, 3 during slow time, and set
    /// back to 5 by NormalTime. With the common 6-unit vector, steering runs at 30 units per scaled
    /// second, or 18 in slow time.
    /// </summary>
    private int speed = 5;
    private bool hardcoreMode;
    private float touchSpeed = 3;
    public float forwardSpeed = 1f;
    public GameObject bullet;
    public GameObject bullet8bit;
    private Transform position;
    private bool devMode1 = true;
    private AudioSource source;
    public Text touchText;
    public Text touchText2;
    public GameObject leftTyre;
    public GameObject rightTyre;
    public GameObject mainMesh;
    public Material greenMat;
    public GameObject splosion;
    public AudioClip pickupSound;
    public AudioClip shootSound;
    public AudioClip playerDied;
    public AudioClip coinSound;
    public AudioClip chargeShootSound;
    public AudioClip chargePickupSound;
    public AudioClip shieldPickupSound;
    public AudioClip chargeupSound;
    public AudioClip shieldOffSound;
    public GameObject testCamera;
    public GameObject roadMan;
    public GameObject cityMan;
    public GameObject cityGenLeft;
    public GameObject cityGenRight;
    public GameObject carGenerator;
    public GameObject gameManager;


    //UI
    public GameObject pickupBanner;
    public Text pickupBannerText;
    public GameObject cuboid;
    public Mesh[] meshList;

    //pickup times
    private float pickupTime = 4f;
    private float pickupTimeInvincible = 2f;
    private float slowTimeDuration = 2f;
    /// <summary>
    /// Static, so one value is shared by every instance and survives a scene reload. InitPlayer and
    /// the death paths clear it.
    /// </summary>
    public static bool behindBoss;
    private bool rapidFire;
    private bool invincible;
    private bool slowTime;
    private bool chargeShot;
    /// <summary>
    /// Seconds left before KeepShooting may fire again. Each shot resets it to 0.04, the rapid-fire
    /// pickup sets 0.1, and BossDestroyed and NotBehindBoss set 0 so the next held-fire call shoots
    /// at once.
    /// </summary>
    private float timeLeft;
    private bool moveLeft;
    private bool moveRight;
    private bool timeFried;
    public Text textco;
    /// <summary>
    /// Current shield charges, refilled from shieldSize by InitPlayer. A traffic hit or NadeHit
    /// spends one instead of killing the player, and the shield pickup adds one only while the
    /// count is below 3.
    /// </summary>
    private int shield;
    private int shieldSize;
    private float fireRate;
    /// <summary>
    /// Damage handed to each held-fire bullet and to the car generator. DDamage doubles it for a
    /// while.
    /// </summary>
    private int damage;
    public GameObject ferrariCube;
    public GameObject movingCamera;
    private bool isPaused;
    public Text timeText;
    public Text debugText;
    public GameObject coinSplash;            
    private bool dualShot;
    public GameObject ferrariMuzzle;
    private bool up;
    ParticleSystem leftEmitter;
    ParticleSystem rightEmitter;
    private GameManager gameManScript;
    private CarGenerator carGenScript;
    private Rigidbody thisRigidbody;
    private ScreenOverlay camScreenOverlay;
    public GameObject crosshair;
    private Sprite whiteCrosshair;
    private Sprite redCrosshair;
    public GameObject chargeParticles;
    public GameObject pickupParticles;
    private Vector3 touchWorldPosition;
    private bool doubleDamage;
    private Vector3 startEuler;
    public GameObject weapon;
    private Vector3 weaponPosition;
    public GameObject carObject;
    private CarShake carObjectScript;
    private GameObject bossReference;
    private BossCar2 bossScriptRef;
    private GameObject bossStopRef;
    /// <summary>
    /// True while the car runs at full speed. CarCollided clears it during recovery, so a second
    /// collision in that window skips the crash shake.
    /// </summary>
    private bool topSpeed = false;
    private bool gotBossRef = false;
    private bool gameRunning;
    private bool isAlive;
    private Vector3 cameuler;
    /// <summary>
    /// Count of single shots. It gates tap fire in SwipeInput and ButtonShoot and is decremented by
    /// the lock-on shots in KeyboardNoRigid and the Move* handlers. KeepShooting neither checks nor
    /// decrements it.
    /// </summary>
    private int ammoCount = 0;
    private bool forceAdded = false;
    private bool right;
    private bool doubleShot;
    private int ammoCapacity;
    public GameObject cross;
    private Animator crossAnim;
    private Vector3 screenPosition;
    /// <summary>
    /// Set by FerrariFlip3. While it is set, the next Floor trigger spawns a crater and reports
    /// death.
    /// </summary>
    private bool playerFalling;
    /// <summary>
    /// While set and the car is alive, Update pushes the car forward each frame and grows
    /// lockonTime.
    /// </summary>
    private bool lockingOn;
    /// <summary>
    /// Lock-on progress in scaled seconds, passed to GameManager.TargetScale. It grows to about 0.8
    /// while locking on and decays to 0 otherwise, except when locked on, where it stays frozen.
    /// </summary>
    private float lockonTime;
    /// <summary>
    /// Once set, Update stops both the lockonTime decay and the pull-back toward z 15, so the car
    /// holds its z position.
    /// </summary>
    private bool lockedOn; 
    /// <summary>
    /// One flag per lane move. SwipeInput or KeyboardNoRigid sets a flag, and FixedUpdate
    /// translates the car each physics step until x crosses that move's threshold, then clears the
    /// flag.
    /// </summary>
    public bool moveLane4ToLane3 = false;
    public bool moveLane3ToLane4 = false;
    public bool moveLane1ToLane2 = false;
    public bool moveLane2ToLane1 = false;
    public bool moveLane2ToLane3 = false;
    public bool moveLane3ToLane2 = false;
    /// <summary>
    /// Multiplied by the 6-unit vector, lane changes run at 95.4 units/s. Inside FixedUpdate
    /// Time.deltaTime is the fixed step, so at 0.02 s the car moves 1.908 units per step.
    /// </summary>
    private float laneChangeSpeed = 15.9f;
    public GameObject gunLocation;
    private float touchVelocity;
    private Text touchVelocityText;
    private float moveSide;
    private float velocityFactor;
    private bool zeroVelocity;
    private float targetScale;
    public GameObject speedStreaks;
    private float booster;    
    /// <summary>
    /// While true, FixedUpdate turns on gravity and applies an explosion force on every physics
    /// step.
    /// </summary>
    private bool iFlip = false;
    /// <summary>
    /// Damage saved when the first of overlapping DDamage runs started, so a second pickup does not
    /// double an already doubled value.
    /// </summary>
    private int originalDamage;
    private bool dDamage;

    private Vector3 fp;   //First touch position
    private Vector3 lp;   //Last touch position
    /// <summary>
    /// Minimum swipe distance in pixels. Screen.height / 100 is integer division, so a height of
    /// 1080 gives 10 and any height under 100 gives 0.
    /// </summary>
    private float dragDistance;  //minimum distance for a swipe to be registered

    /// <summary>
    /// Guards the Traffic branch of OnTriggerEnter so one crash explodes the car only once.
    /// InitPlayer clears it.
    /// </summary>
    bool hitOnce;
    bool leftButtonPressed;
    bool rightButtonPressed;
    public GameObject carCannon;
    private Animator cannonAnim;
    /// <summary>
    /// Set by ShootDown and cleared by ShootUp. While it is true, Update calls KeepShooting every
    /// frame.
    /// </summary>
    private bool shooting;
    public GameObject newCannon;
    public GameObject actualCannon;
    private Animator actualCannonAnim;
    public GameObject explodedFerrari;
    public GameObject normalFerrari;

    private static bool gameOver = false;

    // Use this for initialization
    void Awake () {
        // Starting at one full interval makes the first held shot wait 0.04 s instead of firing on
        // the first frame.
        timeLeft = 0.04f;
        shooting = false;
        cannonAnim = carCannon.GetComponent<Animator> ();
        actualCannonAnim = actualCannon.GetComponent<Animator> ();
        leftButtonPressed = false;
        rightButtonPressed = false;
        hitOnce = false;
        // Integer division happens before the assignment to the float, so the fraction is dropped:
        // a height of 1919 gives 19, not 19.19.
        dragDistance = Screen.height / 100;
        dDamage = false;
        iFlip = false;
        damage = 1;
        speedStreaks.SetActive (false);
        targetScale = 0f;
        lockonTime = 0f;
        zeroVelocity = false;
        velocityFactor = 1f;
        touchVelocity = 0f;
        lockingOn = false;
        lockedOn = false;
        crossAnim = cross.GetComponent<Animator> ();
        moveLane4ToLane3 = false;
        moveLane3ToLane4 = false;
        moveLane1ToLane2 = false;
        moveLane2ToLane1 = false;
        moveLane3ToLane2 = false;
        moveLane2ToLane3 = false;
        right = true;
        forceAdded = false;
        ammoCount = 0;
        up = true;

        gotBossRef = false;

        source = GetComponent<AudioSource>();

        leftEmitter = leftTyre.GetComponent<ParticleSystem>();
        rightEmitter = rightTyre.GetComponent<ParticleSystem>();

        // The lookups depend on scene objects tagged "GameController" and "carGeneratory". If
        // either is missing, FindGameObjectWithTag returns null and GetComponent throws.
        gameManScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
        carGenScript = GameObject.FindGameObjectWithTag("carGeneratory").GetComponent<CarGenerator>();
        thisRigidbody = GetComponent<Rigidbody>();

        // Camera.main is the camera tagged MainCamera. Flash and ChargeFlash toggle this overlay
        // to flash the screen.
        camScreenOverlay = Camera.main.GetComponent<ScreenOverlay>();

        carObjectScript = carObject.GetComponent<CarShake>();

        doubleDamage = false;


    }

    /// <summary>
    /// bossScriptRef is only set by GetBossRef, so this call needs a boss to have been registered
    /// first. Clearing gameRunning stops button steering in Update.
    /// </summary>
    public void FuelOut()
    {
        bossScriptRef.LosingCar();
        gameRunning = false;
    }
        
    /// <summary>
    /// Resets per-run state and loads stats, so it can be called again when a run restarts. It
    /// undoes what the death paths change: meshes, gravity, velocities, flags and time scale.
    /// </summary>
    public void InitPlayer(PlayerParams pParams)
    {

        // Clearing the flag lets the next traffic contact explode the car again.
        if(hitOnce)
        {
            hitOnce = false;
        }

        isAlive = true;

        lockedOn = false;
        lockingOn = false;
        playerFalling = false;

        // Puts back the intact model that Explode and ExplodeByNade swap out.
        explodedFerrari.SetActive(false);
        normalFerrari.SetActive(true);

        dDamage = false;
        doubleShot = pParams.getDoubleShot();
        ammoCapacity = pParams.getAmmoCapacity();
        ammoCount = pParams.getAmmoCount();
        behindBoss = false;
        // Undoes a flip or fall: gravity off and all motion zeroed, so the car does not keep
        // spinning or sliding after a restart.
        thisRigidbody.useGravity = false;
        thisRigidbody.angularVelocity = Vector3.zero;
        thisRigidbody.velocity = Vector3.zero;
        gameRunning = true;
        isPaused = false;
        // Restores Time.timeScale 1 and speed 5 in case the previous run ended during slow time.
        NormalTime();
        pickupBanner = pParams.getPickupBanner();
        pickupBannerText = pParams.returnPickupBannerText();

        shieldSize = pParams.getShield();
        fireRate = pParams.getFireRate();
        damage = pParams.getDamage();
        booster = pParams.getTurboBoost();
        // The car generator gets the same damage value used for this car's bullets.
        carGenScript.DamageSet (damage);

        hardcoreMode = true;
        // Shield charges refill to the full size from PlayerParams.
        shield = shieldSize;
        rapidFire = true;

        bossStopRef = pParams.getBossStop();


        // The rotation captured here is the rest pose that shakeCar snaps back to.
        startEuler = transform.localEulerAngles;
        topSpeed = true;
        touchVelocityText = gameManScript.getVelocityText();
    }

    /// <summary>
    /// Stores the boss object and its BossCar2, which FuelOut, LockedOn, Unlock and CarCollided
    /// call. gotBossRef lets CarCollided skip the boss calls until this has run.
    /// </summary>
    public void GetBossRef(GameObject aBoss)
    {
        gotBossRef = true;
        bossReference = aBoss;
        bossScriptRef = aBoss.GetComponentInChildren<BossCar2>();
    }

    // Update is called once per frame
    void Update () {


        // Update works in this order: held fire first, then the lock-on forward push or pull-back,
        // then button steering if the run is live.
        if (shooting)
        {
            KeepShooting();
        }
            
		// The lock-on approach pushes the car forward by booster every frame, not scaled by time.
		// With the default turboBoost of 0.18 that is 10.8 units/s at 60 fps and 21.6 at 120 fps.
		if (lockingOn && isAlive)
        {
            // Until the lock completes, the GameManager gets catching-up state, speed streaks
            // show, and TargetScale follows the growing lockonTime.
            if (!lockedOn)
            {
                gameManScript.CatchingUp ();
                speedStreaks.SetActive (true);
                gameManScript.TargetScale (lockonTime);
            }
			transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + booster);
            // The check comes before the add, so the value can pass 0.8 by up to one frame: 0.79 +
            // 0.0167 gives 0.8067 at 60 fps.
            if(lockonTime < 0.8f)
            {
                lockonTime += Time.deltaTime;
            }
		} 
		else 
        {
            // Not locking on, or the car is dead: catching-up visuals are switched off every
            // frame.
            gameManScript.NotCatchingUp();
            speedStreaks.SetActive(false);

            // When not locked on, lockonTime shrinks by the frame time and is floored at 0, so
            // TargetScale eases back down.
            if (!lockedOn)
            {

                gameManScript.TargetScale(lockonTime);

                lockonTime -= Time.deltaTime;
                if(lockonTime < 0f)
                {
                    lockonTime = 0f;
                }
            }


            //keep car close to player
			if (transform.position.z >= 15 && !lockedOn) 
            {
                // The pull-back is a fixed 0.28 per frame, not scaled by time. It runs while z is
                // at least 15 and no lock is held: 16.8 units/s at 60 fps and 33.6 at 120 fps.
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - .28f);

            }
        }

        // Button steering runs only while gameRunning, so a dead or finished car ignores held
        // buttons.
        if(gameRunning) //to quit w/o messing up crosshair
        {
            ScreenButtonMove();
        }

    }

    /// <summary>
    /// Holding a touch moves the car at 30 units/s in the current direction, and lifting the finger
    /// reverses the direction for the next hold. The clamp keeps x in [-6, 5] and forces y to .125
    /// and z to 0.
    /// </summary>
    void OneTouchMove()
    {
        if (Input.touchCount > 0 && (Input.GetTouch(0).phase != TouchPhase.Ended))
        {
            if (right) {
                transform.Translate (new Vector3 (6, 0,0) * speed * Time.deltaTime);
                transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -6, 5), .125f, 0);
            } else {

                transform.Translate (new Vector3 (-6, 0,0) * speed * Time.deltaTime);
                transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -6, 5), .125f, 0);
                             }

        }
        else if (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended)) {
            // The direction flips once per touch end, so each tap alternates left and right.
            if (right)
                right = false;
            else
                right = true;
        }
    }

    /// <summary>
    /// Each held button moves the car 6 × speed units per scaled second, which is 0.5 units per
    /// frame at 60 fps with speed 5. With both buttons held the two moves cancel out.
    /// </summary>
    void ScreenButtonMove()
    {


        // The clamp keeps x in [-9, 8] and pins y at .4. Z is kept, so the lock-on push from
        // Update is not undone.
        if (leftButtonPressed) {

            transform.Translate (new Vector3 (-6, 0, 0) * speed * Time.deltaTime);
                transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -9, 8), .4f, transform.position.z);
        }

        // Same clamp as the left branch, so either button leaves x in [-9, 8].
        if (rightButtonPressed) {
            transform.Translate (new Vector3 (6, 0, 0) * speed * Time.deltaTime);
            transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -9, 8), .4f, transform.position.z);
        }
    }


    /// <summary>
    /// Sets only the tilt and the move flags. FixedUpdate turns moveLeft/moveRight into a velocity
    /// of ±24 units/s.
    /// </summary>
    void KeyboardRigid()
    {
        if (Input.GetKey (KeyCode.A)) {
            carObjectScript.turnLeft ();
            moveLeft = true;
            moveRight = false;
        } else if (Input.GetKey (KeyCode.D)) {
            carObjectScript.turnRight ();
            moveLeft = false;
            moveRight = true;
        } 

        // Releasing either key clears both flags and levels the car, even if the other key is
        // still held.
        if(Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D))
        {
            carObjectScript.noTurn ();
            moveLeft = false;
            moveRight = false;
        }
    }

    /// <summary>
    /// Tracks the first and last position of a single touch. On release, a move larger than
    /// dragDistance on either axis counts as a swipe and anything smaller counts as a tap. Only
    /// mostly horizontal swipes act; vertical ones are ignored.
    /// </summary>
    void SwipeInput()
    {
        // user is touching the screen with a single touch
        if (Input.touchCount == 1) 
        {
            // With two or more touches none of this runs, so fp and lp keep their last values.
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began) 
            {
                // Began sets both ends, so a touch released without moving has zero displacement
                // and counts as a tap.
                fp = touch.position;
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Moved) // update the last position based on where they moved
            {
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Ended) // update the last position based on where they moved
            { 
                lp = touch.position;   

                //  Check if drag distance is greater than 1% of the screen height
                if (Mathf.Abs (lp.x - fp.x) > dragDistance || Mathf.Abs (lp.y - fp.y) > dragDistance) {
                    //It's a drag
                    //check if the drag is vertical or horizontal
                    if (Mathf.Abs (lp.x - fp.x) > Mathf.Abs (lp.y - fp.y)) {   //If the horizontal movement is greater than the vertical movement...
                        // The lane comes from the rounded x band. For example, x 2.456 rounds to
                        // 2.46, which lies in 1.60–3.8, so a right swipe sets moveLane3ToLane4. An
                        // x between bands, such as 0, matches nothing and the swipe does nothing.
                        if ((lp.x > fp.x)){  //If the movement was to the right)
                            //Right swipe
                            float temp = transform.position.x;
                            // Rounding to two decimals keeps a value like 1.5999 from falling just
                            // outside the 1.60 band edge.
                            temp = (float)System.Math.Round(temp, 2);
                            // A right swipe from the 5.48–7.60 band does nothing, because there is
                            // no lane further right.
                            if (temp >= 5.48f && temp <= 7.60f) {

                            }
                            else if (temp >= 1.60f && temp <= 3.8f) {

                                moveLane3ToLane4 = true;
                            }
                            else if (temp >= -4.30f && temp <= -1.30f) {

                                moveLane2ToLane3 = true;
                            }
                            else  if (temp >= -8.7f && temp <= -7.3f) {

                                moveLane1ToLane2 = true;
                            }
                        }
                        else
                        {   //Left swipe
                            float temp = transform.position.x;
                            temp = (float)System.Math.Round(temp, 2);
                            // Left swipes use the same bands. From -8.7 to -7.3 nothing happens,
                            // because there is no lane further left.
                            if (temp >= 5.48f && temp <= 7.60f) {

                                moveLane4ToLane3 = true;
                            }
                            else if (temp >= 1.60f && temp <= 3.80f) {

                                moveLane3ToLane2 = true;
                            }
                            else  if (temp >= -4.30f && temp <= -1.30f) {

                                moveLane2ToLane1 = true;
                            }
                            else if (temp >= -8.7f && temp <= -7.30f) {

                            }
                        }
                    }
                } else {
                    //It's a tap as the drag distance is less than 1% of the screen height
                    if (ammoCount > 0){
                        // A tap fires one held-fire shot through KeepShooting, which still obeys
                        // the timeLeft countdown and does not reduce ammoCount.
                        cannonAnim.SetTrigger("Firee");
                        KeepShooting ();
                    }          
                }
            }
        }
    }

    /// <summary>
    /// The UI hold handlers only set flags. ScreenButtonMove reads them every frame while
    /// gameRunning.
    /// </summary>
    public void TurningLeft()
    {
            leftButtonPressed = true;

    }

    /// <summary>
    /// Release clears the flag and levels the car through CarShake.noTurn.
    /// </summary>
    public void NoTurnLeft()
    {
        leftButtonPressed = false;
        carObjectScript.noTurn();

    }

    public void TurningRight()
    {
        rightButtonPressed = true;

    }

    public void NoTurnRight()
    {
        rightButtonPressed = false;
        carObjectScript.noTurn();

    }

    /// <summary>
    /// Only triggers the "Shooter" animation, and only when ammo remains. No bullet is spawned and
    /// no ammo is spent here.
    /// </summary>
    public void ButtonShoot(){
        if (ammoCount > 0){
            cannonAnim.SetTrigger ("Shooter");
        }
    }

    /// <summary>
    /// Starts held fire: Update calls KeepShooting each frame until ShootUp, EndGame or a death
    /// path clears shooting.
    /// </summary>
    public void ShootDown()
    {
        shooting = true;
    }

    public void ShootUp()
    {
        shooting = false;
    }

    /// <summary>
    /// Maps A and D presses and releases onto the GameManager's turn calls and J onto
    /// Shoot/NoShoot. This method does not move the car itself.
    /// </summary>
    public void ScreenButtonKeyboard()
    {
        if (Input.GetKeyDown (KeyCode.A)) 
        {
            gameManScript.TurnLeft();
        } 
        if (Input.GetKeyUp (KeyCode.A)) 
        {
            gameManScript.TurnLeftOff();
        }
        if (Input.GetKeyDown (KeyCode.D)) 
        {
            gameManScript.TurnRight();
        }
        if (Input.GetKeyUp (KeyCode.D)) 
        {
            gameManScript.TurnRightOff();
        }
        if(Input.GetKeyDown(KeyCode.J))
        {
            gameManScript.Shoot();
        }
        if(Input.GetKeyUp(KeyCode.J))
        {
            gameManScript.NoShoot();
        }
    }
        
    /// <summary>
    /// Q and W request lane changes from the same rounded x bands as SwipeInput, except that the
    /// middle band here is -3 to -1.3 instead of -4.30 to -1.30. GetKey is true every frame while
    /// held, so the flag is set again each frame.
    /// </summary>
    void KeyboardNoRigid()
    {
        if (Input.GetKey (KeyCode.Q)) 
        {

            float temp = transform.position.x;
            temp = (float)System.Math.Round(temp, 2);
            if (temp >= 5.48f && temp <= 7.60f) {

                moveLane4ToLane3 = true;
            }
            else if (temp >= 1.60f && temp <= 3.8f) {

                moveLane3ToLane2 = true;
            }
            else  if (temp >= -3f && temp <= -1.3f) {

                moveLane2ToLane1 = true;
            }
            else if (temp >= -8.7f && temp <= -7.3f) {

            }


        } 
        if (Input.GetKey (KeyCode.W)) 
        {

            float temp = transform.position.x;
            temp = (float)System.Math.Round(temp, 2);
            if (temp >= 5.48f && temp <= 7.60f) {

            }
            else if (temp >= 1.60f && temp <= 3.8f) {

                moveLane3ToLane4 = true;
            }
            else  if (temp >= -3f && temp <= -1.3f) {

                moveLane2ToLane3 = true;
            }
            else if (temp >= -8.7f && temp <= -7.3f) {

                moveLane1ToLane2 = true;
            }
        } 
        // A and D move the car directly at 6 × speed, clamp x to [-9, 8] and pin y at -.26. While
        // paused the tilt is skipped but the movement is not.
        if (Input.GetKey (KeyCode.A)) 
        {           
            if (!isPaused) {
                carObjectScript.turnLeft ();
            }

            transform.Translate (new Vector3 (-6, 0,0) * speed * Time.deltaTime);
            transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -9, 8), -.26f, transform.position.z);


        } else if (Input.GetKey (KeyCode.D)) 
        {
            if (!isPaused) {
                carObjectScript.turnRight ();
            }

            transform.Translate (new Vector3 (6, 0,0) * speed * Time.deltaTime);
                transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -9, 8), -.26f, transform.position.z);
        }

        if (Input.GetKeyUp (KeyCode.A) || Input.GetKeyUp (KeyCode.D)) 
        {
            carObjectScript.noTurn ();
        }

        // J fires a single bullet only while lockedOn, 2.7 units ahead of the gun, and spends one
        // ammo.
        if (Input.GetKeyDown (KeyCode.J)) {
                if (lockedOn) {

                    source.PlayOneShot (shootSound);
                    float width = 0.9f;
                    float length = 3.0f;
                   float height = 1.0f;
                    GameObject tempBullet = TinyPool.Spawn("BulletPool",new Vector3(gunLocation.transform.position.x,gunLocation.transform.position.y,gunLocation.transform.position.z + 2.7f),Quaternion.Euler(90f,0,0),new Vector3(width,length,height));
                    ammoCount--;
                    gameManScript.AmmoDown();
                }
        } 
        // K throws the car up at 11 units/s with gravity on. GravityBack makes it kinematic and
        // gravity-free again 2.2 scaled seconds later.
        if (Input.GetKeyDown (KeyCode.K)) 
        {
            thisRigidbody.useGravity = true;
            thisRigidbody.isKinematic = false;
            thisRigidbody.velocity = new Vector3 (0, 1, 0) * 11;
            StartCoroutine(GravityBack());
        }

        if (Input.GetKeyDown (KeyCode.T)) {

            cannonAnim.SetTrigger ("Firee");
        }
    }

    /// <summary>
    /// Each lane flag translates the car at 95.4 units/s until x passes its stop threshold. For
    /// moveLane2ToLane3 from x -2.6 at a 0.02 s step, x goes to -0.692, then 1.216, then 3.124, and
    /// the next step clears the flag, zeroes velocity and levels the car.
    /// </summary>
    void FixedUpdate() {

        // Overlapping flags are not excluded. If two are set, both translations apply in the same
        // step.
        if (moveLane2ToLane1) {
            if (transform.position.x >= -7.9f) {
                transform.Translate (new Vector3 (-6, 0,0) * laneChangeSpeed * Time.deltaTime);
                if (!isPaused) {
                    carObjectScript.turnLeft ();
                }
            } else {
                moveLane2ToLane1 = false;
                // Multiplying by 0 makes this a zero vector, which stops any rigidbody motion left
                // from steering.
                GetComponent<Rigidbody> ().velocity = new Vector3 (1, 0, 0) * 0;
                carObjectScript.noTurn ();
            }
        }
        if (moveLane1ToLane2) {
            if (transform.position.x <= -3f) {
                transform.Translate (new Vector3 (6, 0,0) * laneChangeSpeed * Time.deltaTime);
                if (!isPaused) {
                    carObjectScript.turnRight ();
                }
            } else {
                carObjectScript.noTurn ();
                moveLane1ToLane2 = false;
                GetComponent<Rigidbody> ().velocity = new Vector3 (1, 0, 0) * 0;
            }
        }

        if (moveLane2ToLane3) {
            if (transform.position.x <= 1.8f) {
                transform.Translate (new Vector3 (6, 0,0) * laneChangeSpeed * Time.deltaTime);
                if (!isPaused) {
                    carObjectScript.turnRight ();
                }
            } else {
                moveLane2ToLane3 = false;
                GetComponent<Rigidbody> ().velocity = new Vector3 (1, 0, 0) * 0;
                carObjectScript.noTurn ();
            }
        }
        if (moveLane3ToLane2) {
            if (transform.position.x >= -2.6f) {
                transform.Translate (new Vector3 (-6, 0,0) * laneChangeSpeed * Time.deltaTime);
                if (!isPaused) {
                    carObjectScript.turnLeft ();
                }
            } else {
                moveLane3ToLane2 = false;
                GetComponent<Rigidbody> ().velocity = new Vector3 (1, 0, 0) * 0;
                carObjectScript.noTurn ();
            }
        }

        if (moveLane3ToLane4) {
            if (transform.position.x <= 6.4f) {
                transform.Translate (new Vector3 (6, 0,0) * laneChangeSpeed * Time.deltaTime);
                if (!isPaused) {
                    carObjectScript.turnRight ();
                }
            } else {
                moveLane3ToLane4 = false;
                GetComponent<Rigidbody> ().velocity = new Vector3 (1, 0, 0) * 0;
                carObjectScript.noTurn ();
            }
        }
        if (moveLane4ToLane3) {
            if (transform.position.x >= 2.5f) {
                transform.Translate (new Vector3 (-6, 0,0) * laneChangeSpeed * Time.deltaTime);
                if (!isPaused) {
                    carObjectScript.turnLeft ();
                }
            } else {
                moveLane4ToLane3 = false;
                GetComponent<Rigidbody> ().velocity = new Vector3 (1, 0, 0) * 0;
                carObjectScript.noTurn ();
            }
        }


        // The force of 200 comes from a point 0.1 behind the car, with radius 1 and upward
        // modifier 0.9, and it is added on every physics step that iFlip stays set.
        if (iFlip) {
            thisRigidbody.useGravity = true;
            thisRigidbody.AddExplosionForce (200, new Vector3 (transform.position.x, transform.position.y, transform.position.z - .1f), 1f, .9f);
        }

        // Rigidbody velocity is rewritten on every physics step: 24 units/s left or right while
        // that flag is set and x is inside (-9, 8), otherwise zero on all axes.
        if (moveLeft && transform.position.x > -9)
        {
            GetComponent<Rigidbody> ().velocity = new Vector3 (-3, 0, 0) * 8;
        }
        else if (moveRight && transform.position.x < 8) 
        {
            GetComponent<Rigidbody> ().velocity = new Vector3 (3, 0, 0) * 8;
        }
        else
        {
            GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
        }

    }

    /// <summary>
    /// When moveLeft or moveRight is set, each pass tilts the car 2° about x and ±2° about y toward
    /// the move direction, waits 0.03 s, then restores the rest rotation saved in InitPlayer.
    /// </summary>
    public IEnumerator shakeCar()
    {
        while(true)
        {
            if(moveLeft)
            {
                transform.Rotate(2f,-2f,0f);
                yield return new WaitForSeconds(0.03f);
                transform.eulerAngles = startEuler;
            }
            else if(moveRight)
            {
                transform.Rotate(2f,2f,0f);
                yield return new WaitForSeconds(0.03f);
                transform.eulerAngles = startEuler;
            }
        }
    }

    /// <summary>
    /// Branches are tested in order and only the first match runs. Name checks use substrings, so
    /// an object named for example "AmmoPickup(Clone)" still matches. Tags decide coin, floor and
    /// traffic.
    /// </summary>
    void OnTriggerEnter (Collider col) 
    {
        // Despite the "Double Damage!" banner, this branch does not change damage. It only updates
        // the GameManager and its indicator, which DoubleDamageCount switches off after 4 s.
        if(col.name.Contains("RapidFirePickup"))
        {
            StartCoroutine(PickupEffect());
            gameManScript.RapidShot();
            gameManScript.DoubleDamage();
            source.PlayOneShot (pickupSound);
            StartCoroutine(DoubleDamageCount());
            StartCoroutine(Flash());

            TinyPool.Destroy("RapidFirePool",col.gameObject);
            // The 0.1 s countdown delays the next held-fire shot after this pickup.
            rapidFire = true;
            timeLeft = 0.1f;
            pickupBannerText.enabled = true;
            pickupBannerText.text = "Double Damage!";
            StartCoroutine(BannerShow());
        } 
        else if(col.tag.Equals("Coin"))
        {
            // Adds the coin through the GameManager and spawns a pickup effect at the car. The
            // coin object itself is left to its own code.
            gameManScript.CoinPickup();
            TinyPool.Spawn("CoinPickPool",new Vector3(transform.position.x,transform.position.y,transform.position.z),Quaternion.identity,new Vector3(1,1,1));
        }
        else if(col.tag.Equals("Floor"))
        {
            // The floor counts only after a flip has set playerFalling. The crater is handed to
            // the GameManager, and death is reported with code 1.
            if(playerFalling)
            {
                dDamage = false;
                GameObject playerCrater = TinyPool.Spawn("PlayerCraterPool",new Vector3(transform.position.x,transform.position.y,transform.position.z),Quaternion.Euler (new Vector3 (90, 0, 0)),new Vector3(4,4,4));
                gameManScript.PlayerCraterReference(playerCrater);
                playerFalling = false;
                gameManScript.PlayerDied(1);
            }
        }
        else if (col.name.Contains ("AmmoPickup")) 
        {
            if (gameRunning) 
            {
                // Ammo adds up with no cap: capacity 5 with 2 rounds left gives 7.
                ammoCount += ammoCapacity;
                StartCoroutine(PickupEffect());
                gameManScript.AmmoPickup();
                gameManScript.PickupSound();
                col.gameObject.GetComponent<AmmoPickup>().CarPickedup();
            }
        }
        else if(col.name.Contains("DoubleDamage"))
        {
            if(gameRunning)
            {
                StartCoroutine(PickupEffect());
                gameManScript.DoubleDamage();
                gameManScript.PickupSound();
                col.gameObject.GetComponent<DoubleDamage>().CarPickedup();
                StartCoroutine(DDamage());
            }


        }
        else if(col.name.Contains ("InvincibilityPickup")) 
        {
                // The cap is checked before the add, so shield never goes above 3 from pickups. At
                // 3, the sound, flash and banner still play.
                if(shield < 3)
                {
                    StartCoroutine(PickupEffect());
                    shield += 1;
                    gameManScript.SetShield(shield);
                }           
            source.PlayOneShot (shieldPickupSound);          
            StartCoroutine(Flash());
            // invincible is set here, but nothing in this class reads it.
            invincible = true;
            TinyPool.Destroy("ShieldPool",col.gameObject);
            pickupBannerText.text = "  Shield!";
            pickupBannerText.enabled = true;
            StartCoroutine(BannerShow());
         } 
        else if (col.name.Contains ("SlowTimePickup")) 
        {

                source.PlayOneShot (pickupSound);

                StartCoroutine (Flash ());
                // This pickup is destroyed outright, not returned to a pool like the other
                // pickups.
                Destroy (col.gameObject);
                // Slow time scales the global clock to 0.3 and lowers steering speed to 3, i.e. 6
                // × 3 = 18 units per scaled second. That is 5.4 units per real second. Every
                // WaitForSeconds in this class also stretches by 1 / 0.3 in real time. NormalTime
                // undoes both after slowTimeDuration of scaled time.
                Time.timeScale = 0.3f;
                speed = 3;
                timeFried = true;
                Invoke ("NormalTime", slowTimeDuration);
                pickupBannerText.text = "Slow Time!";
                pickupBannerText.enabled = true;
                StartCoroutine (BannerShow ());
        }
        else if(col.name.Contains ("ChargeupPickup")) 
        {
            // The charge pickup starts the ChargeFire countdown, which fires one large shot about
            // 2.4 scaled seconds later.
            StartCoroutine(PickupEffect());
            source.PlayOneShot(chargePickupSound);
            StartCoroutine(Flash());
            gameManScript.ChargeShot();
            TinyPool.Destroy("ChargePool",col.gameObject);
            pickupBannerText.enabled = true;
            pickupBannerText.text = "Charge Shot!";
            chargeShot = true;
            StartCoroutine(ChargeFire ());
        } else if (col.tag.Equals("Traffic")) {
            // hitOnce makes only the first traffic contact count until InitPlayer clears it.
            if (!hitOnce) {
                Explode (col);
                hitOnce = true;
            }
        }
    }


    /// <summary>
    /// Ends the run on a traffic crash: the model swaps to the wrecked version, held fire stops,
    /// CarShake coroutines stop, and gameRunning goes false. Death is reported a moment later by
    /// GameFinished.
    /// </summary>
    void Explode (Collider col)
    {        
        explodedFerrari.SetActive(true);
        normalFerrari.SetActive(false);
        shooting = false;
        isAlive = false;
        carObjectScript.StopAllCoroutines ();
        gameRunning = false;
        gameManScript.BossAway ();
        // Trucks handle their own crash. Cars are returned to the pool that matches a colour word
        // in their name, and other names are left alone.
        if (col.name.Contains ("Truck")) {
            col.gameObject.GetComponent<Traffic>().Crash();
        } else if (col.name.Contains ("Red")) {
            TinyPool.Destroy ("RedCarFixPool", col.gameObject);
        } else if (col.name.Contains ("Yellow")) {
            TinyPool.Destroy ("YellowCarFixPool", col.gameObject);
        } else if (col.name.Contains ("Blue")) {
            TinyPool.Destroy ("BlueCarFixPool", col.gameObject);
        } else if (col.name.Contains ("Green")) {
            TinyPool.Destroy ("GreenCarFixPool", col.gameObject);
        } else if (col.name.Contains ("Orange")) {
            TinyPool.Destroy ("OrangeCarFixPool", col.gameObject);
        }
        // The explosion spawns one unit above the car from the player explosion pool.
        TinyPool.Spawn ("PlayerSplosionPool", new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity, new Vector3 (1, 1, 1));
        gameManScript.CrashOut();
        // Invoke counts scaled time, so during slow time (0.3) the 1 s delay lasts about 3.33 real
        // seconds.
        Invoke ("GameFinished", 1);
    }

    /// <summary>
    /// Same ending as Explode for a grenade hit, but no traffic object is involved.
    /// </summary>
    public void ExplodeByNade()
    {        
        explodedFerrari.SetActive(true);
        normalFerrari.SetActive(false);
        shooting = false;
        isAlive = false;
        carObjectScript.StopAllCoroutines ();
        gameRunning = false;
        gameManScript.BossAway ();
        TinyPool.Spawn ("PlayerSplosionPool", new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity, new Vector3 (1, 1, 1));
        gameManScript.CrashOut();
        Invoke ("GameFinished", 1);
    }

    /// <summary>
    /// Reports death code 1 to the GameManager. Explode and ExplodeByNade reach it through a 1 s
    /// Invoke.
    /// </summary>
    public void GameFinished()
    {
        gameManScript.PlayerDied(1);
    }

    /// <summary>
    /// Sets ammo to an absolute 500, replacing any current count.
    /// </summary>
    public void FatBoss()
    {
        ammoCount = 500;
    }

    /// <summary>
    /// damage doubles for 5 s and then returns to the value saved when the first of overlapping
    /// pickups started. While dDamage is set, KeepShooting uses the larger bullet.
    /// </summary>
    public IEnumerator DDamage()
    {
        
        // Example: with damage 2, the first pickup saves 2 and sets 4. A second pickup 3 s later
        // keeps the saved 2 and sets 4 again. The first run ends at 5 s, restores 2 and clears
        // dDamage while the second run is still waiting.
        if (!dDamage) {
            originalDamage = damage;
        }
        damage = originalDamage * 2;
        dDamage = true;

        // WaitForSeconds uses scaled time, so slow time stretches this window.
        yield return new WaitForSeconds(5f);
        damage = originalDamage;
        dDamage = false;
        gameManScript.DoubleDamageOff();
    }


    /// <summary>
    /// Sets ammo to an absolute 10 after the large boss dies.
    /// </summary>
    public void FatBossDied()
    {
        ammoCount = 10;
    }

    /// <summary>
    /// Drops both lock states locally, so Update starts the pull-back and the lockonTime decay
    /// again. The boss and GameManager are not told.
    /// </summary>
    public void BossSpeeding()
    {
        lockedOn = false;
        lockingOn = false;
    }

    /// <summary>
    /// Ends the run with a flip instead of an explosion. isAlive and gameRunning are cleared before
    /// the shield check, and the hit traffic is crashed or pooled the same way as in Explode.
    /// </summary>
    void HitTraffic (Collider col)
    {     
        isAlive = false;
        carObjectScript.StopAllCoroutines ();
        gameRunning = false; 
        StartCoroutine (FerrariFlip3 ());
        gameManScript.BossAway ();
        if (col.name.Contains ("Truck")) {
            col.gameObject.GetComponent<Traffic>().Crash();
        } else if (col.name.Contains ("Red")) {
            TinyPool.Destroy ("RedCarFixPool", col.gameObject);
        } else if (col.name.Contains ("Yellow")) {
            TinyPool.Destroy ("YellowCarFixPool", col.gameObject);
        } else if (col.name.Contains ("Blue")) {
            TinyPool.Destroy ("BlueCarFixPool", col.gameObject);
        } else if (col.name.Contains ("Green")) {
            TinyPool.Destroy ("GreenCarFixPool", col.gameObject);
        } else if (col.name.Contains ("Orange")) {
            TinyPool.Destroy ("OrangeCarFixPool", col.gameObject);
        }

        TinyPool.Spawn ("PlayerSplosionPool", new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity, new Vector3 (1, 1, 1));

        // A shield charge absorbs the hit and plays the shield-off sound. Without one, death code
        // 1 is reported here at once, and the charge effect and muzzle are hidden.
        if (shield > 0) {
            gameManScript.ShieldOffSound();
            shield = shield - 1;
            gameManScript.SetShield (shield);              
        }
        else {

            behindBoss = false;            
            gameManScript.PlayerDied(1);
            chargeParticles.SetActive (false);            
            chargeShot = false;
            if (ferrariMuzzle.activeSelf) {
                ferrariMuzzle.SetActive (false);
            }
        }
    }
 

    /// <summary>
    /// Static, so it can be called without an instance. It reloads the scene named "Main", which
    /// resets every scene object but keeps static fields such as behindBoss.
    /// </summary>
    public static void GameOver()
    {
        Application.LoadLevel ("Main");
    }

    public void NearMiss()
    {
    }
  
   /// <summary>
   /// Starts the forward push and the growth of lockonTime in Update.
   /// </summary>
   public void LockingOn()
    {
        lockingOn = true;
        
    }

    /// <summary>
    /// Ends the approach: the push stops, lockonTime freezes, and both the GameManager and the boss
    /// are told. A boss must have been registered through GetBossRef first.
    /// </summary>
    public void LockedOn()
    {
        lockedOn = true;
        lockingOn = false;
        gameManScript.LockedOn();
        bossScriptRef.playerLocked();
    }

    /// <summary>
    /// Only tells the boss. lockedOn stays set here; LoseLock is the method that clears it.
    /// </summary>
    public void Unlock()
    {
        bossScriptRef.playerUnlocked();
    }

    /// <summary>
    /// Tells the GameManager and clears both lock flags, so Update pulls the car back.
    /// </summary>
    public void LoseLock()
    {
        gameManScript.NotLockedOn();
        lockedOn = false;
        lockingOn = false;
    }

      
    /// <summary>
    /// Moves right at speed units per scaled second while x is below 5.
    /// </summary>
    public void GetInputRight()
    {
        // The bound is checked before the move, so x can end slightly past it: 4.95 + 5 × 0.0167
        // gives 5.03.
        if (transform.position.x < 5) 
        {
            transform.Translate (Vector3.right * speed * Time.deltaTime);
        }              
    }

    public void GetInputLeft()
    {
        if (transform.position.x > -5) 
        {
            transform.Translate (Vector3.left * speed * Time.deltaTime);
        }
    }


    /// <summary>
    /// Ends slow time: the global clock and the steering speed go back to normal.
    /// </summary>
    public void NormalTime()
    {
        Time.timeScale = 1;
        speed = 5;
        timeFried = false;
    }

    /// <summary>
    /// This only flips the flag; Time.timeScale is left as it is.
    /// </summary>
    public void PausePlayer()
    {
        if(isPaused)
        {
            isPaused = false;
        }
        else
        {
            isPaused = true;
        }
    }


    /// <summary>
    /// Toggles pause at the end of any touch. A timeScale of 0 also freezes every WaitForSeconds
    /// and Invoke in this class until it is resumed.
    /// </summary>
    void PauseTest()
    {
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {            
            if(isPaused)
            {
                Time.timeScale = 1;
                isPaused = false;
            }
            else
            {
                // isPaused alone does not pause anything. The steering methods check it, and this
                // line also stops the clock.
                Time.timeScale = 0;
                isPaused = true;
            }

        }
    }

    /// <summary>
    /// Sets the tilt and the move flags from which half of the screen the first touch is on.
    /// FixedUpdate turns the flags into velocity.
    /// </summary>
    void TouchMove2()
    {
        if (Input.touchCount > 0) 
        {
            Touch touch = Input.GetTouch(0);
            // Screen.width / 2 is integer division, so a width of 1081 gives 540. A touch exactly
            // on the center matches neither branch.
            float center = Screen.width / 2;
            if (touch.position.x < center && (touch.phase != TouchPhase.Ended)) {
                carObjectScript.turnLeft ();
                moveLeft = true;
                moveRight = false;            
            }
            if (touch.position.x > center && (touch.phase != TouchPhase.Ended)) {
                carObjectScript.turnRight ();
                moveLeft = false;
                moveRight = true;
            }                 
        } 
        else
        {
            carObjectScript.noTurn ();
            moveLeft = false;
            moveRight = false;
        }


    }

    /// <summary>
    /// The screen half decides the direction, but the translation is along local z (±30 units/s)
    /// while the guard checks x against ±5.
    /// </summary>
    void TouchMove()
    {
        if (Input.touchCount > 0) 
        {
            Touch touch = Input.GetTouch(0);
            float center = Screen.width / 2;
            if (touch.position.x < center && (touch.phase != TouchPhase.Ended)) 
            {              
                if (transform.position.x > -5) {
                    transform.Translate (new Vector3 (0, 0, 6) * speed * Time.deltaTime);
                }
            }
            if (touch.position.x > center && (touch.phase != TouchPhase.Ended)) {
                if (transform.position.x < 5) {
                    transform.Translate (new Vector3 (0, 0, -6) * speed * Time.deltaTime);
                }
            }                 
        }
    }


    /// <summary>
    /// Sets velocity straight from the drag: 0.25 × delta x × speed. A drag of -20 px gives -25
    /// units/s. Any other touch state, or no touch, zeroes velocity. The debug texts show the raw
    /// delta and position.
    /// </summary>
    void TouchDrag()
    {
        if (Input.touchCount > 0 &&  Input.GetTouch(0).phase == TouchPhase.Moved) 
        {
            ParticleSystem leftTyreParticles = leftTyre.GetComponent<ParticleSystem>();
            leftTyreParticles.Emit(10);
            ParticleSystem rightTyreParticles = rightTyre.GetComponent<ParticleSystem>();
            rightTyreParticles.Emit(10);
            Touch touch = Input.GetTouch (0);
            touchText.text = "drag delta: " + touch.deltaPosition;
            touchText2.text = "drag pos: " + touch.position;
            // The sign of temp follows the drag, so both branches below set the same expression. A
            // delta of exactly 0 leaves velocity as it was.
            float temp = touch.deltaPosition.x * 0.25f;

            if (touch.deltaPosition.x < 0) {
                GetComponent<Rigidbody> ().velocity = new Vector3 (temp, 0, 0) * speed;
            } else if (touch.deltaPosition.x > 0) {
                GetComponent<Rigidbody> ().velocity = new Vector3 (temp, 0, 0) * speed;
            }


        } else if ((Input.touchCount > 0 && Input.GetTouch (0).phase != TouchPhase.Moved) && Input.GetTouch (0).phase != TouchPhase.Ended) {
            GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
        } else {			
            GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
        }
    }

    /// <summary>
    /// Keyboard steering through velocity: ±2 × speed, which is 10 units/s normally and 6 in slow
    /// time.
    /// </summary>
    void KeyboardInput()
    {
        if (Input.GetKey (KeyCode.A)) {
            GetComponent<Rigidbody> ().velocity = new Vector3 (-2f,0,0) * speed;
        } else if (Input.GetKey (KeyCode.D)) {
            GetComponent<Rigidbody> ().velocity = new Vector3 (2f, 0, 0) * speed;
        } else {            
            GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
        }
    }

    /// <summary>
    /// ShootInsta and ShootWait start each other in turn, so after one call a bullet8bit spawns
    /// every 0.7 s until StopAllCoroutines or disabling this object breaks the chain.
    /// </summary>
    void ShootInsta()
    {

        StartCoroutine(ShootWait());

    }

    /// <summary>
    /// Each wait spawns one bullet and then schedules the next wait through ShootInsta.
    /// </summary>
    public IEnumerator ShootWait()
    {
        yield return new WaitForSeconds(0.7f);
        Instantiate(bullet8bit, transform.position, Quaternion.identity);
        ShootInsta();
    }

    /// <summary>
    /// Turns the GameManager's double-damage display on for 0.1 s as a hit flash. damage is
    /// unchanged.
    /// </summary>
    public IEnumerator CrashFlash()
    {
        gameManScript.DoubleDamage();
        yield return new WaitForSeconds (0.1f);
        gameManScript.DoubleDamageOff();
    }

    /// <summary>
    /// Throws the car with force 600 from a point 3.9 behind it and clears ammo. forceAdded stays
    /// true for 0.15 s.
    /// </summary>
    public IEnumerator FerrariFlip()
    {
        thisRigidbody.useGravity = true;
        forceAdded = true;
        ammoCount = 0;
        thisRigidbody.AddExplosionForce (600, new Vector3 (transform.position.x, transform.position.y, transform.position.z - 3.9f), 1f, 1f);
               
        yield return new WaitForSeconds (0.15f);
        forceAdded = false;
    }

    /// <summary>
    /// Unlike FerrariFlip3, nothing here clears iFlip, so FixedUpdate keeps applying the flip force
    /// until something else resets it.
    /// </summary>
    void FerrariFlip2()
    {
        
        ammoCount = 0;
        iFlip = true;
    }

    /// <summary>
    /// Keeps iFlip on for 0.08 s, which is about four physics steps at 0.02 s. It also sets
    /// playerFalling so the next Floor contact reports death.
    /// </summary>
    public IEnumerator FerrariFlip3()
    {
        ammoCount = 0;
        iFlip = true;
        playerFalling = true;
        yield return new WaitForSeconds (0.08f);
        iFlip = false;
    }

    /// <summary>
    /// Collision recovery over about 1 s of scaled time: the car slows, the shake rises to 2, and
    /// the boss is told it is pulling away. After 0.5 s the shake drops to 0.3 and speed-up begins.
    /// After another 0.5 s the car is at full speed, bossStopRef is enabled and the boss catches
    /// up.
    /// </summary>
    public IEnumerator CarCollided()
    {
        gameManScript.PlayerSlow();
        // The crash shake plays only if the car was at full speed, which adds 0.05 s to the
        // sequence.
        if (topSpeed) 
        {
            gameManScript.ShakeCam();
            carObjectScript.carCrash ();
            yield return new WaitForSeconds (0.05f);
            carObjectScript.carRecover ();

        }
        // Cleared for the whole recovery, so a repeat collision before it ends skips the crash
        // shake.
        topSpeed = false;
        carObjectScript.setShake (2);
        carObjectScript.setTextureRate (2);
        if (gotBossRef) 
        {
            bossScriptRef.LosingCar ();
        }

        // bossStopRef used below is only set by InitPlayer.
        yield return new WaitForSeconds(0.5f);

        carObjectScript.setShake (0.3f);
        carObjectScript.setTextureRate (0.3f);
        gameManScript.PlayerSpeedUp();
        yield return new WaitForSeconds(0.5f);
        topSpeed = true;
        carObjectScript.setShake (0.05f);
        carObjectScript.setTextureRate (0.06f);
        gameManScript.FullSpeed();
        bossStopRef.SetActive (true);
        if (gotBossRef) 
        {
            bossScriptRef.CatchUp ();
        }

    }

    /// <summary>
    /// Switches the GameManager's double-damage display off 4 scaled seconds after a rapid-fire
    /// pickup.
    /// </summary>
    public IEnumerator DoubleDamageCount()
    {
        yield return new WaitForSeconds (4);
        gameManScript.DoubleDamageOff ();
    }


    /// <summary>
    /// Stops every coroutine on this component, including the fire chains and timers. A DDamage in
    /// progress then never restores damage (InitPlayer reloads it), and Invoke calls such as
    /// NormalTime are not cancelled.
    /// </summary>
    public void EndGame()
    {
        gameRunning = false;
        StopAllCoroutines ();

    }

    public void StartGame()
    {
        gameRunning = true;
    }

    /// <summary>
    /// Same self-repeating pattern as ShootInsta: one bullet8bit now, then another every 0.7 s
    /// through Shoot2.
    /// </summary>
    void KeepShooting2()
    {
            
        Instantiate(bullet8bit, transform.position, Quaternion.identity);
        StartCoroutine(Shoot2());
    }

    public IEnumerator Shoot2()
    {
        yield return new WaitForSeconds(0.7f);
        KeepShooting2();
    }

    /// <summary>
    /// Spawns a floating HP text one unit above the car that always shows "1" as a non-critical
    /// hit.
    /// </summary>
    public void BossHit()
    {
        GameObject hpText = TinyPool.Spawn ("HPPool", new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity, new Vector3 (1, 1, 1));
        hpText.GetComponent<HPText> ().crit (false, "1");
    }


    /// <summary>
    /// Held fire gated by timeLeft, called at most once per frame from Update. At 60 fps the 0.04
    /// countdown takes three frames (0.0233, 0.0067, -0.01), so a shot fires every fourth frame,
    /// about 15 per second. At 30 fps it fires every third frame, 10 per second.
    /// </summary>
    void KeepShooting()
    {
        // The countdown only reaches zero on a later call, so a shot never fires on the same call
        // that decrements.
        if (timeLeft > 0) {
            timeLeft -= Time.deltaTime;
        } else {		
            
            // The muzzle shows for 0.03 s per shot and is hidden by MuzzleHide.
            ferrariMuzzle.SetActive(true);
            float width = 0.9f;
            float length = 3.0f;
            float height = 1.0f;
            // During double damage the bullet is larger (1.5 × 5) and spawns at the car offset
            // instead of at newCannon, and the shell is twice the normal size.
            if(dDamage){
                GameObject bulletTemp = TinyPool.Spawn("BulletPool",new Vector3(transform.position.x + 0.5f,transform.position.y+1,transform.position.z),Quaternion.Euler(90f,0,0),new Vector3(1.5f,5f,height));
                bulletTemp.GetComponent<PlayerBullet>().setDamage(damage);
                GameObject shellTemp = TinyPool.Spawn("BulletShellPool",new Vector3(transform.position.x + 0.5f,transform.position.y+1,transform.position.z),Quaternion.Euler(90f,0,0),new Vector3(0.4f,0.8f,0.4f));
                shellTemp.GetComponent<BulletShell>().Init();
            }
            else{
            GameObject bulletTemp = TinyPool.Spawn("BulletPool",new Vector3(newCannon.transform.position.x,newCannon.transform.position.y,newCannon.transform.position.z),Quaternion.Euler(90f,0,0),new Vector3(width,length,height));
            bulletTemp.GetComponent<PlayerBullet>().setDamage(damage);
            GameObject shellTemp = TinyPool.Spawn("BulletShellPool",new Vector3(transform.position.x + 0.5f,transform.position.y+1,transform.position.z),Quaternion.Euler(90f,0,0),new Vector3(0.2f,0.4f,0.2f));	
                if(shellTemp != null)
                {
                    shellTemp.GetComponent<BulletShell>().Init();
                }
            }
            // The 0.04 s reset comes after the spawn, so each shot restarts the full interval.
            StartCoroutine (MuzzleHide ());
            timeLeft = 0.04f;

            actualCannonAnim.SetTrigger("Attack");

            gameManScript.ShootShake();
        }
    }

    /// <summary>
    /// Hides the muzzle flash 0.03 scaled seconds after a shot.
    /// </summary>
    public IEnumerator MuzzleHide()
    {
        yield return new WaitForSeconds (0.03f);
        ferrariMuzzle.SetActive(false);
    }

    /// <summary>
    /// Clears both lock flags and the boss state, and zeroes timeLeft so held fire resumes on the
    /// next frame.
    /// </summary>
    public void BossDestroyed()
    {
        lockedOn = false;
        lockingOn = false;
        behindBoss = false;
        timeLeft = 0;
    }

    /// <summary>
    /// Ends the K jump: after 2.2 scaled seconds the rigidbody is kinematic and gravity-free again.
    /// </summary>
    public IEnumerator GravityBack()
    {
    
        yield return new WaitForSeconds(2.2f);
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().isKinematic = true;
    }

    /// <summary>
    /// Shows the pickup particles for 0.3 s. Overlapping calls share one object, so the earliest
    /// one to finish hides it.
    /// </summary>
    public IEnumerator PickupEffect()
    {

        pickupParticles.SetActive (true);
        yield return new WaitForSeconds (0.3f);
        pickupParticles.SetActive (false);

    }

    /// <summary>
    /// Flashes the camera overlay for 0.1 s. If ChargeFlash overlaps, whichever ends first turns
    /// the overlay off.
    /// </summary>
    public IEnumerator Flash()
    {
        camScreenOverlay.enabled = true;
        yield return new WaitForSeconds (0.1f);
        camScreenOverlay.enabled = false;
    }

    public IEnumerator ChargeFlash()
    {
        camScreenOverlay.enabled = true;
        yield return new WaitForSeconds (0.3f);
        camScreenOverlay.enabled = false;
    }

    /// <summary>
    /// Charge shot sequence: the charge-up sound and particles start, the banner counts 3, 2, 1
    /// with 0.8 s per step (2.4 scaled seconds in all), then one large shot spawns one unit above
    /// the car and the shot mode returns to normal.
    /// </summary>
    public IEnumerator ChargeFire()
    {
        source.PlayOneShot(chargeupSound);
        chargeParticles.SetActive(true);

        pickupBannerText.enabled = true;
        pickupBannerText.text = "3...";
        yield return new WaitForSeconds (0.8f);
        pickupBannerText.text = "2...";
        yield return new WaitForSeconds (0.8f);
        pickupBannerText.text = "1...";
        yield return new WaitForSeconds (0.8f);
        source.Stop();

        pickupBannerText.enabled = false;
        // The charge shot is 2.5 × 7 × 1, much larger than the 0.9 × 3 × 1 normal bullet.
        TinyPool.Spawn("ChargeShotPool",new Vector3(this.transform.position.x,this.transform.position.y+1,this.transform.position.z),Quaternion.Euler(90f,0,0),new Vector3(2.5f,7f,1f));
        source.PlayOneShot(chargeShootSound);  
        
        StartCoroutine(ChargeFlash());
        chargeParticles.SetActive (false);
        chargeShot = false;
        gameManScript.NormalShot();
    }

    /// <summary>
    /// Sets dualShot. DualShotDeactivate clears it after 10 scaled seconds, and DualShotStop clears
    /// it at once.
    /// </summary>
    public void DualShot()
    {
        dualShot = true;
    }

    public IEnumerator DualShotDeactivate()
    {
        yield return new WaitForSeconds (10);
        dualShot = false;
    }

    public void DualShotStop()
    {
        dualShot = false;
    }
   

    /// <summary>
    /// Flag-based version of TouchDrag: a drag sets moveLeft or moveRight from the sign of the
    /// delta, and anything else clears both, so FixedUpdate applies ±24 units/s or zero.
    /// </summary>
    void TouchDragUpdate()
    {
        if (Input.touchCount > 0 &&  Input.GetTouch(0).phase == TouchPhase.Moved) 
        {
            ParticleSystem leftTyreParticles = leftTyre.GetComponent<ParticleSystem>();
            leftTyreParticles.Emit(10);
            ParticleSystem rightTyreParticles = rightTyre.GetComponent<ParticleSystem>();
            rightTyreParticles.Emit(10);
            Touch touch = Input.GetTouch (0);
            touchText.text = "drag delta: " + touch.deltaPosition;
            touchText2.text = "drag pos: " + touch.position;
            float temp = touch.deltaPosition.x * 0.25f;
            if (touch.deltaPosition.x < 0) 
           {
                moveLeft = true;
                moveRight = false;
           } else if (touch.deltaPosition.x > 0) 
           {
                moveRight = true;
                moveLeft = false;
           }
        }
        else if ((Input.touchCount > 0 && Input.GetTouch (0).phase != TouchPhase.Moved) && Input.GetTouch (0).phase != TouchPhase.Ended) {

            moveRight = false;
            moveLeft = false;
        } else {
            moveRight = false;
            moveLeft = false;
        }
    }



    /// <summary>
    /// Keyboard version of the flag steering. A takes precedence over D when both are held.
    /// </summary>
    void KeyboardInputFixed()
    {
        if (Input.GetKey (KeyCode.A)) 
        {
            moveLeft = true;
            moveRight = false;
        } else if (Input.GetKey (KeyCode.D)) 
        {
            moveLeft = false;
            moveRight = true;
        } else {   
            moveLeft = false;
            moveRight = false;
        }
    }

    /// <summary>
    /// Like OneTouchMove without the direction toggle, and with a wider clamp of x in [-10, 9]
    /// while paused input is ignored.
    /// </summary>
    void MoveLandscape()
    {
        if (isPaused == false) {
            if (Input.touchCount > 0 && (Input.GetTouch (0).phase != TouchPhase.Ended)) {
                if (right) {
                    transform.Translate (new Vector3 (6, 0, 0) * speed * Time.deltaTime);
                    transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -10, 9), .125f, 0);
                } else {

                    transform.Translate (new Vector3 (-6, 0, 0) * speed * Time.deltaTime);
                    transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -10, 9), .125f, 0);
                }
            }
        }
    }

    /// <summary>
    /// A drag moves the car in proportion to its delta, limited in magnitude to 0.8–10. Deltas
    /// within ±0.2 px are ignored. For example, -25 px clamps to -10 and moves 50 units/s left.
    /// Releasing the touch fires one bullet if ammo remains.
    /// </summary>
    void MoveIsometric()
    {
        if (!isPaused) 
        {
            if (Input.touchCount > 0 && (Input.GetTouch (0).phase != TouchPhase.Ended)) 
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Touch touch = Input.GetTouch (0);
                    float temp = touch.deltaPosition.x;
                    // The clamp sets a minimum speed too: a delta of -0.3 is raised to -0.8, so
                    // the car still moves 4 units/s.
                    if (temp < -.2) 
                    {
                        transform.Translate (new Vector3 (Mathf.Clamp (temp, -10, -.8f), 0, 0) * speed * Time.deltaTime);
                        transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -6, 5), -.5f, 0);
                    } 
                    else if (temp > .2) 
                    {
                        transform.Translate (new Vector3 (Mathf.Clamp (temp, .8f, 10), 0, 0) * speed * Time.deltaTime);
                        transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -6, 5), -.5f, 0);
                    }
                }

            } 
            else if (Input.touchCount > 0 && (Input.GetTouch (0).phase == TouchPhase.Ended)) 
            {
                
                // Unlike MoveIsometric2 and MoveStampede, release fire here does not require a
                // lock.
                if (ammoCount > 0) 
                {
                    float width = 0.9f;
                    float length = 3.0f;
                    float height = 1.0f;
                    GameObject tempBullet = TinyPool.Spawn ("BulletPool", new Vector3 (gunLocation.transform.position.x, gunLocation.transform.position.y, gunLocation.transform.position.z + 2.7f), Quaternion.Euler (90f,0,0), new Vector3 (width, length, height));
                    ammoCount--;
                    gameManScript.AmmoDown ();
                }
            }
        }
    }

    /// <summary>
    /// Moves by the raw drag delta × speed with no magnitude clamp, so 12 px gives 60 units/s. X is
    /// clamped to [-10, 9] and y pinned at 0.025.
    /// </summary>
    void MoveIsometric3()
    {
        if (Input.touchCount > 0) {
            if (Input.GetTouch (0).phase == TouchPhase.Moved) {
                touchWorldPosition = Camera.main.ScreenToWorldPoint (new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 5));
                Touch touch = Input.GetTouch (0);
                float temp = touch.deltaPosition.x;
                if (temp < 0) 
                {
                    transform.Translate(new Vector3(temp,0,0)*speed*Time.deltaTime);
                    transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -10, 9), 0.025f, transform.position.z);
                }
                else if(temp > 0)
                {
                    transform.Translate(new Vector3(temp,0,0)*speed*Time.deltaTime);
                    transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -10, 9), 0.025f, transform.position.z);
                }
            }
        }
    }

    /// <summary>
    /// Only records touchWorldPosition: the world point under the touch's x at screen y 32 and 32
    /// units from the camera. The car is not moved here.
    /// </summary>
    void MoveIsometricSmooth()
    {
        if (isPaused == false) {
            if (Input.touchCount > 0) {
                if (Input.GetTouch (0).phase == TouchPhase.Moved) {
                    Touch touch = Input.GetTouch (0);
                    float temp = touch.deltaPosition.x;                  
                    // The z given to ScreenToWorldPoint is the distance from the camera, not a
                    // world coordinate.
                    touchWorldPosition = Camera.main.ScreenToWorldPoint (new Vector3 (Input.GetTouch (0).position.x, 32, 32));


                }
            }
        }
    }

    /// <summary>
    /// The clamps on the constants -1 and 1 return them unchanged, so speed scales with the drag
    /// size: a delta of -4 gives 1 × 5 × 4 = 20 units/s left. The tilt turns only past ±1 px. On
    /// release the car levels and fires only if locked on.
    /// </summary>
    void MoveIsometric2()
    {
        if (!isPaused) {
            if (Input.touchCount > 0 && (Input.GetTouch (0).phase != TouchPhase.Ended)) {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Touch touch = Input.GetTouch (0);
                    float temp = touch.deltaPosition.x;
                    if (temp < -1) {
                        carObjectScript.turnLeft ();
                    } else if (temp > 1) {
                        carObjectScript.turnRight ();
                    } else {
                        carObjectScript.noTurn ();
                    }

                    // A small positive delta under 0.2 also lands here, and the two negatives
                    // cancel: 0.1 moves the car 0.5 units/s right.
                    if (temp < 0.2f) {
                        transform.Translate (new Vector3 (Mathf.Clamp (-1, -10, -.8f), 0, 0) * (speed * -temp) * Time.deltaTime);
                        transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -10, 9), -.2f, transform.position.z);
                    } else if (temp > 0.2f) {
                        transform.Translate (new Vector3 (Mathf.Clamp (1, .8f, 10), 0, 0) * (speed * temp) * Time.deltaTime);
                        transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -10, 9), -.2f, transform.position.z);
                    }
                }
            } 
            else if (Input.touchCount > 0 && (Input.GetTouch (0).phase == TouchPhase.Ended)) 
            {
                carObjectScript.noTurn ();
                if (lockedOn) 
                {
                    if (ammoCount > 0) 
                    {
                        float width = 0.9f;
                        float length = 3.0f;
                        float height = 1.0f;
                        GameObject tempBullet = TinyPool.Spawn ("BulletPool", new Vector3 (gunLocation.transform.position.x, gunLocation.transform.position.y, gunLocation.transform.position.z + 2.7f), Quaternion.Euler (90f,0,0), new Vector3 (width, length, height));
                        ammoCount--;
                        gameManScript.AmmoDown ();
                    }
                }
            }
        }      
    }

    /// <summary>
    /// Stores drag speed instead of moving the car: the delta is clamped to ±4, and velocityFactor
    /// becomes 8 × its size, up to 32. A stationary touch levels the car and sets zeroVelocity. On
    /// release the car fires only if locked on.
    /// </summary>
    void MoveStampede ()
    {
        if (!isPaused) {
            if (Input.touchCount > 0 && (Input.GetTouch(0).phase != TouchPhase.Ended)) {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Touch touch = Input.GetTouch (0);
                    // A delta of 0 sets touchVelocity to 0 but leaves velocityFactor at its last
                    // value.
                    touchVelocity = Mathf.Clamp(touch.deltaPosition.x,-4,4);
                    if (touchVelocity < 0)
                    {
                        carObjectScript.turnLeft();
                        velocityFactor = touchVelocity * -8;
                    } else if (touchVelocity > 0)
                    {
                        carObjectScript.turnRight();
                        velocityFactor = touchVelocity * 8;
                    }

                }
                if (Input.GetTouch (0).phase == TouchPhase.Stationary) {
                    carObjectScript.noTurn ();
                    zeroVelocity = true;
                }
            } 
            else if (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended)) {
                carObjectScript.noTurn ();
                if (lockedOn) 
                {
                    if (ammoCount > 0) {

                        float width = 0.9f;
                        float length = 3.0f;
                        float height = 1.0f;
                        GameObject tempBullet = TinyPool.Spawn ("BulletPool",new Vector3(gunLocation.transform.position.x,gunLocation.transform.position.y,gunLocation.transform.position.z + 2.7f),Quaternion.Euler(90f,0,0),new Vector3(width,length,height));
                        ammoCount--;
                        gameManScript.AmmoDown ();
                    }
                }
            }
        }   
    }

    /// <summary>
    /// Clears touchVelocity 0.2 scaled seconds after it is started.
    /// </summary>
    public IEnumerator ZeroMove()
    {
        yield return new WaitForSeconds (0.2f);
        touchVelocity = 0;
    }

    /// <summary>
    /// Places the car directly at the world x under the touch, clamped to [-10, 9]. The tilt turns
    /// past ±5 px of drag, and the car levels once no touch remains.
    /// </summary>
    void MoveSmooth2()
    {
        if (!isPaused) {
            if (Input.touchCount > 0) {
                if (Input.GetTouch (0).phase == TouchPhase.Moved) {
                    Touch touch = Input.GetTouch (0);
                    float temp = touch.deltaPosition.x;
                    if (temp < -5) {
                        carObjectScript.turnLeft ();
                    } else if (temp > 5) {
                        carObjectScript.turnRight ();
                    }
                    // Screen y 32 at a depth of 32 fixes the projection plane, so only the touch's
                    // x changes the result.
                    touchWorldPosition = Camera.main.ScreenToWorldPoint (new Vector3 (Input.GetTouch (0).position.x, 32, 32));
                    transform.position = new Vector3 (Mathf.Clamp (touchWorldPosition.x, -10, 9), transform.position.y, transform.position.z);

                }

            }
            else {
                carObjectScript.noTurn ();
            }
        }
    }

    /// <summary>
    /// Same as MoveSmooth2 with the narrower clamp [-6, 5].
    /// </summary>
    void MoveSmooth()
    {
        if (!isPaused) {
            if (Input.touchCount > 0) {
                if (Input.GetTouch (0).phase == TouchPhase.Moved) {
                    Touch touch = Input.GetTouch (0);
                    float temp = touch.deltaPosition.x;
                    if (temp < -5) {
                        carObjectScript.turnLeft ();
                    } else if (temp > 5) {
                        carObjectScript.turnRight ();
                    }
                    touchWorldPosition = Camera.main.ScreenToWorldPoint (new Vector3 (Input.GetTouch (0).position.x, 32, 32));
                    transform.position = new Vector3 (Mathf.Clamp (touchWorldPosition.x, -6, 5), transform.position.y, transform.position.z);

                }

            }
            else {
                carObjectScript.noTurn ();
            }
        }
    }

    /// <summary>
    /// Moves by the raw drag delta × speed, clamps x to [-6, 5], and pins y at 0.125 and z at 0.
    /// </summary>
    void MoveNoRigid()
    {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                touchWorldPosition = Camera.main.ScreenToWorldPoint (new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 5));
                Touch touch = Input.GetTouch (0);
                float temp = touch.deltaPosition.x;
                if (temp < 0) 
                {
                    transform.Translate(new Vector3(temp,0,0)*speed*Time.deltaTime);
                    transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -6, 5), 0.125f, 0);
                }
                else if(temp > 0)
                {
                    transform.Translate(new Vector3(temp,0,0)*speed*Time.deltaTime);
                    transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -6, 5), 0.125f, 0);
                }

            }
        }
    }

    public void NoHit()
    {
    }

    /// <summary>
    /// A grenade kill with no shield check: the car flips, which sets playerFalling, so the
    /// following Floor contact reports death code 1 and leaves a crater.
    /// </summary>
    public void NadeHit2()
    {        
        isAlive = false;
        carObjectScript.StopAllCoroutines ();
        gameRunning = false; 

        StartCoroutine (FerrariFlip3 ());
        gameManScript.BossAway ();
        TinyPool.Spawn ("PlayerSplosionPool", new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity, new Vector3 (1, 1, 1));
        behindBoss = false;            
        chargeParticles.SetActive (false);            
        chargeShot = false;
        if (ferrariMuzzle.activeSelf) {
            ferrariMuzzle.SetActive (false);
        }
    }

    /// <summary>
    /// A shield charge absorbs the grenade. Otherwise death code 2 is reported at once with an
    /// explosion at the car's center. isAlive and gameRunning are not changed here.
    /// </summary>
    public void NadeHit()
    {
        
        if (shield > 0) {
            shield = shield - 1;
            gameManScript.SetShield (shield);              
        }
        else {
            
            behindBoss = false;            
            TinyPool.Spawn ("PlayerSplosionPool", new Vector3 (transform.position.x, transform.position.y, transform.position.z), Quaternion.identity, new Vector3 (1, 1, 1));
            gameManScript.PlayerDied(2);
            if(ferrariMuzzle.activeSelf)
            {
                ferrariMuzzle.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets the static behindBoss flag shared by all instances.
    /// </summary>
    public void BehindBoss()
    {
        behindBoss = true;
    }

    /// <summary>
    /// Zeroing timeLeft lets held fire shoot on the next frame.
    /// </summary>
    public void NotBehindBoss()
    {
        behindBoss = false;
        timeLeft = 0;
    }

    /// <summary>
    /// Pops the banner from font size 30 up to 38 and back in 1-point steps, then keeps it 0.7 s
    /// and hides it. Each 0.01 s wait lasts at least one frame, so at 60 fps the 16 steps take
    /// about 0.27 s.
    /// </summary>
    IEnumerator BannerShow()
    {
        pickupBannerText.fontSize = 30;
        yield return new WaitForSeconds (0.01f);
        pickupBannerText.fontSize = 31;
        yield return new WaitForSeconds (0.01f);
        pickupBannerText.fontSize = 32;
        yield return new WaitForSeconds (0.01f);
        pickupBannerText.fontSize = 33;
        yield return new WaitForSeconds (0.01f);
        pickupBannerText.fontSize = 34;
        yield return new WaitForSeconds (0.01f);
        pickupBannerText.fontSize = 35;
        yield return new WaitForSeconds (0.01f);
        pickupBannerText.fontSize = 36;
        yield return new WaitForSeconds (0.01f);
        pickupBannerText.fontSize = 37;
        yield return new WaitForSeconds (0.01f);
        pickupBannerText.fontSize = 38;
        yield return new WaitForSeconds (0.01f);      
        pickupBannerText.fontSize = 37;
        yield return new WaitForSeconds (0.01f);
        pickupBannerText.fontSize = 36;
        yield return new WaitForSeconds (0.01f);
        pickupBannerText.fontSize = 35;
        yield return new WaitForSeconds (0.01f);
        pickupBannerText.fontSize = 34;
        yield return new WaitForSeconds (0.01f);
        pickupBannerText.fontSize = 33;
        yield return new WaitForSeconds (0.01f);
        pickupBannerText.fontSize = 32;
        yield return new WaitForSeconds (0.01f);
        pickupBannerText.fontSize = 31;
        yield return new WaitForSeconds (0.01f);
        pickupBannerText.fontSize = 30;
        // Scaled time again: in slow time this hold lasts about 2.33 real seconds.
        yield return new WaitForSeconds (0.7f);
        pickupBannerText.enabled = false;
    }






}
