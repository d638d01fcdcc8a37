/*
 * Holds an obstacle's spacing buffers, its spawn weight and its damage per sector.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {
	
	public float leadBuffer = 6f;
	public float tailBuffer = 2f;
	public float spawnWeight = 1f;
	public float[] damage = { 1f, 2f };
	
	public AudioClip passSound;
	

	// Use this for initialization
	void Start () {
	
	}
	
	public float getDamage(){
		float dmg = 0f;
		// For example, with damage {1, 2}, sector 0 deals 1 and sector 3 reuses the last entry, 2;
		// an empty array deals 0.
		if(damage.Length > 0){
			if(GameState.sector < damage.Length){
				dmg = damage[GameState.sector];
			}else{
				dmg = damage[damage.Length - 1];
			}
		}
		
		return dmg;
	}
	
	private void PassShip(){
		GameAudio.playEffect(passSound);
	}
}
