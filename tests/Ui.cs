using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace FileWatcher
{
    /// <summary>
    /// Drives the programs' windows from a test, on the test's own thread.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Handles window messages until the condition holds, for ten seconds at most. Without
        /// handleMessages this thread only waits: Mono's X calls from this thread and from a
        /// message box's own thread at once can crash the process.
        /// </summary>
        public static bool Pump( Func<bool> condition, int milliseconds = 10000, bool handleMessages = true )
        {
            DateTime end = DateTime.Now.AddMilliseconds( milliseconds );
            while( !condition() && DateTime.Now < end )
            {
                if( handleMessages )
                    Application.DoEvents();
                Thread.Sleep( 20 );
            }
            return condition();
        }

        public static void Wait( int milliseconds )
        {
            Pump( () => false, milliseconds );
        }

        /// <summary>
        /// Runs act on the next modal window (dialog or message box) that opens on this thread.
        /// </summary>
        public static void OnDialog( Action<Form> act )
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault( form => form.Modal && form.Visible && !form.InvokeRequired );
                if( dialog != null )
                {
                    timer.Dispose();
                    act( dialog );
                }
            };
            timer.Start();
        }

        public static void Press( Control window, string text )
        {
            window.Controls.OfType<Button>().First( button => button.Text == text ).PerformClick();
        }

        /// <summary>
        /// Opens folder in a folder dialog's tree, from the computer's root, and presses OK.
        /// </summary>
        public static void PickFolder( Form dialog, string folder )
        {
            TreeView tree = dialog.Controls.OfType<TreeView>().First();
            TreeNode node = tree.Nodes[0];
            while( Get<string>( node, "RealPath" ) != folder )
            {
                node.Expand();
                node = node.Nodes.Cast<TreeNode>().First( child => child.Text == "My Computer" || ( folder + "/" ).StartsWith( Get<string>( child, "RealPath" ).TrimEnd( '/' ) + "/" ) );
            }
            tree.SelectedNode = node;
            Press( dialog, "OK" );
        }

        /// <summary>
        /// A field or property of the object, public or not.
        /// </summary>
        public static T Get<T>( object target, string name )
        {
            for( Type type = target.GetType(); type != null; type = type.BaseType )
            {
                FieldInfo field = type.GetField( name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
                if( field != null )
                    return (T)field.GetValue( target );
                PropertyInfo property = type.GetProperty( name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
                if( property != null )
                    return (T)property.GetValue( target, null );
            }
            throw new MissingMemberException( name );
        }

        public static void Call( object target, string method, params object[] args )
        {
            target.GetType().GetMethod( method, BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( target, args );
        }

        public static string NewFolder()
        {
            string folder = Path.Combine( Path.GetTempPath(), "fwtest-" + Guid.NewGuid().ToString( "N" ) );
            Directory.CreateDirectory( folder );
            return folder;
        }

        /// <summary>
        /// All text of the files below folder.
        /// </summary>
        public static string ReadAll( string folder )
        {
            return string.Concat( Directory.GetFiles( folder, "*", SearchOption.AllDirectories ).Select( ReadText ) );
        }

        /// <summary>
        /// The file's text, read without shutting out a program that writes it meanwhile: Mono
        /// refuses a writer while File.ReadAllText holds the file.
        /// </summary>
        public static string ReadText( string path )
        {
            using( StreamReader reader = new StreamReader( new FileStream( path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete ) ) )
                return reader.ReadToEnd();
        }
    }
}
