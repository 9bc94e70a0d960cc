/*
 * Watches a folder for incoming XML receipts and, for each one, writes an index file, waits for
 * the PDF named after the receipt's document ID, runs an external import program and moves the
 * receipt's files into a numbered archive folder. Settings come from a machine-wide registry key,
 * read when the form is built and again each time watching is restarted. The watcher delivers its
 * events on the form's thread, so receipts are handled one at a time and every sleep in the
 * handler holds up the window. Shared fields carry the current receipt's parsed values from parse
 * through created into archive and the error messages. Errors are written to the Windows event log
 * and shown in the status label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

namespace FileWatcher
{
	public class Manager : System.Windows.Forms.Form
	{
		private System.IO.FileSystemWatcher fsw;
		public string watchPath;
		/// <summary>
		/// Both paths are joined to file names by plain concatenation, so they must end in a
		/// separator, as the registry defaults do.
		/// </summary>
		public string archivePath;
		private string appName;
		private string specName;
		private string username;
		private string password;
		private string exePath;
		/// <summary>
		/// These six fields hold the values parsed from the receipt being processed; created clears
		/// them before each parse, and a tag that is missing from the XML leaves its field empty.
		/// </summary>
		private string xmlTeller;
		private string xmlAccount;
		private string xmlDate;
		private string xmlDoc;
		private string xmlDocType;
		private string xmlSeq;
		private string mailFrom;
		private string mailTo;
		private string mailServer;
		private string mailEnabled;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Label label1;
        private GroupBox groupBox3;
        private Button button5;
		private System.Diagnostics.EventLog eLog;

		public Manager()
		{
			// This must run before the status label is built, because that text and the watcher
			// path both use watchPath.
			loadRegistry();
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			eLog = new System.Diagnostics.EventLog();
			eLog.Source = "FileWatcher";
            label1.Text = "Started at " + System.DateTime.Now.ToShortTimeString() + " " + System.DateTime.Now.ToShortDateString() + "\nIdle - watching " + watchPath;
            try
            {
                // A bad or missing folder throws here; the catch turns the watcher off and sets
                // the button to Start, so the user can fix the settings and start again.
                fsw.Path = watchPath;
            }
            catch (System.Exception)
            {
                fsw.EnableRaisingEvents = false;
                label1.Text = "Invalid Watchpath";
                button1.Text = "Start";                
            }
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Manager));
            this.fsw = new System.IO.FileSystemWatcher();
            this.button1 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button4 = new System.Windows.Forms.Button();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.button5 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.fsw)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // fsw
            // 
            this.fsw.EnableRaisingEvents = true;
            this.fsw.SynchronizingObject = this;
            this.fsw.Deleted += new System.IO.FileSystemEventHandler(this.deleted);
            this.fsw.Renamed += new System.IO.RenamedEventHandler(this.renamed);
            this.fsw.Changed += new System.IO.FileSystemEventHandler(this.changed);
            this.fsw.Created += new System.IO.FileSystemEventHandler(this.created);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(24, 32);
            this.button1.Name = "button1";
            this.button1.TabIndex = 0;
            this.button1.Text = "Stop";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(24, 72);
            this.button3.Name = "button3";
            this.button3.TabIndex = 2;
            this.button3.Text = "Exit";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.button3);
            this.groupBox1.Location = new System.Drawing.Point(16, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(120, 112);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Server";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(104, 144);
            this.button2.Name = "button2";
            this.button2.TabIndex = 4;
            this.button2.Text = "Hide";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button5);
            this.groupBox2.Controls.Add(this.button4);
            this.groupBox2.Location = new System.Drawing.Point(152, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(120, 112);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Administrator";
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(24, 32);
            this.button4.Name = "button4";
            this.button4.TabIndex = 0;
            this.button4.Text = "Start";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "FileWatcher Service";
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(224, 40);
            this.label1.TabIndex = 6;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Location = new System.Drawing.Point(24, 184);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(248, 72);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Status";
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(24, 72);
            this.button5.Name = "button5";
            this.button5.TabIndex = 1;
            this.button5.Text = "Cleanup";
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // Manager
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(288, 270);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Manager";
            this.Text = "FileWatcher Service Manager";
            ((System.ComponentModel.ISupportInitialize)(this.fsw)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]		
		private static void Main()
		{
			Application.Run(new Manager());
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The button text is the only record of whether watching is on, so it has to be
				// kept in step with EnableRaisingEvents.
				if (button1.Text == "Stop")
				{
					button1.Text = "Start";
					fsw.EnableRaisingEvents = false;
					label1.Text = "Stopped at " + System.DateTime.Now.ToShortTimeString() + " " + System.DateTime.Now.ToShortDateString();
				}
				else
				{
					button1.Enabled = false;
					label1.Text = "Starting.  Watchpath - " + watchPath;
					// Settings are read again on every start, so changes made in the registry take
					// effect without restarting the program.
					loadRegistry();
					fsw.Path = watchPath;
					fsw.EnableRaisingEvents = true;
					button1.Text = "Stop";
					button1.Enabled = true;
					label1.Text = "Started at " + System.DateTime.Now.ToShortTimeString() + " " + System.DateTime.Now.ToShortDateString() + "\nIdle - watching " + watchPath;
				}
			}
			catch (System.Exception exc)
			{
				logEntry(string.Format("Error: {0}\n\nReceipt ID: {1}", exc.ToString(), xmlDoc));
				// Start can be pressed again once the settings are mended.
				button1.Enabled = true;
			}			
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			// The icon is shown only while the form is hidden; because this button is the form's
			// CancelButton, pressing Escape hides the form too.
			notifyIcon1.Visible = true;
			this.Hide();
		}


		private void notifyIcon1_DoubleClick(object Sender, EventArgs e)
		{
			// Show the form when the user double clicks on the notify icon.
			this.Show() ;

			notifyIcon1.Visible = false ;

		}


		protected void created(object sender, FileSystemEventArgs e)
		{
			label1.Text = "File created -  " + e.FullPath;

			// Only .xml files are processed; other created files, such as the PDF and index file,
			// just update the status label.
			if (e.Name.EndsWith(".xml"))
			{
				xmlTeller = "";
				xmlAccount = "";
				xmlDate = "";
				xmlDoc = "";
				xmlDocType = "";
				xmlSeq = "";

				//  Give the OS a chance to finish the filesystem operation so we can access it.
				Thread.Sleep(1000);

				try
				{
					//  Pass the filepath to the parse method
					parse(e.FullPath);

					//  The document ID names the index, data and archive files, so it must be a plain file name.
					if (!isPlainFileName(xmlDoc))
					{
						throw new InvalidDataException("Invalid document ID.");
					}

					//  Do not index the file if it is a dummy batch created from an envlop.
					if (string.Compare("***", xmlTeller) != 0)
					{
						System.IO.StreamWriter nIndex = System.IO.File.CreateText(watchPath + xmlDoc + ".txt");
						// The line has the form teller,account,date,type,sequence@pdfpath, with
						// the PDF path built from the same document ID that names this file.
						nIndex.WriteLine("{0},{1},{2},{3},{4}@{5}", xmlTeller, xmlAccount, xmlDate, xmlDocType, xmlSeq, watchPath + xmlDoc + ".pdf");
						nIndex.Close();
						// This waits up to 30 seconds for the PDF named after the document ID; without
						// it the receipt stays in watchPath, for Cleanup to resubmit.
						int waited = 0;
						while (System.IO.File.Exists(watchPath + xmlDoc + ".pdf") == false)
						{
							// The counter rises before the test, so the check fails on its 121st
							// miss, after 120 sleeps of 250 ms, which makes 30 seconds.
							if ((waited += 250) > 30000)
								throw new TimeoutException("No PDF for the receipt.");
							Thread.Sleep(250);
						}
						Process OTG = new Process();
						OTG.StartInfo.FileName = exePath + "IndexImageImport.exe";
						// Every argument goes through quoteArg, so a value with spaces stays a
						// single argument.
						OTG.StartInfo.Arguments = "/U " + quoteArg(username) + " /W " + quoteArg(password) + " /A " + quoteArg(appName) + " /S " + quoteArg(specName) + " /F " + quoteArg(watchPath + xmlDoc + ".txt");
						OTG.Start();

						// 		Wait on the external procedure to complete
						while ( ! OTG.HasExited)
						{
							Thread.Sleep(250);
						}
						OTG.Dispose();
						Thread.Sleep(250);
					}
					//  Archive the indexing file, the pdf data file, and the orginal incoming file.
					archive(e);
				}
				catch (System.Exception exc)
				{
					logEntry(string.Format("Error: {0}\n\nReceipt ID: {1}", exc.ToString(), xmlDoc));
					// The status keeps showing the error.
					return;
				}
			}
			// This line is reached only on success or for files that are not XML; the error paths
			// return first, so their error text stays on the label.
			label1.Text = "Archived " + e.FullPath + "\nIdle - watching " + watchPath;
		}

		/// <summary>
		/// GetInvalidFileNameChars includes the directory separators, so a name that passes cannot
		/// reach outside watchPath or archivePath when it is joined to them.
		/// </summary>
		private static bool isPlainFileName(string name)
		{
			return name != null
				&& name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
				&& name != "."
				&& name != "..";
		}

		/// <summary>
		/// Double quotes are removed before wrapping, so a value cannot end its own quoting early;
		/// for example ab"c becomes "abc", and null becomes "".
		/// </summary>
		private static string quoteArg(string value)
		{
			return "\"" + (value == null ? "" : value.Replace("\"", "")) + "\"";
		}


		/// <summary>
		/// The watcher is wired to these three handlers, but they do nothing; only file creation
		/// drives processing.
		/// </summary>
		protected void deleted(object sender, FileSystemEventArgs e)
		{
		}
		protected void renamed(object sender, RenamedEventArgs e)
		{
		}
		protected void changed(object sender, FileSystemEventArgs e)
		{
		}

		// This method assumes that the file is a well formed XML document.
		private void parse(String file)
		{
			XmlTextReader reader = new XmlTextReader(file);
			reader.WhitespaceHandling = WhitespaceHandling.None;
			// With a null resolver the reader does not fetch external DTDs or entities that the
			// receipt refers to.
			reader.XmlResolver = null;

			try
			{
				// For each listed element the reader steps once onto its text node and stores that
				// value; an element with an unlisted name is skipped, and if the same tag appears
				// twice the later value wins.
				reader.MoveToContent();
				while (reader.Read())
				{
					XmlNodeType nType = reader.NodeType;
					if (nType == XmlNodeType.Element)
					{
						switch (reader.Name)
						{
							case "DOCID":
								reader.Read();
								xmlDoc = reader.Value;
								break;
							case "TELLER":
								reader.Read();
								xmlTeller = reader.Value;
								break;
							case "ACCOUNT":
								reader.Read();
								xmlAccount = reader.Value;
								break;
							case "CUDATE":
								reader.Read();
								xmlDate = reader.Value;
								break;
							case "DocumentType":
								reader.Read();
								xmlDocType = reader.Value;
								break;
							case "SEQUENCE":
								reader.Read();
								xmlSeq = reader.Value;
								break;
							default:
								break;
						}
					}
				}
			}
			catch (System.Exception exc)
			{
				//  Assume that the file name is the same as the documentID
				xmlDoc = file.Substring( file.LastIndexOf(Path.DirectorySeparatorChar) + 1 , file.Length - 5 - file.LastIndexOf(Path.DirectorySeparatorChar));
				// The document ID is taken from the file name without its four-character
				// extension: for C:\Images\12345.xml the last separator is at 9, so the text
				// starts at 10 with length 19 - 5 - 9 = 5, giving 12345.
				logEntry(string.Format("Error: {0}\n\nReceipt ID: {1}", exc.ToString(), xmlDoc));
			}
			finally
			{
				reader.Close();
			}
		}
		public void logEntry(string logEntry)
		{
			// The entry uses the source name set in the constructor and is always logged as an
			// error.
			eLog.WriteEntry(logEntry,EventLogEntryType.Error);
			// Because this overwrites the status label, callers that return after logging leave
			// this message on screen.
			label1.Text = "Error - review event log.";
		}

		private void archive(FileSystemEventArgs e)
		{
			try
			{
				//  Has the same document been archived a previous time?  
				//  This is important for the detection of double scans
				int i = 0;

				//  Check to see if the file is a reject
				if (System.IO.File.Exists(watchPath + xmlDoc + ".rej"))
				{
					//  If the reject file is not 0 length, mail it to the administrator when mail is enabled.
					System.IO.FileInfo rFile = new System.IO.FileInfo(watchPath + xmlDoc + ".rej");
					// Mail is sent only when the reject file has content and mailEnabled is
					// exactly the string "1".
					if (rFile.Length > 0 && mailEnabled == "1")
					{
						logEntry(string.Format("Archive Error - Sending mail to administrator.\n\nReceipt ID: {0}", xmlDoc));
						string subject = "FileWatcher Error";
						string body = "There was a problem archiving a receipt with the document ID of " + xmlDoc + ".\n\n";

						using (System.IO.StreamReader sr = System.IO.File.OpenText(watchPath + xmlDoc + ".rej"))
						{
							string s;
							while ((s = sr.ReadLine()) != null)
							{
								// Lines are joined without line breaks, so the reject text arrives
								// in the body as one run of text.
								body = body + s;
							}
						}

						try
						{
							System.Web.Mail.SmtpMail.SmtpServer = mailServer;
							System.Web.Mail.SmtpMail.Send(mailFrom, mailTo, subject, body);
						}
						catch (System.Exception exc)
						{
							// The receipt is archived all the same.
							logEntry(string.Format("Error: {0}\n\nReceipt ID: {1}", exc.ToString(), xmlDoc));
						}
					}
				}

				//  Find the first free archive directory for the receipt by raising the number appended
				//  to the receipt ID, to avoid replicating it in the archive.  This typically will occur if a scan is duplicated.
				//  
				while (System.IO.Directory.Exists(archivePath + xmlDoc + "."  + i + "\\"))
				{
					i = i + 1;
				}
				//  Create a directory with the receiptID
				System.IO.Directory.CreateDirectory(archivePath + xmlDoc + "."  + i + "\\");
				//  Move the indexing file to the new directory
				if (System.IO.File.Exists(watchPath + xmlDoc + ".txt"))
					System.IO.File.Move(watchPath + xmlDoc + ".txt",archivePath + xmlDoc + "."  + i + "\\" + xmlDoc + ".txt");
				//  Move the log file to the new directory
				if (System.IO.File.Exists(watchPath + xmlDoc + ".log"))
					System.IO.File.Move(watchPath + xmlDoc + ".log",archivePath + xmlDoc + "."  + i + "\\" + xmlDoc + ".log");
				//  Move the reject file to the new directory
				if (System.IO.File.Exists(watchPath + xmlDoc + ".rej"))
					System.IO.File.Move(watchPath + xmlDoc + ".rej",archivePath + xmlDoc + "."  + i + "\\" + xmlDoc + ".rej");
				//  Move the pdf to the new directory			
				System.IO.File.Move(watchPath + xmlDoc + ".pdf",archivePath + xmlDoc + "."  + i + "\\" + xmlDoc + ".pdf");
				//  Move the xml to the archive directory
				System.IO.File.Move(e.FullPath,archivePath + xmlDoc + "."  + i + "\\" + e.Name);
			}
			catch (System.Exception exc)
			{
				logEntry(string.Format("Error: {0}\n\nReceipt ID: {1}", exc.ToString(), xmlDoc));
			}
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// The administrator form is opened modeless, so this one keeps handling files
				// while it is open.
				administrator frmAdmin = new administrator();
				frmAdmin.Activate();
				frmAdmin.Show();
			}
			catch (System.Exception exc)
			{
				logEntry(string.Format("Error: {0}\n\nReceipt ID: {1}", exc.ToString(), xmlDoc));
			}
		}

		private void loadRegistry()
		{
			RegistryKey fwKey = Registry.LocalMachine;
			// The key is opened for writing so that missing values can be filled in; if the key
			// does not exist it is created.
			fwKey = fwKey.OpenSubKey("SOFTWARE\\Contoso Credit\\FileWatcher", true);
			if (fwKey == null) 
				fwKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Contoso Credit\\FileWatcher");
			// Each setting follows the same pattern: when the value is absent, a default is
			// written back to the registry and then used, so the key is complete after the first
			// run.
			watchPath = (string) fwKey.GetValue("watchPath");
			if (watchPath == null) 
			{
				fwKey.SetValue("watchPath", @"C:\Images\");
				watchPath = @"C:\Images\";
			}
			archivePath = (string) fwKey.GetValue("archivePath");
			if (archivePath == null) 
			{
				fwKey.SetValue("archivePath",@"C:\Images\Archive\");
				archivePath = @"C:\Images\Archive\";
			}
			appName = (string) fwKey.GetValue("appName");
			if (appName == null) 
			{
				fwKey.SetValue("appName","RECEIPT");
				appName = "RECEIPT";
			}
			specName = (string) fwKey.GetValue("specName");
			if (specName == null) 
			{
				fwKey.SetValue("specName","FILEWATCHER");
				specName = "FILEWATCHER";
			}
			username = (string) fwKey.GetValue("username");
			if (username == null) 
			{
				fwKey.SetValue("username","SYSOP");
				username = "SYSOP";
			}
			password = (string) fwKey.GetValue("password");
			if (password == null) 
			{
				fwKey.SetValue("password","PASSWORD_PLACEHOLDER");
				password = "PASSWORD_PLACEHOLDER";
			}
			exePath = (string) fwKey.GetValue("exePath");
			if (exePath == null) 
			{
				fwKey.SetValue("exePath",@"C:\Program Files\OTG Software\Content Management\");
				exePath = @"C:\Program Files\OTG Software\Content Management\";
			}
			mailFrom = (string) fwKey.GetValue("mailFrom");
			if (mailFrom == null) 
			{
				fwKey.SetValue("mailFrom","");
				mailFrom = "";
			}
			mailTo = (string) fwKey.GetValue("mailTo");
			if (mailTo == null) 
			{
				fwKey.SetValue("mailTo","");
				mailTo = "";
			}
			mailServer = (string) fwKey.GetValue("mailServer");
			if (mailServer == null) 
			{
				fwKey.SetValue("mailServer","");
				mailServer = "";
			}
			// Only the string "1" turns mail on; archive checks for that exact value.
			mailEnabled = (string) fwKey.GetValue("mailEnabled");
			if (mailEnabled == null) 
			{
				fwKey.SetValue("mailEnabled","0");
				mailEnabled = "0";
			}
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			// Cleanup sends every file in watchPath out to a temp subfolder and straight back, so
			// each file is created in the watched folder again, and the watcher processes any
			// leftover XML receipts once more.
			System.IO.Directory.CreateDirectory(watchPath + "\\temp\\");

			System.IO.DirectoryInfo di = new DirectoryInfo(watchPath);
			System.IO.FileInfo[] files = di.GetFiles();

			foreach (FileInfo file in files)
			{
				System.IO.File.Move(watchPath + "\\" + file.Name,watchPath + "\\temp\\" + file.Name);
				System.IO.File.Move(watchPath + "\\temp\\" + file.Name,watchPath + "\\" + file.Name);
			}

			// Directory.Delete without the recursive flag needs the temp folder to be empty, which
			// is true once every file has been moved back.
			System.IO.Directory.Delete(watchPath + "\\temp\\");

		}
	}
}
