using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SDRSharp.FreqMgr;
using SDRSharp.Radio;
using SDRSharpHost;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FreqMgr.Tests
{
    /// <summary>
    /// Base of the tests: starts the host stand-in with the plugin over the tests' own settings and
    /// database, and drives the windows as a user would. Modal windows block the test's code, so a
    /// timer answers them: the one the test expects with its answer; any other is closed and fails
    /// the test. Every window is closed after each test.
    /// </summary>
    public abstract class UiTest : IDisposable
    {
        protected static readonly string DbFile;
        private readonly Timer _dialogs = new Timer { Interval = 100 };
        private readonly List<string> _unexpected = new List<string>();
        private readonly HashSet<Form> _seen = new HashSet<Form>();
        private Action<Form> _answer;
        protected HostForm Host;

        static UiTest()
        {
            // Before anything reads a setting: every run starts from no settings and no database.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.xml"));
            var dbFile = Path.Combine(Path.GetTempPath(), "freqmgr-tests", "FreqMgr.db");
            // The plugin joins folder and file with a backslash: this is the file SQLite opens.
            DbFile = Path.GetDirectoryName(dbFile) + "\\" + Path.GetFileName(dbFile);
            File.Delete(DbFile);
            Utils.SaveSetting("freqMgrAlternateDb", dbFile);
            // As under a debugger: a window touched off its own thread throws.
            Control.CheckForIllegalCrossThreadCalls = true;
        }

        protected UiTest()
        {
            // Each test's start creates the database afresh.
            if (File.Exists(DbFile)) Sql("drop table if exists Data; drop table if exists Groups; drop table if exists GroupFreq");
            _dialogs.Tick += AnswerDialogs;
        }

        protected FreqMgrCollapsiblePanel Panel => Host.Controls.OfType<FreqMgrCollapsiblePanel>().Single();

        protected void Start(string signals = "")
        {
            Host = new HostForm(signals);
            Host.Show();
            _dialogs.Start();
            Pump();
        }

        public void Dispose()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Reverse().ToList()) form.Close();
            Pump();
            _dialogs.Dispose();
            Assert.Empty(_unexpected);
        }

        /// <summary>
        /// The next modal window is handed to the answer, which must close it.
        /// </summary>
        protected void Answer(Action<Form> answer)
        {
            _answer = answer;
        }

        private void AnswerDialogs(object sender, EventArgs e)
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && _seen.Add(f)).ToList())
            {
                var answer = _answer;
                _answer = null;
                if (answer != null)
                {
                    answer(form);
                }
                else
                {
                    _unexpected.Add(form.Text);
                    form.Close();
                }
            }
        }

        protected static void Pump(int ms = 100)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (DateTime.Now < end);
        }

        protected static void WaitFor(Func<bool> condition, int ms = 5000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        protected static T Find<T>(Control root, string name) where T : Control
        {
            return root.Controls.Find(name, true).OfType<T>().Single();
        }

        protected static void Click(Control root, string name)
        {
            Find<Button>(root, name).PerformClick();
            Pump();
        }

        internal Browse OpenBrowse()
        {
            Click(Panel, "browseButton");
            return Application.OpenForms.OfType<Browse>().Single();
        }

        internal static DataGridView Grid(Browse browse)
        {
            return Find<DataGridView>(browse, "dgv");
        }

        /// <summary>
        /// The descriptions of the rows the grid shows.
        /// </summary>
        internal static string[] Shown(Browse browse)
        {
            return Grid(browse).Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Description"].Value.ToString()).ToArray();
        }

        internal static void Select(Browse browse, params string[] descriptions)
        {
            var grid = Grid(browse);
            grid.ClearSelection();
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (!descriptions.Contains(row.Cells["Description"].Value.ToString())) continue;
                if (grid.SelectedRows.Count == 0) grid.CurrentCell = row.Cells["Frequency"];
                row.Selected = true;
            }
        }

        /// <summary>
        /// Right-clicks the first selected row and, while its context menu is up, chooses an item
        /// if it is enabled, as a user can. Mono's menu loop ignores timers and keys sent from
        /// code, so the choice is posted to run in that loop, and the menu is closed as Escape
        /// closes it in Mono's menu tracker.
        /// </summary>
        internal static void ChooseFromMenu(Browse browse, params string[] path)
        {
            var grid = Grid(browse);
            var menu = (ContextMenu)typeof(Browse).GetField("dgvEditMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(browse);
            browse.BeginInvoke(new Action(() =>
            {
                var tracker = typeof(Menu).GetField("tracker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
                tracker.GetType().GetMethod("Deactivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tracker, null);
                Menu items = menu;
                MenuItem item = null;
                foreach (var text in path)
                {
                    item = items.MenuItems.Cast<MenuItem>().Single(m => m.Text == text);
                    items = item;
                }
                if (item.Enabled) item.PerformClick();
            }));
            var row = grid.SelectedRows[0].Index;
            var click = new DataGridViewCellMouseEventArgs(3, row, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { click });
            Pump();
        }

        /// <summary>
        /// Runs SQL on the plugin's database, with values as @p0, @p1 and so on; returns the first
        /// column of the first row.
        /// </summary>
        protected static object Sql(string sql, params object[] values)
        {
            using (var sqlConnection = Common.GetSqlConnection())
            {
                using (var cmd = new System.Data.SQLite.SQLiteCommand(sql, sqlConnection))
                {
                    for (var i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                    return cmd.ExecuteScalar();
                }
            }
        }

        protected static long AddStation(long frequency, string description)
        {
            Sql("insert into Data (Frequency, Description, Mode, [Filter Type], [Filter Bandwidth]) values (@p0, @p1, 'NFM', 'Hamming', 10000)", frequency, description);
            return (long)Sql("select max(Id) from Data");
        }

        protected static long AddGroup(string name, params long[] stationIds)
        {
            Sql("insert into Groups (Name) values (@p0)", name);
            var id = (long)Sql("select max(Id) from Groups");
            foreach (var stationId in stationIds) Sql("insert into GroupFreq (GroupId, FreqId) values (@p0, @p1)", id, stationId);
            return id;
        }
    }
}
