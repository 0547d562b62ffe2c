/*
 * Keeps one persistent instance that, half a second after start, initializes the notification
 * manager, clears the icon badge and, on the first run for this app identifier, schedules one
 * repeating notification. Editor-chosen enum values are mapped to seconds, and a PlayerPrefs flag
 * keyed by the app identifier stops later launches from scheduling again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UTNotifications;
using UnityEngine.UI;

public class LocalNotification : MonoBehaviour
{
    public enum State1 { thirtyMinutes, twoMinute, fiveMinute };
    public enum State2 { oneDay, oneMinute, fiveMinute };
    public static LocalNotification instance;
    public string notificationTitle;
    public string notificationText;
    public State1 firstTriggerInSecond;
    public State2 intervalSeconds;

    protected const int LocalNotificationId = 1;
    protected const int ScheduledNotificationId = 2;
    string profileName = "default";

    void Start()
    {
        // The first instance survives scene loads; any later copy destroys its object and returns
        // before starting the coroutine, so initialization runs once.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            DestroyObject(gameObject);
            return;
        }
        StartCoroutine(InitializingNotification());
    }

    private System.Collections.IEnumerator InitializingNotification()
    {
        yield return new WaitForSeconds(0.5f);
        var notificationsManager = Manager.Instance;
        Initialize();
    }

    protected void Initialize()
    {
        var testAttachment = new Dictionary<string, string>
        {
            { "image_url", "http://notifications.example/games/android/notificationbanner/" + Application.identifier + ".webp"},
        };
        bool inited = Manager.Instance.Initialize(true, 0, false);
        // A badge of exactly 1 is cleared and nothing is scheduled; any other value is also
        // cleared and then goes on to the scheduling check.
        if (Manager.Instance.GetBadge() == 1)
        {
            Manager.Instance.SetBadge(0);
        }
        else
        {
            Manager.Instance.SetBadge(0);
            if (inited && PlayerPrefs.GetInt(Application.identifier) == 0)
            {
                // Example: fiveMinute first trigger with oneDay interval gives sec1 300 and sec2
                // 86400.
                int sec1 = 0, sec2 = 0;
                if (this.firstTriggerInSecond == State1.twoMinute)
                    sec1 = 120;
                else if (this.firstTriggerInSecond == State1.fiveMinute)
                    sec1 = 300;
                else if (this.firstTriggerInSecond == State1.thirtyMinutes)
                    sec1 = 30 * 60;

                if (this.intervalSeconds == State2.oneMinute)
                    sec2 = 60;
                else if (this.intervalSeconds == State2.fiveMinute)
                    sec2 = 300;
                else if (this.intervalSeconds == State2.oneDay)
                    sec2 = 1440 * 60;

                Manager.Instance.ScheduleNotificationRepeating(sec1, sec2, notificationTitle, notificationText, ScheduledNotificationId, testAttachment, profileName, 1, null);
                // Storing 1 makes the check above fail on every later launch.
                PlayerPrefs.SetInt(Application.identifier, 1);
            }
        }
    }
}
