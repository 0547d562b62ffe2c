/*
 * Sits on the floor trigger beside FallingCanCounter. The first danger can that falls ends the
 * level in game over; FallingCanCounter then stops counting the cans that fall after it.
 */
using UnityEngine;

public class DetectDangerCan : MonoBehaviour {

	public static DetectDangerCan Instance;
	public bool isDangerFall;

	void Start () {
		Instance = this;
	}

	void OnTriggerEnter (Collider col) {
		if (col.gameObject.tag == "danger can" && !isDangerFall) {
			isDangerFall = true;
			FallingCanCounter.Instance.callGameover ();
		}
	}
}
