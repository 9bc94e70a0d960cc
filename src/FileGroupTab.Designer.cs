using IronPython.Hosting;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;

namespace FileWatcher
{
    public partial class FileGroupTab : UserControl
    {
        #region Member Variables
        private EventRaisingStreamWriter m_LogStream = null;
        private EventRaisingStreamWriter m_ErrorStream = null;
        private MemoryStream m_MemoryStream = new MemoryStream();
        private BindingList<string> m_FolderList = new BindingList<string>();

        private List<FileSystemWatcher> m_FileWatchers = new List<FileSystemWatcher>();
        private List<string> m_UpdatedFiles = new System.Collections.Generic.List<string>();

        // compiled code
        private ScriptEngine pyEngine = null;
        private ScriptRuntime pyRuntime;
        private ScriptScope pyScope;

        private FileGroupSettings m_Settings;

        private TimerPlus m_Timer = new TimerPlus();
        private System.Timers.Timer m_TickCounter = new System.Timers.Timer();
        #endregion

        #region Member Functions
        public FileGroupTab()
        {
            InitializeComponent();

            m_Timer.Enabled = false;
            m_Timer.Elapsed += new System.Timers.ElapsedEventHandler( timer_Tick );

            m_TickCounter.Enabled = false;
            m_TickCounter.Elapsed += new System.Timers.ElapsedEventHandler( timer_TickCountdown );

            if( pyEngine == null )
            {
                // enable debugging errors
                var options = new Dictionary<string, object>();
                options.Add( "Debug", true );
                pyEngine = Python.CreateEngine( options );
                pyScope = pyEngine.CreateScope();

                // now redirect output so that we can see what's printed
                m_LogStream = new EventRaisingStreamWriter( m_MemoryStream );
                m_LogStream.StringWritten += script_StringWritten;
                pyEngine.Runtime.IO.SetOutput( m_LogStream.EventStream, m_LogStream );

                m_ErrorStream = new EventRaisingStreamWriter( m_MemoryStream );
                m_ErrorStream.StringWritten += script_ErrorStringWritten;
                pyEngine.Runtime.IO.SetErrorOutput( m_ErrorStream.EventStream, m_ErrorStream );
            }

            foldersListBox.DataSource = m_FolderList;

            m_FolderList.ListChanged += foldersListBox_ListChanged;

            toolStripTextBox1_TextChanged( this, null );
        }

        public List<string> GetPaths()
        {
            List<string> temp = new List<string>();
            foreach ( string str in foldersListBox.Items )
                temp.Add( str );
            return temp;
        }

        public bool AreExtenionsValid()
        {
            return regexExtensions.Matches( FileExtensionsToolBox.Text ).Count != 0;
        }


        static Regex regexExtensions = new Regex( @"^([a-zA-Z0-9_]*\*?[a-zA-Z0-9_]*(\.(\*|[a-zA-Z0-9]+))\s?)+$" );
        static Regex regexMS = new Regex( @"^\d+ms$" );
        static Regex regexS = new Regex( @"^\d+s$" );
        static Regex regexM = new Regex( @"^\d+m$" );
        static Regex regexH = new Regex( @"^\d+h$" );
        static Regex regexTime = new Regex( @"^(\d+(ms|s|m|h)\s?)+$" );

        static Regex regexAbsolutePath = new Regex( @"^[a-zA-Z]\:\\$" );
        static Regex regexNetworkPath = new Regex( @"^\\\\$" );

        #region UI Accessors
        public string ExtensionString
        {
            get
            {
                return FileExtensionsToolBox.Text;
            }
            set
            {
                FileExtensionsToolBox.Text = value;
            }
        }
        public string[] Extensions
        {
            get
            {
                return FileExtensionsToolBox.Text.Split( ' ' );
            }
            set
            {
                FileExtensionsToolBox.Text = string.Join( " ", value );
            }
        }

        public string ScriptPath
        {
            get
            {
                return scriptPathTextBox.Text;
            }
            set
            {
                scriptPathTextBox.Text = value;
            }
        }

