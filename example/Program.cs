// Example host: does the engine's part for the game with the engine stand-in. It builds the Gameplay
// scene and the prefabs in code (art is a blank placeholder), runs frames of 1/30 s and plays the
// game from commands typed one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared static state: panels is refilled by each build of the Gameplay scene and read by Show, so
/// Show only works once Boot has loaded that scene.
/// </summary>
public static class Program
{
	/// <summary>
	/// Every simulated frame advances by this step, and wait and swipe turn their seconds into
	/// whole frames of it.
	/// </summary>
	public const float FrameTime = 1f / 30f;
	/// <summary>
	/// Each name becomes a prefab made by Ball under that name, so the eight balls share one shape
	/// and differ only in name.
	/// </summary>
	static string[] ballPrefabs = { "Ball", "SoccerBall", "VolleyBall", "GolfBall", "TTBall", "TennisBall", "RugbyBall", "BasketBall" };
	/// <summary>
	/// Filled by Panel while the scene is built and replaced with a new list at the start of each
	/// build, so a reloaded scene does not keep the old panels.
	/// </summary>
	static List<GameObject> panels;

	public static void Main (string[] args)
	{
		Boot (args);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Run (line);
		}
		// Input ends when ReadLine gives null; saving then writes everything the session put in
		// PlayerPrefs to the prefs file.
		PlayerPrefs.Save ();
	}

	/// <summary>Applies the settings, registers the scene and the prefabs, and loads the Gameplay scene.</summary>
	public static void Boot (params string[] args)
	{
		// An option that takes a value reads the next argument through ++i, so a missing value
		// throws IndexOutOfRangeException; for example "--screen 1080x1920" sets width 1080 and
		// height 1920.
		for (int i = 0; i < args.Length; i++) {
			switch (args [i]) {
			case "--prefs": Engine.prefsFile = args [++i]; break;
			case "--offline": Application.internetReachability = NetworkReachability.NotReachable; break;
			// The invariant culture makes "0.5" parse the same whatever the machine's locale is.
			case "--ad-load": InterstitialAd.loadSeconds = float.Parse (args [++i], CultureInfo.InvariantCulture); break;
			case "--screen":
				var size = args [++i].Split ('x');
				Screen.width = int.Parse (size [0]);
				Screen.height = int.Parse (size [1]);
				break;
			default: throw new ArgumentException ("Unknown setting: " + args [i]);
			}
		}
		// The scene and every prefab are registered as builder delegates before Engine.Start is
		// called.
		Engine.AddScene ("Gameplay", BuildGameplay);
		foreach (var ball in ballPrefabs) {
			// Since C# 5 each foreach pass has its own ball variable, so each builder makes a ball
			// with its own name.
			Engine.AddPrefab (ball, () => Ball (ball));
		}
		Engine.AddPrefab ("Hit Particles", () => new GameObject ("Hit Particles"));
		for (int n = 1; n <= 100; n++) {
			// The copy is needed because a for counter is one variable for the whole loop: a
			// lambda that captured n would see 101 when called.
			int level = n;
			Engine.AddPrefab (n + string.Empty, () => Level (level));
		}
		Engine.Start ("Gameplay", typeof (GameplayManager).Assembly);
	}

	/// <summary>Runs one command: a tap acts in a frame after the Updates, as the event system does; the other commands but wait and show are followed by one frame.</summary>
	public static void Run (string line)
	{
		// RemoveEmptyEntries ignores repeated spaces; a blank line returns at once and runs no
		// frame.
		var words = line.Split (new [] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		// The words after the command, joined with single spaces, so names that contain spaces
		// work: "hit  Can 1" gives "Can 1".
		string rest = string.Join (" ", words.Skip (1));
		switch (words [0]) {
		case "tap":
			Engine.Frame (FrameTime, () => {
				if (!Engine.Tap (rest)) {
					Console.WriteLine ("No tappable button " + rest);
				}
			});
			// Returning here skips the trailing frame, because the tap has already run inside its
			// own frame.
			return;
		case "back":
			// Escape counts as down for exactly one frame, because the list is cleared after the
			// frame below.
			Input.keysDown.Add (KeyCode.Escape);
			break;
		case "swipe":
			// Needs five numbers, x1 y1 x2 y2 seconds; with fewer, n[4] throws
			// IndexOutOfRangeException.
			var n = words.Skip (1).Select (w => float.Parse (w, CultureInfo.InvariantCulture)).ToArray ();
			Swipe (n [0], n [1], n [2], n [3], n [4]);
			return;
		case "fall":
		case "hit":
			var target = GameObject.Find (rest);
			// Picks a ball tagged "ball" whose SwipeScript is disabled, taking the last such ball
			// in the order Find returns.
			var ball = GameObject.FindGameObjectsWithTag ("ball").LastOrDefault (b => !b.GetComponent<SwipeScript> ().enabled);
			// fall needs only a target, and hit also needs such a ball; if one is missing a
			// message is printed and the command still runs its frame.
			if (target == null || (words [0] == "hit" && ball == null)) {
				Console.WriteLine ("Nothing to " + words [0] + ": " + rest);
			} else if (words [0] == "fall") {
				// Acts as if the target had dropped into the Floor's trigger; the Floor holds the
				// FallingCanCounter and the DetectDangerCan.
				GameObject.Find ("Floor").SendMessage ("OnTriggerEnter", target.GetComponent<Collider> ());
			} else {
				// Acts as if the chosen ball had struck the target.
				ball.SendMessage ("OnCollisionEnter", new Collision (target));
			}
			break;
		case "pause":
		case "resume":
			Engine.Pause (words [0] == "pause");
			break;
		case "wait":
			// Runs frames until the seconds, less half a frame, are used up, so float drift does
			// not add a frame: "wait 1" runs t = 0 to 29/30, which is 30 frames, and "wait 0.01"
			// runs none.
			for (float t = 0; t < float.Parse (rest, CultureInfo.InvariantCulture) - FrameTime / 2; t += FrameTime) {
				Engine.Frame (FrameTime);
			}
			// No trailing frame is run, and keys stay in the list until a later command clears
			// them.
			return;
		case "show":
			Show ();
			return;
		default:
			Console.WriteLine ("Unknown command: " + line);
			return;
		}
		Engine.Frame (FrameTime);
		// The trailing frame is run before the keys are cleared, so a key from back is seen by
		// exactly that frame.
		Input.keysDown.Clear ();
	}

	/// <summary>A finger down at the start, dragged to the end, and lifted there after the given time.</summary>
	static void Swipe (float x1, float y1, float x2, float y2, float seconds)
	{
		// At least 2 steps, so each swipe has a Began, at least one Moved and an Ended; 0.2 s
		// gives round(6) = 6 steps, which is 7 frames for i = 0 to 6.
		int frames = Math.Max (2, (int)Math.Round (seconds / FrameTime));
		for (int i = 0; i <= frames; i++) {
			float f = (float)i / frames;
			var at = new Vector3 (x1 + (x2 - x1) * f, y1 + (y2 - y1) * f, 0f);
			// The mouse button is held on every frame but the last, so a script that reads the
			// mouse sees the release in the same frame that a script reading touches sees Ended.
			Input.mouseButton = i < frames;
			Input.mousePosition = at;
			// Each frame gets a new array holding a single touch, whose phase follows i: Began at
			// 0, Moved in between and Ended at the last step.
			Input.touches = new [] { new Touch { phase = i == 0 ? TouchPhase.Began : i < frames ? TouchPhase.Moved : TouchPhase.Ended, position = at } };
			Engine.Frame (FrameTime);
		}
		// Clears the input after the lift, so later frames see no finger.
		Input.mouseButton = false;
		Input.touches = new Touch[0];
	}

	/// <summary>Prints the screen: the active panels, the shown texts, the tappable buttons and the title's gradient.</summary>
	static void Show ()
	{
		var shown = Engine.objects.Where (o => o.activeInHierarchy).ToList ();
		// Only panels that are active in the hierarchy are listed, so a panel under an inactive
		// parent is left out even if it is set active itself.
		Console.WriteLine ("panels: " + string.Join (", ", panels.Where (p => p.activeInHierarchy).Select (p => p.name)));
		// Texts that are disabled or empty are skipped, which hides labels built with the default
		// empty text.
		foreach (var text in shown.Select (o => o.GetComponent<Text> ()).Where (t => t != null && t.enabled && t.text != string.Empty)) {
			Console.WriteLine ("text " + text.name + ": " + text.text);
		}
		var buttons = shown.Where (o => o.GetComponent<Button> () != null && o.GetComponent<Button> ().interactable).Select (o => o.name).ToList ();
		// Buttons named only with digits are level buttons; these print as one range from the
		// lowest to the highest, so gaps between them do not show.
		var levels = buttons.Where (b => b.All (char.IsDigit)).Select (int.Parse).ToList ();
		Console.WriteLine ("icons: " + string.Join (", ", shown.Where (o => o.GetComponent<Image> () != null && o.GetComponent<Image> ().enabled).Select (o => o.name)));
		Console.WriteLine ("buttons: " + (levels.Count > 0 ? "levels " + levels.Min () + "-" + levels.Max () + ", " : string.Empty) + string.Join (", ", buttons.Where (b => !b.All (char.IsDigit))));
		// Vertices 0 and 3 are the top-left and bottom-left corners in the quad order of
		// UIGradientUtils.VerticePositions, so the two colours show the gradient from the top to
		// the bottom of the first quad.
		var mesh = GameObject.Find ("Title").GetComponent<Text> ().BuildMesh ();
		UIVertex top = new UIVertex (), bottom = new UIVertex ();
		mesh.PopulateUIVertex (ref top, 0);
		mesh.PopulateUIVertex (ref bottom, 3);
		Console.WriteLine ("title gradient: top " + top.color + ", bottom " + bottom.color);
	}

	/// <summary>
	/// With a null parent the object is a root; the active flag is applied after parenting.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var made = new GameObject (name);
		made.transform.parent = parent == null ? null : parent.transform;
		made.SetActive (active);
		return made;
	}

	/// <summary>
	/// Unlike Make, a panel starts inactive unless told otherwise and is added to the list that
	/// Show reports.
	/// </summary>
	static GameObject Panel (string name, GameObject parent = null, bool active = false)
	{
		var panel = Make (name, parent, active);
		panels.Add (panel);
		return panel;
	}

	static GameObject Label (string name, GameObject parent, string text = "")
	{
		var label = Make (name, parent);
		label.AddComponent<Text> ().text = text;
		return label;
	}

	static GameObject Icon (string name, GameObject parent, bool enabled = true)
	{
		var icon = Make (name, parent);
		icon.AddComponent<Image> ().enabled = enabled;
		return icon;
	}

	/// <summary>A button for each public handler, named after it and wired by name as a scene's OnClick is.</summary>
	static void Buttons (GameObject parent, object target, params string[] handlers)
	{
		foreach (var handler in handlers) {
			var method = target.GetType ().GetMethod (handler);
			Make (handler, parent).AddComponent<Button> ().onClick.AddListener (() => method.Invoke (target, null));
		}
	}

	static void BuildGameplay ()
	{
		// Must come first, because every Panel call below adds to this list.
		panels = new List<GameObject> ();
		var camera = Make ("Main Camera");
		// The tag lets Camera.main find this camera.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		var backdrop = Make ("Backdrop");
		backdrop.transform.position = new Vector3 (0f, 0f, 500f);
		// A 100000 by 100000 box at z 500, behind the ball at z 10, the cans at z 200 and the
		// fence at z 300; Raycast takes the nearest box first, so the backdrop is hit only where
		// nothing nearer is.
		backdrop.AddComponent<BoxCollider> ().size = new Vector3 (100000f, 100000f, 1f);

		var startup = Make ("GameStartup");
		var gameStartup = startup.AddComponent<GameStartup> ();
		gameStartup.LaunchAdUnitId = "launch-interstitial";
		gameStartup.NoAdsPlayerPreference = "NoAds";
		// The loading canvas is the one panel made active at start, apart from the level panel and
		// the shop's diamond panel.
		gameStartup.LoadingCanvas = Panel ("LoadingCanvas", startup, true);
		var notification = Make ("LocalNotification").AddComponent<LocalNotification> ();
		notification.notificationTitle = "The cans are waiting";
		notification.notificationText = "Come back and knock them all down!";
		notification.firstTriggerInSecond = LocalNotification.State1.thirtyMinutes;
		notification.intervalSeconds = LocalNotification.State2.oneDay;
		Make ("Ads").AddComponent<Ads> ().adUnitId = "level-interstitial";
		Make ("CoinManager").AddComponent<CoinManager> ();
		var toast = Label ("Toast", null);
		toast.AddComponent<ShowToast> ().toastText = toast.GetComponent<Text> ();
		// The toast's text starts hidden; ShowToast turns it on for each message.
		toast.GetComponent<Text> ().enabled = false;
		Make ("CanHitSound").AddComponent<AudioSource> ();
		// The fall command sends to this object, so the counter and the danger detector both live
		// on it.
		var floor = Make ("Floor");
		var counter = floor.AddComponent<FallingCanCounter> ();
		floor.AddComponent<DetectDangerCan> ();
		floor.AddComponent<AudioSource> ();
		counter.successSound = new AudioClip ("success");
		counter.failSound = new AudioClip ("fail");
		counter.throwSound = new AudioClip ("throw");
		var manager = Make ("GameplayManager").AddComponent<GameplayManager> ();
		var gradient = Label ("Title", null, "Knock the Cans").AddComponent<UITextGradient> ();
		gradient.m_color1 = new Color (1f, 0.8f, 0f);
		gradient.m_color2 = new Color (1f, 0.2f, 0f);

		var currency = Make ("Currency");
		Label ("Total Coin", currency);
		Label ("Total Diamond", currency);
		Buttons (currency, manager, "showInappPanel");

		// The level panel starts active, and its 100 numbered buttons all start not interactable,
		// so Show lists only the levels the game has since made interactable.
		manager.levelPanel = Panel ("Level Panel", null, true);
		for (int n = 1; n <= 100; n++) {
			int level = n;
			var button = Make (n + string.Empty, manager.levelPanel).AddComponent<Button> ();
			button.interactable = false;
			button.onClick.AddListener (() => manager.SpawnLevel (level));
		}
		Buttons (manager.levelPanel, manager, "handleSettingPanel", "showHomeVideoPopup");
		// Built inside the level panel, so it only shows while the level panel is active.
		manager.settingPanel = Panel ("Setting Panel", manager.levelPanel);
		Buttons (manager.settingPanel, manager, "HandleSoundOnClick", "closeSettingPanel");
		manager.soundOnHome = Icon ("Home Sound On", manager.settingPanel);
		manager.soundOffHome = Icon ("Home Sound Off", manager.settingPanel);
		manager.blackPanel = Panel ("Black Panel");
		manager.homeVideoPopup = Panel ("Home Video Popup");
		Buttons (manager.homeVideoPopup, manager, "closeHomeVideoPopup");
		manager.exitPanel = Panel ("Exit Panel");
		Label ("Exit Question", manager.exitPanel, "Leave the game?");

		manager.topPanel = Panel ("Top Panel");
		Label ("Target Text", manager.topPanel);
		Label ("Balls Text", manager.topPanel);
		Label ("SecondsText", manager.topPanel);
		Label ("Decimal", manager.topPanel);
		Label ("MiliSecondsText", manager.topPanel);
		Icon ("Infinite Time", manager.topPanel);
		// Infinite Balls starts with its image disabled, while Infinite Time starts enabled.
		Icon ("Infinite Balls", manager.topPanel, false);
		manager.GameplayTop = Make ("GameplayTop", manager.topPanel);
		Buttons (manager.topPanel, manager, "PauseHandle");
		// The next button starts not interactable; the counter gets the same object as nextButton.
		var next = Make ("next", manager.topPanel).AddComponent<Button> ();
		next.interactable = false;
		next.onClick.AddListener (manager.NextLevel);
		counter.nextButton = next.gameObject;
		manager.help = Panel ("Help", manager.topPanel);
		Label ("Help Text", manager.help, "Flick the ball at the cans");
		Buttons (manager.help, manager, "closeHelp");

		manager.pausePopup = Panel ("Pause Popup");
		Buttons (manager.pausePopup, manager, "closePause", "showExitPopup", "showReplayPopup", "HandleSoundOnClick");
		manager.soundOnPause = Icon ("Pause Sound On", manager.pausePopup);
		manager.soundOffPause = Icon ("Pause Sound Off", manager.pausePopup);
		manager.exitPopup = Panel ("Exit Popup");
		Buttons (manager.exitPopup, manager, "ExitGameplay", "hideExitPopup");
		manager.replayPopup = Panel ("Replay Popup");
		Buttons (manager.replayPopup, manager, "Replay", "hideReplayPopup");

		counter.continuePanel = Panel ("Continue Panel");
		Label ("total diamonds text", counter.continuePanel);
		counter.clockImage = Icon ("Clock Image", counter.continuePanel);
		counter.ballImage = Icon ("Ball Image", counter.continuePanel);
		counter.extraTimeText = Label ("Extra Time Text", counter.continuePanel, "+5 seconds for 50 diamonds");
		counter.extraBallText = Label ("Extra Ball Text", counter.continuePanel, "+1 ball for 50 diamonds");
		Buttons (counter.continuePanel, counter, "YesClick", "NoClick");

		manager.gameover = Panel ("Result Panel");
		counter.star = Icon ("Star", manager.gameover);
		counter.nostar = Icon ("No Star", manager.gameover);
		counter.wintext = Label ("Win Text", manager.gameover, "Level cleared!");
		counter.failtext = Label ("Fail Text", manager.gameover, "Level failed");
		counter.collectedCoins = Label ("gain coins text", manager.gameover);
		Buttons (manager.gameover, manager, "Replay", "ExitGameplay", "showGameoverShop");

		manager.popupBG = Panel ("Popup BG");
		manager.ratePopup = Panel ("Rate Popup");
		Buttons (manager.ratePopup, manager, "hideRateUsPopup");
		manager.sharePopup = Panel ("Share Popup");
		Buttons (manager.sharePopup, manager, "hideSharePopup");
		manager.congratulationPopup = Panel ("Congratulation Popup");
		Label ("Congratulation Text", manager.congratulationPopup, "All 100 levels cleared!");
		Buttons (manager.congratulationPopup, manager, "CloseCongratulationPopup");

		manager.InappPanel = Panel ("Inapp Panel");
		var shop = manager.InappPanel.AddComponent<ShopHandle> ();
		shop.shopPanel = manager.InappPanel;
		shop.shopCoins = Label ("total coins", shop.shopPanel);
		shop.shopDiamonds = Label ("shop diamonds", shop.shopPanel);
		Buttons (shop.shopPanel, shop, "displayDiamondPanel", "displayCoinPanel", "displayBallPanel");
		Buttons (shop.shopPanel, manager, "closeInappPanel");
		shop.diamondOn = Icon ("Diamond Tab On", shop.shopPanel);
		shop.diamondOff = Icon ("Diamond Tab Off", shop.shopPanel);
		shop.coinOn = Icon ("Coin Tab On", shop.shopPanel);
		shop.coinOff = Icon ("Coin Tab Off", shop.shopPanel);
		shop.ballOn = Icon ("Ball Tab On", shop.shopPanel);
		shop.ballOff = Icon ("Ball Tab Off", shop.shopPanel);
		// Hiding diamondOff, coinOn and ballOn leaves the diamond tab shown as selected, which
		// matches the Diamond Panel being the only shop panel made active below.
		foreach (var tab in new [] { shop.diamondOff, shop.coinOn, shop.ballOn }) {
			tab.SetActive (false);
		}
		shop.diamondPanel = Panel ("Diamond Panel", shop.shopPanel, true);
		shop.coinPanel = Panel ("Coin Panel", shop.shopPanel);
		shop.ballPanel = Panel ("Ball Panel", shop.shopPanel);
		Buttons (shop.ballPanel, shop, "selectDefaultBall", "selectBall1", "selectBall2", "selectBall3", "selectBall4", "selectBall5", "selectBall6", "selectBall7");
		// && binds tighter than ||, so this takes fields starting with "us", or starting with
		// "coin" and exactly five characters long; coinOn, coinOff and coinPanel are too long and
		// are skipped.
		foreach (var field in typeof (ShopHandle).GetFields ().Where (f => f.Name.StartsWith ("us") || f.Name.StartsWith ("coin") && f.Name.Length == 5)) {
			var icon = Icon (field.Name, shop.ballPanel);
			// The coin icons start shown and the "us" icons hidden; SetValue needs each chosen
			// field to be of type GameObject, or it throws ArgumentException.
			icon.SetActive (field.Name.StartsWith ("coin"));
			field.SetValue (shop, icon);
		}
		// The shop and the manager get the same popup object, so either one acts on a single
		// shared popup.
		shop.ballConfirmUnlockPopup = manager.ballConfirmUnlockPopup = Panel ("Ball Confirm Unlock Popup", shop.shopPanel);
		Label ("Confirm Text", shop.ballConfirmUnlockPopup, "Unlock this ball for 3000 coins?");
		Buttons (shop.ballConfirmUnlockPopup, shop, "selectBallConfirm", "closeBallConfirm");
		shop.coinsPurchasePopup = manager.coinsPurchasePopup = Panel ("Coins Purchase Popup", shop.shopPanel);
		Label ("Purchase Text", shop.coinsPurchasePopup, "Not enough coins: buy more");
		Buttons (shop.coinsPurchasePopup, shop, "closeCoinsPurchasePopup");

		manager.GameoverShopCanvas = Panel ("Gameover Shop");
		manager.gameoverShopCoins = Label ("Gameover Shop Coins", manager.GameoverShopCanvas);
		manager.gameoverShopDiamonds = Label ("Gameover Shop Diamonds", manager.GameoverShopCanvas);
		Buttons (manager.GameoverShopCanvas, manager, "closeGameoverShop");
		manager.gameoverballConfirmPopup = Panel ("Gameover Ball Confirm Popup", manager.GameoverShopCanvas);
		manager.gameoverCoinsPurchasePopup = Panel ("Gameover Coins Purchase Popup", manager.GameoverShopCanvas);
	}

	static GameObject Ball (string name)
	{
		// The "ball" tag is what the hit command searches for.
		var ball = new GameObject (name) { tag = "ball" };
		// x 360 is the middle of the default 720-wide screen; the 120 by 120 box takes a touch
		// within 60 of (360, 200), and z 10 puts it in front of every level prop.
		ball.transform.position = new Vector3 (360f, 200f, 10f);
		ball.AddComponent<BoxCollider> ().size = new Vector3 (120f, 120f, 1f);
		// Kinematic, and AddForce here only stores a velocity, so the ball never moves by itself.
		ball.AddComponent<Rigidbody> ().isKinematic = true;
		ball.AddComponent<Animator> ();
		ball.AddComponent<TrailRenderer> ().enabled = false;
		ball.AddComponent<AudioSource> ();
		var swipe = ball.AddComponent<SwipeScript> ();
		swipe.canHitSound = new AudioClip ("can hit");
		swipe.woodCanHitSound = new AudioClip ("wood can hit");
		swipe.ironCanHitSound = new AudioClip ("iron can hit");
		swipe.woodSound = new AudioClip ("wood");
		swipe.wallSound = new AudioClip ("fence hit");
		return ball;
	}

	/// <summary>The level rule: 3 balls and 3 cans with a fence; every 5th level timed with 100 balls, every 7th a target level, from 88 on a danger can.</summary>
	static GameObject Level (int n)
	{
		// The level object is named after its number, like its prefab.
		var level = new GameObject (n + string.Empty);
		var targets = level.AddComponent<TargetsBalls> ();
		targets.NoOfBalls = 3;
		targets.NoOfCans = 3;
		// Three cans at x 200, 360 and 520 with the tags "can", "wood can" and "iron can".
		Prop ("Can 1", "can", level, 200f);
		Prop ("Can 2", "wood can", level, 360f);
		Prop ("Can 3", "iron can", level, 520f);
		// This position replaces the one Prop set, placing the fence higher and further back (y
		// 900, z 300) than the cans.
		Prop ("Fence", "Untagged", level, 360f).transform.position = new Vector3 (360f, 900f, 300f);
		// The rules add up: level 35 is timed with 100 balls and is also a target level; level 90
		// is timed and has the danger can; level 91 (7 × 13) is a target level with the danger
		// can.
		if (n % 5 == 0) {
			level.AddComponent<Timer> ().timer = 30f;
			targets.NoOfBalls = 100;
		}
		if (n % 7 == 0) {
			targets.isTarget = true;
			targets.NoOfCans = 2;
			Prop ("Target 1", "target", level, 100f);
			Prop ("Target 2", "target", level, 620f);
		}
		if (n >= 88) {
			Prop ("Danger Can", "danger can", level, 440f);
		}
		return level;
	}

	static GameObject Prop (string name, string tag, GameObject level, float x)
	{
		// Each prop is parented first and then placed at height 1100 and depth 200, at the given
		// x.
		var prop = new GameObject (name) { tag = tag };
		prop.transform.parent = level.transform;
		prop.transform.position = new Vector3 (x, 1100f, 200f);
		prop.AddComponent<BoxCollider> ().size = new Vector3 (80f, 120f, 80f);
		return prop;
	}
}
