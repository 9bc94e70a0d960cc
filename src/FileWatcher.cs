/*
 * A Windows Forms window that watches one folder for writes to .cpt files and reports when a
 * file's first line drops below the value held for it. At construction it reads the folder path
 * from config.xml beside the executable and fills a dictionary, keyed by file name, with each
 * file's first line. Pressing Start checks the path in the text box, reloads that dictionary and
 * turns on the FileSystemWatcher. Each Changed event rereads the file, compares it with the stored
 * line, logs the result to EventsLog.txt and shows an error box if the new line is lower. The text
 * box path is saved back to config.xml when the form closes.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Xml;
using System.Collections.Generic;

namespace FileWatcher
{
    public class FileWatcher : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

		private System.Windows.Forms.TextBox tbPathToWatch;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button bnBrowseForFile;
		private System.Windows.Forms.Button bnStartWatcher;
		
		public FileSystemWatcher MyWatcher;
        public string PathToWatch;
        /// <summary>
        /// Maps a bare file name to the last accepted first line of that .cpt file; filled by
        /// ReadFolderValues and updated by the Changed handler.
        /// </summary>
        private Dictionary<string, string> SharedValues;
		/// <summary>
		/// Scratch value for the Changed handler: it is set from SharedValues and then written back
		/// to SharedValues.
		/// </summary>
		public string CurrentFileValue;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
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
			this.tbPathToWatch = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.bnBrowseForFile = new System.Windows.Forms.Button();
			this.bnStartWatcher = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbPathToWatch
			// 
			this.tbPathToWatch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbPathToWatch.Location = new System.Drawing.Point(13, 42);
			this.tbPathToWatch.Name = "tbPathToWatch";
			this.tbPathToWatch.Size = new System.Drawing.Size(437, 20);
			this.tbPathToWatch.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Path to watch";
			// 
			// bnBrowseForFile
			// 
			this.bnBrowseForFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bnBrowseForFile.Location = new System.Drawing.Point(456, 42);
			this.bnBrowseForFile.Name = "bnBrowseForFile";
			this.bnBrowseForFile.Size = new System.Drawing.Size(75, 23);
			this.bnBrowseForFile.TabIndex = 2;
			this.bnBrowseForFile.Text = "Browse...";
			this.bnBrowseForFile.UseVisualStyleBackColor = true;
			this.bnBrowseForFile.Click += new System.EventHandler(this.bnBrowseForFile_Click);
			// 
			// bnStartWatcher
			// 
			this.bnStartWatcher.Location = new System.Drawing.Point(456, 88);
			this.bnStartWatcher.Name = "bnStartWatcher";
			this.bnStartWatcher.Size = new System.Drawing.Size(75, 23);
			this.bnStartWatcher.TabIndex = 3;
			this.bnStartWatcher.Text = "Start";
			this.bnStartWatcher.UseVisualStyleBackColor = true;
			this.bnStartWatcher.Click += new System.EventHandler(this.bnStartWatcher_Click);
			// 
			// FileWatcher
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(542, 139);
			this.Controls.Add(this.bnStartWatcher);
			this.Controls.Add(this.bnBrowseForFile);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbPathToWatch);
			this.Name = "FileWatcher";
			this.Text = "File Watcher";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FileWatcher_Closing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

        // Constructor
        public FileWatcher()
		{
			InitializeComponent();

            SharedValues = new Dictionary<string, string>();
            
            // The watcher gets no Path here and raises no events until StartWatcher sets
            // EnableRaisingEvents.
            MyWatcher = new FileSystemWatcher();
			MyWatcher.NotifyFilter = NotifyFilters.LastWrite;
			MyWatcher.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Changed);
			
			// If config.xml is missing or has no PathToWatch element, PathToWatch stays null, and
			// Directory.Exists(null) returns false, so the error branch below runs.
			ReadConfigFile();
			WriteEvent("FileWatcher started");

            tbPathToWatch.Text = PathToWatch;
            // Values are loaded from the folder saved at the last run, before the user can change
            // it. Pressing Start reads them again from the folder it watches.
            if (DirectoryExist(PathToWatch))
            {
                ReadFolderValues();
            } 
            else
            {
				string ErrorMsg = "ERROR File to watch does not exist";
				WriteEvent(ErrorMsg);
				MessageBox.Show(ErrorMsg, "FileWatcher Error", MessageBoxButtons.OK, MessageBoxIcon.Error);			
			}
		}
		
		/// <summary>
		/// Takes the text of the last PathToWatch element found anywhere in config.xml. Any read or
		/// parse failure, including a missing file, is swallowed and leaves PathToWatch as it was.
		/// </summary>
		private void ReadConfigFile()
		{
			string executingPath = Application.StartupPath;

			//Uses XmlTextReader
			XmlTextReader reader = null;
            try
            {
                reader = new XmlTextReader(executingPath + "\\config.xml");
                // With no resolver, external DTDs or entities named in the file are not fetched.
                reader.XmlResolver = null;
                while (reader.Read())
                {

                    // check the element name
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "PathToWatch")
                    {
                        PathToWatch = reader.ReadElementString();
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
		}

		/// <summary>
		/// Overwrites config.xml with an AppSettings root holding one PathToWatch element. The
		/// value comes from the text box as typed, not from the checked PathToWatch field.
		/// </summary>
		private void WriteConfigFile()
		{
			string executingPath = Application.StartupPath;
        	XmlTextWriter textWriter = new XmlTextWriter (executingPath + "\\config.xml",null);
        	
        	textWriter.WriteStartDocument();
        	textWriter.WriteStartElement("AppSettings");
        	textWriter.WriteElementString("PathToWatch", tbPathToWatch.Text);
        	textWriter.WriteEndElement();
			textWriter.WriteEndDocument();
			textWriter.Flush();
			textWriter.Close();
		}
		
        private void FileWatcher_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            WriteConfigFile();
        }
		
		private void StartWatcher()
		{
            // Any text containing the platform's directory separator (the backslash on Windows) is
            // accepted as a path, if the folder exists.
            int pos = tbPathToWatch.Text.LastIndexOf(Path.DirectorySeparatorChar);
			if (pos != -1 && DirectoryExist(tbPathToWatch.Text))
			{
				PathToWatch = tbPathToWatch.Text;
				MyWatcher.Path = PathToWatch;
				MyWatcher.IncludeSubdirectories = false;
				MyWatcher.Filter = "*.cpt";
				// The baseline values are loaded before events are enabled, so the first change is
				// compared with the folder's current contents and not with an empty value.
				ReadFolderValues();
				MyWatcher.EnableRaisingEvents = true;
				WriteEvent("FileWatcherFile is: " + tbPathToWatch.Text);				
			}
			else
			{
				// Otherwise watching is turned off, and Start is enabled again to try another path.
				PathToWatch = "";
				MyWatcher.EnableRaisingEvents = false;
				bnStartWatcher.Enabled = true;
			}
		}
		
        /// <summary>
        /// Replaces the values held with those of the .cpt files in PathToWatch.
        /// </summary>
        private void ReadFolderValues()
        {
            SharedValues.Clear();
            // Directory.GetFiles returns full paths.
            string[] Files = Directory.GetFiles(PathToWatch,"*.cpt");
            foreach (string file in Files)
            {
                // Add throws on a duplicate key, but file names within one folder are distinct
                // because subfolders are not searched.
                SharedValues.Add(Path.GetFileName(file), ReadFileValue(file));

            } 
        }

        private bool DirectoryExist(string DirPath)
        {
            if(Directory.Exists(DirPath))
            {
        		return true;
            }
            else
            {
			    return false;
			}
		}
		
		private bool CheckFileExist(string FilePath)
        {
            if(File.Exists(FilePath))
            {
        		return true;
            }
            else
            {
			    return false;
			}
		}

        /// <summary>
        /// Returns only the first line, with the encoding taken from a byte order mark if present.
        /// A missing file gives "", and so does an empty file through the ?? on the read.
        /// </summary>
        private string ReadFileValue(string FilePath)
        {
            if (!CheckFileExist(FilePath))
            {
                return "";
            }

            string Value = "";
            bool FileReadSucces = false;

            // Retries every 100 ms until the read succeeds or the file is gone, because the writer
            // may still hold the file open when the change event fires. If the file stays locked,
            // this loops forever on the watcher thread.
            do
            {
            	try
            	{
					StreamReader sr = new StreamReader(FilePath,true);
					Value = sr.ReadLine() ?? "";
					sr.Close();
					FileReadSucces = true;
            		
            	} 
            	catch(Exception e) 
            	{
                    Console.WriteLine("{0} Exception caught.", e);
                    
            	}       

            	if (!FileReadSucces)
            	{
            		Thread.Sleep(100);
            	}
            	 
       			
      		} while (!FileReadSucces && CheckFileExist(FilePath));
      		
            return Value;            
        }
		
		/// <summary>
		/// Appends one line with the long date and long time before the message. The log file is
		/// opened and closed on every call, and this is called from the constructor and from the
		/// watcher's event handler.
		/// </summary>
		private void WriteEvent(string evMsg)
		{
			string executingPath = Application.StartupPath;

			string filePath = executingPath + "\\EventsLog.txt";
			
			DateTime currDateTime = DateTime.Now;
			
			string msgLogEntry = currDateTime.ToLongDateString()+ " ";
							  msgLogEntry +=  currDateTime.ToLongTimeString();
			
			StreamWriter sw = new StreamWriter(filePath,true);
			
			sw.WriteLine(msgLogEntry + " " + evMsg);
			sw.Close();
		}

        /// <summary>
        /// Runs once per Changed event, and one save can raise several of them. Each event compares
        /// the file's new first line with the value held for that file name.
        /// </summary>
        private void fileSystemWatcher1_Changed(object sender, FileSystemEventArgs e)
        {
            string WriteMessage = "";
        	string ModifiedFileValue = ReadFileValue(e.FullPath);
			
			// A file with no entry, such as one created after the folder was read, is compared
			// with "". Because of that, any value it has is accepted.
			if (!SharedValues.TryGetValue(e.Name, out CurrentFileValue))
			{
				CurrentFileValue = "";
			}

			// Example: new "99" and old "100" gives -1, because the lengths are 2 and 3, so this
			// is reported as too low. New "100" and old "099" gives 1, because '1' > '0', so it is
			// accepted.
			if (CompareValue(ModifiedFileValue, CurrentFileValue) < 0)
			{
				
				WriteMessage = e.Name + ": ";
				WriteMessage += "ERROR new value too low ";
				WriteMessage = WriteMessage + "Modified-Value= [" + ModifiedFileValue + "] ";
				WriteMessage = WriteMessage + "Old-Value= ["+ CurrentFileValue + "]";

				MessageBox.Show(WriteMessage, "FileWatcher Error", MessageBoxButtons.OK, MessageBoxIcon.Error);			
			}
			else
			{
                WriteMessage = e.Name + ": ";
				WriteMessage = WriteMessage + "Modified-Value= [" + ModifiedFileValue + "]";
                WriteMessage = WriteMessage + "Old-Value= [" + CurrentFileValue + "]";
  				// Only an accepted value replaces the stored one. After an error the old value is
  				// stored again, so the next change is still checked against it.
  				CurrentFileValue = ModifiedFileValue;
			}

            //Uppdatera dictionary med senaste ändrade värdet
            SharedValues[e.Name] = CurrentFileValue;		
			
			Console.WriteLine(WriteMessage);
			WriteEvent(WriteMessage);
		}

		/// <summary>
		/// Orders strings as unsigned numbers written without leading zeros: the longer string is
		/// larger, and at equal length the character codes are compared from the left. Example:
		/// "0A" against "09" gives 1, since 'A' (65) &gt; '9' (57). Equal strings give 0.
		/// </summary>
		private int CompareValue(string value1 , string value2)
        {
            if (value1.Length > value2.Length)
            {
                return 1;
            }
            else if (value1.Length < value2.Length)
            {
                return -1;
            }
            else
            {
                for (int i = 0; i < value1.Length; i++)
                {
                    if (value1[i] > value2[i])
                    {
                        return 1;
                    }
                    else if (value1[i] < value2[i])
                    {
                        return -1;
                    }
                }
                return 0;
            }

        }

		/// <summary>
		/// Reads Value as a number in the base given by _Basis. A digit's worth is its index in
		/// _Basis, and the digit at position j from the right is weighted by _Basis.Length to the
		/// power j. Example: "1A" with basis "0123456789ABCDEF" gives 10 × 1 + 1 × 16 = 26.
		/// </summary>
		private double BaseXto10(string Value, string _Basis)
        {
            double value = 0;

            int j = 0;
            for (int i = Value.Length - 1; i >= 0; i--)
            {
                char baseXChar = Value[i];
                if (j > 0)
                {
                    value += Math.Pow(_Basis.Length, j) * BaseXto10CharConvert(baseXChar, _Basis);

                }
                else
                {
                    value += BaseXto10CharConvert(baseXChar, _Basis);
                }


                j++;
            }

            return value;
        }

	    /// <summary>
	    /// A character missing from _Basis gets the index _Basis.Length, for example 16 for 'G'
	    /// with the hex digits.
	    /// </summary>
	    private int BaseXto10CharConvert(char baseXChar, string _Basis)
        {
            int i = 0;
            foreach (char c in _Basis)
            {
                if (c == baseXChar)
                {
                    break;
                }
                i++;
            }

            return i;
        }
		
		/// <summary>
		/// The dialog opens at the text box's folder. Only OK copies the choice back, and a running
		/// watcher is not restarted.
		/// </summary>
		private void bnBrowseForFile_Click(object sender, EventArgs e)
		{	
			FolderBrowserDialog folderDialog = new FolderBrowserDialog();
			folderDialog.SelectedPath = tbPathToWatch.Text;
			DialogResult result = folderDialog.ShowDialog();
			if (result== DialogResult.OK)
			{
				tbPathToWatch.Text = folderDialog.SelectedPath;
			}
		}

		/// <summary>
		/// Start is disabled first, and StartWatcher enables it again only when the path is
		/// rejected. After a successful start the button stays disabled.
		/// </summary>
		private void bnStartWatcher_Click(object sender, EventArgs e)
		{
			bnStartWatcher.Enabled = false;
			StartWatcher();
		}
	}
}
