using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing.Design;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using SDRSharp.Common;

namespace SDRSharp.FreqMgr
{
    /// <summary>
    /// Enlarges the page area of a tab control by changing the rectangle in TCM_ADJUSTRECT before
    /// default handling: 3 pixels wider (2 left, 1 right) and 3 taller (1 top, 2 bottom). Every
    /// other message passes through unchanged.
    /// </summary>
    internal class NativeTabControl : NativeWindow
    {
        /// <summary>
        /// Four ints in sequential order, so it marshals to the Win32 RECT the message's lParam
        /// points to.
        /// </summary>
        private struct Rect
        {
            public int Left; // x position of upper-left corner
            public int Top; // y position of upper-left corner
            public int Right; // x position of lower-right corner
            public int Bottom; // y position of lower-right corner
        }
        private const int TCM_FIRST = 0x1300;
        /// <summary>
        /// 0x1300 + 40 = 0x1328.
        /// </summary>
        private const int TCM_ADJUSTRECT = (TCM_FIRST + 40);

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == TCM_ADJUSTRECT)
            {
                // lParam points to a rectangle the control owns; it is copied out here, changed,
                // and written back before the base call sees it.
                Rect rc = (Rect)m.GetLParam(typeof(Rect));
                rc.Left -= 2;
                rc.Right += 1;
                rc.Top -= 1;
                rc.Bottom += 2;
                // The rectangle holds only ints, so releasing the old contents frees nothing.
                Marshal.StructureToPtr(rc, m.LParam, true);
            }
            base.WndProc(ref m);
        }
    }

    /// <summary>
    /// The grid Browse shows its stations in.
    /// </summary>
    internal sealed class FreqMgrDataGridView : DataGridView
    {
    }

    /// <summary>
    /// One entry of the list SettingsPersisterLogger keeps.
    /// </summary>
    public class LogSettings
    {
    }

    /// <summary>
    /// Saves and loads the list of LogSettings as XML in a fixed-name file in the executable's
    /// folder.
    /// </summary>
    public class SettingsPersisterLogger
    {
        private readonly string _settingsFolder;
        private const string SettingsFilename = "freqmgr_log_conf.xml";

        public SettingsPersisterLogger()
        {
            _settingsFolder = Path.GetDirectoryName(Application.ExecutablePath);
        }

        /// <summary>
        /// Returns an empty list when the file is absent or deserializes to null, so callers never
        /// receive null from this path.
        /// </summary>
        public List<LogSettings> readConfig()
        {
            if (File.Exists(Path.Combine(_settingsFolder, SettingsFilename)))
            {
                var settings = ReadObject<List<LogSettings>>(SettingsFilename);
                if (settings != null)
                {
                    return settings;
                }
            }
            return new List<LogSettings>();
        }

        public void writeConfig(List<LogSettings> config)
        {
            WriteObject(config, SettingsFilename);
        }

        private T ReadObject<T>(string fileName)
        {
            var fileSpec = Path.Combine(_settingsFolder, fileName);
            if (!File.Exists(fileSpec))
            {
                // For a list type, default(T) is null.
                return default(T);
            }

            using (var fileStream = new FileStream(fileSpec, FileMode.Open))
            {
                var serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(fileStream);
            }
        }

        private void WriteObject<T>(T obj, string fileName)
        {
            var fileSpec = Path.Combine(_settingsFolder, fileName);
            // FileMode.Create truncates an existing file, so each write replaces the whole list.
            using (var fileStream = new FileStream(fileSpec, FileMode.Create))
            {
                // Uses the runtime type of obj rather than T.
                var serializer = new XmlSerializer(obj.GetType());
                serializer.Serialize(fileStream, obj);
            }
        }
    }
}
