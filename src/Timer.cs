/*
 * Counts a level's time limit down each frame, shows it as whole seconds and hundredths, and marks
 * the level as timed for FallingCanCounter. When time runs out, it checks the cans once and blocks
 * further throws. SwipeScript can freeze it through stopTimer.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour 
{
	public static Timer Instance;

	public float timer = 30f;
	public bool stopTimer = false;
	int sec;
	int milisec;
	public bool flag = false;

	// Use this for initialization
	void Start () 
	{
		Instance = this;
		FallingCanCounter.Instance.isTimerLevel = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(stopTimer == false)
		{
			
			if (timer > 0) 
			{
				timer -= Time.deltaTime;
				// Rounding to hundredths makes milisec the two decimal digits. For example, 12.347
				// becomes 12.35 and is shown as 12 and 35.
				timer = Mathf.Round (timer * 100f) / 100f;
				sec = (int)timer;
				milisec = (int) ((timer - sec) * 100);
			}
			else
			{
				timer = 0;
				sec = 0;
				milisec = 0;
				if(flag == false)
				{
					flag = true;
					FallingCanCounter.Instance.checkForCans ();
					SwipeScript.disableTouch = true;
				}

			}
		}


		// The HUD is refreshed every frame, even when stopped, and the ball counter is swapped for
		// the infinite-balls icon.
		GameObject.Find ("Infinite Time").GetComponent<Image> ().enabled = false;
		GameObject.Find ("Infinite Balls").GetComponent<Image> ().enabled = true;
		GameObject.Find ("Balls Text").GetComponent<Text> ().enabled = false;



		GameObject.Find ("SecondsText").GetComponent<Text> ().text = sec + "";

		GameObject.Find ("Decimal").GetComponent<Text> ().text = ".";

		GameObject.Find ("MiliSecondsText").GetComponent<Text> ().text = milisec + "";
	}


}
