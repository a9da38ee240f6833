/*
 * Shows a dialog that writes one station's fields, or the fields chosen for several stations, to
 * the Data table through SQLite. The constructors fill the controls, and a null _fr selects the
 * several-station rules. On save, SaveButtonClick clears the shared _values map, and AddNumber,
 * AddText and AddFlag fill it with column name and value pairs. One parameterised update statement
 * is built from those keys and run once per id inside a single transaction. For a single station
 * the saved values are then copied back into the record before the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace SDRSharp.FreqMgr
{
    /// <summary>
    /// Edits one station, or several at once. For several, frequency and description are not
    /// offered, and only the fields the user sets are written to every station.
    /// </summary>
    internal sealed partial class Edit : Form
    {
        private readonly FreqRecord _fr;
        private readonly long[] _ids;
        /// <summary>
        /// Column name to value for the current save; its keys become the SET list of the update.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Edit(FreqRecord fr, string[] filterTypes, int filterIndex, string mode)
        {
            InitializeComponent();
            _fr = fr;
            // A one-element id array lets the single and multi cases share the same update loop.
            _ids = new long[] { fr.Id };

            modeList.Items.AddRange(fr.ModesList);
            // IndexOf gives -1 when the mode is not listed, which leaves the list with no
            // selection.
            modeList.SelectedIndex = modeList.Items.IndexOf(mode);
            filterTypeList.Items.AddRange(filterTypes);
            // filterIndex must be -1 or a valid index into filterTypes; any other value makes
            // ComboBox throw.
            filterTypeList.SelectedIndex = filterIndex;

            frequency.Text = fr.Frequency.ToString(Common.NumericFormat);
            center.Text = fr.Center.ToString(Common.NumericFormat);
            description.Text = fr.Description;
            protocol.Text = fr.Protocol;
            callSign.Text = fr.Callsign;
            service.Text = fr.Service;
            shiftEnabled.Checked = fr.ShiftEnabled != 0;
            shift.Text = fr.Shift.ToString(Common.NumericFormat);
            filterBandwidth.Text = fr.FilterBandwidth.ToString(Common.NumericFormat);
            filterOrder.Text = fr.FilterOrder.ToString(Common.NumericFormat);
            squelchEnabled.Checked = fr.SquelchEnabled != 0;
            squelch.Text = fr.Squelch.ToString(Common.NumericFormat);
            cwShift.Text = fr.CwShift.ToString(Common.NumericFormat);
            notes.Text = fr.Notes;
        }

        /// <summary>
        /// Every field starts unset: empty text, no list entry and check boxes in the third state.
        /// </summary>
        public Edit(long[] ids, string[] filterTypes, string[] modes)
        {
            InitializeComponent();
            // _fr stays null here, which switches the save and Add methods to the several-station
            // rules.
            _ids = ids;
            Text = string.Format("Edit {0} Frequencies", ids.Length);

            modeList.Items.AddRange(modes);
            filterTypeList.Items.AddRange(filterTypes);
            frequency.Enabled = false;
            description.Enabled = false;
            shiftEnabled.ThreeState = true;
            shiftEnabled.CheckState = CheckState.Indeterminate;
            squelchEnabled.ThreeState = true;
            squelchEnabled.CheckState = CheckState.Indeterminate;
        }

        /// <summary>
        /// The saved station; null when several stations were edited.
        /// </summary>
        public FreqRecord RecordData
        {
            get { return _fr; }
        }

        /// <summary>
        /// True when one station was saved with its frequency unchanged.
        /// </summary>
        public bool FreqUpdated { get; private set; }

        private void SaveButtonClick(object sender, EventArgs e)
        {
            // Cleared first so that values from an earlier refused click are not written.
            _values.Clear();
            var valid = true;
            if (_fr != null)
            {
                valid = AddNumber("Frequency", frequency, Common.NsThou);
                AddText("Description", description);
            }
            // & rather than && so that every bad number is marked, not only the first.
            valid = valid & AddNumber("Center", center, Common.NsThou) & AddNumber("Shift", shift, Common.NsThouSign)
                    & AddNumber("Filter Bandwidth", filterBandwidth, Common.NsThou) & AddNumber("Filter Order", filterOrder, Common.NsThou)
                    & AddNumber("Squelch", squelch, Common.NsThou) & AddNumber("CW Shift", cwShift, Common.NsThou);
            // The dialog stays open with the bad boxes marked, and nothing is written.
            if (!valid) return;

            AddText("Mode", modeList);
            AddText("Protocol", protocol);
            AddText("Call Sign", callSign);
            AddText("Service", service);
            AddText("Filter Type", filterTypeList);
            AddText("Notes", notes);
            AddFlag("Shift Enabled", shiftEnabled);
            AddFlag("Squelch Enabled", squelchEnabled);

            // With several stations and nothing set, no update runs, yet the dialog still closes
            // with OK.
            if (_values.Count > 0)
            {
                var columns = _values.Keys.ToList();
                // With Center and Notes set, this gives "update Data set [Center] = @p0, [Notes] =
                // @p1 where Id = @id"; only the column keys go into the text, and all values are
                // passed as parameters.
                var sql = string.Format("update Data set {0} where Id = @id",
                                        string.Join(", ", columns.Select((c, i) => string.Format("[{0}] = @p{1}", c, i))));
                using (var sqlConnection = Common.GetSqlConnection())
                {
                    // All ids are updated in one transaction, so an exception before Commit leaves
                    // none of them changed.
                    using (var tran = sqlConnection.BeginTransaction())
                    {
                        foreach (var id in _ids)
                        {
                            // Each id gets a fresh command, so the parameters are added again for
                            // every row.
                            var cmd = new SQLiteCommand(sql, sqlConnection);
                            for (var i = 0; i < columns.Count; i++)
                            {
                                cmd.Parameters.AddWithValue("@p" + i, _values[columns[i]]);
                            }
                            cmd.Parameters.AddWithValue("@id", id);
                            cmd.ExecuteNonQuery();
                        }
                        tran.Commit();
                    }
                }
            }

            if (_fr != null)
            {
                // In single mode AddNumber always stores the numeric columns, so these lookups
                // succeed. A boxed long must be unboxed as long before narrowing to int, because
                // unboxing it straight to int throws.
                FreqUpdated = (long)_values["Frequency"] == _fr.Frequency;
                _fr.Frequency = (long)_values["Frequency"];
                _fr.Center = (long)_values["Center"];
                _fr.Description = description.Text;
                _fr.Mode = modeList.Text;
                _fr.Protocol = protocol.Text;
                _fr.Callsign = callSign.Text;
                _fr.Service = service.Text;
                // In single mode the check boxes have two states, so Checked matches what AddFlag
                // stored.
                _fr.ShiftEnabled = shiftEnabled.Checked ? 1 : 0;
                _fr.Shift = (long)_values["Shift"];
                _fr.FilterType = filterTypeList.Text;
                _fr.FilterBandwidth = (int)(long)_values["Filter Bandwidth"];
                _fr.FilterOrder = (int)(long)_values["Filter Order"];
                _fr.SquelchEnabled = squelchEnabled.Checked ? 1 : 0;
                _fr.Squelch = (int)(long)_values["Squelch"];
                _fr.CwShift = (int)(long)_values["CW Shift"];
                _fr.Notes = notes.Text;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// An empty box means 0 for one station and leaves the column as it is for several; the
        /// frequency must be given. Text that is not a number is marked and refused.
        /// </summary>
        private bool AddNumber(string column, TextBox box, NumberStyles styles)
        {
            long value = 0;
            var empty = box.Text.Trim().Length == 0;
            // An empty box is valid except for Frequency. For example, "145500000" parses to
            // 145500000 under the current culture and the given styles, while "abc" fails and is
            // marked.
            var valid = empty ? column != "Frequency" : long.TryParse(box.Text, styles, CultureInfo.CurrentCulture, out value);
            validationError.SetError(box, valid ? string.Empty : "Enter a number");
            // An empty box stores the default 0 for one station but is skipped for several.
            if (valid && !(empty && _fr == null))
            {
                _values[column] = value;
            }
            return valid;
        }

        private void AddText(string column, Control box)
        {
            // For one station every text is written, even an empty one, which clears the column;
            // for several, an empty box means unchanged.
            if (_fr != null || box.Text.Length > 0)
            {
                _values[column] = box.Text;
            }
        }

        private void AddFlag(string column, CheckBox box)
        {
            // Indeterminate only arises in the several-station dialog and means leave the column
            // alone; otherwise the flag is stored as 1 or 0.
            if (box.CheckState != CheckState.Indeterminate)
            {
                _values[column] = box.Checked ? 1 : 0;
            }
        }
    }
}
