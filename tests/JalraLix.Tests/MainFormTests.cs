/*
 * Tests the main form as the list control's owner, the settings dialog's Delete history option,
 * the trace log from start and the loading of a settings file.
 */
using System.IO;
using System.Windows.Forms;
using JalraLix.Properties;
using Xunit;

namespace JalraLix.Tests
{
    public class MainFormTests : WindowTest
    {
        [Fact]
        public void StartsWithItsListControlJoinedAsOwner()
        {
            // The list's changes reach the form's tab caption and page count, which shows the form
            // was joined as owner.
            Open();
            List.AddArticle("Foo");
            List.SetSaved(false);
            Assert.Equal("List*", Window.ListTabText);
            Assert.Equal("1 pages", StatusBarText("PagesLabel"));
        }

        [Fact]
        public void DeleteHistoryInTheSettingsDialogEmptiesTheStoredHistory()
        {
            Settings.Default.SelectSourceHistory = "Main Page";
            Open();
            Assert.Single(Find<ComboBox>("SelectSource").Items);
            // Checks Delete history and clicks OK in the settings dialog that the menu item opens.
            Later(dialog =>
            {
                Find<CheckBox>(dialog, "DeleteHistoryCheckBox").Checked = true;
                Find<Button>(dialog, "OkButton").PerformClick();
            });
            ((ToolStripMenuItem)Window.MainMenuStrip.Items["OptionsMenuItem"]).DropDownItems["SettingsMenuItem"].PerformClick();
            Assert.Empty(Find<ComboBox>("SelectSource").Items);
            Assert.Equal("", Settings.Default.SelectSourceHistory);
        }

        [Fact]
        public void TraceLogIsWrittenFromStartWhenOn()
        {
            string log = Path.GetTempFileName();
            // Set before Open, because the form reads them only in its constructor.
            Settings.Default.LogToFile = true;
            Settings.Default.LogFileName = log;
            Open();
            Window.SetStatusText("Getting list...");
            string[] lines = File.ReadAllLines(log);
            // Two lines are expected: "Ready" from the constructor, then the new text.
            Assert.Equal(2, lines.Length);
            Assert.EndsWith(" Ready", lines[0]);
            Assert.EndsWith(" Getting list...", lines[1]);
        }

        [Fact]
        public void SettingsFileValuesAreTakenAtStart()
        {
            string file = Path.GetTempFileName();
            // Holds a plain value, a decimal, a whitespace-only value, a history with a '\0'
            // character reference and a name that is no setting.
            File.WriteAllText(file, "<configuration><userSettings><JalraLix.Properties.Settings>"
                + "<setting name=\"Wiki\" serializeAs=\"String\"><value>localhost:8080</value></setting>"
                + "<setting name=\"LogLevel\" serializeAs=\"String\"><value>3</value></setting>"
                + "<setting name=\"LogToFile\" serializeAs=\"String\"><value>\n    </value></setting>"
                + "<setting name=\"SelectSourceHistory\" serializeAs=\"String\"><value>A&#x0;B</value></setting>"
                + "<setting name=\"Gone\" serializeAs=\"String\"><value>x</value></setting>"
                + "</JalraLix.Properties.Settings></userSettings></configuration>");
            Settings.Default.AutoLoadSettings = true;
            Settings.Default.AutoLoadSettingsFilePath = file;
            Program.LoadSettingsFile();
            Assert.Equal("localhost:8080", Settings.Default.Wiki);
            Assert.Equal(3m, Settings.Default.LogLevel);
            // XmlDocument drops the whitespace-only text, so that value reads as empty and is
            // passed over.
            Assert.False(Settings.Default.LogToFile);
            // The character reference is accepted because the reader does not check characters.
            Assert.Equal("A\0B", Settings.Default.SelectSourceHistory);
            // The wiki box is bound to the Wiki setting, so the new form shows the loaded value.
            Assert.Equal("localhost:8080", Open().CurrentWiki);
        }
    }
}
