// A stand-in for IndexImageImport.exe, the content-management import tool that the Manager runs
// (/U user /W password /A application /S spec /F index file) and that can't be had here. It stores
// nothing: it checks each line "teller,account,date,doctype,seq@pdfpath" of the index file, and
// writes DOCID.log and DOCID.rej beside it; the .rej lists each rejected line with its reason, and
// is empty when no line is rejected.
using System;
using System.IO;

namespace IndexImageImport
{
	public class Program
	{
		public static void Main(string[] args)
		{
			string index = args[Array.IndexOf(args, "/F") + 1];
			string docPath = Path.Combine(Path.GetDirectoryName(index), Path.GetFileNameWithoutExtension(index));
			using (StreamWriter log = File.CreateText(docPath + ".log"))
			using (StreamWriter rej = File.CreateText(docPath + ".rej"))
			{
				log.WriteLine("Import of {0} into {1}/{2} by {3}", index, args[Array.IndexOf(args, "/A") + 1], args[Array.IndexOf(args, "/S") + 1], args[Array.IndexOf(args, "/U") + 1]);
				foreach (string line in File.ReadAllLines(index))
				{
					string[] parts = line.Split('@');
					string reason = null;
					if (parts.Length != 2 || parts[0].Split(',').Length != 5 || Array.IndexOf(parts[0].Split(','), "") >= 0)
						reason = "an index field is empty";
					else if (!File.Exists(parts[1]))
						reason = "the PDF " + parts[1] + " does not exist";
					if (reason != null)
						rej.WriteLine("{0} - rejected: {1}", line, reason);
					log.WriteLine("{0} - {1}", line, reason == null ? "imported" : "rejected");
				}
			}
		}
	}
}
