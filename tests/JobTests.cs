// One test a job of the game, played through the example host as a player would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UTNotifications;
using Xunit;

/// <summary>
/// Plays the game through the example host by text commands sent to Program.Run, and checks the
/// resulting objects, texts, saved preferences and console output. Every test starts with Launch,
/// which resets all statics and captures a fresh console, so Out and Count see only the current
/// launch. LaunchWith and Relaunch save preferences first, so these carry into the next launch
/// through the prefs file. Find returns null for an inactive object as well as a destroyed one, so
/// Assert.Null also covers hidden panels.
/// </summary>
public class JobTests : GameTest
{
	[Fact]
	public void LaunchAdShowsBehindTheLoadingCanvas ()
	{
		Launch ();
		// Launch already waits 0.1 s, so the canvas is checked at 0.6 s and the ad at 1.6 s.
		Play ("wait 0.5");
		Assert.NotNull (Find ("LoadingCanvas"));
		Play ("wait 1");
		Assert.Contains ("Ad shown: launch-interstitial", Out);
		Assert.Null (Find ("LoadingCanvas"));
		Assert.Equal (GameStartup.State.Completed, GameStartup.instance.launchAdState);
		Assert.DoesNotContain ("Exception", Out);
	}

	[Fact]
	public void ReminderIsScheduledOnceForTheApp ()
	{
		Launch ();
		Play ("wait 1");
		Assert.Contains ("Notification 2 kept: first in 1800 s, every 86400 s, \"The cans are waiting\"", Out);
		Assert.Contains ("profile default, badge 1, user data {\"image_url\":\"http://notifications.example/games/android/notificationbanner/com.example.cans.webp\"}", Out);
		Assert.Equal (0, Manager.Instance.GetBadge ());
		// Relaunch replaces the captured output, so the absence of any Notification line means the
		// second launch schedules nothing.
		Relaunch ();
		Play ("wait 1");
		Assert.DoesNotContain ("Notification", Out);
	}

	[Fact]
	public void ManagerPrintsUserDataAndButtonsAsJson ()
	{
		Launch ();
		var buttons = new List<UTNotifications.Button> { new UTNotifications.Button ("Play", new Dictionary<string, string> { { "level", "5" } }), new UTNotifications.Button ("Later") };
		// The quotes inside the user data value must come out escaped within the JSON, and the
		// button without user data prints no userData key.
		Manager.Instance.ScheduleNotificationRepeating (60, 60, "t", "x", 7, new Dictionary<string, string> { { "say", "\"hi\"" } }, "default", 0, buttons);
		Assert.Contains ("user data {\"say\":\"\\\"hi\\\"\"}, buttons [{\"title\":\"Play\",\"userData\":{\"level\":\"5\"}},{\"title\":\"Later\"}]", Out);
	}

	[Fact]
	public void TitleIsTintedFromBottomToTop ()
	{
		Launch ();
		Play ("show");
		Assert.Contains ("title gradient: top RGBA(1.00, 0.80, 0.00, 1.00), bottom RGBA(1.00, 0.20, 0.00, 1.00)", Out);
	}

	[Fact]
	public void FirstRunMenuUnlocksLevelOneAndShowsTotals ()
	{
		Launch ();
		Play ("wait 0.1");
		// First-run defaults; later tests build on them, such as 550 coins plus a 50-coin reward
		// making 600.
		Assert.Equal (new [] { 1, 1, 1, 550, 120 }, new [] { "FirstTime", "LevelsUnlocked", "Sound", "TotalCoins", "TotalDiamonds" }.Select (PlayerPrefs.GetInt));
		Assert.Equal ("default", PlayerPrefs.GetString ("SelectedBall"));
		Assert.True (Tappable ("1"));
		Assert.False (Tappable ("2"));
		Assert.Equal ("550", Text ("Total Coin"));
		Assert.Equal ("120", Text ("Total Diamond"));
		Assert.True (GameplayManager.Instance.soundOnHome.activeSelf);
	}

