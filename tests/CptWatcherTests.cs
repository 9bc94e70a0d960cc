/*
 * Each test gets a fresh folder with two value files and a config.xml naming it, and starts with
 * no events log; xUnit builds a new instance per test, and Dispose removes these again.
 * StartWatching drives the form's own path box and Start button, and tests that start watching
 * switch the watcher's events off before the form is disposed. Lower values raise message boxes,
 * which AssertReported closes while it waits for the log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FileWatcher
{
    /// <summary>
    /// The .cpt value watcher, class FileWatcher, on a folder holding a.cpt ("10") and b.cpt ("7").
    /// </summary>
    public class CptWatcherTests : IDisposable
    {
        string folder = Ui.NewFolder();
        string config = Path.Combine( Application.StartupPath, "config.xml" );
        string eventsLog = Path.Combine( Application.StartupPath, "EventsLog.txt" );

        public CptWatcherTests()
        {
            File.WriteAllText( Path.Combine( folder, "a.cpt" ), "10\n" );
            File.WriteAllText( Path.Combine( folder, "b.cpt" ), "7\n" );
            SaveConfig( folder );
            // Deleting the log first means that every text a test looks for was written during
            // that test.
            File.Delete( eventsLog );
        }

        public void Dispose()
        {
            File.Delete( config );
            File.Delete( eventsLog );
            Directory.Delete( folder, true );
        }

        void SaveConfig( string path )
        {
            // config.xml beside the exe is the file the watcher reads its start-up folder from and
            // writes on close, as the loading and closing tests show.
            File.WriteAllText( config, "<?xml version=\"1.0\"?><AppSettings><PathToWatch>" + path + "</PathToWatch></AppSettings>" );
        }

        FileWatcher StartWatching()
        {
            FileWatcher watcher = new FileWatcher();
            watcher.Show();
            Ui.Get<TextBox>( watcher, "tbPathToWatch" ).Text = folder;
            Ui.Get<Button>( watcher, "bnStartWatcher" ).PerformClick();
            return watcher;
        }

        /// <summary>
        /// Writes the value over the file's first line without emptying the file first, as an
        /// emptied file would be read, and reported, as the value "".
        /// </summary>
        void WriteValue( string name, string value )
        {
            // FileMode.Open keeps the old bytes past the write: writing 9 and a newline over 10
            // and a newline leaves 9 followed by two newlines, whose first line is still 9.
            using( StreamWriter writer = new StreamWriter( new FileStream( Path.Combine( folder, name ), FileMode.Open ) ) )
                writer.Write( value + "\n" );
        }

        [Fact]
        public void LoadsTheValuesOfTheSavedFolderAtStart()
        {
            using( FileWatcher watcher = new FileWatcher() )
            {
                Assert.Equal( folder, Ui.Get<TextBox>( watcher, "tbPathToWatch" ).Text );
                var values = Ui.Get<Dictionary<string, string>>( watcher, "SharedValues" );
                Assert.Equal( "10", values["a.cpt"] );
                Assert.Equal( "7", values["b.cpt"] );
            }
        }

        [Fact]
        public void BrowsePutsThePickedFolderInThePath()
        {
            string other = Ui.NewFolder();
            using( FileWatcher watcher = new FileWatcher() )
            {
                watcher.Show();
                Ui.OnDialog( dialog => Ui.PickFolder( dialog, other ) );
                Ui.Get<Button>( watcher, "bnBrowseForFile" ).PerformClick();
                Assert.Equal( other, Ui.Get<TextBox>( watcher, "tbPathToWatch" ).Text );
            }
        }

        [Fact]
        public void StartRecordsAHigherValue()
        {
            // Start compares with the watched folder's values, not with those of the saved folder.
            string saved = Ui.NewFolder();
            // The saved folder's a.cpt holds 20, so 12 would be a drop there but is a rise from
            // the watched folder's 10.
            File.WriteAllText( Path.Combine( saved, "a.cpt" ), "20\n" );
            SaveConfig( saved );
            using( FileWatcher watcher = StartWatching() )
            {
                // Start is disabled once watching has begun.
                Assert.False( Ui.Get<Button>( watcher, "bnStartWatcher" ).Enabled );
                WriteValue( "a.cpt", "12" );
                Assert.True( Ui.Pump( () => Ui.ReadText( eventsLog ).Contains( "a.cpt: Modified-Value= [12]Old-Value= [10]" ) ) );
                Assert.DoesNotContain( "ERROR", Ui.ReadText( eventsLog ) );
                // Events are switched off before the using block disposes the watcher.
                watcher.MyWatcher.EnableRaisingEvents = false;
            }
        }

        /// <summary>
        /// Waits for the report of a lower value in the log. Each report waits for its message box,
        /// shown on the watcher's thread, to close; meanwhile this thread handles no messages.
        /// </summary>
        void AssertReported( FileWatcher watcher, string report )
        {
            var messages = new List<Form>();
            Assert.True( Ui.Pump( () =>
            {
                // Each open error box is closed once, on its own thread through BeginInvoke, and
                // remembered so that it is not closed again.
                foreach( Form message in Application.OpenForms.Cast<Form>().Where( form => form.Text == "FileWatcher Error" ).Except( messages ).ToList() )
                {
                    messages.Add( message );
                    message.BeginInvoke( (MethodInvoker)message.Close );
                }
                return Ui.ReadText( eventsLog ).Contains( "a.cpt: ERROR new value too low " + report );
            }, 10000, false ), Ui.ReadText( eventsLog ) );
            watcher.MyWatcher.EnableRaisingEvents = false;
            // At least one error box must have been shown for the report.
            Assert.NotEmpty( messages );
        }

        [Fact]
        public void ReportsALowerValue()
        {
            using( FileWatcher watcher = StartWatching() )
            {
                WriteValue( "a.cpt", "9" );
                AssertReported( watcher, "Modified-Value= [9] Old-Value= [10]" );
            }
        }

        [Fact]
        public void AFileDeletedWhileItIsReadReadsAsEmpty()
        {
            using( FileWatcher watcher = StartWatching() )
            {
                // The writer shuts out readers until the file is deleted, by a program outside
                // Mono's sharing rules.
                using( FileStream writer = new FileStream( Path.Combine( folder, "a.cpt" ), FileMode.Open, FileAccess.Write, FileShare.None ) )
                {
                    // One byte over the 1 of 10 changes the file to 90 and a newline while no
                    // reader can open it.
                    writer.Write( new byte[] { (byte)'9' }, 0, 1 );
                    writer.Flush();
                    // The file stays shut for half a second before it is deleted from outside this
                    // process.
                    Ui.Wait( 500 );
                    Process.Start( "rm", Path.Combine( folder, "a.cpt" ) ).WaitForExit();
                }
                // The old value 10 comes from Start; the new one is empty because the file is gone
                // when it is read.
                AssertReported( watcher, "Modified-Value= [] Old-Value= [10]" );
            }
        }

        [Fact]
        public void StartOnAMissingFolderCanBeRetried()
        {
            using( FileWatcher watcher = new FileWatcher() )
            {
                watcher.Show();
                Ui.Get<TextBox>( watcher, "tbPathToWatch" ).Text = Path.Combine( folder, "missing" );
                Ui.Get<Button>( watcher, "bnStartWatcher" ).PerformClick();
                // A failed start leaves Start enabled, so the same form can try again with a
                // folder that exists.
                Assert.True( Ui.Get<Button>( watcher, "bnStartWatcher" ).Enabled );
                Ui.Get<TextBox>( watcher, "tbPathToWatch" ).Text = folder;
                Ui.Get<Button>( watcher, "bnStartWatcher" ).PerformClick();
                Assert.True( watcher.MyWatcher.EnableRaisingEvents );
                watcher.MyWatcher.EnableRaisingEvents = false;
            }
        }

        [Fact]
        public void AnUnknownFolderAtStartShowsAnError()
        {
            SaveConfig( Path.Combine( folder, "missing" ) );
            string title = null;
            // The handler records the box's title and closes it so that the constructor can
            // finish.
            Ui.OnDialog( dialog => { title = dialog.Text; dialog.Close(); } );
            // Constructing the watcher is enough, because it loads the saved folder at once.
            new FileWatcher().Dispose();
            Assert.Equal( "FileWatcher Error", title );
            Assert.Contains( "ERROR File to watch does not exist", File.ReadAllText( eventsLog ) );
        }

        [Fact]
        public void ClosingSavesThePathInConfig()
        {
            FileWatcher watcher = new FileWatcher();
            watcher.Show();
            // The path need not exist; it is saved as typed.
            Ui.Get<TextBox>( watcher, "tbPathToWatch" ).Text = "/tmp/elsewhere";
            watcher.Close();
            Assert.Contains( "<PathToWatch>/tmp/elsewhere</PathToWatch>", File.ReadAllText( config ) );
        }
    }
}
