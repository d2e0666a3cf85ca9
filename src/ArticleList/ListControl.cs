/*
 * A user control that builds, edits and saves a list of wiki page names. Each list source is
 * registered with Add, which keeps Sources_ and the source combo box in the same order, so one
 * combo index picks both the source and its slot in the per-source history of typed parameters.
 * Make looks the source up by its shown name and calls its Get, which reads pages through GetWeb
 * and fills the list box through AddArticle between BeginUpdate and the EndUpdate in Make's
 * finally block. The editing methods set boolListIsNotSaved_, which drives the star on the tab
 * text and IsSaved, while busy_ and Stopped_ gate the buttons and let Stop cut a pending web
 * request short.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace JalraLix.ArticleList
{
    /// <summary>
    /// Maintains a list of wikipage by doing actions such as reading though a category or appending all the pages that link to another page.
    /// The class is also able to save the list to a text file.
    /// The method of doing the actions are all in different classes that all extend IArticleListSource
    /// </summary>
    public class ListControl : UserControl, IArticleListSource.IOwner
    {
        /// <summary>
        /// Calls this control makes back into the form that hosts it, for status text, busy state,
        /// button refreshes, the tab caption and the login check done before sources that need one.
        /// </summary>
        public interface IOwner
        {
            string CurrentWiki { get; }

            void SetStatusText(string s);

            string UserName { set; get; }
            void UpdateButtons();

            void UpdateNumberOfPages();

            void SetBusyState(bool busy, object sender);

            string ListTabText { get; set; }
            bool WikiStatus();
            void Stop();
        }

        /// <summary>
        /// The numeric values stand for positions in SourceKindComboBox, so they hold only while
        /// sources are added in this order; Textfile is the one value compared in this control.
        /// </summary>
        private enum SourceKind
        {
            Category = 0,
            WhatLinksHere = 1,
            WhatLinksHereInclusions = 2,
            AllThatEmbedWithQueryApi = 3,
            LinksOn = 4,
            Textfile = 5,
            LinksOnUrl = 6,
        }

        /// <summary>
        /// Order matters: the combo box must exist before sources are added to it, and the history
        /// array is sized from its item count, so Populate must run before InitializeHistory, and
        /// LoadHistory after it. If the saved source name matches no source, the first source is
        /// selected.
        /// </summary>
        public ListControl(IOwner owner)
        {
            Owner_ = owner;
            InitializeComponent();
            webBrowser1 = new System.Windows.Forms.WebBrowser();
            webBrowser1.ScriptErrorsSuppressed = true;
            webBrowser1.Visible = false;
            webBrowser1.WebBrowserShortcutsEnabled = false;

            ArticleListSourceFactory.Populate(this);

            InitializeHistory();
            LoadHistory();

            // select saved or first source
            string src = Properties.Settings.Default.ArticleListSource;
            // Looking the name up first keeps an unknown or stale saved name out of the combo box
            // text.
            IArticleListSource s = GetArticleListSource(src);
            if (s != null)
            {
                // fire off a selection-changed event
                SourceKindComboBox.Text = src; 
            }
            else if (SourceKindComboBox.Items.Count > 0)
                SourceKindComboBox.SelectedIndex = 0;
        }

        private ListControl.IOwner Owner_;

        /// <summary>
        /// Index i here matches item i of SourceKindComboBox and slot i of SelectSourceHistory,
        /// because Add appends to both in one step.
        /// </summary>
        private List<IArticleListSource> Sources_ = new List<IArticleListSource>();
        public void Add(IArticleListSource source)
        {
            Sources_.Add(source);
            SourceKindComboBox.Items.Add(source.Name);            
        }

        public bool IsSaved
        {
            get { return !boolListIsNotSaved_ || lbArticles.Items.Count == 0; }
        }

        private WebBrowser webBrowser1;

        /// <summary>
        /// Path of the last successful save, offered again as the default name in the next save
        /// dialog.
        /// </summary>
        private string strListFile_ = "";

        // Is used to tell when the Articles list has been saved.
        //   It has a value of False after is has been saved.
        private bool boolListIsNotSaved_ = true;

        /// <summary>
        /// Set by Stop and cleared when Make starts; GetWeb polls it to abandon a request part way.
        /// </summary>
        private bool Stopped_;

        /// <summary>
        /// Most recent first list of parameters typed for each source, indexed like the source
        /// combo box.
        /// </summary>
        private List<string>[] SelectSourceHistory;
        /// <summary>
        /// Stays -1 until the first source is selected, which keeps the Make button disabled until
        /// then.
        /// </summary>
        private int currentSourceIndex = -1;

        /// <summary>
        /// Record the history for each source handler
        /// </summary>

        public void InitializeHistory()
        {
            // Sized from the combo box, so sources added after this call would have no history
            // slot.
            SelectSourceHistory = new List<string>[SourceKindComboBox.Items.Count];
            for (int i = 0; i != SelectSourceHistory.GetLength(0); ++i)
                SelectSourceHistory[i] = new List<string>();
        }

        public void DeleteHistory()
        {
            InitializeHistory();
            SelectSource.Items.Clear();
        }

        /// <summary>
        /// Joins the lists into one setting: sources are separated by character 7 and entries by
        /// character 0. Example: two sources with histories ["A","B"] and [] give "A\0B\a", so an
        /// empty list still takes its place.
        /// </summary>
        public void SaveHistory()
        {
            Properties.Settings settings = Properties.Settings.Default;
            string s = "";
            bool first = true;
            foreach (List<string> list in SelectSourceHistory)
            {
                // The separator goes before every list but the first, so n sources always give n-1
                // separators.
                if (first == true)
                    first = false;
                else
                    s += '\x7';
                bool firstEntry = true;
                foreach (string src in list)
                {
                    if (firstEntry == true)
                        firstEntry = false;
                    else
                        s += '\x0';
                    s += src;
                }
            }
            settings.SelectSourceHistory = s;
        }

        public void LoadHistory()
        {
            Properties.Settings settings = Properties.Settings.Default;
            string s = settings.SelectSourceHistory;
            // Each segment's position gives the source index, so an empty segment still advances i
            // and later histories stay with their own sources.
            string[] segments = s.Split('\x7');
            int i = 0;
            foreach (string segment in segments)
            {
                if (segment != "")
                {
                    string[] entries = segment.Split('\x0');
                    foreach (string src in entries)
                    {
                        // A saved string with more segments than there are sources stops loading
                        // rather than indexing past the array.
                        if (i >= SelectSourceHistory.Length)
                            return; // guard for crazy history
                        SelectSourceHistory[i].Add(src);
                    }
                }
                ++i;
            }
        }

        /// <summary>
        /// Get current item from the list box
        /// </summary>
        /// <returns></returns>
        public string GetArticle()
        {
            // Precondition: the list must not be empty, since selecting index 0 in an empty list
            // box throws.
            if (lbArticles.SelectedItem == null)
                lbArticles.SelectedIndex = 0;
            return lbArticles.SelectedItem.ToString();
        }

        /// <summary>
        /// Remove an item from the list box
        /// </summary>

        public void RemoveArticleFromList(string article)
        {
            // Clears every selection first, so after removal only the item chosen below ends up
            // selected.
            while (lbArticles.SelectedItems.Count > 0)
            {
                lbArticles.SetSelected(lbArticles.SelectedIndex, false);
            }
            if (lbArticles.Items.Contains(article))
            {
                txtNewArticle.Text = article;
                int removingIndex = lbArticles.Items.IndexOf(article);
                lbArticles.BeginUpdate();
                lbArticles.Items.Remove(article);
                boolListIsNotSaved_ = true;
                lbArticles.EndUpdate();
                // Keeps the selection on the item that moved into the gap, or on the new last
                // item. Example: three items, removing index 2 leaves a count of 2, so index 1 is
                // selected.
                if (lbArticles.Items.Count == removingIndex)
                    --removingIndex;
                if (lbArticles.Items.Count > 0)
                    lbArticles.SelectedIndex = removingIndex;
            }
            UpdateNumberOfArticles();
            UpdateButtons();
        }


        /// <summary>
        /// Replace name before redirect with the redirected page.
        /// </summary>
        /// <param name="article"></param>
        /// <param name="redirect"></param>

        public void HandleRedirect(string article, string redirect)
        {
            // The article must be in the list: IndexOf gives -1 otherwise and the insert fails.
            // The redirect is inserted at the article's position, pushing the article down one
            // place so the removal by name that follows leaves the redirect where the article was.
            int idx = lbArticles.Items.IndexOf(article);
            lbArticles.Items.Insert(idx, redirect);
            RemoveArticleFromList(article);
            lbArticles.ClearSelected();
            lbArticles.SelectedItem = redirect;
        }

        /// <summary>
        /// How many articles in the list box?.
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            return lbArticles.Items.Count;
        }

        public bool HasSelection()
        {
            return lbArticles.SelectedItem != null;
        }

        public void Sort()
        {
            // Switching Sorted on sorts the current items once; afterwards sorting follows the
            // sorted check box, so with the box unchecked items added later are appended unsorted.
            lbArticles.Sorted = true;
            // Switches Sorted off again when the check box is unchecked, after the one sort that
            // setting it to true performs.
            lbArticles.Sorted = SortedCheckBox.Checked;
            boolListIsNotSaved_ = true;
            UpdateNumberOfArticles();
            Owner_.UpdateButtons();
        }

        /// <summary>
        /// Clears the list box.
        /// </summary>
        public void ClearList()
        {
            lbArticles.Items.Clear();
            boolListIsNotSaved_ = true;
            UpdateNumberOfArticles();
            Owner_.UpdateButtons();
        }

        /// <summary>
        /// What to do when the delete key is being pressed while the list box is focused
        /// </summary>
        public void ClickRemoveArticle()
        {
            // Goes through the button so the key and the menu both run btnRemoveArticle_Click.
            btnRemoveArticle.PerformClick();
        }


        /// <summary>
        /// True while Make is running a source; UpdateButtons keeps Make and the sorted check box
        /// disabled while it is set.
        /// </summary>
        private bool busy_;
        public void Stop()
        {
            Stopped_ = true;
            busy_ = false;
            UpdateButtons();
        }

        /// <summary>
        /// Enable (true) or disable (false) buttons dependent on wiki status.
        /// </summary>
        public void EnableButtons()
        {
            // Make needs a selected source; this path ignores busy_, unlike UpdateButtons.
            btnMakeList.Enabled = (currentSourceIndex >= 0);
            btnAdd.Enabled = true;
            SortedCheckBox.Enabled = true;
        }

        public void DisableButtons()
        {
            btnMakeList.Enabled = false;
            SortedCheckBox.Enabled = false;
        }

        public void UpdateButtons()
        {
            // Make is enabled only with a source selected and no list being built; the list
            // buttons depend only on whether there are items.
            btnMakeList.Enabled =
                currentSourceIndex >= 0 
                && !busy_;
            SortedCheckBox.Enabled = !busy_;
            bool hasArticles = Count() > 0;
            btnRemoveArticle.Enabled = hasArticles;
            btnArticlesListClear.Enabled = hasArticles;
            btnArticlesListSave.Enabled = hasArticles;
            btnAdd.Enabled = true;
        }

        /// <summary>
        /// Attempts to save the list of articles into a text file.
        /// </summary>
        public void SaveList()
        {
            try
            {
                System.Text.StringBuilder myStringBuilder = new System.Text.StringBuilder("");
                // The text is built before the dialog opens, so cancelling writes nothing and
                // leaves the list marked unsaved. Each name becomes a numbered wiki link line, so
                // Foo is written as "# [[Foo]]".
                for (int index = 0; index != lbArticles.Items.Count; ++index)
                {
                    myStringBuilder.Append("# [[" + lbArticles.Items[index] + "]]\r\n");
                }
                if (strListFile_ != "")
                    saveListDialog.FileName = strListFile_;
                if (saveListDialog.ShowDialog() != DialogResult.OK)
                    return;
                strListFile_ = saveListDialog.FileName;
                using (System.IO.StreamWriter myOutput = new System.IO.StreamWriter(strListFile_, false, System.Text.Encoding.UTF8))
                    myOutput.Write(myStringBuilder);
                // Cleared only after the write, so any failure, which the catch below shows, leaves
                // the list marked unsaved.
                boolListIsNotSaved_ = false;
                UpdateNumberOfArticles();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }


        /// <summary>
        /// Get the HTML of the given URL
        /// </summary>
        /// <param name="URL"></param>
        /// <returns></returns>
        public string GetWeb(string URL)
        {
            // The busy state stays set on return; Make's finally block clears it.
            Owner_.SetBusyState(true, this);
            WebRequester webber = new WebRequester();
            // The request runs on its own while this thread keeps pumping window messages, so the
            // Stop button can still be clicked during the wait.
            webber.Request(URL);
            // Wait while asynchronous request finishes.
            while (!webber.Done())
            {
                Application.DoEvents();
                if (Stopped_)
                {
                    webber.Abort();
                    // Ends the list update a source may have begun, because the source will return
                    // early once it gets null. LinksOnPage.Get, for one, returns as soon as GetWeb
                    // gives null.
                    lbArticles.EndUpdate();
                    UpdateNumberOfArticles();
                    Owner_.UpdateButtons();
                    return null;
                }
            }
            return webber.Text;
        }

        public void SetBusyState(bool busy)
        {
            Owner_.SetBusyState(busy, this);
        }

        public void BeginUpdate()
        {
            lbArticles.BeginUpdate();
        }

        public void EndUpdate()
        {
            lbArticles.EndUpdate();
        }

        public void UpdateNumberOfArticles()
        {
            string s = "List";
            // A star on the tab marks an unsaved list, but an empty list never shows one.
            if (boolListIsNotSaved_ && lbArticles.Items.Count != 0)
                s += "*";
            Owner_.ListTabText = s;
            Owner_.UpdateNumberOfPages();
        }

        public void AddArticle(string name)
        {
            // Marks the list unsaved even when the name is already present and nothing is added.
            boolListIsNotSaved_ = true;
            ListBox.ObjectCollection c = lbArticles.Items;
            // Unsorted lists check for a duplicate by scanning the items before appending.
            if (!lbArticles.Sorted)
            {
                if (c.Contains(name))
                    return;
                c.Add(name);
                return;
            }

            // In a sorted list Add returns the position the name took, and any equal name must sit
            // right next to it, so only the two neighbours are checked and the new copy is
            // removed. Example: with [A, C], adding C lands at 1 or 2, and either way a neighbour
            // equals C and the new entry is removed.
            int pos = c.Add(name);
            if (pos != 0)
            {
                string previous = (string)c[pos - 1];
                if (previous.Equals(name))
                {
                    c.RemoveAt(pos);
                    return;
                }
            }
            if (pos + 1 != c.Count)
            {
                string next = (string)c[pos + 1];
                if (next.Equals(name))
                    c.RemoveAt(pos);
                return;
            }
        }

        /// <summary>
        /// A linear scan using the items' own equality, so a name that differs only in case counts
        /// as different.
        /// </summary>
        public bool ContainsArticle(string name)
        {
            return lbArticles.Items.Contains(name);
        }

        public int NumberOfArticles { get { return lbArticles.Items.Count; } }

        public bool Stopped { get { return Stopped_; } }

        public void SetSaved(bool saved)
        {
            boolListIsNotSaved_ = !saved;
            UpdateNumberOfArticles();
        }

        private void SourceKindComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // currentSourceIndex still refers to the source selected before this change, so its
            // current text is moved to the front of that source's history before the new source
            // takes over.
            if (currentSourceIndex >= 0
                && SelectSource.Text != "")
            {
                SelectSourceHistory[currentSourceIndex].Remove(SelectSource.Text);
                SelectSourceHistory[currentSourceIndex].Insert(0, SelectSource.Text);
            }
            // The new source shows its most recent parameter, or an empty box when it has none.
            if (SelectSourceHistory[SourceKindComboBox.SelectedIndex].Count != 0)
                SelectSource.Text = SelectSourceHistory[SourceKindComboBox.SelectedIndex][0];
            else
                SelectSource.Text = "";
            IArticleListSource s = GetArticleListSource(SourceKindComboBox.Text);
            // Sources that take no parameter get a disabled box; an unknown name is treated as
            // needing one.
            if (s != null && s.NeedsSourceParam == false)
            {
                SelectSource.Enabled = false;
            }
            else
            {
                SelectSource.Enabled = true;
                SelectSource.Items.Clear();
                foreach (string src in SelectSourceHistory[SourceKindComboBox.SelectedIndex])
                {
                    SelectSource.Items.Add(src);
                }
            }
            currentSourceIndex = SourceKindComboBox.SelectedIndex;

            // Remembers the chosen source by name, which the constructor uses to select it again.
            Properties.Settings.Default.ArticleListSource = SourceKindComboBox.Text;
            UpdateButtons();
        }

        private void SelectSource_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Moves the picked entry to the front of the drop down, then copies the drop down back
            // into this source's history so the two keep the same most recent first order.
            int i = SelectSource.SelectedIndex;
            string s = (string)SelectSource.Items[i];
            SelectSource.Items.RemoveAt(i);
            SelectSource.Items.Insert(0, s);
            // Removing the picked entry clears the box's text on Mono; picking it again at the front
            // keeps it in the box.
            SelectSource.SelectedIndex = 0;
            SelectSourceHistory[SourceKindComboBox.SelectedIndex].Clear();
            foreach (string src in SelectSource.Items)
            {
                SelectSourceHistory[SourceKindComboBox.SelectedIndex].Add(src);
            }
        }
        /// <summary>
        /// Get list of articles based on the action the user has selected in SourceKindComboBox.
        /// </summary>

        private void btnMakeList_Click(object sender, EventArgs e)
        {
            // Clears any earlier Stop so GetWeb does not abort the new run at once.
            Stopped_ = false;
            if (currentSourceIndex >= 0)
            {
                if (SelectSource.Text != "")
                {
                    SelectSourceHistory[currentSourceIndex].Remove(SelectSource.Text);
                    SelectSourceHistory[currentSourceIndex].Insert(0, SelectSource.Text);
                }
                // Skipped for the text file source, whose box keeps its own items rather than
                // being reloaded from history.
                if (SourceKindComboBox.SelectedIndex != (int)SourceKind.Textfile)
                {
                    SelectSource.Items.Clear();
                    foreach (string src in SelectSourceHistory[currentSourceIndex])
                    {
                        SelectSource.Items.Add(src);
                    }
                }
            }

            IArticleListSource source = GetArticleListSource(SourceKindComboBox.Text);
            if (source == null)
            {
                return;
            }
            // An empty parameter is refused only for sources that need one.
            if (SelectSource.Text == "" && source.NeedsSourceParam)
            {
                MessageBox.Show("Please enter some text", "No text",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            try
            {
                busy_ = true;
                UpdateButtons();

                // Returning here still runs the finally block, so the buttons and busy state are
                // reset even when the login check fails.
                if (source.RequiresLogin)
                    if (!Owner_.WikiStatus())
                        return;

                Owner_.SetStatusText("Getting list...");
                source.Get(Owner_.CurrentWiki, SelectSource.Text);
            } // end try

            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
            finally
            {
                // Balances a BeginUpdate done by the source, including when Get throws or returns
                // early.
                lbArticles.EndUpdate();

                Owner_.SetBusyState(false, this);
                Owner_.SetStatusText("Ready");
                busy_ = false;
                UpdateButtons();
                Owner_.UpdateButtons();

                UpdateNumberOfArticles();
            }
        }

        private IArticleListSource GetArticleListSource(string name)
        {
            // Returns the first source whose display name matches exactly, or null when none does.
            foreach (var s in Sources_)
                if (s.Name == name)
                    return s;
            return null;
        }


        /// <summary>
        /// Remove all items that are highlighted/selected away from the list box (lbArticles).
        /// </summary>
        private void btnRemoveArticle_Click(object sender, EventArgs e)
        {
            try
            {
                lbArticles.BeginUpdate();
                // SelectedIndex gives the lowest selected index, which is where the selection goes
                // after removal.
                int removeIndex = lbArticles.SelectedIndex;
                if (lbArticles.SelectedItems.Count > 0)
                    txtNewArticle.Text = lbArticles.SelectedItem.ToString();

                // Removed from the last selected up, since Mono's list box does not move the later
                // selected indices down when an item before them goes.
                while (lbArticles.SelectedItems.Count > 0)
                {
                    // Removes the last selected index each pass until nothing stays selected.
                    lbArticles.Items.RemoveAt(lbArticles.SelectedIndices[lbArticles.SelectedIndices.Count - 1]);
                    boolListIsNotSaved_ = true;
                }
                // Keeps the selection at the old position, or one above it when that was the last
                // item. With nothing selected removeIndex is -1 and the selection stays cleared.
                if (lbArticles.Items.Count > removeIndex)
                    lbArticles.SelectedIndex = removeIndex;
                else
                    lbArticles.SelectedIndex = removeIndex - 1;
                lbArticles.EndUpdate();
                UpdateNumberOfArticles();
            } // end try
            catch
            {
            }
            // Runs even when removal throws, because the catch above takes every exception.
            Owner_.UpdateButtons();
        }


        /// <summary>
        /// Clears the list of articles and resets all values that need reseting.
        /// </summary>
        private void btnArticlesListClear_Click(object sender, EventArgs e)
        {
            ClearList();
        }

        /// <summary>
        /// Adds the article typed in the text box to the list.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // An empty text box adds nothing; duplicates are dropped by AddArticle.
            if (txtNewArticle.Text == "")
                return;
            AddArticle(txtNewArticle.Text);
            UpdateNumberOfArticles();
            Owner_.UpdateButtons();
        } // end btnAdd_Click

        /// <summary>
        /// Listen for key presses, if the pressed key was the delete key then it will delete the selected 
        /// articles from the list.
        /// </summary>
        private void lbArticles_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                btnRemoveArticle.PerformClick();
            }
        } // end lbArticles_KeyDown

        /// <summary>
        /// Shows the full name of the article in a tool tip when the mouse hovers over it.
        /// </summary>
        private void lbArticles_MouseMove(object sender, MouseEventArgs e)
        {
            string s = "";
            // IndexFromPoint gives -1 over empty space, which leaves s empty and clears the tool
            // tip.
            int i = lbArticles.IndexFromPoint(e.Location);
            if (i >= 0 && i < lbArticles.Items.Count)
            {
                s = lbArticles.Items[i].ToString();
            }
            toolTip1.SetToolTip(lbArticles, s);
        } // end lbArticles_MouseMove

        /// <summary>
        /// When double clicked the text in the articles textbox will be selected.
        /// </summary>
        private void txtNewArticle_DoubleClick(object sender, EventArgs e)
        {
            txtNewArticle.SelectAll();
        } // end txtNewArticle_DoubleClick

        /// <summary>
        /// if a key is pressed with the focus on txtNewArticle then when it checks for a enter/new line
        /// being pressed and if so then it will do the same as if btnAdd was clicked
        /// </summary>
        private void txtNewArticle_KeyPress(object sender, KeyPressEventArgs e)
        {
            // did enter/new line get pressed?
            if (e.KeyChar == (char)Keys.Return)
            {
                // Marking the key handled keeps the Return key from reaching the text box.
                e.Handled = true;
                btnAdd.PerformClick();
            }
        } // end txtNewArticle_KeyPress

        private void btnArticlesListSave_Click(object sender, EventArgs e)
        {
            SaveList();
        }

        /// <summary>
        /// Asks the owner to stop the collection of articles and leave the list as it is.
        /// </summary>


        private void StopButton_Click(object sender, EventArgs e)
        {
            // Stopping goes through the owner, so the host can stop its own work as well as this
            // list.
            Owner_.Stop();
        }

        private void SortAlphebeticallyMenuItem_Click(object sender, EventArgs e)
        {
            Sort();
        }

        private void SaveMenuItem_Click(object sender, EventArgs e)
        {
            SaveList();
        }


        private void ClearMenuItem_Click(object sender, EventArgs e)
        {
            ClearList();
        }

        private void RemoveMenuItem_Click(object sender, EventArgs e)
        {
            ClickRemoveArticle();
        }

        private void ListBoxContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool hasArticles = Count() > 0;
            // Remove needs a selection, while the other items only need a non-empty list.
            RemoveMenuItem.Enabled = HasSelection();
            ClearMenuItem.Enabled = hasArticles;
            SortAlphebeticallyMenuItem.Enabled = hasArticles;
            SaveMenuItem.Enabled = hasArticles;
        }

        private void SortedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Only turning sorting on can reorder the items, so only that change marks the list
            // unsaved; turning it off leaves the order as it is.
            if (!lbArticles.Sorted && SortedCheckBox.Checked)
            {
                // now sorted - but the ordering may have changed so mark as unsaved
                boolListIsNotSaved_ = true;
                UpdateNumberOfArticles();
                Owner_.UpdateButtons();
            }
            lbArticles.Sorted = SortedCheckBox.Checked;
        }

        #region Component Designer generated code

        /// <summary>
        /// Container that disposes the tool tip and context menu created with it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox lbArticles;
        private System.Windows.Forms.TextBox txtNewArticle;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnArticlesListSave;
        private System.Windows.Forms.Button btnArticlesListClear;
        private System.Windows.Forms.Button btnRemoveArticle;
        private System.Windows.Forms.Button btnMakeList;
        private System.Windows.Forms.Button StopButton;
        private System.Windows.Forms.ComboBox SourceKindComboBox;
        private System.Windows.Forms.OpenFileDialog openListDialog;
        private System.Windows.Forms.SaveFileDialog saveListDialog;
        private System.Windows.Forms.ComboBox SelectSource;
        public System.Windows.Forms.ToolTip toolTip1;
        public System.Windows.Forms.ContextMenuStrip ListBoxContextMenu;
        public System.Windows.Forms.ToolStripMenuItem SortAlphebeticallyMenuItem;
        public System.Windows.Forms.ToolStripMenuItem SaveMenuItem;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        public System.Windows.Forms.ToolStripMenuItem RemoveMenuItem;
        public System.Windows.Forms.ToolStripMenuItem ClearMenuItem;
        private System.Windows.Forms.CheckBox SortedCheckBox;

        /// <summary>
        /// Disposes the designer's component container along with the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls; the list box starts sorted with multiple selection and the sorted
        /// check box starts checked, so the two agree from the start.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.openListDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveListDialog = new System.Windows.Forms.SaveFileDialog();
            this.txtNewArticle = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemoveArticle = new System.Windows.Forms.Button();
            this.SourceKindComboBox = new System.Windows.Forms.ComboBox();
            this.btnArticlesListClear = new System.Windows.Forms.Button();
            this.lbArticles = new System.Windows.Forms.ListBox();
            this.btnArticlesListSave = new System.Windows.Forms.Button();
            this.btnMakeList = new System.Windows.Forms.Button();
            this.StopButton = new System.Windows.Forms.Button();
            this.SelectSource = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ListBoxContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SortAlphebeticallyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.RemoveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SortedCheckBox = new System.Windows.Forms.CheckBox();
            this.ListBoxContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // openListDialog
            // 
            this.openListDialog.Filter = "text files|*.txt|All files|*.*";
            // 
            // saveListDialog
            // 
            this.saveListDialog.DefaultExt = "txt";
            this.saveListDialog.Filter = "Text file|*.txt";
            this.saveListDialog.Title = "Save article list";
            // 
            // txtNewArticle
            // 
            this.txtNewArticle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNewArticle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNewArticle.Location = new System.Drawing.Point(61, 293);
            this.txtNewArticle.Name = "txtNewArticle";
            this.txtNewArticle.Size = new System.Drawing.Size(153, 20);
            this.txtNewArticle.TabIndex = 8;
            this.txtNewArticle.DoubleClick += new System.EventHandler(this.txtNewArticle_DoubleClick);
            this.txtNewArticle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNewArticle_KeyPress);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(6, 290);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(49, 25);
            this.btnAdd.TabIndex = 9;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemoveArticle
            // 
            this.btnRemoveArticle.Location = new System.Drawing.Point(6, 89);
            this.btnRemoveArticle.Name = "btnRemoveArticle";
            this.btnRemoveArticle.Size = new System.Drawing.Size(49, 25);
            this.btnRemoveArticle.TabIndex = 10;
            this.btnRemoveArticle.Text = "Del";
            this.btnRemoveArticle.UseVisualStyleBackColor = true;
            this.btnRemoveArticle.Click += new System.EventHandler(this.btnRemoveArticle_Click);
            // 
            // SourceKindComboBox
            // 
            this.SourceKindComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SourceKindComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SourceKindComboBox.FormattingEnabled = true;
            this.SourceKindComboBox.Location = new System.Drawing.Point(6, 3);
            this.SourceKindComboBox.Name = "SourceKindComboBox";
            this.SourceKindComboBox.Size = new System.Drawing.Size(208, 21);
            this.SourceKindComboBox.TabIndex = 1;
            this.SourceKindComboBox.Tag = "Source of pages to Make List from";
            this.SourceKindComboBox.SelectedIndexChanged += new System.EventHandler(this.SourceKindComboBox_SelectedIndexChanged);
            // 
            // btnArticlesListClear
            // 
            this.btnArticlesListClear.Location = new System.Drawing.Point(6, 120);
            this.btnArticlesListClear.Name = "btnArticlesListClear";
            this.btnArticlesListClear.Size = new System.Drawing.Size(49, 25);
            this.btnArticlesListClear.TabIndex = 12;
            this.btnArticlesListClear.Text = "Clear";
            this.btnArticlesListClear.UseVisualStyleBackColor = true;
            this.btnArticlesListClear.Click += new System.EventHandler(this.btnArticlesListClear_Click);
            // 
            // lbArticles
            // 
            this.lbArticles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbArticles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbArticles.FormattingEnabled = true;
            this.lbArticles.Location = new System.Drawing.Point(61, 58);
            this.lbArticles.Name = "lbArticles";
            this.lbArticles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbArticles.Sorted = true;
            this.lbArticles.Size = new System.Drawing.Size(153, 225);
            this.lbArticles.TabIndex = 4;
            this.lbArticles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbArticles_MouseMove);
            this.lbArticles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbArticles_KeyDown);
            // 
            // btnArticlesListSave
            // 
            this.btnArticlesListSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnArticlesListSave.Location = new System.Drawing.Point(6, 259);
            this.btnArticlesListSave.Name = "btnArticlesListSave";
            this.btnArticlesListSave.Size = new System.Drawing.Size(49, 25);
            this.btnArticlesListSave.TabIndex = 16;
            this.btnArticlesListSave.Text = "Save...";
            this.btnArticlesListSave.UseVisualStyleBackColor = true;
            this.btnArticlesListSave.Click += new System.EventHandler(this.btnArticlesListSave_Click);
            // 
            // btnMakeList
            // 
            this.btnMakeList.Enabled = false;
            this.btnMakeList.Location = new System.Drawing.Point(6, 58);
            this.btnMakeList.Name = "btnMakeList";
            this.btnMakeList.Size = new System.Drawing.Size(49, 25);
            this.btnMakeList.TabIndex = 3;
            this.btnMakeList.Tag = "Get all pages needing editting";
            this.btnMakeList.Text = "Make";
            this.btnMakeList.UseVisualStyleBackColor = true;
            this.btnMakeList.Click += new System.EventHandler(this.btnMakeList_Click);
            // 
            // StopButton
            // 
            this.StopButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.StopButton.Location = new System.Drawing.Point(6, 228);
            this.StopButton.Name = "StopButton";
            this.StopButton.Size = new System.Drawing.Size(49, 25);
            this.StopButton.TabIndex = 19;
            this.StopButton.Text = "Stop";
            this.StopButton.UseVisualStyleBackColor = true;
            this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
            // 
            // SelectSource
            // 
            this.SelectSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectSource.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.SelectSource.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.SelectSource.FormattingEnabled = true;
            this.SelectSource.Location = new System.Drawing.Point(6, 30);
            this.SelectSource.Name = "SelectSource";
            this.SelectSource.Size = new System.Drawing.Size(208, 21);
            this.SelectSource.TabIndex = 17;
            this.SelectSource.SelectionChangeCommitted += new System.EventHandler(this.SelectSource_SelectionChangeCommitted);
            // 
            // ListBoxContextMenu
            // 
            this.ListBoxContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SortAlphebeticallyMenuItem,
            this.SaveMenuItem,
            this.toolStripSeparator5,
            this.RemoveMenuItem,
            this.ClearMenuItem});
            this.ListBoxContextMenu.Name = "contextMenuStrip2";
            this.ListBoxContextMenu.Size = new System.Drawing.Size(174, 98);
            this.ListBoxContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ListBoxContextMenu_Opening);
            // 
            // SortAlphebeticallyMenuItem
            // 
            this.SortAlphebeticallyMenuItem.Name = "SortAlphebeticallyMenuItem";
            this.SortAlphebeticallyMenuItem.Size = new System.Drawing.Size(173, 22);
            this.SortAlphebeticallyMenuItem.Text = "Sort alphabetically";
            this.SortAlphebeticallyMenuItem.ToolTipText = "Sorts the list alphabetically";
            this.SortAlphebeticallyMenuItem.Click += new System.EventHandler(this.SortAlphebeticallyMenuItem_Click);
            // 
            // SaveMenuItem
            // 
            this.SaveMenuItem.Name = "SaveMenuItem";
            this.SaveMenuItem.Size = new System.Drawing.Size(173, 22);
            this.SaveMenuItem.Text = "Save....";
            this.SaveMenuItem.ToolTipText = "Saves list to a text file";
            this.SaveMenuItem.Click += new System.EventHandler(this.SaveMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(170, 6);
            // 
            // RemoveMenuItem
            // 
            this.RemoveMenuItem.Name = "RemoveMenuItem";
            this.RemoveMenuItem.Size = new System.Drawing.Size(173, 22);
            this.RemoveMenuItem.Text = "Remove";
            this.RemoveMenuItem.ToolTipText = "Remove the selected articles";
            this.RemoveMenuItem.Click += new System.EventHandler(this.RemoveMenuItem_Click);
            // 
            // ClearMenuItem
            // 
            this.ClearMenuItem.Name = "ClearMenuItem";
            this.ClearMenuItem.Size = new System.Drawing.Size(173, 22);
            this.ClearMenuItem.Text = "Clear";
            this.ClearMenuItem.ToolTipText = "Clear the list";
            this.ClearMenuItem.Click += new System.EventHandler(this.ClearMenuItem_Click);
            // 
            // SortedCheckBox
            // 
            this.SortedCheckBox.AutoSize = true;
            this.SortedCheckBox.Checked = true;
            this.SortedCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SortedCheckBox.Location = new System.Drawing.Point(6, 150);
            this.SortedCheckBox.Name = "SortedCheckBox";
            this.SortedCheckBox.Size = new System.Drawing.Size(55, 17);
            this.SortedCheckBox.TabIndex = 18;
            this.SortedCheckBox.Text = "sorted";
            this.SortedCheckBox.UseVisualStyleBackColor = true;
            this.SortedCheckBox.CheckedChanged += new System.EventHandler(this.SortedCheckBox_CheckedChanged);
            // 
            // ListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ContextMenuStrip = this.ListBoxContextMenu;
            this.Controls.Add(this.SortedCheckBox);
            this.Controls.Add(this.txtNewArticle);
            this.Controls.Add(this.SelectSource);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnArticlesListSave);
            this.Controls.Add(this.btnMakeList);
            this.Controls.Add(this.StopButton);
            this.Controls.Add(this.btnArticlesListClear);
            this.Controls.Add(this.lbArticles);
            this.Controls.Add(this.btnRemoveArticle);
            this.Controls.Add(this.SourceKindComboBox);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ListControl";
            this.Size = new System.Drawing.Size(219, 323);
            this.ListBoxContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
