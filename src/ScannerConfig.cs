/*
 * Edits scanner settings in a fixed-border dialog. The constructor restores the saved window
 * position and copies each value of the given ScanConfigSettings into its control. Save copies the
 * controls back into that same instance and closes with DialogResult.OK, so the caller reads the
 * edits from the object it passed in. Size and position are stored on every close, whether or not
 * Save was pressed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;

namespace SDRSharp.FreqMgr
{
    public sealed partial class ScannerConfig : Form
    {
        private const String WindowConfigKey = "freqMgrScanConfigWindow";
        /// <summary>
        /// Replaced by the caller's instance in the constructor, so edits land in the object the
        /// caller passed.
        /// </summary>
        private readonly ScanConfigSettings _scs = new ScanConfigSettings();

        public ScannerConfig(ScanConfigSettings scs)
        {
            InitializeComponent();

            Size size;
            Point location;
            Common.GetWindowSettings(WindowConfigKey, out size, out location);
            // An empty point means no stored position, so a window saved at exactly 0,0 falls back
            // to the designer location.
            if (!location.IsEmpty)
            {
                Location = location;
            }

            _scs = scs;
            muteAudio.Checked = _scs.MuteAudio;
            // Setting this to true fires CheckedChanged, which enables the dependent watchdog
            // controls. False leaves them disabled as the designer created them.
            watchdogEnable.Checked = _scs.EnableWatchdog;
            // Each value must fit its control's range or the constructor throws: skip seconds
            // 0..100 (the NumericUpDown default), settle time 0..1000, delay 0..5000 and
            // percentage 0..100.
            watchdogSkipSeconds.Value = _scs.WatchdogSkipSeconds;
            lockFreqOnWatchdogElapsed.Checked = _scs.WatchdogLockFreqs;
            // A changed value fires ValueChanged, which updates the millisecond label. A value of
            // 1 matches the designer's initial "1".
            scanRadioSettleMs.Value = _scs.RadioSettleMs;
            scanDelayMs.Value = _scs.AddDelayMs;
            showScannerDecisions.Checked = _scs.ShowScanDecisions;
            snapToStepSize.Checked = _scs.SnapToStepSize;
            updateDateTime.Checked = _scs.UpdateDateTime;
            afrUseStepSize.Checked = _scs.AfrUseStepSize;
            // Unchecking one radio button does not check its partner, so the filter-bandwidth
            // choice is set explicitly to keep exactly one selected.
            if(!_scs.AfrUseStepSize)
            {
                afrUseFilterBw.Checked = true;
            }
            trackPctBar.Value = _scs.AfrWatchPct;

            Closing += ScannerConfigClosing;
            Shown += ScannerConfigShown;
            watchdogSkipSeconds.Enter += NudSelectAll;
            scanDelayMs.Enter += NudSelectAll;
        }

        private void ScannerConfigShown(object sender, EventArgs e)
        {
            muteAudio.Focus();
        }

        private void ScannerConfigClosing(object sender, CancelEventArgs e)
        {
            Common.SaveWindowSettings(WindowConfigKey, Size, Location);
        }

        private void SaveButtonClick(object sender, EventArgs e)
        {
            SaveData();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void SaveData()
        {
            // Assigns through the getter straight onto _scs, so the ConfigData setter is not
            // involved here.
            ConfigData.MuteAudio = muteAudio.Checked;
            ConfigData.EnableWatchdog = watchdogEnable.Checked;
            ConfigData.WatchdogSkipSeconds = (Int32)watchdogSkipSeconds.Value;
            ConfigData.WatchdogLockFreqs = lockFreqOnWatchdogElapsed.Checked;
            ConfigData.RadioSettleMs = (Int32)scanRadioSettleMs.Value;
            ConfigData.AddDelayMs = (Int32)scanDelayMs.Value;
            ConfigData.ShowScanDecisions = showScannerDecisions.Checked;
            ConfigData.SnapToStepSize = snapToStepSize.Checked;
            ConfigData.UpdateDateTime = updateDateTime.Checked;
            ConfigData.AfrUseStepSize = afrUseStepSize.Checked;
            ConfigData.AfrWatchPct = trackPctBar.Value;
        }

        public ScanConfigSettings ConfigData
        {
            get { return _scs; }
            // Copies each field into the existing instance instead of swapping the reference, so
            // the object shared with the caller stays the one being edited.
            set
            {
                _scs.MuteAudio = value.MuteAudio;
                _scs.EnableWatchdog = value.EnableWatchdog;
                _scs.WatchdogSkipSeconds = value.WatchdogSkipSeconds;
                _scs.WatchdogLockFreqs = value.WatchdogLockFreqs;
                _scs.RadioSettleMs = value.RadioSettleMs;
                _scs.AddDelayMs = value.AddDelayMs;
                _scs.ShowScanDecisions = value.ShowScanDecisions;
                _scs.SnapToStepSize = value.SnapToStepSize;
                _scs.UpdateDateTime = value.UpdateDateTime;
                _scs.AfrUseStepSize = value.AfrUseStepSize;
                _scs.AfrWatchPct = value.AfrWatchPct;
            }
        }

        /// <summary>
        /// Highlights the box's text on entry so that typed digits replace the old value.
        /// </summary>
        private static void NudSelectAll(object sender, EventArgs e)
        {
            var nud = (NumericUpDown)sender;
            nud.Select(0, nud.ToString().Length);
        }

        private void ScanRadioSettleMsValueChanged(object sender, EventArgs e)
        {
            scanCurrentRadioSettleMs.Text = scanRadioSettleMs.Value.ToString(CultureInfo.InvariantCulture);
        }

        private void WatchdogEnableCheckedChanged(object sender, EventArgs e)
        {
            // These controls only grey out. Their values are still saved while the watchdog is
            // off.
            label1.Enabled = watchdogEnable.Checked;
            watchdogSkipSeconds.Enabled = watchdogEnable.Checked;
            lockFreqOnWatchdogElapsed.Enabled = watchdogEnable.Checked;
        }

        private void ScanConfigTabControlDrawItem(Object sender, DrawItemEventArgs e)
        {
            var tp = scanConfigTabControl.TabPages[e.Index];
            if (e.Index == scanConfigTabControl.SelectedIndex)
            {
                // The selected tab is filled with its page colour so it merges with the page.
                // Other tabs get the scrollbar system colour.
                using (var brush = new SolidBrush(tp.BackColor)) e.Graphics.FillRectangle(brush, e.Bounds);
            }
            else
            {
                var r = scanConfigTabControl.GetTabRect(e.Index);
                e.Graphics.FillRectangle(SystemBrushes.ScrollBar, r);
            }

            var r1 = e.Bounds;
            // Selected tab text moves up 2 pixels and other tabs' text moves down 1, with both
            // shifted right 1.
            var offsety = ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? -2 : 1;
            r1.Offset(1, offsety);

            TextRenderer.DrawText(e.Graphics, tp.Text, Font, r1, tp.ForeColor);
        }

        private void TrackPctBarValueChanged(object sender, EventArgs e)
        {
            // For example, a slider at 35 shows "35%".
            trackPct.Text = trackPctBar.Value + @"%";
        }
    }
}
