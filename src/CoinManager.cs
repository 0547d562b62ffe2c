/*
 * Adds the coins that a level earned (PlayerPrefs CoinsEarned) to the player's total.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {

	public static CoinManager Instance;

	void Start () {
		Instance = this;
	}

	public void CollectCoins () {
		PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") + PlayerPrefs.GetInt ("CoinsEarned"));
		PlayerPrefs.Save ();
	}
}
