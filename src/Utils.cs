using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace FileWatcher
{
    public static class Utils
    {
        /// <summary>
        /// The path of toPath relative to the folder fromDirectory, with the platform's separator:
        /// "x.py" for a file in that folder, "../other/x.py" for one in a sibling folder.
        /// </summary>
        public static string MakeRelativePath( string fromDirectory, string toPath )
        {
            Uri fromUri = new Uri( fromDirectory.TrimEnd( Path.DirectorySeparatorChar ) + Path.DirectorySeparatorChar );
            Uri toUri = new Uri( toPath );
            string relativePath = Uri.UnescapeDataString( fromUri.MakeRelativeUri( toUri ).ToString() );
            return relativePath.Replace( '/', Path.DirectorySeparatorChar );
        }

        /// <summary>
        /// Appends text to the end of the box in the given colour.
        /// </summary>
        public static void AppendText( this RichTextBox box, string text, Color color )
        {
            box.SelectionStart = box.TextLength;
            box.SelectionLength = 0;
            box.SelectionColor = color;
            box.AppendText( text );
            box.SelectionColor = box.ForeColor;
        }
    }
}
