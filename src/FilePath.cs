/*
 * Classifies a path string as relative or absolute and keeps both forms, resolving each against
 * the folder of the running executable.
 */
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace FileWatcher
{
    class FilePath
    {
        protected string m_RelativePath;
        protected string m_AbsolutePath;
        protected bool m_IsRelative;

        /// <summary>
        /// Matches a drive letter, colon and backslash at the start, such as C:\, so a bare C:
        /// without the backslash counts as relative; the next pattern matches a leading double
        /// backslash.
        /// </summary>
        static private Regex regexAbsolutePath = new Regex("^[a-zA-Z]\\:\\\\");
        static private Regex regexNetworkPath = new Regex("^\\\\\\\\");

        private FilePath(string path)
        {
            bool isAbsolutePath = regexAbsolutePath.Matches(path).Count > 0;
            bool isNetworkPath = regexNetworkPath.Matches(path).Count > 0;

            // A path matching neither pattern, e.g. data\x.txt, is kept as given and combined with
            // the executable's folder; GetFullPath also resolves any .. segments.
            if(!isAbsolutePath && !isNetworkPath) {
                m_RelativePath = path;
                m_AbsolutePath = Path.GetFullPath(Path.Combine(new FileInfo(Application.ExecutablePath).DirectoryName, path));
                m_IsRelative = true;
            }else{
                m_RelativePath = Utils.MakeRelativePath(Path.GetDirectoryName(Application.ExecutablePath), path);
                m_AbsolutePath = path;
                m_IsRelative = false;
            }
        }

        public string AbsolutePath { get { return m_AbsolutePath; } }
        public string RelativePath { get { return m_RelativePath; } }
        public bool IsRelative { get { return m_IsRelative; } }
    }
}