        public string GetScriptAbsolutePath()
        {
            // Local path test
            bool isLocalPath = regexAbsolutePath.Matches( ScriptPath ).Count > 0;

            // Network path test
            bool isNetworkPath = regexNetworkPath.Matches( ScriptPath ).Count > 0;

            if( isLocalPath == false && isNetworkPath == false )
            {
                var executableFile = new FileInfo( Application.ExecutablePath );
                string exeDir = executableFile.DirectoryName;
                return Path.GetFullPath( Path.Combine( exeDir, ScriptPath ) );
            }

            return ScriptPath;
        }

        public string Delay
        {
            get
            {
                return toolStripTextBox1.Text;
            }
            set
            {
                toolStripTextBox1.Text = value;
            }
        }

        public FileGroupSettings Settings
        {
            get
            {
                if( m_Settings == null || m_Settings.IsDisposed == true )
                    m_Settings = new FileGroupSettings();
                return m_Settings;
            }
        }

        #endregion
        public List<string> Directories
        {
            get
            {
                return ( from string item in m_FolderList select item ).ToList();
            }
            set
            {
                m_FolderList.Clear();

                // In .Net 3.5 removing individual items from a databound list causes the list to break.
                // Removing all of items at once works.
                foldersListBox.DataSource = null;
                foldersListBox.SelectionMode = SelectionMode.None;
                foreach( string str in value )
                    m_FolderList.Add( str );
                foldersListBox.SelectionMode = SelectionMode.MultiExtended;
                foldersListBox.DataSource = m_FolderList;
                foldersListBox.ClearSelected();
            }
        }

        public static string GetPythonDir()
        {
            string IRON_PYTHON_PATH = @"C:\Program Files (x86)\IronPython 2.7";
            bool isIronPythonInstalled = Directory.Exists( IRON_PYTHON_PATH );

            return isIronPythonInstalled ? IRON_PYTHON_PATH : new FileInfo( Application.ExecutablePath ).DirectoryName;
        }

