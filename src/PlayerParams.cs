/*
 * Holds twelve run settings in private fields written only by the constructor, and hands most of
 * them back through getters unchanged and unchecked, so a null banner or a zero count reaches the
 * reader exactly as passed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bundles the run settings that GameManager.Play hands to Ferrari.InitPlayer.
/// </summary>
public class PlayerParams  {

	private GameObject gameManager;
	private GameObject carGenerator;
	private GameObject pickupBanner;
	private Text pickupBannerText;
	private int shield;
	private float fireRate;
	private int damage;
	private GameObject bossStop;
	private bool doubleShot;
	/// <summary>
	/// Capacity and count are stored separately; this class keeps no relation between them.
	/// </summary>
	private int ammoCapacity;
	private int ammoCount;
	private float turboBoost;

	/// <summary>
	/// Argument order matters: it follows the call in GameManager.Play.
	/// </summary>
	public PlayerParams(GameObject gameMan, GameObject carGen, GameObject banner, Text bannerText, int setShield, float setFireRate, int setDamage, GameObject bossS, bool dShot, int ammoCap, int ammoC, float boost){
		gameManager = gameMan;
		carGenerator = carGen;
		pickupBanner = banner;
		pickupBannerText = bannerText;
		shield = setShield;
		fireRate = setFireRate;
		damage = setDamage;
		bossStop = bossS;
		doubleShot = dShot;
		ammoCapacity = ammoCap;
		ammoCount = ammoC;
		turboBoost = boost;
	}

	public bool getDoubleShot(){
		return doubleShot;
	}

	public int getAmmoCapacity(){
		return ammoCapacity;
	}

	public int getAmmoCount(){
		return ammoCount;
	}

	public GameObject getPickupBanner(){
		return pickupBanner;
	}

	/// <summary>
	/// Gives back the same Text object that was passed in as bannerText.
	/// </summary>
	public Text returnPickupBannerText(){
		return pickupBannerText;
	}

	public int getShield(){
		return shield;
	}

	public float getFireRate(){
		return fireRate;
	}

	public int getDamage(){
		return damage;
	}

	public float getTurboBoost(){
		return turboBoost;
	}

	public GameObject getBossStop(){
		return bossStop;
	}

}
