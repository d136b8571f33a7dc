/*
 * Event handlers for the main ribbon form. They fill and reset input fields and pick files and
 * folders. They load and save a seven-line settings file, start an acquisition run after checking
 * the output path, show print preview and the license, about and info panels, and ask before the
 * form closes. The handlers share form fields such as attemptCount, confirmAnswer, saveResult,
 * dataFile and ChannelCount, which keep their values between calls. Load and save use the same
 * line order, so a file written by one reads back correctly in the other.
 */
namespace DataAcquisition{
using System;
using System.Windows.Forms;
public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm {

		/// <summary>
		/// Puts the form in its starting state. The search range becomes 100 to 160 and the step
		/// comes from resources. Saving is checked, and the three derived fields are copied from
		/// massBox, springBox and samplingRateBox. activateButton is disabled, attemptCount goes
		/// back to zero and activationGroup is enabled again.
		/// </summary>
		private void LoadDefaults(object sender, EventArgs e) {
			searchStartNumeric.Value = new decimal(100);
			searchEndNumeric.Value = new decimal(160);
			searchStepBox.Text = Resources3.GetString(4476);
			saveEnabledCheckBox.Checked = true;
			percentNumeric.Text = massBox.Text;
			maskedKeyBox.Text = springBox.Text;
			maskedBaseCode.Text = samplingRateBox.Text;
			activateButton.Enabled = false;
			attemptCount = 0;
			activationGroup.Enabled = true;
		}

		/// <summary>
		/// Does the same copying, disabling and counter reset as LoadDefaults, but unchecks saving
		/// and leaves the search range, step and activationGroup as they are.
		/// </summary>
		private void ResetFields(object sender, EventArgs e) {
			saveEnabledCheckBox.Checked = false;
			percentNumeric.Text = massBox.Text;
			maskedKeyBox.Text = springBox.Text;
			maskedBaseCode.Text = samplingRateBox.Text;
			activateButton.Enabled = false;
			attemptCount = 0;
		}

		/// <summary>
		/// dataFile and filePathBox change only on OK, so a cancelled dialog keeps the previous
		/// file and path text.
		/// </summary>
		private void BrowseSourceFile(object sender, EventArgs e) {
			System.Windows.Forms.OpenFileDialog openDialog = new System.Windows.Forms.OpenFileDialog();
			openDialog.Filter = Resources3.GetString(1024);
			openDialog.Title = Resources3.GetString(1053);
			if (System.Windows.Forms.DialogResult.OK == openDialog.ShowDialog()) {
				dataFile = new System.IO.FileInfo(openDialog.FileName);
				filePathBox.Text = dataFile.Name;
				// The clock is read once, so the whole name built below carries one consistent
				// timestamp.
				DateTime now = DateTime.Now;
				// This replaces the name set just above. The result is the directory, the name
				// without its extension and a local timestamp taken once from now.
				filePathBox.Text = dataFile.DirectoryName
						+ Resources3.GetString(1196)
						+ System.IO.Path.GetFileNameWithoutExtension(dataFile.Name)
						+ Resources3.GetString(1171)
						+ now.ToString(Resources3.GetString(1174))
						+ Resources3.GetString(1187);
			}
		}

		/// <summary>
		/// Each call flips the panel between shown and hidden.
		/// </summary>
		private void ToggleDetailsPanel(object sender, EventArgs e) {
			if (!advancedGroupBox.Visible) {
				advancedGroupBox.Visible = true;
			} else {
				advancedGroupBox.Visible = false;
			}
		}

		/// <summary>
		/// Close raises OnFormClosing, so leaving through this ribbon item still asks for
		/// confirmation.
		/// </summary>
		private void OnExitClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			this.Close();
		}

