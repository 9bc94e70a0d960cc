/*
 * Builds the main window with its tray icon and restores the saved file groups and editor paths
 * into one FileGroupTab per group. It writes them all back whenever preferences are closed or the
 * window closes. Each tab page holds its group as Controls[0], the place that both loading and
 * AutoSave rely on. The Preferences singleton's text boxes are the only store of the editor paths,
 * so loading and saving read and write them directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace FileWatcher
{
    /// <summary>
    /// The main window: a tab with a FileGroupTab for each file group, above the log pane that
    /// Logger writes to. The groups and the editors set in Preferences are kept in
    /// FileWatcher.xml beside the exe.
    /// </summary>
    public class Form1 : Form
    {
        public static Form1 Instance;
        public static FolderDialogue s_FolderDialogue = new FolderDialogue();

        private System.ComponentModel.IContainer components = null;
        public NotifyIcon notifyIcon1;
        public RichTextBox textBox2;
        private TabControl tabControl1;

        public Form1()
        {
            // Instance points at the newest Form1; a second Form1 replaces it.
            Instance = this;
            InitializeComponent();

            if( File.Exists( SettingsPath ) )
            {
                XmlDocument settings = new XmlDocument();
                settings.Load( SettingsPath );
                Preferences.Instance.defaultEditorTextBox.Text = settings.DocumentElement["DefaultEditor"].InnerText;
                Preferences.Instance.backupEditorTextBox.Text = settings.DocumentElement["BackupEditor"].InnerText;
                // Each FileGroup element becomes a new tab; the file is expected to hold every
                // element that AutoSave writes.
                foreach( XmlNode node in settings.SelectNodes( "/FileWatcher/FileGroup" ) )
                {
                    FileGroupTab group = AddFileGroup();
                    group.Directories = ( from XmlNode directory in node.SelectNodes( "Directory" ) select directory.InnerText ).ToList();
                    group.ExtensionString = node["Extensions"].InnerText;
                    group.Delay = node["Delay"].InnerText;
                    group.ScriptPath = node["Script"].InnerText;
                }
            }
            // With no settings file, or one without groups, the window still starts with one empty
            // group.
            if( tabControl1.TabCount == 0 )
                AddFileGroup();
        }

        private static string SettingsPath
        {
            get
            {
                return Path.Combine( Application.StartupPath, "FileWatcher.xml" );
            }
        }

        private FileGroupTab AddFileGroup()
        {
            FileGroupTab group = new FileGroupTab();
            group.Dock = DockStyle.Fill;
            // Tabs are numbered from the current count, so the first is "Group 1" and a third one
            // added is "Group 3".
            TabPage page = new TabPage( "Group " + ( tabControl1.TabCount + 1 ) );
            page.Controls.Add( group );
            tabControl1.TabPages.Add( page );
            return group;
        }

        public void AutoSave()
        {
            // The file is rewritten from scratch each time, so a group removed from the tabs
            // disappears from it; element order within a group does not matter, because loading
            // picks elements by name.
            XmlTextWriter writer = new XmlTextWriter( SettingsPath, null );
            writer.Formatting = Formatting.Indented;
            writer.WriteStartElement( "FileWatcher" );
            writer.WriteElementString( "DefaultEditor", Preferences.Instance.defaultEditorTextBox.Text );
            writer.WriteElementString( "BackupEditor", Preferences.Instance.backupEditorTextBox.Text );
            foreach( TabPage page in tabControl1.TabPages )
            {
                FileGroupTab group = (FileGroupTab)page.Controls[0];
                writer.WriteStartElement( "FileGroup" );
                foreach( string directory in group.Directories )
                    writer.WriteElementString( "Directory", directory );
                writer.WriteElementString( "Extensions", group.ExtensionString );
                writer.WriteElementString( "Script", group.ScriptPath );
                writer.WriteElementString( "Delay", group.Delay );
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.Close();
        }

        private void Form1_KeyDown( object sender, KeyEventArgs e )
        {
            // KeyPreview is set, so Ctrl+P reaches the form even when a child control has focus;
            // the settings are saved however the dialog is closed.
            if( e.Control && e.KeyCode == Keys.P )
            {
                Preferences.Instance.ShowDialog( this );
                AutoSave();
            }
        }

        private void Form1_FormClosing( object sender, FormClosingEventArgs e )
        {
            AutoSave();
            // The tray icon is hidden so that it does not remain after the window closes.
            notifyIcon1.Visible = false;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
                components.Dispose();
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( Form1 ) );
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon( this.components );
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.textBox2 = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Icon = ( (System.Drawing.Icon)( resources.GetObject( "notifyIcon1.Icon" ) ) );
            this.notifyIcon1.Text = "FileWatcher";
            this.notifyIcon1.Visible = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point( 0, 0 );
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size( 684, 411 );
            this.tabControl1.TabIndex = 0;
            // 
            // textBox2
            // 
            this.textBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.textBox2.Location = new System.Drawing.Point( 0, 411 );
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size( 684, 150 );
            this.textBox2.TabIndex = 1;
            this.textBox2.Text = "";
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size( 684, 561 );
            this.Controls.Add( this.tabControl1 );
            this.Controls.Add( this.textBox2 );
            this.KeyPreview = true;
            this.Name = "Form1";
            this.Text = "FileWatcher";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.Form1_FormClosing );
            this.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Form1_KeyDown );
            this.ResumeLayout( false );
        }
    }

    /// <summary>
    /// The folder picker behind FileGroupTab's add button.
    /// </summary>
    public class FolderDialogue
    {
        private FolderBrowserDialog m_Dialog = new FolderBrowserDialog();

        public string FileName
        {
            get
            {
                return m_Dialog.SelectedPath;
            }
        }

        public bool ShowDialog()
        {
            return m_Dialog.ShowDialog() == DialogResult.OK;
        }
    }
}