	[Fact]
	public void LevelOneSpawnsWithItsBallAndHelp ()
	{
		Launch ();
		Play ("tap 1");
		// The ball spawns as a child of the level's clone, and level one starts with 3 targets and
		// 3 balls.
		Assert.Same (Find ("1(Clone)").transform, Find ("Ball(Clone)").transform.parent);
		Assert.Equal ("3", Text ("Target Text"));
		Assert.Equal ("3", Text ("Balls Text"));
		Assert.NotNull (Find ("Help"));
		Assert.Null (Find ("Level Panel"));
	}

	[Fact]
	public void ThrowPushesTheBallAndSpawnsTheNext ()
	{
		Launch ();
		Play ("tap 1", "wait 0.1", Throw);
		// FindGameObjectsWithTag keeps creation order, so balls[0] is the thrown ball and balls[1]
		// the one spawned after it.
		var balls = GameObject.FindGameObjectsWithTag ("ball");
		Assert.Equal (2, balls.Length);
		Assert.Equal (525f, balls [0].GetComponent<Rigidbody> ().velocity.y);
		Assert.Equal (1, SwipeScript.ballThrown);
		Assert.Equal (1, Count ("Sound: throw"));
		Assert.Null (Find ("Help"));
		Play ("wait 1.2");
		Assert.Equal ("2", Text ("Balls Text"));
	}

