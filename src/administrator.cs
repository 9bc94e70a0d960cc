/*
 * Opens or creates the registry key, lists each of its values as a row, and on Save writes every
 * row back and closes the window. Rows cannot be added or removed and names are read-only, so only
 * existing values are changed.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace FileWatcher
{
	/// <summary>
	/// The Manager's settings window: it shows the values of the registry key that
	/// Manager.loadRegistry reads, and writes the edited values back to it. The Manager reads
	/// them again when Start is pressed.
	/// </summary>
	public class administrator : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.DataGridViewTextBoxColumn nameColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn valueColumn;
		private System.Windows.Forms.Button button1;

		public administrator()
		{
			InitializeComponent();
			RegistryKey fwKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Contoso Credit\\FileWatcher");
			foreach (string name in fwKey.GetValueNames())
				dataGridView1.Rows.Add(name, fwKey.GetValue(name));
			fwKey.Close();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.valueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.button1 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.nameColumn,
			this.valueColumn});
			this.dataGridView1.Location = new System.Drawing.Point(16, 16);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.RowHeadersVisible = false;
			this.dataGridView1.Size = new System.Drawing.Size(456, 288);
			this.dataGridView1.TabIndex = 0;
			// 
			// nameColumn
			// 
			this.nameColumn.HeaderText = "Setting";
			this.nameColumn.Name = "nameColumn";
			this.nameColumn.ReadOnly = true;
			this.nameColumn.Width = 120;
			// 
			// valueColumn
			// 
			this.valueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.valueColumn.HeaderText = "Value";
			this.valueColumn.Name = "valueColumn";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(397, 320);
			this.button1.Name = "button1";
			this.button1.TabIndex = 1;
			this.button1.Text = "Save";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// administrator
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(488, 357);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.dataGridView1);
			this.Name = "administrator";
			this.Text = "FileWatcher Administrator";
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			RegistryKey fwKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Contoso Credit\\FileWatcher");
			foreach (DataGridViewRow row in dataGridView1.Rows)
				fwKey.SetValue((string) row.Cells[0].Value, Convert.ToString(row.Cells[1].Value));
			fwKey.Close();
			this.Close();
		}
	}
}
