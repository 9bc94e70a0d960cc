/*
 * Runs the Manager window end to end against throwaway folders. Each test gets new watch, archive
 * and event-log folders. Their paths go into the program's registry settings before the Manager is
 * constructed and shown. Tests drop PDF and XML receipt pairs into the watch folder, then pump
 * window messages until the archive folder holds the expected subfolder. Event-log checks read the
 * log folder's files as plain text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace FileWatcher
{
    /// <summary>
    /// The FileWatcher Service Manager, with its registry settings pointed at a watch and an
    /// archive folder of its own, and at the IndexImageImport stand-in beside the tests.
    /// </summary>
    public class ManagerTests : IDisposable
    {
        /// <summary>
        /// The trailing slash matters because Drop and Archived join paths by plain concatenation,
        /// and the first test's index line contains this path verbatim.
        /// </summary>
        string watch = Ui.NewFolder() + "/";
        string archive = Ui.NewFolder() + "/";
        string eventLog = Ui.NewFolder();
        Manager manager;

        public ManagerTests()
        {
            // Mono then keeps the event log as files under this folder, which Ui.ReadAll searches.
            Environment.SetEnvironmentVariable( "MONO_EVENTLOG_TYPE", "local:" + eventLog );
            SetSetting( "watchPath", watch );
            SetSetting( "archivePath", archive );
            // Leaves exactly one trailing slash whether or not BaseDirectory had one: "/x/bin/"
            // and "/x/bin" both become "/x/bin/".
            SetSetting( "exePath", AppDomain.CurrentDomain.BaseDirectory.TrimEnd( '/' ) + "/" );
            // Mail starts off in every test, since the constructor runs per test; the mail tests
            // switch it on and restart watching.
            SetSetting( "mailEnabled", "0" );
            manager = new Manager();
            manager.Show();
        }

        public void Dispose()
        {
            // The form is disposed before its folders are deleted.
            manager.Dispose();
            foreach( string folder in new[] { watch, archive, eventLog } )
                Directory.Delete( folder, true );
        }

        static void SetSetting( string name, string value )
        {
            using( RegistryKey key = Registry.LocalMachine.CreateSubKey( "SOFTWARE\\Contoso Credit\\FileWatcher" ) )
                key.SetValue( name, value );
        }

        /// <summary>
        /// The key always exists here because the constructor's SetSetting calls created it.
        /// </summary>
        static string GetSetting( string name )
        {
            using( RegistryKey key = Registry.LocalMachine.OpenSubKey( "SOFTWARE\\Contoso Credit\\FileWatcher" ) )
                return (string)key.GetValue( name );
        }

        /// <summary>
        /// The PDF is written first, so it already exists when its XML appears. With typed false
        /// the DocumentType element is left out entirely.
        /// </summary>
        void Drop( string docId, string teller = "T1", string account = "A9", string folder = null, bool typed = true )
        {
            folder = folder ?? watch;
            File.WriteAllText( folder + docId + ".pdf", "%PDF" );
            File.WriteAllText( folder + docId + ".xml", "<Receipt><DOCID>" + docId + "</DOCID><TELLER>" + teller + "</TELLER><ACCOUNT>" + account
                + "</ACCOUNT><CUDATE>0101</CUDATE>" + ( typed ? "<DocumentType>RCPT</DocumentType>" : "" ) + "<SEQUENCE>3</SEQUENCE></Receipt>" );
        }

        /// <summary>
        /// Waits for archive/&lt;folder&gt;/&lt;id&gt;.xml, where id is the text before the first
        /// dot: "R1.0" gives "R1.0/R1.xml". The file names are returned sorted, so the comparisons
        /// don't depend on directory order.
        /// </summary>
        string[] Archived( string folder )
        {
            Assert.True( Ui.Pump( () => File.Exists( archive + folder + "/" + folder.Split( '.' )[0] + ".xml" ) ), folder + " was not archived" );
            return Directory.GetFiles( archive + folder ).Select( Path.GetFileName ).OrderBy( name => name ).ToArray();
        }

        Button Button( string name )
        {
            return Ui.Get<Button>( manager, name );
        }

        /// <summary>
        /// Reads the status label's text by reflection.
        /// </summary>
        string Status
        {
            get { return Ui.Get<Label>( manager, "label1" ).Text; }
        }

        [Fact]
        public void ProcessesAReceiptAndArchivesDoubleScansApart()
        {
            Drop( "R1" );
            Assert.Equal( new[] { "R1.log", "R1.pdf", "R1.rej", "R1.txt", "R1.xml" }, Archived( "R1.0" ) );
            // The index line holds teller, account, CUDATE, document type and sequence, then "@"
            // and the PDF's full path in the watch folder.
            Assert.Equal( "T1,A9,0101,RCPT,3@" + watch + "R1.pdf", File.ReadAllText( archive + "R1.0/R1.txt" ).Trim() );
            Assert.Equal( "", File.ReadAllText( archive + "R1.0/R1.rej" ) );
            // The second scan has no document type: its field stays empty and the line is rejected.
            Drop( "R1", typed: false );
            // The second scan of R1 goes to R1.1 and leaves R1.0 as it was.
            Assert.Equal( 5, Archived( "R1.1" ).Length );
            Assert.StartsWith( "T1,A9,0101,,3@", File.ReadAllText( archive + "R1.1/R1.rej" ) );
            // Both scans' files have left the watch folder.
            Assert.Empty( Directory.GetFiles( watch ) );
        }

        [Fact]
        public void ADummyTellerIsArchivedWithoutAnIndex()
        {
            // With teller "***", only the PDF and XML reach the archive, with no log, rej or txt
            // file.
            Drop( "R2", "***" );
            Assert.Equal( new[] { "R2.pdf", "R2.xml" }, Archived( "R2.0" ) );
        }

        [Fact]
        public void BadDocumentIdsAndXmlGoToTheEventLog()
        {
            // The ID holds a parent-folder step and no PDF is written.
            File.WriteAllText( watch + "R3.xml", "<Receipt><DOCID>../R3</DOCID></Receipt>" );
            Assert.True( Ui.Pump( () => Ui.ReadAll( eventLog ).Contains( "Invalid document ID." ) ) );
            Assert.Equal( "Error - review event log.", Status );
            // Unreadable XML: the document ID is taken from the file name.
            File.WriteAllText( watch + "R4.pdf", "%PDF" );
            File.WriteAllText( watch + "R4.xml", "not xml" );
            Assert.Contains( "R4.xml", Archived( "R4.0" ) );
            Assert.Contains( "Receipt ID: R4", Ui.ReadAll( eventLog ) );
        }

        [Fact]
        public void MailsANonEmptyRejectWhenMailIsEnabled()
        {
            SetSetting( "mailEnabled", "1" );
            SetSetting( "mailServer", "127.0.0.1" );
            SetSetting( "mailFrom", "filewatcher@localhost" );
            SetSetting( "mailTo", "admin@localhost" );
            // Python's smtpd DebuggingServer prints each message it receives. With -u its output
            // is unbuffered, so lines reach the redirect promptly.
            ProcessStartInfo info = new ProcessStartInfo( "python3", "-u -m smtpd -n -c DebuggingServer 127.0.0.1:25" );
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using( Process smtp = Process.Start( info ) )
            {
                string received = "";
                // Lines are appended on the reader's thread while Pump polls on the test thread.
                smtp.OutputDataReceived += ( sender, e ) => received += e.Data + "\n";
                smtp.BeginOutputReadLine();
                // Gives the server a second to start listening.
                Ui.Wait( 1000 );
                // The first click stops watching and the second starts it, which reads the mail
                // settings again.
                Button( "button1" ).PerformClick();
                Button( "button1" ).PerformClick();
                // The empty account leaves an index field empty, so the reject file is not empty
                // and is mailed.
                Drop( "R5", account: "" );
                Assert.True( Ui.Pump( () => received.Contains( "an index field is empty" ) ), received );
                // The remaining checks use text already captured.
                smtp.Kill();
                Assert.Contains( "To: <admin@localhost>", received );
                Assert.Contains( "FileWatcher Error", received );
            }
        }

        [Fact]
        public void AMailErrorOrABraceInTheNameStillArchives()
        {
            SetSetting( "mailEnabled", "1" );
            // Empty sender and recipient make sending fail. The test expects the receipt archived
            // anyway and the attempt logged.
            SetSetting( "mailFrom", "" );
            SetSetting( "mailTo", "" );
            Button( "button1" ).PerformClick();
            Button( "button1" ).PerformClick();
            Drop( "R{9}", account: "" );
            Assert.Equal( 5, Archived( "R{9}.0" ).Length );
            Assert.Contains( "Sending mail to administrator", Ui.ReadAll( eventLog ) );
        }

        [Fact]
        public void AReceiptWithoutItsPdfIsLoggedAndTheNextIsProcessed()
        {
            // An XML with no PDF, given half a second to be picked up before R11 arrives.
            File.WriteAllText( watch + "R10.xml", "<Receipt><DOCID>R10</DOCID><TELLER>T1</TELLER></Receipt>" );
            Ui.Wait( 500 );
            Drop( "R11" );
            // Allows 40 seconds instead of Pump's default ten.
            Assert.True( Ui.Pump( () => Directory.Exists( archive + "R11.0" ), 40000 ) );
            Assert.Contains( "Receipt ID: R10", Ui.ReadAll( eventLog ) );
            // R10's XML stays in the watch folder.
            Assert.True( File.Exists( watch + "R10.xml" ) );
        }

        [Fact]
        public void StopHoldsReceiptsAndStartReadsTheSettingsAgain()
        {
            // Watching is already on after the constructor, so this click stops it.
            Button( "button1" ).PerformClick();
            Assert.Equal( "Start", Button( "button1" ).Text );
            Drop( "R6" );
            // After 1.5 seconds with no archive folder, the stopped manager has left R6 alone.
            Ui.Wait( 1500 );
            Assert.False( Directory.Exists( archive + "R6.0" ) );
            // A missing watch folder is logged, and Start can be pressed again.
            SetSetting( "watchPath", watch + "missing/" );
            Button( "button1" ).PerformClick();
            Assert.Equal( "Error - review event log.", Status );
            string other = Ui.NewFolder() + "/";
            SetSetting( "watchPath", other );
            // The button still reads Start after the failed start, so this click retries with the
            // valid folder.
            Button( "button1" ).PerformClick();
            Assert.Equal( "Stop", Button( "button1" ).Text );
            Assert.Contains( "Idle - watching " + other, Status );
            Drop( "R7", folder: other );
            Archived( "R7.0" );
        }

        [Fact]
        public void CleanupResubmitsTheFilesLeftInTheWatchFolder()
        {
            // R8 is dropped while stopped. After the restart, button5 hands the files still in the
            // watch folder in for processing.
            Button( "button1" ).PerformClick();
            Drop( "R8" );
            Button( "button1" ).PerformClick();
            Button( "button5" ).PerformClick();
            Assert.Equal( 5, Archived( "R8.0" ).Length );
        }

        [Fact]
        public void AdministratorShowsAndSavesTheSettings()
        {
            Button( "button4" ).PerformClick();
            // The Administrator window is found among the open forms by its title.
            Form admin = Application.OpenForms.Cast<Form>().First( form => form.Text == "FileWatcher Administrator" );
            DataGridView grid = admin.Controls.OfType<DataGridView>().First();
            Assert.Equal( 11, grid.Rows.Count );
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First( r => (string)r.Cells[0].Value == "archivePath" );
            Assert.Equal( archive, row.Cells[1].Value );
            row.Cells[1].Value = "/tmp/other/";
            // Save must both write the registry and close the window.
            Ui.Press( admin, "Save" );
            Assert.Equal( "/tmp/other/", GetSetting( "archivePath" ) );
            Assert.True( admin.IsDisposed );
        }

        [Fact]
        public void HideGoesToTheTrayAndExitEnds()
        {
            // The tray icon is read from the form's notifyIcon1 field by reflection.
            NotifyIcon tray = Ui.Get<NotifyIcon>( manager, "notifyIcon1" );
            Button( "button2" ).PerformClick();
            Assert.False( manager.Visible );
            Assert.True( tray.Visible );
            // Invokes the private double-click handler directly rather than simulating a click on
            // the icon.
            Ui.Call( manager, "notifyIcon1_DoubleClick", tray, EventArgs.Empty );
            Assert.True( manager.Visible );
            Assert.False( tray.Visible );
            // Queues the Exit click so it runs inside Application.Run's message loop, and Run
            // returns once the form closes.
            manager.BeginInvoke( (MethodInvoker)Button( "button3" ).PerformClick );
            Application.Run( manager );
            Assert.True( manager.IsDisposed );
        }
    }
}
