/*
 * Checks the plugin's side panel against the host window. It covers tuning through the host's
 * frequency box and Tune button, saving the tuned station, adding groups, sending a station from
 * Browse to the radio, and live tracking. Radio state is read back through the host's properties
 * and stored rows through SQL. Tuning goes through the host's Frequency setter, so each change
 * raises PropertyChanged.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SDRSharp.FreqMgr;
using SDRSharp.Radio;
using Xunit;

namespace FreqMgr.Tests
{
    public class PanelTests : UiTest
    {
        /// <summary>
        /// Uses the host's own controls, so the value goes through its parse and its Frequency
        /// setter, as a user's tuning would.
        /// </summary>
        private void Tune(long frequency)
        {
            Find<TextBox>(Host, "frequencyBox").Text = frequency.ToString();
            Click(Host, "tuneButton");
        }

        private Browse OpenBrowseWithLiveTrack()
        {
            var browse = OpenBrowse();
            Find<CheckBox>(browse, "liveTrack").Checked = true;
            return browse;
        }

        [Fact]
        public void TunedStationShowsItsDescriptionOrUnidentified()
        {
            Start();
            AddStation(145500000, "Tower");
            var station = Find<Label>(Panel, "stationLabel");

            Tune(145500000);
            Assert.Equal("Tower", station.Text);
            Tune(146000000);
            // A tuned frequency with no stored station gives the fixed unidentified text.
            Assert.Equal("Unidentified. Not in database.", station.Text);
        }

        [Fact]
        public void SaveAddsTheTunedStationThenUpdatesItKeepingItsFlags()
        {
            Start();
            var browse = OpenBrowseWithLiveTrack();
            Tune(145500000);
            Find<TextBox>(Panel, "descriptionBox").Text = "Tower";
            Click(Panel, "saveButton");

            // Center is 145000000 because the host starts centred there. 145500000 lies 500,000 Hz
            // away, within half of its 1,024,000 Hz bandwidth (512,000), so the centre does not
            // move. The other fields are the host's starting values, with filter type 0 stored as
            // Hamming.
            Assert.Equal("145500000|145000000|Tower|NFM|Hamming|10000|10|0|50|600|" + DateTime.Now.ToString("yyyy-MM-dd"),
                         Sql("select Frequency || '|' || Center || '|' || Description || '|' || Mode || '|' || [Filter Type] || '|' || [Filter Bandwidth] || '|' || [Filter Order] || '|' || [Squelch Enabled] || '|' || Squelch || '|' || [CW Shift] || '|' || date(Date) from Data"));
            Assert.Equal(new[] { "Tower" }, Shown(browse));
            Assert.Equal("Tower", Find<Label>(Panel, "stationLabel").Text);

            // The row is flagged directly in the table. The next save, with mode AM, must update
            // that row in place and keep the flag, so the count stays 1.
            Sql("update Data set Flagged = 1");
            Find<ComboBox>(Host, "modeList").SelectedItem = "AM";
            Click(Panel, "saveButton");
            Assert.Equal("1|AM|1", Sql("select count(*) || '|' || max(Mode) || '|' || max(Flagged) from Data"));
            // Browse, still open from before, shows the new mode without a refresh.
            Assert.Equal("AM", Grid(browse).Rows[0].Cells["Mode"].Value);
        }

        [Fact]
        public void GroupsAreAddedByNameAndChoosingOneFiltersBrowse()
        {
            Start();
            var tower = AddStation(145500000, "Tower");
            AddStation(146000000, "Ground");
            var browse = OpenBrowse();
            var groups = Find<ComboBox>(Panel, "groupList");

            // A blank name adds nothing, and neither does "air", which differs from "Air" only in
            // case, so one group is stored. Each combo box has one item more than the table.
            groups.Text = " ";
            Click(Panel, "addGroupButton");
            groups.Text = "Air";
            Click(Panel, "addGroupButton");
            groups.Text = "air";
            Click(Panel, "addGroupButton");
            Assert.Equal(1L, Sql("select count(*) from Groups"));
            Assert.Equal(2, groups.Items.Count);
            Assert.Equal(2, Find<ComboBox>(browse, "groupList").Items.Count);

            // Links Tower to every group, here only Air; Browse is refreshed so it sees the link.
            Sql("insert into GroupFreq (GroupId, FreqId) select Id, @p0 from Groups", tower);
            Click(browse, "refreshButton");
            // Choosing the group on the panel, not in Browse, filters Browse.
            groups.SelectedIndex = groups.FindStringExact("Air");
            Assert.Equal(new[] { "Tower" }, Shown(browse));
        }

        [Fact]
        public void SendToRadioTunesTheRadioToTheStation()
        {
            Start();
            var id = AddStation(145500000, "Tower");
            Sql("update Data set Center = 145400000, Mode = 'AM', [Filter Type] = 'Blackman', [Filter Bandwidth] = 6000, [Filter Order] = 20, " +
                "[Squelch Enabled] = 1, Squelch = 40, [Shift Enabled] = 1, Shift = -600000, [CW Shift] = 700 where Id = @p0", id);
            var browse = OpenBrowse();

            Select(browse, "Tower");
            Click(browse, "sendToRadioButton");

            // Blackman comes back as filter type 1. The centre stays 145400000 after the frequency
            // is set: 145500000 lies 100,000 Hz from it, within the host's half bandwidth of
            // 512,000 Hz.
            Assert.Equal(new object[] { 145500000L, 145400000L, DetectorType.AM, 1, 6000, 20, true, 40, true, -600000L, 700 },
                         new object[] { Host.Frequency, Host.CenterFrequency, Host.DetectorType, Host.FilterType, Host.FilterBandwidth, Host.FilterOrder,
                                        Host.SquelchEnabled, Host.SquelchThreshold, Host.FrequencyShiftEnabled, Host.FrequencyShift, Host.CWShift });
            Assert.Equal("Tower", Find<Label>(Panel, "stationLabel").Text);
        }

        [Fact]
        public void SendToRadioSendsTheStationLiveTrackHighlighted()
        {
            Start();
            AddStation(145500000, "Tower");
            var weather = AddStation(162550000, "Weather");
            Sql("update Data set Mode = 'AM' where Id = @p0", weather);
            var browse = OpenBrowseWithLiveTrack();
            var grid = Grid(browse);

            Tune(162550000);
            // Live track may move the selection after the tune returns, so the test waits for
            // Weather to be selected before sending.
            WaitFor(() => grid.SelectedRows.Count == 1 && (string)grid.SelectedRows[0].Cells["Description"].Value == "Weather");
            Click(browse, "sendToRadioButton");

            // Weather's AM reaches the host, so the sent station is the one live track selected.
            Assert.Equal(new object[] { 162550000L, DetectorType.AM }, new object[] { Host.Frequency, Host.DetectorType });
        }

        [Fact]
        public void LiveTrackSelectsTheTunedStationOrNothing()
        {
            Start();
            AddStation(145500000, "Tower");
            AddStation(146000000, "Ground");
            var browse = OpenBrowseWithLiveTrack();
            var grid = Grid(browse);

            Tune(146000000);
            WaitFor(() => grid.SelectedRows.Count == 1 && (string)grid.SelectedRows[0].Cells["Description"].Value == "Ground");
            Tune(147000000);
            // Tuning to a frequency with no station clears the selection.
            WaitFor(() => grid.SelectedRows.Count == 0);
        }

        [Fact]
        public void AnEditOfTheTunedStationShowsOnThePanel()
        {
            Start();
            AddStation(145500000, "Tower");
            Tune(145500000);
            var browse = OpenBrowse();

            Select(browse, "Tower");
            Answer(edit =>
            {
                Find<TextBox>(edit, "description").Text = "Tower West";
                Click(edit, "saveButton");
            });
            Click(browse, "editButton");

            // The edited description reaches the panel's label without a new tune.
            Assert.Equal("Tower West", Find<Label>(Panel, "stationLabel").Text);
        }

        [Fact]
        public void ClosingTheHostClosesBrowseAndStopsTheScan()
        {
            Start();
            AddStation(145500000, "Tower");
            OpenBrowse();
            Click(Panel, "scanButton");
            var panel = Panel;
            Host.Close();
            Pump();
            // Closing the host closes every Browse window and ends the scan.
            Assert.Empty(Application.OpenForms.OfType<Browse>());
            Assert.False(panel.IsScanning);
        }
    }
}
