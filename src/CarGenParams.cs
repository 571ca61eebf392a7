/*
 * Bundles the scene references CarGenerator needs: the game manager and CarPass objects and
 * scripts, plus the boss stop. GetRefs copies them all in one call, and the values are fixed at
 * construction.
 */
using UnityEngine;

public class CarGenParams  {

	private GameObject gameManager;
	private GameObject carPass;
	private GameManager gameManScript;
	private CarPass carPassScript;
	private GameObject bossStop;

	public CarGenParams(GameObject gameMan, GameObject carP, GameManager gms, CarPass cps, GameObject bossS){
		gameManager = gameMan;
		carPass = carP;
		gameManScript = gms;
		carPassScript = cps;
		bossStop = bossS;
	}

	public GameObject getGameMan(){
		return gameManager;
	}

	public GameObject getCarPass(){
		return carPass;
	}

	public GameManager getGameManScript(){
		return gameManScript;
	}

	public CarPass getCarPassScript(){
		return carPassScript;
	}

	public GameObject getBossStop(){
		return bossStop;
	}





}
