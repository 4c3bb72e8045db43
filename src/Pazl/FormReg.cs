/*
 * Keeps a per-user trial counter and a registration key in the current user's registry. GetKey is
 * called once per start and either reports a registered copy or counts one run off the trial. The
 * dialog's button writes the entered key only after KeyCheck accepts it.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Pazl
{
	/// <summary>
	/// Registration dialog and trial count. The runs left and the key are kept per user in
	/// HKEY_CURRENT_USER\Software\Pazl.
	/// </summary>
	public class FormReg : System.Windows.Forms.Form
	{
		private const string RegPath = @"Software\Pazl";
		private System.Windows.Forms.Label labelKey;
		private System.Windows.Forms.TextBox textKey;
		private System.Windows.Forms.Button butRegister;

		//***
		public FormReg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelKey = new System.Windows.Forms.Label();
			this.textKey = new System.Windows.Forms.TextBox();
			this.butRegister = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelKey
			// 
			this.labelKey.Location = new System.Drawing.Point(8, 8);
			this.labelKey.Name = "labelKey";
			this.labelKey.Size = new System.Drawing.Size(280, 16);
			this.labelKey.Text = "Регистрационный ключ:";
			// 
			// textKey
			// 
			this.textKey.Location = new System.Drawing.Point(8, 28);
			this.textKey.Name = "textKey";
			this.textKey.Size = new System.Drawing.Size(280, 20);
			this.textKey.TabIndex = 0;
			// 
			// butRegister
			// 
			this.butRegister.Location = new System.Drawing.Point(168, 56);
			this.butRegister.Name = "butRegister";
			this.butRegister.Size = new System.Drawing.Size(120, 24);
			this.butRegister.TabIndex = 1;
			this.butRegister.Text = "Регистрация";
			this.butRegister.Click += new System.EventHandler(this.butRegister_Click);
			// 
			// FormReg
			// 
			this.AcceptButton = this.butRegister;
			this.ClientSize = new System.Drawing.Size(296, 88);
			this.Controls.Add(this.labelKey);
			this.Controls.Add(this.textKey);
			this.Controls.Add(this.butRegister);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormReg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Регистрация";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Counts this start. Returns 502 for a registered copy, else the runs left (0 when the
		/// trial is over).
		/// </summary>
		public int GetKey()
		{
			// CreateSubKey opens the key for writing, or creates it if absent; the finally closes
			// it on every return path.
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(RegPath);
			try
			{
				if(KeyCheck.IsValid((string)rk.GetValue("Key", "")))
				{
					return 502;
				}
				// Runs defaults to 30 when absent and never drops below 0: a stored 2 gives 1,
				// then 0, then 0 again.
				int runs = Math.Max(Convert.ToInt32(rk.GetValue("Runs", 30)) - 1, 0);
				rk.SetValue("Runs", runs);
				return runs;
			}
			finally
			{
				rk.Close();
			}
		}

		//***
		private void butRegister_Click(object sender, System.EventArgs e)
		{
			if(!KeyCheck.IsValid(textKey.Text))
			{
				MessageBox.Show("Неверный ключ!", "Регистрация", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(RegPath);
			// Later GetKey calls read this stored value and return 502 without changing the run
			// count.
			rk.SetValue("Key", textKey.Text);
			rk.Close();
			Close();
		}
	}
}
