/*
 * Shared static helpers for the frequency manager. The static constructor resolves the database
 * location once, from a host setting or a per-user default, and every connection opened later uses
 * that string. Window size and position are stored through host settings as one "w,h|x,y" string
 * and read back with ConfigUtils. The group list query returns a name-sorted view, optionally with
 * a sentinel row. Failures in the settings and group methods fall back to empty values instead of
 * throwing.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace SDRSharp.FreqMgr
{
    internal static class Common
    {
        private const string Copyright = "Copyright © Sample Author 2012-2014";
        private const string TimeFormat = "H.mm.ss.fffffff";
        internal static string DbPath;
        internal static string DbConnString;
        internal static string DbFileName;
        internal static string NumericFormat = "N0";
        internal static string DateOnlyFormat = "d";
        internal static string DateSaveFormat = "s";
        /// <summary>
        /// Both texts are read from host settings once, at type initialisation, so later changes to
        /// the settings are not seen until restart.
        /// </summary>
        internal static readonly string NoneText = Radio.Utils.GetStringSetting("freqMgrNoneText", "None");
        internal static readonly string UnidText = Radio.Utils.GetStringSetting("freqMgrUnidText", "Unidentified. Not in database.");
        internal static NumberStyles NsThou = NumberStyles.AllowThousands;
        internal static NumberStyles NsThouSign = NumberStyles.AllowLeadingSign | NumberStyles.AllowThousands;
        internal static string[] FilterTypeArray = {"Hamming", "Blackman", "Blackman-Harris 4", "Blackman-Harris 7", "Hann-Poisson", "Youssef"};

        /// <summary>
        /// Runs before any member of Common is first used, so DbConnString is ready before
        /// GetSqlConnection can be called.
        /// </summary>
        static Common()
        {
            // Initialize path/filename from default in case host config setting is absent
            DbPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\SDRSFM";
            DbFileName = "FreqMgr.db";
            // Override path/filename from host config setting if present
            string alternateDbPath = Radio.Utils.GetStringSetting("freqMgrAlternateDb", null);
            if (!string.IsNullOrEmpty(alternateDbPath))
            {
                // An alternate setting such as "D:\Data\my.db" gives DbPath "D:\Data" and
                // DbFileName "my.db".
                DbPath = Path.GetDirectoryName(alternateDbPath);
                DbFileName = Path.GetFileName(alternateDbPath);
            }
            // Build access string to database
            DbConnString =
                string.Format("Data Source={0}\\{1};Version=3;New=True;Pooling=True;Max Pool Size=100;", DbPath,
                              DbFileName);
        }

        /// <summary>
        /// Returns an open connection, or null after showing an error box if opening fails.
        /// </summary>
        internal static SQLiteConnection GetSqlConnection()
        {
            SQLiteConnection sqlCon = null;
            try
            {
                sqlCon = new SQLiteConnection(DbConnString);
                sqlCon.Open();
            }
            catch (Exception e)
            {
                // The message includes the stack trace.
                string s = string.Format("Unable to connect to Frequency Manager database.  Cannot continue.  The error was: \n\r{0}", e.Message + "\n\r" + e.StackTrace.Trim());
                MessageBox.Show(s, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return sqlCon;
        }

        /// <summary>
        /// Both outputs are always assigned: any failure leaves Size and Point at zero.
        /// </summary>
        internal static void GetWindowSettings(string windowNameKey, out Size sz, out Point lo)
        {
            try
            {
                string settings = Radio.Utils.GetStringSetting(windowNameKey, "0,0|100,100");
                string[] splitParts = settings.Split('|');
                // Retrieve width,height
                string sizePair = splitParts[0];
                ConfigUtils cu = new ConfigUtils();
                // ExtractValues returns null on a bad pair, so v[0] then throws and the catch
                // below supplies the zero defaults.
                int[] v = cu.ExtractValues(sizePair);
                sz = new Size(v[0], v[1]);
                // Retrieve left,top
                string locPair = splitParts[1];
                v = cu.ExtractValues(locPair);
                lo = new Point(v[0], v[1]);
            }
            catch (Exception)
            {
                sz = new Size();
                lo = new Point();
            }
        }

        /// <summary>
        /// A 1024x768 window at (10,20) is saved as "1024,768|10,20", the format GetWindowSettings
        /// splits on '|' and ','.
        /// </summary>
        internal static void SaveWindowSettings(string windowNameKey, Size sz, Point lo)
        {
            string sizePair = string.Format("{0},{1}", sz.Width, sz.Height);
            string locPair = string.Format("{0},{1}", lo.X, lo.Y);
            string windowSettings = string.Join("|", new[] { sizePair, locPair });
            Radio.Utils.SaveSetting(windowNameKey, windowSettings);
        }

        internal static DataView GetGroupList(bool addNoneToList)
        {
            DataSet ds = null;
            try
            {
                // If GetSqlConnection returned null, Fill throws and the empty catch below turns
                // that into an empty list.
                using (SQLiteConnection sqlCon = GetSqlConnection())
                {
                    using (SQLiteCommand sqlCmd = new SQLiteCommand("select Id, Name from Groups order by Name", sqlCon))
                    {
                        using (SQLiteDataAdapter adapt = new SQLiteDataAdapter(sqlCmd))
                        {
                            ds = new DataSet();
                            adapt.Fill(ds);
                            if (addNoneToList)
                            {
                                // The sentinel row carries Id -1 so callers can tell "no group"
                                // from a real group id.
                                DataRow dr = ds.Tables[0].NewRow();
                                dr["Id"] = -1;
                                dr["Name"] = NoneText;
                                ds.Tables[0].Rows.InsertAt(dr, 0);
                                // AcceptChanges marks the sentinel row as unchanged, so it is not
                                // treated as a pending insert.
                                ds.Tables[0].AcceptChanges();
                            }
                            // The view sorts by Name, so the sentinel inserted at position 0 is
                            // placed among the names by its text rather than kept first.
                            ds.Tables[0].DefaultView.Sort = "Name ASC";
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // If the query fails, ds stays null or holds no table, and an empty list is returned.
            return ds != null && ds.Tables.Count > 0 ? ds.Tables[0].DefaultView : new DataView(new DataTable { Columns = { "Id", "Name" } });
        }

        internal static double RoundDownFreq(double number)
        {
            // A plain floor to whole units: 145.7 becomes 145.
            return Math.Floor(number);
        }

        /// <summary>
        /// 145.2 becomes 146; whole numbers such as 145.0 are returned unchanged.
        /// </summary>
        internal static double RoundUpFreq(double number)
        {
            return Math.Ceiling(number);
        }

        /// <summary>
        /// Both Log overloads have empty bodies, so calls do nothing; NoInlining keeps them as real
        /// calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void Log() { }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void Log(string text) { }
    }
}
