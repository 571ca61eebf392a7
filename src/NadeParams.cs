using UnityEngine;

/// <summary>
/// Carries a throw from a boss's throwNade into Nade.Throw: the throw direction and the scripts
/// the bomb reports to.
/// </summary>
public class NadeParams  {

	private float side;
	private float up;
	private float back;
	private GameObject gameManager;
	private GameManager gameManScript;
	private Ferrari playerScript;

	public NadeParams(float setSide, float setUp, float setBack, GameObject gameMan, GameManager gms, Ferrari ps){
		side = setSide;
		up = setUp;
		back = setBack;
		gameManager = gameMan;
		gameManScript = gms;
		playerScript = ps;
	}

	public float getSide(){
		return side;
	}

	public float getUp(){
		return up;
	}

	public float getBack(){
		return back;
	}

	public GameManager getGameManScript(){
		return gameManScript;
	}

	public Ferrari getPlayerScript(){
		return playerScript;
	}

}
