using System.Collections.Generic;

namespace UTNotifications
{
    /// <summary>
    /// Holds a notification button's title and optional user data, which JsonUtils turns into JSON.
    /// </summary>
    public class Button
    {
        public string title;
        public IDictionary<string, string> userData;

        public Button(string title, IDictionary<string, string> userData = null)
        {
            this.title = title;
            this.userData = userData;
        }
    }
}
