// What every test starts from: a launch of the example host in a folder of its own, with every
// static of the game, the stand-ins and the host back as at a process start.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly string folder = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
	StringWriter output;

	protected GameTest ()
	{
		Directory.CreateDirectory (folder);
	}

	protected string Out { get { return output.ToString (); } }

	/// <summary>A launch of the app; what the previous one saved stays.</summary>
	protected void Launch (params string[] settings)
	{
		foreach (var type in new [] { typeof (GameplayManager), typeof (Engine), typeof (InterstitialAd), typeof (Program) }.SelectMany (t => t.Assembly.GetTypes ())) {
			foreach (var field in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where (f => !f.IsLiteral && !type.IsGenericTypeDefinition)) {
				field.SetValue (null, field.FieldType.IsValueType ? Activator.CreateInstance (field.FieldType) : null);
			}
			if (type.TypeInitializer != null && !type.IsGenericTypeDefinition) {
				type.TypeInitializer.Invoke (null, null);
			}
		}
		Console.SetOut (output = new StringWriter ());
		Program.Boot (new [] { "--prefs", Path.Combine (folder, "prefs.txt") }.Concat (settings).ToArray ());
		Play ("wait 0.1");
	}

	/// <summary>A first launch on the menu, then a quit and a launch with these preferences saved.</summary>
	protected void LaunchWith (params object[] prefs)
	{
		Launch ();
		for (int i = 0; i < prefs.Length; i += 2) {
			if (prefs [i + 1] is int) {
				PlayerPrefs.SetInt ((string)prefs [i], (int)prefs [i + 1]);
			} else {
				PlayerPrefs.SetString ((string)prefs [i], (string)prefs [i + 1]);
			}
		}
		Relaunch ();
	}

	protected void Relaunch ()
	{
		PlayerPrefs.Save ();
		Launch ();
	}

	protected static void Play (params string[] commands)
	{
		foreach (var command in commands) {
			Program.Run (command);
		}
	}

	protected const string Throw = "swipe 360 200 380 900 0.3";

	protected static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	protected static string Text (string name)
	{
		return Find (name).GetComponent<Text> ().text;
	}

	protected static bool Tappable (string name)
	{
		return Find (name) != null && Find (name).GetComponent<UnityEngine.UI.Button> ().interactable;
	}

	protected int Count (string printed)
	{
		return Out.Split (new [] { printed }, StringSplitOptions.None).Length - 1;
	}

	public void Dispose ()
	{
		Directory.Delete (folder, true);
	}
}