        bool CompileSourceAndExecute()
        {
            string strPythonHeader = "";

            string pythonLocation = GetPythonDir();
            if( pythonLocation == null )
            {
                scriptWarning.Visible = true;
                scriptWarning.ToolTipText = "Could not find your Python path, try adding it to your system PATH and try again.";
                Logger.LogError( "Could not find your Python path, try adding it to your system PATH and try again." );
                return false;
            }

            string libFolder = Path.Combine( pythonLocation, "Lib" );
            if( Directory.Exists( libFolder ) == true )
            {
                strPythonHeader += "import sys" + Environment.NewLine +
                    "if '" + libFolder + "' not in sys.path:  sys.path.append('" + libFolder + "')" + Environment.NewLine;
            }
            else
            {
                scriptWarning.Visible = true;
                scriptWarning.ToolTipText = "Could not find your Python Lib path in '" + libFolder + "'. Good luck.";
                Logger.LogError( "Could not find your Python Lib path in '" + libFolder + "'. Good luck." );
                return false;
            }

            // first, create a scope and load our boilerplate header for setting up sys path
            try
            {
                pyScope = pyEngine.CreateScope();
                pyEngine.Execute( strPythonHeader.Replace( @"\", @"\\" ), pyScope );
                pyEngine.ExecuteFile( GetScriptAbsolutePath(), pyScope );
            }
            catch( Exception exc )
            {
                if( exc is Microsoft.Scripting.SyntaxErrorException )
                {
                    scriptWarning.Visible = true;
                    scriptWarning.ToolTipText = "There is a syntax error: '" + exc.Message + "' on line " + (exc as SyntaxErrorException).Line;
                    Logger.LogError( "There is a syntax error in '" + Path.GetFileName( this.ScriptPath ) + "': " + exc.Message + "' on line " + (exc as SyntaxErrorException).Line );
                }
                else if( exc is System.Reflection.TargetInvocationException )
                {
                    scriptWarning.Visible = true;
                    scriptWarning.ToolTipText = "There is an invokation error: '" + exc.Message + "'" + Environment.NewLine + exc.StackTrace;
                    Logger.LogError( "There is an invokation error in '" + Path.GetFileName( this.ScriptPath ) + "': " + exc.Message + "'" + Environment.NewLine + exc.StackTrace );
                }
                else if( exc is System.ArgumentException )
                {
                    scriptWarning.Visible = true;
                    scriptWarning.ToolTipText = "There is an argument error: '" + exc.Message + "'" + Environment.NewLine + exc.StackTrace;
                    Logger.LogError( "There is an argument error in '" + Path.GetFileName( this.ScriptPath ) + "': " + exc.Message + "'" + Environment.NewLine + exc.StackTrace );
                }
                else if( exc is IronPython.Runtime.Exceptions.ImportException )
                {
                    scriptWarning.Visible = true;
                    scriptWarning.ToolTipText = "There is an import error: '" + exc.Message + "'" + Environment.NewLine + exc.StackTrace;
                    Logger.LogError( "There is an import error in '" + Path.GetFileName( this.ScriptPath ) + "': " + exc.Message + "'" + Environment.NewLine + exc.StackTrace );
                }
                else
                {
                    scriptWarning.Visible = true;
                    scriptWarning.ToolTipText = "There is an unknown error: '" + exc.Message + "'" + Environment.NewLine + exc.StackTrace;
                    Logger.LogError( "There is an unknown error in '" + Path.GetFileName( this.ScriptPath ) + "': " + exc.Message + "'" + Environment.NewLine + exc.StackTrace );
                }

                return false;
            }

            // get our entry point
            try
            {
                pyScope.GetVariable<Func<List<string>, bool>>( "process_updated_files" );
            }
            catch( MissingMemberException )
            {
                scriptWarning.Visible = true;
                scriptWarning.ToolTipText = "The function 'process_updated_files' is missing, it accepts a list of files.";
                Logger.LogError( "'" + Path.GetFileName( this.ScriptPath ) + "' is missing the function 'process_updated_files', which accepts a list of files. " );
                return false;
            }

            // Success
            Logger.Log( "Loaded and compiled '" + Path.GetFileName( this.ScriptPath ) + "'" );

            SetInterval();
            return true;
        }

        private void toolStripButton5_Click( object sender, EventArgs e )
        {

        }

        private void toolStripButton7_Click( object sender, EventArgs e )
        {

        }

        public void AddWatchPath( string path )
        {
            // In .Net 3.5 removing individual items from a databound list causes the list to break.
            foldersListBox.DataSource = null;
            foldersListBox.SelectionMode = SelectionMode.None;

            m_FolderList.Add( path );

            foldersListBox.SelectionMode = SelectionMode.MultiExtended;
            foldersListBox.DataSource = m_FolderList;
            foldersListBox.ClearSelected();
        }

        public void RemoveWatchPath( string path )
        {
            // In .Net 3.5 removing individual items from a databound list causes the list to break.
            foldersListBox.DataSource = null;
            foldersListBox.SelectionMode = SelectionMode.None;

            m_FolderList.Remove( path );

            foldersListBox.SelectionMode = SelectionMode.MultiExtended;
            foldersListBox.DataSource = m_FolderList;
            // Binding selects the first folder, which the remove loop would then take as selected.
            foldersListBox.ClearSelected();
        }

        private void toolStripButton5_Click_1( object sender, EventArgs e )
        {
            if( Form1.s_FolderDialogue.ShowDialog() )
            {
                AddWatchPath( Form1.s_FolderDialogue.FileName );
                Form1.Instance.AutoSave();
            }
        }

        private void toolStripButton6_Click( object sender, EventArgs e )
        {
            while( foldersListBox.SelectedItems.Count > 0 )
            {
                RemoveWatchPath( foldersListBox.SelectedItems[0] as string );
            }
            Form1.Instance.AutoSave();
        }

        private void toolStripButton7_Click_1( object sender, EventArgs e )
        {
            Process myProcess = new Process();

            myProcess.StartInfo.FileName = Preferences.Instance.GetDefaultEditor();

            if( string.IsNullOrEmpty( myProcess.StartInfo.FileName ) )
            {
                MessageBox.Show( "Your selected default and backup text editors cannot be found, please open up preferences ( Ctrl + P ) and select an editor that can be found on the local computer.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
                return;
            }

            myProcess.StartInfo.Arguments = "\"" + GetScriptAbsolutePath() + "\"";
            myProcess.Start();
            myProcess.Dispose();
        }

        private void FileExtensionsToolBox_TextChanged( object sender, EventArgs e )
        {
            bool matches = regexExtensions.IsMatch( FileExtensionsToolBox.Text );
            extensionWarning.Visible = !( matches );

            UpdateFileWatchers();
        }

        private void openFileDialog1_FileOk( object sender, System.ComponentModel.CancelEventArgs e )
        {

        }

        private void toolStripButton1_Click( object sender, EventArgs e )
        {
            openFileDialog1.InitialDirectory = Path.GetDirectoryName( GetScriptAbsolutePath() );
            openFileDialog1.FileName = Path.GetFileName( ScriptPath );
            if( openFileDialog1.ShowDialog() == DialogResult.OK )
            {
                // Convert to relative path
                scriptPathTextBox.Text = Utils.MakeRelativePath( Path.GetDirectoryName( Application.ExecutablePath ), openFileDialog1.FileName );
                LoadScript();
            }
        }
        #endregion

        private delegate void SetStringCallback( string str );

        private void toolStripButton2_Click( object sender, EventArgs e )
        {
            Settings.ShowDialog( this );
        }

        public void SetDelayCountDownText( string str )
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if( this.toolStrip.InvokeRequired )
            {
                SetStringCallback d = new SetStringCallback( SetDelayCountDownText );
                this.Invoke( d, new object[] { str } );
            }
            else
            {
                this.delayCountDownLabel.Text = str;
            }
        }

        #region Script Log
        private delegate void SetTextCallback( object sender, MyEvtArgs<string> e );
        void script_StringWritten( object sender, MyEvtArgs<string> e )
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if( this.richTextBox1.InvokeRequired )
            {
                SetTextCallback d = new SetTextCallback( script_StringWritten );
                this.Invoke( d, new object[] { sender, e } );
            }
            else
            {
                this.richTextBox1.AppendText( e.Value, Color.Black );
                this.richTextBox1.SelectionStart = this.richTextBox1.Text.Length;
                this.richTextBox1.ScrollToCaret();
            }
        }

        void script_ErrorStringWritten( object sender, MyEvtArgs<string> e )
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if( this.richTextBox1.InvokeRequired )
            {
                SetTextCallback d = new SetTextCallback( script_ErrorStringWritten );
                this.Invoke( d, new object[] { sender, e } );
            }
            else
            {
                this.richTextBox1.AppendText( e.Value, Color.Maroon );
                this.richTextBox1.SelectionStart = this.richTextBox1.Text.Length;
                this.richTextBox1.ScrollToCaret();
            }
        }
        #endregion

