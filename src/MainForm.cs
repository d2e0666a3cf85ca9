/*
 * Hosts the list control as its owner and relays the control's calls to the status bar, tab
 * caption and cursor. The constructor reads the trace log settings before building the controls,
 * so the first status text is already logged. The settings menu runs the settings dialog and saves
 * the settings afterwards. Closing asks for confirmation unless that is turned off, then saves the
 * source history and the settings. The wiki box is bound to the Wiki setting, so CurrentWiki
 * follows it.
 */
using System;
using System.Windows.Forms;

namespace JalraLix
{
    /// <summary>
    /// The main window: the wiki to read from, the list control in its tab and the status bar.
    /// </summary>
    public class MainForm : Form, ArticleList.ListControl.IOwner
    {
        // Set at start when the trace log is on; each status text is appended to it.
        private string logFileName_;

        /// <summary>
        /// Starts empty, so WikiStatus stays false until a non-empty name is set.
        /// </summary>
        private string userName_ = "";

        public MainForm()
        {
            // Logging needs both LogToFile and a non-empty file name; otherwise logFileName_ stays
            // null and SetStatusText only sets the label.
            Properties.Settings settings = Properties.Settings.Default;
            if (settings.LogToFile && settings.LogFileName != "")
                logFileName_ = settings.LogFileName;
            InitializeComponent();
            // Comes after the log name is set, so "Ready" is the first logged line.
            SetStatusText("Ready");
            UpdateNumberOfPages();
        }

        public string CurrentWiki { get { return WikiTextBox.Text; } }

        public void SetStatusText(string s)
        {
            StatusLabel.Text = s;
            // Each line is a local time stamp, a space and the text, so the first line ends in "
            // Ready"; AppendAllText creates the file if it is missing.
            if (logFileName_ != null)
                System.IO.File.AppendAllText(logFileName_,
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + s + Environment.NewLine);
        }

        /// <summary>
        /// No source here needs a login, so the name is only stored.
        /// </summary>
        public string UserName
        {
            set { userName_ = value; }
            get { return userName_; }
        }

        public void UpdateButtons()
        {
            listControl.UpdateButtons();
        }

        public void UpdateNumberOfPages()
        {
            // There is no singular form: one page shows "1 pages".
            PagesLabel.Text = listControl.NumberOfArticles + " pages";
        }

        public void SetBusyState(bool busy, object sender)
        {
            Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
        }

        public string ListTabText
        {
            get { return ListTabPage.Text; }
            set { ListTabPage.Text = value; }
        }

        public bool WikiStatus()
        {
            return userName_ != "";
        }

        public void Stop()
        {
            listControl.Stop();
        }

