// The rules and branches that the jobs rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UTNotifications;
using Xunit;

/// <summary>
/// Drives the game through the GameTest harness and checks the rules that startup ads, reminders,
/// scoring and shop flows depend on. Each test first launches the game: plain, with command-line
/// flags, or with one preference preset through LaunchWith. It then plays a script of commands
/// (taps, waits, swipes, falls, hits, pauses) and asserts on objects found by name, on the captured
/// output Out, on PlayerPrefs, and on GameStartup or LocalNotification state.
/// </summary>
public class RuleTests : GameTest
{
	[Fact]
	public void NoAdsPreferenceSkipsEveryAd ()
	{
		// With NoAds stored as 1 before launch, the loading canvas is gone at once and no output
		// line containing "Ad " appears within two seconds.
		LaunchWith ("NoAds", 1);
		Assert.Null (Find ("LoadingCanvas"));
		Play ("wait 2");
		Assert.DoesNotContain ("Ad ", Out);
	}

	[Fact]
	public void OfflineLaunchHidesTheCanvasWithoutARequest ()
	{
		Launch ("--offline");
		Assert.Null (Find ("LoadingCanvas"));
		Play ("wait 2");
		Assert.DoesNotContain ("launch-interstitial", Out);
	}

	[Fact]
	public void FailedLaunchAdHidesTheCanvas ()
	{
		Launch ();
		// Reachability is cut right after launch, so within 1.5 s the launch request reports an
		// offline failure, hides the canvas and leaves the state Failed.
		Application.internetReachability = NetworkReachability.NotReachable;
		Play ("wait 1.5");
		Assert.Contains ("Ad failed to load (offline): launch-interstitial", Out);
		Assert.Null (Find ("LoadingCanvas"));
		Assert.Equal (GameStartup.State.Failed, GameStartup.instance.launchAdState);
	}

	[Fact]
	public void TimedOutLaunchAdStaysDroppedAfterAPause ()
	{
		// With --ad-load at 20, the state is already Failed by 15.5 s; a later pause and resume
		// must not bring the canvas back or issue a new launch-interstitial request.
		Launch ("--ad-load", "20");
		Play ("wait 15.5");
		Assert.Null (Find ("LoadingCanvas"));
		Assert.Equal (GameStartup.State.Failed, GameStartup.instance.launchAdState);
		Play ("pause", "resume", "wait 6");
		Assert.Null (Find ("LoadingCanvas"));
		Assert.DoesNotContain ("launch-interstitial", Out);
	}

	[Fact]
	public void PauseMidRequestInterruptsAndResumeRequestsAgain ()
	{
		Launch ();
		// A pause before the request settles marks it Interrupted and hides the canvas; resume
		// shows the canvas again and the ad is shown exactly once.
		Play ("pause");
		Assert.Equal (GameStartup.State.Interrupted, GameStartup.instance.launchAdState);
		Assert.Null (Find ("LoadingCanvas"));
		Play ("resume");
		Assert.NotNull (Find ("LoadingCanvas"));
		Play ("wait 1.5");
		Assert.Equal (1, Count ("Ad shown: launch-interstitial"));
		Assert.Null (Find ("LoadingCanvas"));
	}

	[Fact]
	public void LaterSceneHidesItsCanvasAndKeepsOneReminder ()
	{
		Launch ();
		// The replay reloads the scene, so every LoadingCanvas copy must be inactive, the launch
		// ad must not repeat, and only one object may carry a LocalNotification.
		Play ("wait 1.5", "tap 1", "tap PauseHandle", "tap showReplayPopup", "tap Replay", "wait 1");
		Assert.True (Engine.objects.Where (o => o.name == "LoadingCanvas").All (o => !o.activeSelf));
		Assert.Equal (1, Count ("Ad shown: launch-interstitial"));
		Assert.Single (Engine.objects, o => o.GetComponent<LocalNotification> () != null);
	}

	[Theory]
	[InlineData (LocalNotification.State1.twoMinute, LocalNotification.State2.oneMinute, "first in 120 s, every 60 s")]
	[InlineData (LocalNotification.State1.fiveMinute, LocalNotification.State2.fiveMinute, "first in 300 s, every 300 s")]
	public void ReminderTimesFollowTheEnums (LocalNotification.State1 first, LocalNotification.State2 interval, string printed)
	{
		Launch ();
		LocalNotification.instance.firstTriggerInSecond = first;
		LocalNotification.instance.intervalSeconds = interval;
		Play ("wait 1");
		Assert.Contains (printed, Out);
	}

	[Fact]
	public void DueNotificationBadgeIsClearedWithoutScheduling ()
	{
		Launch ();
		// After a repeating notification is scheduled straight through the manager, a second later
		// the badge reads 0, no "Notification 2" is printed, and the preference keyed by the
		// application identifier is 0.
		Manager.Instance.ScheduleNotificationRepeating (0, 60, "t", "x", 9, null, "default", 1, null);
		Play ("wait 1");
		Assert.Equal (0, Manager.Instance.GetBadge ());
		Assert.DoesNotContain ("Notification 2", Out);
		Assert.Equal (0, PlayerPrefs.GetInt (Application.identifier));
	}

