/*
 * Stores the level's ball and can totals in PlayerPrefs at Awake, flags target levels on
 * FallingCanCounter, and publishes itself as Instance, all at Awake, before any ball's Start reads it.
 */
using UnityEngine;

public class TargetsBalls : MonoBehaviour {

	public static TargetsBalls Instance;
	public int NoOfBalls = 0;
	public int NoOfCans = 0;
	public bool isTarget = false;

	// Use this for initialization
	void Awake () {
		Instance = this;
		PlayerPrefs.SetInt ("TotalCans", NoOfCans);
		PlayerPrefs.SetInt ("TotalBalls", NoOfBalls);
		FallingCanCounter.Instance.isTargetLevel = isTarget;
	}
	
	void Start()
	{
	}
	void Update () {
	
	}
}
