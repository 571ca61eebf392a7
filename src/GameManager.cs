/*
 * Runs one run of a lane-based chase-and-shoot driving game from a single component. Start reads
 * saved upgrades from PlayerPrefs, hides most of the UI, builds the TinyPool pools, collects the
 * pooled Traffic and ammo objects, and hands references to the CarGenerator. Play then spawns or
 * restarts the player and starts car generation through timed coroutines. Other objects call the
 * public callbacks (NearMiss, BossHit, BossDied, AmmoDown, BossSpeedSet, PlayerDied), which update
 * the shared score, ammo, boss and tutorial counters, the UI, the audio and the scroll speeds. The
 * shake flag they set is consumed by Update. Start must run before any callback, and Play must run
 * before the turn and shoot handlers, because they rely on the references cached there.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Seconds left in the current camera shake. Update counts it down by deltaTime times
	/// decreaseFactor and sets it back to 0.2 when a shake ends, so each shake lasts about 0.2 s
	/// unless PlayerSlow zeroes it first.
	/// </summary>
	private float shakeDuration = 0.2f;
	/// <summary>
	/// Radius of the random offset Update adds to the camera position on each frame of a shake.
	/// </summary>
	private float shakeAmount = 0.3f;
	private float decreaseFactor = 1f;
	private float turboTime = 1.3f;
	/// <summary>
	/// Countdown between boss hits. BossHit refills it to COMBO_TIMER; Update lowers it only while
	/// comboCountTimer is set, and clears the combo when it reaches zero.
	/// </summary>
	private float comboTime = 1f;

	/// <summary>
	/// Pitch that Update puts back on source2 when a combo runs out.
	/// </summary>
	private const float NORMAL_PITCH = 1.0f;
	private const float COMBO_TIMER = 1.0f;

	/// <summary>
	/// Set true in Start. In Play it replaces the per-car stats with shield 1, fire rate
	/// invokerfast (0.4) and damage 2, before damage is overwritten again by cannonDamage.
	/// </summary>
	private bool hardcoreMode;

	public GameObject playerShotPrefab;
	public GameObject redCarPrefab;
	public GameObject yellowCarPrefab;
	public GameObject truckPrefab;

	public GameObject rapidPowerUp;
	public GameObject shieldPowerUp;
	public GameObject slowTimePowerUp;

	public GameObject bossPrefab;

	public GameObject nadePrefab;
	public GameObject nadeSplosion;
	public GameObject bossExplosionPrefab;

	public GameObject shotHitPrefab;
	public GameObject bossHurtPrefab;
	public GameObject nonBossHurtPrefab;
	public GameObject playerSplosion;
	public GameObject coinPrefab;
	public GameObject coinPickPrefab;

	public GameObject bossBulletPrefab;

	public GameObject playerPrefab;

	public GameObject forwardCleaner;
	/// <summary>
	/// Cached in Start. Play turns its active flag off, and FullSpeed and PlayerDied turn it back
	/// on.
	/// </summary>
	private ForwardCleaner fwdCleanerRef;

	public GameObject bossParticlesPrefab;

	public GameObject playButton;
	public GameObject shopButton;
	public GameObject backButton;
	public GameObject continueButton;

	public GameObject testCamera;
	public GameObject player;

	public GameObject carGenerator;
	private CarGenerator carGenScript;

	public GameObject roadManager;
	private RoadManager roadManScript;

	public GameObject lamppostManager;
	private LamppostManager lampManScript;

	private CarPass carPassScript;
	private City2DManager cityManScript;
	private UnityStandardAssets.ImageEffects.ScreenOverlay testCamScript;

	public GameObject shopOverlay;

	public GameObject buildingsScroll;

	public GameObject streakEmitter;
	public GameObject chargePickupPrefab;
	public GameObject chargeShotPrefab;

	public GameObject bullet3d;

	private bool playerAlive;
	public Text scoreText;
	public Text nearText;
	public Text instaText;

	public GameObject pickup2;

	public Text pickupText;

	public GameObject[] playerCars;
	/// <summary>
	/// Play assigns 1 to this before reading it, so the stat branch in Play always takes the second
	/// case; carSelection only writes the value to PlayerPrefs.
	/// </summary>
	private int playerSelection;

	private bool bossInstakill = false;
	private bool continuePlay;

	private AudioSource source;
	private AudioSource source2;
	public AudioClip beginSound;
	public AudioClip comboSound;
	public AudioClip playerDied;
	public AudioClip bossHit;
	public AudioClip bossExplode;
	public AudioClip powerUp;
	public AudioClip instakillSound;

	/// <summary>
	/// Set by BossCreated once bossCounter is above zero and cleared on boss death or stage end.
	/// BossAway reads it to decide whether the boss car must drive away too.
	/// </summary>
	private bool bossOnScreen;
	public GameObject carPass;

	public GameObject bossStop;

	public Image weaponIcon;
	private Sprite singleBullet;
	private Sprite rapidFire;
	private Sprite chargeShot;

	/// <summary>
	/// Stats Play computes and packs into PlayerParams for the spawned player.
	/// </summary>
	private int shield;
	private float fireRate;
	private int damage;

	private GameObject[] traffic;
	/// <summary>
	/// The active boss object reported through GetBossReference. Play returns it to "BossPool" if
	/// it is still active.
	/// </summary>
	private GameObject bossCarRef;

	/// <summary>
	/// Count of boss stages passed. It is sent to every carGenScript.Init call, raised by BossDied
	/// and FirstStageOver, and shown in scoreText.
	/// </summary>
	private int bossCounter = 0;
	private int coinCounter = 0;
	/// <summary>
	/// Persistent coin balance under the "coins" key. BossDied adds 5, and shop purchases subtract
	/// and save it at once.
	/// </summary>
	private int totalCoins;

	/// <summary>
	/// Every object under this transform tagged "Traffic", inactive pool members included. The
	/// speed methods walk it and touch only the active entries.
	/// </summary>
	private ArrayList pooledTraffic;

	private ArrayList pooledAmmo;

	/// <summary>
	/// Camera position recorded in Start. Update offsets the camera's localPosition from it during
	/// a shake and snaps back to it afterwards.
	/// </summary>
	private Vector3 originalPos1;
	private bool shake;

	public GameObject testCam;

	private string[] diedText;

	private bool isPaused;

	/// <summary>
	/// Number of boss hits in the current combo. It resets to zero when comboTime runs out.
	/// </summary>
	private int comboCounter;
	private bool comboCountTimer;
	private bool comboAdd;

	//flash stuff
	public Light mainLight;
	/// <summary>
	/// Colours cycled by changeLight, filled in Start.
	/// </summary>
	private string[] lightColours;
	/// <summary>
	/// Tutorial messages that CrimeTextShow picks by crimeTextCounter.
	/// </summary>
	private string[] crimeText;
	private int colourCounter;
	private Color currentColour;

	//player highlight
	public GameObject hpFloat;

	//checkpoint
	public GameObject checkpoint;

	//Pooled GameObjects
	public GameObject truckFixPrefab;
	public GameObject redCarFixPrefab;
	public GameObject yellowCarFix2;
	public GameObject yellowCarFixPrefab;
	public GameObject blueCarFixPrefab;
	public GameObject greenCarFixPrefab;
	public GameObject bossPrefab2;
	public GameObject bossFerrari;
	private bool flashStartText;

	/// <summary>
	/// Handle of the CarGenDelay coroutine started by FullSpeed. PlayerSlow stops it so the
	/// generator is not switched back on after a slowdown.
	/// </summary>
	private Coroutine lastRoutine;
	private Coroutine fuelDownRoutine;
	/// <summary>
	/// Loop guard for FuelDown. GetBossReference clears it for each new boss, and FuelDown sets it
	/// so the loop ends.
	/// </summary>
	private bool bossTooFar;

	/// <summary>
	/// True until EndGame runs. While true, Play spawns a fresh player from "PlayerPool";
	/// afterwards Play calls StartGame on the existing player instead.
	/// </summary>
	private bool removeOnce;
	private bool gameReset;
	private bool bossRefGot;

	public AudioClip bossDied1;
	public AudioClip bossDied2;
	public AudioClip bossDied3;

	public GameObject nadeExplodeNew;

	public GameObject winSlide;
	public Text winText;
	public Text crimeTextObject;
	public GameObject crimeTextOverlay;

	public AudioClip radiostatic;

	private bool dualShot;

	public GameObject titleLogo;
	public GameObject fingerImage;

	public GameObject molotovPrefab;

	public Text touchStartText;
	public Text copyrightText;
	public Text logoText;
	public Text logoText2;
	public Text logoText3;
	public Text logoText4;

	public Text scoreNumText;
	/// <summary>
	/// Run score. Near misses, fuel pickups and boss kills each add one. Play zeroes it unless
	/// continuing, and PlayerDied compares it with the saved "best".
	/// </summary>
	private int scoreNum;
	private Animator scoreAnim;
	private Animator timeAnim;

	public GameObject SplashOverlay;
	public GameObject ammoPickup;

	/// <summary>
	/// Shots held. AmmoPickup adds ammoCapacity, AmmoDown removes one, and the value is copied into
	/// PlayerParams when Play builds them.
	/// </summary>
	private int ammoCounter;
	public GameObject ammoShow;

	private Ferrari playerRef;

	public GameObject topOverlay;

	/// <summary>
	/// Index of the next tutorial message and the value CurrentMission returns. ContinuePlay steps
	/// it back by one.
	/// </summary>
	private int crimeTextCounter;

	public GameObject GameOverOverlay;
	public Text currentScore;
	public Text bestScore;
	public Text nearMiss;
	public AudioClip nearMissSound;
	public AudioClip gameOverSound;

	public GameObject titleOverlay;
	public GameObject homeButton;
	public Text shopText;
	public GameObject settingsButton;
	public Text settingsText;
	public GameObject muteButton;
	public Text creditsText;
	public Image soundImage;
	private bool muted;
	private AudioSource[] audios;

	public Text fullCredits;
	public Text muteText;

	public AudioClip splodeSound;

	private Sprite soundOn;
	private Sprite soundOff;

	public AudioClip bulletSound;
	public AudioClip pickupSound;
	public AudioClip shieldOffSound;
	public AudioClip coinSound;
	
	public Text upgradeText1;
	public Text upgradeText2;
	public Text shopCoins;
	public Text shopDamage;

	public GameObject replayButton;

	public Button cannonDamageButton;

	private int dualShotBought;
	private int cannonDamage;
	/// <summary>
	/// Ammo gained per pickup, saved under "ammoCapacity". BuyAmmoCapacity raises it by 2.
	/// </summary>
	private int ammoCapacity;
	private bool doubleShot;

	public Text missionText;
	public GameObject pauseButton;

	public Image AmmoPickupShow;

	public AudioClip noAmmoSound;

	public Image crosshairUI;
	private Vector3 fixedCrosshairPosition;

	public GameObject targetTextObj;
	/// <summary>
	/// Makes TargetTextPosition show the target marker and the HP label only once per boss. Play
	/// and BossDied clear it.
	/// </summary>
	private bool activateOnce = false;

	public GameObject crater;

	public GameObject playerCrater;
	private GameObject playerCraterReference;
	private Color targetRed;
	private Color targetWhite;
	/// <summary>
	/// Set false when CrimeTextShow starts and true when it ends. BossBreak waits on it during the
	/// tutorial.
	/// </summary>
	private bool crimeTextFinished;

	private Coroutine crosshairRedFlash;
	private Coroutine targetTextRoutine;
	private bool callRoutine;

	private float timeCounter;
	private bool running;
	private bool continued;

	public GameObject bossVan;

	/// <summary>
	/// Deaths counted by PlayerDied. HomeButton resets it once it reaches 4.
	/// </summary>
	private int diedAmount;

	public GameObject bossDeadPrefab;
	public Text bossKilledText;

	public GameObject ammoHighlight;
	public GameObject ammoHighlightPrefab;
	public GameObject ammoHighlightPosition;

	public GameObject bulletShatter;

	private bool firstTimePlaying;

	public GameObject continueWatchAd;

	private int bossTypeCreated;
	private int bossColourSelected;

	public Text pickText;

	public Image gameLogo;
	public Image logoOverlay;

	/// <summary>
	/// Start sets it true and Play clears it on the first non-tutorial run; both of its branches
	/// start the same intro.
	/// </summary>
	private bool firstTimeToday;
	private int totalMoney;

	public Image coinUp;
	public Image coinUpWhite;

	/// <summary>
	/// Forward boost passed to the player. It is saved under "turboBoost", defaults to 0.18, and
	/// BuyBoost adds 0.01.
	/// </summary>
	private float turboBoost;

	public GameObject bossHPText;
	private Text bossHPTextText;
	/// <summary>
	/// Boss HP from BossHPStart, written into the HP label the first time the target marker is
	/// placed.
	/// </summary>
	private int startingBossHP;

	/// <summary>
	/// Set by Continue. PlayerDied hides the continue offer while it is set and then clears it, so
	/// after a continued run dies the offer is hidden once and can return on the next death.
	/// </summary>
	private bool watchedAd;

	private int roadspeed;
	private int cityspeed;
	private float cargeninvoker;
	private int trafficspeed;

	/// <summary>
	/// Traffic speed tiers used by BossSpeedSet. trafficslow also serves as a count in the bullet
	/// shell pool.
	/// </summary>
	private const int trafficslow = 40;
	private const int trafficmedium = 60;
	private const int trafficfast = 65;
	private const int trafficfastest = 70;

	/// <summary>
	/// Road and lamppost scroll speeds per tier. The city layer is given the same road values in
	/// BossSpeedSet and BossSpeedReset.
	/// </summary>
	private const int roadspeedslow = 60;
	private const int roadspeedmedium = 70;
	private const int roadspeedfast = 80;
	private const int roadspeedfastest = 90;

	private const int cityspeedslow = 60;
	private const int cityspeedmedium = 70;
	private const int cityspeedfast = 80;
	private const int cityspeedfastest = 90;

	/// <summary>
	/// Car generator spawn intervals per tier. invokerfast is also used as hardcore fire rate and
	/// as the time scale in CrimeTextShow.
	/// </summary>
	private const float invokerslow = 0.6f;
	private const float invokermedium = 0.55f;
	private const float invokerfast = 0.4f;
	private const float invokerfastest = 0.35f;

	private int currentSpeedSetting;
	/// <summary>
	/// Current speed tier (0 to 3). BossSpeedSet ignores a call that repeats it, and BossSpeedReset
	/// puts it back to 0.
	/// </summary>
	private int originalSpeed;

	public GameObject speechBubble;
	public GameObject speedUpText;

	/// <summary>
	/// Traffic speed that other objects read through getSpeed. It starts at trafficfastest and is
	/// changed by tier changes and deaths.
	/// </summary>
	private int trafficSpeed;

	public GameObject transitionImage;

	private IEnumerator targetTextFlashing;
	private Coroutine playShineFlashing;
	private Coroutine speedTextFlashing;

	public GameObject goImage;

	public GameObject coinUI;
	public GameObject coinHold;

	public GameObject shinez;
	private Animator shineAnimator;

	private Animator transitionAnimator;

	public Text velocityText;

	public GameObject orangeCar;
	public GameObject amberCar;

	public GameObject doubleDamagePickup;
	public Image ddamageTextImage;

	public GameObject bulletShell;

	private bool shootAllow;

	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject shootButton;

	public AudioClip bossHit2;

	public GameObject leftTest;
	public GameObject rightTest;

	private Animator rightButtonAnim;
	private Animator leftButtonAnim;
	private Animator shootButtonAnim;

	public AudioClip newBossHit;

	/// <summary>
	/// One-time setup. It caches components, hides the in-run UI, loads saved upgrades, builds
	/// pools and gathers pooled objects. Every public callback depends on the references cached
	/// here.
	/// </summary>
	private void Start (){
		
		Advertisement.Initialize("YOUR_GAME_ID");
		rightButtonAnim = rightTest.GetComponent<Animator> ();		
		leftButtonAnim = leftTest.GetComponent<Animator> ();	
		shootButtonAnim = shootButton.GetComponent<Animator> ();
		leftTest.SetActive(false);
		rightTest.SetActive(false);
		leftButton.SetActive(false);
		rightButton.SetActive(false);
		shootButton.SetActive(false);
		currentColour = mainLight.color;
		startingBossHP = 0;
		bossHPTextText = bossHPText.GetComponent<Text> ();
		bossHPText.SetActive (false);
		coinUp.enabled = false;
		coinUpWhite.enabled = false;
		firstTimeToday = true;
		pickText.enabled = false;
		ddamageTextImage.enabled = false;

		bossTypeCreated = 0;
		bossColourSelected = 0;


		// The "first" key is written to 1 by FatBossDied once the tutorial boss is beaten.
		if(PlayerPrefs.GetInt("first") == 1){
			firstTimePlaying = false;
		}else{
			firstTimePlaying = true;
		}

		firstTimePlaying = false;

		bossKilledText.gameObject.SetActive (false);

		running = false;

		titleOverlay.SetActive(false);

		crimeTextFinished = false;

		ColorUtility.TryParseHtmlString ("#FFFFFFAD", out targetWhite);
		ColorUtility.TryParseHtmlString ("#FB0000AD", out targetRed);

		shineAnimator = shinez.GetComponent<Animator> ();

		transitionAnimator = transitionImage.GetComponent<Animator> ();

		shinez.SetActive (true);

		coinUI.SetActive (false);

		goImage.SetActive (false);

		targetTextFlashing = flashTargetText ();

		speechBubble.SetActive (false);
		speedUpText.SetActive (false);

		originalSpeed = 0;
		trafficSpeed = trafficfastest;

		continued = false;

		diedAmount = 0;

		targetTextObj.SetActive (false);

		ammoHighlight.SetActive (false);

		crosshairUI.enabled = false;

		pauseButton.SetActive (false);

		missionText.enabled = false;

		cannonDamageButton.gameObject.SetActive (false);

		AmmoPickupShow.enabled = false;

		dualShotBought = PlayerPrefs.GetInt ("dualShot");
		dualShotBought = 5;
		totalCoins = PlayerPrefs.GetInt ("coins");

		// PlayerPrefs returns 0 for keys never written, so a zero here means no upgrade is saved
		// yet. Damage then starts at 1, capacity at 4 and boost at 0.18.
		cannonDamage = PlayerPrefs.GetInt ("cannonDamage");
		if (cannonDamage == 0) {
			cannonDamage = 1;
		}

		ammoCapacity = PlayerPrefs.GetInt ("ammoCapacity");
		if (ammoCapacity == 0) {
			ammoCapacity = 4;
		}

		turboBoost = PlayerPrefs.GetFloat ("turboBoost");
		if (turboBoost == 0) {
			turboBoost = 0.18f;
		}


		if (cannonDamage == 0) {
			cannonDamage = 2;
		}

		if (ammoCapacity == 0) {
			ammoCapacity = 5;
		}		

		// Only a stored value of exactly 1 turns on double shots; doubleShot is derived here, not
		// in BuyDualShot.
		if (dualShotBought == 1) {
			doubleShot = true;
		}

		upgradeText1.enabled = false;
		upgradeText2.enabled = false;
		shopCoins.enabled = false;
		shopDamage.enabled = false;

		// Loaded from a Resources folder by asset name. SoundToggle swaps soundImage between these
		// two sprites.
		soundOff = Resources.Load<Sprite> ("sound");
		soundOn = Resources.Load<Sprite> ("sound_off");

		muteText.enabled = false;
		fullCredits.enabled = false;
		muted = false;

		muteButton.SetActive (false);

		creditsText.enabled = false;
		settingsText.enabled = false;

		shopText.enabled = false;

		homeButton.SetActive (false);

		nearMiss.enabled = false;

		GameOverOverlay.SetActive(false);
		topOverlay.SetActive (false);
		crimeTextCounter = 0;
		ammoCounter = 0;

		StartCoroutine (SplashScreen ());

		audios = GetComponents<AudioSource> ();

		scoreAnim = scoreNumText.GetComponentInChildren<Animator> ();

		scoreNum = 0;
		scoreNumText.enabled = false;

		crimeTextOverlay.SetActive (false);

		bossRefGot = false;

		gameReset = false;

		removeOnce = true;

		bossTooFar = false;

		lastRoutine = null;
		fuelDownRoutine = null;

		flashStartText = true;

		winText.enabled = false;

		crimeTextObject.enabled = false;

		// Six entries, so changeLight cycles indices 0 to 5.
		lightColours = new string[] {
			"#78187DFF", "#7D1838FF", "#187D75FF", "#7D7218FF", "#7D4D18FF", "#7D2B18FF"
		};

		// Six entries. CrimeTextShow wraps back to index 1 when the counter reaches this length.
		crimeText = new string[] {
			"Avoid traffic, pick up ammo!","Criminal spotted! Stay in his lane to chase!","Criminal will try to get away!","Watch out! Criminal throwing molotovs!","Let's get another one!","Boss spotted!"
		};

		colourCounter = 0;
		
		singleBullet = Resources.Load<Sprite>("normal_icon_2");

		rapidFire = Resources.Load<Sprite>("rapid_icon_2");

		chargeShot = Resources.Load<Sprite>("charge_icon_2");

		weaponIcon.enabled = false;

		bossInstakill = false;

		fwdCleanerRef = forwardCleaner.GetComponent<ForwardCleaner>();

		carGenScript = carGenerator.GetComponent<CarGenerator>();
		roadManScript = roadManager.GetComponent<RoadManager>();
		lampManScript = lamppostManager.GetComponent<LamppostManager>();

		cityManScript = buildingsScroll.GetComponent<City2DManager>();

		testCamScript = testCam.GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>();

		carPassScript = carPass.GetComponent<CarPass>();

		// At least two AudioSource components must sit on this object. The first plays game sounds
		// and one-shots, and the second plays title music, combo pitch and some one-shots.
		AudioSource[] sources = GetComponents<AudioSource>();
		source = sources[0];
		source2 = sources[1];

		source2.Play();

		// Each pool is keyed by the name string passed here. Spawn and Destroy calls elsewhere,
		// such as "PlayerPool", "BossPool" and "coinUIPool", must use the same names.
		TinyPool.Initialize();

		TinyPool.CreatePool(bossPrefab2, "CatchBossPool", 1, 2, this.gameObject);
		TinyPool.CreatePool(bossFerrari, "CatchBossFerrariPool", 1, 2, this.gameObject);
		TinyPool.CreatePool(yellowCarFixPrefab, "YellowCarFixPool", 4, 8, this.gameObject);
		TinyPool.CreatePool(redCarFixPrefab, "RedCarFixPool", 4, 8, this.gameObject);
		TinyPool.CreatePool(yellowCarFix2, "YellowCarFix2Pool", 4, 8, this.gameObject);
		TinyPool.CreatePool(blueCarFixPrefab, "BlueCarFixPool", 4, 8, this.gameObject);
		TinyPool.CreatePool(greenCarFixPrefab, "GreenCarFixPool", 4, 8, this.gameObject);
		TinyPool.CreatePool(truckFixPrefab, "TruckFixPool", 4, 8, this.gameObject);
		TinyPool.CreatePool(checkpoint, "CheckpointPool", 1, 2, this.gameObject);
		TinyPool.CreatePool(bullet3d, "BulletPool", 15, 20, this.gameObject);
		TinyPool.CreatePool(rapidPowerUp, "RapidFirePool", 2, 3, this.gameObject);
		TinyPool.CreatePool(bossPrefab, "BossPool", 2, 2, this.gameObject);
		TinyPool.CreatePool(nadePrefab, "NadePool", 3, 4, this.gameObject);
		TinyPool.CreatePool(nadeSplosion, "NadeSplosionPool", 3, 4, this.gameObject);
		TinyPool.CreatePool(bossExplosionPrefab, "BossExplosionPool", 20, 22, this.gameObject);
		TinyPool.CreatePool(bossHurtPrefab, "BossHurtPool", 10, 15, this.gameObject);
		TinyPool.CreatePool(nonBossHurtPrefab, "NonBossHurtPool", 10, 15, this.gameObject);
		TinyPool.CreatePool(playerSplosion, "PlayerSplosionPool", 1, 2, this.gameObject);
		TinyPool.CreatePool(coinPrefab, "CoinPool", 5, 10, this.gameObject);
		TinyPool.CreatePool(coinPickPrefab, "CoinPickPool", 5, 10, this.gameObject);
		TinyPool.CreatePool(bossBulletPrefab, "BossBulletPool", 3, 8, this.gameObject);
		TinyPool.CreatePool(playerPrefab, "PlayerPool", 1, 2, this.gameObject);
		TinyPool.CreatePool(bossParticlesPrefab, "BossParticlePool", 15, 20, this.gameObject);
		TinyPool.CreatePool(chargePickupPrefab, "ChargePool", 1, 2, this.gameObject);
		TinyPool.CreatePool(nadeExplodeNew, "NadeExplodeNewPool", 3, 4, this.gameObject);
		TinyPool.CreatePool(molotovPrefab, "MolotovPool", 3, 4, this.gameObject);
		// These two pools are parented under UI holders instead of this object, so their instances
		// appear inside those containers.
		TinyPool.CreatePool(ammoHighlightPrefab, "AmmoUI", 2, 3, ammoHighlightPosition);
		TinyPool.CreatePool(playerCrater, "PlayerCraterPool", 1, 2, this.gameObject);
		TinyPool.CreatePool(bossVan, "BossVanPool", 1, 2, this.gameObject);
		TinyPool.CreatePool(bulletShatter, "BulletShatterPool", 10, 15, this.gameObject);
		TinyPool.CreatePool(coinUI, "coinUIPool", 3, 5, coinHold);
		TinyPool.CreatePool(bossDeadPrefab, "bossDeadPool", 1, 1, this.gameObject);
		TinyPool.CreatePool(orangeCar, "OrangeCarFixPool", 4, 8, this.gameObject);
		TinyPool.CreatePool(amberCar, "AmberCarFixPool", 4, 8, this.gameObject);
		TinyPool.CreatePool(bulletShell, "BulletShellPool", trafficslow, 45, this.gameObject);
		TinyPool.CreatePool(doubleDamagePickup, "DoubleDamagePool", 1, 2, this.gameObject);

		// Finds only active objects already tagged "Traffic" in the scene at this moment.
		traffic = GameObject.FindGameObjectsWithTag("Traffic");

		pooledTraffic = new ArrayList();

		pooledAmmo = new ArrayList();

		diedText = new string[] { 
			"SMASHED!","DESTROYED!","NEUTRALISED!","ANNIHILATED!","TERMINATED!","WRECKED!"
		};

		// Passing true includes inactive children, so pooled objects that sit inactive under this
		// object are still found. This scan runs after the pools are created. If it ran before,
		// `pooledTraffic` and `pooledAmmo` would be empty and the speed changes would reach no traffic.
		Transform[] trs = transform.GetComponentsInChildren<Transform>(true);

		for(int i=0; i < trs.Length;i++){
			if(trs[i].gameObject.tag == "Traffic"){
				pooledTraffic.Add(trs[i].gameObject);
			}
		}

		for(int i=0; i < trs.Length;i++){
			if(trs[i].gameObject.tag == "ammo"){
				pooledAmmo.Add(trs[i].gameObject);
			}
		}

		// Forces the hardcore stat override in every Play.
		hardcoreMode = true;

		bossCounter = 0;
		coinCounter = 0;

		comboCounter = 0;
		comboCountTimer = false;

		isPaused = false;

		// Asks the engine to cap the frame rate at 60.
		Application.targetFrameRate = 60;

		playerAlive = true;

		scoreText.enabled = false;
		nearText.enabled = false;
		instaText.enabled = false;

		// Recorded before any shake so Update always has an unshaken position to return to.
		originalPos1 = testCam.transform.position;
		shake = false;

		// Gives the car generator references to this manager, the pass trigger and the boss stop
		// object. It must follow the GetComponent calls above that fill carPassScript.
		CarGenParams p = new CarGenParams(this.gameObject,carPass,this.GetComponent<GameManager>(),carPassScript,bossStop);
		carGenScript.GetRefs(p);
	}

	public void TouchShow(float show){
	}

	public Text getVelocityText(){
		return velocityText;
	}

	public void ChargeShot(){
		weaponIcon.sprite = chargeShot;
	}

	/// <summary>
	/// Starts a shake and plays the explosion sound, but only when the game is not muted and the
	/// player is alive.
	/// </summary>
	public void NadeNewExplodeSound(){
		if(!shake){
			shake = true;
		}
		if(!muted && playerAlive){
			source.PlayOneShot(splodeSound);
		}	
	}

	public void BulletSound(){
	}

	public void ShieldOffSound(){
		if (!muted) {
			source.PlayOneShot (shieldOffSound);
		}	
	}

	public void PickupSound(){
		if (!muted) {
			source.PlayOneShot (pickupSound);
		}
	}	

	/// <summary>
	/// Mutes by zeroing the volume of the first two AudioSources rather than stopping them, so
	/// music resumes in place. The muted flag also gates the one-shot helpers.
	/// </summary>
	public void SoundToggle(){
		if (muted) {
			muted = false;
			soundImage.sprite = soundOn;
			audios [0].volume = 0.5f;
			audios [1].volume = 0.5f;
		} else {
			muted = true;
			soundImage.sprite = soundOff;	
			audios [0].volume = 0.0f;
			audios [1].volume = 0.0f;
		}
	}

	public void NormalShot(){
		weaponIcon.sprite = singleBullet;
	}

	public void RapidShot(){
		weaponIcon.sprite = rapidFire;
	}

	/// <summary>
	/// Flashes the double damage banner and tints the main light. DoubleDamageOff restores the
	/// colour captured in Start, not the one last set by changeLight.
	/// </summary>
	public void DoubleDamage(){
		StartCoroutine(DDamageAnimation ());
		Color doubleDamageColour;
		ColorUtility.TryParseHtmlString ("#FF6565FF", out doubleDamageColour);
		mainLight.color = doubleDamageColour;
	}

	public void DoubleDamageOff(){
		mainLight.color = currentColour;
	}

	public void SetShield(int shield){
	}

	/// <summary>
	/// Stops any shake, cancels a pending CarGenDelay so generation stays off, slows the active
	/// traffic and stops all three scrolling layers.
	/// </summary>
	public void PlayerSlow(){
		shake = false;
		shakeDuration = 0;
		if(lastRoutine != null){
			StopCoroutine (lastRoutine);
		}
		carGenerator.SetActive (false);
		for(int i=0; i < pooledTraffic.Count;i++){
			GameObject g = (GameObject) pooledTraffic[i];
			if(g.activeSelf){
				g.GetComponent<Traffic> ().goSlow ();
			}
		}
		cityManScript.setSpeed (00.0f);
		roadManScript.setSpeed (00.0f);
		lampManScript.setSpeed (00.0f);

	}

	/// <summary>
	/// Partial restart after PlayerSlow: active traffic moves at trafficslow (40) and the scrolling
	/// layers move at 20.
	/// </summary>
	public void PlayerSpeedUp(){
		for(int i=0; i < pooledTraffic.Count;i++){
			GameObject g = (GameObject) pooledTraffic[i];
			if(g.activeSelf){
				g.GetComponent<Traffic> ().setSpeed (trafficslow);
			}
		}
		cityManScript.setSpeed (20f);
		roadManScript.setSpeed (20f);
		lampManScript.setSpeed (20f);
	}

	/// <summary>
	/// Sends active traffic to 150 and the scrolling layers to 100. The generator comes back after
	/// the 2 s delay in CarGenDelay, whose handle is kept for PlayerSlow.
	/// </summary>
	public void FullSpeed(){
		fwdCleanerRef.setActiveFlag (true);
		for(int i=0; i < pooledTraffic.Count;i++){
			GameObject g = (GameObject) pooledTraffic[i];
			if(g.activeSelf){
				g.GetComponent<Traffic> ().setSpeed (150);
			}
		}
		cityManScript.setSpeed (100.0f);
		roadManScript.setSpeed (100.0f);
		lampManScript.setSpeed (100.0f);
		lastRoutine = StartCoroutine(CarGenDelay());
	}

	/// <summary>
	/// Uses scaled time, so a pause in between stretches the delay.
	/// </summary>
	public IEnumerator CarGenDelay(){
		yield return new WaitForSeconds (2.0f);
		carGenerator.SetActive (true);
		carGenScript.Init (bossCounter,firstTimePlaying,bossTypeCreated,bossColourSelected,false);
	}

	/// <summary>
	/// Returns every speed to the slow tier and clears originalSpeed, so the next BossSpeedSet(1)
	/// takes effect.
	/// </summary>
	public void BossSpeedReset(){
		originalSpeed = 0;
		trafficSpeed = trafficslow;
		roadManScript.setSpeed (roadspeedslow);
		lampManScript.setSpeed (roadspeedslow);
		cityManScript.setSpeed (roadspeedslow);
	}

	/// <summary>
	/// Moves to tier 1, 2 or 3; any other value is stored but changes nothing. Example:
	/// BossSpeedSet(2) from tier 1 sets traffic to 65 and scrolling to 80, flashes the speed-up
	/// text, then CarGenPause halts spawning for 0.9 s and sets the interval to 0.5.
	/// </summary>
	public void BossSpeedSet(int speed){
		if (originalSpeed == speed) {
		} else {
			originalSpeed = speed;
			if (originalSpeed == 1) {
				trafficSpeed = trafficmedium;
				speedTextFlashing = StartCoroutine (SpeedingUpText ());
				// Tier 1 also ends any crosshair lock-on flash and turns the target marker white.
				if(crosshairRedFlash != null){
					StopCoroutine (crosshairRedFlash);
				}
				targetTextObj.GetComponent<Image> ().color = targetWhite;
				roadManScript.setSpeed (roadspeedmedium);
				lampManScript.setSpeed (roadspeedmedium);
				cityManScript.setSpeed (roadspeedmedium);
				StartCoroutine (CarGenPause (invokerslow));
			} else if (originalSpeed == 2) {
				trafficSpeed = trafficfast;
				speedTextFlashing = StartCoroutine (SpeedingUpText ());
				roadManScript.setSpeed (roadspeedfast);
				lampManScript.setSpeed (roadspeedfast);
				cityManScript.setSpeed (roadspeedfast);
				StartCoroutine (CarGenPause (0.5f));
			} else if (originalSpeed == 3) {
				trafficSpeed = trafficfastest;
				speedTextFlashing = StartCoroutine (SpeedingUpText ());
				roadManScript.setSpeed (roadspeedfastest);
				lampManScript.setSpeed (roadspeedfastest);
				cityManScript.setSpeed (roadspeedfastest);
				StartCoroutine (CarGenPause (0.45f));
			}
		}
	}

	/// <summary>
	/// Ends the lock-on flash, whitens the target marker and activates the boss stop object.
	/// </summary>
	public void BossStopOn(){
		if(crosshairRedFlash != null){
			StopCoroutine (crosshairRedFlash);
		}
		targetTextObj.GetComponent<Image> ().color = targetWhite;
		bossStop.SetActive (true);
	}

	/// <summary>
	/// Calls pauseToggle twice, so the generator must be unpaused when this starts for it to end up
	/// running. The new spawn interval is set only after the 0.9 s pause.
	/// </summary>
	public IEnumerator CarGenPause(float newInvoke){
		carGenScript.pauseToggle ();
		yield return new WaitForSeconds (0.9f);
		carGenScript.pauseToggle ();
		carGenScript.SetInvoker (newInvoke);
	}

	public IEnumerator SplashScreen(){
		yield return new WaitForSeconds (1.0f);
		SplashOverlay.SetActive (false);
	}

	/// <summary>
	/// Never ends by itself; it runs until a StopAllCoroutines on this component.
	/// </summary>
	public IEnumerator ShineButton(){
		while (true) {
			shinez.SetActive (true);
			shineAnimator.SetTrigger ("shinetrigger");
			yield return new WaitForSeconds (1.2f);
		}
	}

	public IEnumerator hideSpeech(){
		yield return new WaitForSeconds (1.5f);
		speechBubble.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		
			// The combo window, which BossHit opens. When comboTime drops to zero the combo is
			// cleared, the timer refilled and the music pitch restored.
			if(comboCountTimer){
			if (comboTime > 0) {
				comboTime -= Time.deltaTime;
				if(comboCounter > 1){
				}
			} else {
				comboCounter = 0;
				comboCountTimer = false;
				comboTime = COMBO_TIMER;
				source2.pitch = NORMAL_PITCH;
			}
		}

		// Any method can start a shake just by setting shake. Each frame jitters the camera inside
		// a sphere of radius shakeAmount until shakeDuration runs out, then snaps it back and
		// refills the duration.
		if (shake) {
			if (shakeDuration > 0)
			{
				testCam.transform.localPosition = originalPos1 + UnityEngine.Random.insideUnitSphere * shakeAmount;
				shakeDuration -= Time.deltaTime * decreaseFactor;
			}
			else
			{
				shakeDuration = 0.2f;
				testCam.transform.localPosition = originalPos1;
				shake = false;
			}
		}
	}

	/// <summary>
	/// Marks the ad as used for this run, then shows a rewarded video when one is ready. Without an
	/// ad it continues straight away.
	/// </summary>
	public void Continue(){
		watchedAd = true;
		if (Advertisement.IsReady()){
			ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo",options);
		} else {
			Debug.Log ("ADS NOT READY");
			ContinueTest ();
		}
	}

	/// <summary>
	/// continuePlay must be set before Play, because Play reads it to keep score, coins, ammo and
	/// boss count, and clears it again at its end.
	/// </summary>
	private void ContinueTest(){
		continuePlay = true;
		Play ();
		continued = true;
	}

	/// <summary>
	/// Continues the run whatever ShowResult reports; the result is not inspected.
	/// </summary>
	private void HandleShowResult(ShowResult result){
		continuePlay = true;
		Play ();
		continued = true;
	}

	public void LockedOn(){
		crosshairRedFlash = StartCoroutine(LockedOnFlash());
	}

	public void CatchingUp(){
	}

	public void NotCatchingUp(){
		shootAllow = true;
	}

	public void NotLockedOn(){
		if(crosshairRedFlash != null){
		StopCoroutine (crosshairRedFlash);
		}
		targetTextObj.GetComponent<Image> ().color = targetWhite;
	}

	/// <summary>
	/// Alternates red and white every 0.07 s and ends on red. The marker stays red until
	/// NotLockedOn, BossStopOn, BossDied or tier 1 of BossSpeedSet restores white.
	/// </summary>
	public IEnumerator LockedOnFlash(){
		targetTextObj.GetComponent<Image> ().color = targetRed;
		yield return new WaitForSeconds (0.07f);
		targetTextObj.GetComponent<Image> ().color = targetWhite;
		yield return new WaitForSeconds (0.07f);
		targetTextObj.GetComponent<Image> ().color = targetRed;
		yield return new WaitForSeconds (0.07f);
		targetTextObj.GetComponent<Image> ().color = targetWhite;
		yield return new WaitForSeconds (0.07f);
		targetTextObj.GetComponent<Image> ().color = targetRed;
		yield return new WaitForSeconds (0.07f);
		targetTextObj.GetComponent<Image> ().color = targetWhite;
		yield return new WaitForSeconds (0.07f);
		targetTextObj.GetComponent<Image> ().color = targetRed;
		yield return new WaitForSeconds (0.07f);
		targetTextObj.GetComponent<Image> ().color = targetWhite;
		yield return new WaitForSeconds (0.07f);
		targetTextObj.GetComponent<Image> ().color = targetRed;
	}

	/// <summary>
	/// Shrinks the marker as lock-on time grows: scale = 1.2 - lockonTime / 2, clamped at zero.
	/// Example: 1.0 gives 0.7, and 3.0 gives -0.3, which is clamped to 0.
	/// </summary>
	public void TargetScale(float lockonTime){
		if(targetTextObj.transform.localScale.x >= 0.0f){
			targetTextObj.transform.localScale = new Vector3 (1.2f - (lockonTime / 2), 1.2f - (lockonTime / 2), 1.2f - (lockonTime / 2));
			if(targetTextObj.transform.localScale.x < 0.0f){
				targetTextObj.transform.localScale = new Vector3 (0.0f, 0.0f,0.0f);
			}
		}
	}

	/// <summary>
	/// Called at the end of a continued Play. It restarts generation and steps the tutorial counter
	/// back one so the interrupted message can show again, e.g. 3 becomes 2.
	/// </summary>
	public void ContinuePlay(){
		carGenerator.SetActive (true);
		crimeTextCounter = crimeTextCounter - 1;
		StartCoroutine (ContinueBegin ());
	}

	/// <summary>
	/// The final true argument to Init marks this start as a continue, unlike the other Init calls.
	/// </summary>
	public IEnumerator ContinueBegin(){
		yield return new WaitForSeconds (2.5f);
		carGenScript.Init (bossCounter, firstTimePlaying, bossTypeCreated, bossColourSelected,true);
	}

	public void CoinPickup(){
		if(!muted){
			source.PlayOneShot (coinSound);
		}
		coinCounter++;
	}

	/// <summary>
	/// Applies the current colour, then advances the index and wraps it after the last entry: 0, 1,
	/// ... 5, 0.
	/// </summary>
	public void changeLight(){
		Color col;
		ColorUtility.TryParseHtmlString (lightColours[colourCounter], out col);
		mainLight.color = col;
		if (colourCounter < lightColours.Length-1) {
			colourCounter++;
		} else {
			colourCounter = 0;
		}
	}

	/// <summary>
	/// Each near miss adds one to the score and pulses the score animation.
	/// </summary>
	public void NearMiss(){
		source.PlayOneShot (nearMissSound);
		scoreNum++;	
		scoreNumText.text = scoreNum.ToString ();
		StartCoroutine (ScoreAnimation ());
	}

	public IEnumerator NearMissHide(){
		yield return new WaitForSeconds (0.7f);
		nearMiss.enabled = false;
	}

	/// <summary>
	/// Ends the run with a reason message. StopAllCoroutines also ends the FuelDown coroutine that
	/// calls this. Clearing removeOnce makes the next Play restart the existing player instead of
	/// spawning one.
	/// </summary>
	private void EndGame(bool gotAway){
		shake = false;
		removeOnce = false;
		if (gotAway) {
			instaText.text = "HE GOT AWAY!";
		} else {
			instaText.text = "OUT OF FUEL!";
		}
		instaText.enabled = true;
		StopAllCoroutines ();
		player.GetComponent<Ferrari> ().EndGame ();
		cityManScript.setSpeed (20.0f);
		roadManScript.setSpeed (20.0f);
		lampManScript.setSpeed (20.0f);
		playButton.SetActive (true);
		shopButton.SetActive (true);
		carGenScript.resetCounter ();
		carGenerator.SetActive (false);
		weaponIcon.enabled = false;
		weaponIcon.sprite = singleBullet;
		testCamScript.enabled = false;
		carPassScript.BossOff ();
	}

	public void CrosshairPosition(Vector3 carPosition){
		crosshairUI.transform.position = carPosition;
	}

	/// <summary>
	/// On the first call per boss it shows the marker and the HP label. The label follows 40 units
	/// above and 20 to the left of the target, e.g. a target at (300, 200) puts the label at (280,
	/// 240).
	/// </summary>
	public void TargetTextPosition(Vector3 targetPosition){
		if (!activateOnce) {
			targetTextObj.SetActive (true);
			bossHPText.SetActive (true);
			bossHPTextText.text = string.Empty + startingBossHP;
			activateOnce = true;
		}
		targetTextObj.transform.position = targetPosition;
		Vector3 hpTextPosition = targetPosition;
		hpTextPosition.y += 40;
		hpTextPosition.x -= 20;
		bossHPText.transform.position = hpTextPosition;
	}

	public void AmmoHighlightPosition(Vector3 position){
		ammoHighlight.SetActive (true);
		ammoHighlight.transform.position = position;
	}

	public void BossHPStart(int hp){
		startingBossHP = hp;
	}

	/// <summary>
	/// Hides the HP label once HP reaches zero or below, otherwise shows the new value.
	/// </summary>
	public void BossHPChange(int hp){
		if (hp <= 0) {
			bossHPText.SetActive (false);
		} else {
			bossHPTextText.text = string.Empty + hp;
		}
	}

	public bool IsRunning(){
		return running;
	}

	/// <summary>
	/// These input handlers use playerRef, which is set only when Play spawns a player, so they
	/// must not fire before the first Play.
	/// </summary>
	public void TurnLeft(){
		leftButtonAnim.SetBool ("Pressing", true);
		playerRef.TurningLeft ();
	}

	public void TurnLeftOff(){
		leftButtonAnim.SetBool ("Pressing", false);
		playerRef.NoTurnLeft ();
	}

	public void TurnRight(){
		rightButtonAnim.SetBool ("Pressing", true);
		playerRef.TurningRight ();
	}

	public void TurnRightOff(){
		rightButtonAnim.SetBool ("Pressing", false);
		playerRef.NoTurnRight ();
	}
	public void Shoot(){
		shootButtonAnim.SetBool ("Pressing", true);
		playerRef.ShootDown ();
	}

	public void NoShoot(){
		playerRef.ShootUp ();
		shootButtonAnim.SetBool ("Pressing", false);
	}

	/// <summary>
	/// Starts a fresh run or, when continuePlay is set, resumes one. Fresh runs reset score, coins,
	/// ammo, mission and boss counters; continued runs keep them and restart generation through
	/// ContinuePlay.
	/// </summary>
	public void Play(){
		source2.Stop ();
		source.Play ();
		leftTest.SetActive(true);
		rightTest.SetActive (true);
		shootButton.SetActive (true);
		rightButtonAnim.SetBool ("Pressing", false);
		leftButtonAnim.SetBool ("Pressing", false);
		shootButtonAnim.SetBool ("Pressing", false);
		shootAllow = true;
		// Cancels every coroutine left on this component from the previous run, such as flashes,
		// BossBreak or delayed generator starts, before new ones are started below.
		StopAllCoroutines ();

		// A leftover boss is returned to "BossPool" only if it is still active; the reference is
		// cleared in either case.
		if ((bossCarRef != null)) {
			if (bossCarRef.gameObject.activeSelf) {
				TinyPool.Destroy ("BossPool", bossCarRef);
				bossCarRef = null;
			} else {
				bossCarRef = null;
			}
		} else {
			
		}

		gameLogo.enabled = false;
		logoOverlay.enabled = false;

		carGenScript.restartPlay ();
		activateOnce = false;
		transitionAnimator.SetTrigger ("transitiontrigger");
		targetTextObj.SetActive (false);
		if (playerCraterReference != null) {
			playerCraterReference.SetActive (false);
		}

		pauseButton.SetActive (true);

		if (!continuePlay) {
		coinCounter = 0;
		crimeTextCounter = 0;
		}

		homeButton.SetActive (false);
		replayButton.SetActive (false);

		if (!muted) {
		}

		settingsButton.SetActive (false);

		titleOverlay.SetActive (false);
		topOverlay.SetActive (true);

		GameOverOverlay.SetActive (false);
		if (!continuePlay) {
			ammoCounter = 0;
			scoreNum = 0;
		}
		scoreNumText.enabled = true;
		scoreNumText.text = scoreNum.ToString ();
		titleLogo.SetActive (false);
		instaText.enabled = false;
		flashStartText = false;
		weaponIcon.enabled = true;
		fwdCleanerRef.setActiveFlag(false);

		// Trace with the code as written: selection 1 gives shield 3, rate 0.7, damage 50.
		// Hardcore then sets shield 1, rate 0.4, damage 2, and damage finally becomes
		// cannonDamage, e.g. 1 with no upgrades.
		playerSelection = 1;

		copyrightText.enabled = false;
		logoText.enabled = false;
		logoText2.enabled = false;
		logoText3.enabled = false;
		logoText4.enabled = false;

		if (playerSelection == 0) {
			shield = 1;
			fireRate = 0.2f;
			damage = 8;
		} else if (playerSelection == 1) {
			shield = 3;
			fireRate = 0.7f;
			damage = 50;
		} else if (playerSelection == 2) {
			shield = 5;
			fireRate = 1.2f;
			damage = 30;
		}

		if (hardcoreMode) {
			shield = 1;
			fireRate = invokerfast;
			damage = 2;
		}

		damage = cannonDamage;

		// Built before bossCounter is reset and while ammoCounter still holds its kept or zeroed
		// value, so the player starts with that ammo.
		PlayerParams p = new PlayerParams (this.gameObject, carGenerator, pickup2, touchStartText, shield, fireRate, damage, bossStop, doubleShot,ammoCapacity,ammoCounter,turboBoost);

		if (!continuePlay) {
			bossCounter = 0;
		}

		source.PlayOneShot (beginSound);
		playerAlive = true;
		scoreText.enabled = true;

		if (!continuePlay) {
			scoreText.text = "0";
		}

		roadManScript.setSpeed (90.0f);
		lampManScript.setSpeed (90.0f);
		cityManScript.setSpeed (90.0f);
	
		playButton.SetActive (false);
		shopButton.SetActive (false);

		// A fresh run either runs the tutorial start through InitialPlay, or sets bossCounter to 1
		// and starts generation after the GO flash.
		if (!continuePlay) {
			if (firstTimePlaying) {
				StartCoroutine (InitialPlay ());
			} else {
				bossCounter = 1;
				if(firstTimeToday){
					firstTimeToday = false;
					InitialPlayNoTutorial ();
				}else{
					InitialPlayNoTutorial ();
				}

			}
		}

		// The first run after start spawns the player from its pool at a fixed position with a
		// slightly stretched z scale, initialises it with p and hands it to the generator. Later
		// runs after EndGame reuse the existing player.
		if (removeOnce) {
			Vector3 position1 = new Vector3 (-0.5f, -0.26f, -1.0f);
			Vector3 position2 = new Vector3 (-0.5f, -0.26f, 10.0f);
		
			Vector3 playerPos = new Vector3 (1.6f, 0.4f, 15f);

			player = TinyPool.Spawn ("PlayerPool", playerPos, Quaternion.Euler (0, 0, 0), new Vector3 (1.0f, 1.0f, 1.1f));

			playerRef = player.GetComponent<Ferrari> ();

			playerRef.InitPlayer (p);

			carGenScript.PlayerRef (player);

		} else {
			player.GetComponent<Ferrari> ().StartGame ();
		}
			
		testCamScript.enabled = true;

		StartCoroutine (Flash());
	

		// continuePlay is cleared last, after every branch above has read it, so the next Play is
		// a fresh run unless Continue sets it again.
		if (continuePlay) {
			ContinuePlay ();
		}
		continuePlay = false;
	}

	public IEnumerator SwipeAnim(){
		fingerImage.SetActive (true);
		yield return new WaitForSeconds (5.0f);
		fingerImage.SetActive (false);
	}

	public IEnumerator transitionStop(){
		yield return new WaitForSeconds (0.3f);
		transitionImage.SetActive (false);
	}

	/// <summary>
	/// Holds the animator bool for 0.05 s, enough for the transition to pick up the pulse.
	/// </summary>
	public IEnumerator ScoreAnimation(){
		scoreAnim.SetBool ("scorey", true);
		yield return new WaitForSeconds (0.05f);
		scoreAnim.SetBool ("scorey", false);
	}

	public IEnumerator AmmoAnimation(){
		yield return new WaitForSeconds (0.5f);
	}

	/// <summary>
	/// Five on and off blinks of the banner, 0.08 s per phase, about 0.8 s in total.
	/// </summary>
	public IEnumerator DDamageAnimation(){
		ddamageTextImage.enabled = true;
		yield return new WaitForSeconds (0.08f);
		ddamageTextImage.enabled = false;
		yield return new WaitForSeconds (0.08f);
		ddamageTextImage.enabled = true;
		yield return new WaitForSeconds (0.08f);
		ddamageTextImage.enabled = false;
		yield return new WaitForSeconds (0.08f);
		ddamageTextImage.enabled = true;
		yield return new WaitForSeconds (0.08f);
		ddamageTextImage.enabled = false;
		yield return new WaitForSeconds (0.08f);
		ddamageTextImage.enabled = true;
		yield return new WaitForSeconds (0.08f);
		ddamageTextImage.enabled = false;
		yield return new WaitForSeconds (0.08f);
		ddamageTextImage.enabled = true;
		yield return new WaitForSeconds (0.08f);
		ddamageTextImage.enabled = false;
	}

	/// <summary>
	/// Plays the kill sound, then swaps the two coin images every 0.05 s for about 1.5 s, ending
	/// with both hidden.
	/// </summary>
	public IEnumerator CoinAnimation(){
		source2.PlayOneShot (bossDied1);
		coinUp.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUp.enabled = false;
		coinUpWhite.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUpWhite.enabled = false;
		coinUp.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUp.enabled = false;
		coinUpWhite.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUpWhite.enabled = false;
		coinUp.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUp.enabled = false;
		coinUpWhite.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUpWhite.enabled = false;
		coinUp.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUp.enabled = false;
		coinUpWhite.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUpWhite.enabled = false;
		coinUp.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUp.enabled = false;
		coinUpWhite.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUpWhite.enabled = false;
		coinUp.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUp.enabled = false;
		coinUpWhite.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUpWhite.enabled = false;
		coinUp.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUp.enabled = false;
		coinUpWhite.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUpWhite.enabled = false;
		coinUp.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUp.enabled = false;
		coinUpWhite.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUpWhite.enabled = false;
		coinUp.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUp.enabled = false;
		coinUpWhite.enabled = true;
		yield return new WaitForSeconds (0.05f);
		coinUpWhite.enabled = false;
	}

	public void InitialPlayNoTutorial(){
		StartCoroutine (goImageFlash());
	}

	/// <summary>
	/// Shows the tutorial overlay for 6 s, then runs the same GO flash start as a non-tutorial run.
	/// </summary>
	public IEnumerator ShowTutorial(){
		crimeTextObject.enabled = true;
		crimeTextOverlay.SetActive (true);
		yield return new WaitForSeconds (6f);
		crimeTextObject.enabled = false;
		crimeTextOverlay.SetActive (false);
		missionText.enabled = false;
		InitialPlayNoTutorial ();
	}

	/// <summary>
	/// Waits 3.5 s in total, then starts generation in tutorial mode and the 8 s first stage timer.
	/// </summary>
	public IEnumerator InitialPlay(){

		yield return new WaitForSeconds (2.5f);
		yield return new WaitForSeconds (1f);

		carGenerator.SetActive (true);
		StartCoroutine(FirstStage());
		if (!continuePlay) {
			carGenScript.Init (bossCounter, true, bossTypeCreated, bossColourSelected,false);
		} else {
			carGenScript.Init (bossCounter, true, bossTypeCreated, bossColourSelected,false);
		}
	}

	public void carGenReady(){
	}

	public void FuelPickup(){
		scoreNum++;	
		scoreNumText.text = scoreNum.ToString ();
		StartCoroutine (ScoreAnimation ());
	}

	/// <summary>
	/// Example: with capacity 4 and 1 shot left, a pickup leaves 5.
	/// </summary>
	public void AmmoPickup(){
		ammoCounter = ammoCounter + ammoCapacity;
		StartCoroutine (AmmoAnimation ());
	}

	public IEnumerator TimeNormal(float waitTime){
		yield return new WaitForSeconds (waitTime);
		UnityEngine.Time.timeScale = 1.0f;
	}

	/// <summary>
	/// The warning plays only on the step that lands exactly on zero, e.g. 1 to 0; lower values do
	/// not trigger it again.
	/// </summary>
	public void AmmoDown(){
		ammoCounter--;
		if(ammoCounter == 0){
			StartCoroutine (noAmmoFlash ("NO AMMO"));
		}	
	}

	/// <summary>
	/// After 8 s of the tutorial's first stage, FirstStageOver counts it as a passed stage and runs
	/// BossBreak as a boss kill would.
	/// </summary>
	public IEnumerator FirstStage(){
		yield return new WaitForSeconds (8.0f);

		FirstStageOver ();
	}

	private void FirstStageOver(){
		source.PlayOneShot (bossDied3);
		testCamScript.enabled = true;
		StartCoroutine (Flash());
		bossCounter++;
		bossOnScreen = false;
		StartCoroutine(BossBreak());
	}

	/// <summary>
	/// The body runs at most once: after 0.5 s it sets bossTooFar, empties the player's fuel and
	/// ends the game. If bossTooFar is already true when started, nothing happens.
	/// </summary>
	public IEnumerator FuelDown(){
		while (!bossTooFar) {
			yield return new WaitForSeconds (0.5f);
			bossTooFar = true;
			player.GetComponent<Ferrari> ().FuelOut ();
			EndGame (false);
		}
	}

	/// <summary>
	/// The damage button is usable only with at least 10 coins and damage below 100. Example: 25
	/// coins and damage 3 make it interactable.
	/// </summary>
	public void Shop(){
		gameLogo.enabled = false;
		logoOverlay.enabled = false;
		cannonDamageButton.gameObject.SetActive (true);
		if (totalCoins < 10 || cannonDamage >= 100) {
			cannonDamageButton.interactable = false;
		} else {
			cannonDamageButton.interactable = true;
		}
		upgradeText1.enabled = true;
		upgradeText1.text = "cannon damage: " + cannonDamage;
		upgradeText2.enabled = true;
		upgradeText2.text = "ammo capacity: " + ammoCapacity;
		shopCoins.enabled = true;
		shopCoins.text = "money: " + totalCoins;
		shopDamage.enabled = true;
		shopDamage.text = "cannon damage: " + cannonDamage;
		settingsButton.SetActive(false);
		titleOverlay.SetActive(false);
		GameOverOverlay.SetActive(false);
		titleLogo.SetActive (false);
		instaText.enabled = false;
		copyrightText.enabled = false;
		logoText.enabled = false;
		logoText2.enabled = false;
		logoText3.enabled = false;
		logoText4.enabled = false;
		playButton.SetActive (false);
		shopButton.SetActive (false);
		shopOverlay.SetActive(true);
		shopText.enabled = true;
		backButton.SetActive(true);
		scoreText.enabled = false;
	}

	/// <summary>
	/// Adds 2 capacity, deducts 10 coins and saves both at once. Example: 20 coins and capacity 4
	/// become 10 coins and capacity 6. Only cannonDamageButton is toggled here.
	/// </summary>
	public void BuyAmmoCapacity(){
		ammoCapacity = ammoCapacity + 2;
		PlayerPrefs.SetInt("ammoCapacity",ammoCapacity);
		if (totalCoins >= 10 && ammoCapacity >= 50) {
		}
		totalCoins -= 10;
		PlayerPrefs.SetInt ("coins", totalCoins);
		shopCoins.text = "money: " + totalCoins;
		upgradeText2.text = "ammo capacity: " + ammoCapacity;
		if(totalCoins < 10 ){
			cannonDamageButton.interactable = false;
		}
	}

	/// <summary>
	/// Saves the purchase and deducts 1 coin. doubleShot is derived from the saved value only in
	/// Start.
	/// </summary>
	public void BuyDualShot(){
		dualShotBought = 1;
		PlayerPrefs.SetInt ("dualShot", 1);
		totalCoins -= 1;
		PlayerPrefs.SetInt ("coins", totalCoins);
		shopCoins.text = "money: " + totalCoins;
		if(totalCoins < 1 ){
			cannonDamageButton.interactable = false;
		}
	}

	/// <summary>
	/// Example: 25 coins and damage 1 become 15 coins and damage 2; 15 - 10 is not negative, so the
	/// button stays active. The next purchase leaves 5 coins and disables it.
	/// </summary>
	public void BuyCannonDamage(){	
		source.PlayOneShot (pickupSound);
		cannonDamage++;
		PlayerPrefs.SetInt ("cannonDamage", cannonDamage);
		if (totalCoins < 10 || cannonDamage >= 100) {
			cannonDamageButton.interactable = false;
		}
		upgradeText1.text = "cannon damage: " + cannonDamage;
		totalCoins -= 10;
		PlayerPrefs.SetInt ("coins", totalCoins);
		shopCoins.text = "money: " + totalCoins;	
		shopDamage.text = "cannon damage: " + cannonDamage;
		if((totalCoins - 10) < 0 ){
			cannonDamageButton.interactable = false;
		}	
	}

	/// <summary>
	/// Each purchase adds 0.01 boost for 5 coins, e.g. 0.18 becomes 0.19. The new value reaches the
	/// player only in PlayerParams built by a later Play.
	/// </summary>
	public void BuyBoost(){
		turboBoost += 0.01f;
		PlayerPrefs.SetFloat ("turboBoost", turboBoost);
		totalCoins -= 5;
		PlayerPrefs.SetInt ("coins", totalCoins);
		shopCoins.text = "money: " + totalCoins;
		if(totalCoins < 10 ){
			cannonDamageButton.interactable = false;
		}
	}

	/// <summary>
	/// Leaves the shop or settings screen and restores the title screen elements those screens
	/// hide.
	/// </summary>
	public void Back(){
		gameLogo.enabled = true;
		logoOverlay.enabled = true;
		shinez.SetActive (true);
		cannonDamageButton.gameObject.SetActive (false);
		upgradeText1.enabled = false;
		upgradeText2.enabled = false;
		shopCoins.enabled = false;
		shopDamage.enabled = false;
		muteText.enabled = false;
		fullCredits.enabled = false;
		muteButton.SetActive (false);
		creditsText.enabled = false;
		settingsText.enabled = false;
		settingsButton.SetActive(true);
		shopText.enabled = false;
		titleLogo.SetActive (true);
		copyrightText.enabled = true;
		logoText.enabled = true;
		logoText2.enabled = true;
		logoText3.enabled = true;
		logoText4.enabled = true;
		playButton.SetActive (true);
		shopButton.SetActive (true);
		shopOverlay.SetActive(false);
		backButton.SetActive(false);
	}

	/// <summary>
	/// Called by the boss when it appears. Clearing bossTooFar lets FuelDown act again for this
	/// boss.
	/// </summary>
	public void GetBossReference(GameObject boss){
		bossCarRef = boss;
		bossRefGot = true;
		bossTooFar = false;
	}

	public void SettingsButton(){
		gameLogo.enabled = false;
		logoOverlay.enabled = false;
		muteText.enabled = true;
		muteButton.SetActive (true);
		creditsText.enabled = true;
		settingsButton.SetActive(false);
		settingsText.enabled = true;
		backButton.SetActive(true);
		titleOverlay.SetActive(false);
		GameOverOverlay.SetActive (false);
		titleLogo.SetActive (false);
		instaText.enabled = false;
		copyrightText.enabled = false;
		logoText.enabled = false;
		logoText2.enabled = false;
		logoText3.enabled = false;
		logoText4.enabled = false;
		playButton.SetActive (false);
		shopButton.SetActive (false);
		shopOverlay.SetActive(true);
		scoreText.enabled = false;
		fullCredits.enabled = true;
	}

	/// <summary>
	/// Returns from game over to the title: switches the music back and slows the scrolling
	/// background to 40.
	/// </summary>
	public void HomeButton(){
		source.Stop ();

		if(diedAmount >= 4){
			diedAmount = 0;
		}
		homeButton.SetActive (false);
		playButton.SetActive (true);
		shopButton.SetActive (true);
		settingsButton.SetActive (true);
		topOverlay.SetActive (false);
		GameOverOverlay.SetActive(false);
		gameLogo.enabled = true;
		logoOverlay.enabled = true;
		scoreNumText.enabled = false;
		roadManScript.setSpeed (40.0f);
		lampManScript.setSpeed (40.0f);
		cityManScript.setSpeed (40.0f);
		if (playerCraterReference != null) {
			playerCraterReference.SetActive (false);
		}
		source2.Play ();
	}

	public void BossCreatedSpecs(int type, int colorSelection){
		bossTypeCreated = type;
		bossColourSelected = colorSelection;
	}

	/// <summary>
	/// Plays the death sound and hides the touch controls; the full teardown happens in PlayerDied.
	/// </summary>
	public void CrashOut(){
		source.PlayOneShot (playerDied);
		leftTest.SetActive (false);
		rightTest.SetActive (false);
		shootButton.SetActive (false);
	}

	public void GameFinished(){
		PlayerDied (1);
	}

	/// <summary>
	/// Tears down a run. It releases held inputs, stops all coroutines, resets the speed tiers,
	/// saves the best score, decides the continue offer and returns the player to its pool. Code 1
	/// and code 2 set their messages; other codes leave the previous text.
	/// </summary>
	public void PlayerDied(int code){
		ddamageTextImage.enabled = false;

		leftTest.SetActive (false);
		rightTest.SetActive (false);
		leftButton.SetActive (false);
		rightButton.SetActive (false);
		shootButton.SetActive (false);

		// Releases turn and shoot on the player before it is pooled, so a button held at death
		// does not carry into the next run.
		rightButtonAnim.SetBool ("Pressing", false);
		playerRef.NoTurnRight ();

		leftButtonAnim.SetBool ("Pressing", false);
		playerRef.NoTurnLeft ();

		playerRef.ShootUp ();
		shootButtonAnim.SetBool ("Pressing", false);

		targetTextObj.SetActive (false);

		fwdCleanerRef.setActiveFlag (true);

		StopAllCoroutines ();

		DoubleDamageOff ();

		coinUp.enabled = false;
		coinUpWhite.enabled = false;

		running = false;

		nearText.enabled = false;

		transitionAnimator.SetTrigger ("transitiontrigger");

		speedUpText.SetActive (false);

		BossSpeedReset ();

		trafficSpeed = trafficmedium;

		diedAmount++;
		if(diedAmount >= 2){
		}

		pauseButton.SetActive (false);

		homeButton.SetActive (true);
		replayButton.SetActive (true);


		nearMiss.enabled = false;
		scoreAnim.SetBool ("scorey", false);

		StopAllCoroutines();

		// Example: best 12 and score 15 save 15, and both labels show 15. A score equal to best
		// saves nothing.
		int best = PlayerPrefs.GetInt ("best");
		if (scoreNum > best) {
			PlayerPrefs.SetInt ("best", scoreNum);
		} 
		currentScore.text = "score: " + scoreNum.ToString();
		bestScore.text = "best: " + PlayerPrefs.GetInt ("best").ToString ();

		//raise score board and gameover

		GameOverOverlay.SetActive(true);

		// First-time players never see continue. Others see it only when bossCounter is above 1
		// and no ad was used this run.
		if(firstTimePlaying){
			continueWatchAd.SetActive (false);
		}else{
			continueWatchAd.SetActive(true);
			if(bossCounter > 1){
				continueWatchAd.SetActive (true);
			}else{
				continueWatchAd.SetActive (false);
			}
			if(watchedAd){
				continueWatchAd.SetActive (false);
			}
		}

		if (code == 1) {
			touchStartText.text = "Nice crash..";
		} else if (code == 2) {
			touchStartText.text = "Avoid grenades";
		} 
		touchStartText.fontSize = 30;

		touchStartText.enabled = true;

		shake = true;
		pickup2.SetActive (false);
		playerAlive = false;
		roadManScript.setSpeed (1.0f);
		lampManScript.setSpeed (1.0f);
		cityManScript.setSpeed (1.0f);
		// Relies on player being the object spawned from "PlayerPool" in Play.
		TinyPool.Destroy ("PlayerPool", player);
		carGenScript.resetCounter ();
		weaponIcon.enabled = false;
		weaponIcon.sprite = singleBullet;
		testCamScript.enabled = false;
		watchedAd = false;
	}

	public void PlayerCraterReference(GameObject crater){
		playerCraterReference = crater;
	}

	public IEnumerator GameOverMusic(){
		yield return new WaitForSeconds (0.3f);
		source.PlayOneShot (gameOverSound);
	}

	/// <summary>
	/// Stops all coroutines and generation and sends active traffic away. The boss drives off only
	/// when it is on screen and its reference is set.
	/// </summary>
	public void BossAway(){
		crosshairUI.enabled = false;
		StopAllCoroutines ();
		crimeTextObject.enabled = false;
		crimeTextOverlay.SetActive (false);
		carGenerator.SetActive (false);
		for(int i=0; i < pooledTraffic.Count;i++){
			GameObject g = (GameObject) pooledTraffic[i];
			if(g.activeSelf){
				g.GetComponent<Traffic> ().driveAway ();
			}
		}

		if (bossOnScreen) {
			if (bossCarRef != null) {
				bossCarRef.GetComponent<BossCar2> ().driveAway ();
			}
			bossOnScreen = false;
			carPassScript.BossOff ();

		}
	}

	public void NadeXplod(){
		shake = true;
	}

	public void ShakeCam(){
		shake = true;
	}

	public void FatBossText(){
		StartCoroutine (FatBossTextShow());
	}

	/// <summary>
	/// Gives 500 ammo for the area boss fight.
	/// </summary>
	public void FatBossMade(){
		ammoCounter = 500;
		playerRef.FatBoss ();
	}

	/// <summary>
	/// Sets ammo to 10. When the fight was the tutorial's, it clears first-time mode and saves
	/// "first" as 1, so the next Start reads it.
	/// </summary>
	public void FatBossDied(bool tutorial){
		if (tutorial) {
			firstTimePlaying = false;
			PlayerPrefs.SetInt ("first",1);
		}
		ammoCounter = 0;
		ammoCounter = 10;
		playerRef.FatBossDied ();
	}

	public IEnumerator FatBossTextShow(){
		touchStartText.text = "AREA BOSS!!";
		touchStartText.enabled = true;
		yield return new WaitForSeconds (0.3f);
		touchStartText.enabled = false;
		yield return new WaitForSeconds (0.3f);
		touchStartText.enabled = true;
		yield return new WaitForSeconds (0.3f);
		touchStartText.enabled = false;
		yield return new WaitForSeconds (0.3f);
		touchStartText.enabled = true;
		yield return new WaitForSeconds (0.3f);
		touchStartText.enabled = false;
	}

	/// <summary>
	/// Time scale 0 also freezes every WaitForSeconds coroutine here, so timed flashes and delays
	/// resume only after unpausing.
	/// </summary>
	public void PauseIt(){
		if (isPaused) {
			UnityEngine.Time.timeScale = 1;
			isPaused = false;
			playerRef.PausePlayer();
		} else {
			UnityEngine.Time.timeScale = 0;
			isPaused = true;
			playerRef.PausePlayer();
		}
	}


	/// <summary>
	/// bossInstakill is set before BossDied so that BossDied skips BossKilledShow; BossDied clears
	/// it again.
	/// </summary>
	public void BossDiedInstaKill(){
		StartCoroutine(instakillText());
		bossInstakill = true;
		BossDied (new Vector3(0.0f,0.0f,0.0f));
	}

	/// <summary>
	/// Adds a point and 5 saved coins, counts a boss stage and restarts generation through
	/// BossBreak. It also flashes, shakes and clears the target marker so the next boss gets a
	/// fresh one. bossPosition is not read.
	/// </summary>
	public void BossDied(Vector3 bossPosition){
		scoreNum++;
		scoreNumText.text = scoreNum.ToString ();
		StartCoroutine (ScoreAnimation ());
		StartCoroutine (CoinAnimation ());
		totalCoins += 5;
		PlayerPrefs.SetInt ("coins", totalCoins);
		StartCoroutine (Flash());
		if(crosshairRedFlash != null){
			StopCoroutine (crosshairRedFlash);
		}
		targetTextObj.GetComponent<Image> ().color = targetWhite;
		activateOnce = false;
		targetTextObj.SetActive (false);
		if (!shake) {
			shake = true;
		}

		bossCounter++;
		scoreText.text = string.Empty + bossCounter;
		StartCoroutine(BossBreak());

		source.PlayOneShot (bossDied3);
		testCamScript.enabled = true;
		StartCoroutine (Flash());

		shake = true;
		bossOnScreen = false;
		source.PlayOneShot (bossExplode);
		if(playerAlive){
			player.GetComponent<Ferrari> ().BossDestroyed ();
		}
		if (!bossInstakill) {
			if (playerAlive) {
				if (firstTimePlaying) {
					StartCoroutine (BossKilledShow (true));
				} else {
					StartCoroutine (BossKilledShow (false));
				}
			}
		}
		bossInstakill = false;
	}

	/// <summary>
	/// coinsToSpawn ends as 1, so one UI coin spawns from "coinUIPool", followed by 0.3 s of waits.
	/// </summary>
	public IEnumerator GetCoins(Vector3 bossLocation){
		int coinsToSpawn = UnityEngine.Random.Range (1, 4);
		coinsToSpawn = 1;
		for (int i = 0; i < coinsToSpawn; i++) {
			TinyPool.Spawn ("coinUIPool", bossLocation, Quaternion.identity, new Vector3 (1, 1, 1));
			yield return new WaitForSeconds (0.2f);
		}
		yield return new WaitForSeconds (0.1f);
	}

	public IEnumerator coinHide(){
		yield return new WaitForSeconds (0.8f);
		coinUI.SetActive (false);
	}

	/// <summary>
	/// Blinks the banner 18 times at 0.02 s per phase, about 0.72 s, and leaves it hidden.
	/// </summary>
	public IEnumerator GotHim(){
		int i = 0;
		while (i < 18) {
			yield return new WaitForSeconds (0.02f);
			bossKilledText.gameObject.SetActive (false);
			yield return new WaitForSeconds (0.02f);
			bossKilledText.gameObject.SetActive (true);
			i++;
		}
		yield return new WaitForSeconds (0.02f);
		bossKilledText.gameObject.SetActive (false);
	}

	public void BossPositioned(){
		running = true;
	}

	/// <summary>
	/// Pauses generation between bosses. After 0.5 s, tutorial runs with fewer than six messages
	/// shown also wait for CrimeTextShow to finish. If crimeTextFinished is still true from an
	/// earlier message, the wait passes at once.
	/// </summary>
	public IEnumerator BossBreak(){
		running = false;
		carGenerator.SetActive (false);

		yield return new WaitForSeconds (0.5f);

		if(firstTimePlaying && crimeTextCounter < 6){
			yield return new WaitUntil (() => crimeTextFinished == true);
		}

		carGenerator.SetActive (true);

		carGenScript.Init (bossCounter,firstTimePlaying,bossTypeCreated,bossColourSelected,false);
	}

	/// <summary>
	/// Keeps the generator off for 10 s in scaled time before turning it back on.
	/// </summary>
	public IEnumerator LotsOfCars(){
		carGenerator.SetActive (false);
		yield return new WaitForSeconds (5f);
		yield return new WaitForSeconds (5f);
		carGenerator.SetActive (true);
	}

	public IEnumerator WinningSlide(){
		yield return new WaitForSeconds (1.0f);
		winSlide.SetActive (true);
		winText.enabled = true;
	}

	/// <summary>
	/// Shakes, drops the score font to 30 once the score reaches 90000, and restarts the combo
	/// window for Update.
	/// </summary>
	public void BossHit(){
		if (!shake) {
			shake = true;
		}

		if (scoreNumText.fontSize > 30 && (scoreNum + 10000) >= 100000) {
			scoreNumText.fontSize = 30;
		}

		comboCountTimer = true;
		comboCounter++;
		comboTime = COMBO_TIMER;

		source.PlayOneShot (newBossHit);
	}

	public void ShootShake(){
		if(!shake){
			shake = true;
		}
	}

	/// <summary>
	/// Blinks the marker three times, then hides it for 1 s, forever, until coroutines are stopped.
	/// </summary>
	public IEnumerator flashTargetText(){
		while (true) {
			yield return new WaitForSeconds (0.3f);
			targetTextObj.SetActive (false);
			yield return new WaitForSeconds (0.3f);
			targetTextObj.SetActive (true);
			yield return new WaitForSeconds (0.3f);
			targetTextObj.SetActive (false);
			yield return new WaitForSeconds (0.3f);
			targetTextObj.SetActive (true);
			yield return new WaitForSeconds (0.3f);
			targetTextObj.SetActive (false);
			yield return new WaitForSeconds (0.3f);
			targetTextObj.SetActive (true);
			yield return new WaitForSeconds (0.3f);
			targetTextObj.SetActive (false);
			yield return new WaitForSeconds (1.0f);
		}
	}

	public IEnumerator instakillText(){
		source.PlayOneShot (instakillSound);
		instaText.text = "INSTAKILL!!!";
		instaText.color = Color.red;
		instaText.enabled = true;
		yield return new WaitForSeconds (0.1f);
		instaText.color = Color.white;
		yield return new WaitForSeconds (0.1f);
		instaText.color = Color.red;
		yield return new WaitForSeconds (0.1f);
		instaText.color = Color.white;
		instaText.enabled = false;
	}

	public IEnumerator BossDiedText(){
		instaText.text = "DESTROYED!";
		instaText.enabled = true;
		yield return new WaitForSeconds (1.2f);
		instaText.enabled = false;
	}

	/// <summary>
	/// Rechecked only once per 0.6 s cycle, so clearing flashStartText in Play ends the loop after
	/// the current cycle.
	/// </summary>
	public IEnumerator touchTextFlash(){
		while (flashStartText) {
			touchStartText.enabled = false;
			yield return new WaitForSeconds (0.3f);
			touchStartText.enabled = true;
			yield return new WaitForSeconds (0.3f);
			touchStartText.enabled = false;
		}
	}

	/// <summary>
	/// Five GO blinks of 0.55 s each, about 2.75 s, then starts generation in non-tutorial mode.
	/// </summary>
	public IEnumerator goImageFlash(){
		goImage.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		goImage.SetActive (false);
		yield return new WaitForSeconds (0.25f);
		goImage.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		goImage.SetActive (false);
		yield return new WaitForSeconds (0.25f);
		goImage.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		goImage.SetActive (false);
		yield return new WaitForSeconds (0.25f);
		goImage.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		goImage.SetActive (false);
		yield return new WaitForSeconds (0.25f);
		goImage.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		goImage.SetActive (false);
		yield return new WaitForSeconds (0.25f);
		carGenerator.SetActive (true);
		carGenScript.Init (bossCounter,false,bossTypeCreated,bossColourSelected,false);

	}

	public IEnumerator goTextFlash(string textToShow){
		nearText.text = textToShow;
		nearText.enabled = true;
		yield return new WaitForSeconds (0.25f);
		nearText.enabled = false;
		yield return new WaitForSeconds (0.25f);
		nearText.enabled = true;
		yield return new WaitForSeconds (0.25f);
		nearText.enabled = false;
		yield return new WaitForSeconds (0.25f);
		nearText.enabled = true;
		yield return new WaitForSeconds (0.25f);
		nearText.enabled = false;
	}

	/// <summary>
	/// Shows the text four times with 0.22 s on and 0.05 s off, playing the warning sound three
	/// times.
	/// </summary>
	public IEnumerator noAmmoFlash(string textToShow){
		nearText.text = textToShow;
		source.PlayOneShot (noAmmoSound);
		nearText.enabled = true;
		yield return new WaitForSeconds (0.22f);
		nearText.enabled = false;
		source.PlayOneShot (noAmmoSound);
		yield return new WaitForSeconds (0.05f);
		nearText.enabled = true;
		yield return new WaitForSeconds (0.22f);
		source.PlayOneShot (noAmmoSound);
		nearText.enabled = false;
		yield return new WaitForSeconds (0.05f);
		nearText.enabled = true;
		yield return new WaitForSeconds (0.22f);
		nearText.enabled = false;
		yield return new WaitForSeconds (0.05f);
		nearText.enabled = true;
		yield return new WaitForSeconds (0.22f);
		nearText.enabled = false;
	}
		
	/// <summary>
	/// Ends a dual shot after 10 s, telling the player only if it is still alive.
	/// </summary>
	public IEnumerator DualShotStop(){
		yield return new WaitForSeconds (10.0f);
		dualShot = false;
		if (playerAlive) {
			player.GetComponent<Ferrari> ().DualShotStop ();
		}
	}

	/// <summary>
	/// Callers enable the screen overlay first; this turns it off 0.1 s later, giving a brief
	/// flash.
	/// </summary>
	public IEnumerator Flash(){
		yield return new WaitForSeconds (0.1f);
		testCamScript.enabled = false;
	}

	public int CurrentMission(){
		return crimeTextCounter;
	}

	/// <summary>
	/// The label uses the counter before it wraps. When the counter equals 6 it wraps to 1, so the
	/// first message shows only once. Time scale drops to 0.4 while waiting 1.8 scaled seconds,
	/// about 4.5 real seconds.
	/// </summary>
	public IEnumerator CrimeTextShow(){
		crimeTextFinished = false;
		missionText.enabled = true;
		missionText.text = "Tutorial "+(crimeTextCounter+1);
		if(crimeTextCounter == 0){
			AmmoPickupShow.enabled = true;
		}else{
			AmmoPickupShow.enabled = false;
		}
		if(crimeTextCounter == crimeText.Length){
			crimeTextCounter = 1;
		}
		source.PlayOneShot (radiostatic);
		crimeTextObject.text = crimeText [crimeTextCounter];
		crimeTextCounter++;
		crimeTextObject.enabled = true;
		crimeTextOverlay.SetActive (true);
		UnityEngine.Time.timeScale = invokerfast;
		yield return new WaitForSeconds (1.8f);
		UnityEngine.Time.timeScale = 1.0f;
		yield return new WaitForSeconds (0.1f);
		crimeTextObject.enabled = false;
		crimeTextOverlay.SetActive (false);
		missionText.enabled = false;
		
		crimeTextFinished = true;
	}

	public IEnumerator SpeedingUpText(){
		speedUpText.SetActive(true);
		yield return new WaitForSeconds (0.5f);
		speedUpText.SetActive(false);
	}

	public IEnumerator BossKilledShow(bool tutorialFinish){
		yield return new WaitForSeconds (1.0f);
	}
		
	public int getSpeed(){
		return trafficSpeed;
	}

	public void slowTime(){
		roadManScript.setSpeed (1.0f);
	}

	public void normalTime(){
		roadManScript.setSpeed (1.0f);
	}

	/// <summary>
	/// The first boss, while bossCounter is still 0, is not marked as on screen, so BossAway leaves
	/// it alone.
	/// </summary>
	public void BossCreated(){
		if(bossCounter > 0){
			bossOnScreen = true;
		}
	}

	public void StartTarget(){
	}

	private void FlashInvoke(){
	}

	/// <summary>
	/// Cancels every coroutine on this component, including flashes and delayed generator starts.
	/// </summary>
	public void BossFlip(){
		StopAllCoroutines ();
	}

	/// <summary>
	/// Saves the choice under "playerCar"; Play assigns its own value to playerSelection.
	/// </summary>
	public void carSelection(int car){
		playerSelection = car;
		PlayerPrefs.SetInt ("playerCar", playerSelection);
	}

}
