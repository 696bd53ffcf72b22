using UnityEngine;

// used to store stats for the enemy team (CPU)
public static class EnemyTeam {
	public static string name;
	public static Texture playerTextures;
	public static float speed = 7;
	public static float attack = 1;
	public static float viewBallDistance = 4;
	public static float anticipateDistance = 2;
	public static float calculationCooldown = 0.4f;	//Cooldown between calculations of movement by the AI
	
	/// <summary>
	/// Copies a Team into the CPU slots. calculationCooldown is not part of Team, so it keeps its
	/// own value.
	/// </summary>
	public static void SetStats(Team newstats){
		name = newstats.name;
		speed = newstats.speed;
		attack = newstats.attack;
		playerTextures = newstats.playerTextures;
		anticipateDistance = newstats.AI_anticipation;
		viewBallDistance = newstats.AI_viewDistance;
	}
}
