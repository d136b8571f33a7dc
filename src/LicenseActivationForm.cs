/*
 * Runs a license dialog around a CryptoLicense object supplied by the caller. Import reads a code
 * from a file and applies it to that object, saving it only when the status text matches a
 * string-table entry and otherwise putting the earlier code back. Generate checks the name,
 * company and e-mail fields, appends them to a hidden plain-text editor and writes that text to a
 * file the user picks. Edit handlers tint the text boxes yellow or white as the user types, and
 * message text comes from StringTable by number.
 */
namespace DataAcquisition
{
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraRichEdit;
    using DevExpress.XtraRichEdit.API.Native;
    using DevExpress.XtraWaitForm;
    using LogicNP.CryptoLicensing;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Net.Mail;
    using System.Windows.Forms;
    using ZedGraph;

    public class LicenseActivationForm : DevExpress.XtraEditors.XtraForm
    {
		/// <summary>
		/// Shared with the caller, so Import changes its code and Save on the caller's instance.
		/// </summary>
		private LogicNP.CryptoLicensing.CryptoLicense license;
		/// <summary>
		/// Holds the code in force before an import, so a rejected import can put it back.
		/// </summary>
		private string previousLicenseCode;
		private string defaultFileName;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Label LicenseCodeLabel;
		public System.Windows.Forms.Label NameLabel;
		public System.Windows.Forms.Label CompanyLabel;
		public System.Windows.Forms.Label HiddenStatusLabel;
		public System.Windows.Forms.Label StatusLabel;
		public System.Windows.Forms.Label SerialNumberLabel;
		private DevExpress.XtraEditors.GroupControl LicenseGroup;
		private DevExpress.XtraEditors.SimpleButton CloseButton;
		private DevExpress.XtraEditors.SimpleButton SubmitButton;
		public DevExpress.XtraEditors.TextEdit CompanyTextBox;
		public DevExpress.XtraEditors.TextEdit NameTextBox;
		public DevExpress.XtraEditors.TextEdit SerialNumberTextBox;
		public DevExpress.XtraRichEdit.RichEditControl DocumentEditor;
		public DevExpress.XtraEditors.SimpleButton LoadLicenseButton;
		public DevExpress.XtraEditors.SimpleButton ExportButton;
		public DevExpress.XtraEditors.MemoEdit LicenseCodeMemo;
		public DevExpress.XtraEditors.TextEdit EmailTextBox;
		public System.Windows.Forms.Label EmailLabel;
		/// <summary>
		/// The license must not be null, since its Status is read here.
		/// </summary>
		public LicenseActivationForm(LogicNP.CryptoLicensing.CryptoLicense license)
		{
			this.InitializeComponent();
			this.license = license;
			this.license.Status.ToString();
		}

