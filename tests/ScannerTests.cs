/*
 * Runs the plugin's scanner against the host window. The host's spectrum is a -110 dB noise floor
 * plus the signals passed in as frequency:level. Each test saves scanner settings, starts the
 * plugin, seeds stations, and follows the scan through host frequency changes, Browse, the
 * database and the decisions window. Each decision line holds a comma-grouped frequency, a tab,
 * then the decision. Timed steps are waited on with WaitFor or Pump.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SDRSharp.FreqMgr;
using SDRSharp.Radio;
using Xunit;

namespace FreqMgr.Tests
{
    public class ScannerTests : UiTest
    {
        /// <summary>
        /// Starts with these scanner settings saved, as a user who saved them before.
        /// </summary>
        private void StartScanner(string signals, bool mute = false, bool watchdog = false, bool lockOut = false, bool snap = false,
                                  bool updateDate = false, bool stepSize = false, int percent = 100, int settleMs = 10)
        {
            // Settings are saved before Start so they are in place when the plugin starts. A 10 ms
            // settle, no add delay and a one-second watchdog keep the timed tests short.
            Utils.SaveSetting("freqMgrScanRadioSettleMs", settleMs);
            Utils.SaveSetting("freqMgrScanAddDelayMs", 0);
            Utils.SaveSetting("freqMgrScanWatchdogSkipSeconds", 1);
            Utils.SaveSetting("freqMgrScanMuteAudio", mute);
            Utils.SaveSetting("freqMgrScanEnableWatchdog", watchdog);
            Utils.SaveSetting("freqMgrScanWatchdogLockFreqs", lockOut);
            Utils.SaveSetting("freqMgrScanSnapToStepSize", snap);
            Utils.SaveSetting("freqMgrScanUpdateDateTime", updateDate);
            Utils.SaveSetting("freqMgrScanAfrUseStepSize", stepSize);
            Utils.SaveSetting("freqMgrScanAfrWatchPct", percent);
            Start(signals);
        }

        private void ShowDecisions()
        {
            // The answer is registered first, as the configuration dialog opens during the click
            // on configButton. Ticking showScannerDecisions and saving makes the scanner list its
            // decisions.
            Answer(config =>
            {
                Find<CheckBox>(config, "showScannerDecisions").Checked = true;
                Click(config, "saveButton");
            });
            Click(Panel, "configButton");
        }

        private static ListBox DecisionList()
        {
            // Single throws unless exactly one decisions window is open.
            return Find<ListBox>(Application.OpenForms.OfType<ScanDecisions>().Single(), "lb");
        }

        private static string[] Decisions()
        {
            return DecisionList().Items.Cast<string>().ToArray();
        }

        [Fact]
        public void ScanCoversTheUnlockedStationsOfTheChosenGroupAndTellsBrowse()
        {
            StartScanner("");
            var tower = AddStation(145500000, "Tower");
            var locked = AddStation(146000000, "Locked");
            AddStation(147000000, "Elsewhere");
            Sql("update Data set Locked = 1 where Id = @p0", locked);
            var groups = Find<ComboBox>(Panel, "groupList");
            groups.Text = "Air";
            Click(Panel, "addGroupButton");
            // The union inserts two links into Air: one for Tower and one for the locked station.
            Sql("insert into GroupFreq (GroupId, FreqId) select Id, @p0 from Groups union select Id, @p1 from Groups", tower, locked);
            groups.SelectedIndex = groups.FindStringExact("Air");
            var browse = OpenBrowse();
            Find<CheckBox>(browse, "liveTrack").Checked = true;
            var tuned = new HashSet<long>();
            // Records the host frequency on every property change; the set drops repeats.
            Host.PropertyChanged += (s, e) => tuned.Add(Host.Frequency);

            Click(Panel, "scanButton");
            Assert.True(Panel.IsScanning);
            // Editing in Browse is off while the scan runs with live track on.
            Assert.False(Find<Button>(browse, "editButton").Enabled);
            Pump(500);
            Click(Panel, "scanButton");

            Assert.False(Panel.IsScanning);
            Assert.True(Find<Button>(browse, "editButton").Enabled);
            // Only Tower was tuned: the locked station and the station outside the group were
            // skipped.
            Assert.Equal(new[] { 145500000L }, tuned.ToArray());
        }

        [Fact]
        public void ScanDoesNotStartWithoutUnlockedStations()
        {
            StartScanner("");
            Sql("update Data set Locked = 1 where Id = @p0", AddStation(145500000, "Tower"));

            Click(Panel, "scanButton");

            Assert.False(Panel.IsScanning);
            Assert.Equal("No unlocked stations to scan in this group.", Find<Label>(Panel, "statusLabel").Text);
        }

        [Fact]
        public void ScanStopsOnASignalAtTargetAndMovesOnWhenItGoes()
        {
            StartScanner("146000000:-40");
            AddStation(145500000, "Tower");
            AddStation(146000000, "Ground");
            ShowDecisions();
            var meter = Find<SignalStrengthIndicator>(Panel, "meter");

            Click(Panel, "scanButton");
            // Ground at -40 dB is found. Tower, with nothing near it, reads the -110 dB floor and
            // is passed as below target.
            WaitFor(() => Decisions().Contains("146,000,000\t-40 dB, signal found"));
            Pump(1500);
            Assert.Equal(146000000L, Host.Frequency);
            Assert.Equal(90f, meter.Value);
            Assert.Contains("145,500,000\t-110 dB, below target", Decisions());

            // Emptying the signals box leaves only the noise floor. The signal is reported gone
            // and the scan moves back to Tower.
            Find<TextBox>(Host, "signalsBox").Text = "";
            WaitFor(() => Decisions().Contains("146,000,000\tsignal gone"));
            WaitFor(() => Host.Frequency == 145500000);
        }

        [Fact]
        public void ANeighbouringSignalStopsTheScanOnlyInAWideMeasuringWindow()
        {
            // The signal sits 7,500 Hz above Tower and spans 2,500 Hz each way in the host's
            // spectrum, so it lies 5,000 to 10,000 Hz away. With step-size measuring at 100%, it
            // counts as a signal on Tower.
            StartScanner("145507500:-40", stepSize: true);
            AddStation(145500000, "Tower");
            ShowDecisions();

            Click(Panel, "scanButton");
            WaitFor(() => Decisions().Contains("145,500,000\t-40 dB, signal found"));
            // The scan is stopped before the percentage is changed, and the list is cleared so
            // only the second run's decisions count.
            Click(Panel, "scanButton");

            Answer(config =>
            {
                Find<TrackBar>(config, "trackPctBar").Value = 20;
                Click(config, "saveButton");
            });
            Click(Panel, "configButton");
            Click(DecisionList().FindForm(), "clearButton");
            Click(Panel, "scanButton");
            // At 20%, Tower is measured below target at least three times and is never found.
            WaitFor(() => Decisions().Count(d => d.EndsWith("below target")) >= 3);
            Assert.DoesNotContain(Decisions(), d => d.EndsWith("signal found"));
        }

        [Fact]
        public void WatchdogSkipsAfterItsSecondsAndLocksTheStationOut()
        {
            StartScanner("145500000:-40", watchdog: true, lockOut: true);
            AddStation(145500000, "Tower");
            AddStation(146000000, "Ground");
            var browse = OpenBrowse();
            ShowDecisions();

            Click(Panel, "scanButton");
            // With the watchdog at one second, the station holding a signal is skipped right after
            // it is found. Because lock-out is on, it is then locked.
            WaitFor(() => Decisions().Contains("145,500,000\tlocked out"));
            var found = Decisions().ToList().IndexOf("145,500,000\t-40 dB, signal found");
            Assert.Equal("145,500,000\twatchdog skip", Decisions()[found + 1]);
            Assert.Equal(1L, Sql("select Locked from Data where Frequency = 145500000"));
            // The lock reaches both the table and the Browse grid.
            Assert.Equal(1L, Grid(browse).Rows[0].Cells["Locked"].Value);

            Click(DecisionList().FindForm(), "clearButton");
            Pump(500);
            // After the clear, half a second more of scanning brings no decision for 145,500,000,
            // so a locked station is no longer visited.
            Assert.DoesNotContain(Decisions(), d => d.StartsWith("145,500,000"));
        }

        [Fact]
        public void ScanSnapsToTheStepSizeUpdatesTheDateAndMutesWhileMoving()
        {
            // Tower at 145,503,000 is off the host's 12,500 Hz step. The signal, at 145,512,500,
            // lies 9,500 Hz above it.
            StartScanner("145512500:-40", mute: true, snap: true, updateDate: true);
            AddStation(145503000, "Tower");
            AddStation(146000000, "Ground");
            var browse = OpenBrowse();
            Find<CheckBox>(browse, "liveTrack").Checked = true;
            // Audio is muted before the handler is attached. Any later mute of already-muted audio
            // raises no event, since the host ignores an unchanged value. So the list holds only
            // the unmute on the signal and the later mute.
            Host.AudioIsMuted = true;
            var muted = new List<bool>();
            Host.PropertyChanged += (s, e) => { if (e.PropertyName == "AudioIsMuted") muted.Add(Host.AudioIsMuted); };

            Click(Panel, "scanButton");
            WaitFor(() => Host.Frequency == 145512500 && !Host.AudioIsMuted);
            Pump(300);
            // Finding the signal stamps today's date on Tower's row, in the table and in Browse.
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), Sql("select date(Date) from Data where Frequency = 145503000"));
            Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), (string)Grid(browse).Rows[0].Cells["Date"].Value);
            Click(Panel, "scanButton");

            Assert.Equal(new[] { false, true }, muted);
            // Audio is left muted after the scan stops.
            Assert.True(Host.AudioIsMuted);
        }

        [Fact]
        public void ScannerConfigOpensOnTheSettingsAndItsSavedValuesComeBackAfterARestart()
        {
            StartScanner("", mute: true);
            var shown = false;
            Answer(config =>
            {
                // On opening, the dialog shows the saved mute and settle values.
                shown = Find<CheckBox>(config, "muteAudio").Checked && Find<TrackBar>(config, "scanRadioSettleMs").Value == 10;
                Find<NumericUpDown>(config, "scanDelayMs").Value = 250;
                Find<CheckBox>(config, "watchdogEnable").Checked = true;
                Find<CheckBox>(config, "showScannerDecisions").Checked = true;
                Click(config, "saveButton");
            });
            Click(Panel, "configButton");
            Assert.True(shown);
            // Saving with the watchdog on turns on the meter's watchdog at once.
            Assert.True(Find<SignalStrengthIndicator>(Panel, "meter").WatchdogEnabled);

            Host.Close();
            Start();
            // After closing the host and starting again, the delay and watchdog settings come
            // back, but showScannerDecisions does not.
            Answer(config =>
            {
                shown = Find<NumericUpDown>(config, "scanDelayMs").Value == 250 && Find<CheckBox>(config, "watchdogEnable").Checked
                        && !Find<CheckBox>(config, "showScannerDecisions").Checked;
                config.Close();
            });
            Click(Panel, "configButton");
            Assert.True(shown);
        }

        [Fact]
        public void BrowseMenuEditIsOffWhileScanningWithLiveTrackAndOnAgainAfter()
        {
            StartScanner("");
            AddStation(145500000, "Tower");
            var browse = OpenBrowse();
            Find<CheckBox>(browse, "liveTrack").Checked = true;
            var edits = 0;
            Answer(edit =>
            {
                edits++;
                Click(edit, "cancelButton");
            });

            Click(Panel, "scanButton");
            // Waiting for live track to select the scanned row gives Edit a target.
            WaitFor(() => Grid(browse).SelectedRows.Count == 1);
            ChooseFromMenu(browse, "&Edit");
            // While scanning, Edit opens nothing; after the scan stops, it opens the editor once.
            Assert.Equal(0, edits);
            Click(Panel, "scanButton");
            ChooseFromMenu(browse, "&Edit");
            Assert.Equal(1, edits);
        }

        [Fact]
        public void ScannerConfigOpensWithTheWatchdogOptionsOnAndTheBarsValuesShown()
        {
            // Both bars at 1 must show "1" and "1%" on opening, and the watchdog's options must be
            // enabled because the watchdog is on.
            StartScanner("", watchdog: true, percent: 1, settleMs: 1);
            var shown = false;
            Answer(config =>
            {
                shown = Find<NumericUpDown>(config, "watchdogSkipSeconds").Enabled && Find<CheckBox>(config, "lockFreqOnWatchdogElapsed").Enabled
                        && Find<Label>(config, "scanCurrentRadioSettleMs").Text == "1" && Find<Label>(config, "trackPct").Text == "1%";
                config.Close();
            });
            Click(Panel, "configButton");
            Assert.True(shown);
        }

        [Fact]
        public void DecisionsWindowSeparatesStationsClearsCopiesAndCloses()
        {
            StartScanner("");
            AddStation(145500000, "Tower");
            AddStation(146000000, "Ground");
            ShowDecisions();
            Click(Panel, "scanButton");
            // Two stations, each with a separator and one decision, make four lines.
            WaitFor(() => Decisions().Length >= 4);
            Click(Panel, "scanButton");

            // Each station's decisions follow a line of 57 dashes.
            var separator = new string('-', 57);
            Assert.Equal(new[] { separator, "145,500,000\t-110 dB, below target", separator, "146,000,000\t-110 dB, below target" }, Decisions().Take(4));

            var list = DecisionList();
            list.SetSelected(1, true);
            list.SetSelected(3, true);
            // OnKeyDown is protected, so it is invoked by reflection to send Ctrl+C to the list as
            // a key press would.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new KeyEventArgs(Keys.Control | Keys.C) });
            Pump();
            // Only the two selected decision lines are copied, each ending in a newline, with no
            // separators.
            Assert.Equal("145,500,000\t-110 dB, below target\n146,000,000\t-110 dB, below target\n", Clipboard.GetText());

            var window = list.FindForm();
            Click(window, "clearButton");
            Assert.Empty(Decisions());
            Click(window, "closeButton");
            // Close leaves the window not visible.
            Assert.False(window.Visible);
        }
    }
}
