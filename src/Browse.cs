using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SDRSharp.Common;
using SDRSharp.Radio;

namespace SDRSharp.FreqMgr {
    internal sealed partial class Browse : Form {

        #region private consts and vars
        private const string Copyright = "Copyright © Sam Carter 2012-2014";
        /// <summary>
        /// Settings key for the Live Track toggle. LiveTrackCheckChanged saves the toggle on every
        /// change and BrowseLoad reads it back, so the toggle survives between openings of the
        /// window.
        /// </summary>
        private const string LiveTrackConfigKey = "freqMgrBrowseLiveTrack";
        /// <summary>
        /// First entry of the flag filter list; the designer adds it to the list.
        /// FilterFlagsSelectedValueChanged treats this text, or an empty one, as "no flag filter",
        /// so the text must stay identical in both places.
        /// </summary>
        private const string NeitherText = "Neither";
        /// <summary>
        /// Settings key under which the window size and location are saved on every move and on
        /// close, and read back in BrowseLoad.
        /// </summary>
        private const string WindowConfigKey = "freqMgrBrowseWindow";

        /// <summary>
        /// True only while BrowseSizeChanged resizes the grid. PositionGrid(long) returns at once
        /// while it is set, so no scroll request is queued during the resize.
        /// </summary>
        private bool _isResizing;
        /// <summary>
        /// Local copy of the panel's scanning state, seeded in the constructor and kept current by
        /// FreqMgrScannerStateChanged. Together with a checked Live Track, it disables the edit,
        /// delete and send controls and the context menu items.
        /// </summary>
        private bool _isScanning;
        /// <summary>
        /// While true, GroupListSelectedValueChanged returns at once. The combo box raises
        /// SelectedValueChanged when its DataSource and index are set, and those events must not
        /// filter the grid. LoadGroupList raises this flag around its own rebinding and lowers it
        /// at the end.
        /// </summary>
        private bool _loadingGroups = true;

        /// <summary>
        /// Holds the grid's data. LoadDgv replaces the whole DataSet on every reload, so any filter
        /// set on the old DefaultView is lost and has to be applied again. All filters are set
        /// through Tables[0].DefaultView.RowFilter.
        /// </summary>
        private DataSet _ds;
        /// <summary>
        /// Runs PositionGridByFreq. A request made while it is busy is dropped, not queued.
        /// </summary>
        private readonly BackgroundWorker _positionGridFreq = new BackgroundWorker();
        /// <summary>
        /// Runs PositionGridByFreqAndDesc, which ClearFilter uses to find the exact row that was
        /// selected before the filter was removed.
        /// </summary>
        private readonly BackgroundWorker _positionGridByFreqAndDesc = new BackgroundWorker();

        /// <summary>
        /// The panel that opened this window. It supplies IsScanning and the two events handled
        /// here; BrowseClosing unsubscribes from both.
        /// </summary>
        private readonly FreqMgrCollapsiblePanel _freqmgr;
        /// <summary>
        /// One record, reused for the window's whole life. SaveRowValues overwrites it from the
        /// current row, StationSelected hands out this same instance and RecordData returns it, so
        /// a receiver that keeps it sees later overwrites.
        /// </summary>
        private readonly FreqRecord _fr = new FreqRecord();
        /// <summary>
        /// Frequency given by the caller. It drives the first LoadDgv and is used again in
        /// BrowseShown, once the restored Live Track state is known.
        /// </summary>
        private readonly long _currFreq;
        /// <summary>
        /// Mode names, passed on to both kinds of Edit dialog.
        /// </summary>
        private readonly string[] _modesList;

        /// <summary>
        /// Replaced in the constructor by the grid's own DefaultCellStyle.
        /// </summary>
        internal DataGridViewCellStyle DefaultCellFormat = new DataGridViewCellStyle();
        /// <summary>
        /// Row style for flagged stations. DgvCellFormatting applies it, and it wins over
        /// LockedFreqFormat when a row is both flagged and locked.
        /// </summary>
        internal DataGridViewCellStyle FlaggedFreqFormat = new DataGridViewCellStyle();
        /// <summary>
        /// Row style for locked stations. Its colours come from settings, with system colours as
        /// fallback.
        /// </summary>
        internal DataGridViewCellStyle LockedFreqFormat = new DataGridViewCellStyle();

        #endregion

        /// <summary>
        /// Raised after data changes. It carries the edited record after a single edit, null after
        /// a multi-row edit, and a new FreqRecord after flag, lock or delete changes.
        /// </summary>
        internal event EventHandler<StationEditedEventArgs> StationEdited;
        /// <summary>
        /// Raised with the shared _fr when one station is chosen by double click or Send To Radio.
        /// </summary>
        internal event EventHandler<StationSelectedEventArgs> StationSelected;

        #region ctors