	[Fact]
	public void KnockingAllCansClearsTheLevel ()
	{
		Launch ();
		Play ("tap 1", "wait 0.1", Throw, "fall Can 1", "fall Can 2");
		// Two of the three cans down leaves 1 target.
		Assert.Equal ("1", Text ("Target Text"));
		Play ("fall Can 3", "wait 2");
		Assert.Contains ("Sound: success", Out);
		Assert.NotNull (Find ("Star"));
		Assert.NotNull (Find ("Win Text"));
		Assert.Equal ("+50", Text ("gain coins text"));
		Assert.True (Tappable ("next"));
		// 550 first-run coins plus the +50 reward, and LevelsUnlocked goes from 1 to 2.
		Assert.Equal (600, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelsUnlocked"));
	}

	[Fact]
	public void HitsPlayOneSoundPerMaterial ()
	{
		Launch ();
		// A second hit on Can 1 or on the Fence adds no sound line, while Can 2 and Can 3 each
		// give their own material's sound.
		Play ("tap 1", "wait 0.1", Throw, "hit Can 1", "hit Can 1", "hit Can 2", "hit Can 3", "hit Fence", "hit Fence");
		Assert.Equal (1, Count ("Sound: can hit"));
		Assert.Equal (1, Count ("Sound: wood can hit"));
		Assert.Equal (1, Count ("Sound: iron can hit"));
		Assert.Equal (1, Count ("Sound: fence hit"));
		Assert.Equal (360f, Find ("Hit Particles(Clone)").transform.position.x);
	}

	[Fact]
	public void OutOfBallsOffersAContinue ()
	{
		Launch ();
		// Three throws spend level one's 3 balls, and the continue offer shows the 120 diamonds.
		Play ("tap 1", "wait 0.1", Throw, Throw, Throw, "wait 3.5");
		Assert.Equal ("120", Text ("total diamonds text"));
		Assert.NotNull (Find ("Extra Ball Text"));
		Play ("tap YesClick", "wait 1");
		// Accepting the continue costs 50 diamonds, 120 down to 70, and gives 2 balls.
		Assert.Equal (70, PlayerPrefs.GetInt ("TotalDiamonds"));
		Assert.Equal ("2", Text ("Balls Text"));
		// Spending those 2 balls and refusing the second offer fails the level with no coins and
		// no next button.
		Play (Throw, Throw, "wait 3.5", "tap NoClick", "wait 0.1");
		Assert.NotNull (Find ("Fail Text"));
		Assert.Equal ("+0", Text ("gain coins text"));
		Assert.False (Tappable ("next"));
		Assert.Contains ("Sound: fail", Out);
	}

	[Fact]
	public void HittingEveryTargetClearsATargetLevel ()
	{
		LaunchWith ("LevelsUnlocked", 7);
		// Here targets hit count, not cans fallen: two targets, 1 left after the first hit.
		Play ("tap 7", "wait 0.1", Throw, "hit Target 1");
		Assert.Equal ("1", Text ("Target Text"));
		Play ("hit Target 2", "wait 1.5");
		Assert.Equal ("0", Text ("Target Text"));
		Assert.NotNull (Find ("Win Text"));
	}

	[Fact]
	public void TimedLevelRunsOutIntoTheClockContinue ()
	{
		LaunchWith ("LevelsUnlocked", 5);
		Play ("tap 5", "wait 2");
		Assert.Equal ("28", Text ("SecondsText"));
		Assert.True (Find ("Infinite Balls").GetComponent<UnityEngine.UI.Image> ().enabled);
		Play ("wait 36");
		// When the clock runs out, touch is disabled and the extra-time continue appears;
		// accepting it sets the clock again.
		Assert.True (SwipeScript.disableTouch);
		Assert.NotNull (Find ("Extra Time Text"));
		Play ("tap YesClick", "wait 1");
		Assert.Equal ("4", Text ("SecondsText"));
	}

	[Fact]
	public void FallenDangerCanEndsTheLevel ()
	{
		LaunchWith ("LevelsUnlocked", 88);
		// The danger can falls first, so the later fall of Can 1 no longer lowers the target count
		// from 3.
		Play ("tap 88", "wait 0.1", "fall Danger Can", "fall Can 1", "wait 1.5");
		Assert.Equal ("3", Text ("Target Text"));
		Assert.NotNull (Find ("Fail Text"));
	}

	[Fact]
	public void NextLevelReplacesTheClearedOne ()
	{
		Launch ();
		// Falls alone clear level 1 with no throw; next loads level 2 in its place with the result
		// panel closed.
		Play ("tap 1", "wait 0.1", "fall Can 1", "fall Can 2", "fall Can 3", "wait 2", "tap next", "wait 0.1");
		Assert.Null (Find ("1(Clone)"));
		Assert.NotNull (Find ("2(Clone)"));
		Assert.Equal ("3", Text ("Target Text"));
		Assert.False (Tappable ("next"));
		Assert.Null (Find ("Result Panel"));
	}

	[Fact]
	public void ReplayRestartsTheSameLevel ()
	{
		LaunchWith ("LevelsUnlocked", 3);
		// Replay must undo the pause, which sets the time scale to 0 as PauseStopsTime checks, and
		// refill the 3 balls.
		Play ("tap 3", "wait 0.1", Throw, "tap PauseHandle", "tap showReplayPopup", "tap Replay", "wait 0.1");
		Assert.NotNull (Find ("3(Clone)"));
		Assert.Null (Find ("Level Panel"));
		Assert.Equal ("3", Text ("Balls Text"));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void ExitReturnsToTheMenuAfterAnAd ()
	{
		Launch ();
		// The 1.5 s wait plus Launch's 0.1 s reaches the 1.6 s by which the first test sees the
		// launch ad done, so the ad shown here is the level one.
		Play ("wait 1.5", "tap 1", "wait 0.1", "tap PauseHandle", "tap showExitPopup", "tap ExitGameplay", "wait 0.1");
		Assert.Contains ("Ad shown: level-interstitial", Out);
		Assert.NotNull (Find ("Level Panel"));
		Assert.Null (Find ("1(Clone)"));
		Assert.True (Tappable ("1"));
		Assert.Equal ("550", Text ("Total Coin"));
	}

	[Fact]
	public void PauseStopsTime ()
	{
		Launch ();
		Play ("tap 1", "tap PauseHandle");
		Assert.Equal (0f, Time.timeScale);
		// After the popup is closed, the host's pause command opens it again and time stays
		// stopped.
		Play ("tap closePause", "pause");
		Assert.NotNull (Find ("Pause Popup"));
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void SoundOffSilencesTheGame ()
	{
		Launch ();
		// Sound off is saved as 0 and swaps the home and pause sound icons; afterwards play prints
		// no Sound: line.
		Play ("tap handleSettingPanel", "tap HandleSoundOnClick");
		Assert.Equal (0, PlayerPrefs.GetInt ("Sound"));
		Assert.NotNull (Find ("Home Sound Off"));
		Assert.False (GameplayManager.Instance.soundOnPause.activeSelf);
		Play ("tap closeSettingPanel", "tap 1", "wait 0.1", Throw, "hit Can 1");
		Assert.DoesNotContain ("Sound:", Out);
	}

	[Fact]
	public void BackKeyClosesTheTopmostOrPauses ()
	{
		Launch ();
		Play ("back");
		Assert.NotNull (Find ("Exit Panel"));
		// The back key first opened the exit panel; it now closes it, then the settings panel, and
		// in play it opens the pause popup.
		Play ("back", "tap handleSettingPanel", "back");
		Assert.Null (Find ("Exit Panel"));
		Assert.Null (Find ("Setting Panel"));
		Play ("tap 1", "back");
		Assert.NotNull (Find ("Pause Popup"));
	}

	[Fact]
	public void PanelsOpenWithTheTotals ()
	{
		Launch ();
		Play ("tap showInappPanel");
		Assert.Equal ("550", Text ("total coins"));
		Play ("tap closeInappPanel", "tap showHomeVideoPopup");
		Assert.NotNull (Find ("Home Video Popup"));
		// Three throws and a refused continue reach the game-over screen, whose shop shows the
		// same totals.
		Play ("tap closeHomeVideoPopup", "tap 1", "wait 0.1", Throw, Throw, Throw, "wait 3.5", "tap NoClick", "tap showGameoverShop");
		Assert.Equal ("550", Text ("Gameover Shop Coins"));
		Assert.Equal ("120", Text ("Gameover Shop Diamonds"));
	}

	[Fact]
	public void ShopSellsAndSelectsBalls ()
	{
		LaunchWith ("TotalCoins", 5000);
		Play ("tap showInappPanel", "tap displayBallPanel", "tap selectBall1");
		Assert.NotNull (Find ("Ball Confirm Unlock Popup"));
		// The first ball costs 3000 of the 5000 coins; the relaunch then shows it stayed selected
		// and is the ball spawned in play.
		Play ("tap selectBallConfirm");
		Assert.Equal (2000, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.Equal ("2000", Text ("total coins"));
		Relaunch ();
		Play ("tap showInappPanel", "tap displayBallPanel");
		Assert.NotNull (Find ("usingBall1"));
		Assert.Null (Find ("usingDefault"));
		Play ("tap closeInappPanel", "tap 1");
		Assert.NotNull (Find ("SoccerBall(Clone)"));
	}

	[Fact]
	public void EvenLevelShowsAnInterstitialAndRequestsTheNext ()
	{
		LaunchWith ("LevelsUnlocked", 2);
		Play ("wait 1.5", "tap 2", "wait 0.1", "fall Can 1", "fall Can 2", "fall Can 3", "wait 2");
		Assert.Contains ("Ad shown: level-interstitial", Out);
		Play ("wait 1.5");
		// Two load lines: one for the ad shown after the level and one for the ad requested after
		// it.
		Assert.Equal (2, Count ("Ad loaded: level-interstitial"));
	}

	[Fact]
	public void DangerToastShowsOnceForAMoment ()
	{
		LaunchWith ("LevelsUnlocked", 88);
		Play ("tap 88");
		Assert.Equal ("Don't let the Danger Can fall to avoid Gameover.", Text ("Toast"));
		Play ("wait 2.1");
		Assert.False (Find ("Toast").GetComponent<UnityEngine.UI.Text> ().enabled);
		// Leaving and re-entering level 88 in the same launch shows no second toast.
		Play ("tap PauseHandle", "tap showExitPopup", "tap ExitGameplay", "tap 88");
		Assert.Equal (1, Count ("Toast:"));
	}
}
