/*
 * A fixed-size dialog whose two public check boxes are read directly by other code; OK closes it
 * with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace FileWatcher
{
    /// <summary>
    /// A file group's settings, read by FileGroupTab when a watched file changes.
    /// </summary>
    public class FileGroupSettings : Form
    {
        public CheckBox restartDelayCB;
        public CheckBox stopScriptCB;
        private Button okButton;

        public FileGroupSettings()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.restartDelayCB = new System.Windows.Forms.CheckBox();
            this.stopScriptCB = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // restartDelayCB
            // 
            this.restartDelayCB.AutoSize = true;
            this.restartDelayCB.Location = new System.Drawing.Point( 12, 12 );
            this.restartDelayCB.Name = "restartDelayCB";
            this.restartDelayCB.TabIndex = 0;
            this.restartDelayCB.Text = "Restart the delay on each change";
            // 
            // stopScriptCB
            // 
            this.stopScriptCB.AutoSize = true;
            this.stopScriptCB.Location = new System.Drawing.Point( 12, 38 );
            this.stopScriptCB.Name = "stopScriptCB";
            this.stopScriptCB.TabIndex = 1;
            this.stopScriptCB.Text = "Stop the running script on a change";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point( 197, 70 );
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            // 
            // FileGroupSettings
            // 
            this.AcceptButton = this.okButton;
            this.ClientSize = new System.Drawing.Size( 284, 105 );
            this.Controls.Add( this.restartDelayCB );
            this.Controls.Add( this.stopScriptCB );
            this.Controls.Add( this.okButton );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FileGroupSettings";
            this.Text = "File Group Settings";
            this.ResumeLayout( false );
            this.PerformLayout();
        }
    }
}
