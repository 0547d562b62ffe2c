/*
 * Shows a short message on its Text for two seconds, then hides it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShowToast : MonoBehaviour {

	public static ShowToast instance;
	public Text toastText;

	void Start () {
		instance = this;
	}

	public void MyShowToastMethod (string message) {
		Debug.Log ("Toast: " + message);
		toastText.text = message;
		toastText.enabled = true;
		StartCoroutine (HideToast ());
	}

	IEnumerator HideToast () {
		yield return new WaitForSeconds (2f);
		toastText.enabled = false;
	}
}
