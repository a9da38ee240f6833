// Stand-in for the host's SDRSharp.Radio library: the settings helper the plugin calls.
// It keeps the settings in settings.xml beside the program, so what is saved is read back after a restart.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SDRSharp.Radio
{
    public static class Utils
    {
        private static readonly string SettingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.xml");
        private static readonly Dictionary<string, string> Settings = File.Exists(SettingsFile)
            ? XDocument.Load(SettingsFile).Root.Elements("add").ToDictionary(e => (string)e.Attribute("key"), e => (string)e.Attribute("value"))
            : new Dictionary<string, string>();

        public static string GetStringSetting(string name, string defaultValue)
        {
            lock (Settings)
            {
                string value;
                return Settings.TryGetValue(name, out value) ? value : defaultValue;
            }
        }

        public static bool GetBooleanSetting(string name)
        {
            bool value;
            return bool.TryParse(GetStringSetting(name, null), out value) && value;
        }

        public static int GetIntSetting(string name, int defaultValue)
        {
            int value;
            return int.TryParse(GetStringSetting(name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Colours are saved as ARGB hex, for example FFFF0000 for red.
        /// </summary>
        public static Color GetColorSetting(string name, Color defaultColor)
        {
            int argb;
            return int.TryParse(GetStringSetting(name, null), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb) ? Color.FromArgb(argb) : defaultColor;
        }

        public static void SaveSetting(string name, object value)
        {
            lock (Settings)
            {
                Settings[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
                new XElement("settings", Settings.Select(s => new XElement("add", new XAttribute("key", s.Key), new XAttribute("value", s.Value)))).Save(SettingsFile);
            }
        }
    }
}
