/*
 * Lets the user save the radio's tuned frequency and settings as a station in an SQLite Data
 * table, sort stations into groups, open a Browse window over them, and scan the unlocked stations
 * of a group. Each database call opens its own connection through Common.GetSqlConnection. The
 * radio's Frequency change notifications keep the station label and Browse's selected row in step
 * with the tuning. A scan runs on a background thread. That thread hands the tuning, measuring,
 * database and window updates back to the UI thread through OnUi. A shared
 * CancellationTokenSource, made by the Scan button and cancelled by StopScan, ends the scan.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Threading;
using System.Windows.Forms;
using SDRSharp.Common;
using SDRSharp.Radio;

namespace SDRSharp.FreqMgr
{
    /// <summary>
    /// The panel the host shows: the tuned station, saving it, groups, Browse and the scanner.
    /// </summary>
    public partial class FreqMgrCollapsiblePanel : UserControl
    {
        /// <summary>
        /// Carries whether a scan is running. ScanButtonClick raises ScannerStateChanged with true
        /// when a scan starts, and StopScan raises it with false.
        /// </summary>
        internal sealed class ScannerStateChangedEventArgs : EventArgs
        {
            private readonly bool _isScanning;

            internal ScannerStateChangedEventArgs(bool isScanning)
            {
                _isScanning = isScanning;
            }

            internal bool IsScanning => _isScanning;
        }

        /// <summary>
        /// Prefix of every scanner setting key, so MuteAudio is stored as freqMgrScanMuteAudio.
        /// </summary>
        private const string ScanConfigKey = "freqMgrScan";
        private const string NoStationsText = "No unlocked stations to scan in this group.";
        // How long a signal may stay below target before the scan moves on.
        private const int NotBusyMs = 1000;
        /// <summary>
        /// Pause between spectrum readings while a station is held. With NotBusyMs at 1000, the
        /// not-busy wait takes about ten readings before giving up.
        /// </summary>
        private const int MeasureIntervalMs = 100;
        /// <summary>
        /// ReadStations reads these columns by name. Names with spaces need the square brackets in
        /// SQLite.
        /// </summary>
        private const string StationColumns = "Id, Frequency, Center, Description, Mode, Protocol, [Call Sign], Service, [Shift Enabled], Shift, [Filter Type], [Filter Bandwidth], [Filter Order], [Squelch Enabled], Squelch, [CW Shift], Notes, Date, Flagged, Locked";

        private readonly ISharpControl _control;
        /// <summary>
        /// Loaded from the host's settings at construction and passed to the ScannerConfig dialog.
        /// The scan thread reads it at each step.
        /// </summary>
        private readonly ScanConfigSettings _scanSettings = new ScanConfigSettings();
        /// <summary>
        /// Null while no Browse window is open. Its FormClosed handler sets it back to null, so
        /// each use checks it first.
        /// </summary>
        private Browse _browse;
        /// <summary>
        /// Created on a scan start when ShowScanDecisions is set, and reused for as long as it
        /// stays undisposed.
        /// </summary>
        private ScanDecisions _decisions;
        /// <summary>
        /// One source per scan: null before the first scan, and cancelled but not cleared by
        /// StopScan. The scan thread holds its own token, so a later scan's new source does not
        /// revive an old thread.
        /// </summary>
        private CancellationTokenSource _scan;
        /// <summary>
        /// Mute state when the scan started. StopScan restores it, since MuteAudio mutes and
        /// unmutes the radio during a scan.
        /// </summary>
        private bool _mutedBeforeScan;
        /// <summary>
        /// True while LoadGroupList rebinds the group list, so the selection changes raised by the
        /// rebinding are not passed to Browse.
        /// </summary>
        private bool _loadingGroups;

        internal event EventHandler<ScannerStateChangedEventArgs> ScannerStateChanged;
        internal event EventHandler<GroupsUpdatedEventArgs> GroupsUpdated;

        public FreqMgrCollapsiblePanel(ISharpControl control)
        {
            InitializeComponent();
            _control = control;
            // Settings load first, because the meter's watchdog flag below reads them.
            LoadScanSettings();
            LoadGroupList();
            meter.TargetDb = (int)targetLevel.Value;
            meter.WatchdogEnabled = _scanSettings.EnableWatchdog;
            // The meter runs only during a scan: ScanButtonClick enables it and StopScan disables
            // it.
            meter.Enabled = false;
            _control.PropertyChanged += RadioPropertyChanged;
            // Fills the label and description box for the frequency the radio is already on, since
            // no Frequency change has been raised yet.
            ShowTunedStation();
        }

        /// <summary>
        /// False before the first scan and after StopScan, because a cancelled source stays
        /// assigned.
        /// </summary>
        internal bool IsScanning => _scan != null && !_scan.IsCancellationRequested;

        /// <summary>
        /// Called by the plugin's Close: stops a running scan and closes Browse.
        /// </summary>
        internal void ClosePanel()
        {
            // Stopping restores the mute state and cancels the token, so the scan thread's pending
            // UI steps are skipped.
            if (IsScanning) StopScan(string.Empty);
            if (_browse != null) _browse.CloseBrowse();
        }

        #region stations

        private void RadioPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a Frequency change updates the station display. Setting Frequency in TuneRadio
            // also leads here when the host raises the change, including during a scan.
            if (e.PropertyName == "Frequency") ShowTunedStation();
        }

        /// <summary>
        /// Shows the tuned station's description and puts it in the box that Save stores.
        /// </summary>
        private void ShowTunedStation()
        {
            // One database query for an exact frequency match on every frequency change.
            var station = FindStation(_control.Frequency);
            // With no match, the label shows Common.UnidText and the box is emptied, so Save then
            // stores an empty description unless one is typed.
            stationLabel.Text = station == null ? Common.UnidText : station.Description;
            descriptionBox.Text = station == null ? string.Empty : station.Description;
            if (_browse == null) return;
            // Browse selects the row of a known station and clears its selection otherwise, so the
            // grid does not stay on a station the radio has left.
            if (station != null)
            {
                _browse.PositionGrid(_control.Frequency);
            }
            else
            {
                _browse.DeselectCurrentRow();
            }
        }

        private static FreqRecord FindStation(long frequency)
        {
            // The frequency is bound as a parameter. When several rows share it, the first row
            // read is used.
            var stations = ReadStations("where Frequency = @freq", new SQLiteParameter("@freq", frequency));
            return stations.Count == 0 ? null : stations[0];
        }

        private static List<FreqRecord> ReadStations(string where, params SQLiteParameter[] parameters)
        {
            var stations = new List<FreqRecord>();
            using (var sqlConnection = Common.GetSqlConnection())
            {
                // The where text is spliced into the SQL by string.Format, so callers pass fixed
                // text and put values in parameters; an empty where reads every row. Rows come
                // back sorted by frequency, which is also the scan order.
                using (var cmd = new SQLiteCommand(string.Format("select {0} from Data {1} order by Frequency", StationColumns, where), sqlConnection))
                {
                    cmd.Parameters.AddRange(parameters);
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Flag columns become bool through Convert.ToBoolean, so 0 is false
                            // and any other number is true. The other numbers go through Convert
                            // so SQLite's integer values fit the int and long properties.
                            stations.Add(new FreqRecord
                            {
                                Id = Convert.ToInt32(reader["Id"]),
                                Frequency = Convert.ToInt64(reader["Frequency"]),
                                Center = Convert.ToInt64(reader["Center"]),
                                Description = reader["Description"].ToString(),
                                Mode = reader["Mode"].ToString(),
                                Protocol = reader["Protocol"].ToString(),
                                Callsign = reader["Call Sign"].ToString(),
                                Service = reader["Service"].ToString(),
                                ShiftEnabled = Convert.ToInt32(reader["Shift Enabled"]),
                                Shift = Convert.ToInt64(reader["Shift"]),
                                FilterType = reader["Filter Type"].ToString(),
                                FilterBandwidth = Convert.ToInt32(reader["Filter Bandwidth"]),
                                FilterOrder = Convert.ToInt32(reader["Filter Order"]),
                                SquelchEnabled = Convert.ToInt32(reader["Squelch Enabled"]),
                                Squelch = Convert.ToInt32(reader["Squelch"]),
                                CwShift = Convert.ToInt32(reader["CW Shift"]),
                                Notes = reader["Notes"].ToString(),
                                Date = reader["Date"].ToString(),
                                Flagged = Convert.ToBoolean(reader["Flagged"]),
                                Locked = Convert.ToBoolean(reader["Locked"])
                            });
                        }
                    }
                }
            }
            return stations;
        }

        private static void Execute(string sql, params SQLiteParameter[] parameters)
        {
            // Opens and disposes its own connection, for statements that return no rows.
            using (var sqlConnection = Common.GetSqlConnection())
            {
                using (var cmd = new SQLiteCommand(sql, sqlConnection))
                {
                    cmd.Parameters.AddRange(parameters);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Stores the tuned frequency with the radio's settings: a new station, or an update of the
        /// one already there that keeps its flags, groups and other fields.
        /// </summary>
        private void SaveButtonClick(object sender, EventArgs e)
        {
            // A station found at this frequency keeps its Id, flags and text fields. A new record
            // gets empty strings for the fields the radio does not supply, so no parameter below
            // is null.
            var fr = FindStation(_control.Frequency) ?? new FreqRecord { Protocol = string.Empty, Callsign = string.Empty, Service = string.Empty, Notes = string.Empty };
            // The record made just above has Id 0, while a row read from the table carries its
            // stored Id.
            var isNew = fr.Id == 0;
            fr.Frequency = _control.Frequency;
            fr.Center = _control.CenterFrequency;
            fr.Description = descriptionBox.Text;
            fr.Mode = _control.DetectorType.ToString();
            // The radio's filter type index is stored as its name from Common.FilterTypeArray.
            // TuneRadio maps the name back with Array.IndexOf.
            fr.FilterType = Common.FilterTypeArray[_control.FilterType];
            fr.FilterBandwidth = _control.FilterBandwidth;
            fr.FilterOrder = _control.FilterOrder;
            fr.SquelchEnabled = _control.SquelchEnabled ? 1 : 0;
            fr.Squelch = _control.SquelchThreshold;
            fr.ShiftEnabled = _control.FrequencyShiftEnabled ? 1 : 0;
            fr.Shift = _control.FrequencyShift;
            fr.CwShift = _control.CWShift;
            // Every save, new or update, stamps the current time in Common.DateSaveFormat.
            fr.Date = DateTime.Now.ToString(Common.DateSaveFormat);

            // A NULL Id makes a new row; an existing Id replaces that row in place.
            using (var sqlConnection = Common.GetSqlConnection())
            {
                using (var cmd = new SQLiteCommand("insert or replace into Data (Id, Locked, Flagged, Frequency, Center, Description, Mode, Protocol, [Call Sign], Service, [Shift Enabled], Shift, [Filter Type], [Filter Bandwidth], [Filter Order], [Squelch Enabled], Squelch, [CW Shift], Notes, Date) " +
                                                   "values (@id, @locked, @flagged, @frequency, @center, @description, @mode, @protocol, @callSign, @service, @shiftEnabled, @shift, @filterType, @filterBandwidth, @filterOrder, @squelchEnabled, @squelch, @cwShift, @notes, @date)", sqlConnection))
                {
                    cmd.Parameters.AddWithValue("@id", isNew ? (object)DBNull.Value : fr.Id);
                    cmd.Parameters.AddWithValue("@locked", fr.Locked ? 1 : 0);
                    cmd.Parameters.AddWithValue("@flagged", fr.Flagged ? 1 : 0);
                    cmd.Parameters.AddWithValue("@frequency", fr.Frequency);
                    cmd.Parameters.AddWithValue("@center", fr.Center);
                    cmd.Parameters.AddWithValue("@description", fr.Description);
                    cmd.Parameters.AddWithValue("@mode", fr.Mode);
                    cmd.Parameters.AddWithValue("@protocol", fr.Protocol);
                    cmd.Parameters.AddWithValue("@callSign", fr.Callsign);
                    cmd.Parameters.AddWithValue("@service", fr.Service);
                    cmd.Parameters.AddWithValue("@shiftEnabled", fr.ShiftEnabled);
                    cmd.Parameters.AddWithValue("@shift", fr.Shift);
                    cmd.Parameters.AddWithValue("@filterType", fr.FilterType);
                    cmd.Parameters.AddWithValue("@filterBandwidth", fr.FilterBandwidth);
                    cmd.Parameters.AddWithValue("@filterOrder", fr.FilterOrder);
                    cmd.Parameters.AddWithValue("@squelchEnabled", fr.SquelchEnabled);
                    cmd.Parameters.AddWithValue("@squelch", fr.Squelch);
                    cmd.Parameters.AddWithValue("@cwShift", fr.CwShift);
                    cmd.Parameters.AddWithValue("@notes", fr.Notes);
                    cmd.Parameters.AddWithValue("@date", fr.Date);
                    cmd.ExecuteNonQuery();
                    // For a new row this reads back the Id SQLite assigned, so the Browse grid
                    // receives the stored Id.
                    fr.Id = (int)sqlConnection.LastInsertRowId;
                }
            }

            // An open Browse gets an added row for a new station and an updated row otherwise.
            if (_browse != null)
            {
                if (isNew)
                {
                    _browse.GridRowAdd(fr, false);
                }
                else
                {
                    _browse.GridRowUpdate(fr, false);
                }
            }
            // Refreshes the label, the description box and Browse's selection from the row just
            // written.
            ShowTunedStation();
        }

        /// <summary>
        /// Tunes the radio to the station, on the given frequency.
        /// </summary>
        private void TuneRadio(FreqRecord fr, long frequency)
        {
            // A stored centre of 0 or less leaves the radio's centre alone. The centre is set
            // before the frequency.
            if (fr.Center > 0) _control.CenterFrequency = fr.Center;
            _control.Frequency = frequency;
            DetectorType mode;
            // Mode holds a DetectorType name, because SaveButtonClick writes it with ToString, so
            // "NFM" parses back to DetectorType.NFM. A name that does not parse leaves the mode
            // unchanged.
            if (Enum.TryParse(fr.Mode, out mode)) _control.DetectorType = mode;
            var filterType = Array.IndexOf(Common.FilterTypeArray, fr.FilterType);
            // A filter name not in Common.FilterTypeArray gives -1 and leaves the filter type as
            // it is.
            if (filterType >= 0) _control.FilterType = filterType;
            // The remaining settings are written without checks. The stored 0 or 1 flags become
            // bools by comparison with 0.
            _control.FilterBandwidth = fr.FilterBandwidth;
            _control.FilterOrder = fr.FilterOrder;
            _control.SquelchEnabled = fr.SquelchEnabled != 0;
            _control.SquelchThreshold = fr.Squelch;
            _control.FrequencyShiftEnabled = fr.ShiftEnabled != 0;
            _control.FrequencyShift = fr.Shift;
            _control.CWShift = fr.CwShift;
        }

        private void BrowseButtonClick(object sender, EventArgs e)
        {
            // Only one Browse window exists at a time; a second click brings the open one forward.
            if (_browse != null)
            {
                _browse.Activate();
                return;
            }
            _browse = new Browse(_control.Frequency, this, Enum.GetNames(typeof(DetectorType)));
            _browse.StationSelected += BrowseStationSelected;
            _browse.StationEdited += BrowseStationEdited;
            // Clearing the field when the window closes lets the next click make a fresh Browse,
            // and stops the panel from calling a closed one.
            _browse.FormClosed += (s, args) => _browse = null;
            _browse.Show();
        }

        private void BrowseStationSelected(object sender, StationSelectedEventArgs e)
        {
            // Choosing a station in Browse tunes to the station's own frequency, without the
            // scanner's step snapping.
            TuneRadio(e.Record, e.Record.Frequency);
        }

        private void BrowseStationEdited(object sender, StationEditedEventArgs e)
        {
            // An edit in Browse may change the tuned station's description, so the label and box
            // are read again.
            ShowTunedStation();
        }

        #endregion

        #region groups

        private void LoadGroupList()
        {
            // Binding the data source and setting the selection raise SelectedIndexChanged; the
            // flag makes that handler ignore them.
            _loadingGroups = true;
            groupList.DataSource = Common.GetGroupList(true);
            groupList.DisplayMember = "Name";
            groupList.ValueMember = "Id";
            // Starts on the None entry. FindStringExact gives -1 if None is absent, which leaves
            // nothing selected.
            groupList.SelectedIndex = groupList.FindStringExact(Common.NoneText);
            _loadingGroups = false;
        }

        /// <summary>
        /// Adds the group named in the list's text. An empty name or one already listed adds nothing.
        /// </summary>
        private void AddGroupButtonClick(object sender, EventArgs e)
        {
            var name = groupList.Text.Trim();
            // FindStringExact ignores case, so a name that differs from a listed group only in
            // case is also refused.
            if (name.Length == 0 || groupList.FindStringExact(name) >= 0) return;
            Execute("insert into Groups (Name) values (@name)", new SQLiteParameter("@name", name));
            // Reloading the list selects None again. GroupsUpdated then tells listeners that the
            // groups changed.
            LoadGroupList();
            GroupsUpdated?.Invoke(this, new GroupsUpdatedEventArgs());
        }

        private void GroupListSelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while the list is rebinding, when nothing is selected, or when Browse is
            // closed. Browse is given the group by its shown name.
            if (_loadingGroups || groupList.SelectedIndex < 0 || _browse == null) return;
            _browse.SetGroup(groupList.Text);
        }

        #endregion

        #region scanner

        private void LoadScanSettings()
        {
            // Missing or unparsable booleans read as false. Missing or unparsable numbers take the
            // defaults given: 30 seconds, 100 ms, 0 ms and 100 percent.
            _scanSettings.MuteAudio = Utils.GetBooleanSetting(ScanConfigKey + "MuteAudio");
            _scanSettings.EnableWatchdog = Utils.GetBooleanSetting(ScanConfigKey + "EnableWatchdog");
            _scanSettings.WatchdogSkipSeconds = Utils.GetIntSetting(ScanConfigKey + "WatchdogSkipSeconds", 30);
            _scanSettings.WatchdogLockFreqs = Utils.GetBooleanSetting(ScanConfigKey + "WatchdogLockFreqs");
            _scanSettings.RadioSettleMs = Utils.GetIntSetting(ScanConfigKey + "RadioSettleMs", 100);
            _scanSettings.AddDelayMs = Utils.GetIntSetting(ScanConfigKey + "AddDelayMs", 0);
            _scanSettings.SnapToStepSize = Utils.GetBooleanSetting(ScanConfigKey + "SnapToStepSize");
            _scanSettings.UpdateDateTime = Utils.GetBooleanSetting(ScanConfigKey + "UpdateDateTime");
            _scanSettings.AfrUseStepSize = Utils.GetBooleanSetting(ScanConfigKey + "AfrUseStepSize");
            _scanSettings.AfrWatchPct = Utils.GetIntSetting(ScanConfigKey + "AfrWatchPct", 100);
        }

        /// <summary>
        /// ShowScanDecisions is not saved, as the dialog says.
        /// </summary>
        private void SaveScanSettings()
        {
            Utils.SaveSetting(ScanConfigKey + "MuteAudio", _scanSettings.MuteAudio);
            Utils.SaveSetting(ScanConfigKey + "EnableWatchdog", _scanSettings.EnableWatchdog);
            Utils.SaveSetting(ScanConfigKey + "WatchdogSkipSeconds", _scanSettings.WatchdogSkipSeconds);
            Utils.SaveSetting(ScanConfigKey + "WatchdogLockFreqs", _scanSettings.WatchdogLockFreqs);
            Utils.SaveSetting(ScanConfigKey + "RadioSettleMs", _scanSettings.RadioSettleMs);
            Utils.SaveSetting(ScanConfigKey + "AddDelayMs", _scanSettings.AddDelayMs);
            Utils.SaveSetting(ScanConfigKey + "SnapToStepSize", _scanSettings.SnapToStepSize);
            Utils.SaveSetting(ScanConfigKey + "UpdateDateTime", _scanSettings.UpdateDateTime);
            Utils.SaveSetting(ScanConfigKey + "AfrUseStepSize", _scanSettings.AfrUseStepSize);
            Utils.SaveSetting(ScanConfigKey + "AfrWatchPct", _scanSettings.AfrWatchPct);
        }

        private void ConfigButtonClick(object sender, EventArgs e)
        {
            using (var config = new ScannerConfig(_scanSettings))
            {
                // Cancel returns before anything is saved or the meter is touched.
                if (config.ShowDialog() != DialogResult.OK) return;
            }
            SaveScanSettings();
            // The meter's watchdog flag follows the setting just saved.
            meter.WatchdogEnabled = _scanSettings.EnableWatchdog;
        }

        private void TargetLevelValueChanged(object sender, EventArgs e)
        {
            // Readings are compared with meter.TargetDb, so a new level takes effect from the next
            // reading, even in the middle of a scan.
            meter.TargetDb = (int)targetLevel.Value;
        }

        private void ScanButtonClick(object sender, EventArgs e)
        {
            // The button toggles: while scanning, it stops the scan with an empty status.
            if (IsScanning)
            {
                StopScan(string.Empty);
                return;
            }
            // Checked here on the UI thread, so an empty group never starts a thread. The scan
            // thread reads the list again on each pass.
            if (ScanStations().Count == 0)
            {
                statusLabel.Text = NoStationsText;
                return;
            }
            // Stored before any muting so that StopScan can put it back.
            _mutedBeforeScan = _control.AudioIsMuted;
            _scan = new CancellationTokenSource();
            // A decisions window is made only when asked for and none is open; an open window
            // keeps its entries.
            if (_scanSettings.ShowScanDecisions && (_decisions == null || _decisions.IsDisposed))
            {
                _decisions = new ScanDecisions();
                _decisions.Show();
            }
            meter.Enabled = true;
            scanButton.Text = "Stop";
            statusLabel.Text = string.Empty;
            ScannerStateChanged?.Invoke(this, new ScannerStateChangedEventArgs(true));
            // Taken now, so the thread keeps this scan's token even after a later click replaces
            // _scan.
            var token = _scan.Token;
            // A background thread does not keep the process alive when the host exits.
            new Thread(() => ScanLoop(token)) { IsBackground = true }.Start();
        }

        private void StopScan(string status)
        {
            // Cancelling first makes each later OnUi action from the scan thread skip its work,
            // and it ends the thread's WaitOne pauses at once.
            _scan.Cancel();
            meter.Enabled = false;
            meter.NotBusyTimerEnabled = false;
            scanButton.Text = "Sca&n";
            statusLabel.Text = status;
            // Puts back the mute state seen at scan start, whatever MuteAudio did during the scan.
            _control.AudioIsMuted = _mutedBeforeScan;
            ScannerStateChanged?.Invoke(this, new ScannerStateChangedEventArgs(false));
        }

        /// <summary>
        /// The unlocked stations of the chosen group, or of all groups when None is chosen.
        /// </summary>
        private List<FreqRecord> ScanStations()
        {
            // A null SelectedValue becomes -1, which the query reads as all groups. A group Id of
            // 3, for example, limits the scan to stations whose Id appears in GroupFreq rows with
            // GroupId 3.
            var groupId = Convert.ToInt64(groupList.SelectedValue ?? -1L);
            return ReadStations("where Locked = 0 and (@groupId = -1 or Id in (select FreqId from GroupFreq where GroupId = @groupId))",
                                new SQLiteParameter("@groupId", groupId));
        }

        /// <summary>
        /// Runs off the UI thread; everything that touches the radio or the windows runs on the UI
        /// thread through OnUi. The station list is read again on every pass.
        /// </summary>
        private void ScanLoop(CancellationToken token)
        {
            try
            {
                while (!token.IsCancellationRequested)
                {
                    // Invoke waits for the UI thread, so stations holds the fresh list when OnUi
                    // returns, unless the action was skipped.
                    var stations = new List<FreqRecord>();
                    OnUi(token, () => stations = ScanStations());
                    // When the scan has stopped, the action was skipped and the empty list means
                    // nothing, so the loop ends instead of reporting that there are no stations.
                    if (token.IsCancellationRequested) return;
                    if (stations.Count == 0)
                    {
                        // Stations can disappear between passes, for example when the watchdog
                        // locks out the last one. The scan then stops and shows the message.
                        OnUi(token, () => StopScan(NoStationsText));
                        return;
                    }
                    foreach (var station in stations)
                    {
                        if (token.IsCancellationRequested) return;
                        ScanStation(station, token);
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // The panel was closed while scanning.
            }
        }

        private void ScanStation(FreqRecord station, CancellationToken token)
        {
            // With snapping on, the frequency is divided by StepSize, passed through
            // Common.RoundUpFreq and multiplied back. The radio tunes to freq, while Browse and
            // the database keep using the station's stored frequency.
            var freq = _scanSettings.SnapToStepSize
                ? (long)(Common.RoundUpFreq((double)station.Frequency / _control.StepSize) * _control.StepSize)
                : station.Frequency;
            OnUi(token, () =>
            {
                // Audio is muted before tuning, so tuning and listening for a signal stay silent
                // until a signal is found.
                if (_scanSettings.MuteAudio) _control.AudioIsMuted = true;
                TuneRadio(station, freq);
                if (_browse != null) _browse.PositionGrid(station.Frequency);
            });
            // Gives the radio time to settle before the first reading. The token's wait handle
            // ends the wait early on a stop.
            token.WaitHandle.WaitOne(_scanSettings.RadioSettleMs);

            var level = Measure(freq, token);
            // One reading decides. Below target, the station is logged and, after the extra delay,
            // the scan moves on.
            if (level < meter.TargetDb)
            {
                Decide(freq, string.Format("{0:0} dB, below target", level), true, token);
                token.WaitHandle.WaitOne(_scanSettings.AddDelayMs);
                return;
            }

            Decide(freq, string.Format("{0:0} dB, signal found", level), true, token);
            // Runs only when a signal is found: it unmutes and, when UpdateDateTime is set, stamps
            // the row's Date so the grid shows when the station was last heard.
            OnUi(token, () =>
            {
                if (_scanSettings.MuteAudio) _control.AudioIsMuted = false;
                if (_scanSettings.UpdateDateTime)
                {
                    var date = DateTime.Now.ToString(Common.DateSaveFormat);
                    Execute("update Data set Date = @date where Id = @id", new SQLiteParameter("@date", date), new SQLiteParameter("@id", station.Id));
                    if (_browse != null) _browse.SetFreqDate(station.Frequency, date);
                }
            });

            // The watchdog counts from this moment; a signal that drops and comes back does not
            // reset it.
            var found = DateTime.Now;
            while (!token.IsCancellationRequested)
            {
                // With a 30 second skip and 100 ms readings, a steady signal is held for about 300
                // readings and then skipped.
                if (_scanSettings.EnableWatchdog && DateTime.Now - found >= TimeSpan.FromSeconds(_scanSettings.WatchdogSkipSeconds))
                {
                    Decide(freq, "watchdog skip", false, token);
                    // Locking sets Locked to 1, so ScanStations leaves the station out from the
                    // next pass on.
                    if (_scanSettings.WatchdogLockFreqs)
                    {
                        OnUi(token, () =>
                        {
                            Execute("update Data set Locked = 1 where Id = @id", new SQLiteParameter("@id", station.Id));
                            if (_browse != null) _browse.SetFreqFlags(station.Frequency, 1, station.Flagged ? 1 : 0);
                        });
                        Decide(freq, "locked out", false, token);
                    }
                    break;
                }
                token.WaitHandle.WaitOne(MeasureIntervalMs);
                if (Measure(freq, token) >= meter.TargetDb) continue;

                // Below target: the not-busy timer runs, and the scan moves on unless the signal
                // comes back before it ends.
                OnUi(token, () => meter.NotBusyTimerEnabled = true);
                var back = false;
                var gone = DateTime.Now;
                // Reads every MeasureIntervalMs for up to NotBusyMs, which is about ten readings.
                // The first reading back at target resumes the outer loop.
                while (!back && !token.IsCancellationRequested && (DateTime.Now - gone).TotalMilliseconds < NotBusyMs)
                {
                    token.WaitHandle.WaitOne(MeasureIntervalMs);
                    back = Measure(freq, token) >= meter.TargetDb;
                }
                OnUi(token, () => meter.NotBusyTimerEnabled = false);
                if (!back)
                {
                    Decide(freq, "signal gone", false, token);
                    break;
                }
            }
            // The extra delay follows each station before the next one is tuned.
            token.WaitHandle.WaitOne(_scanSettings.AddDelayMs);
        }

        /// <summary>
        /// The strongest level in dB of the spectrum in a window centred on the frequency: the step
        /// size or the filter bandwidth, times the Adjacent Frequency Rejection percentage. The
        /// meter shows it.
        /// </summary>
        private float Measure(long freq, CancellationToken token)
        {
            // Starts at float.MinValue, so a window with no bins, or a skipped action, gives a
            // level below any target.
            var level = float.MinValue;
            OnUi(token, () =>
            {
                var spectrum = new float[_control.FFTResolution];
                _control.GetSpectrumSnapshot(spectrum);
                // Example: an RFBandwidth of 2,048,000 Hz over 4096 bins gives 500 Hz per bin.
                var binHz = (double)_control.RFBandwidth / spectrum.Length;
                // Frequency of bin 0. With a centre of 100,000,000 Hz, that is 98,976,000 Hz.
                var start = _control.CenterFrequency - _control.RFBandwidth / 2;
                // Half the watched width: a 12,500 Hz filter at 100 percent gives 6,250 Hz.
                var halfWindow = (_scanSettings.AfrUseStepSize ? _control.StepSize : _control.FilterBandwidth) * _scanSettings.AfrWatchPct / 200.0;
                // For 100,025,000 Hz: (100,025,000 - 6,250 - 98,976,000) / 500 = 2085.5, truncated
                // to bin 2085. The result is clamped at 0.
                var first = Math.Max(0, (int)((freq - halfWindow - start) / binHz));
                // Here (100,025,000 + 6,250 - 98,976,000) / 500 = 2110.5, giving bin 2110, clamped
                // to the last bin. Bins 2085 to 2110 are searched.
                var last = Math.Min(spectrum.Length - 1, (int)((freq + halfWindow - start) / binHz));
                for (var i = first; i <= last; i++)
                {
                    level = Math.Max(level, spectrum[i]);
                }
                // The meter shows every reading, including those taken during the not-busy wait.
                meter.Value = level;
            });
            return level;
        }

        /// <summary>
        /// newFreq is true for the first entry about a tuning and false for follow-up entries on
        /// the same frequency.
        /// </summary>
        private void Decide(long freq, string decision, bool newFreq, CancellationToken token)
        {
            OnUi(token, () =>
            {
                // Without an open decisions window, the decision is dropped.
                if (_decisions != null && !_decisions.IsDisposed) _decisions.AddDecision(freq, decision, newFreq);
            });
        }

        /// <summary>
        /// Runs the action on the UI thread, unless the scan was stopped meanwhile.
        /// </summary>
        private void OnUi(CancellationToken token, Action action)
        {
            // Invoke blocks the scan thread until the action has run. Once the panel is gone it
            // can throw InvalidOperationException, which ends ScanLoop.
            Invoke(new MethodInvoker(() =>
            {
                // The check runs on the UI thread, after any StopScan already run there, so no
                // action runs for a stopped scan.
                if (!token.IsCancellationRequested) action();
            }));
        }

        #endregion
    }
}
