/*
 * Oscillates a body vertically: each physics step starts a coroutine that waits the delay, then
 * sets vertical velocity to plus or minus speed and flips direction.
 */
using UnityEngine;
using System.Collections;

public class movementHautBas : MonoBehaviour {

	private Rigidbody2D rigid;
	public  float speed = 3;
	private bool haut = true;
	public  float time = 0.5f;

	void Start (){
		rigid = GetComponent<Rigidbody2D>();
	}
		
	void FixedUpdate(){
		if(haut){
			StartCoroutine(Haut());
		}
		else{
			StartCoroutine(Bas());
		}
	}

	IEnumerator Haut (){
		yield return new WaitForSeconds(time);
		rigid.velocity = new Vector2(0, speed);
		// Later steps then start the opposite coroutine.
		haut = false;
	}

	IEnumerator Bas (){
		yield return new WaitForSeconds(time);
		rigid.velocity = new Vector2(0, -speed);
		haut = true;
	}
	IEnumerator Pause (){
		yield return new WaitForSeconds(time);
	}
}
