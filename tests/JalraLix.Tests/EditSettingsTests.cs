/*
 * Checks that the settings dialog enables its options according to the settings read when it is
 * made. Also checks that turning logging on stores the setting and shows a notice.
 */
using System.Windows.Forms;
using JalraLix.Properties;
using Xunit;

namespace JalraLix.Tests
{
    public class EditSettingsTests : WindowTest
    {
        [Fact]
        public void OptionsAreEnabledOnlyWhenTheyCanTakeEffect()
        {
            using (EditSettings dialog = new EditSettings())
            {
                // Before the log file name and settings path below are set, logging, log level and
                // auto loading are expected to be disabled. The edit summary history box is
                // expected to stay disabled even with Delete history checked.
                Assert.False(Find<CheckBox>(dialog, "LoggingCheckBox").Enabled);
                Assert.False(Find<NumericUpDown>(dialog, "LogLevelCtrl").Enabled);
                Assert.False(Find<CheckBox>(dialog, "AutoLoadSettingsCheckBox").Enabled);
                Find<CheckBox>(dialog, "DeleteHistoryCheckBox").Checked = true;
                Assert.False(Find<CheckBox>(dialog, "DeleteEditSummaryHistoryCheckBox").Enabled);
            }
            Settings.Default.LogFileName = "log.txt";
            Settings.Default.LogToFile = true;
            Settings.Default.AutoLoadSettingsFilePath = "settings.xml";
            // A new dialog is made because the enabled states are expected to come from the
            // settings at construction.
            using (EditSettings dialog = new EditSettings())
            {
                Assert.True(Find<NumericUpDown>(dialog, "LogLevelCtrl").Enabled);
                Assert.True(Find<CheckBox>(dialog, "AutoLoadSettingsCheckBox").Enabled);
                // Unchecking logging turns off the log level but leaves the logging box itself
                // enabled.
                Find<CheckBox>(dialog, "LoggingCheckBox").Checked = false;
                Assert.True(Find<CheckBox>(dialog, "LoggingCheckBox").Enabled);
                Assert.False(Find<NumericUpDown>(dialog, "LogLevelCtrl").Enabled);
            }
        }

        [Fact]
        public void SwitchingLoggingOnTellsToRestart()
        {
            Settings.Default.LogFileName = "log.txt";
            string notice = null;
            using (EditSettings dialog = new EditSettings())
            {
                dialog.Show();
                // Records the caption of the box that opens and closes it, so the test can go on.
                Later(box =>
                {
                    notice = box.Text;
                    box.Close();
                });
                Find<CheckBox>(dialog, "LoggingCheckBox").Checked = true;
            }
            Assert.Equal("Notice", notice);
            // The setting changes as soon as the box is checked, without pressing OK.
            Assert.True(Settings.Default.LogToFile);
        }
    }
}
