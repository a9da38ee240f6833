/*
 * Drives the plugin's Browse window and its edit dialog through their named controls. It checks
 * both what the grid shows and what the SQLite tables Data, Groups and GroupFreq hold. Each test
 * except the last calls Start, seeds stations and groups with SQL or helpers, opens Browse, then
 * acts on it by selecting rows, clicking buttons or choosing context-menu items. A dialog that
 * opens during a click is answered by a handler registered before that click. The last test checks
 * the logger settings on their own, with no window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SDRSharp.FreqMgr;
using Xunit;

namespace FreqMgr.Tests
{
    public class BrowseTests : UiTest
    {
        [Fact]
        public void StartCreatesTheDatabaseAndShowsThePanel()
        {
            Start();
            Assert.True(Panel.Visible);
            // sqlite_master lists every table, so a count of 3 means all three exist. SQLite
            // returns counts as 64-bit integers, hence 3L rather than 3.
            Assert.Equal(3L, Sql("select count(*) from sqlite_master where name in ('Data', 'Groups', 'GroupFreq')"));
        }

        [Fact]
        public void BrowseListsAllStationsAndRefreshes()
        {
            Start();
            AddStation(145500000, "Tower");
            AddStation(146000000, "Ground");
            var browse = OpenBrowse();
            // The title carries the number of rows shown.
            Assert.Equal("Browse 2 Frequencies", browse.Text);

            AddStation(147000000, "Approach");
            Click(browse, "refreshButton");
            // After the refresh, the station added later appears last, after the two seeded
            // earlier, and the title count rises to 3.
            Assert.Equal(new[] { "Tower", "Ground", "Approach" }, Shown(browse));
            Assert.Equal("Browse 3 Frequencies", browse.Text);
        }

        [Fact]
        public void WindowAndColumnLayoutComeBack()
        {
            Start();
            var browse = OpenBrowse();
            browse.Size = new Size(700, 400);
            browse.Location = new Point(40, 50);
            // The column is reached by its name, Description, so the check does not depend on
            // column order.
            Grid(browse).Columns["Description"].Width = 123;
            browse.Close();
            Pump();
            // The panel's events keep no handler of the closed window.
            Assert.All(typeof(FreqMgrCollapsiblePanel).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)),
                       f => Assert.Null(f.GetValue(Panel)));

            // A second Browse window gets back the size, position and column width the first one
            // had when it closed.
            browse = OpenBrowse();
            Assert.Equal(new Size(700, 400), browse.Size);
            Assert.Equal(new Point(40, 50), browse.Location);
            Assert.Equal(123, Grid(browse).Columns["Description"].Width);
        }

        [Fact]
        public void TextFilterTakesANumberAsFrequencyPrefixAndOtherTextAsDescriptionOrNotes()
        {
            Start();
            AddStation(145500000, "Tower");
            var ground = AddStation(146000000, "Ground");
            AddStation(445000000, "Repeater 145");
            Sql("update Data set Notes = 'tower frequency' where Id = @p0", ground);
            var browse = OpenBrowse();
            var filter = Find<TextBox>(browse, "filterText");

            // "145" matches Tower by the start of 145500000. It does not match "Repeater 145": a
            // number is not searched in descriptions, and 445000000 does not start with 145.
            filter.Text = "145";
            Assert.Equal(new[] { "Tower" }, Shown(browse));
            // Text is matched regardless of case: Tower matches by its description, Ground by its
            // notes.
            filter.Text = "tower";
            Assert.Equal(new[] { "Tower", "Ground" }, Shown(browse));
            // While a text filter is set, the group list is disabled, so the two filters never
            // combine. Clearing the text turns the list back on.
            Assert.False(Find<ComboBox>(browse, "groupList").Enabled);
            filter.Text = "nothing like it";
            // With no matching row, the title count is 0.
            Assert.Equal("Browse 0 Frequencies", browse.Text);

            Click(browse, "clearFilterButton");
            Assert.Equal(3, Shown(browse).Length);
            Assert.True(Find<ComboBox>(browse, "groupList").Enabled);
        }

        [Fact]
        public void GroupFilterShowsTheStationsInThatWholeGroupUntilCleared()
        {
            Start();
            var tower = AddStation(145500000, "Tower");
            var ground = AddStation(146000000, "Ground");
            AddStation(147000000, "Approach");
            // Airband also begins with "Air", so choosing Air must match the group name exactly,
            // not as a prefix.
            AddGroup("Air", tower);
            AddGroup("Airband", ground);
            var browse = OpenBrowse();
            var groups = Find<ComboBox>(browse, "groupList");

            groups.SelectedIndex = groups.FindStringExact("Air");
            Assert.Equal(new[] { "Tower" }, Shown(browse));
            // The text box is disabled while a group is chosen, the reverse of the case in the
            // text filter test.
            Assert.False(Find<TextBox>(browse, "filterText").Enabled);

            Click(browse, "clearGroupButton");
            Assert.Equal(3, Shown(browse).Length);
        }

        [Fact]
        public void FlagLockFilterShowsFlaggedOrLockedUntilCleared()
        {
            Start();
            var tower = AddStation(145500000, "Tower");
            var ground = AddStation(146000000, "Ground");
            AddStation(147000000, "Approach");
            Sql("update Data set Flagged = 1 where Id = @p0", tower);
            Sql("update Data set Locked = 1 where Id = @p0", ground);
            var browse = OpenBrowse();
            var flags = Find<ComboBox>(browse, "filterFlagsList");

            flags.SelectedIndex = flags.FindStringExact("Flagged");
            Assert.Equal(new[] { "Tower" }, Shown(browse));
            // Choosing Locked replaces the Flagged filter instead of narrowing it, so Ground shows
            // alone.
            flags.SelectedIndex = flags.FindStringExact("Locked");
            Assert.Equal(new[] { "Ground" }, Shown(browse));

            Click(browse, "clearFlagLockButton");
            Assert.Equal(3, Shown(browse).Length);
        }

        [Fact]
        public void FlagAndLockFromTheMenuExcludeEachOther()
        {
            Start();
            var tower = AddStation(145500000, "Tower");
            var browse = OpenBrowse();

            Select(browse, "Tower");
            ChooseFromMenu(browse, "Toggle &Flagged");
            Select(browse, "Tower");
            ChooseFromMenu(browse, "Toggle &Locked Out");
            // Flagging gives Flagged 1. The lock toggle on a flagged station then changes nothing,
            // so Locked stays 0.
            Assert.Equal(new object[] { 1L, 0L }, new[] { Sql("select Flagged from Data"), Sql("select Locked from Data") });

            Select(browse, "Tower");
            ChooseFromMenu(browse, "Toggle &Flagged");
            Select(browse, "Tower");
            ChooseFromMenu(browse, "Toggle &Locked Out");
            Select(browse, "Tower");
            ChooseFromMenu(browse, "Toggle &Flagged");
            // Trace: unflagging gives 0, 0 and locking gives 0, 1. The last flag toggle on the
            // locked station is refused, which leaves 0, 1.
            Assert.Equal(new object[] { 0L, 1L }, new[] { Sql("select Flagged from Data"), Sql("select Locked from Data") });
        }

        [Fact]
        public void AddToAndRemoveFromAGroupFromTheMenu()
        {
            Start();
            AddStation(145500000, "Tower");
            AddStation(146000000, "Ground");
            AddGroup("Air");
            var browse = OpenBrowse();

            // With both rows selected, one menu choice links both stations to Air, which makes two
            // GroupFreq rows.
            Select(browse, "Tower", "Ground");
            ChooseFromMenu(browse, "&Add to Group", "Air");
            Assert.Equal(2L, Sql("select count(*) from GroupFreq"));
            // The first row's Groups column names the group at once, without a refresh.
            Assert.Equal("Air", Grid(browse).Rows[0].Cells["Groups"].Value);

            Select(browse, "Ground");
            ChooseFromMenu(browse, "&Remove from Group", "Air");
            // Removing only Ground from Air leaves Tower's link, so one row remains.
            Assert.Equal(1L, Sql("select count(*) from GroupFreq"));
        }

        [Fact]
        public void DeleteAsksFirstAndDeletesTheStationAndItsGroupLinks()
        {
            Start();
            var tower = AddStation(145500000, "Tower");
            AddStation(146000000, "Ground");
            AddGroup("Air", tower);
            var browse = OpenBrowse();

            Select(browse, "Tower");
            // Cancel in the confirmation box leaves both stations in place.
            Answer(box => box.Controls.OfType<Button>().Single(b => b.Text == "Cancel").PerformClick());
            Click(browse, "deleteButton");
            Assert.Equal(2, Shown(browse).Length);

            Select(browse, "Tower");
            Answer(box => box.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick());
            Click(browse, "deleteButton");
            Assert.Equal(new[] { "Ground" }, Shown(browse));
            // OK deletes Tower, and its only GroupFreq link goes with it, so no links remain.
            Assert.Equal(0L, Sql("select count(*) from GroupFreq"));
        }

        [Fact]
        public void EditOneSavesEveryFieldTyped()
        {
            Start();
            AddStation(145500000, "Tower");
            var browse = OpenBrowse();

            Select(browse, "Tower");
            Answer(edit =>
            {
                // Thousands separators are accepted: "145,525,000" is stored as 145525000 and
                // "-600,000" as -600000.
                Find<TextBox>(edit, "frequency").Text = "145,525,000";
                Find<TextBox>(edit, "description").Text = "Tower 2";
                Find<ComboBox>(edit, "modeList").SelectedItem = "AM";
                Find<CheckBox>(edit, "shiftEnabled").Checked = true;
                Find<TextBox>(edit, "shift").Text = "-600,000";
                Find<ComboBox>(edit, "filterTypeList").SelectedItem = "Youssef";
                Find<TextBox>(edit, "notes").Text = "night only";
                Click(edit, "saveButton");
            });
            Click(browse, "editButton");

            // The fields are joined with || so one query checks them all. In SQLite a NULL in any
            // field would make the whole result NULL. The untouched filter bandwidth keeps 10000.
            Assert.Equal("145525000|Tower 2|AM|1|-600000|Youssef|night only|10000",
                         Sql("select Frequency || '|' || Description || '|' || Mode || '|' || [Shift Enabled] || '|' || Shift || '|' || [Filter Type] || '|' || Notes || '|' || [Filter Bandwidth] from Data"));
            Assert.Equal(new[] { "Tower 2" }, Shown(browse));
        }

        [Fact]
        public void EditRefusesAFrequencyThatIsNotANumber()
        {
            Start();
            AddStation(145500000, "Tower");
            var browse = OpenBrowse();
            var stayedOpen = false;

            Select(browse, "Tower");
            Answer(edit =>
            {
                Find<TextBox>(edit, "frequency").Text = "abc";
                Find<TextBox>(edit, "description").Text = "Changed";
                Click(edit, "saveButton");
                // Visibility is read right after Save: a frequency of "abc" keeps the dialog open.
                // Cancel then closes it without writing the changed description.
                stayedOpen = edit.Visible;
                Click(edit, "cancelButton");
            });
            Click(browse, "editButton");

            Assert.True(stayedOpen);
            Assert.Equal("Tower", Sql("select Description from Data"));
        }

        [Fact]
        public void EditSeveralWritesOnlyTheFieldsSet()
        {
            Start();
            var tower = AddStation(145500000, "Tower");
            AddStation(146000000, "Ground");
            Sql("update Data set Notes = 'tower notes', Mode = 'AM' where Id = @p0", tower);
            var browse = OpenBrowse();

            Select(browse, "Tower", "Ground");
            // With two rows selected, the dialog edits both stations at once.
            Answer(edit =>
            {
                Find<TextBox>(edit, "service").Text = "Airport";
                // The squelch box is set through CheckState to a definite checked state; the other
                // fields stay untouched.
                Find<CheckBox>(edit, "squelchEnabled").CheckState = CheckState.Checked;
                Click(edit, "saveButton");
            });
            Click(browse, "editButton");

            // Rows are ordered by frequency, so Tower comes first. Tower keeps its own AM and
            // notes, and Ground keeps NFM and empty notes. Both get Airport and squelch 1.
            // Ground's empty field shows its Notes is an empty string: a NULL would turn its whole
            // || chain NULL, and group_concat would drop that row.
            Assert.Equal("Tower|AM|tower notes|Airport|1,Ground|NFM||Airport|1",
                         Sql("select group_concat(Description || '|' || Mode || '|' || Notes || '|' || Service || '|' || [Squelch Enabled]) from (select * from Data order by Frequency)"));
        }

        [Fact]
        public void SettingsPersisterLoggerReadsBackWhatItWrote()
        {
            var logger = new SettingsPersisterLogger();
            logger.writeConfig(new List<LogSettings> { new LogSettings(), new LogSettings() });
            // A new logger instance reads back the two entries the first one wrote, so they are
            // kept outside the instance.
            Assert.Equal(2, new SettingsPersisterLogger().readConfig().Count);
        }
    }
}
