/*
 * Holds a single shared preferences dialog, created the first time the type is used, whose two
 * text boxes are read and written directly by other code.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FileWatcher
{
    /// <summary>
    /// The text editors that FileGroupTab's edit button opens a script in. Opened with Ctrl+P;
    /// Form1 keeps both editors with the file groups.
    /// </summary>
    public class Preferences : Form
    {
        /// <summary>
        /// The constructor is private, so this is the only instance.
        /// </summary>
        public static readonly Preferences Instance = new Preferences();

        public TextBox defaultEditorTextBox;
        public TextBox backupEditorTextBox;
        private Label label1;
        private Label label2;
        private Button okButton;

        private Preferences()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The default editor when that file exists, else the backup editor when it exists,
        /// else an empty string.
        /// </summary>
        public string GetDefaultEditor()
        {
            // For example, a missing default and an existing backup give the backup's path;
            // callers get "" when neither file exists.
            if( File.Exists( defaultEditorTextBox.Text ) )
                return defaultEditorTextBox.Text;
            if( File.Exists( backupEditorTextBox.Text ) )
                return backupEditorTextBox.Text;
            return "";
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.defaultEditorTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.backupEditorTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 12, 15 );
            this.label1.Name = "label1";
            this.label1.Text = "Default editor:";
            // 
            // defaultEditorTextBox
            // 
            this.defaultEditorTextBox.Location = new System.Drawing.Point( 110, 12 );
            this.defaultEditorTextBox.Name = "defaultEditorTextBox";
            this.defaultEditorTextBox.Size = new System.Drawing.Size( 300, 20 );
            this.defaultEditorTextBox.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 12, 41 );
            this.label2.Name = "label2";
            this.label2.Text = "Backup editor:";
            // 
            // backupEditorTextBox
            // 
            this.backupEditorTextBox.Location = new System.Drawing.Point( 110, 38 );
            this.backupEditorTextBox.Name = "backupEditorTextBox";
            this.backupEditorTextBox.Size = new System.Drawing.Size( 300, 20 );
            this.backupEditorTextBox.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point( 335, 70 );
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            // 
            // Preferences
            // 
            this.AcceptButton = this.okButton;
            this.ClientSize = new System.Drawing.Size( 422, 105 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.defaultEditorTextBox );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.backupEditorTextBox );
            this.Controls.Add( this.okButton );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Preferences";
            this.Text = "Preferences";
            this.ResumeLayout( false );
            this.PerformLayout();
        }
    }
}
