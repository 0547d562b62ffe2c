/*
 * Runs the level-select and gameplay screens. It seeds PlayerPrefs defaults on first launch,
 * enables level buttons up to the unlocked level, and loads level prefabs from Resources by
 * number. It then spawns the selected ball into the level and moves between levels, replay and
 * exit. The static fields levelNo, firstTime and isNextLevel survive scene reloads, so Replay can
 * reload "Gameplay" and have Start spawn the same level directly. Escape is handled as an ordered
 * chain in which the first open popup that matches is closed. The class also resets the static
 * counters shared with FallingCanCounter and SwipeScript, and opens the popups FallingCanCounter
 * asks for at level end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameplayManager : MonoBehaviour {

	public static GameplayManager Instance;

	/// <summary>
	/// Zero only until the first Start in this process. Every later Start, such as after Replay
	/// reloads the scene, hides the level panel and spawns levelNo at once.
	/// </summary>
	public static int firstTime;
    /// <summary>
    /// Current level number. Its starting value of 1 is also what first launch writes to
    /// "LevelsUnlocked".
    /// </summary>
    public static int levelNo = 1;
    /// <summary>
    /// Guards openNextLevel so a clear unlocks at most once. SpawnLevel clears it only when the
    /// highest unlocked level is played.
    /// </summary>
    public static bool isNextLevel;

	public GameObject exitPanel;
	public GameObject help;
	public GameObject gameover;
	public GameObject levelPanel;
	public GameObject topPanel;
    public GameObject pausePopup;
    public GameObject exitPopup;
    public GameObject replayPopup;
    public GameObject InappPanel;
    public GameObject ballConfirmUnlockPopup;
	public GameObject gameoverballConfirmPopup;
	public GameObject homeVideoPopup;
    public GameObject GameoverShopCanvas;
    public GameObject settingPanel;
    public GameObject blackPanel;
    public GameObject popupBG;
    public GameObject ratePopup;
    public GameObject sharePopup;
	public GameObject gameoverShopCoins;
	public GameObject gameoverShopDiamonds;
	public GameObject coinsPurchasePopup;
	public GameObject gameoverCoinsPurchasePopup;
	public GameObject congratulationPopup;
	public GameObject soundOnPause;
	public GameObject soundOffPause;
	public GameObject soundOnHome;
	public GameObject soundOffHome;
    public GameObject GameplayTop;
    private bool isGameover;

    GameObject [] balls;

	// Use this for initialization
	void Start () {

        // Moves the top bar to a fixed position only on a 720x1520 screen; every other resolution
        // keeps the scene layout.
        if(Screen.width == 720 && Screen.height == 1520) {

            GameplayTop.transform.position = new Vector3 (360, 875, 0);
        }

		Instance = this;

		// "FirstTime" reads 0 when the key is unset. A fresh install therefore gets level 1
		// unlocked, sound on, 550 coins, 120 diamonds and the default ball.
		if (PlayerPrefs.GetInt ("FirstTime") == 0) {
			PlayerPrefs.SetInt ("FirstTime", 1);
			PlayerPrefs.SetInt ("LevelsUnlocked", levelNo);
			PlayerPrefs.SetInt ("Sound",1);
			PlayerPrefs.SetInt ("TotalCoins",550);
			PlayerPrefs.SetInt ("TotalDiamonds",120);
			PlayerPrefs.SetString ("SelectedBall","default");
			PlayerPrefs.Save ();
		}

        // Runs while the level panel is still active, which the name lookups in UnlockLevels
        // depend on.
        UnlockLevels();

        if (firstTime == 1) {
            levelPanel.SetActive (false);
            topPanel.SetActive (true);
            SpawnLevel(levelNo);
        }

		firstTime = 1;
		HandleSoundOnStart ();

		if (levelPanel.activeInHierarchy) {
			GameObject.Find ("Total Coin").GetComponent<Text> ().text = PlayerPrefs.GetInt ("TotalCoins") + string.Empty;
			GameObject.Find ("Total Diamond").GetComponent<Text> ().text = PlayerPrefs.GetInt ("TotalDiamonds") + string.Empty;
		}
	}

	/// <summary>
	/// Level buttons are named "1", "2" and so on. With "LevelsUnlocked" at 3, buttons "1" to "3"
	/// become interactable. GameObject.Find only sees active objects, so the buttons must be active
	/// when this runs.
	/// </summary>
	public void UnlockLevels () {

		int levelCount = PlayerPrefs.GetInt ("LevelsUnlocked");

		for (int i = 1; i <= levelCount; i++) {

			GameObject go = GameObject.Find (i + string.Empty);

			go.GetComponent <Button> ().interactable = true;
		}

	}
	

    static Dictionary <string, int> ap;

	// Update is called once per frame
	void Update () {
		// Order matters because only the first match acts. With the shop and ball-confirm popup
		// both open, only the confirm closes. On the level panel with nothing else open, the exit
		// panel toggles. In play with nothing open, pause toggles.
		if(Input.GetKeyDown(KeyCode.Escape)) {

			if(homeVideoPopup.activeInHierarchy) {

				closeHomeVideoPopup ();

			} else if (levelPanel.activeInHierarchy && settingPanel.activeInHierarchy) {

				closeSettingPanel ();

			} else if(exitPopup.activeInHierarchy) {

                hideExitPopup();

            } else if(ratePopup.activeInHierarchy) {

                hideRateUsPopup();

            } else if(sharePopup.activeInHierarchy) {

                hideSharePopup();

            } else if(replayPopup.activeInHierarchy) {

                hideReplayPopup();

            } else if(InappPanel.activeInHierarchy && !ballConfirmUnlockPopup.activeInHierarchy && !coinsPurchasePopup.activeInHierarchy) {

                closeInappPanel();

            } else if(InappPanel.activeInHierarchy && ballConfirmUnlockPopup.activeInHierarchy) {

                ballConfirmUnlockPopup.SetActive (false);

			} else if(coinsPurchasePopup.activeInHierarchy) {

				coinsPurchasePopup.SetActive (false);

			} else if (exitPanel.activeInHierarchy) {

				exitPanel.SetActive (false);

			} else if (!exitPanel.activeInHierarchy && levelPanel.activeInHierarchy) {

				exitPanel.SetActive (true);

			} else if (GameoverShopCanvas.activeInHierarchy && !gameoverballConfirmPopup.activeInHierarchy  && !gameoverCoinsPurchasePopup.activeInHierarchy) {

                closeGameoverShop();

			} else if (gameoverballConfirmPopup.activeInHierarchy) {

				gameoverballConfirmPopup.SetActive (false);

			} else if (gameoverCoinsPurchasePopup.activeInHierarchy) {

				gameoverCoinsPurchasePopup.SetActive (false);

            } else if (!levelPanel.activeInHierarchy && !gameover.activeInHierarchy) {

                PauseHandle ();

            } else if(congratulationPopup.activeInHierarchy) {

                congratulationPopup.SetActive(false);
            }
		}	
	}

	/// <summary>
	/// The prefab named by the level number is instantiated and gets the name "N(Clone)". SpawnBall
	/// and destroyPreviousLevel find it by that name, e.g. "5(Clone)".
	/// </summary>
	public void SpawnLevel (int level) {

		// Only the highest unlocked level clears the win flags, letting openNextLevel unlock the
		// next level once this one is won.
		if (PlayerPrefs.GetInt ("LevelsUnlocked") == level) {
			isNextLevel = false;
			FallingCanCounter.isLevelClear = false;
		}

		levelPanel.SetActive (false);
        topPanel.SetActive (true);
		levelNo = level;
		Instantiate (Resources.Load (level + string.Empty));
        

		if (level == 1) {

			help.SetActive (true);

		} else if(level == 88 && PlayerPrefs.GetInt("DangerToast") == 0) {
			PlayerPrefs.SetInt ("DangerToast", 1);
            PlayerPrefs.Save ();
            ShowToast.instance.MyShowToastMethod("Don't let the Danger Can fall to avoid Gameover.");
        }
		// The ball must be spawned after the level instance exists, because it is parented under
		// it. The target texts then read the freshly stored totals.
		SpawnBall ();
		FallingCanCounter.Instance.DisplayTargetTexts ();
	}

	/// <summary>
	/// "SelectedBall" picks the prefab. An unrecognised value spawns nothing, and a null lookup
	/// throws. Parenting each ball to the level clone means destroying the clone removes the ball
	/// too.
	/// </summary>
	public void SpawnBall () {
		
		string ballName = PlayerPrefs.GetString ("SelectedBall");
		GameObject ball;

		switch (ballName) {

			case "default":

				ball = (GameObject) Instantiate (Resources.Load ("Ball"));
				ball.transform.parent = GameObject.Find (levelNo + "(Clone)").transform;
				break;

			case "ball1":

				ball = (GameObject) Instantiate (Resources.Load ("SoccerBall"));
				ball.transform.parent = GameObject.Find (levelNo + "(Clone)").transform;
				break;

			case "ball2":

				ball = (GameObject) Instantiate (Resources.Load ("VolleyBall"));
				ball.transform.parent = GameObject.Find (levelNo + "(Clone)").transform;
				break;

			case "ball3":

				ball = (GameObject) Instantiate (Resources.Load ("GolfBall"));
				ball.transform.parent = GameObject.Find (levelNo + "(Clone)").transform;
				break;

			case "ball4":

				ball = (GameObject) Instantiate (Resources.Load ("TTBall"));
				ball.transform.parent = GameObject.Find (levelNo + "(Clone)").transform;
				break;
			
			case "ball5":

				ball = (GameObject) Instantiate (Resources.Load ("TennisBall"));
				ball.transform.parent = GameObject.Find (levelNo + "(Clone)").transform;
				break;

			case "ball6":

				ball = (GameObject) Instantiate (Resources.Load ("RugbyBall"));
				ball.transform.parent = GameObject.Find (levelNo + "(Clone)").transform;
				break;

			case "ball7":

				ball = (GameObject) Instantiate (Resources.Load ("BasketBall"));
				ball.transform.parent = GameObject.Find (levelNo + "(Clone)").transform;
				break;
		}
	}

	public void closeHelp () {

		help.SetActive (false);
	}

    /// <summary>
    /// Pause cannot open over the continue panel. Time.timeScale 0 also freezes physics and the
    /// scaled-time delays of Invoke.
    /// </summary>
    public void PauseHandle () {

        if(pausePopup.activeInHierarchy) {

            pausePopup.SetActive (false);
            Time.timeScale = 1f;

        } else if(!pausePopup.activeInHierarchy && !FallingCanCounter.Instance.continuePanel.activeInHierarchy) {

            pausePopup.SetActive (true);
            Time.timeScale = 0f;
        }
    }

    public void closePause () {

        pausePopup.SetActive (false);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Pending invokes are cancelled before the reload, and time scale is restored; because
    /// firstTime is 1, Start then respawns levelNo.
    /// </summary>
    public void Replay () {
        
        FallingCanCounter.Instance.cancelInvokeCalls ();
        Time.timeScale = 1f;
        ResetStaticVars ();
        SceneManager.LoadScene ("Gameplay");
    }

	/// <summary>
	/// Icons follow "Sound"; a value other than 0 or 1 leaves them as set in the scene.
	/// </summary>
	public void HandleSoundOnStart () {
        
		if (PlayerPrefs.GetInt ("Sound") == 0) {

			soundOnHome.SetActive (false);
			soundOffHome.SetActive (true);
			soundOnPause.SetActive (false);
			soundOffPause.SetActive (true);

		} else if (PlayerPrefs.GetInt ("Sound") == 1) {
            
			soundOnHome.SetActive (true);
			soundOffHome.SetActive (false);
			soundOnPause.SetActive (true);
			soundOffPause.SetActive (false);
		}	

		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Flips "Sound" between 0 and 1 and keeps the home and pause icons in step.
	/// </summary>
	public void HandleSoundOnClick () {

		if (PlayerPrefs.GetInt ("Sound") == 0) {

			PlayerPrefs.SetInt ("Sound", 1);
			soundOnHome.SetActive (true);
			soundOffHome.SetActive (false);
			soundOnPause.SetActive (true);
			soundOffPause.SetActive (false);

		} else if (PlayerPrefs.GetInt ("Sound") == 1) {

			PlayerPrefs.SetInt ("Sound", 0);
			soundOnHome.SetActive (false);
			soundOffHome.SetActive (true);
			soundOnPause.SetActive (false);
			soundOffPause.SetActive (true);
		}

		PlayerPrefs.Save ();
	}

	public void CloseCongratulationPopup () {

		congratulationPopup.SetActive (false);
	}

	/// <summary>
	/// Level 100 is the last one and shows the congratulation popup instead. Otherwise the level is
	/// advanced, e.g. 7 to 8, and "LevelsUnlocked" is raised to 8 if it was not already above it.
	/// </summary>
	public void NextLevel () {

		if (levelNo != 100) {

			GameObject.Find ("Infinite Time").GetComponent <Image> ().enabled = true;
			GameObject.Find ("Infinite Balls").GetComponent <Image> ().enabled = false;
			GameObject.Find ("Balls Text").GetComponent <Text> ().enabled = true;

			GameObject.Find ("SecondsText").GetComponent <Text> ().text = string.Empty;
			GameObject.Find ("Decimal").GetComponent <Text> ().text = string.Empty;
			GameObject.Find ("MiliSecondsText").GetComponent <Text> ().text = string.Empty;

			if (!isNextLevel) {
				isNextLevel = true;
			}

			// destroyPreviousLevel finds the clone by levelNo and reads ballThrown. It must
			// therefore run before ResetStaticVars zeroes ballThrown and before levelNo is
			// incremented.
			destroyPreviousLevel ();
			ResetStaticVars ();
			levelNo++;
			SpawnLevel (levelNo);
			gameover.SetActive (false);


			FallingCanCounter.Instance.isTimerLevel = false;
			FallingCanCounter.Instance.DisplayTargetTexts ();
			FallingCanCounter.canCount = 0;

			if (PlayerPrefs.GetInt ("LevelsUnlocked") <= levelNo) {
				PlayerPrefs.SetInt ("LevelsUnlocked", levelNo);
				PlayerPrefs.Save ();
			}
            
			GameObject.Find ("next").GetComponent <Button> ().interactable = false;

        } else if(levelNo == 100) {
            congratulationPopup.SetActive(true);
        }
	}

    /// <summary>
    /// Balls tagged "ball" are destroyed only when some of the level's balls remain unthrown. For
    /// example, 3 total with 2 thrown destroys them, while 3 total with 3 thrown skips them. The
    /// level clone is destroyed in every case.
    /// </summary>
    public void destroyPreviousLevel () {

        if(PlayerPrefs.GetInt ("TotalBalls") - SwipeScript.ballThrown != 0){
    		balls = GameObject.FindGameObjectsWithTag ("ball");
			foreach (var ball in balls) {
                Destroy (ball);
            }
        }

        Destroy ( GameObject.Find (levelNo + "(Clone)"),0f);
	}

	/// <summary>
	/// Unlocks levelNo + 1 once per clear, below level 100. Clearing level 12 with 12 unlocked
	/// stores 13. Clearing level 5 with 12 unlocked changes nothing.
	/// </summary>
	public void openNextLevel () {

		if(isNextLevel == false && FallingCanCounter.isLevelClear == true) {
            
			isNextLevel = true;
			if (PlayerPrefs.GetInt ("LevelsUnlocked") <= levelNo && levelNo < 100) {
				PlayerPrefs.SetInt ("LevelsUnlocked", levelNo + 1);
				PlayerPrefs.Save ();
			}
		}
	}

    public void displayAds () {
        
        // A stored "NoAds" of 1 suppresses the interstitial; any other value shows it and requests
        // the next one.
        if (PlayerPrefs.GetInt ("NoAds") != 1) {
            Ads.Instance.admobInterstitial ();
            Ads.Instance.RequestInterstitial ();
        
        }
    }

	/// <summary>
	/// Queued invokes are cancelled first, and isExit blocks any that already fired from drawing a
	/// win screen. The level is destroyed before ResetStaticVars for the same reason as in
	/// NextLevel. The level panel is reactivated before UnlockLevels so the button lookups find it,
	/// and closePause restores time scale.
	/// </summary>
	public void ExitGameplay () {
        
        FallingCanCounter.Instance.cancelInvokeCalls ();
        displayAds ();
		Instance.closeHelp ();
		FallingCanCounter.isExit = true;
        FallingCanCounter.Instance.isTimerLevel = false;
        FallingCanCounter.Instance.isdangerfall = false;
        DetectDangerCan.Instance.isDangerFall = false;
        GameObject.Find ("Infinite Time").GetComponent <Image> ().enabled = true;
        GameObject.Find ("Infinite Balls").GetComponent <Image> ().enabled = false;
        GameObject.Find ("Balls Text").GetComponent <Text> ().enabled = true;

        GameObject.Find ("SecondsText").GetComponent <Text> ().text = string.Empty;
        GameObject.Find ("Decimal").GetComponent <Text> ().text = string.Empty;
        GameObject.Find ("MiliSecondsText").GetComponent <Text> ().text = string.Empty;

		destroyPreviousLevel ();
		ResetStaticVars();
		levelPanel.SetActive (true);
		topPanel.SetActive (false);
        exitPopup.SetActive (false);
        gameover.SetActive (false);
        closePause ();
        UnlockLevels ();
        GameObject.Find ("Total Coin").GetComponent<Text> ().text = PlayerPrefs.GetInt ("TotalCoins") + string.Empty;
        GameObject.Find ("Total Diamond").GetComponent<Text> ().text = PlayerPrefs.GetInt ("TotalDiamonds") + string.Empty;
	}

	public void displayGameOver () {
        
        gameover.SetActive (true);
        isGameover = true;
	}

	/// <summary>
	/// Zeroes the counters shared with SwipeScript and FallingCanCounter; canCount must be 0 for
	/// the next level's equality win check.
	/// </summary>
	void ResetStaticVars () {
        
        SwipeScript.firstTime = false;
        SwipeScript.ballThrown = 0;
        FallingCanCounter.canCount = 0;
        SwipeScript.disableTouch = false;
        SwipeScript.hitCount = 0;
    }

    public void showRateUsPopup () {
        
        popupBG.SetActive (true);
        ratePopup.SetActive (true);
    }

    /// <summary>
    /// Closing the rate popup continues to the game-over panel, finishing the route begun in
    /// showSuccess.
    /// </summary>
    public void hideRateUsPopup () {
        
        popupBG.SetActive (false);
        ratePopup.SetActive (false);
        displayGameOver ();
    }

    public void showSharePopup () {
        
        popupBG.SetActive (true);
        sharePopup.SetActive (true);
    }

    /// <summary>
    /// Closing the share popup likewise continues to the game-over panel.
    /// </summary>
    public void hideSharePopup () {
        
        popupBG.SetActive (false);
        sharePopup.SetActive (false);
        displayGameOver ();
    }

    public void showExitPopup () {
        exitPopup.SetActive (true);
        pausePopup.SetActive (false);
    }

    /// <summary>
    /// The exit and replay popups replace the pause popup, so hiding either returns to pause with
    /// time still frozen.
    /// </summary>
    public void hideExitPopup () {
        exitPopup.SetActive (false);
        pausePopup.SetActive (true);
    }

    public void showReplayPopup () {
        replayPopup.SetActive (true);
        pausePopup.SetActive (false);
    }

    public void hideReplayPopup () {
        replayPopup.SetActive (false);
        pausePopup.SetActive (true);
    }

    /// <summary>
    /// Opening the shop hides the game-over panel and shows the current coin total.
    /// </summary>
    public void showInappPanel () {
        
        InappPanel.SetActive (true);
        GameObject.Find ("total coins").GetComponent <Text> ().text = PlayerPrefs.GetInt ("TotalCoins") + string.Empty;
        gameover.SetActive (false);
    }

    public void closeInappPanel () {
        
        InappPanel.SetActive (false);
        GameObject.Find ("Total Coin").GetComponent<Text> ().text = PlayerPrefs.GetInt ("TotalCoins") + string.Empty;
        GameObject.Find ("Total Diamond").GetComponent<Text> ().text = PlayerPrefs.GetInt ("TotalDiamonds") + string.Empty;
    }

    public void showGameoverShop () {
        
        GameoverShopCanvas.SetActive (true);
		gameoverShopCoins.GetComponent<Text> ().text = PlayerPrefs.GetInt ("TotalCoins") + string.Empty;
		gameoverShopDiamonds.GetComponent<Text> ().text = PlayerPrefs.GetInt ("TotalDiamonds") + string.Empty;
    }

    public void closeGameoverShop () {
        GameoverShopCanvas.SetActive (false);
    }

    public void handleSettingPanel () {
        
        if(settingPanel.activeInHierarchy) {
            
            settingPanel.SetActive (false);
            blackPanel.SetActive (false);

        } else if(!settingPanel.activeInHierarchy) {
            
            settingPanel.SetActive (true);
            blackPanel.SetActive (true);
        }
    }

    public void closeSettingPanel () {
        
        settingPanel.SetActive (false);
        blackPanel.SetActive (false);
    }

	public void showHomeVideoPopup () {
		homeVideoPopup.SetActive (true);
	}

	public void closeHomeVideoPopup () {
		homeVideoPopup.SetActive (false);
	}

    /// <summary>
    /// Any reachability other than NotReachable counts as online.
    /// </summary>
    public static bool InternetStatus () {
        
        if(Application.internetReachability == NetworkReachability.NotReachable) {
            
            return false;
        
        } else {
            
            return true;
        }
    }

    void OnApplicationPause () {
        
        // Opens the pause popup and freezes time only during active play with none of the listed
        // panels open, so an existing end-of-level or menu screen is left as it was.
        if(!levelPanel.activeInHierarchy && !exitPopup.activeInHierarchy && !replayPopup.activeInHierarchy && !FallingCanCounter.Instance.continuePanel.activeInHierarchy
            && !InappPanel.activeInHierarchy && !gameover.activeInHierarchy && !ratePopup.activeInHierarchy && !sharePopup.activeInHierarchy
            && !GameoverShopCanvas.activeInHierarchy) {

            pausePopup.SetActive (true);
            Time.timeScale = 0f;
        }
    }
}