        private void fileSystemWatcher1_Changed( object sender, FileSystemEventArgs e )
        {
            try
            {
                // ignore changes inside a directory
                if( ( File.GetAttributes( e.FullPath ) & FileAttributes.Directory ) == FileAttributes.Directory )
                    return;
            }
            catch( FileNotFoundException )
            {
                // Do nothing
                return;
            }

            // If the timer is currently enabled we don't want to start it over again
            if( m_Timer.Enabled == false || Settings.restartDelayCB.Checked == true )
            {
                // Stop and disable
                m_Timer.Stop();
                m_TickCounter.Stop();

                m_Timer.Enabled = false;
                m_TickCounter.Enabled = false;

                SetInterval();

                // Restart and Enable
                m_Timer.Enabled = true;
                m_TickCounter.Enabled = true;

                m_Timer.Start();
                m_TickCounter.Start();
            }


            if( Settings.stopScriptCB.Checked == true )
                scriptWorker.CancelAsync();

            var executableFile = new FileInfo( Application.ExecutablePath );
            var exeDir = executableFile.DirectoryName;
            var modifiedFile = Path.Combine( exeDir, e.FullPath );
            lock( m_UpdatedFiles )
                if( !m_UpdatedFiles.Contains( modifiedFile ) ) 
                    m_UpdatedFiles.Add( modifiedFile );
        }

        private void scriptPathTextBox_TextChanged( object sender, EventArgs e )
        {
            LoadScript();
        }