		/// <summary>
		/// Relies on MailAddress throwing. A malformed address gives FormatException and an empty
		/// one gives ArgumentException, so both return false and any other exception propagates.
		/// </summary>
		public bool IsValidEmail(string email)
		{
			try
			{
				new System.Net.Mail.MailAddress(email);
				return true;
			}
			catch (System.FormatException)
			{
				return false;
			}
			catch (System.ArgumentException)
			{
				return false;
			}
		}
		private void CloseButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void SubmitButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/// <summary>
		/// An empty e-mail skips the format check here and is caught by the empty checks below.
		/// </summary>
		private void ExportButton_Click(object sender, System.EventArgs e)
		{
			if (this.EmailTextBox.Text != "")
			{
				if (!this.IsValidEmail(this.EmailTextBox.Text))
				{
					System.Windows.Forms.MessageBox.Show(StringTable.GetString(19625), StringTable.GetString(19714), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
			}
			// All three fields empty gets its own combined message; otherwise the first empty one
			// is reported, in the order company, name, e-mail.
			if (this.CompanyTextBox.Text == "")
			{
				if (this.NameTextBox.Text == "")
				{
					if (this.EmailTextBox.Text == "")
					{
						System.Windows.Forms.MessageBox.Show(StringTable.GetString(19757), StringTable.GetString(19882), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						return;
					}
				}
			}
			if (this.CompanyTextBox.Text == "")
			{
				System.Windows.Forms.MessageBox.Show(StringTable.GetString(19909), StringTable.GetString(19972), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}
			if (this.NameTextBox.Text == "")
			{
				System.Windows.Forms.MessageBox.Show(StringTable.GetString(20015), StringTable.GetString(20080), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}
			if (this.EmailTextBox.Text == "")
			{
				System.Windows.Forms.MessageBox.Show(StringTable.GetString(20125), StringTable.GetString(20190), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}
			// Appends to whatever the hidden editor already holds, which starts as "0", with the
			// same string-table separator before each field.
			this.DocumentEditor.Document.AppendText(StringTable.GetString(20235) + this.NameTextBox.Text + StringTable.GetString(20235) + this.CompanyTextBox.Text + StringTable.GetString(20235) + this.EmailTextBox.Text);
			System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
			dialog.Filter = StringTable.GetString(20240);
			dialog.FilterIndex = 1;
			dialog.RestoreDirectory = true;
			this.defaultFileName = StringTable.GetString(20349) + this.NameTextBox.Text + StringTable.GetString(3794) + this.CompanyTextBox.Text + StringTable.GetString(3785);
			dialog.FileName = this.defaultFileName;
			dialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				this.DocumentEditor.Document.SaveDocument(dialog.FileName, DevExpress.XtraRichEdit.DocumentFormat.PlainText);
				System.Windows.Forms.MessageBox.Show(StringTable.GetString(1199) + dialog.FileName + StringTable.GetString(20368), StringTable.GetString(21274), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			// Closes the form whether or not the save dialog was confirmed.
			this.Close();
		}

		/// <summary>
		/// Two characters or fewer stay yellow. For example, "AB" is yellow and "ABC" turns white.
		/// </summary>
		private void NameTextBox_EditValueChanged(object sender, System.EventArgs e)
		{
			if (this.NameTextBox.Text.Length > 2)
			{
				this.NameTextBox.BackColor = System.Drawing.Color.White;
				return;
			}
			this.NameTextBox.BackColor = System.Drawing.Color.Yellow;
		}

		private void LoadLicenseButton_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
			dialog.Filter = StringTable.GetString(21341);
			dialog.FilterIndex = 1;
			dialog.RestoreDirectory = true;
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					// Saved before any line is applied, because every line read overwrites the
					// license code.
					this.previousLicenseCode = this.license.LicenseCode;
					using (System.IO.StreamReader reader = new System.IO.StreamReader(dialog.FileName))
					{
						string line;
						// Each line replaces the previous one, so only the last line of the file
						// takes effect. An empty file leaves the code as it was.
						while ((line = reader.ReadLine()) != null)
						{
							this.LicenseCodeMemo.Text = line;
							this.license.LicenseCode = line;
						}
					}
					// Status is compared as text against a string-table entry rather than as an
					// enum value.
					if (this.license.Status.ToString() == StringTable.GetString(3220))
					{
						this.license.Save();
						System.Windows.Forms.MessageBox.Show(StringTable.GetString(21412), StringTable.GetString(2394), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						this.Close();
					}
					else
					{
						// Rejected codes are undone on the license and cleared from the memo.
						this.license.LicenseCode = this.previousLicenseCode;
						System.Windows.Forms.MessageBox.Show(StringTable.GetString(21515), StringTable.GetString(2394), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						this.LicenseCodeMemo.Text = "";
					}
				}
				catch (System.Exception)
				{
					// Any failure while opening the file or reading and applying its lines is
					// reduced to this one message.
					System.Windows.Forms.MessageBox.Show(StringTable.GetString(21640), StringTable.GetString(2394), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				}
			}
		}

		private void CompanyTextBox_EditValueChanged(object sender, System.EventArgs e)
		{
			if (this.CompanyTextBox.Text.Length > 2)
			{
				this.CompanyTextBox.BackColor = System.Drawing.Color.White;
				return;
			}
			this.CompanyTextBox.BackColor = System.Drawing.Color.Yellow;
		}

		/// <summary>
		/// This check is the real format test. It runs on leaving the box and can overwrite the
		/// white set by the length-only check while typing.
		/// </summary>
		private void EmailTextBox_Leave(object sender, System.EventArgs e)
		{
			if (this.IsValidEmail(this.EmailTextBox.Text))
			{
				this.EmailTextBox.BackColor = System.Drawing.Color.White;
				return;
			}
			this.EmailTextBox.BackColor = System.Drawing.Color.Yellow;
		}

		/// <summary>
		/// Checks only length, like the name and company boxes, so "a@b" turns white here before
		/// its format is checked.
		/// </summary>
		private void EmailTextBox_EditValueChanged(object sender, System.EventArgs e)
		{
			if (this.EmailTextBox.Text.Length > 2)
			{
				this.EmailTextBox.BackColor = System.Drawing.Color.White;
				return;
			}
			this.EmailTextBox.BackColor = System.Drawing.Color.Yellow;
		}

		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then lets the base form
		/// release its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and places the controls and wires their handlers. The document editor is hidden,
		/// starts with the text "0" and saves as plain text, which is the format used by Generate.
		/// </summary>
		private void InitializeComponent()
		{
			this.LoadLicenseButton = new DevExpress.XtraEditors.SimpleButton();
			this.LicenseCodeLabel = new System.Windows.Forms.Label();
			this.NameLabel = new System.Windows.Forms.Label();
			this.CompanyLabel = new System.Windows.Forms.Label();
			this.HiddenStatusLabel = new System.Windows.Forms.Label();
			this.StatusLabel = new System.Windows.Forms.Label();
			this.SerialNumberLabel = new System.Windows.Forms.Label();
			this.LicenseGroup = new DevExpress.XtraEditors.GroupControl();
			this.EmailTextBox = new DevExpress.XtraEditors.TextEdit();
			this.EmailLabel = new System.Windows.Forms.Label();
			this.DocumentEditor = new DevExpress.XtraRichEdit.RichEditControl();
			this.ExportButton = new DevExpress.XtraEditors.SimpleButton();
			this.CompanyTextBox = new DevExpress.XtraEditors.TextEdit();
			this.NameTextBox = new DevExpress.XtraEditors.TextEdit();
			this.SerialNumberTextBox = new DevExpress.XtraEditors.TextEdit();
			this.LicenseCodeMemo = new DevExpress.XtraEditors.MemoEdit();
			this.CloseButton = new DevExpress.XtraEditors.SimpleButton();
			this.SubmitButton = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.LicenseGroup)).BeginInit();
			this.LicenseGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.EmailTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CompanyTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NameTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SerialNumberTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LicenseCodeMemo.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// LoadLicenseButton
			// 
			this.LoadLicenseButton.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LoadLicenseButton.Appearance.Options.UseFont = true;
			this.LoadLicenseButton.ImageOptions.Image = Resources2.upload_32x32;
			this.LoadLicenseButton.Location = new System.Drawing.Point(41, 275);
			this.LoadLicenseButton.Name = "LoadLicenseButton";
			this.LoadLicenseButton.Size = new System.Drawing.Size(130, 46);
			this.LoadLicenseButton.TabIndex = 32;
			this.LoadLicenseButton.Text = "Import";
			this.LoadLicenseButton.Click += new System.EventHandler(this.LoadLicenseButton_Click);
			// 
			// LicenseCodeLabel
			// 
			this.LicenseCodeLabel.AutoSize = true;
			this.LicenseCodeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LicenseCodeLabel.Location = new System.Drawing.Point(43, 216);
			this.LicenseCodeLabel.Name = "LicenseCodeLabel";
			this.LicenseCodeLabel.Size = new System.Drawing.Size(94, 17);
			this.LicenseCodeLabel.TabIndex = 29;
			this.LicenseCodeLabel.Text = "Licence Code";
			// 
			// NameLabel
			// 
			this.NameLabel.AutoSize = true;
			this.NameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.NameLabel.Location = new System.Drawing.Point(43, 131);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(109, 17);
			this.NameLabel.TabIndex = 24;
			this.NameLabel.Text = "Organism Name";
			// 
			// CompanyLabel
			// 
			this.CompanyLabel.AutoSize = true;
			this.CompanyLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CompanyLabel.Location = new System.Drawing.Point(43, 159);
			this.CompanyLabel.Name = "CompanyLabel";
			this.CompanyLabel.Size = new System.Drawing.Size(108, 17);
			this.CompanyLabel.TabIndex = 22;
			this.CompanyLabel.Text = "Organism Code";
			// 
			// HiddenStatusLabel
			// 
			this.HiddenStatusLabel.AutoSize = true;
			this.HiddenStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.HiddenStatusLabel.Location = new System.Drawing.Point(41, 324);
			this.HiddenStatusLabel.Name = "HiddenStatusLabel";
			this.HiddenStatusLabel.Size = new System.Drawing.Size(136, 17);
			this.HiddenStatusLabel.TabIndex = 17;
			this.HiddenStatusLabel.Text = "Licence Key Genration";
			this.HiddenStatusLabel.Visible = false;
			// 
			// StatusLabel
			// 
			this.StatusLabel.BackColor = System.Drawing.SystemColors.Info;
			this.StatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.StatusLabel.ForeColor = System.Drawing.Color.Red;
			this.StatusLabel.Location = new System.Drawing.Point(106, 38);
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size(336, 45);
			this.StatusLabel.TabIndex = 7;
			this.StatusLabel.Text = "License Validity";
			this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SerialNumberLabel
			// 
			this.SerialNumberLabel.AutoSize = true;
			this.SerialNumberLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.SerialNumberLabel.Location = new System.Drawing.Point(43, 101);
			this.SerialNumberLabel.Name = "SerialNumberLabel";
			this.SerialNumberLabel.Size = new System.Drawing.Size(133, 17);
			this.SerialNumberLabel.TabIndex = 12;
			this.SerialNumberLabel.Text = "Distributor E-mail id";
			// 
			// LicenseGroup
			// 
			this.LicenseGroup.Controls.Add(this.EmailTextBox);
			this.LicenseGroup.Controls.Add(this.EmailLabel);
			this.LicenseGroup.Controls.Add(this.DocumentEditor);
			this.LicenseGroup.Controls.Add(this.ExportButton);
			this.LicenseGroup.Controls.Add(this.CompanyTextBox);
			this.LicenseGroup.Controls.Add(this.NameTextBox);
			this.LicenseGroup.Controls.Add(this.SerialNumberTextBox);
			this.LicenseGroup.Controls.Add(this.LoadLicenseButton);
			this.LicenseGroup.Controls.Add(this.StatusLabel);
			this.LicenseGroup.Controls.Add(this.HiddenStatusLabel);
			this.LicenseGroup.Controls.Add(this.SerialNumberLabel);
			this.LicenseGroup.Controls.Add(this.LicenseCodeLabel);
			this.LicenseGroup.Controls.Add(this.CompanyLabel);
			this.LicenseGroup.Controls.Add(this.NameLabel);
			this.LicenseGroup.Controls.Add(this.LicenseCodeMemo);
			this.LicenseGroup.Location = new System.Drawing.Point(12, 12);
			this.LicenseGroup.Name = "LicenseGroup";
			this.LicenseGroup.Size = new System.Drawing.Size(555, 359);
			this.LicenseGroup.TabIndex = 21;
			this.LicenseGroup.Text = "Update License Information";
			// 
			// EmailTextBox
			// 
			this.EmailTextBox.Location = new System.Drawing.Point(177, 184);
			this.EmailTextBox.Name = "EmailTextBox";
			this.EmailTextBox.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.EmailTextBox.Properties.Appearance.Options.UseFont = true;
			this.EmailTextBox.Size = new System.Drawing.Size(298, 22);
			this.EmailTextBox.TabIndex = 41;
			this.EmailTextBox.EditValueChanged += new System.EventHandler(this.EmailTextBox_EditValueChanged);
			this.EmailTextBox.Leave += new System.EventHandler(this.EmailTextBox_Leave);
			// 
			// EmailLabel
			// 
			this.EmailLabel.AutoSize = true;
			this.EmailLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.EmailLabel.Location = new System.Drawing.Point(43, 187);
			this.EmailLabel.Name = "EmailLabel";
			this.EmailLabel.Size = new System.Drawing.Size(42, 17);
			this.EmailLabel.TabIndex = 40;
			this.EmailLabel.Text = "E-mail";
			// 
			// DocumentEditor
			// 
			this.DocumentEditor.Location = new System.Drawing.Point(177, 322);
			this.DocumentEditor.Name = "DocumentEditor";
			this.DocumentEditor.Options.DocumentSaveOptions.CurrentFormat = DevExpress.XtraRichEdit.DocumentFormat.PlainText;
			this.DocumentEditor.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
			this.DocumentEditor.Options.HorizontalScrollbar.Visibility = DevExpress.XtraRichEdit.RichEditScrollbarVisibility.Hidden;
			this.DocumentEditor.Options.Layout.SimpleView.MatchHorizontalTableIndentsToTextEdge = false;
			this.DocumentEditor.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
			this.DocumentEditor.Options.VerticalScrollbar.Visibility = DevExpress.XtraRichEdit.RichEditScrollbarVisibility.Hidden;
			this.DocumentEditor.Size = new System.Drawing.Size(326, 25);
			this.DocumentEditor.TabIndex = 39;
			this.DocumentEditor.Text = "0";
			this.DocumentEditor.Visible = false;
			// 
			// ExportButton
			// 
			this.ExportButton.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ExportButton.Appearance.Options.UseFont = true;
			this.ExportButton.ImageOptions.Image = Resources2.general_32x321;
			this.ExportButton.Location = new System.Drawing.Point(177, 275);
			this.ExportButton.Name = "ExportButton";
			this.ExportButton.Size = new System.Drawing.Size(256, 46);
			this.ExportButton.TabIndex = 37;
			this.ExportButton.Text = "Generate License Code";
			this.ExportButton.Click += new System.EventHandler(this.ExportButton_Click);
			// 
			// CompanyTextBox
			// 
			this.CompanyTextBox.Location = new System.Drawing.Point(177, 156);
			this.CompanyTextBox.Name = "CompanyTextBox";
			this.CompanyTextBox.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CompanyTextBox.Properties.Appearance.Options.UseFont = true;
			this.CompanyTextBox.Size = new System.Drawing.Size(214, 22);
			this.CompanyTextBox.TabIndex = 35;
			this.CompanyTextBox.EditValueChanged += new System.EventHandler(this.CompanyTextBox_EditValueChanged);
			// 
			// NameTextBox
			// 
			this.NameTextBox.Location = new System.Drawing.Point(177, 128);
			this.NameTextBox.Name = "NameTextBox";
			this.NameTextBox.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.NameTextBox.Properties.Appearance.Options.UseFont = true;
			this.NameTextBox.Size = new System.Drawing.Size(214, 22);
			this.NameTextBox.TabIndex = 34;
			this.NameTextBox.EditValueChanged += new System.EventHandler(this.NameTextBox_EditValueChanged);
			// 
			// SerialNumberTextBox
			// 
			this.SerialNumberTextBox.Location = new System.Drawing.Point(177, 100);
			this.SerialNumberTextBox.Name = "SerialNumberTextBox";
			this.SerialNumberTextBox.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.SerialNumberTextBox.Properties.Appearance.Options.UseFont = true;
			this.SerialNumberTextBox.Size = new System.Drawing.Size(132, 22);
			this.SerialNumberTextBox.TabIndex = 33;
			// 
			// LicenseCodeMemo
			// 
			this.LicenseCodeMemo.Location = new System.Drawing.Point(177, 214);
			this.LicenseCodeMemo.Name = "LicenseCodeMemo";
			this.LicenseCodeMemo.Properties.Appearance.BackColor = System.Drawing.Color.Yellow;
			this.LicenseCodeMemo.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LicenseCodeMemo.Properties.Appearance.Options.UseBackColor = true;
			this.LicenseCodeMemo.Properties.Appearance.Options.UseFont = true;
			this.LicenseCodeMemo.Properties.BeepOnError = true;
			this.LicenseCodeMemo.Size = new System.Drawing.Size(368, 53);
			this.LicenseCodeMemo.TabIndex = 38;
			// 
			// CloseButton
			// 
			this.CloseButton.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CloseButton.Appearance.Options.UseFont = true;
			this.CloseButton.Location = new System.Drawing.Point(499, 377);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(66, 26);
			this.CloseButton.TabIndex = 23;
			this.CloseButton.Text = "Close";
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
			// 
			// SubmitButton
			// 
			this.SubmitButton.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.SubmitButton.Appearance.Options.UseFont = true;
			this.SubmitButton.Location = new System.Drawing.Point(421, 377);
			this.SubmitButton.Name = "SubmitButton";
			this.SubmitButton.Size = new System.Drawing.Size(66, 26);
			this.SubmitButton.TabIndex = 22;
			this.SubmitButton.Text = "Submit";
			this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
			// 
			// EditInfoCode
			// 
			this.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(578, 415);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.SubmitButton);
			this.Controls.Add(this.LicenseGroup);
			this.IconOptions.LargeImage = Resources2.radio_32x32;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditInfoCode";
			this.Text = "License Code Edit";
			((System.ComponentModel.ISupportInitialize)(this.LicenseGroup)).EndInit();
			this.LicenseGroup.ResumeLayout(false);
			this.LicenseGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.EmailTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CompanyTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NameTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SerialNumberTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LicenseCodeMemo.Properties)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
