using System.Collections.Generic;

namespace UTNotifications
{
    /// <summary>
    /// Converts buttons and their user data into SimpleJSON nodes, returning null for null or empty
    /// input so callers can leave the field out.
    /// </summary>
    public sealed class JsonUtils
    {
        public JsonUtils() { }

        public static JSONArray ToJson(ICollection<Button> buttons)
        {
            if (buttons == null || buttons.Count == 0)
            {
                return null;
            }

            var buttonsJson = new JSONArray();

            foreach (var button in buttons)
            {
                var buttonJson = new JSONClass();
                buttonJson.Add("title", button.title);

                // A button without user data gets no userData key rather than an empty object.
                var userDataJson = ToJson(button.userData);
                if (userDataJson != null)
                {
                    buttonJson.Add("userData", userDataJson);
                }

                buttonsJson.Add(buttonJson);
            }

            return buttonsJson;
        }

        public static JSONNode ToJson(IDictionary<string, string> userData)
        {
            if (userData == null || userData.Count == 0)
            {
                return null;
            }

            var userDataJson = new JSONClass();
            foreach (var elem in userData)
            {
                // Each value is stored as a JSON string under its own key, so the result is a flat
                // object.
                userDataJson.Add(elem.Key, new JSONData(elem.Value));
            }

            return userDataJson;
        }
    }
}