	[Fact]
	public void JsonIsNullForNullOrEmpty ()
	{
		// The casts pick each overload; a null and an empty input both give null rather than an
		// empty JSON object or array.
		Assert.Null (JsonUtils.ToJson ((IDictionary<string, string>)null));
		Assert.Null (JsonUtils.ToJson (new Dictionary<string, string> ()));
		Assert.Null (JsonUtils.ToJson ((ICollection<UTNotifications.Button>)null));
		Assert.Null (JsonUtils.ToJson (new List<UTNotifications.Button> ()));
	}

	[Theory]
	[InlineData ("0.05", 100f / 0.12f)]
	[InlineData ("0.5", 100f / 0.15f)]
	[InlineData ("1.5", 100f / 0.25f)]
	public void SwipeTimeSetsTheForwardForce (string seconds, float force)
	{
		Launch ();
		// Worked case: a 0.5 s swipe must give a forward velocity of 100 / 0.15 ≈ 666.67, checked
		// to two decimals, while sideways velocity stays exactly 40.
		Play ("tap 1", "wait 0.1", "swipe 360 200 400 900 " + seconds);
		var velocity = GameObject.FindGameObjectsWithTag ("ball") [0].GetComponent<Rigidbody> ().velocity;
		Assert.Equal (force, velocity.z, 2);
		Assert.Equal (40f, velocity.x);
	}

	[Theory]
	[InlineData (10, "Rate Popup", "hideRateUsPopup")]
	[InlineData (20, "Share Popup", "hideSharePopup")]
	public void TenthLevelsAskForARatingOrAShare (int level, string popup, string close)
	{
		// Levels 10 and 20 show the level interstitial plus a rating or share popup in place of
		// the result panel; closing the popup reveals the win text.
		LaunchWith ("LevelsUnlocked", level);
		Play ("wait 1.5", "tap " + level, "wait 0.1", "fall Can 1", "fall Can 2", "fall Can 3", "wait 2");
		Assert.Contains ("Ad shown: level-interstitial", Out);
		Assert.NotNull (Find (popup));
		Assert.Null (Find ("Result Panel"));
		Play ("tap " + close);
		Assert.NotNull (Find ("Win Text"));
	}

	[Fact]
	public void ContinueWithTooFewDiamondsOpensTheShop ()
	{
		LaunchWith ("TotalDiamonds", 20);
		// Three throws with no cans down end the level; 20 diamonds cannot pay for a continue, so
		// a toast and the shop appear and the balance stays 20.
		Play ("tap 1", "wait 0.1", Throw, Throw, Throw, "wait 3.5", "tap YesClick");
		Assert.Contains ("Toast: Insufficient diamonds!", Out);
		Assert.NotNull (Find ("Gameover Shop"));
		Assert.Equal (20, PlayerPrefs.GetInt ("TotalDiamonds"));
	}

	[Fact]
	public void LockedBallWithTooFewCoinsAsksToBuyCoins ()
	{
		Launch ();
		// Picking ball 2 without enough coins opens the coin purchase popup instead of the unlock
		// confirmation, and the stored selection stays "default".
		Play ("tap showInappPanel", "tap displayBallPanel", "tap selectBall2");
		Assert.NotNull (Find ("Coins Purchase Popup"));
		Assert.Null (Find ("Ball Confirm Unlock Popup"));
		Assert.Equal ("default", PlayerPrefs.GetString ("SelectedBall"));
	}

	[Fact]
	public void GradientTurnsWithTheAngle ()
	{
		Launch ();
		var title = Find ("Title");
		var gradient = title.GetComponent<UITextGradient> ();
		// At 180° the gradient flips: vertex 0 takes m_color2 and vertex 3 takes m_color1.
		gradient.m_angle = 180f;
		var mesh = title.GetComponent<UnityEngine.UI.Text> ().BuildMesh ();
		UnityEngine.UI.UIVertex top = new UnityEngine.UI.UIVertex (), bottom = top;
		mesh.PopulateUIVertex (ref top, 0);
		mesh.PopulateUIVertex (ref bottom, 3);
		Assert.Equal (gradient.m_color2.ToString (), top.color.ToString ());
		Assert.Equal (gradient.m_color1.ToString (), bottom.color.ToString ());
	}

	[Fact]
	public void LastBallWithTargetsLeftOffersAContinue ()
	{
		LaunchWith ("LevelsUnlocked", 7);
		// One target hit with every ball spent leaves targets standing, which must offer a
		// continue.
		Play ("tap 7", "wait 0.1", Throw, Throw, Throw, "hit Target 1", "wait 3.5");
		Assert.NotNull (Find ("Continue Panel"));
	}

	[Fact]
	public void LastLevelCongratulates ()
	{
		// Clearing level 100 leads to the congratulation popup; leaving and relaunching must raise
		// no exception, show 600 total coins and keep level 100 tappable.
		LaunchWith ("LevelsUnlocked", 100);
		Play ("tap 100", "wait 0.1", "fall Can 1", "fall Can 2", "fall Can 3", "wait 2", "tap next");
		Assert.NotNull (Find ("Congratulation Popup"));
		Play ("tap CloseCongratulationPopup", "tap ExitGameplay");
		Assert.DoesNotContain ("Exception", Out);
		Relaunch ();
		Play ("wait 2");
		Assert.DoesNotContain ("Exception", Out);
		Assert.Equal ("600", Text ("Total Coin"));
		Assert.True (Tappable ("100"));
	}
}
