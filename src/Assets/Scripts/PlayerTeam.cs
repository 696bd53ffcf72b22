/*
 * Static stats of the player's team, overwritten by SetStats from a chosen Team record before a
 * match scene loads.
 */
using UnityEngine;

public static class PlayerTeam { 
	
	public static string name;
	public static Texture playerTextures;
	public static float speed = 7;
	public static float attack = 1;
	
	public static void SetStats(Team newstats){
		name = newstats.name;
		speed = newstats.speed;
		attack = newstats.attack;
		playerTextures = newstats.playerTextures;
	}
}
