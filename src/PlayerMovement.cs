using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
	public bool Grounded;
	// to Check whether player is grounded
	public float jumpHeight;
	// Jump Height
	public float downSpeed;
	public float DownRayDist;
	//DownRayCast Distance
	public float UpRayDist;
	//UpRayCast Distance
	public float skin;
	public bool startRolling;
	public bool SpawnPref;
	public Color Downraycolor;
	//Colour for DownRayCast
	public Color Upraycolor;
	//Colour For UpRayCast
	private float colliderScale;
	private bool Jump;
	// To check for JumpingState
	private bool Down;
	// To check for DownState
	private BoxCollider2D playercollider;
	// Getting PlayerCollider
	private GameObject collobj;
	// to Store collider.gameobject of downRayCast
	private Vector2 scaledSize;
	// Size Of Playercollider Scaled With transform
	private Vector2 scaledOffset;
	// Offset Of Playercollider Scaled With transform
	private Ray2D raydown;
	// Down RayCast From Player
	private Ray2D rayup;
	// Up RayCast From Player
	private RaycastHit2D hitdown;
	// Down Collision Detection Hit
	private RaycastHit2D hitup;
	// Up Collisopn Detection Hit
	private Vector3 StartPos;
	private Vector3 CurrPos;
	private Vector2 v2_Previous;     // Start pos of Swipe 
	private Vector2 v2_Current;      // End pos of Swipe 
	private float f_touch_delta;     //sensitivity of swipe 

	private bool canfall;
	// to determine player is falling
	private string canfallcollider;
	// to determine falling which falling object is attached with player

	private float lasttouchy; //- touch position
	public Text firstif;
	public Text secondif;
	public float maxvalue;


	public AudioClip SidePlatformSound;
	public AudioClip TrianglePlatformSound;
	public AudioClip DownPlatformSound;
	public AudioClip SpringSound;
	bool CanPlaySound;

	private int collisionDivisionsX = 3;

	private float lastPosX;
	private float lastPosY;

	//For Spawning PLatforms
	private MultiTierPlatformSpawner spawner{ get; set; }

	// Use this for initialization
	void Start ()
	{
		GameManager.GM.ResetTime ();

		Downraycolor = new Color (Downraycolor.r, Downraycolor.g, Downraycolor.b);
		Upraycolor = new Color (Upraycolor.r, Upraycolor.g, Upraycolor.b);
		playercollider = GetComponent<BoxCollider2D> ();

		colliderScale = transform.localScale.x;

		scaledSize = playercollider.size * colliderScale;

		scaledOffset = playercollider.offset * colliderScale;

		spawner = GameObject.FindWithTag ("spawnar").GetComponent<MultiTierPlatformSpawner> ();
	}

	void FixedUpdate ()
	{
		if (this.GetComponent <Animator> ().GetBool ("play")) {
			if (Jump) {
				Debug.Log ("jump");
				this.GetComponent <Animator> ().SetBool ("jump", true);
				this.GetComponent <Animator> ().SetBool ("Dash", false);
				this.GetComponent <Animator> ().SetBool ("ContinueRun", false);
				// Velocity is zeroed first so every jump impulse gives the same height whatever
				// the fall speed.
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
				GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0f, jumpHeight), ForceMode2D.Impulse);
				Jump = false;
			}
		}

		if (Grounded) {
			// CanPlaySound is set again only while airborne, so each landing plays one sound.
			if (CanPlaySound) {
				if (hitdown.collider != null) {
					if (hitdown.transform.GetComponent <HingeJoint2D> () != null) {
						GameManager.GM.PlaySoundEffects (SidePlatformSound);
						CanPlaySound = false;
					} else if (hitdown.transform.GetComponent<SpringJoint2D> () != null) {
						if (hitdown.transform.name == "Attached_Platform_01") {
							GameManager.GM.PlaySoundEffects (DownPlatformSound);
						} else {
							GameManager.GM.PlaySoundEffects (TrianglePlatformSound);
						}
						CanPlaySound = false;
					} else if (hitdown.transform.tag == "ThrowUp") {
						GameManager.GM.PlaySoundEffects (SidePlatformSound);
						CanPlaySound = false;
					}
				}
			}
		} else {
			CanPlaySound = true;
		}

		if (Down) {
			if (this.GetComponent <Animator> ().GetBool ("play")) {
				this.GetComponent <Animator> ().SetBool ("Dash", false);
				this.GetComponent <Animator> ().SetBool ("jump", false);
				GoDown ();
			}
		}
	}

	void Update ()
	{
		NelsonInput ();
		CastRaysForPlatformDetection ();
		GameManager.GM.FixPlayer ();
		GameManager.GM.CalDistance ();
		GameManager.GM.ShouldFixPlayer = true;
	}

	void NelsonInput()
	{
		// A tap while grounded jumps at once; Grounded is cleared here so the same press cannot
		// queue a second jump.
		if (Input.GetMouseButtonDown (0)) {
			lastPosX = Input.mousePosition.x;
			lastPosY = Input.mousePosition.y;
			if (Grounded) {
				canfall = true;
				Jump = true;
				Grounded = false;
			}
		}
		if (Input.GetMouseButton (0)) {
			float distX = Mathf.Abs (lastPosX - Input.mousePosition.x);
			float distY = Mathf.Abs(lastPosY - Input.mousePosition.y);

			// Needs more than 20 pixels of vertical travel, mostly vertical, to count as a swipe;
			// downward only drops through "Falling" platforms, and canfall allows one drop per
			// jump.
			if (distY > 20 && distX < distY) {
				if (lastPosY > Input.mousePosition.y) {
					
					if (canfallcollider == "Falling" && canfall) {
						canfall = false;
						GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
						Jump = false;
						Down = true;
					}
				} else {
					if (Grounded) {
						canfall = true;
						Jump = true;
						Grounded = false;
					}
				}
			}
		}
	}

	void CastRaysForPlatformDetection ()
	{
		// Rays run from the rightmost to the leftmost, and the first qualifying hit breaks the
		// loop, so a later ray cannot clear Grounded.
		for (int i = collisionDivisionsX - 1; i >= 0; i--) {
			// Spreads rays evenly across the collider's bottom edge; with 3 divisions and width 1,
			// offsets are -0.5, 0, +0.5 from the centre.
			float xMod = transform.position.x + scaledOffset.x - scaledSize.x / 2f + (scaledSize.x / (collisionDivisionsX - 1)) * i;
			// getting x pos for each ray to be fired
			float yMod = transform.position.y + scaledOffset.y - scaledSize.y / 2f;
			//start Pos of checking collision
			raydown = new Ray2D (new Vector2 (xMod, yMod), -Vector2.up);

			Debug.DrawRay (raydown.origin, raydown.direction * DownRayDist);
			//Debug drawing down ray cast
			//Cast of downRaycast to detect collider and return RayCastHit2D object to hitdown
			hitdown = Physics2D.Raycast (raydown.origin, raydown.direction, DownRayDist, 256);

			if (hitdown.collider) {
				firstif.text = hitdown.collider.tag;
				canfallcollider = hitdown.collider.tag;

				if (hitdown.collider.tag != "NonFalling") {
					//Detecting whether collision is player falling at a particular collider and not objects on top of platform
					if (hitdown.collider != null && hitdown.transform.GetComponent<BoxCollider2D> () != null) {
						float dist = Vector3.Distance (raydown.origin, hitdown.point);
						//Crosscheck the Y point of AreaoffCollision based on offset.y+gameObject.transform.position.y+0.5f*gameobject.transform.localscale.y
						//This is a double check for collision to determine below point of player is colliding with the platform
						// If it is true then platform is not bad
						float platformTop = hitdown.collider.transform.position.y
						                                      + hitdown.transform.GetComponent<BoxCollider2D> ().offset.y
						                                      + (hitdown.transform.GetComponent<BoxCollider2D> ().size.y) / 2f;

						// Only lands when the ray start is at or above the platform's top edge, so
						// a platform entered from below stays passable.
						if (yMod >= platformTop) {
							// collobj is the platform just dropped through; it is skipped until a
							// different platform is hit, so it is not made solid again at once.
							if (hitdown.collider.gameObject != collobj) {
								hitdown.collider.isTrigger = false;
								if (dist < skin) {
									collobj = null;
									Grounded = true;
								}
								//current player collider has colider with platform
							}
							break;
						}
					}
				} else if (hitdown.collider.tag == "NonFalling") {
					hitdown.collider.isTrigger = false;
					float dist = Vector3.Distance (raydown.origin, hitdown.point);

					if (dist < skin) {
						collobj = null;
						Grounded = true;
					}
					//current player collider has colider with platform
					break;
				}
			} else {
				// A miss from any ray clears Grounded, but a later ray that hits can set it again
				// before the loop ends.
				Grounded = false;
			}
		}

		// Multiplier 2 places the up ray at the rightmost division, matching collisionDivisionsX
		// of 3.
		float upRayX = transform.position.x + scaledOffset.x - scaledSize.x / 2f + (scaledSize.x / (collisionDivisionsX - 1)) * 2;
		float upRayY = transform.position.y + scaledOffset.y + scaledSize.y / 2;
		Debug.DrawRay (new Vector2 (upRayX, upRayY), Vector2.up * UpRayDist);
		hitup = Physics2D.Raycast (new Vector2 (upRayX, upRayY), Vector2.up, UpRayDist, 256);
		if (hitup) {
			// Platforms overhead become triggers so the player can jump up through them.
			if (hitup.collider.tag == "Falling" || hitup.collider.tag == "NonFalling") {
				hitup.collider.isTrigger = true;
			}
		}
	}

	void GoDown ()
	{
		// If there is no hit, Down stays set and the drop is tried again on the next physics step.
		if (hitdown.collider != null) {
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, -10f), ForceMode2D.Impulse);
			collobj = hitdown.collider.gameObject;
			// Making the platform a trigger lets the downward impulse carry the player through it;
			// the raycast restores it on the next platform.
			hitdown.collider.isTrigger = true;
			Down = false;
		} 
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "collectable") {
			other.gameObject.SetActive (false);
			GameManager.GM.playSomeSoundNelson (0);
			GameManager.GM.UpdateScore ();
		}

		if (other.gameObject.tag == "Respawn") {	
			Debug.Log ("Spawn");
			if (spawner.enabled) {
				spawner.Spawn ();
			}
			// Only direct children named "RollingTyre" are started.
			foreach (Transform child in other.transform) {
				if (child.name == "RollingTyre") {
					child.GetComponent <RollingTires>().startRolling = true;
				}
			}
		}
	}
}
