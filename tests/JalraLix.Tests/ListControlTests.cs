/*
 * Drives the list control inside a main window opened by Open, mostly through its own buttons and
 * boxes as a user would. The results are read back from the list box, status bar and tab caption.
 * Covers adding, sorting, removing, saving to a file, the source history box and the methods other
 * code calls on the list.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using JalraLix.Properties;
using Xunit;

namespace JalraLix.Tests
{
    public class ListControlTests : WindowTest
    {
        /// <summary>
        /// Types the title into the new article box and clicks Add.
        /// </summary>
        private void Add(string title)
        {
            Find<TextBox>("txtNewArticle").Text = title;
            Find<Button>("btnAdd").PerformClick();
        }

        [Fact]
        public void AddPutsATitleInOnceAndRefreshesCountCaptionAndButtons()
        {
            Open();
            Find<Button>("btnArticlesListClear").PerformClick();
            Assert.False(Find<Button>("btnRemoveArticle").Enabled);
            // The empty title is expected to be ignored, and the second "Foo" to add nothing.
            Add("");
            Add("Foo");
            Add("Foo");
            Assert.Equal(new[] { "Foo" }, Titles());
            Assert.Equal("1 pages", StatusBarText("PagesLabel"));
            // A trailing '*' on the tab caption marks a list with unsaved changes.
            Assert.Equal("List*", Window.ListTabText);
            Assert.True(Find<Button>("btnRemoveArticle").Enabled);
            Assert.True(Find<Button>("btnArticlesListSave").Enabled);
            // Adding through AddArticle marks a saved list unsaved again.
            List.SetSaved(true);
            List.AddArticle("Bar");
            Assert.False(List.IsSaved);
        }

        [Fact]
        public void SortingFollowsTheSortedBoxFromTheStartAndAfterSort()
        {
            Open();
            Add("b");
            Add("a");
            Assert.Equal(new[] { "a", "b" }, Titles());
            List.Sort();
            Add("ab");
            Assert.Equal(new[] { "a", "ab", "b" }, Titles());
            // With the box off, new titles go to the end. "0" follows "b", Sort gives 0, a, ab, b,
            // and "00" is then appended last.
            Find<CheckBox>("SortedCheckBox").Checked = false;
            Add("0");
            List.Sort();
            Add("00");
            Assert.Equal(new[] { "0", "a", "ab", "b", "00" }, Titles());
        }

        [Fact]
        public void RemoveTakesTheSelectedTitlesAndClearEmptiesTheList()
        {
            Open();
            Add("a");
            Add("b");
            Add("c");
            Add("d");
            ListBox box = Find<ListBox>("lbArticles");
            // Removing the selected "b" and "c" leaves a and d, puts "b", the first removed title,
            // in the text box and selects "d".
            box.SetSelected(1, true);
            box.SetSelected(2, true);
            Find<Button>("btnRemoveArticle").PerformClick();
            Assert.Equal(new[] { "a", "d" }, Titles());
            Assert.Equal("b", Find<TextBox>("txtNewArticle").Text);
            Assert.Equal("d", box.SelectedItem);
            Find<Button>("btnArticlesListClear").PerformClick();
            Assert.Empty(Titles());
            Assert.Equal("0 pages", StatusBarText("PagesLabel"));
        }

        /// <summary>
        /// Answers the save dialog when it opens: types the file name, if any, and clicks the button.
        /// </summary>
        private static void AnswerSaveDialog(string file, string button)
        {
            // The file name box is found as the plain ComboBox with the DropDown style; the button
            // is matched by its text.
            Later(dialog =>
            {
                foreach (Control c in dialog.Controls)
                    if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown && file != null)
                        c.Text = file;
                foreach (Control c in dialog.Controls)
                    if (c is Button && c.Text == button)
                        ((Button)c).PerformClick();
            });
        }

        [Fact]
        public void SaveWritesAWikiListAndMarksTheListSavedUnlessCancelledOrFailed()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt");
            Open();
            Add("Foo");
            Add("Bar");
            // Cancelling the save dialog leaves the list marked unsaved.
            AnswerSaveDialog(null, "Cancel");
            Find<Button>("btnArticlesListSave").PerformClick();
            Assert.Equal("List*", Window.ListTabText);
            Form shown = null;
            // The save is expected to fail on this path. The nested handler catches the message
            // box that follows the save dialog, and the list stays unsaved.
            AnswerSaveDialog("/sys/none.txt", "Save");
            Later(dialog => Later(box =>
            {
                shown = box;
                box.Close();
            }));
            Find<Button>("btnArticlesListSave").PerformClick();
            Assert.NotNull(shown);
            Assert.Equal("List*", Window.ListTabText);
            AnswerSaveDialog(file, "Save");
            Find<Button>("btnArticlesListSave").PerformClick();
            Assert.Equal("List", Window.ListTabText);
            // The file starts with the UTF-8 byte order mark and holds one "# [[Title]]" line per
            // title, each ending in CRLF, in list order. Bar comes first here because the list is
            // sorted.
            Assert.Equal(Encoding.UTF8.GetPreamble(), File.ReadAllBytes(file).Take(3));
            Assert.Equal("# [[Bar]]\r\n# [[Foo]]\r\n", File.ReadAllText(file));
        }

        [Fact]
        public void APickedHistoryEntryMovesToTheFront()
        {
            Settings.Default.SelectSourceHistory = "A\0B\0C";
            Open();
            ComboBox box = Find<ComboBox>("SelectSource");
            box.SelectedIndex = 2;
            // Setting SelectedIndex does not raise SelectionChangeCommitted, so the test calls the
            // protected method that raises it, as a user's pick would.
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(box, new object[] { System.EventArgs.Empty });
            Assert.Equal("C", box.Items[0]);
            Assert.Equal("C", box.Text);
            List.SaveHistory();
            // The picked entry leads the stored history, and the others keep their order.
            Assert.Equal("C\0A\0B", Settings.Default.SelectSourceHistory);
        }

        [Fact]
        public void FirstStartSelectsTheFirstSource()
        {
            Open();
            // LinksOnPage is the only source ArticleListSourceFactory adds, and Make list is
            // expected to be enabled at once.
            Assert.Equal("From links on page", Find<ComboBox>("SourceKindComboBox").Text);
            Assert.True(Find<Button>("btnMakeList").Enabled);
        }

        [Fact]
        public void CallersTakeRemoveAndReplaceTitles()
        {
            Open();
            Add("a");
            Add("b");
            Add("c");
            // GetArticle gives the first title; removing "a" afterwards places it in the text box.
            Assert.Equal("a", List.GetArticle());
            List.RemoveArticleFromList("a");
            Assert.Equal("a", Find<TextBox>("txtNewArticle").Text);
            // HandleRedirect puts "z" where "c" was and selects it, leaving two titles.
            List.HandleRedirect("c", "z");
            Assert.Equal(new[] { "b", "z" }, Titles());
            Assert.Equal("z", Find<ListBox>("lbArticles").SelectedItem);
            Assert.Equal(2, List.Count());
        }
    }
}