        void UpdateFileWatchers()
        {
            if( !AreExtenionsValid() )
                return;

            // dispose of everything
            foreach( FileSystemWatcher watcher in m_FileWatchers )
                watcher.Dispose();
            m_FileWatchers.Clear();

            var executableFile = new FileInfo( System.Windows.Forms.Application.ExecutablePath );
            var exeDir = executableFile.DirectoryName;
            foreach( string directory in Directories )
            {
                string path = Path.Combine( exeDir, directory );
                foreach( string ext in Extensions )
                {
                    if( !Directory.Exists( path ) )
                        continue;
                    
                    FileSystemWatcher watcher = new FileSystemWatcher();
                    watcher.Path = path;
                    watcher.Filter = ext;
                    watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;

                    // Add event handlers.
                    watcher.Created += fileSystemWatcher1_Changed;
                    watcher.Changed += fileSystemWatcher1_Changed;
                    watcher.Renamed += new RenamedEventHandler( fileSystemWatcher1_Changed );
                    watcher.Deleted += fileSystemWatcher1_Changed;
                    watcher.EnableRaisingEvents = true;
                    watcher.IncludeSubdirectories = true;

                    m_FileWatchers.Add( watcher );
                }
            }
        }

        private void foldersListBox_ListChanged( object sender, ListChangedEventArgs e )
        {
            switch( e.ListChangedType )
            {
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemMoved:
                case ListChangedType.ItemChanged:
                    {
                        UpdateFileWatchers();
                        break;
                    }
            }
        }

        private void timer_Tick( object sender, EventArgs e )
        {
            SetDelayCountDownText( "--ms" );
            m_Timer.Stop();
            m_Timer.Enabled = false;
            m_TickCounter.Stop();
            m_TickCounter.Enabled = false;

            Form1.Instance.BeginInvoke( (MethodInvoker)( () => Form1.Instance.notifyIcon1.ShowBalloonTip( 1000, "Script Running", "Running '" + ScriptPath + "'", System.Windows.Forms.ToolTipIcon.Info ) ) );

            // the files changed from here on go to the next run
            List<string> updatedFiles;
            lock( m_UpdatedFiles )
            {
                updatedFiles = new List<string>( m_UpdatedFiles );
                m_UpdatedFiles.Clear();
            }

            // call our function
            try
            {
                var processUpdatedFiles = pyScope.GetVariable<Func<List<string>, bool>>( "process_updated_files" );
                processUpdatedFiles( updatedFiles );
                Logger.Log( "Just finished running '" + ScriptPath + "'" );
                Form1.Instance.BeginInvoke( (MethodInvoker)( () => Form1.Instance.notifyIcon1.ShowBalloonTip( 500, "Script Ran", "Finished running '" + ScriptPath + "'", System.Windows.Forms.ToolTipIcon.Info ) ) );
            }
            catch( Exception exc )
            {
                // keep the files for the next run
                lock( m_UpdatedFiles )
                    m_UpdatedFiles.InsertRange( 0, updatedFiles.Except( m_UpdatedFiles ).ToList() );
                Logger.LogError( "'" + ScriptPath + "' finished running with errors" );
                Form1.Instance.BeginInvoke( (MethodInvoker)( () => Form1.Instance.notifyIcon1.ShowBalloonTip( 500, "Script Error", "'" + ScriptPath + "' finished running with errors", System.Windows.Forms.ToolTipIcon.Error ) ) );
                if( exc is IronPython.Runtime.Exceptions.ImportException )
                    Logger.Log( "Import exception in '" + ScriptPath + "':" + exc.Message + Environment.NewLine + exc.StackTrace + Environment.NewLine + exc.TargetSite );
                else if( exc is MissingMemberException )
                    Logger.Log( "Missing member exception in '" + ScriptPath + "':" + exc.Message + Environment.NewLine + exc.StackTrace + Environment.NewLine + exc.TargetSite );
                else
                    if( exc is DirectoryNotFoundException )
                        Logger.Log( "Directory not found exception in '" + ScriptPath + "':" + exc.Message + Environment.NewLine + exc.StackTrace + Environment.NewLine + exc.TargetSite );
                    else
                        if( exc is ArgumentException )
                            Logger.Log( "Directory not found exception in '" + ScriptPath + "':" + exc.Message + Environment.NewLine + exc.StackTrace + Environment.NewLine + exc.TargetSite );
                        else
                            Logger.Log( "Error running '" + ScriptPath + "':" + exc.Message + Environment.NewLine + exc.StackTrace );
            }

            SetInterval();
        }

