/*
 * Holds everything a new boss needs: counter, HP, damage, tutorial and fat flags, its texture, and
 * the player, game manager and CarPass objects with their scripts. CarGenerator builds one per
 * boss, and each value is read through its own getter. There are no setters, so a boss's values
 * stay as they were when it was created.
 */
using UnityEngine;

public class BossParams  {

	private int hp;
	private int damage;
	private GameObject playerObject;
	private GameObject gameManagerObject;
	private GameObject carPassObject;
	private GameManager gameManScript;
	private CarPass carPassScript;
	private Texture bossTexture;
	private bool fatBoss;
	private int counter;
	private bool tutorial;

	/// <summary>
	/// Argument order is counter, HP, damage, which is not the field order; CarGenerator passes
	/// counter times 10 as HP.
	/// </summary>
	public BossParams(int setCounter, int setHP, int setDamage, GameObject aPlayer, GameObject aGameMan, GameObject aCarPass, GameManager gmS, CarPass cpS, Texture ts, bool fb, bool isTutorial){
		hp = setHP;
		damage = setDamage;
		playerObject = aPlayer;
		gameManagerObject = aGameMan;
		carPassObject = aCarPass;
		gameManScript = gmS;
		carPassScript = cpS;
		bossTexture = ts;
		fatBoss = fb;
		counter = setCounter;
		tutorial = isTutorial;
	}

	public bool getTutorial(){
		return tutorial;
	}

	public int getCounter(){
		return counter;
	}

	public int getHP(){
		return hp;
	}

	public int getDamage(){
		return damage;
	}

	public GameObject getPlayer(){
		return playerObject;
	}

	public GameObject getGameMan(){
		return gameManagerObject;
	}

	public GameObject getCarPass(){
		return carPassObject;
	}

	public GameManager getGameScript(){
		return gameManScript;
	}

	public CarPass getCarPassScript(){
		return carPassScript;
	}

	public Texture getTexture(){
		return bossTexture;
	}

	public bool getFatBoss(){
		return fatBoss;
	}

}
