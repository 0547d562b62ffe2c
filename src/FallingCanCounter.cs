/*
 * Counts the cans that fall into this object's trigger and drives the end-of-level screens for a
 * win, a loss, or an offer to continue. Level targets come from the PlayerPrefs keys "TotalCans"
 * and "TotalBalls". They are kept in static fields that GameplayManager and SwipeScript-related
 * code read and reset between levels. Reaching the can target schedules showSuccess through
 * Invoke, which routes to ads, popups and the game-over panel by level number; a loss goes through
 * showGameover instead. Continuing costs 50 diamonds and grants either a fresh ball or five more
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FallingCanCounter : MonoBehaviour {

	/// <summary>
	/// Can target for the current level, reloaded from "TotalCans" in both Start and
	/// DisplayTargetTexts.
	/// </summary>
	public static int cansToFall;
	public static int ballsToFall;
	public static int remainCans;
	public static int remainBalls;
	/// <summary>
	/// Cans counted so far. It is static so GameplayManager can zero it on replay, next level and
	/// exit. The win check uses equality with cansToFall, so a stale count from the previous level
	/// would skip the win.
	/// </summary>
	public static int canCount;
	int ballsLeft;
	int ballCount;
	bool flag = false;

	public GameObject continuePanel;
	public GameObject star;
	public GameObject nostar;
	public GameObject wintext;
	public GameObject failtext;
	public GameObject ballImage;
	public GameObject clockImage;
	public GameObject extraBallText;
	public GameObject extraTimeText;
	public GameObject collectedCoins;
	public GameObject nextButton;

	public AudioClip failSound;
	public AudioClip successSound;
	public AudioClip throwSound;

	/// <summary>
	/// Assigned in Start so other scripts can reach this component without a reference; if several
	/// instances start, the last one is kept.
	/// </summary>
	public static FallingCanCounter Instance = null;
	public static bool isLevelClear;
	/// <summary>
	/// While true, showSuccess and remainingBallCount do nothing except cancel invokes;
	/// ExitGameplay sets it.
	/// </summary>
	public static bool isExit;
	public bool isTimerLevel;
	public bool isdangerfall;
	public bool isTargetLevel;
	
	void Start () {
		Instance = this;
		cansToFall = PlayerPrefs.GetInt ("TotalCans");
		ballsToFall = PlayerPrefs.GetInt ("TotalBalls");
    }
    
    // Update is called once per frame
    void Update () {
		
	}

	public void DisplayTargetTexts () {
        
		cansToFall = PlayerPrefs.GetInt ("TotalCans");
		ballsToFall = PlayerPrefs.GetInt ("TotalBalls");
		GameObject.Find ("Target Text").GetComponent<Text> ().text = cansToFall + string.Empty;
		GameObject.Find ("Balls Text").GetComponent<Text> ().text = ballsToFall + string.Empty;
    }

	/// <summary>
	/// Each trigger entry by an object tagged "can", "wood can" or "iron can" adds one, unless a
	/// danger fall has already been flagged. Example: target 5, the fifth can enters, canCount
	/// becomes 5, success is queued 1.5 s later and the level timer stops; the target text then
	/// shows 0.
	/// </summary>
	void OnTriggerEnter(Collider col) {

		if(col.gameObject.tag == "can" || col.gameObject.tag == "wood can" || col.gameObject.tag == "iron can") {

			if(col.gameObject.tag != "danger can" && !isdangerfall) {
				
				canCount ++;

				// Only the entry that lands exactly on the target queues success, so later cans do
				// not queue it again.
				if (canCount == cansToFall) {
					Invoke ("showSuccess", 1.5f);

					if (isTimerLevel) {
						Timer.Instance.stopTimer = true;
					}
				}

				remainCans = cansToFall - canCount;
				GameObject.Find ("Target Text").GetComponent<Text> ().text = remainCans + string.Empty;
			}
		} 
	}

	public void callSuccess () {
            
		Invoke ("showSuccess", 1f);
	}

	public void callGameover () {
            
		Invoke ("showGameover", 1f);
		// Setting isdangerfall stops OnTriggerEnter from counting further cans once game over is
		// on its way.
		isdangerfall = true;
	}
	
	void playSuccessSound () {
        
		if (PlayerPrefs.GetInt ("Sound") == 1) { 
			GetComponent <AudioSource> ().PlayOneShot (successSound); 
		}
	}

	public void playThrowSound () {
        
		if (PlayerPrefs.GetInt ("Sound") == 1) { 
			GetComponent <AudioSource> ().PlayOneShot (throwSound); 
		}
	}

	public void showSuccess () {
        
		// Because showSuccess is reached by a delayed Invoke, the player may already have left the
		// level; isExit drops the whole win screen in that case.
		if (!isExit) {
                
			playSuccessSound ();
                isLevelClear = true;

                if (GameplayManager.levelNo % 2 == 0) {
                    GameplayManager.Instance.displayAds ();
                    if (GameplayManager.levelNo % 10 != 0) {
                        GameplayManager.Instance.displayGameOver ();
                    }
                }

                // Routing by level number. Level 4 (even, not a multiple of 10) shows an ad and
                // then the game-over panel, through both the inner call and the final else. Level
                // 10 with "RateUs" 0 shows an ad and the rate popup; closing it shows game over.
                // Level 20 with "RateUs" 0 and "Share" 0 shows the share popup. Odd levels go
                // straight to game over.
                if (GameplayManager.levelNo % 10 == 0 && PlayerPrefs.GetInt ("RateUs") == 0) {

                    if (GameplayManager.levelNo % 20 == 0 && PlayerPrefs.GetInt ("Share") == 0) {

                        GameplayManager.Instance.showSharePopup ();

                    } else if (GameplayManager.levelNo % 20 == 0) {

                        GameplayManager.Instance.displayGameOver ();

                    } else {

                        GameplayManager.Instance.showRateUsPopup ();

                    }		
                
                } else {

                    GameplayManager.Instance.displayGameOver ();

                }
			
			star.SetActive (true);
			nostar.SetActive (false);
			wintext.SetActive (true);
			failtext.SetActive (false);
			// The 50-coin reward is stored and saved before CoinManager.Instance.CollectCoins
			// runs.
			PlayerPrefs.SetInt ("CoinsEarned",50 );
			PlayerPrefs.Save ();
			collectedCoins.GetComponent<Text>().text = "+50";
			nextButton.GetComponent <Button> ().interactable = true;
			CoinManager.Instance.CollectCoins ();
                GameplayManager.Instance.openNextLevel ();
            }

		// Runs even when isExit is set, so it drops any queued showContinuePanel or ball-count
		// update and the continue panel cannot open after a win.
		CancelInvoke ();
	}

	public void cancelInvokeCalls () {
		CancelInvoke ();
	}

	public void checkRemainingBalls () {
		
		Invoke ("remainingBallCount", 1f);
	}

	/// <summary>
	/// Balls left are ballsToFall minus SwipeScript.ballThrown, e.g. 3 - 1 shows 2.
	/// </summary>
	public void remainingBallCount () {

        if(!isExit) {

		    int ballCount = ballsToFall - SwipeScript.ballThrown;

            GameObject.Find ("Balls Text").GetComponent<Text> ().text = ballCount + string.Empty;
        }
	}

	public void checkForCans () {
        
		Invoke ("showContinuePanel" , 3f);
	}
	
	void showContinuePanel () {
        
		// The panel opens after the 3 s delay when the count missed the target, and always on a
		// target level.
		if((canCount != cansToFall || isTargetLevel)) {

			continuePanel.SetActive (true);
			GameObject.Find ("total diamonds text").GetComponent<Text>().text = PlayerPrefs.GetInt ("TotalDiamonds") + string.Empty;
			SwipeScript.disableTouch = true;

			if (isTimerLevel) {

				clockImage.SetActive (true);
				ballImage.SetActive (false);
				extraTimeText.SetActive (true);
				extraBallText.SetActive (false);

			} else {

				clockImage.SetActive (false);
				ballImage.SetActive (true);
				extraTimeText.SetActive (false);
				extraBallText.SetActive (true);
			}
		}
	}	

	public void NoClick () {
        
		continuePanel.SetActive (false);
		showGameover ();
	}

	/// <summary>
	/// "next" is found by name, and GameObject.Find returns only active objects. displayGameOver
	/// therefore runs first so that the game-over panel holding it is active.
	/// </summary>
	public void showGameover () {
        
		GameplayManager.Instance.displayGameOver ();
		GameObject.Find ("next").GetComponent <Button> ().interactable = false;
		star.SetActive (false);
		nostar.SetActive (true);
		wintext.SetActive (false);
		failtext.SetActive (true);
		PlayerPrefs.SetInt ("CoinsEarned", 0);
		PlayerPrefs.Save ();
		GameObject.Find ("gain coins text").GetComponent<Text> ().text = "+0";
        
		if (PlayerPrefs.GetInt ("Sound") == 1) { 
			GetComponent <AudioSource> ().PlayOneShot (failSound); 
		}

		// Stops any queued success or continue panel so a loss cannot be followed by a win screen.
		CancelInvoke ();

	}

	/// <summary>
	/// A continue costs 50 diamonds, e.g. 120 becomes 70. Without enough diamonds the panel stays
	/// open with touch still disabled, and the game-over shop opens.
	/// </summary>
	public void YesClick () {

		if (PlayerPrefs.GetInt ("TotalDiamonds") >= 50) {
			
			SwipeScript.disableTouch = false;
			int currentDiamonds = PlayerPrefs.GetInt ("TotalDiamonds") - 50;
			PlayerPrefs.SetInt ("TotalDiamonds", currentDiamonds);
			PlayerPrefs.Save ();
			GameObject.Find ("total diamonds text").GetComponent<Text>().text = currentDiamonds + string.Empty;
			continuePanel.SetActive (false);
			if (!isTimerLevel) {

				GameplayManager.Instance.SpawnBall ();
				// A continue resets the throw budget to 2 with zero thrown, so remainingBallCount
				// immediately shows 2.
				ballsToFall = 2;
				SwipeScript.ballThrown = 0;
				PlayerPrefs.SetInt ("BallsPerLevel", 1);
				remainingBallCount ();

			} else {

				// Timer levels instead get 5 seconds, and the Timer's flag is cleared.
				Timer.Instance.timer = 5f;
				Timer.Instance.flag = false;
			}

		} else { 
            
            ShowToast.instance.MyShowToastMethod("Insufficient diamonds! watch video or purchase to get more.");
			GameplayManager.Instance.showGameoverShop ();
		}

	}
		
}