        private void timer_TickCountdown( object sender, EventArgs e )
        {
            string str = "";
            double duration = m_Timer.TimeRemaining.TotalMilliseconds;
            int h = 0;
            while( duration > 3600000 )
            {
                duration -= 3600000;
                ++h;
            }
            int m = 0;
            while( duration > 60000 )
            {
                duration -= 60000;
                ++m;
            }
            int s = 0;
            while( duration > 1000 )
            {
                duration -= 1000;
                ++s;
            }
            if( duration > 0 )
                ++s;

            if( h > 0 )
                str += h + "h";
            if( m > 0 )
                str += ( str.Length > 0 ? " " : "" ) + m + "m";
            if( s > 0 )
                str += ( str.Length > 0 ? " " : "" ) + s + "s";

            SetDelayCountDownText( str );
        }

        bool SetInterval()
        {
            // the toolbar may only be touched on its own thread
            if( this.toolStrip.InvokeRequired )
                return (bool)this.Invoke( new Func<bool>( SetInterval ) );

            if( m_Timer.Enabled )
                return false;

            bool matches = regexTime.IsMatch( toolStripTextBox1.Text );
            toolStripLabel2.Visible = !( matches );
            toolStripLabel2.ToolTipText = "Invalid delay";

            if( matches )
            {
                int dur = 0;

                var list = from Match unit in Regex.Matches( toolStripTextBox1.Text, @"\d+(ms|s|m|h)" ) select unit.Value;
                foreach( var item in list )
                {
                    if( regexMS.IsMatch( item ) )
                        dur += Convert.ToInt32( Regex.Match( item, @"\d+" ).Value );
                    else
                        if( regexS.IsMatch( item ) )
                            dur += Convert.ToInt32( Regex.Match( item, @"\d+" ).Value ) * 1000;
                        else
                            if( regexM.IsMatch( item ) )
                                dur += Convert.ToInt32( Regex.Match( item, @"\d+" ).Value ) * 1000 * 60;
                            else
                                if( regexH.IsMatch( item ) )
                                    dur += Convert.ToInt32( Regex.Match( item, @"\d+" ).Value ) * 1000 * 60 * 60;
                                else
                                    throw new System.Exception( "Unexpected format" );
                }

                if( dur != 0 )
                {
                    m_Timer.Interval = dur;
                    m_TickCounter.Interval = 1000;

                    return true;
                }
                else
                {
                    toolStripLabel2.Visible = true;
                    toolStripLabel2.ToolTipText = "Cannot have a value of 0";
                }

            }
            return false;
        }

        private void toolStripTextBox1_TextChanged( object sender, EventArgs e )
        {
            SetInterval();
        }

        public void ToggleScriptUpdate( bool enabled )
        {
            if( enabled )
            {
                scriptMonitorButton.Image = global::FileWatcher.Properties.Resources.drop_box;
                scriptMonitorButton.Enabled = true;
                scriptMonitorButton.ToolTipText = "Script updated, press to reload it";
            }
            else
            {
                scriptMonitorButton.Image = global::FileWatcher.Properties.Resources.block;
                scriptMonitorButton.Enabled = false;
                scriptMonitorButton.ToolTipText = "Script Monitor (when script is updated check here to reload script)";
            }
        }

        public bool LoadScript()
        {
            ToggleScriptUpdate( false );

            string scriptFullPath = GetScriptAbsolutePath();

            // return out if script doesn't exist
            if( !File.Exists( scriptFullPath ) )
            {
                scriptWatcher1.EnableRaisingEvents = false;
                scriptWarning.Visible = true;
                scriptWarning.ToolTipText = "The source file '" + scriptFullPath + "' could not be found.";
                Logger.Log( "The source file '" + scriptFullPath + "' could not be found." );
                return false;
            }
            else
            {
                var file = new FileInfo( scriptFullPath );
                scriptWatcher1.Path = file.DirectoryName;
                scriptWatcher1.Filter = Path.GetFileName( scriptFullPath );
                scriptWatcher1.Changed += scriptWatcher1_Changed;
                scriptWatcher1.EnableRaisingEvents = true;
            }

            if( !CompileSourceAndExecute() )
                return false;
            else
            {
                scriptWarning.Visible = false;
                scriptWarning.ToolTipText = "";
            }

            return true;
        }

        private void scriptWatcher1_Changed( object sender, FileSystemEventArgs e )
        {
            ToggleScriptUpdate( true );
        }

        private void backgroundWorker1_DoWork( object sender, DoWorkEventArgs e )
        {
        }

        private void scriptMonitorButton_Click( object sender, EventArgs e )
        {
            LoadScript();
        }
    }
}