		/// <summary>
		/// This runs only after OnFormClosing let the close go ahead, and Application.Exit then
		/// shuts down the application rather than just this form.
		/// </summary>
		private void OnFormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
			Application.Exit();
		}

		private void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
			// Any answer other than Yes cancels the close and keeps the form open.
			if (System.Windows.Forms.DialogResult.Yes != System.Windows.Forms.MessageBox.Show(
					Resources3.GetString(4483),
					Resources3.GetString(2394),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question))
			{
				e.Cancel = true;
			}
		}

		private void BrowseFolder2(object sender, EventArgs e) {
			// folderDialog is a field reused on every call, so its SelectedPath carries over
			// between calls, while folderEdit changes only on OK.
			if (System.Windows.Forms.DialogResult.OK == folderDialog.ShowDialog()) {
				string selectedPath = folderDialog.SelectedPath;
				folderEdit.Text = selectedPath;
			}
		}

		private void PrintPreview(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			// Each page is drawn by DrawFormToPage, and the landscape default applies to every
			// page of the document.
			System.Drawing.Printing.PrintDocument document = new System.Drawing.Printing.PrintDocument();
			document.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.DrawFormToPage);
			document.DefaultPageSettings.Landscape = true;
			System.Windows.Forms.PrintPreviewDialog previewDialog = new System.Windows.Forms.PrintPreviewDialog();
			previewDialog.Document = document;
			previewDialog.ShowDialog();
			// Both objects are disposed once the modal preview returns, so a fresh document is
			// built for each preview.
			previewDialog.Dispose();
			document.Dispose();
		}

		private void OnTabSelecting(object sender, DevExpress.XtraTab.TabPageCancelEventArgs e) {
			// currentTab takes whatever SelectedTabPage the control reports at the moment the
			// event fires.
			currentTab = ((DevExpress.XtraTab.XtraTabControl) sender).SelectedTabPage;
			// Only a page with an empty caption changes anything. If confirmAnswer is Yes,
			// firstTab is disabled and graphTabPage enabled; otherwise it is the reverse, so
			// exactly one of the two stays usable.
			if (currentTab.Text == "") {
				if (System.Windows.Forms.DialogResult.Yes == confirmAnswer) {
					firstTab.PageEnabled = false;
					graphTabPage.PageEnabled = true;
				} else {
					firstTab.PageEnabled = true;
					graphTabPage.PageEnabled = false;
				}
			}
		}

		private void ShowInfoPanel(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			infoPanel.Show();
		}

		/// <summary>
		/// Reads seven lines in a fixed order into seven boxes. The order must match
		/// SaveSettingsFile line for line, or values land in the wrong boxes.
		/// </summary>
		private void LoadSettingsFile(object sender, EventArgs e) {
			System.Windows.Forms.OpenFileDialog openDialog = new System.Windows.Forms.OpenFileDialog();
			openDialog.Filter = Resources3.GetString(4524);
			openDialog.Title = Resources3.GetString(4569);
			if (System.Windows.Forms.DialogResult.OK == openDialog.ShowDialog()) {
				if (openDialog.FileName != "") {
					try {
						using ( System.IO.StreamReader sr = new System.IO.StreamReader(openDialog.FileName)) {
							// Each ReadLine takes the next line, and a file with fewer than seven
							// lines yields null for every missing line.
							accelerometerBox.Text = sr.ReadLine();
							areaBox.Text = sr.ReadLine();
							concreteBox.Text = sr.ReadLine();
							massBox.Text = sr.ReadLine();
							springBox.Text = sr.ReadLine();
							keyBox.Text = sr.ReadLine();
							notesBox.Text = sr.ReadLine();
							sr.Close();
						}
					} catch (Exception ex) {
						DataAcquisition.ReportViewControl reportView = new DataAcquisition.ReportViewControl();
						reportView.ReportMemo.Text = ex.ToString();
						System.Windows.Forms.DialogResult result = DevExpress.XtraEditors.XtraDialog.Show(reportView, Resources3.GetString(4620), MessageBoxButtons.OKCancel);
					}
				}
			}
		}

		/// <summary>
		/// Runs the acquisition with mode 0. When confirmAnswer is Yes, the path check is skipped
		/// entirely and the path box is reset to white.
		/// </summary>
		private void ValidateAndApply(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			int mode = 0;
			if (System.Windows.Forms.DialogResult.Yes == confirmAnswer) {

				filePathBox.BackColor = System.Drawing.Color.White;
				RunAcquisition(mode);
			} else {

				// For example, an empty path with saving unchecked shows a warning, marks the box
				// yellow and starts nothing. The same empty path with saving checked runs
				// normally, and any non-empty path always runs.
				if (filePathBox.Text == "") {
					if (!saveEnabledCheckBox.Checked) {
						System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(
								Resources3.GetString(609),
								Resources3.GetString(698),
								MessageBoxButtons.OK,
								MessageBoxIcon.Exclamation);
						// The yellow mark stays until a later call reaches one of the white
						// branches.
						filePathBox.BackColor = System.Drawing.Color.Yellow;
					} else {
						filePathBox.BackColor = System.Drawing.Color.White;
						RunAcquisition(mode);
					}
				} else {
					filePathBox.BackColor = System.Drawing.Color.White;
					RunAcquisition(mode);
				}
			}
		}

		/// <summary>
		/// Writes the same seven boxes in the order LoadSettingsFile reads them. RestoreDirectory
		/// puts the working directory back after the dialog closes.
		/// </summary>
		private void SaveSettingsFile(object sender, EventArgs e) {
			System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog();
			saveDialog.Filter = Resources3.GetString(4673);
			saveDialog.FilterIndex = 1;
			saveDialog.RestoreDirectory = true;
			if (System.Windows.Forms.DialogResult.OK == saveDialog.ShowDialog()) {
				try {
					// StreamWriter creates the chosen file or overwrites its existing contents.
					using ( System.IO.StreamWriter sw = new System.IO.StreamWriter(saveDialog.FileName)) {
						sw.WriteLine(accelerometerBox.Text);
						sw.WriteLine(areaBox.Text);
						sw.WriteLine(concreteBox.Text);
						sw.WriteLine(massBox.Text);
						sw.WriteLine(springBox.Text);
						sw.WriteLine(keyBox.Text);
						sw.WriteLine(notesBox.Text);
						sw.Close();
					}
				} catch (Exception ex) {
					DataAcquisition.ReportViewControl reportView = new DataAcquisition.ReportViewControl();
					reportView.ReportMemo.Text = ex.ToString();
					System.Windows.Forms.DialogResult result = DevExpress.XtraEditors.XtraDialog.Show(reportView, Resources3.GetString(4784), MessageBoxButtons.OKCancel);
				}
			}
		}

		/// <summary>
		/// Builds a LicenseActivationForm from License and shows it modally. The storage mode is
		/// set to file before any status is read, so the checks below see that mode.
		/// </summary>
		private void ShowLicenseInfo(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			DataAcquisition.LicenseActivationForm licenseForm = new DataAcquisition.LicenseActivationForm(License);
			License.StorageMode = LogicNP.CryptoLicensing.LicenseStorageMode.ToFile;
			if (License.IsEvaluationLicense() == false) {
				// A status matching this resource string gives a green label, every editor and
				// button disabled and the expiry date in SerialNumberTextBox. Any other status
				// gives a red label with license loading left enabled.
				if (License.Status.ToString() == Resources3.GetString(3220)) {
					licenseForm.StatusLabel.Text = Resources3.GetString(4845);
					licenseForm.StatusLabel.ForeColor = System.Drawing.Color.Green;
					licenseForm.NameTextBox.Text = License.GetUserDataFieldValue(Resources3.GetString(4872), Resources3.GetString(4897));
					licenseForm.NameTextBox.Enabled = false;
					licenseForm.CompanyTextBox.Text = License.GetUserDataFieldValue(Resources3.GetString(4900), Resources3.GetString(4897));
					licenseForm.CompanyTextBox.Enabled = false;
					licenseForm.DocumentEditor.Enabled = false;
					licenseForm.SerialNumberTextBox.Text = License.DateExpires.ToShortDateString();
					licenseForm.HiddenStatusLabel.Enabled = false;
					licenseForm.ExportButton.Enabled = false;
					licenseForm.LoadLicenseButton.Enabled = false;
					licenseForm.LicenseCodeLabel.Enabled = false;
					licenseForm.LicenseCodeMemo.Enabled = false;
					licenseForm.LicenseCodeMemo.BackColor = System.Windows.Forms.Control.DefaultBackColor;
				} else {
					licenseForm.StatusLabel.Text = Resources3.GetString(4923);
					licenseForm.StatusLabel.ForeColor = System.Drawing.Color.Red;
					licenseForm.NameTextBox.Text = License.GetUserDataFieldValue(Resources3.GetString(4872), Resources3.GetString(4897));
					licenseForm.NameTextBox.Enabled = false;
					licenseForm.CompanyTextBox.Text = License.GetUserDataFieldValue(Resources3.GetString(4900), Resources3.GetString(4897));
					licenseForm.CompanyTextBox.Enabled = false;
					licenseForm.DocumentEditor.Enabled = false;
					licenseForm.SerialNumberTextBox.Text = License.DateExpires.ToShortDateString();
					licenseForm.HiddenStatusLabel.Enabled = false;
					licenseForm.ExportButton.Enabled = false;
					licenseForm.LoadLicenseButton.Enabled = true;
					licenseForm.LicenseCodeLabel.Enabled = true;
					licenseForm.LicenseCodeMemo.Enabled = false;
				}
			} else if (License.IsEvaluationLicense()) {
				licenseForm.StatusLabel.Text = Resources3.GetString(4954);
				licenseForm.StatusLabel.ForeColor = System.Drawing.Color.Green;
				licenseForm.NameTextBox.Text = License.GetUserDataFieldValue(Resources3.GetString(4872), Resources3.GetString(4897));
				licenseForm.NameTextBox.Enabled = false;
				licenseForm.CompanyTextBox.Text = License.GetUserDataFieldValue(Resources3.GetString(4900), Resources3.GetString(4897));
				licenseForm.CompanyTextBox.Enabled = false;
				licenseForm.DocumentEditor.Enabled = false;
				licenseForm.HiddenStatusLabel.Enabled = false;
				licenseForm.ExportButton.Enabled = false;
				licenseForm.LoadLicenseButton.Enabled = true;
				licenseForm.LicenseCodeLabel.Enabled = true;
				licenseForm.LicenseCodeMemo.Enabled = true;
				// The value shown is one more than the remaining days, so RemainingUsageDays of 6
				// puts 7 in ChannelCount and the box. ChannelCount keeps this value after the
				// dialog closes.
				if (License.HasMaxUsageDays) {
					ChannelCount = License.RemainingUsageDays + 1;
					licenseForm.SerialNumberTextBox.Text = ChannelCount.ToString();
					licenseForm.SerialNumberLabel.Text = Resources3.GetString(4993);
				}
			} else {
				licenseForm.StatusLabel.Text = Resources3.GetString(5034);
				licenseForm.NameTextBox.Enabled = false;
				licenseForm.CompanyTextBox.Enabled = false;
				licenseForm.DocumentEditor.Enabled = false;
				licenseForm.LoadLicenseButton.Enabled = false;
				licenseForm.LicenseCodeLabel.Enabled = false;
				licenseForm.LicenseCodeMemo.Enabled = false;
			}
			System.Windows.Forms.DialogResult result = licenseForm.ShowDialog();
		}

		private void ShowLicensePanel(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			licensePanel.Show();
		}

		private void ShowAboutBox(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			DataAcquisition.AboutForm aboutForm = new DataAcquisition.AboutForm();
			System.Windows.Forms.DialogResult result = aboutForm.ShowDialog();
			aboutForm.Dispose();
		}

		private void OnTrialCheckChanged(object sender, EventArgs e) {
			// Checking enables the cut time field on a white background together with retryButton.
			// Unchecking disables both and restores the default background.
			if (manualCutCheckBox.Checked) {
				cutTimeNumeric.Enabled = true;
				cutTimeNumeric.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))));
				retryButton.Enabled = true;
			} else {
				cutTimeNumeric.Enabled = false;
				cutTimeNumeric.BackColor = System.Windows.Forms.Control.DefaultBackColor;
				retryButton.Enabled = false;
			}
		}

		private void OnAdvancedCheckChanged(object sender, EventArgs e) {
			if (advancedCheckBox.Checked) {
				// The answer is kept in the saveResult field rather than a local, so it can still
				// be read after this handler returns.
				saveResult = System.Windows.Forms.MessageBox.Show(
						Resources3.GetString(5059),
						Resources3.GetString(5235),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Exclamation );
				if ( System.Windows.Forms.DialogResult.Yes == saveResult ) {
					advancedGroup.Enabled = true;
				} else {
					// Any answer but Yes reverts the check, so advancedGroup is enabled only after
					// a confirmed Yes.
					advancedCheckBox.Checked = false;
				}
			} else {
				advancedGroup.Enabled = false;
			}
		}

		/// <summary>
		/// The designer's components container is released only on an explicit dispose, while
		/// base.Dispose runs in both cases so the form's own resources are always freed.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if ( disposing ) {
				if ( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
