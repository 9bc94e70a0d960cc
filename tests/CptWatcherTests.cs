using System;
using System.Collections.Generic;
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
            File.WriteAllText( config, "<?xml version=\"1.0\"?><AppSettings><PathToWatch>" + path + "</PathToWatch></AppSettings>" );
        }

        FileWatcher StartWatching()
        {
            FileWatcher watcher = new FileWatcher();
            watcher.Show();
            Ui.Get<Button>( watcher, "bnStartWatcher" ).PerformClick();
            return watcher;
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
            using( FileWatcher watcher = StartWatching() )
            {
                Assert.False( Ui.Get<Button>( watcher, "bnStartWatcher" ).Enabled );
                File.WriteAllText( Path.Combine( folder, "a.cpt" ), "12\n" );
                Assert.True( Ui.Pump( () => File.ReadAllText( eventsLog ).Contains( "a.cpt: Modified-Value= [12]Old-Value= [10]" ) ) );
                Assert.DoesNotContain( "ERROR", File.ReadAllText( eventsLog ) );
            }
        }

        [Fact]
        public void ReportsALowerValue()
        {
            using( FileWatcher watcher = StartWatching() )
            {
                File.WriteAllText( Path.Combine( folder, "a.cpt" ), "9\n" );
                // The message box is shown on the watcher's thread, and the value is logged once it closes.
                Form message = null;
                Assert.True( Ui.Pump( () => ( message = Application.OpenForms.Cast<Form>().FirstOrDefault( form => form.Text == "FileWatcher Error" ) ) != null ) );
                message.Invoke( (MethodInvoker)message.Close );
                Assert.True( Ui.Pump( () => File.ReadAllText( eventsLog ).Contains( "a.cpt: ERROR new value too low Modified-Value= [9] Old-Value= [10]" ) ) );
                // The lower value is not kept: 9 is still too low after it.
                File.WriteAllText( Path.Combine( folder, "b.cpt" ), "8\n" );
                Assert.True( Ui.Pump( () => File.ReadAllText( eventsLog ).Contains( "b.cpt: Modified-Value= [8]Old-Value= [7]" ) ) );
            }
        }

        [Fact]
        public void AnUnknownFolderAtStartShowsAnError()
        {
            SaveConfig( Path.Combine( folder, "missing" ) );
            string title = null;
            Ui.OnDialog( dialog => { title = dialog.Text; dialog.Close(); } );
            new FileWatcher().Dispose();
            Assert.Equal( "FileWatcher Error", title );
            Assert.Contains( "ERROR File to watch does not exist", File.ReadAllText( eventsLog ) );
        }

        [Fact]
        public void ClosingSavesThePathInConfig()
        {
            FileWatcher watcher = new FileWatcher();
            watcher.Show();
            Ui.Get<TextBox>( watcher, "tbPathToWatch" ).Text = "/tmp/elsewhere";
            watcher.Close();
            Assert.Contains( "<PathToWatch>/tmp/elsewhere</PathToWatch>", File.ReadAllText( config ) );
        }
    }
}