        /// <summary>
        /// Setup order matters. The empty table must exist before the flag filter index is set, and
        /// the group list must be filled before LoadDgv checks it for a group filter. The columns
        /// must be built before binding, because automatic column generation is off.
        /// </summary>
        public Browse(long currFrq, FreqMgrCollapsiblePanel fm, string[] modesList) {
            try {
                InitializeComponent();

                _currFreq = currFrq;

                _freqmgr = fm;
                _modesList = modesList;

                _ds = new DataSet();
                // Setting filterFlagsList.SelectedIndex just below raises
                // FilterFlagsSelectedValueChanged, which calls ClearFilter, and ClearFilter writes
                // _ds.Tables[0].DefaultView.RowFilter. This placeholder table gives that write a
                // target before the first real load.
                _ds.Tables.Add(new DataTable());

                // Index 0 is NeitherText, so the window opens with no flag filter and both other
                // filters enabled.
                filterFlagsList.SelectedIndex = 0;

                // Leaves the group combo box on the none entry. LoadDgv then sees no active group
                // filter.
                LoadGroupList();

                PrepareDgv();
                // The first load positions on the caller's frequency. Live Track is still at its
                // designer default here, because BrowseLoad has not yet read the saved setting;
                // BrowseShown repeats the positioning.
                LoadDgv(_currFreq);

                _isScanning = fm.IsScanning;

                LockedFreqFormat.BackColor = Utils.GetColorSetting("freqMgrLockedFreqBackColor", SystemColors.ControlDark);
                LockedFreqFormat.ForeColor = Utils.GetColorSetting("freqMgrLockedFreqForeColor", SystemColors.ButtonHighlight);
                FlaggedFreqFormat.BackColor = Utils.GetColorSetting("freqMgrFlaggedFreqBackColor", SystemColors.Info);
                FlaggedFreqFormat.ForeColor = Utils.GetColorSetting("freqMgrFlaggedFreqForeColor", SystemColors.ControlText);
                // The grid's own default style is kept; DgvCellFormatting restores rows that are
                // neither flagged nor locked to it by clearing their row style.
                DefaultCellFormat = dgv.DefaultCellStyle;

                _freqmgr.ScannerStateChanged += FreqMgrScannerStateChanged;
                _freqmgr.GroupsUpdated += GroupsUpdated;
                _positionGridFreq.DoWork += PositionGridByFreq;
                // Both positioning workers start on pool threads. Their handlers call Invoke to
                // run the grid work on the UI thread.
                _positionGridByFreqAndDesc.DoWork += PositionGridByFreqAndDesc;

                LocationChanged += BrowseLocationChanged;
                Load += BrowseLoad;
                Closing += BrowseClosing;
                // Load restores the saved size, location and Live Track state before the form
                // appears. Shown then positions the grid with that restored state.
                Shown += BrowseShown;
            } catch (Exception ex) {
                // A failure anywhere above is only reported. The form can then open with whatever
                // parts were set up before the exception.
                MessageBox.Show(string.Format("Error in Browse ctor: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BrowseShown(object sender, EventArgs e) {
            // PositionGrid(long) returns at once if Live Track is off, so the window opens at the
            // top in that case.
            PositionGrid(_currFreq);
        }

        private void BrowseLoad(object sender, EventArgs e) {
            try {
                Size wndSize;
                Point wndLoc;

                Common.GetWindowSettings(WindowConfigKey, out wndSize, out wndLoc);

                // Windows reports a minimized window at (-32000, -32000). A saved location at or
                // below that value skips both size and location. For example, a window closed
                // while minimized reopens at the designer size (816x544) instead of an unusable
                // one.
                if (!wndSize.IsEmpty && !wndLoc.IsEmpty && wndLoc.X > -32000 && wndLoc.Y > -32000) {
                    Size = wndSize;
                }

                if (!wndLoc.IsEmpty && wndLoc.X > -32000 && wndLoc.Y > -32000) {
                    Location = wndLoc;
                }

                // Assigning Checked raises CheckedChanged only when the value actually changes.
                // LiveTrackCheckChanged then saves the same value back and refreshes the button
                // states.
                liveTrack.Checked = Utils.GetBooleanSetting(LiveTrackConfigKey);
            } catch (Exception ex) {
                MessageBox.Show(string.Format("Error in Browse Load: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Toggles the flag on every selected row that is not locked, in one transaction. It then
        /// reloads the grid and tries to put the scroll position and selection back where they
        /// were.
        /// </summary>
        private void FlaggedMenuClick(object sender, EventArgs e) {
            if (dgv.SelectedRows.Count == 0) return;

            dgv.SuspendLayout();
            try {
                int rowIdx;
                // Captured before the reload; LoadDgv rebuilds all rows, so only numbers can be
                // carried across.
                var scrollIdx = dgv.FirstDisplayedScrollingRowIndex;

                // The first selected row's frequency becomes LoadDgv's positioning target.
                var freq = Convert.ToInt64(dgv.SelectedRows[0].Cells["Frequency"].Value);

                using (var sqlConnection = Common.GetSqlConnection()) {
                    using (var tran = sqlConnection.BeginTransaction()) {
                        // A row position, not an identity. After the reload, the row at this index
                        // may be a different station if sorting or filtering changed.
                        rowIdx = dgv.SelectedRows[0].Index;

                        foreach (DataGridViewRow row in dgv.SelectedRows) {
                            // Locked rows are skipped, so this menu never flags a locked station.
                            // The new value flips the old one: Flagged 0 becomes 1, and any other
                            // value becomes 0.
                            if (Convert.ToInt64(row.Cells["Locked"].Value) != 1) {
                                var cmd = new SQLiteCommand("update data set flagged = @flagged where Id = @freqId", sqlConnection);
                                cmd.Parameters.AddWithValue("@flagged", Convert.ToInt64(row.Cells["Flagged"].Value) == 0 ? 1 : 0);
                                cmd.Parameters.AddWithValue("@freqId", Convert.ToInt32(row.Cells["Id"].Value));
                                cmd.ExecuteNonQuery();
                            }
                        }
                        tran.Commit();
                    }
                }

                LoadDgv(freq);

                if (dgv.Rows.Count > 0) {
                    dgv.FirstDisplayedScrollingRowIndex = scrollIdx;
                    dgv.ClearSelection();
                    try {
                        // If the old index no longer exists, for example because rows disappeared
                        // under a filter, the first displayed row is selected instead.
                        dgv.Rows[rowIdx].Selected = true;
                    } catch (Exception) {
                        dgv.Rows[scrollIdx].Selected = true;
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(string.Format("Error in FlaggedMenuClick: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            dgv.ResumeLayout();
            // Raised after every attempt, even after an error. A new, unfilled record tells
            // listeners to refresh without naming a station.
            StationEdited(this, new StationEditedEventArgs(new FreqRecord()));
        }

        /// <summary>
        /// Mirrors FlaggedMenuClick for the lock bit. Flagged rows are skipped, so this menu never
        /// locks a flagged station.
        /// </summary>
        private void LockedMenuClick(object sender, EventArgs e) {
            if (dgv.SelectedRows.Count == 0) return;

            dgv.SuspendLayout();
            try {
                int rowIdx;
                var scrollIdx = dgv.FirstDisplayedScrollingRowIndex;

                var freq = Convert.ToInt64(dgv.SelectedRows[0].Cells["Frequency"].Value);

                using (var sqlConnection = Common.GetSqlConnection()) {
                    using (var tran = sqlConnection.BeginTransaction()) {
                        rowIdx = dgv.SelectedRows[0].Index;

                        foreach (DataGridViewRow row in dgv.SelectedRows) {
                            // Example: an unflagged row with Locked 1 gets locked = 0. A flagged
                            // row is left as it was, whatever its lock value.
                            if (Convert.ToInt64(row.Cells["Flagged"].Value) != 1) {
                                var cmd = new SQLiteCommand("update data set locked = @locked where Id = @freqId", sqlConnection);
                                cmd.Parameters.AddWithValue("@locked", Convert.ToInt64(row.Cells["Locked"].Value) == 0 ? 1 : 0);
                                cmd.Parameters.AddWithValue("@freqId", Convert.ToInt32(row.Cells["Id"].Value));
                                cmd.ExecuteNonQuery();
                            }
                        }
                        tran.Commit();
                    }
                }

                LoadDgv(freq);

                if (dgv.Rows.Count > 0) {
                    // The whole restore is guarded. A stale index falls back to the first
                    // displayed row, and a failure of that fallback is ignored too.
                    try {
                        dgv.FirstDisplayedScrollingRowIndex = scrollIdx;
                        dgv.ClearSelection();
                        dgv.Rows[rowIdx].Selected = true;
                    } catch (Exception) {
                        try {
                            dgv.Rows[scrollIdx].Selected = true;
                        } catch (Exception) {
                        }
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(string.Format("Error in LockedMenuClick: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            dgv.ResumeLayout();
            // As in FlaggedMenuClick, listeners are told to refresh without a specific record.
            StationEdited(this, new StationEditedEventArgs(new FreqRecord()));
        }

        /// <summary>
        /// Switches between showing all rows and showing only flagged or only locked rows.
        /// MultiSelect is off during the switch so that only one row ends up selected, and it is
        /// turned back on at the end.
        /// </summary>
        private void FilterFlagsSelectedValueChanged(object sender, EventArgs e) {
            dgv.ClearSelection();
            dgv.MultiSelect = false;
            // "Flagged" and "Locked" are the only other list entries. A flag filter excludes the
            // text and group filters, so ClearFilter first removes any text or row filter and
            // those controls are then disabled.
            if (filterFlagsList.Text != NeitherText && !string.IsNullOrEmpty(filterFlagsList.Text)) {
                ClearFilter();
                filterText.Enabled = false;
                clearFilterButton.Enabled = false;
                groupList.Enabled = false;
                lock (_ds) {
                    // Any non-neither choice other than "Flagged" filters on Locked = 1. The
                    // Flagged and Locked columns come from the query as integers, so the filter
                    // compares with 1.
                    _ds.Tables[0].DefaultView.RowFilter = filterFlagsList.Text == "Flagged" ? "Flagged = 1" : "Locked = 1";
                }
                lock (dgv) {
                    // After filtering, the first remaining row is selected and scrolled to the
                    // top; an empty result leaves nothing selected.
                    if (dgv.Rows.Count > 0) {
                        dgv.Rows[0].Selected = true;
                        dgv.FirstDisplayedScrollingRowIndex = 0;
                    }
                }
            } else {
                ClearFilter();
                filterText.Enabled = true;
                clearFilterButton.Enabled = true;
                groupList.Enabled = true;
            }
            dgv.MultiSelect = true;
            // Updates the title with the row count that remains after filtering.
            SetWindowText();
        }

        /// <summary>
        /// Saves the column layout and window placement, then detaches from the panel's events.
        /// </summary>
        private void BrowseClosing(object sender, CancelEventArgs e) {
            var colInfo = dgv.Columns.Cast<DataGridViewColumn>().Select(c => new ColInfo {
                Name = c.Name,
                Index = c.DisplayIndex,
                Width = c.Width
            }).ToList();

            // Each column becomes "Name|DisplayIndex|Width", and the entries are joined with ';'.
            // For example, "Description|5|300;Mode|6|100". The invariant culture keeps the numbers
            // in a form GetColumnSettings can parse on any locale.
            var colInfoString = string.Join(";", colInfo.Select(c => string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}", c.Name, c.Index, c.Width)));

            Utils.SaveSetting("freqMgrBrowseColumnsConfig", colInfoString);

            Common.SaveWindowSettings(WindowConfigKey, Size, Location);

            // The panel outlives this window, so its events must not keep the closed window.
            _freqmgr.ScannerStateChanged -= FreqMgrScannerStateChanged;
            _freqmgr.GroupsUpdated -= GroupsUpdated;
        }

        /// <summary>
        /// Reads back the layout written by BrowseClosing and applies saved display order and width
        /// to the columns PrepareDgv built. An empty setting leaves the built layout unchanged.
        /// </summary>
        private void GetColumnSettings() {
            try {
                var colInfoString = Utils.GetStringSetting("freqMgrBrowseColumnsConfig", string.Empty);
                if (colInfoString.Length > 0) {
                    var colInfo = new List<ColInfo>();
                    foreach (var entry in colInfoString.Split(';')) {
                        var parts = entry.Split('|');
                        int index, width;
                        // An entry that does not split into exactly three parts, or whose index or
                        // width is not an integer, is skipped. For example, "Mode|x|100" is
                        // ignored while the other entries still apply.
                        if (parts.Length != 3
                            || !int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out index)
                            || !int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out width)) continue;
                        colInfo.Add(new ColInfo { Name = parts[0], Index = index, Width = width });
                    }
                    // Entries apply in saved order. If a saved name has no column, the resulting
                    // exception lands in the catch below, and the entries after it are not
                    // applied.
                    foreach (var itm in colInfo) {
                        dgv.Columns[itm.Name].DisplayIndex = itm.Index;
                        dgv.Columns[itm.Name].Width = itm.Width;
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(string.Format("Error in GetColumnSettings: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BrowseLocationChanged(object sender, EventArgs e) {
            // Saved on every move as well as on close, so the last position is kept even if the
            // window is not closed normally.
            Common.SaveWindowSettings(WindowConfigKey, Size, Location);
        }

        /// <summary>
        /// Acts only on one current row. It copies that row into _fr and hands _fr to
        /// StationSelected listeners; several selected rows do nothing.
        /// </summary>
        private void DgvDoubleClick(object sender, EventArgs e) {
            if (dgv.CurrentRow == null || dgv.CurrentRow.Index <= -1 || dgv.SelectedRows.Count > 1) return;

            SaveRowValues();

            StationSelected(this, new StationSelectedEventArgs(_fr));
        }

        /// <summary>
        /// Formats values for display only; the bound data is not changed. Besides the two value
        /// rewrites, it picks each row's colour scheme from its Locked and Flagged cells.
        /// </summary>
        private void DgvCellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            try {
                var columnName = dgv.Columns[e.ColumnIndex].Name;

                // A flag value of 0 or empty shows as blank, anything else as "Yes". For example,
                // Squelch Enabled 1 shows "Yes".
                if (columnName == "Squelch Enabled" || columnName == "Shift Enabled") {
                    var val = e.Value.ToString();
                    if (val == "0" || string.IsNullOrEmpty(val)) {
                        e.Value = string.Empty;
                    } else {
                        e.Value = "Yes";
                    }
                }

                // The query returns Date(d.Date), and this re-renders it in Common.DateOnlyFormat.
                // Empty dates are left as they are.
                if (columnName == "Date" && !string.IsNullOrEmpty(e.Value.ToString())) {
                    e.Value = Convert.ToDateTime(e.Value).ToString(Common.DateOnlyFormat);
                }

                try {
                    // Locked is applied first and Flagged second, so a row with both bits set is
                    // drawn with FlaggedFreqFormat.
                    if (Convert.ToBoolean(dgv.Rows[e.RowIndex].Cells["Locked"].Value)) {
                        dgv.Rows[e.RowIndex].DefaultCellStyle = LockedFreqFormat;
                    }
                    if (Convert.ToBoolean(dgv.Rows[e.RowIndex].Cells["Flagged"].Value)) {
                        dgv.Rows[e.RowIndex].DefaultCellStyle = FlaggedFreqFormat;
                    }
                    // A row that is neither goes back to the grid's own colours.
                    if (!Convert.ToBoolean(dgv.Rows[e.RowIndex].Cells["Locked"].Value) && !Convert.ToBoolean(dgv.Rows[e.RowIndex].Cells["Flagged"].Value)) {
                        // Clearing the row style lets the grid's default and alternating-row
                        // styles show again. Without this, a row that was once flagged would keep
                        // its colour after being cleared.
                        dgv.Rows[e.RowIndex].DefaultCellStyle = null;
                    }
                } catch (Exception) {
                    // Do nothing
                }
            } catch (Exception ex) {
                MessageBox.Show(string.Format("Error in DGVCellFormatting: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SendToRadioButtonClick(object sender, EventArgs e) {
            // Exactly one selected row is required. DgvDoubleClick works from CurrentRow, so the
            // highlighted row is made current first.
            if (dgv.SelectedRows.Count <= 0 || dgv.SelectedRows.Count > 1) return;

            // Uses the Frequency cell because it always exists and is visible; any cell of the row
            // would make it current.
            dgv.CurrentCell = dgv.SelectedRows[0].Cells["Frequency"];
            DgvDoubleClick(new object(), new EventArgs());
        }

        private void CloseButtonClick(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Deletes every selected station after a confirmation, removing both its data row and its
        /// group links. It then reloads and tries to keep the scroll position.
        /// </summary>
        private void DeleteButtonClick(object sender, EventArgs e) {
            try {
                if (dgv.SelectedRows.Count <= 0) return;

                // Direct casts to long: SQLite returns integer columns as Int64, so these unbox
                // cleanly for rows loaded by LoadDgv.
                var freq = (long)dgv.SelectedRows[0].Cells["Frequency"].Value;

                var id = (long)dgv.SelectedRows[0].Cells["Id"].Value;
                var firstIdx = dgv.FirstDisplayedScrollingRowIndex;
                var rowIdx = dgv.SelectedRows[0].Index;

                // Only the first selected row's Id is checked; a value of 0 or less skips the
                // whole delete.
                if (id > 0) {
                    DialogResult confirmDelete;
                    // A single delete names the station by formatted frequency and description; a
                    // multiple delete only shows the count, for example "DELETE  3  FREQUENCIES".
                    if (dgv.SelectedRows.Count == 1) {
                        var msg = string.Format("{0}Hz\n\r{1}\n\r\n\rAre you sure you want to delete this Frequency?", dgv.SelectedRows[0].Cells["Frequency"].EditedFormattedValue, dgv.SelectedRows[0].Cells["Description"].Value);
                        confirmDelete = MessageBox.Show(msg, "Delete Record", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    } else {
                        var msg = string.Format("DELETE  {0}  FREQUENCIES\n\r\n\rAre you sure you want to delete these Frequencies?", dgv.SelectedRows.Count);
                        confirmDelete = MessageBox.Show(msg, "Delete Records", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    }
                    if (confirmDelete == DialogResult.OK) {
                        using (var sqlConnection = Common.GetSqlConnection()) {
                            using (var tran = sqlConnection.BeginTransaction()) {
                                // Each station's GroupFreq links are deleted with it, so no group
                                // keeps a link to a missing station. Everything commits together
                                // or not at all.
                                foreach (DataGridViewRow row in dgv.SelectedRows) {
                                    var cmd = new SQLiteCommand("delete from Data where Id = @id", sqlConnection);
                                    var rowId = (long)row.Cells["Id"].Value;
                                    cmd.Parameters.AddWithValue("@id", rowId);
                                    cmd.ExecuteNonQuery();

                                    cmd = new SQLiteCommand("delete from GroupFreq where freqId = @id", sqlConnection);
                                    cmd.Parameters.AddWithValue("@id", rowId);
                                    cmd.ExecuteNonQuery();
                                }
                                tran.Commit();
                            }
                        }
                        LoadDgv(freq);
                        // Scroll is restored only when the view was not already at the top. The
                        // old row index is then reselected, and a failure is ignored if the list
                        // got shorter.
                        if (dgv.Rows.Count > 0 && firstIdx > 0) {
                            try {
                                dgv.FirstDisplayedScrollingRowIndex = firstIdx;
                                dgv.Rows[rowIdx].Selected = true;
                            } catch (Exception) {
                            }
                        }
                    }
                }
                // Raised whether or not anything was deleted, including after Cancel.
                StationEdited(this, new StationEditedEventArgs(new FreqRecord()));
            } catch (Exception ex) {
                MessageBox.Show(string.Format("Error in Browse DeleteButtonClick: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ClearFilterButtonClick(object sender, EventArgs e) {
            // Only acts when there is filter text. Group and flag filters are cleared by their own
            // buttons.
            if (String.IsNullOrEmpty(filterText.Text)) return;
            ClearFilter();
        }

        /// <summary>
        /// Removes any row filter while keeping the user's place. It records the first selected
        /// row's frequency and description, clears the filter, then asks the
        /// frequency-and-description worker to find that row again.
        /// </summary>
        private void ClearFilter() {
            try {
                DataGridViewRow selectedRow = null;
                long selectedFreq = 0;
                string selectedDesc = string.Empty;
                if (dgv.SelectedRows.Count > 0) {
                    selectedRow = dgv.SelectedRows[0];
                    selectedFreq = (long)(selectedRow.Cells["Frequency"].Value);
                    selectedDesc = selectedRow.Cells["Description"].Value.ToString();
                }
                // Clearing the text raises FilterTextTextChanged when the text actually changes.
                // That handler re-enables the group and flag lists and writes its own description
                // filter.
                filterText.Text = string.Empty;
                if (_ds != null) {
                    lock (_ds) {
                        // Set after the text box is cleared, so it overwrites whatever
                        // FilterTextTextChanged just wrote and no rows stay hidden.
                        _ds.Tables[0].DefaultView.RowFilter = "";
                    }
                }
                // Repositions only if a row was selected; a frequency of 0 means nothing was
                // selected. Live Track must also be on for the worker to run.
                if (selectedFreq > 0) PositionGrid(selectedFreq, selectedDesc);
                if (selectedRow != null) selectedRow.Dispose();
            } catch (Exception ex) {
                MessageBox.Show(string.Format("Error in Browse ClearFilter: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Called from outside this window. It clears the selection only while Live Track is on,
        /// and any error is ignored.
        /// </summary>
        public void DeselectCurrentRow() {
            try {
                if (!liveTrack.Checked || dgv.SelectedRows.Count <= 0) return;
                dgv.ClearSelection();
            }
            catch {
            }
        }
        
        /// <summary>
        /// One selected row opens the single-record Edit dialog on a record built from the row's
        /// cells. Several rows open the bulk dialog with their Ids. Cancel returns without
        /// reloading, and a successful edit reloads and tells listeners.
        /// </summary>
        private void EditButtonClick(object sender, EventArgs e) {
            if (dgv.SelectedRows.Count <= 0) return;
            try {
                if (dgv.SelectedRows.Count == 1) {
                    var row = dgv.SelectedRows[0];

                    var frequency = new FreqRecord {
                        Id = Convert.ToInt32(row.Cells["Id"].Value),
                        Frequency = (long)row.Cells["Frequency"].Value,
                        Center = (long)row.Cells["Center"].Value,
                        Description = row.Cells["Description"].Value.ToString(),
                        Mode = row.Cells["Mode"].Value.ToString(),
                        Protocol = row.Cells["Protocol"].Value.ToString(),
                        Callsign = row.Cells["Call Sign"].Value.ToString(),
                        Service = row.Cells["Service"].Value.ToString(),
                        ShiftEnabled = Convert.ToInt32(row.Cells["Shift Enabled"].Value),
                        Shift = (long)row.Cells["Shift"].Value,
                        FilterType = row.Cells["Filter Type"].Value.ToString(),
                        FilterBandwidth = Convert.ToInt32(row.Cells["Filter Bandwidth"].Value),
                        FilterOrder = Convert.ToInt32(row.Cells["Filter Order"].Value),
                        SquelchEnabled = Convert.ToInt32(row.Cells["Squelch Enabled"].Value),
                        Squelch = Convert.ToInt32(row.Cells["Squelch"].Value),
                        CwShift = Convert.ToInt32(row.Cells["CW Shift"].Value),
                        Notes = row.Cells["Notes"].Value.ToString(),
                        Date = row.Cells["Date"].Value.ToString(),
                        Flagged = Convert.ToBoolean(row.Cells["Flagged"].Value),
                        Locked = Convert.ToBoolean(row.Cells["Locked"].Value),
                        ModesList = _modesList
                    };

                    // Picks the first filter type entry that contains the row's text. For example,
                    // an empty FilterType matches the very first entry, so idx is 0. A type that
                    // matches nothing gives null, and IndexOf then returns -1.
                    var filter = Array.Find(Common.FilterTypeArray, (s => s.Contains(frequency.FilterType)));
                    var idx = Array.IndexOf(Common.FilterTypeArray, filter);

                    using (var edit = new Edit(frequency, Common.FilterTypeArray, idx, frequency.Mode)) {
                        edit.Icon = Icon;

                        // Captured before the dialog opens, so the position can be restored after
                        // the reload.
                        var rowIdx = dgv.SelectedRows[0].Index;
                        var scrollIdx = dgv.FirstDisplayedScrollingRowIndex;

                        if (edit.ShowDialog() != DialogResult.OK) return;

                        var rec = edit.RecordData;

                        // Reloads the grid from the database and positions it on the edited
                        // record's frequency.
                        LoadDgv(rec.Frequency);
                        // With the flag raised, the GroupListSelectedValueChanged call below
                        // returns at once.
                        _loadingGroups = true;
                        GroupListSelectedValueChanged(new object(), new EventArgs());

                        // If the dialog reports FreqUpdated, the old scroll position and row index
                        // are put back. Otherwise the worker searches for the saved frequency;
                        // that search skips locked rows and needs Live Track on.
                        if (edit.FreqUpdated) {
                            try {
                                dgv.ClearSelection();
                                dgv.FirstDisplayedScrollingRowIndex = scrollIdx;
                                dgv.Rows[rowIdx].Selected = true;
                            }
                            catch (Exception) {
                            }
                        } else {
                            PositionGrid(rec.Frequency);
                        }
                        // Listeners get the record returned by the dialog, not the shared _fr.
                        StationEdited(this, new StationEditedEventArgs(rec));
                        _loadingGroups = false;
                    }
                }
                else {
                    // Ids and grid indexes are collected in matching order. The loop runs
                    // backwards, but the i-th slot always matches the i-th selected row.
                    var ids = new long[dgv.SelectedRows.Count];
                    var idxs = new int[dgv.SelectedRows.Count];
                    for (var i = dgv.SelectedRows.Count - 1; i >= 0; i--) {
                        ids[i] = (long)dgv.SelectedRows[i].Cells["Id"].Value;
                        idxs[i] = dgv.SelectedRows[i].Index;
                    }

                    using (var edit = new Edit(ids, Common.FilterTypeArray, _modesList)) {
                        edit.Icon = Icon;
                        // The last selected row's frequency becomes the reload target.
                        var currFreq = (long)dgv.SelectedRows[idxs.Length - 1].Cells["Frequency"].Value;
                        if (edit.ShowDialog() != DialogResult.OK) return;

                        // Selection is then rebuilt by index, not by Id. After a sort or filter
                        // change the reselected rows can be different stations, and an index past
                        // the end stops the reselection.
                        LoadDgv(currFreq);

                        try {
                            foreach (var i in idxs) {
                                dgv.Rows[i].Selected = true;
                            }
                        } catch (Exception) {
                        }

                        // Null tells listeners that several records changed, as opposed to one
                        // record after a single edit.
                        StationEdited(this, new StationEditedEventArgs(null));
                    }
                }

                // Reached only after a confirmed edit; Cancel returns earlier and leaves the
                // buttons as they were.
                SetButtonStates();
            } catch (Exception ex) {
                var errorString = string.Format("An error occurred.  The error was: \n\r{0}\n\r{1}", ex.Message, ex.StackTrace.Trim());
                MessageBox.Show(errorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Filters the grid to one group's stations, or removes the group filter when the none
        /// entry is chosen. It is ignored while the list is being rebound.
        /// </summary>
        private void GroupListSelectedValueChanged(object sender, EventArgs e) {
            try {
                if (_loadingGroups) return;

                dgv.ClearSelection();
                dgv.MultiSelect = false;
                // A group filter excludes the text and flag filters, so the text is cleared and
                // those controls are disabled while it is active.
                if (groupList.Text != Common.NoneText && !string.IsNullOrEmpty(groupList.Text)) {
                    ClearFilter();
                    filterText.Enabled = false;
                    clearFilterButton.Enabled = false;
                    filterFlagsList.Enabled = false;
                    lock (dgv) {
                        // Matches one of the comma-joined group names whole, so choosing "Air"
                        // does not show stations that are only in "Airband".
                        _ds.Tables[0].DefaultView.RowFilter = string.Format("',' + Groups + ',' LIKE '*,{0},*'", EscapeFilterValue(groupList.Text));
                        // Example: Groups "Air,Marine" becomes ",Air,Marine,", which matches
                        // "*,Marine,*" for group Marine. EscapeFilterValue makes a name with a
                        // quote or wildcard match only itself.
                        if (dgv.Rows.Count > 0) {
                            dgv.Rows[0].Selected = true;
                            dgv.FirstDisplayedScrollingRowIndex = 0;
                        }
                    }
                } else {
                    ClearFilter();
                    filterText.Enabled = true;
                    clearFilterButton.Enabled = true;
                    filterFlagsList.Enabled = true;
                }
                // MultiSelect was off only so that the first filtered row ends up as the single
                // selection.
                dgv.MultiSelect = true;
                SetWindowText();
            } catch (Exception ex) {
                MessageBox.Show(string.Format("Error in Browse ctor: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Right-clicking a cell adds its row to the selection and opens the context menu there.
        /// The menu's enabled state follows the same scanning rule as the buttons.
        /// </summary>
        private void DgvCellMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.Button != MouseButtons.Right) return;

            // Adds to the selection without clearing it, so a right-click on an unselected row
            // acts on it and on every row already selected.
            dgv.Rows[e.RowIndex].Selected = true;

            var cellRect = dgv.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);

            // Send To Radio works on exactly one row, so it follows the selection count right
            // after the clicked row is added.
            sendToRadioButton.Enabled = (dgv.SelectedRows.Count == 1);

            if (_isScanning && liveTrack.Checked) {
                deleteButton.Enabled = false;
                menuEdit.Enabled = false;
                menuDelete.Enabled = false;
                menuFlagged.Enabled = false;
                menuLocked.Enabled = false;
                menuGroupAdd.Enabled = false;
                menuGroupRemove.Enabled = false;
            } else {
                menuEdit.Enabled = true;
                menuDelete.Enabled = true;
                deleteButton.Enabled = true;
                menuFlagged.Enabled = true;
                menuLocked.Enabled = true;
                menuGroupAdd.Enabled = true;
                menuGroupRemove.Enabled = true;

                // The group submenus are rebuilt on every right-click from the current group list,
                // so groups added or renamed elsewhere show up. Each item carries its group Id in
                // Tag.
                menuGroupAdd.MenuItems.Clear();
                var gm = GetGroupMenuItems(AddGroupItemClick);
                menuGroupAdd.MenuItems.AddRange(gm);

                menuGroupRemove.MenuItems.Clear();
                gm = GetGroupMenuItems(RemoveGroupItemClick);
                menuGroupRemove.MenuItems.AddRange(gm);
            }

            // The cell rectangle is in grid coordinates and e.X/e.Y are relative to the cell, so
            // their sum places the menu at the mouse. For example, a cell at (120,40) clicked at
            // (5,3) opens the menu at (125,43).
            dgvEditMenu.Show((Control)sender, new Point(cellRect.Left + e.X, cellRect.Top + e.Y));
        }

        private void DgvSelectionChanged(object sender, EventArgs e) {
            SetButtonStates();
        }

        private void EditMenuClick(object sender, EventArgs e) {
            // Goes through the Edit button so the menu and the button share one code path.
            editButton.PerformClick();
        }

        private void DeleteMenuClick(object sender, EventArgs e) {
            // Calls the delete handler directly, so the same confirmation dialog is shown.
            DeleteButtonClick(new object(), new EventArgs());
        }

        /// <summary>
        /// Adds every selected station to the group whose Id is in the clicked menu item's Tag. A
        /// pairing is inserted only when it is not there yet, so the same station is never linked
        /// twice to one group.
        /// </summary>
        private void AddGroupItemClick(object sender, EventArgs e) {
            try {
                dgv.SuspendLayout();

                var firstIdx = dgv.FirstDisplayedScrollingRowIndex;

                var freq = Convert.ToInt64(dgv.SelectedRows[0].Cells["Frequency"].Value);

                var mi = (MenuItem)sender;
                using (var sqlConnection = Common.GetSqlConnection()) {
                    using (var tran = sqlConnection.BeginTransaction()) {
                        foreach (DataGridViewRow row in dgv.SelectedRows) {
                            var cmd = new SQLiteCommand("select count(*) from GroupFreq where GroupId = @groupId and FreqId = @freqId", sqlConnection);
                            cmd.Parameters.AddWithValue("@groupId", Convert.ToInt32(mi.Tag));
                            cmd.Parameters.AddWithValue("@freqId", Convert.ToInt32(row.Cells["Id"].Value));
                            // A count above zero means the pair already exists. The insert is then
                            // skipped, and adding a station that is already a member changes
                            // nothing.
                            var exists = Convert.ToInt32(cmd.ExecuteScalar());
                            if (exists <= 0) {
                                cmd = new SQLiteCommand("insert into GroupFreq (GroupId,FreqId) values (@groupId,@freqId)", sqlConnection);
                                cmd.Parameters.AddWithValue("@groupId", Convert.ToInt32(mi.Tag));
                                cmd.Parameters.AddWithValue("@freqId", Convert.ToInt32(row.Cells["Id"].Value));
                                cmd.ExecuteNonQuery();
                            }
                        }
                        tran.Commit();
                    }
                }

                // Reloads so the Groups column shows the new group_concat result, then tries to
                // put the old top row back.
                LoadDgv(freq);

                try {
                    dgv.FirstDisplayedScrollingRowIndex = firstIdx;
                } catch (Exception) {
                }
                dgv.ResumeLayout();
            } catch (Exception ex) {
                MessageBox.Show(string.Format("Error in Browse DGVSelectionChanged: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes every selected station from the clicked menu item's group. A station that was
        /// not in that group matches no row, so its delete removes nothing.
        /// </summary>
        private void RemoveGroupItemClick(object sender, EventArgs e) {
            dgv.SuspendLayout();

            var firstIdx = dgv.FirstDisplayedScrollingRowIndex;

            var freq = Convert.ToInt64(dgv.SelectedRows[0].Cells["Frequency"].Value);

            var mi = (MenuItem)sender;
            using (var sqlConnection = Common.GetSqlConnection()) {
                using (var tran = sqlConnection.BeginTransaction()) {
                    foreach (DataGridViewRow row in dgv.SelectedRows) {
                        var cmd = new SQLiteCommand("delete from GroupFreq where GroupId = @groupId and FreqId = @freqId", sqlConnection);
                        cmd.Parameters.AddWithValue("@groupId", Convert.ToInt32(mi.Tag));
                        cmd.Parameters.AddWithValue("@freqId", Convert.ToInt32(row.Cells["Id"].Value));
                        cmd.ExecuteNonQuery();
                    }
                    tran.Commit();
                }
            }

            // Reloads so the Groups column no longer lists the removed group.
            LoadDgv(freq);

            try {
                dgv.FirstDisplayedScrollingRowIndex = firstIdx;
            } catch (Exception) {
            }
            dgv.ResumeLayout();
        }

        private void LiveTrackCheckChanged(object sender, EventArgs e) {
            // Persisted on every change, so the next window opens with the same Live Track state.
            Utils.SaveSetting(LiveTrackConfigKey, liveTrack.Checked);
            SetButtonStates();
        }

        private void FreqMgrScannerStateChanged(object sender, FreqMgrCollapsiblePanel.ScannerStateChangedEventArgs e) {
            // Called from the panel's event; the new state applies to the buttons at once and to
            // the context menu on its next right-click.
            _isScanning = e.IsScanning;
            SetButtonStates();
        }

        /// <summary>
        /// Rebuilds the group list after groups change and keeps the user's choice by name. If the
        /// chosen group no longer exists, the list falls back to the none entry.
        /// </summary>
        private void GroupsUpdated(object sender, GroupsUpdatedEventArgs e) {
            var selGrp = Common.NoneText;
            // The list is bound to group rows, so the selected item is a DataRowView whose Name is
            // the display text.
            var selItem = (DataRowView)groupList.SelectedItem;
            if (selItem != null) selGrp = selItem.Row["Name"].ToString();
            LoadGroupList();
            // LoadGroupList has lowered _loadingGroups, so this index change raises
            // GroupListSelectedValueChanged and applies the group filter again to match the
            // restored choice.
            groupList.SelectedIndex = groupList.FindStringExact(selGrp, 0);
            if (groupList.SelectedIndex == -1) {
                groupList.SelectedIndex = groupList.FindStringExact(Common.NoneText, 0);
                groupList.Text = Common.NoneText;
            }
            groupList.Text = selGrp;
        }

        /// <summary>
        /// Selects a group by exact name and applies its filter. A name that is not in the list
        /// gives index -1.
        /// </summary>
        public void SetGroup(string groupName) {
            groupList.SelectedIndex = groupList.FindStringExact(groupName, 0);
            GroupListSelectedValueChanged(new object(), new EventArgs());
        }
        
        public void CloseBrowse() {
            Close();
        }

        public FreqRecord RecordData {
            get {
                // Returns the shared record last filled by SaveRowValues, not a copy.
                return _fr;
            }
        }

        #endregion

        #region helpers

        /// <summary>
        /// Makes text safe inside a DataView filter string literal. The LIKE wildcards * and % and
        /// the brackets are each wrapped in brackets so they match only themselves, and a single
        /// quote is doubled. For example, "50% [AM]" becomes "50[%] [[]AM[]]", and "O'Hare" becomes
        /// "O''Hare".
        /// </summary>
        private static string EscapeFilterValue(string value) {
            var sb = new StringBuilder();
            foreach (var ch in value) {
                switch (ch) {
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(ch).Append(']');
                        break;
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(ch);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds one menu item per group row, with the group Id in Tag and the name as text. All
        /// items share the given click handler. If the lookup fails the error is shown, and
        /// whatever array exists is returned (null if it was never created).
        /// </summary>
        private static MenuItem[] GetGroupMenuItems(EventHandler handler) {
            MenuItem[] items = null;
            try {
                var groups = Common.GetGroupList(false);
                items = new MenuItem[groups.Table.Rows.Count];
                for (var i = 0; i < groups.Table.Rows.Count; i++) {
                    var groupData = groups.Table.Rows[i];
                    var item = new MenuItem { Tag = groupData["Id"], Text = groupData["Name"].ToString() };
                    item.Click += handler;
                    items[i] = item;
                }

            } catch (Exception ex) {
                MessageBox.Show(string.Format("Error in Browse GetGroupMenuItems: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return items;
        }

        /// <summary>
        /// Rebuilds the grid from the database while keeping the user's sort, then reapplies the
        /// position and every active filter. The filters have to be reapplied because the new
        /// DataSet starts with none. A target of 0 or less reloads without moving, as Refresh does.
        /// </summary>
        public void LoadDgv(long targetFreq) {
            try {
                lock (dgv) {
                    dgv.SuspendLayout();

                    const string defaultSortCol = "Frequency";
                    var sCol = defaultSortCol;
                    var sDirection = SortOrder.Ascending;
                    // The current sort column and direction are remembered before rebinding,
                    // because binding to the new table discards them. Without a sort, the grid
                    // sorts by Frequency ascending.
                    if (dgv.Columns.Count > 0 && dgv.SortedColumn != null) {
                        sCol = dgv.SortedColumn.HeaderText;
                        sDirection = dgv.SortOrder;
                    }

                    using (var sqlConnection = Common.GetSqlConnection()) {
                        // The left joins keep stations that belong to no group; group_concat lists
                        // each station's group names, separated by commas, in one Groups value.
                        // Date(d.Date) keeps only the date part, and FreqString is the frequency
                        // as text so the numeric filter can prefix-match it.
                        using (var sqlCommand = new SQLiteCommand("select d.id, d.Locked, d.Flagged, d.Frequency, d.Center, d.Description, d.Mode, d.Protocol, d.[Call Sign], d.Service, group_concat(g.Name) as Groups, d.[Shift Enabled], d.Shift, d.[Filter Type], d.[Filter Bandwidth], d.[Filter Order], d.[Squelch Enabled], d.Squelch, d.[CW Shift],d.Notes, Date(d.Date) as Date, cast(d.Frequency as varchar(12)) as FreqString from data as d left join groupfreq as gf on gf.freqId = d.id left join Groups as g on g.id = gf.groupid group by d.id order by d.Frequency, d.Description", sqlConnection)) {
                            using (var sda = new SQLiteDataAdapter(sqlCommand)) {
                                lock (_ds) {
                                    // A new DataSet each time, so rows, sort and filter all start
                                    // fresh. The lock guards the swap against other code that
                                    // locks _ds.
                                    _ds = new DataSet();
                                    sda.Fill(_ds);
                                }
                            }
                        }
                    }

                    // Columns are matched by their DataPropertyName, because automatic column
                    // generation is off.
                    dgv.DataSource = _ds.Tables[0];

                    // A Groups sort is not reapplied after the reload; every other column's sort
                    // is.
                    if (sCol != "Groups") {
                        dgv.Columns[sCol].SortMode = DataGridViewColumnSortMode.Automatic;
                        dgv.Sort(dgv.Columns[sCol], sDirection == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                        dgv.Columns[sCol].HeaderCell.SortGlyphDirection = sDirection;
                    }

                    // The worker's Invoke needs the UI thread, so the search runs only after this
                    // method has returned and the filters below are in place.
                    PositionGrid(targetFreq);

                    // Reapplies the text filter to the new table. The group and flag filters are
                    // reapplied below only when they are not on their none or neither entries.
                    if (filterText.Text.Trim().Length > 0) FilterTextTextChanged(new object(), new EventArgs());

                    if (groupList.SelectedIndex != groupList.FindStringExact(Common.NoneText, 0)) GroupListSelectedValueChanged(new object(), new EventArgs());
                    if (filterFlagsList.SelectedIndex != 0) FilterFlagsSelectedValueChanged(new object(), new EventArgs());
                    dgv.Refresh();
                    SetWindowText();
                }
            } catch (Exception ex) {
                MessageBox.Show(string.Format("Error in LoadDGV: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally {
                // Paired with the SuspendLayout above, and runs even after an error so the grid
                // always lays out again.
                dgv.ResumeLayout();
            }
        }

        /// <summary>
        /// Builds the columns by hand in a fixed order: Id 0, Locked 1, Flagged 2, Frequency 3, and
        /// so on up to Date 20, an unnamed spacer 21 and FreqString 22.
        /// </summary>
        private void PrepareDgv() {
            try {
                ExtensionMethods.DoubleBuffered(dgv, true);

                // Off, so only the columns built here are shown, each filled by its
                // DataPropertyName; other query columns are left out of the grid.
                dgv.AutoGenerateColumns = false;

                // Wired here instead of in the designer; DgvDoubleClick and DgvCellFormatting rely
                // on the named columns built below.
                dgv.DoubleClick += DgvDoubleClick;
                dgv.CellFormatting += DgvCellFormatting;

                var txtCellTemplate = new DataGridViewTextBoxCell();

                var col = new DataGridViewColumn {
                    Name = "Id",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                // Hidden, but other code reads it to find rows by Id, write updates and delete.
                dgv.Columns["Id"].Visible = false;
                dgv.Columns["Id"].DisplayIndex = 0;
                dgv.Columns["Id"].DataPropertyName = "Id";

                col = new DataGridViewColumn {
                    Name = "Locked",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                // Locked and Flagged are hidden; DgvCellFormatting and the flag filter read them
                // to colour and filter rows.
                dgv.Columns["Locked"].Visible = false;
                dgv.Columns["Locked"].DataPropertyName = "Locked";

                col = new DataGridViewColumn {
                    Name = "Flagged",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Flagged"].Visible = false;
                dgv.Columns["Flagged"].DataPropertyName = "Flagged";

                col = new DataGridViewColumn {
                    Name = "Frequency",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Frequency"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                // The numeric columns right-align their values and headers and use
                // Common.NumericFormat for display.
                dgv.Columns["Frequency"].DefaultCellStyle.Format = Common.NumericFormat;
                dgv.Columns["Frequency"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv.Columns["Frequency"].DataPropertyName = "Frequency";

                col = new DataGridViewColumn {
                    Name = "Center",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Center"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv.Columns["Center"].DefaultCellStyle.Format = Common.NumericFormat;
                dgv.Columns["Center"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv.Columns["Center"].SortMode = DataGridViewColumnSortMode.Automatic;
                dgv.Columns["Center"].DataPropertyName = "Center";

                col = new DataGridViewColumn {
                    Name = "Description",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                // Starting width only; a saved width from GetColumnSettings replaces it.
                dgv.Columns["Description"].Width = 300;
                dgv.Columns["Description"].DataPropertyName = "Description";

                col = new DataGridViewColumn {
                    Name = "Mode",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Mode"].DataPropertyName = "Mode";

                col = new DataGridViewColumn {
                    Name = "Protocol",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Protocol"].DataPropertyName = "Protocol";

                col = new DataGridViewColumn {
                    Name = "Call Sign",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Call Sign"].DataPropertyName = "Call Sign";

                col = new DataGridViewColumn {
                    Name = "Service",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Service"].DataPropertyName = "Service";

                col = new DataGridViewColumn {
                    Name = "Groups",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                // Filled from the query's group_concat alias, a comma list that
                // GroupListSelectedValueChanged matches.
                dgv.Columns["Groups"].DataPropertyName = "Groups";

                col = new DataGridViewColumn {
                    Name = "Shift Enabled",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Shift Enabled"].DataPropertyName = "Shift Enabled";

                col = new DataGridViewColumn {
                    Name = "Shift",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Shift"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv.Columns["Shift"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv.Columns["Shift"].DefaultCellStyle.Format = Common.NumericFormat;
                dgv.Columns["Shift"].DataPropertyName = "Shift";

                col = new DataGridViewColumn {
                    Name = "Filter Type",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Filter Type"].DataPropertyName = "Filter Type";

                col = new DataGridViewColumn {
                    Name = "Filter Bandwidth",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Filter Bandwidth"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv.Columns["Filter Bandwidth"].DefaultCellStyle.Format = Common.NumericFormat;
                dgv.Columns["Filter Bandwidth"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv.Columns["Filter Bandwidth"].DataPropertyName = "Filter Bandwidth";

                col = new DataGridViewColumn {
                    Name = "Filter Order",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Filter Order"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv.Columns["Filter Order"].DefaultCellStyle.Format = Common.NumericFormat;
                dgv.Columns["Filter Order"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv.Columns["Filter Order"].DataPropertyName = "Filter Order";

                col = new DataGridViewColumn {
                    Name = "Squelch Enabled",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Squelch Enabled"].DataPropertyName = "Squelch Enabled";

                col = new DataGridViewColumn {
                    Name = "Squelch",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Squelch"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv.Columns["Squelch"].DefaultCellStyle.Format = Common.NumericFormat;
                dgv.Columns["Squelch"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv.Columns["Squelch"].DataPropertyName = "Squelch";


                col = new DataGridViewColumn {
                    Name = "CW Shift",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["CW Shift"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv.Columns["CW Shift"].DefaultCellStyle.Format = Common.NumericFormat;
                dgv.Columns["CW Shift"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv.Columns["CW Shift"].DataPropertyName = "CW Shift";


                col = new DataGridViewColumn {
                    Name = "Notes",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Notes"].DataPropertyName = "Notes";

                col = new DataGridViewColumn {
                    Name = "Date",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns["Date"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv.Columns["Date"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv.Columns["Date"].DataPropertyName = "Date";

                // Unnamed and unbound, so its cells are always empty; it only adds a 40-pixel gap
                // after Date.
                col = new DataGridViewColumn {
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                dgv.Columns[dgv.Columns.Count - 1].Width = 40;

                col = new DataGridViewColumn {
                    Name = "FreqString",
                    CellTemplate = txtCellTemplate,
                    FillWeight = 1,
                    SortMode = DataGridViewColumnSortMode.Automatic
                };
                dgv.Columns.Add(col);
                // Hidden; the numeric text filter matches against it with LIKE.
                dgv.Columns["FreqString"].Visible = false;
                dgv.Columns["FreqString"].DataPropertyName = "FreqString";

                txtCellTemplate.Dispose();
                col.Dispose();

                // Runs last, after every column exists, so the saved order and widths override the
                // defaults set above.
                GetColumnSettings();

            } catch (Exception ex) {
                MessageBox.Show(string.Format("Error in PrepareDGV: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rebinds the group combo box to fresh group data and selects the none entry.
        /// _loadingGroups stays raised meanwhile, so the binding's change events do not filter the
        /// grid.
        /// </summary>
        private void LoadGroupList() {
            try {
                _loadingGroups = true;

                // DataSource is set to null first so the combo box fully rebinds to the new list.
                groupList.DataSource = null;
                var items = Common.GetGroupList(true);
                groupList.DataSource = items;
                groupList.DisplayMember = "Name";
                groupList.ValueMember = "Id";
                groupList.SelectedIndex = groupList.FindStringExact(Common.NoneText, 0);

                _loadingGroups = false;
            } catch (Exception ex) {
                MessageBox.Show(string.Format("Error in LoadGroupList: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Lowered again here so that even after a failed load, group choices still reach the
            // grid.
            _loadingGroups = false;
        }

        /// <summary>
        /// Skipped when Live Track is off, the target is 0 or less, the grid is empty or a resize
        /// is in progress. A request made while the worker is still busy is dropped.
        /// </summary>
        public void PositionGrid(long targetFreq) {
            if (!liveTrack.Checked || targetFreq <= 0 || dgv.Rows.Count == 0 || _isResizing) return;

            if (!_positionGridFreq.IsBusy) {
                _positionGridFreq.RunWorkerAsync(targetFreq);
            }
        }

        /// <summary>
        /// Selects every unlocked row with the target frequency and scrolls only when the first
        /// selected row is out of view. Locked rows are never selected by this search.
        /// </summary>
        private void PositionGridByFreq(object sender, DoWorkEventArgs e){
            // The grid belongs to the UI thread, so the worker hands this work to it and waits.
            if (dgv.InvokeRequired) {
                // Invoke waits for the UI thread, so the worker stays busy until positioning is
                // done; this is what makes the IsBusy check drop overlapping requests.
                dgv.Invoke(new DoWorkEventHandler(PositionGridByFreq), sender, e);
                return;
            }
            var targetFreq = (long)e.Argument;
            try {
                lock (dgv) {
                    dgv.SuspendLayout();
                    Thread.Sleep(5);
                    dgv.ClearSelection();
                    var firstIdx = dgv.FirstDisplayedScrollingRowIndex;
                    try {
                        foreach (DataGridViewRow dr in dgv.Rows) {
                            if (Convert.ToInt64(dr.Cells["Frequency"].Value).Equals(targetFreq) && !Convert.ToBoolean(dr.Cells["Locked"].Value)) {
                                dr.Selected = true;
                            }
                        }
                    } catch (Exception) {
                        // Ignore errors 
                    }
                    if (dgv.SelectedRows.Count == 0) {
                        dgv.ResumeLayout(); 
                        return;
                    }
                    // Example: top row 10 with 20 rows fully shown gives displayed = 30. A match
                    // at 15 leaves the view alone, while a match at 40 scrolls so it becomes the
                    // top row. A match exactly at 10 also scrolls, to the same place.
                    var displayed = firstIdx + dgv.DisplayedRowCount(true);
                    if (dgv.SelectedRows[0].Index > firstIdx && dgv.SelectedRows[0].Index < displayed) {
                        dgv.ResumeLayout();
                        return;
                    }

                    dgv.FirstDisplayedScrollingRowIndex = dgv.SelectedRows[0].Index;
                    dgv.ResumeLayout();
                }
            }
            catch (ArgumentOutOfRangeException) {
            }
            catch (InvalidOperationException) {
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Same preconditions as PositionGrid(long) except the resize check. Both values travel as
        /// one object array, because RunWorkerAsync takes a single argument.
        /// </summary>
        public void PositionGrid(long targetFreq, string desc) {
            if (!liveTrack.Checked) return;

            if (targetFreq <= 0) return;
            if (dgv.Rows.Count == 0) return;
            var parms = new object[] { targetFreq, desc };
            if (!_positionGridByFreqAndDesc.IsBusy) {
                _positionGridByFreqAndDesc.RunWorkerAsync(parms);
            }
        }

        /// <summary>
        /// Like PositionGridByFreq, but a row must also have an equal Description. This picks one
        /// station when several share a frequency.
        /// </summary>
        private void PositionGridByFreqAndDesc(object sender, DoWorkEventArgs e) {
            // The grid belongs to the UI thread, so the worker hands this work to it and waits.
            if (dgv.InvokeRequired) {
                dgv.Invoke(new DoWorkEventHandler(PositionGridByFreqAndDesc), sender, e);
                return;
            }
            var parms = (object[])e.Argument;
            var targetFreq = (long)parms[0];
            var desc = (string)parms[1];
            try {
                lock (dgv) {
                    dgv.SuspendLayout();
                    dgv.ClearSelection();
                    var firstIdx = dgv.FirstDisplayedScrollingRowIndex;
                    try {
                        foreach (DataGridViewRow dr in dgv.Rows) {
                            // Compares the boxed cell value with the string; a null-valued
                            // description cell does not match.
                            if (Convert.ToInt64(dr.Cells["Frequency"].Value).Equals(targetFreq) && dr.Cells["Description"].Value.Equals(desc) && !Convert.ToBoolean(dr.Cells["Locked"].Value)) {
                                dr.Selected = true;
                            }
                        }
                    } catch (Exception) {
                        // Ignore errors 
                    }
                    if (dgv.SelectedRows.Count == 0) {
                        dgv.ResumeLayout();
                        return;
                    }
                    var displayed = firstIdx + dgv.DisplayedRowCount(true);
                    if (dgv.SelectedRows[0].Index > firstIdx && dgv.SelectedRows[0].Index < displayed) {
                        dgv.ResumeLayout();
                        return;
                    }

                    dgv.FirstDisplayedScrollingRowIndex = dgv.SelectedRows[0].Index;
                    dgv.ResumeLayout();
                }
            }
            catch (ArgumentOutOfRangeException) {
            }
            catch (InvalidOperationException) {
            }
            catch (Exception) {
            }
        }
        
        /// <summary>
        /// Copies the current row's cells into the shared _fr before StationSelected is raised.
        /// Frequency, Center and Shift are unboxed as long directly; the other numeric cells go
        /// through Convert. Any failure is shown and leaves the fields set so far in place.
        /// </summary>
        private void SaveRowValues() {
            try {
                _fr.Callsign = dgv.CurrentRow.Cells["Call Sign"].Value.ToString();

                _fr.Center = (long)dgv.CurrentRow.Cells["Center"].Value;

                _fr.CwShift = Convert.ToInt32(dgv.CurrentRow.Cells["CW Shift"].Value);

                _fr.Date = dgv.CurrentRow.Cells["Date"].Value.ToString();

                _fr.Description = dgv.CurrentRow.Cells["Description"].Value.ToString();

                _fr.FilterBandwidth = Convert.ToInt32(dgv.CurrentRow.Cells["Filter Bandwidth"].Value);

                _fr.FilterOrder = Convert.ToInt32(dgv.CurrentRow.Cells["Filter Order"].Value);

                _fr.FilterType = dgv.CurrentRow.Cells["Filter Type"].Value.ToString();

                _fr.Frequency = (long)dgv.CurrentRow.Cells["Frequency"].Value;

                _fr.Id = Convert.ToInt32(dgv.CurrentRow.Cells["Id"].Value);

                _fr.Mode = dgv.CurrentRow.Cells["Mode"].Value.ToString();

                _fr.Notes = dgv.CurrentRow.Cells["Notes"].Value.ToString();

                _fr.Protocol = dgv.CurrentRow.Cells["Protocol"].Value.ToString();

                _fr.Service = dgv.CurrentRow.Cells["Service"].Value.ToString();

                _fr.ShiftEnabled = Convert.ToInt32(dgv.CurrentRow.Cells["Shift Enabled"].Value);

                _fr.Shift = (long)dgv.CurrentRow.Cells["Shift"].Value;

                _fr.SquelchEnabled = Convert.ToInt32(dgv.CurrentRow.Cells["Squelch Enabled"].Value);

                _fr.Squelch = Convert.ToInt32(dgv.CurrentRow.Cells["Squelch"].Value);

                _fr.Flagged = Convert.ToBoolean(dgv.CurrentRow.Cells["Flagged"].Value);

                _fr.Locked = Convert.ToBoolean(dgv.CurrentRow.Cells["Locked"].Value);
            } catch (Exception ex) {
                MessageBox.Show(string.Format("Error in SaveRowValues: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
           
        /// <summary>
        /// Typing excludes the group and flag filters; an empty box enables them again. Text that
        /// parses as a number is matched as a frequency prefix, any other text as a substring of
        /// Description or Notes.
        /// </summary>
        private void FilterTextTextChanged(object sender, EventArgs e) {
            if (filterText.Text.Length > 0) {
                groupList.Enabled = false;
                filterFlagsList.Enabled = false;
            } else {
                groupList.Enabled = true;
                filterFlagsList.Enabled = true;
            }

            decimal decVal;
            // Example: "1455" parses, so the filter becomes FreqString LIKE '1455*', which matches
            // 145500000 and 1455000. "Tower" does not parse, so it becomes Description LIKE
            // '*Tower*' OR Notes LIKE '*Tower*'.
            var numVal = Decimal.TryParse(filterText.Text, Common.NsThou, CultureInfo.CurrentCulture, out decVal);
            
            try {
                if (numVal) {
                    _ds.Tables[0].DefaultView.RowFilter = string.Format("FreqString LIKE '{0}*'", decVal);
                } else {
                    _ds.Tables[0].DefaultView.RowFilter = string.Format("Description LIKE '*{0}*' OR Notes LIKE '*{0}*'", EscapeFilterValue(filterText.Text));
                }
                SetWindowText();
                // On an empty result this throws after the filter and the window text have been
                // applied; the catch keeps both.
                dgv.Rows[0].Selected = true;
                dgv.FirstDisplayedScrollingRowIndex = 0;
            } catch (Exception) {
                // Suppress filter error
            }
        }

        /// <summary>
        /// With several rows selected, only Send To Radio is turned off, and Edit and Delete keep
        /// their state. With one row or none, scanning under Live Track turns all three off, and
        /// otherwise all three come on.
        /// </summary>
        private void SetButtonStates() {

            if (dgv.SelectedRows.Count > 1) {
                sendToRadioButton.Enabled = false;
            } else {
                if (_isScanning && liveTrack.Checked) {
                    sendToRadioButton.Enabled = false;
                    editButton.Enabled = false;
                    deleteButton.Enabled = false;
                } else {
                    sendToRadioButton.Enabled = true;
                    editButton.Enabled = true;
                    deleteButton.Enabled = true;
                }
            }
        }
        
        private void RefreshButtonClick(object sender, EventArgs e) {
            // A target of 0 reloads without moving the view, because PositionGrid ignores targets
            // of 0 or less.
            LoadDgv(0);
        }

        public void SetFreqFlags(long freq, long locked, long flagged) {
            try {
                // Updates only the first row with this frequency.
                var row = dgv.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt64(r.Cells["Frequency"].Value).Equals(freq));
                var dgvIdx = row.Index;
                // Writes go into the bound DataTable row only; the database is not touched here.
                // Invalidate repaints so DgvCellFormatting recolours the row.
                dgv.Rows[dgvIdx].Cells["Locked"].Value = locked;
                dgv.Rows[dgvIdx].Cells["Flagged"].Value = flagged;
                dgv.Invalidate();
            } catch (Exception) {
                // Catch error trying to update flags for a frequency that doesn't exist in the Grid
            }
        }

        /// <summary>
        /// Same lookup as SetFreqFlags: only the first row with that frequency gets the new date.
        /// First throws when there is no match, and the catch absorbs it.
        /// </summary>
        public void SetFreqDate(long freq, string date) {
            try {
                var row = dgv.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt64(r.Cells["Frequency"].Value).Equals(freq));
                var dgvIdx = row.Index;
                dgv.Rows[dgvIdx].Cells["Date"].Value = date;
                dgv.Invalidate();
            } catch (Exception) {
                // Catch error trying to update date for a frequency that doesn't exist in the Grid
            }
        }

        /// <summary>
        /// Appends a row for a station added elsewhere, but only while Live Track is on. Its fields
        /// are copied from the record, and its group list is queried only when updateGroups is set;
        /// otherwise Groups stays empty.
        /// </summary>
        public void GridRowAdd(FreqRecord fr, bool updateGroups) {
            if (!liveTrack.Checked) return;
            try {
                var row = _ds.Tables[0].NewRow();
                row["Id"] = fr.Id;
                row["Frequency"] = fr.Frequency;
                row["Center"] = fr.Center;
                row["Description"] = fr.Description;
                row["Mode"] = fr.Mode;
                row["Protocol"] = fr.Protocol;
                row["Call Sign"] = fr.Callsign;
                row["Service"] = fr.Service;
                row["Shift Enabled"] = fr.ShiftEnabled;
                row["Shift"] = fr.Shift;
                row["Filter Type"] = fr.FilterType;
                row["Filter Bandwidth"] = fr.FilterBandwidth;
                row["Filter Order"] = fr.FilterOrder;
                row["Squelch Enabled"] = fr.SquelchEnabled;
                row["Squelch"] = fr.Squelch;
                row["CW Shift"] = fr.CwShift;
                row["Notes"] = fr.Notes;
                row["Date"] = fr.Date;
                row["Locked"] = fr.Locked;
                row["Flagged"] = fr.Flagged;
                // Invariant digits, like the query's cast, so the numeric prefix filter finds this
                // row as it finds loaded ones.
                row["FreqString"] = fr.Frequency.ToString(CultureInfo.InvariantCulture);

                if (updateGroups) {
                    using (var sqlConnection = Common.GetSqlConnection()) {
                        var sql = "select group_concat(g.[Name]) from Groups g join GroupFreq f on g.Id = f.GroupId where f.FreqId = @freqId";
                        var cmd = new SQLiteCommand(sql, sqlConnection);
                        cmd.Parameters.AddWithValue("@freqId", fr.Id);
                        row["Groups"] = cmd.ExecuteScalar();
                    }

                }
                if (_ds != null)
                    lock (_ds) {
                        _ds.Tables[0].Rows.Add(row);
                        // Marks the new row as unchanged in the DataTable.
                        _ds.Tables[0].AcceptChanges();
                    }

                SetWindowText();

                // Moves the view to the new station; the usual Live Track and busy-worker rules
                // apply.
                PositionGrid(fr.Frequency);
            } catch (Exception ex) {
                MessageBox.Show(string.Format("An error occurred: {0}\n\r{1}", ex.Message, ex.StackTrace), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void SetWindowText() {
            // Counts the grid's rows after any filter, for example "Browse 42 Frequencies".
            Text = string.Format("Browse {0} Frequencies", dgv.Rows.Count);
        }

        /// <summary>
        /// Finds a station by Id, not by frequency, selects it and overwrites each bound cell from
        /// the record. It only runs while Live Track is on. If the Id is not in the grid, First
        /// throws and the catch leaves the grid unchanged.
        /// </summary>
        public void GridRowUpdate(FreqRecord fr, bool updateGroups) {
            if (!liveTrack.Checked) return;
            try {
                dgv.ClearSelection();
                var row = dgv.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt64(r.Cells["Id"].Value).Equals(fr.Id));
                var dgvIdx = row.Index;
                dgv.Rows[dgvIdx].Selected = true;
                dgv.Rows[dgvIdx].Cells["Id"].Value = fr.Id;
                dgv.Rows[dgvIdx].Cells["Frequency"].Value = fr.Frequency;
                dgv.Rows[dgvIdx].Cells["Center"].Value = fr.Center;
                dgv.Rows[dgvIdx].Cells["Description"].Value = fr.Description;
                dgv.Rows[dgvIdx].Cells["Mode"].Value = fr.Mode;
                dgv.Rows[dgvIdx].Cells["Protocol"].Value = fr.Protocol;
                dgv.Rows[dgvIdx].Cells["Call Sign"].Value = fr.Callsign;
                dgv.Rows[dgvIdx].Cells["Service"].Value = fr.Service;
                dgv.Rows[dgvIdx].Cells["Shift Enabled"].Value = fr.ShiftEnabled;
                dgv.Rows[dgvIdx].Cells["Shift"].Value = fr.Shift;
                dgv.Rows[dgvIdx].Cells["Filter Type"].Value = fr.FilterType;
                dgv.Rows[dgvIdx].Cells["Filter Bandwidth"].Value = fr.FilterBandwidth;
                dgv.Rows[dgvIdx].Cells["Filter Order"].Value = fr.FilterOrder;
                dgv.Rows[dgvIdx].Cells["Squelch Enabled"].Value = fr.SquelchEnabled;
                dgv.Rows[dgvIdx].Cells["Squelch"].Value = fr.Squelch;
                dgv.Rows[dgvIdx].Cells["CW Shift"].Value = fr.CwShift;
                dgv.Rows[dgvIdx].Cells["Notes"].Value = fr.Notes;
                dgv.Rows[dgvIdx].Cells["Date"].Value = fr.Date;
                dgv.Rows[dgvIdx].Cells["Locked"].Value = fr.Locked;
                dgv.Rows[dgvIdx].Cells["Flagged"].Value = fr.Flagged;
                dgv.Rows[dgvIdx].Cells["FreqString"].Value = fr.Frequency.ToString(CultureInfo.InvariantCulture);

                if (updateGroups) {
                    using (var sqlConnection = Common.GetSqlConnection()) {
                        var sql = "select group_concat(g.[Name]) from Groups g join GroupFreq f on g.Id = f.GroupId where f.FreqId = @freqId";
                        var cmd = new SQLiteCommand(sql, sqlConnection);
                        cmd.Parameters.AddWithValue("@freqId", fr.Id);
                        // Groups is refreshed only on request; the scalar query returns one comma
                        // list in the same form as LoadDgv's group_concat.
                        dgv.Rows[dgvIdx].Cells["Groups"].Value = cmd.ExecuteScalar();
                    }
                }
                dgv.Invalidate();
            } catch {
                // ignore errors trying to update record not in the grid
            }

        }

        /// <summary>
        /// Having any DataError handler, even an empty one, stops the grid from showing its default
        /// error dialog for a cell value it cannot convert or show; such errors are ignored.
        /// </summary>
        private void DgvDataError(object sender, DataGridViewDataErrorEventArgs e) {
        }

        #endregion

        /// <summary>
        /// The grid is docked Top, so its height is set by hand to fill the space above the bottom
        /// panel. For example, client height 544 minus panel 100 gives 444. _isResizing blocks
        /// PositionGrid(long) while this runs.
        /// </summary>
        private void BrowseSizeChanged(object sender, EventArgs e) {
            _isResizing = true;
            dgv.Height = ClientRectangle.Height - panel1.Height;
            _isResizing = false;
        }

        private void ClearGroupButtonClick(object sender, EventArgs e) {
            // Selecting the none entry raises SelectedValueChanged, and
            // GroupListSelectedValueChanged then clears the filter and re-enables the other
            // filters.
            groupList.SelectedIndex = groupList.FindStringExact(Common.NoneText);
        }

        private void ClearFlagLockButtonClick(object sender, EventArgs e) {
            // Selecting the neither entry goes through FilterFlagsSelectedValueChanged, which
            // clears the flag filter and re-enables the text and group filters.
            filterFlagsList.SelectedIndex = filterFlagsList.FindStringExact(NeitherText);
        }
    }
}
