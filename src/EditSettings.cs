/*
 * A modal settings form whose checkboxes, numeric control and read-only path textboxes are bound
 * to Properties.Settings.Default with OnPropertyChanged, so each edit is written to the settings
 * object as it happens. The two "Set Filename..." buttons fill a path from a file dialog, then
 * call UpdateStates and tick the matching Enabled box. UpdateStates keeps enablement consistent
 * with the current values. The two history checkboxes are unbound, and callers read them through
 * DeleteHistory and DeleteEditSummaryHistory.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalraLix
{
    public class EditSettings : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.CheckBox DontAskForTerminateCheckox;
        private System.Windows.Forms.CheckBox DisableDiffScrollDawnCheckbox;
        private GroupBox TracelogGroupBox;
        private CheckBox LoggingCheckBox;
        private TextBox LogfileTextBox;
        private SaveFileDialog SaveLogFileDialog;
        private Label label3;
        private NumericUpDown LogLevelCtrl;
        private CheckBox DeleteEditSummaryHistoryCheckBox;
        private CheckBox DeleteHistoryCheckBox;
        private GroupBox AutoLoadSettingsFileGroupBox;
        private Button ChangeLogfileButton;
        private OpenFileDialog OpenSettingsFileDialog;
        private TextBox SettingsFileTextbox;
        private CheckBox AutoLoadSettingsCheckBox;
        private Button SetAutoLoadFilnameButton;
        /// <summary>
        /// Field initializers run before the constructor body, so this captures LogToFile before
        /// any binding can change it.
        /// </summary>
        private bool LogToFileWhenOpened = Properties.Settings.Default.LogToFile;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.OkButton = new System.Windows.Forms.Button();
            this.TracelogGroupBox = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.LogLevelCtrl = new System.Windows.Forms.NumericUpDown();
            this.LogfileTextBox = new System.Windows.Forms.TextBox();
            this.ChangeLogfileButton = new System.Windows.Forms.Button();
            this.LoggingCheckBox = new System.Windows.Forms.CheckBox();
            this.SaveLogFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.DisableDiffScrollDawnCheckbox = new System.Windows.Forms.CheckBox();
            this.DontAskForTerminateCheckox = new System.Windows.Forms.CheckBox();
            this.DeleteEditSummaryHistoryCheckBox = new System.Windows.Forms.CheckBox();
            this.DeleteHistoryCheckBox = new System.Windows.Forms.CheckBox();
            this.AutoLoadSettingsFileGroupBox = new System.Windows.Forms.GroupBox();
            this.SettingsFileTextbox = new System.Windows.Forms.TextBox();
            this.AutoLoadSettingsCheckBox = new System.Windows.Forms.CheckBox();
            this.SetAutoLoadFilnameButton = new System.Windows.Forms.Button();
            this.OpenSettingsFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.TracelogGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogLevelCtrl)).BeginInit();
            this.AutoLoadSettingsFileGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(299, 363);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 2;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            // 
            // TracelogGroupBox
            // 
            this.TracelogGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TracelogGroupBox.Controls.Add(this.label3);
            this.TracelogGroupBox.Controls.Add(this.LogLevelCtrl);
            this.TracelogGroupBox.Controls.Add(this.LogfileTextBox);
            this.TracelogGroupBox.Controls.Add(this.ChangeLogfileButton);
            this.TracelogGroupBox.Controls.Add(this.LoggingCheckBox);
            this.TracelogGroupBox.Location = new System.Drawing.Point(12, 240);
            this.TracelogGroupBox.Name = "TracelogGroupBox";
            this.TracelogGroupBox.Size = new System.Drawing.Size(387, 101);
            this.TracelogGroupBox.TabIndex = 5;
            this.TracelogGroupBox.TabStop = false;
            this.TracelogGroupBox.Text = "Trace log";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(112, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Logging level";
            // 
            // LogLevelCtrl
            // 
            this.LogLevelCtrl.DataBindings.Add(new System.Windows.Forms.Binding("Value", global::JalraLix.Properties.Settings.Default, "LogLevel", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LogLevelCtrl.Location = new System.Drawing.Point(188, 21);
            this.LogLevelCtrl.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.LogLevelCtrl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LogLevelCtrl.Name = "LogLevelCtrl";
            this.LogLevelCtrl.Size = new System.Drawing.Size(52, 20);
            this.LogLevelCtrl.TabIndex = 4;
            this.LogLevelCtrl.Value = global::JalraLix.Properties.Settings.Default.LogLevel;
            // 
            // LogfileTextBox
            // 
            this.LogfileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LogfileTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::JalraLix.Properties.Settings.Default, "LogFileName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LogfileTextBox.Location = new System.Drawing.Point(9, 47);
            this.LogfileTextBox.Multiline = true;
            this.LogfileTextBox.Name = "LogfileTextBox";
            this.LogfileTextBox.ReadOnly = true;
            this.LogfileTextBox.Size = new System.Drawing.Size(367, 47);
            this.LogfileTextBox.TabIndex = 1;
            this.LogfileTextBox.Text = global::JalraLix.Properties.Settings.Default.LogFileName;
            // 
            // ChangeLogfileButton
            // 
            this.ChangeLogfileButton.Location = new System.Drawing.Point(279, 18);
            this.ChangeLogfileButton.Name = "ChangeLogfileButton";
            this.ChangeLogfileButton.Size = new System.Drawing.Size(97, 23);
            this.ChangeLogfileButton.TabIndex = 2;
            this.ChangeLogfileButton.Text = "Set Filename...";
            this.ChangeLogfileButton.UseVisualStyleBackColor = true;
            this.ChangeLogfileButton.Click += new System.EventHandler(this.ChangeLogfileButton_Click);
            // 
            // LoggingCheckBox
            // 
            this.LoggingCheckBox.AutoSize = true;
            this.LoggingCheckBox.Checked = global::JalraLix.Properties.Settings.Default.LogToFile;
            this.LoggingCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::JalraLix.Properties.Settings.Default, "LogToFile", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LoggingCheckBox.Location = new System.Drawing.Point(9, 22);
            this.LoggingCheckBox.Name = "LoggingCheckBox";
            this.LoggingCheckBox.Size = new System.Drawing.Size(65, 17);
            this.LoggingCheckBox.TabIndex = 0;
            this.LoggingCheckBox.Text = "Enabled";
            this.LoggingCheckBox.UseVisualStyleBackColor = true;
            this.LoggingCheckBox.CheckedChanged += new System.EventHandler(this.LoggingCheckBox_CheckedChanged);
            // 
            // SaveLogFileDialog
            // 
            this.SaveLogFileDialog.FileName = "log.txt";
            this.SaveLogFileDialog.Title = "Save Trace log to";
            // 
            // DisableDiffScrollDawnCheckbox
            // 
            this.DisableDiffScrollDawnCheckbox.AutoSize = true;
            this.DisableDiffScrollDawnCheckbox.Checked = global::JalraLix.Properties.Settings.Default.DisableDiffScrollDown;
            this.DisableDiffScrollDawnCheckbox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::JalraLix.Properties.Settings.Default, "DisableDiffScrollDown", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DisableDiffScrollDawnCheckbox.Location = new System.Drawing.Point(12, 94);
            this.DisableDiffScrollDawnCheckbox.Name = "DisableDiffScrollDawnCheckbox";
            this.DisableDiffScrollDawnCheckbox.Size = new System.Drawing.Size(264, 17);
            this.DisableDiffScrollDawnCheckbox.TabIndex = 4;
            this.DisableDiffScrollDawnCheckbox.Text = "Don\'t scroll down the browser window when diffing";
            this.DisableDiffScrollDawnCheckbox.UseVisualStyleBackColor = true;
            // 
            // DontAskForTerminateCheckox
            // 
            this.DontAskForTerminateCheckox.AutoSize = true;
            this.DontAskForTerminateCheckox.Checked = global::JalraLix.Properties.Settings.Default.DontAskForTerminate;
            this.DontAskForTerminateCheckox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::JalraLix.Properties.Settings.Default, "DontAskForTerminate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DontAskForTerminateCheckox.Location = new System.Drawing.Point(12, 71);
            this.DontAskForTerminateCheckox.Name = "DontAskForTerminateCheckox";
            this.DontAskForTerminateCheckox.Size = new System.Drawing.Size(132, 17);
            this.DontAskForTerminateCheckox.TabIndex = 3;
            this.DontAskForTerminateCheckox.Text = "Don\'t ask on terminate";
            this.DontAskForTerminateCheckox.UseVisualStyleBackColor = true;
            // 
            // DeleteEditSummaryHistoryCheckBox
            // 
            this.DeleteEditSummaryHistoryCheckBox.AutoSize = true;
            this.DeleteEditSummaryHistoryCheckBox.Location = new System.Drawing.Point(32, 35);
            this.DeleteEditSummaryHistoryCheckBox.Name = "DeleteEditSummaryHistoryCheckBox";
            this.DeleteEditSummaryHistoryCheckBox.Size = new System.Drawing.Size(220, 17);
            this.DeleteEditSummaryHistoryCheckBox.TabIndex = 6;
            this.DeleteEditSummaryHistoryCheckBox.Text = "Delete history for Edit Summary input field";
            this.DeleteEditSummaryHistoryCheckBox.UseVisualStyleBackColor = true;
            // 
            // DeleteHistoryCheckBox
            // 
            this.DeleteHistoryCheckBox.AutoSize = true;
            this.DeleteHistoryCheckBox.Location = new System.Drawing.Point(12, 12);
            this.DeleteHistoryCheckBox.Name = "DeleteHistoryCheckBox";
            this.DeleteHistoryCheckBox.Size = new System.Drawing.Size(171, 17);
            this.DeleteHistoryCheckBox.TabIndex = 7;
            this.DeleteHistoryCheckBox.Text = "Delete history for all input fields";
            this.DeleteHistoryCheckBox.UseVisualStyleBackColor = true;
            this.DeleteHistoryCheckBox.CheckedChanged += new System.EventHandler(this.DeleteHistoryCheckBox_CheckedChanged);
            // 
            // AutoLoadSettingsFileGroupBox
            // 
            this.AutoLoadSettingsFileGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AutoLoadSettingsFileGroupBox.Controls.Add(this.SettingsFileTextbox);
            this.AutoLoadSettingsFileGroupBox.Controls.Add(this.AutoLoadSettingsCheckBox);
            this.AutoLoadSettingsFileGroupBox.Controls.Add(this.SetAutoLoadFilnameButton);
            this.AutoLoadSettingsFileGroupBox.Location = new System.Drawing.Point(12, 127);
            this.AutoLoadSettingsFileGroupBox.Name = "AutoLoadSettingsFileGroupBox";
            this.AutoLoadSettingsFileGroupBox.Size = new System.Drawing.Size(387, 96);
            this.AutoLoadSettingsFileGroupBox.TabIndex = 8;
            this.AutoLoadSettingsFileGroupBox.TabStop = false;
            this.AutoLoadSettingsFileGroupBox.Text = "Load Settings file at startup";
            // 
            // SettingsFileTextbox
            // 
            this.SettingsFileTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SettingsFileTextbox.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::JalraLix.Properties.Settings.Default, "AutoLoadSettingsFilePath", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.SettingsFileTextbox.Location = new System.Drawing.Point(9, 43);
            this.SettingsFileTextbox.Multiline = true;
            this.SettingsFileTextbox.Name = "SettingsFileTextbox";
            this.SettingsFileTextbox.ReadOnly = true;
            this.SettingsFileTextbox.Size = new System.Drawing.Size(367, 47);
            this.SettingsFileTextbox.TabIndex = 2;
            this.SettingsFileTextbox.Text = global::JalraLix.Properties.Settings.Default.AutoLoadSettingsFilePath;
            // 
            // AutoLoadSettingsCheckBox
            // 
            this.AutoLoadSettingsCheckBox.AutoSize = true;
            this.AutoLoadSettingsCheckBox.Checked = global::JalraLix.Properties.Settings.Default.AutoLoadSettings;
            this.AutoLoadSettingsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::JalraLix.Properties.Settings.Default, "AutoLoadSettings", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.AutoLoadSettingsCheckBox.Location = new System.Drawing.Point(9, 18);
            this.AutoLoadSettingsCheckBox.Name = "AutoLoadSettingsCheckBox";
            this.AutoLoadSettingsCheckBox.Size = new System.Drawing.Size(65, 17);
            this.AutoLoadSettingsCheckBox.TabIndex = 1;
            this.AutoLoadSettingsCheckBox.Text = "Enabled";
            this.AutoLoadSettingsCheckBox.UseVisualStyleBackColor = true;
            // 
            // SetAutoLoadFilnameButton
            // 
            this.SetAutoLoadFilnameButton.Location = new System.Drawing.Point(279, 14);
            this.SetAutoLoadFilnameButton.Name = "SetAutoLoadFilnameButton";
            this.SetAutoLoadFilnameButton.Size = new System.Drawing.Size(97, 23);
            this.SetAutoLoadFilnameButton.TabIndex = 0;
            this.SetAutoLoadFilnameButton.Text = "Set Filename...";
            this.SetAutoLoadFilnameButton.UseVisualStyleBackColor = true;
            this.SetAutoLoadFilnameButton.Click += new System.EventHandler(this.SetAutoLoadFilnameButton_Click);
            // 
            // OpenSettingsFileDialog
            // 
            this.OpenSettingsFileDialog.DefaultExt = "xml";
            this.OpenSettingsFileDialog.Filter = "XML files|*.xml";
            this.OpenSettingsFileDialog.Title = "Select Settings File to load at startup";
            // 
            // EditSettings
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(411, 398);
            this.Controls.Add(this.AutoLoadSettingsFileGroupBox);
            this.Controls.Add(this.DeleteHistoryCheckBox);
            this.Controls.Add(this.DeleteEditSummaryHistoryCheckBox);
            this.Controls.Add(this.TracelogGroupBox);
            this.Controls.Add(this.DisableDiffScrollDawnCheckbox);
            this.Controls.Add(this.DontAskForTerminateCheckox);
            this.Controls.Add(this.OkButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditSettings";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.TracelogGroupBox.ResumeLayout(false);
            this.TracelogGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogLevelCtrl)).EndInit();
            this.AutoLoadSettingsFileGroupBox.ResumeLayout(false);
            this.AutoLoadSettingsFileGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void ChangeLogfileButton_Click(object sender, EventArgs e)
        {
            // An empty path makes the dialog suggest "MWB-log.txt"; otherwise it starts from the
            // current path.
            if (LogfileTextBox.Text == "")
            {
                SaveLogFileDialog.FileName = "MWB-log.txt";
            }
            else
            {
                SaveLogFileDialog.FileName = LogfileTextBox.Text;
            }
            DialogResult dr = SaveLogFileDialog.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                LogfileTextBox.Text = SaveLogFileDialog.FileName;
                // Re-evaluates enablement with the new non-empty path before ticking, and the tick
                // raises CheckedChanged, which may show the restart notice.
                UpdateStates();
                LoggingCheckBox.Checked = true;
            }
        }

        public EditSettings()
        {
            InitializeComponent();
            // Needed after InitializeComponent so the starting states match the loaded settings,
            // e.g. an empty LogFileName opens with the logging box disabled.
            UpdateStates();
        }

        private void LoggingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Only warns when logging goes from off to on against the settings as they were when
            // the dialog opened; the binding writes LogToFile on OnPropertyChanged, before this runs.
            if (LoggingCheckBox.Checked && !LogToFileWhenOpened)
            {
                MessageBox.Show("Please terminate and restart JalraLix to begin logging",
                "Notice", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            UpdateStates();
        }
        private void UpdateStates()
        {
            LoggingCheckBox.Enabled = (LogfileTextBox.Text != "");
            // With a path set but the box unchecked, the level control stays disabled.
            LogLevelCtrl.Enabled = LoggingCheckBox.Enabled && LoggingCheckBox.Checked;

            // Deleting history for all fields covers the edit summary field, so that box is locked
            // while this one is ticked.
            DeleteEditSummaryHistoryCheckBox.Enabled = !DeleteHistoryCheckBox.Checked;
            AutoLoadSettingsCheckBox.Enabled = SettingsFileTextbox.Text != "";
        }

        private void DeleteHistoryCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateStates();
        }

        private void SetAutoLoadFilnameButton_Click(object sender, EventArgs e)
        {
            // An empty path here opens the dialog with a blank name, with no default as the log
            // button has.
            OpenSettingsFileDialog.FileName = SettingsFileTextbox.Text;
            DialogResult dr = OpenSettingsFileDialog.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                SettingsFileTextbox.Text = OpenSettingsFileDialog.FileName;
                UpdateStates();
                AutoLoadSettingsCheckBox.Checked = true;
            }
        }
        /// <summary>
        /// Read by the caller after the dialog closes, because these values are not stored in the
        /// settings.
        /// </summary>
        public bool DeleteHistory { get { return DeleteHistoryCheckBox.Checked; } }
        public bool DeleteEditSummaryHistory { get { return DeleteEditSummaryHistoryCheckBox.Checked; } }
    }

}
