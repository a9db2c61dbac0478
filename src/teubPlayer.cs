/*
 * Drives the player body: on Android a touch on the right or left half of the screen pushes it
 * sideways, elsewhere the arrow keys do, and it bounces up on its own whenever a small area at
 * GroundCheck1 overlaps ground_layers. Update copies the walking flags and the static isCapote
 * into animator parameters. An "outch" trigger reloads the level and counts a death unless
 * isCapote is set, in which case isCapote clears after 0.3 s instead; "Finish" loads the menu and
 * destroys the soundtrack object. returnVec exposes the position statically.
 */
using UnityEngine;
using System.Collections;

public class teubPlayer : MonoBehaviour {

	public static Animator animator = null;
	private bool marche;
	private bool isMarcheGauche;
	private Rigidbody2D rigid;
	public  static Transform trans;
	public  Transform GroundCheck1;
	public  LayerMask ground_layers;
	private bool   grounded;
	private Touch touch;
	private static int dead;
	private static int leveling;
	public static bool isCapote;
	private AudioSource[] audio;
	private AudioSource audio1;
	private AudioSource audio2;
	
	private float speed = 20f;
	public  int jumpPower = 90;
	public  int jumpDown = 20;

	void Start (){
		rigid = GetComponent<Rigidbody2D>();
		animator = GetComponent<Animator> ();
		trans = GetComponent<Transform> ();
		audio = GetComponents<AudioSource>();
		// Needs at least two AudioSource components: the first plays on ground contact, the second
		// when a hit is absorbed.
		audio1 = audio[0];
		audio2 = audio[1];
		Debug.Log (PlayerPrefs.GetInt ("leTime" + Application.loadedLevel));
	}

	void Update(){

		if(Input.touchCount > 0){
			// A touch exactly at Screen.width / 2 matches neither branch, so the flags keep their
			// previous values.
			if(Input.GetTouch(0).position.x >  Screen.width / 2){
				marche = true;
				isMarcheGauche = false;
				if (Input.GetMouseButtonUp (0)) {
					marche = false;
					isMarcheGauche = false;
				}
			} else if(Input.GetTouch(0).position.x < Screen.width / 2){
				marche = false;
				isMarcheGauche = true;
				if (Input.GetMouseButtonUp (0)) {
					marche = false;
					isMarcheGauche = false;
				}
			}
		}

		animator.SetBool ("isCapote", isCapote);

		animator.SetBool ("isMarche", marche);
		animator.SetBool ("isMarcheGauche", isMarcheGauche);
	}
	void FixedUpdate (){


		if(Application.platform == RuntimePlatform.Android){
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).position.x > Screen.width / 2) {
					rigid.AddForce (Vector2.right * speed);
					marche = true;
					isMarcheGauche = false;
					if (Input.GetMouseButtonUp (0)) {
						marche = false;
						isMarcheGauche = false;
					}
				} else if (Input.GetTouch (0).position.x < Screen.width / 2) {
					rigid.AddForce (Vector2.right * -speed);
					marche = false;
					isMarcheGauche = true;
					if (Input.GetMouseButtonUp (0)) {
						marche = false;
						isMarcheGauche = false;
					}
				}
			}
		}else{
			if(Input.GetKey("right")){
				rigid.AddForce(Vector2.right * speed);
				marche = true;
				isMarcheGauche = false;
			}else if(Input.GetKey("left")){
				rigid.AddForce(Vector2.right * -speed);
				marche = false;
				isMarcheGauche = true;
			}else{
				marche = false;
				isMarcheGauche = false;
			}
		}
		
		
		// grounded comes from the previous step's overlap test below, so the bounce force lands
		// one step after contact.
		if(grounded){
			rigid.AddForce(new Vector2(0, jumpPower));
			animator.SetBool ("isSol", true);
			StartCoroutine (solAnim ());

		}
		// Extra downward force while falling makes descents faster than ascents.
		if(rigid.velocity.y < 0){
			rigid.AddForce(Vector3.down * jumpDown);
		}
		
		Vector2 tmp = new Vector2();
		// The check area spans from GroundCheck1 to a point 0.07 right of it and 0.14 above it.
		tmp.x = GroundCheck1.position.x + 0.07f;
		tmp.y = GroundCheck1.position.y + 0.14f;
		
		grounded = Physics2D.OverlapArea(GroundCheck1.position, tmp, ground_layers);
		if(grounded){
			audio1.Play();

		}
	}
		
	void OnTriggerEnter2D (Collider2D collider){
		if(collider.tag == "outch" && !isCapote) {
			Application.LoadLevel(Application.loadedLevel);
			// Kept in PlayerPrefs so the total persists; stats displays it.
			PlayerPrefs.SetInt("dead",PlayerPrefs.GetInt("dead") + 1);
		}
		else if(collider.tag == "outch" && isCapote){
			StartCoroutine(temps());
			audio2.Play();
		}
		else if(collider.tag == "Finish"){
			Application.LoadLevel("menu");
			GameObject musique = GameObject.FindGameObjectWithTag("soundtrack");
			Destroy(musique);
		}

	}

	IEnumerator solAnim (){
		yield return new WaitForSeconds(.2f);
		animator.SetBool ("isSol", false);
	}
	IEnumerator temps (){
		yield return new WaitForSeconds(.3f);
		isCapote = false;
	}

	public static Vector2 returnVec(){
		// Valid only after a teubPlayer has run Start, which assigns trans.
		return trans.position;
	}
}
