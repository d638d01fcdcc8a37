/*
 * Answers damage messages by only playing a hit sound; no health is lost.
 */
using UnityEngine;

public class Indestructable : MonoBehaviour {
	
	public AudioClip hitSound;
	
	private void DoDamage(float amt){
		GameAudio.playEffect(hitSound);
	}
}
