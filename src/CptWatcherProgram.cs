using System;
using System.Windows.Forms;

namespace FileWatcher
{
	/// <summary>
	/// The start of the .cpt value watcher.
	/// </summary>
	public class CptWatcherProgram
	{
		[STAThread]
		private static void Main()
		{
			Application.Run(new FileWatcher());
		}
	}
}
