/*
 * Lets the player flick the ball that carries this component. A press on the ball frees its
 * physics, dragging off the ball arms the throw, and releasing the touch pushes the ball with a
 * force built from the swipe vector and its duration. Each throw adds to static tallies that every
 * ball shares, asks GameplayManager to spawn the next ball while a PlayerPrefs ball budget lasts,
 * and has FallingCanCounter judge the level. Collisions play a one-time sound and particle burst
 * for each can material, and they count target hits until none remain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class SwipeScript : MonoBehaviour
{
	/// <summary>
	/// Each ball reassigns this as it starts, so it points at the latest ball in play.
	/// </summary>
	public static SwipeScript instance = null;

	private Vector3 initialPos;
	private Ray ray;
	private RaycastHit hit;
	private bool isBallTouch;
	private bool throwEnable;
	private GameObject touchedObject;

	/// <summary>
	/// Each flag limits its effect to once per ball: one spawn request, and one sound for each can
	/// material and for the fence.
	/// </summary>
	private bool spawnOnce = false;
	private bool canOnce = false;
	private bool woodOnce = false;
	private bool ironOnce = false;
	private bool wallOnce = false;

	public bool isTarget = false;
	public int NoOfBalls = 0;
	public int NoOfCans = 0;
	int spawnBall;
	int canCount;
	int remainingTarget;
	int i;

	/// <summary>
	/// Once firstTime is set, later balls skip seeding the ball budget in Start.
	/// </summary>
	public static bool firstTime;
	public static bool flag;
	public static bool disableTouch;
	public static bool isBallChanged;
	/// <summary>
	/// All balls in the level share these counts: ballThrown counts throws and hitCount counts
	/// target hits.
	/// </summary>
	public static int ballThrown;
	public static int hitCount;

	public AudioClip canHitSound, woodCanHitSound, ironCanHitSound, woodSound, wallSound;


	#region Private And Serializeable Variables
	[SerializeField]
	private float throwForceInZ = 100f;

	private Vector2 startPos, endPos, direction;
	private float touchTimeStart, touchTimeFinish, timeInterval;
	private Rigidbody rb;
	#endregion

	// Use this for initialization
	void Start ()
	{
		instance = this;
		rb = GetComponent<Rigidbody> ();

		initialPos = transform.position;

		StartCoroutine("DisabelAnimator");

		// Stores one less than the level's ball count because this ball is already on the field.
		// For example, 5 balls stores 4, and each throw spawns one more ball until the count
		// reaches 0.
		if (firstTime==false) {
			firstTime = true;
			PlayerPrefs.SetInt("BallsPerLevel", TargetsBalls.Instance.NoOfBalls - 1);
			PlayerPrefs.Save();
		}

	}

	/// <summary>
	/// Switches the Animator off 2.2 seconds after the ball appears; touching the ball switches it
	/// off sooner.
	/// </summary>
	IEnumerator DisabelAnimator()
	{
		yield return new WaitForSeconds (2.2f);
		GetComponent<Animator> ().enabled = false;
	}



	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButton (0) && disableTouch == false) {
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);

			if (Physics.Raycast (ray, out hit, 1000f)) {

				if (hit.collider != null) {
					touchedObject = hit.transform.gameObject;
				
					// A press grabs the ball only when no pause, exit or replay popup is open, and
					// grabbing it hands its Rigidbody over to physics.
					if (touchedObject.transform.tag == "ball" && GameplayManager.Instance.pausePopup.activeInHierarchy == false && GameplayManager.Instance.exitPopup.activeInHierarchy == false && GameplayManager.Instance.replayPopup.activeInHierarchy == false) {
						GetComponent<Animator>().enabled = false;
						GetComponent<Rigidbody> ().isKinematic = false;
						isBallTouch = true;
						FallingCanCounter.isExit = false;
					} 
					else {
						// Once the held ray leaves the ball, the drag counts as a swipe and the
						// throw is armed for the touch's release.
						if (isBallTouch && touchedObject.transform.tag != "ball") {
							isBallTouch = false;
							throwEnable = true;
						}
					}
				}

			}

		}

		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {

				// The mouse-button check above runs first, so a press that lands on the ball in
				// this frame already counts.
				if (isBallTouch) {
					touchTimeStart = Time.time;
					startPos = Input.GetTouch (0).position;
				}

			}
		}

		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				if (throwEnable == true) {

					if (GameplayManager.Instance.gameover.activeInHierarchy == false) {
						GetComponent<TrailRenderer>().enabled = true;
						// Get the time finish
						touchTimeFinish = Time.time;

						// calculate for swipe duration
						timeInterval = touchTimeFinish - touchTimeStart;

						// Swipe time is sorted into a fixed divisor. Under 0.1 s becomes 0.12,
						// between 0.1 and 1 s becomes 0.15, and over 1 s becomes 0.25. Values of
						// exactly 0.1 or 1 pass through unchanged.
						if (timeInterval < 0.1f) {
							timeInterval = 0.12f;
						} else if (timeInterval > 0.1f && timeInterval < 1f) {
							timeInterval = 0.15f;
						} else if (timeInterval > 1) {
							timeInterval = 0.25f;
						}


						// Get the finish pos
						endPos = Input.GetTouch (0).position;

						// calc direction
						direction = startPos - endPos;


						// apply force to rigidBody
						rb.isKinematic = false;
						// Direction runs from end to start, so negating it pushes the ball along
						// the swipe. With the default throwForceInZ of 100, the forward force is
						// about 833, 667 or 400 for the three divisors, so quicker swipes throw
						// harder. For example, a swipe from (500,200) to (540,900) gives x 40 and
						// y 525.
						rb.AddForce (-direction.x * 1.0f, -direction.y * 0.75f, throwForceInZ / timeInterval);

						ballThrown++;
						FallingCanCounter.Instance.playThrowSound ();

						// Disabling this component stops a thrown ball from being grabbed again,
						// and the object is removed 2 s later.
						gameObject.GetComponent<SwipeScript> ().enabled = false;
						Destroy (gameObject ,2f);

						GameplayManager.Instance.closeHelp ();
						if (spawnOnce == false) {
							spawnOnce = true;
							spawnBall = PlayerPrefs.GetInt ("BallsPerLevel");

							if (spawnBall > 0) {
								
								GameplayManager.Instance.SpawnBall ();
								spawnBall--;
								PlayerPrefs.SetInt ("BallsPerLevel", spawnBall);
								PlayerPrefs.Save ();
							}
						}

						// On can levels, the throw of the last ball asks FallingCanCounter to
						// check the cans.
						if (ballThrown == FallingCanCounter.ballsToFall && FallingCanCounter.Instance.isTargetLevel == false) {
							FallingCanCounter.Instance.checkForCans ();
						}

						FallingCanCounter.Instance.checkRemainingBalls ();
					}


				}
			}
		}

	}

	void OnCollisionEnter (Collision col)
	{

		if (col.gameObject.tag == "can" && canOnce == false) {
			canOnce = true;

			if (PlayerPrefs.GetInt ("Sound") == 1) {
				GameObject.Find ("CanHitSound").GetComponent<AudioSource> ().PlayOneShot (canHitSound);
			}

			// The new particle object is moved to the ball's position.
			GameObject particles = (GameObject) Instantiate(Resources.Load("Hit Particles"));
			particles.transform.position = this.gameObject.transform.position;
		}

		if (col.gameObject.tag == "wood can" && woodOnce == false) {
			woodOnce = true;

			if (PlayerPrefs.GetInt ("Sound") == 1) {
				GameObject.Find ("CanHitSound").GetComponent<AudioSource> ().PlayOneShot (woodCanHitSound);
			}

			GameObject particles = (GameObject) Instantiate(Resources.Load("Hit Particles"));
			particles.transform.position = this.gameObject.transform.position;
		}

		if (col.gameObject.tag == "iron can" && ironOnce == false) {
			ironOnce = true;

			if (PlayerPrefs.GetInt ("Sound") == 1) {
				GameObject.Find ("CanHitSound").GetComponent<AudioSource> ().PlayOneShot (ironCanHitSound);
			}

			GameObject particles = (GameObject) Instantiate(Resources.Load("Hit Particles"));
			particles.transform.position = this.gameObject.transform.position;
		}

		if (col.gameObject.name == "Fence" && wallOnce == false) {
			wallOnce = true;

			if (PlayerPrefs.GetInt("Sound") == 1) {
				GetComponent<AudioSource> ().PlayOneShot (wallSound);
			}
		}

		if (col.gameObject.tag == "target") {
			hitCount++;
			Debug.Log("HIT COUNT : " + hitCount);
			int totalTarget = FallingCanCounter.cansToFall;


			Debug.Log ("TARGET : " + totalTarget);

			// For example, with cansToFall 3, the second hit leaves 1, and the label shows 1.
			remainingTarget = totalTarget - hitCount;

			GameObject.Find ("Target Text").GetComponent<Text> ().text = remainingTarget + "";

			// At zero, the countdown is frozen on timed levels before success is reported.
			// Otherwise, if no balls remain, the cans are checked instead.
			if (remainingTarget == 0) {
				if (FallingCanCounter.Instance.isTimerLevel==true) {
					Timer.Instance.stopTimer = true;
				}
				FallingCanCounter.Instance.callSuccess ();
			} else {
				if (remainingTarget != 0) {
					if (FallingCanCounter.ballsToFall - ballThrown == 0) {
						FallingCanCounter.Instance.checkForCans ();
					}
				}
			}

		}
	}


}
