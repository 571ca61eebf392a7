using UnityEngine;

/// <summary>
/// The later bosses' bomb: flies like a Nade, but touching the player's car ends the run.
/// </summary>
public class Molotov : Nade {

	protected override void HitPlayer (){
		playerScript.ExplodeByNade ();
	}

	protected override string PoolName (){
		return "MolotovPool";
	}
}
