using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using SDRSharp.Common;

namespace SDRSharp.FreqMgr
{
    /// <summary>
    /// The class the host loads: it creates the database when absent and the panel the host shows.
    /// </summary>
    public class FreqMgrPlugin : ISharpPlugin
    {
        private const string DisplayNameText = "Frequency Manager";
        private FreqMgrCollapsiblePanel _panel;

        public string DisplayName
        {
            get { return DisplayNameText; }
        }

        public UserControl GuiControl
        {
            get { return _panel; }
        }

        public void Initialize(ISharpControl control)
        {
            CreateDatabase();
            _panel = new FreqMgrCollapsiblePanel(control);
        }

        public void Close()
        {
            if (_panel != null) _panel.ClosePanel();
        }

        /// <summary>
        /// The schema only creates the tables that are absent, so it runs at every start.
        /// </summary>
        private static void CreateDatabase()
        {
            Directory.CreateDirectory(Common.DbPath);
            string schema;
            using (var reader = new StreamReader(typeof(FreqMgrPlugin).Assembly.GetManifestResourceStream("SDRSharp.FreqMgr.Schema.sql")))
            {
                schema = reader.ReadToEnd();
            }
            using (var sqlConnection = Common.GetSqlConnection())
            {
                using (var cmd = new SQLiteCommand(schema, sqlConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