        private void SettingsMenuItem_Click(object sender, EventArgs e)
        {
            using (EditSettings dialog = new EditSettings())
            {
                dialog.ShowDialog(this);
                // The history is deleted and then saved, so the stored setting is emptied as well
                // as the box.
                if (dialog.DeleteHistory)
                {
                    listControl.DeleteHistory();
                    listControl.SaveHistory();
                }
            }
            // Runs however the dialog was closed.
            Properties.Settings.Default.Save();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!Properties.Settings.Default.DontAskForTerminate)
            {
                string question = "Are you sure you want to terminate JalraLix?";
                if (!listControl.IsSaved)
                    question = "The list is not saved. " + question;
                if (MessageBox.Show(question, "Terminate", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    // Cancelling keeps the window open and skips both saves below.
                    e.Cancel = true;
                    return;
                }
            }
            // Reached when the user answers Yes or the question is turned off.
            listControl.SaveHistory();
            Properties.Settings.Default.Save();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip MainMenu;
        private System.Windows.Forms.ToolStripMenuItem OptionsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SettingsMenuItem;
        private System.Windows.Forms.Label WikiLabel;
        private System.Windows.Forms.TextBox WikiTextBox;
        private System.Windows.Forms.TabControl ListTabControl;
        private System.Windows.Forms.TabPage ListTabPage;
        private JalraLix.ArticleList.ListControl listControl;
        private System.Windows.Forms.StatusStrip StatusBar;
        private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel PagesLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list control gets this form as its owner. The wiki box's Text is bound to
        /// Settings.Wiki with OnPropertyChanged, so each edit updates the setting at once.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.OptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.WikiLabel = new System.Windows.Forms.Label();
            this.WikiTextBox = new System.Windows.Forms.TextBox();
            this.ListTabControl = new System.Windows.Forms.TabControl();
            this.ListTabPage = new System.Windows.Forms.TabPage();
            this.listControl = new JalraLix.ArticleList.ListControl(this);
            this.StatusBar = new System.Windows.Forms.StatusStrip();
            this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.PagesLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.MainMenu.SuspendLayout();
            this.ListTabControl.SuspendLayout();
            this.ListTabPage.SuspendLayout();
            this.StatusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenu
            // 
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OptionsMenuItem});
            this.MainMenu.Location = new System.Drawing.Point(0, 0);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(241, 24);
            this.MainMenu.TabIndex = 0;
            // 
            // OptionsMenuItem
            // 
            this.OptionsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SettingsMenuItem});
            this.OptionsMenuItem.Name = "OptionsMenuItem";
            this.OptionsMenuItem.Size = new System.Drawing.Size(61, 20);
            this.OptionsMenuItem.Text = "Options";
            // 
            // SettingsMenuItem
            // 
            this.SettingsMenuItem.Name = "SettingsMenuItem";
            this.SettingsMenuItem.Size = new System.Drawing.Size(125, 22);
            this.SettingsMenuItem.Text = "Settings...";
            this.SettingsMenuItem.Click += new System.EventHandler(this.SettingsMenuItem_Click);
            // 
            // WikiLabel
            // 
            this.WikiLabel.AutoSize = true;
            this.WikiLabel.Location = new System.Drawing.Point(6, 30);
            this.WikiLabel.Name = "WikiLabel";
            this.WikiLabel.Size = new System.Drawing.Size(28, 13);
            this.WikiLabel.TabIndex = 1;
            this.WikiLabel.Text = "Wiki";
            // 
            // WikiTextBox
            // 
            this.WikiTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WikiTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::JalraLix.Properties.Settings.Default, "Wiki", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.WikiTextBox.Location = new System.Drawing.Point(40, 27);
            this.WikiTextBox.Name = "WikiTextBox";
            this.WikiTextBox.Size = new System.Drawing.Size(195, 20);
            this.WikiTextBox.TabIndex = 2;
            this.WikiTextBox.Text = global::JalraLix.Properties.Settings.Default.Wiki;
            // 
            // ListTabControl
            // 
            this.ListTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ListTabControl.Controls.Add(this.ListTabPage);
            this.ListTabControl.Location = new System.Drawing.Point(3, 53);
            this.ListTabControl.Name = "ListTabControl";
            this.ListTabControl.SelectedIndex = 0;
            this.ListTabControl.Size = new System.Drawing.Size(235, 355);
            this.ListTabControl.TabIndex = 3;
            // 
            // ListTabPage
            // 
            this.ListTabPage.Controls.Add(this.listControl);
            this.ListTabPage.Location = new System.Drawing.Point(4, 22);
            this.ListTabPage.Name = "ListTabPage";
            this.ListTabPage.Size = new System.Drawing.Size(227, 329);
            this.ListTabPage.TabIndex = 0;
            this.ListTabPage.Text = "List";
            this.ListTabPage.UseVisualStyleBackColor = true;
            // 
            // listControl
            // 
            this.listControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listControl.Location = new System.Drawing.Point(0, 0);
            this.listControl.Name = "listControl";
            this.listControl.Size = new System.Drawing.Size(227, 329);
            this.listControl.TabIndex = 0;
            // 
            // StatusBar
            // 
            this.StatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel,
            this.PagesLabel});
            this.StatusBar.Location = new System.Drawing.Point(0, 411);
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Size = new System.Drawing.Size(241, 22);
            this.StatusBar.TabIndex = 4;
            // 
            // StatusLabel
            // 
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(170, 17);
            this.StatusLabel.Spring = true;
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PagesLabel
            // 
            this.PagesLabel.Name = "PagesLabel";
            this.PagesLabel.Size = new System.Drawing.Size(56, 17);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(241, 433);
            this.Controls.Add(this.ListTabControl);
            this.Controls.Add(this.WikiTextBox);
            this.Controls.Add(this.WikiLabel);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.MainMenu);
            this.MainMenuStrip = this.MainMenu;
            this.Name = "MainForm";
            this.Text = "JalraLix";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.ListTabControl.ResumeLayout(false);
            this.ListTabPage.ResumeLayout(false);
            this.StatusBar.ResumeLayout(false);
            this.StatusBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
