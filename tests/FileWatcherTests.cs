/*
 * Each test starts a fresh Form1 with no settings file, so it holds one empty group, and gets its
 * own scripts folder and watched folder; Dispose removes them, including the settings the test
 * made Form1 save. Tests set the group through its public properties or press its tool strip items
 * by name. They then check the log pane, the group's output box and the warning items. Runs counts
 * finished script runs from the log pane.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace FileWatcher
{
    /// <summary>
    /// The main program: Form1 and the FileGroupTab of its first group, with scripts beside the exe.
    /// </summary>
    public class FileWatcherTests : IDisposable
    {
        /// <summary>
        /// The script prints one line per changed file, the word changed followed by the file's
        /// full path, and returns True.
        /// </summary>
        const string Printer = "def process_updated_files(files):\n    for f in files:\n        print('changed ' + f)\n    return True\n";
        string scripts = Path.Combine( Application.StartupPath, "fwscripts" );
        string settings = Path.Combine( Application.StartupPath, "FileWatcher.xml" );
        string folder = Ui.NewFolder();
        Form1 form;
        FileGroupTab group;

        public FileWatcherTests()
        {
            // Lib and fwscripts are made beside the exe before Form1 is built; deleting
            // FileWatcher.xml first keeps earlier tests' groups from being loaded.
            Directory.CreateDirectory( Path.Combine( Application.StartupPath, "Lib" ) );
            Directory.CreateDirectory( scripts );
            File.Delete( settings );
            form = new Form1();
            form.Show();
            group = Group( form );
        }

        public void Dispose()
        {
            form.Dispose();
            File.Delete( settings );
            Directory.Delete( scripts, true );
            Directory.Delete( folder, true );
        }

        static FileGroupTab Group( Form1 form )
        {
            // The first group is the control on the first tab page, where Form1 puts it.
            return (FileGroupTab)Ui.Get<TabControl>( form, "tabControl1" ).TabPages[0].Controls[0];
        }

        string Script( string name, string code )
        {
            string path = Path.Combine( scripts, name );
            File.WriteAllText( path, code );
            return path;
        }

        ToolStripItem Item( string name )
        {
            return Ui.Get<ToolStripItem>( group, name );
        }

        void Touch( string name )
        {
            // Each file gets its own name as content, so touching an existing file still writes
            // it.
            File.WriteAllText( Path.Combine( folder, name ), name );
        }

        int Runs
        {
            get { return Regex.Matches( form.textBox2.Text, "Just finished running" ).Count; }
        }

        void WatchFolder( string delay, string code = Printer )
        {
            group.Directories = new List<string> { folder };
            group.ExtensionString = "*.txt";
            group.Delay = delay;
            group.ScriptPath = Script( "good.py", code );
        }

        [Fact]
        public void AddsAndRemovesWatchedFolders()
        {
            string other = Ui.NewFolder();
            foreach( string picked in new[] { folder, other } )
            {
                Ui.OnDialog( dialog => Ui.PickFolder( dialog, picked ) );
                Item( "toolStripButton5" ).PerformClick();
            }
            Assert.Equal( new[] { folder, other }, group.Directories );
            // Nothing is selected after +, so x removes nothing.
            Item( "toolStripButton6" ).PerformClick();
            Assert.Equal( new[] { folder, other }, group.Directories );
            Ui.Get<ListBox>( group, "foldersListBox" ).SetSelected( 0, true );
            Item( "toolStripButton6" ).PerformClick();
            Assert.Equal( new[] { other }, group.Directories );
            // Removing a folder saves the settings at once, without closing the form.
            Assert.DoesNotContain( folder, File.ReadAllText( settings ) );
            Assert.Contains( other, File.ReadAllText( settings ) );
        }

        [Fact]
        public void ExtensionsWatchEachFolderOrWarn()
        {
            group.Directories = new List<string> { folder };
            group.ExtensionString = "*.txt *.log";
            Assert.False( Item( "extensionWarning" ).Available );
            // Space-separated patterns give one watcher per pattern for the folder, two here; a
            // comma makes the string invalid and shows the warning.
            Assert.Equal( 2, Ui.Get<List<FileSystemWatcher>>( group, "m_FileWatchers" ).Count );
            group.ExtensionString = "*.txt, *.log";
            Assert.True( Item( "extensionWarning" ).Available );
        }

        [Fact]
        public void PicksAScriptStoredRelativeToTheExeAndLoadsIt()
        {
            string path = Script( "good.py", Printer );
            Ui.OnDialog( dialog =>
            {
                // The dialog's editable file-name box is found by its exact type and style, and
                // the absolute path is typed there.
                dialog.Controls.OfType<ComboBox>().First( box => box.GetType() == typeof( ComboBox ) && box.DropDownStyle == ComboBoxStyle.DropDown ).Text = path;
                Ui.Press( dialog, "Open" );
            } );
            Item( "toolStripButton1" ).PerformClick();
            // An absolute pick beside the exe is kept relative to it, as fwscripts plus good.py.
            Assert.Equal( "fwscripts" + Path.DirectorySeparatorChar + "good.py", group.ScriptPath );
            Assert.Contains( "Loaded and compiled 'good.py'", form.textBox2.Text );
            Assert.False( Item( "scriptWarning" ).Available );
        }

        [Fact]
        public void ABrokenScriptWarnsAndIsLogged()
        {
            group.ScriptPath = Path.Combine( scripts, "missing.py" );
            // Each bad script logs its own message as soon as the path is set.
            Assert.Contains( "missing.py' could not be found", form.textBox2.Text );
            group.ScriptPath = Script( "syntax.py", "def process_updated_files(files:\n" );
            Assert.Contains( "There is a syntax error in 'syntax.py'", form.textBox2.Text );
            group.ScriptPath = Script( "good.py", Printer );
            // A script that loads clears the warning, and the next broken one raises it again.
            Assert.False( Item( "scriptWarning" ).Available );
            group.ScriptPath = Script( "nofunction.py", "x = 1\n" );
            Assert.Contains( "'nofunction.py' is missing the function 'process_updated_files'", form.textBox2.Text );
            Assert.True( Item( "scriptWarning" ).Available );
        }

        [Fact]
        public void AChangedScriptLightsTheMonitorAndReloads()
        {
            string path = Script( "good.py", Printer );
            group.ScriptPath = path;
            Assert.False( Item( "scriptMonitorButton" ).Enabled );
            File.AppendAllText( path, "# edited\n" );
            // Editing the loaded script enables the monitor button; pressing it reloads, which
            // logs a second load and disables the button.
            Assert.True( Ui.Pump( () => Item( "scriptMonitorButton" ).Enabled ) );
            Item( "scriptMonitorButton" ).PerformClick();
            Assert.False( Item( "scriptMonitorButton" ).Enabled );
            Assert.Equal( 2, Regex.Matches( form.textBox2.Text, "Loaded and compiled 'good.py'" ).Count );
        }

        [Fact]
        public void RunsTheScriptOnceOnTheChangedFilesAfterTheDelay()
        {
            WatchFolder( "2s" );
            Touch( "a.txt" );
            Touch( "b.txt" );
            Touch( "c.log" );
            // The countdown label reaching 1s shows that the three touches started one two-second
            // delay.
            Assert.True( Ui.Pump( () => Item( "delayCountDownLabel" ).Text == "1s" ) );
            RichTextBox output = Ui.Get<RichTextBox>( group, "richTextBox1" );
            // One run covers both .txt files; c.log matches no pattern and is never passed to the
            // script.
            Assert.True( Ui.Pump( () => Runs == 1 ) );
            // The tip shows on the main window's thread, and closes by itself (Mono keeps it 10 s at least).
            Assert.True( Ui.Pump( () => Application.OpenForms.Cast<Form>().Any( tip => tip.Text.StartsWith( "Finished running" ) ) ) );
            // Twenty seconds are allowed for the tip to close by itself.
            Assert.True( Ui.Pump( () => !Application.OpenForms.Cast<Form>().Any( tip => tip.Text.StartsWith( "Finished running" ) ), 20000 ) );
            Assert.Contains( "changed " + Path.Combine( folder, "a.txt" ) + "\n", output.Text );
            Assert.Contains( "changed " + Path.Combine( folder, "b.txt" ) + "\n", output.Text );
            Assert.DoesNotContain( "c.log", output.Text );
            Assert.Equal( 1, Runs );
        }

        [Fact]
        public void AFileChangedWhileTheScriptRunsGoesToTheNextRun()
        {
            // The script changes b.txt as it runs on a.txt.
            WatchFolder( "2s", "import System\n" + Printer.Replace( "    return", "    if files[0].endswith('a.txt'):\n        System.IO.File.WriteAllText(files[0][:-5] + 'b.txt', 'b')\n        System.Threading.Thread.Sleep(1000)\n    return" ) );
            // files[0][:-5] drops a.txt, five characters, from the path, so the script writes
            // b.txt in the same folder and then sleeps a second while still running.
            Touch( "a.txt" );
            // The second run is the one for b.txt, which changed during the first.
            Assert.True( Ui.Pump( () => Runs == 2, 15000 ) );
            Assert.Contains( "changed " + Path.Combine( folder, "b.txt" ) + "\n", Ui.Get<RichTextBox>( group, "richTextBox1" ).Text );
        }

        [Fact]
        public void ABadOrZeroDelayWarns()
        {
            // A delay that cannot be read sets the warning's tip to Invalid delay, and zero gives
            // its own tip.
            group.Delay = "5x";
            Assert.True( Item( "toolStripLabel2" ).Available );
            Assert.Equal( "Invalid delay", Item( "toolStripLabel2" ).ToolTipText );
            group.Delay = "0s";
            Assert.Equal( "Cannot have a value of 0", Item( "toolStripLabel2" ).ToolTipText );
            group.Delay = "1m 30s";
            Assert.False( Item( "toolStripLabel2" ).Available );
            // 1m 30s is 60000 plus 30000 milliseconds, 90000; units may be written with or without
            // a space, as 2m30s gives 150000.
            Assert.Equal( 90000, Ui.Get<TimerPlus>( group, "m_Timer" ).Interval );
            group.Delay = "2m30s";
            Assert.Equal( 150000, Ui.Get<TimerPlus>( group, "m_Timer" ).Interval );
        }

        [Fact]
        public void EditOpensTheEditorSetInPreferences()
        {
            group.ScriptPath = Script( "good.py", Printer );
            // The editor script writes its first argument to a file named after itself with .out
            // added, so the test can see which path it was opened with.
            string editor = Script( "editor.sh", "#!/bin/sh\necho \"$1\" > \"$0.out\"\n" );
            Process.Start( "chmod", "+x " + editor ).WaitForExit();
            // The default editor names a missing file, so the backup is used.
            Preferences.Instance.defaultEditorTextBox.Text = Path.Combine( scripts, "none" );
            Preferences.Instance.backupEditorTextBox.Text = editor;
            Item( "toolStripButton7" ).PerformClick();
            Assert.True( Ui.Pump( () => File.Exists( editor + ".out" ) && File.ReadAllText( editor + ".out" ).Length > 0 ) );
            Assert.Equal( Path.Combine( scripts, "good.py" ), File.ReadAllText( editor + ".out" ).Trim() );
            Preferences.Instance.backupEditorTextBox.Text = "";
            string title = null;
            Ui.OnDialog( dialog => { title = dialog.Text; dialog.Close(); } );
            // With neither editor present, pressing edit shows a box titled Error.
            Item( "toolStripButton7" ).PerformClick();
            Assert.Equal( "Error", title );
        }

        [Fact]
        public void CtrlPOpensPreferences()
        {
            string title = null;
            Ui.OnDialog( dialog => { title = dialog.Text; dialog.Close(); } );
            // The private handler is called directly with Ctrl+P; the settings are also saved
            // after the dialog closes.
            Ui.Call( form, "Form1_KeyDown", form, new KeyEventArgs( Keys.Control | Keys.P ) );
            Assert.Equal( "Preferences", title );
        }

        [Fact]
        public void RestartDelaySettingRestartsTheCountdownOnEachChange()
        {
            TimerPlus timer = Ui.Get<TimerPlus>( group, "m_Timer" );
            WatchFolder( "3s" );
            foreach( bool restart in new[] { true, false } )
            {
                group.Settings.restartDelayCB.Checked = restart;
                int runs = Runs;
                Touch( "a.txt" );
                Ui.Wait( 1500 );
                Touch( "b.txt" );
                Ui.Wait( 300 );
                // With restart set, the countdown began again at b.txt, so about 3000 minus 300,
                // 2700 ms, remain; without it, it ran from a.txt, so about 3000 minus 1800, 1200
                // ms, remain.
                Assert.InRange( timer.TimeRemaining.TotalMilliseconds, restart ? 2000 : 0, restart ? 3000 : 1500 );
                // Each round waits for its run so that the next round starts from an idle timer.
                Assert.True( Ui.Pump( () => Runs == runs + 1 ) );
            }
        }

        [Fact]
        public void KeepsGroupsAndPreferencesAcrossARestart()
        {
            WatchFolder( "1m 30s" );
            group.ExtensionString = "*.txt *.log";
            Preferences.Instance.defaultEditorTextBox.Text = "/usr/bin/editor";
            Preferences.Instance.backupEditorTextBox.Text = "/bin/nano";
            form.Close();
            Assert.False( form.notifyIcon1.Visible );
            // The text box is cleared so that the check below proves the value came back from the
            // file, since Preferences is one shared instance.
            Preferences.Instance.defaultEditorTextBox.Text = "";
            using( Form1 again = new Form1() )
            {
                FileGroupTab restored = Group( again );
                Assert.Equal( new[] { folder }, restored.Directories );
                Assert.Empty( Ui.Get<ListBox>( restored, "foldersListBox" ).SelectedItems );
                Assert.Equal( "*.txt *.log", restored.ExtensionString );
                Assert.Equal( "1m 30s", restored.Delay );
                Assert.Equal( Path.Combine( scripts, "good.py" ), restored.ScriptPath );
                Assert.Contains( "Loaded and compiled 'good.py'", again.textBox2.Text );
                Assert.Equal( "/usr/bin/editor", Preferences.Instance.defaultEditorTextBox.Text );
                Assert.Equal( "/bin/nano", Preferences.Instance.backupEditorTextBox.Text );
            }
        }
    }
}
