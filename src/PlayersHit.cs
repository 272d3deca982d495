using UnityEngine;

public class PlayersHit : MonoBehaviour
{
	public int NoOfRays;
	// No Of Rays To Be Instantiated
	public bool Uprays;
	// UpDirection Rays Needed Or Not
	public bool Downrays;
	// DownDirection Rays Needed Or Not
	public bool Leftrays;
	// LeftDirection Rays Needed Or Not
	private Vector2 SpringPos;
	// Hitting Object Pos Reference For RayCasting
	private Vector2 scaledOffset;
	// Platform Hit Object Offset
	private Vector2 scaledSize;
	// Hitting Object Collider Size
	private Ray2D ray2d;
	// Up Direction Ray From Hitting Object
	private Ray2D ray2dLeft;
	// Left Direction Ray From Hitting Object
	private Ray2D ray2dDown;
	// Down Direction Ray From Hitting Object
	private RaycastHit2D hit2d;
	// CheckUp Ray Hits
	private RaycastHit2D hit2dLeft;
	// CheckLeft Ray Hits
	private RaycastHit2D hit2dDown;
	// CheckDown Ray Hits	
	private float colliderScale;
	// Scale Of Collider With Respect To Object Scale
	private int SpringLayer;
	// SpringLayerMask
	private int HoleLayer;
	// HoleLayerMask
	private int PlayerLayer;
	// PlayerLayerMask
	private int SpikesLayer;
	// SpikesLayerMask
	private bool canRaycast = true;
	// UsedTo End Raycasting If Collision Detected

	// Use this for initialization
	void Start ()
	{
		colliderScale = transform.localScale.x;
		if (transform.GetComponent<BoxCollider2D> () != null) {
			scaledOffset = GetComponent<BoxCollider2D> ().offset * colliderScale;
			scaledSize = GetComponent<BoxCollider2D> ().size * colliderScale;
		} else {
			scaledOffset = GetComponent<CircleCollider2D> ().offset * colliderScale;
			scaledSize = new Vector2 (GetComponent<CircleCollider2D> ().radius * 2 * transform.localScale.x, GetComponent<CircleCollider2D> ().radius * 2 * transform.localScale.y);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (!canRaycast) {
			return;
		}

		for (int i = 0; i < NoOfRays; i++) {
			
			SpringPos = transform.position;
			if (Uprays) {
				// NoOfRays must be at least 2; with 1 the spacing divides by zero.
				float X = SpringPos.x + scaledOffset.x - scaledSize.x / 2f + (scaledSize.x / (NoOfRays - 1)) * i;
				float Y = SpringPos.y + scaledOffset.y + scaledSize.y / 2f;
				ray2d = new Ray2D (new Vector2 (X, Y), Vector2.up);
				Debug.DrawRay (ray2d.origin, ray2d.direction * 0.2f);
				// Mask 65536 is bit 16, so only layer 16 objects trigger the hit.
				hit2d = Physics2D.Raycast (ray2d.origin, ray2d.direction, 0.2f, 65536);
			}

			if (Downrays) {
				float X = SpringPos.x + scaledOffset.x - scaledSize.x / 2f + (scaledSize.x / (NoOfRays - 1)) * i;
				float Y = SpringPos.y + scaledOffset.y - scaledSize.y / 2f;
				ray2dDown = new Ray2D (new Vector2 (X, Y), -Vector2.up);
				Debug.DrawRay (ray2dDown.origin, ray2dDown.direction * 0.2f);
				hit2dDown = Physics2D.Raycast (ray2dDown.origin, ray2dDown.direction, 0.2f, 65536);
			}

			if (Leftrays) {
				float X = SpringPos.x + scaledOffset.x - scaledSize.x / 2f;
				float Y = SpringPos.y + scaledOffset.y + scaledSize.y / 2f - (scaledSize.y / (NoOfRays - 1)) * i;
				ray2dLeft = new Ray2D (new Vector2 (X, Y), -Vector2.right);
				Debug.DrawRay (ray2dLeft.origin, ray2dLeft.direction * 0.2f);
				hit2dLeft = Physics2D.Raycast (ray2dLeft.origin, ray2dLeft.direction, 0.2f, 65536);
			}

			// The hit fields keep their last values between loop passes and frames, so one
			// direction can trigger even when its flag is off.
			if (hit2d.collider != null || hit2dLeft.collider != null || hit2dDown.collider != null) {
				// canRaycast is never set true again in this class, so each object reacts to a
				// single hit only.
				canRaycast = false;
				// Setting i to NoOfRays ends the ray loop after this pass.
				i = NoOfRays;
				switch (gameObject.tag) {
				case "DeathTrigger":
					{
						//end ray casting as death occured
						RollingTires[] tireObjects = FindObjectsOfType<RollingTires> ();
						// Stops every rolling tyre in the scene once the player dies.
						foreach (RollingTires roll in tireObjects) {
							roll.startRolling = false;
						}
						if (hit2d.collider != null) {
							hit2d.transform.GetComponent<Animator> ().SetBool ("SpikeDead", true);
						} else if (hit2dLeft.collider != null) {
							hit2dLeft.transform.GetComponent<Animator> ().SetBool ("SpikeDead", true);
						} else if (hit2dDown.collider != null) {
							hit2dDown.transform.GetComponent<Animator> ().SetBool ("Dash", true);
						}
						GameManager.GM.Death (2f);
					}
					break;
					
				case "ThrowUp":
					{
						GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
						GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, 300f), ForceMode2D.Impulse);
					}
					break;
					
				case "Spring":
					{
						GetComponent<Animator> ().SetBool ("JumpLikeSpring", true);
						GameManager.GM.Player.transform.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
						GameManager.GM.Player.transform.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, 13f), ForceMode2D.Impulse);
						GameManager.GM.PlaySoundEffects (GameManager.GM.SpringSound);
					}
					break;

				case "Block":
					{
						// The ray that hit: the left one first, then up, then down.
						(hit2dLeft.collider != null ? hit2dLeft : hit2d.collider != null ? hit2d : hit2dDown).transform.gameObject.GetComponent<Animator> ().SetBool ("Dash", true);
						Camera.main.GetComponent<cameraShake>().enabled = true;
					
						Camera.main.GetComponent<cameraShake> ().shake = 0.2f;
						Camera.main.GetComponent<cameraShake> ().shakeCamera = true;
						// Cleared so the GameManager does not correct the player's position while
						// the block collision plays out.
						GameManager.GM.ShouldFixPlayer = false;
					}
					break;
				}
			}
		}
	}

	void StopSpring ()
	{
		GetComponent<Animator> ().SetBool ("JumpLikeSpring", false);
	}
}
