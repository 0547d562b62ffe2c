// Stand-in for the notification plugin's manager, not the plugin itself: it keeps the app icon's
// badge and the scheduled notifications in a file beside the PlayerPrefs one, and prints each
// notification that it keeps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace UTNotifications
{
	public sealed class Manager
	{
		static Manager instance;

		int badge;
		// Each kept notification: id, the time of its first trigger (UTC ticks) and its badge number.
		List<long[]> kept = new List<long[]> ();

		public static Manager Instance {
			get { return instance ?? (instance = new Manager ()); }
		}

		static string FilePath {
			get { return Engine.prefsFile + ".notifications"; }
		}

		Manager ()
		{
			if (File.Exists (FilePath)) {
				var lines = File.ReadAllLines (FilePath);
				badge = int.Parse (lines [0]);
				kept = lines.Skip (1).Select (l => l.Split ('\t').Select (long.Parse).ToArray ()).ToList ();
			}
		}

		/// <summary>A kept notification whose time has come sets the badge to its badge number.</summary>
		public bool Initialize (bool willHandleReceivedNotifications, int startId, bool incrementalId)
		{
			foreach (var notification in kept.Where (n => n [1] <= DateTime.UtcNow.Ticks)) {
				badge = (int)notification [2];
			}
			Save ();
			return true;
		}

		public int GetBadge ()
		{
			return badge;
		}

		public void SetBadge (int badgeNumber)
		{
			badge = badgeNumber;
			Save ();
		}

		public void ScheduleNotificationRepeating (int firstTriggerInSeconds, int intervalSeconds, string title, string text, int id, IDictionary<string, string> userData, string notificationProfile, int badgeNumber, ICollection<Button> buttons)
		{
			kept.RemoveAll (n => n [0] == id);
			kept.Add (new long[] { id, DateTime.UtcNow.AddSeconds (firstTriggerInSeconds).Ticks, badgeNumber });
			Save ();
			Debug.Log ("Notification " + id + " kept: first in " + firstTriggerInSeconds + " s, every " + intervalSeconds + " s, \"" + title + "\", \"" + text
				+ "\", profile " + notificationProfile + ", badge " + badgeNumber + ", user data " + Json (JsonUtils.ToJson (userData)) + ", buttons " + Json (JsonUtils.ToJson (buttons)));
		}

		static string Json (JSONNode node)
		{
			return node == null ? "null" : node.ToString ();
		}

		void Save ()
		{
			File.WriteAllLines (FilePath, new [] { badge.ToString () }.Concat (kept.Select (n => string.Join ("\t", n))));
		}
	}
}
