/*
 * Handles MainForm's tool buttons and routines. Two sampling routines each open MccDaq board 0,
 * set digital bit 3, and scan 128 samples from analog channel 2 into a Windows buffer. They
 * convert the samples to volts and show the mean, one as an excitation reading in keyBox and one
 * as a strain-gauge level on progressBar. SampleAndUpdateGauge relies on SampleAndDisplayAverage
 * having run first, because it parses keyBox's text under the en-US culture that routine sets.
 * Board, OutputState, LastError, firstChannel, rawSamples and hanningWindow are form state shared
 * across these methods. The rest saves settings and a device table, prints a snapshot of the form,
 * and runs a CryptoLicensing check that enables or hides the main panels.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Reflection;
using System.Linq;

using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;

using MccDaq;
using ZedGraph;
using LogicNP.CryptoLicensing;

namespace DataAcquisition {
	public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm {
        private void OnPanelScroll(object sender, ScrollEventArgs e) {
        }

        private void OnFirstEmptyClick(object sender, EventArgs e) {
        }

        private void OnSecondEmptyClick(object sender, EventArgs e) {

        }

        private void OnThirdEmptyClick(object sender, EventArgs e) {
        }

        /// <summary>
        /// Marks exportButton with a yellow background and the standard control text color.
        /// </summary>
        private void HighlightLabelWarning(object sender, EventArgs e) {
            exportButton.BackColor = System.Drawing.Color.Yellow;
            exportButton.ForeColor = System.Drawing.SystemColors.ControlText;
        }

        /// <summary>
        /// Each raised event adds one to sampleRate.
        /// </summary>
        private void IncrementClickCount(object sender, EventArgs e) {
            sampleRate++;
        }

        /// <summary>
        /// Measures the excitation voltage by setting bit 3 high, scanning, and averaging 128
        /// converted samples. The mean is written to keyBox with three decimals. Below 4.90 V the
        /// reading is replaced by the saved FRvoltage setting text.
        /// </summary>
        private void SampleAndDisplayAverage() {
            int Gain = 128;
            int LowChan = 2;
            int HighChan = 2;
            int Rate = 10000;
            int excite_point = 0;
            float excite_volts_ave = 0;
            float excite_volts_total = 0;

            //Declare UL Range for AInScan
            InputRange = Range.Bip10Volts;

            // A new MccBoard for board 0 is created on every call and stored in Board, which
            // ToggleDigitalOutput later drives.
            int boardNum = 0;
            // Declare UL for Windows boardConstruct
            Board = new MccDaq.MccBoard(boardNum);

            // set the output bit high
            OutputState = MccDaq.DigitalLogicState.High;

            // sampleCount is passed as the bit number, so bit 3 of DigitalPortKind goes high here;
            // SampleAndUpdateGauge drives the same bit low.
            sampleCount = 3;
            LastError = Board.DBitOut(DigitalPortKind, sampleCount, OutputState);
      
            // Gain (128) acts as the sample count. It sizes the Windows buffer, sets how many
            // points AInScan collects and bounds the conversion loop. LowChan and HighChan are
            // both 2, so every sample comes from channel 2.
            firstChannel = MccDaq.MccService.WinBufAlloc(Gain);

            // Collect the values with AInScan().
            ScanMode = MccDaq.ScanOptions.Default;
            // Rate is passed by ref because the driver may write back the rate it actually used.
            LastError = Board.AInScan(LowChan, HighChan, Gain, ref Rate, InputRange, firstChannel, ScanMode);

            // Convert the data from our memory buffer to an array
            LastError = MccDaq.MccService.WinBufToArray(firstChannel, out rawSamples[0], excite_point, Gain);

            //convert raw data to Volts for measuring excitation voltage
            for (int index = 0; index < Gain; index++) {
                // Each raw count is converted to volts for the ±10 V range and stored in
                // hanningWindow, overwriting its first 128 entries; rawSamples and hanningWindow
                // must each hold at least 128 elements.
                MccDaq.ErrorInfo result = Board.ToEngUnits(InputRange, rawSamples[index], out hanningWindow[index]);

                //sum voltages to take an average
                excite_volts_total = excite_volts_total + hanningWindow[index];
            }
            // Mean over the 128 samples; for example, a total of 640.0 V gives 5.000 V.
            excite_volts_ave = excite_volts_total / Gain;

            //Display excitation voltage
            keyBox.Text = excite_volts_ave.ToString("f3", System.Globalization.CultureInfo.InvariantCulture);

            // Switching the thread culture makes later culture-dependent parsing, such as
            // Convert.ToSingle on keyBox in SampleAndUpdateGauge, read the period written by the
            // invariant format above as the decimal separator.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            // Example: a mean of 4.873 fails the 4.90 test, so keyBox shows the stored FRvoltage
            // string instead of the measurement.
            if (excite_volts_ave < 4.90) {
                keyBox.Text = (graphtest.Properties.Settings.Default.FRvoltage);
            }

            // Free the buffer and its associated memory
            LastError = MccDaq.MccService.WinBufFree(firstChannel);
            // Zeroing the handle after WinBufFree records that no buffer is held between calls.
            firstChannel = 0;
        }

        /// <summary>
        /// Reads the strain-gauge voltage with the same scan and average as the excitation routine,
        /// but with bit 3 driven low. The mean is mapped onto progressBar over 5.2 to 6.8 V, and
        /// the bar is cleared when keyBox reports excitation below 4.9 V.
        /// </summary>
        private void SampleAndUpdateGauge() {
            int Gain = 128;
            int LowChan = 2;
            int HighChan = 2;
            int Rate = 10000;
            int gaugePercent;
            int point_ave = 0;
            float SGvolts_total = 0;
            float SGvolts_ave = 0;

            //Declare UL Range for AInScan
            InputRange = Range.Bip10Volts;

            int boardNum = 0;
            // Declare UL for Windows boardConstruct
            Board = new MccDaq.MccBoard(boardNum);

            // initialize output low
            OutputState = MccDaq.DigitalLogicState.Low;
            // Bit 3 again, now set low, which undoes the high level set by
            // SampleAndDisplayAverage.
            sampleCount = 3;
            // send a zero
            LastError = Board.DBitOut(DigitalPortKind, sampleCount, OutputState);
            firstChannel = MccDaq.MccService.WinBufAlloc(Gain);
            // Collect the values with AInScan().
            ScanMode = MccDaq.ScanOptions.Default; 
            LastError = Board.AInScan(LowChan, HighChan, Gain, ref Rate, InputRange, firstChannel, ScanMode);
          
            // Convert the data from our memory buffer to an array
            LastError = MccDaq.MccService.WinBufToArray(firstChannel, out rawSamples[0], point_ave, Gain);
            for (int point = 0; point < Gain; point++) {
                MccDaq.ErrorInfo result = Board.ToEngUnits(InputRange, rawSamples[point], out hanningWindow[point]);
                SGvolts_total += hanningWindow[point];
            }
            // Mean over the 128 channel-2 samples in volts.
            SGvolts_ave = SGvolts_total / Gain;

            // Means above 6.8 V clamp the bar at 100 and means below 5.2 V at 0. A mean of exactly
            // 5.2 or 6.8 matches none of the three tests and leaves the bar at its previous value.
            if (SGvolts_ave > 6.8f) {
                progressBar.Value = 100;
            }
            if (SGvolts_ave < 5.2f) {
                progressBar.Value = 0;
            }
            if (SGvolts_ave < 6.8f & SGvolts_ave > 5.2f) {
                // Maps 5.2 V to 0% and 6.8 V to 100%. Example: 6.0 V gives (1 - 0.8 / 1.6) * 100
                // = 50.
                gaugePercent = System.Convert.ToInt16((1 - (((float)6.8 - SGvolts_ave) / ((float)6.8 - (float)5.2))) * 100);
                // Convert.ToInt16 rounds to the nearest integer, so 6.01 V gives (1 - 0.79 / 1.6)
                // * 100 = 50.6, shown as 51.
                progressBar.Value = gaugePercent;
            }
            // Formatted with the current culture, which SampleAndDisplayAverage sets to en-US.
            notesBox.Text = (SGvolts_ave).ToString("f3");

            // keyBox must hold a number readable in the current culture; empty or non-numeric text
            // makes Convert.ToSingle throw FormatException. A reading under 4.9 V zeroes the bar
            // and blanks progressLabel, whatever the gauge computed above.
            if (System.Convert.ToSingle(keyBox.Text) < 4.9) {
                progressBar.Value = 0;
                progressLabel.Text = "";
                progressLabel.ForeColor = Color.Red;
            }
             
            // Free the buffer and its associated memory
            LastError = MccDaq.MccService.WinBufFree(firstChannel);
            firstChannel = 0;
        }

        /// <summary>
        /// Switches digital bit 0 on the board held in Board, which the sampling routines assign.
        /// The button's color is the only record of the state: red means off, so a click turns the
        /// output high and the button green, and any other color turns it low and red.
        /// </summary>
        private void ToggleDigitalOutput(object sender, EventArgs e) {
            int portnumber = 0;
            if (calibrateButton.BackColor == Color.Red) {
                calibrateButton.BackColor = Color.LimeGreen;
                calibrateButton.Text = "Strain gauge shutoff\nvalve is on";
                // Refresh repaints the new color and text before the digital write runs.
                calibrateButton.Refresh();
                
                OutputState = MccDaq.DigitalLogicState.High;
                LastError = Board.DBitOut(DigitalPortKind, portnumber, OutputState);
            } else {
                calibrateButton.BackColor = Color.Red;
                OutputState = MccDaq.DigitalLogicState.Low;
                LastError = Board.DBitOut(DigitalPortKind, portnumber, OutputState);
                calibrateButton.Text = "Strain gauge shutoff\nvalve is off";
            }
        }

        /// <summary>
        /// Copies five text boxes into user settings and persists them with Save; the values are
        /// stored as text exactly as typed.
        /// </summary>
        private void SaveSettings(object sender, EventArgs e) {
            graphtest.Properties.Settings.Default.AAA_Accelerometer = accelerometerBox.Text;    
            graphtest.Properties.Settings.Default.AAAConcrete = concreteBox.Text;
            graphtest.Properties.Settings.Default.AAA_Gain = areaBox.Text;       
            graphtest.Properties.Settings.Default.AAAMass = massBox.Text;
            graphtest.Properties.Settings.Default.AAAspring = springBox.Text; 
            graphtest.Properties.Settings.Default.Save();
            
            MessageBox.Show("Settings Saved to permanent storage and will be used at the next startup.", "Save Commit", MessageBoxButtons.OK, MessageBoxIcon.Information); 
            
        }

        /// <summary>
        /// Shows a modeless RegisterForm; every click opens another instance.
        /// </summary>
        private void OpenDetailForm(object sender, EventArgs e) {

            RegisterForm detailForm = new RegisterForm();
            detailForm.Show();
            
        }

        private void OnFourthEmptyClick(object sender, EventArgs e) {
        }

        /// <summary>
        /// Treats hanningWindow as interleaved triples of 4096 values. It adds 5 V to every element
        /// at offset 1 and at offset 2, then averages 1024 values of each starting at 121 and 122.
        /// The offsets are added in place, so each call adds another 5 V.
        /// </summary>
        private void ComputeFilteredAverages() {
            float sum1;
            float average_FirstHalf;
            float sum2;
            float average_SecondHalf; 
                 
            // Touches indices 1, 4, 7 … 4093.
            for (int index = 1; index < 4096; index = index + 3) { 
                hanningWindow[index] = hanningWindow[index] + (float)5.0;    //Adjust Strain Gauge A
            }

            sum1 = 0;
            // Reads indices 121, 124 … 121 + 3 × 1023 = 3190, all on the offset-1 positions
            // adjusted above.
            int index1 = 121;
             
             //--- Average first half of Strain Gauge A
            for (int i = 0; i < 1024; i++) {
                float number1 = hanningWindow[index1];
                sum1 = sum1 + number1;
                index1 = index1 + 3;
             }

            average_FirstHalf = sum1 / 1024;

            // Touches indices 2, 5 … 4094, so hanningWindow must hold at least 4095 elements.
            for (int index = 2; index < 4096; index = index + 3) {
                hanningWindow[index] = hanningWindow[index] + (float)5.0;   //Adjust Strain Gauge B
            }

            sum2 = 0;
            // Reads indices 122 … 3191, all on the offset-2 positions.
            int index2 = 122; 

            //--- Average second half of Strain Gauge B 
            for (int i = 0; i < 1024; i++) {
                float number2 = hanningWindow[index2];
                sum2 = sum2 + number2;
                index2 = index2 + 3;
            }

            average_SecondHalf = sum2 / 1024;
        }

        private void OnFifthEmptyClick(object sender, EventArgs e) {
        }

        /// <summary>
        /// Opens a modal print preview of the whole form on a landscape page, with DrawFormToPage
        /// supplying the page image.
        /// </summary>
        private void ShowPrintPreview(object sender, EventArgs e) {
            //  Create a PrintDocument instance.
            PrintDocument pd = new PrintDocument();
            //  Add a repaint event for the displayed form (the sender object)

            //  contained in the print document.
            pd.PrintPage += new PrintPageEventHandler(DrawFormToPage);
            pd.DefaultPageSettings.Landscape = true;

            PrintPreviewDialog previewDlg = new PrintPreviewDialog();

            //  Display the Print Preview dialog.
            previewDlg.Document = pd;
            previewDlg.ShowDialog();
            // ShowDialog blocks until the preview closes, so disposing here releases the dialog
            // and document only after use.
            previewDlg.Dispose();
            pd.Dispose();
        }

        /// <summary>
        /// Captures the form at its current size into a bitmap and draws it onto the print page.
        /// </summary>
        private void DrawFormToPage(object sender, PrintPageEventArgs e) {
            // Create a Bitmap and call the DrawToBitmap method of the form to link the Bitmap 
            // to the current form (the sender object).  Then, the Bitmap instance is drawn 
            // on the graphics surface of the print document page in the PrintPage event.
            
            Bitmap bitmap = new Bitmap(this.Width, this.Height);

            RectangleF sourceRectPrint = new RectangleF(0, 0, this.Width, this.Height);
            this.DrawToBitmap(bitmap, new Rectangle(0, 0, this.Width, this.Height));
            float aspectRatio = (float)bitmap.Height / bitmap.Width;
            int pwidth = e.PageSettings.PaperSize.Width;
            int pheight = e.PageSettings.PaperSize.Height;
            // The destination box starts at 150, 150 with the paper's full width and half its
            // height, so the snapshot is stretched to that box rather than kept at the form's
            // proportions.
            RectangleF destRectangle = new RectangleF(150, 150, pwidth, pheight/2);
            e.Graphics.DrawImage(bitmap, destRectangle, sourceRectPrint, GraphicsUnit.Pixel);
            bitmap.Dispose();
         }

        /// <summary>
        /// Loads a CryptoLicensing license from the registry. If none loads, it shows the
        /// activation form with this machine's code. It then checks the evaluation state, that the
        /// license's machine code matches this machine, date rollback, and the license status. The
        /// status decides whether settingsScrollPanel, progressScrollPanel, refreshBarButton and
        /// measurementDockPanel are usable.
        /// </summary>
        private void CheckLicense() { 
            // check for CryptoLicensing license. if not found display in dialog for the user to input license.
            
            // Create a CryptoLicense instance
            License = new LogicNP.CryptoLicensing.CryptoLicense();

            // Set the license validation key
            License.ValidationKey = "YOUR-VALIDATION-KEY"; 

            // Set the license storage mode to store the license on the local machine
            License.StorageMode = LogicNP.CryptoLicensing.LicenseStorageMode.ToRegistry;

            // Load the license, if one is available
            if (License.Load() == false) {
                // The local machine code is kept in operatorName so the activation form can
                // display it.
                operatorName = License.GetLocalMachineCodeAsString();
                LicenseActivationForm oIS = new LicenseActivationForm(License);
                
                // The activation form is cut down to show the machine code and highlight the
                // company, name and email fields, with the serial-number and license-code inputs
                // hidden or disabled.
                oIS.SerialNumberLabel.Visible = false;
                oIS.SerialNumberTextBox.Visible = false;
                oIS.DocumentEditor.Text = operatorName;
                oIS.CompanyTextBox.BackColor = System.Drawing.Color.Yellow;
                oIS.NameTextBox.BackColor = System.Drawing.Color.Yellow;
                oIS.EmailTextBox.BackColor = System.Drawing.Color.Yellow;
                oIS.StatusLabel.Text = "Send to Fabrikam Corp.";
                oIS.LoadLicenseButton.Enabled = false;
                oIS.LicenseCodeLabel.Enabled = false;
                oIS.LicenseCodeMemo.Enabled = false;
                oIS.LicenseCodeMemo.BackColor = System.Windows.Forms.Control.DefaultBackColor;
                
                DialogResult dr = oIS.ShowDialog();
            }
                        
            // Display application's evaluation nag-screen, if necessary
            if (!License.ShowEvaluationInfoDialog("CryptoLicensing Registration", "Please contact Fabrikam Corp. for support.")) {
                // Licenses with a usage-day limit close only this form; any other failure of the
                // evaluation check ends the application.
                if (License.HasMaxUsageDays == true) {
                    DialogResult dlgr =MessageBox.Show(this, "The application is being evaluated for a limited period of time.\nPlease contact Fabrikam Corp. for support. ", "CryptoLicensing Registration", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Close();
                } else { 
                    DialogResult dlgr =MessageBox.Show(this, "Pause: The Licensee is Invalid.\nOnly limited User Interface Changes are allowed.\nPlease contact Fabrikam Corp. for support.", "CryptoLicensing Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Application.Exit returns to its caller, so execution continues to the
                    // License.Dispose below.
                    Application.Exit(); 
                }
            } else {

                // dataFolder receives the machine code recorded in the license and operatorName
                // the code computed for this machine; a mismatch means the license was issued for
                // another machine.
                dataFolder = License.MachineCodeAsString;

                operatorName = License.GetLocalMachineCodeAsString();

                if (dataFolder != operatorName) {
                    DialogResult dlgr = MessageBox.Show("Pause: This software has been Tampered-with in an inuappropriate way.\nOnly limited User Interface Changes are allowed.\nPlease contact Fabrikam Corp. for support.", "CryptoLicensing Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    
                    // The mismatched license is removed from the registry before exiting, so the
                    // next start finds no license and shows the activation form.
                    License.Remove();

                    Application.Exit();
                } 
                
                // Evaluate the status of the license
                LicenseStatus status = License.Status;
                // fileNamePrefix holds the status name as text, which the string comparisons below
                // test.
                fileNamePrefix = status.ToString();

                // With date-rollback detection on, a Demo, Inactive or DemoExpired status shows a
                // tamper warning and hides or disables the main panels.
                if (License.DetectDateRollback == true) {
                    if (fileNamePrefix == "Demo" || fileNamePrefix == "Inactive" || fileNamePrefix == "DemoExpired") {
                        DialogResult dlgr =MessageBox.Show("Pause: This software has been Tampered-with in an inuappropriate way.\nPlease contact Fabrikam Corp. for support.", "CryptoLicensing Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        settingsScrollPanel.Visible = false;
                        progressScrollPanel.Visible = false;
                        refreshBarButton.Enabled = false;
                        measurementDockPanel.Enabled = false;
                    } 
                }
                             
                 // Evaluation licenses re-enable all four controls even if the rollback test above
                 // disabled them, and show a warning.
                 if (License.IsEvaluationLicense()) {
                    settingsScrollPanel.Visible = true;
                    progressScrollPanel.Visible = true;
                    refreshBarButton.Enabled = true;
                    measurementDockPanel.Enabled = true;

                    DialogResult dlgr =MessageBox.Show("Warning: The software license is currently invalid, re-license it to after the demonstration period to continue using the software without limitations. Please contact Fabrikam Corp. for support.", "CryptoLicensing Registration", MessageBoxButtons.OK, MessageBoxIcon.Information);
                 } else if (status.ToString() == "Licensed") {
                     // Only the status named "Licensed" unlocks the controls without a message.
                     settingsScrollPanel.Visible = true;
                     progressScrollPanel.Visible = true;
                     refreshBarButton.Enabled = true;
                     measurementDockPanel.Enabled = true;
                     License.IsFeaturePresentEx(3);
                     License.IsFeaturePresentEx(4);
                } else {
                     // Every other status leaves the controls hidden or disabled and shows one of
                     // two warnings depending on the status name.
                     settingsScrollPanel.Visible = false;
                     progressScrollPanel.Visible = false;
                     refreshBarButton.Enabled = false;
                     measurementDockPanel.Enabled = false;

                     if (fileNamePrefix == "Demo" || fileNamePrefix == "Inactive" || fileNamePrefix == "DemoExpired") {
                        DialogResult dlgr = MessageBox.Show("Pause: This software has been Tampered-with in an inuappropriate way.\nPlease contact Fabrikam Corp. for support.", "CryptoLicensing Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    } else {
                        DialogResult dlgr = MessageBox.Show("Pause: The Licensee is Invalid.\nOnly limited User Interface Changes are allowed.\nPlease contact Fabrikam Corp. for support.", "CryptoLicensing Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            // Disposes the CryptoLicense object; the License field still references it afterward.
            License.Dispose();
        }

        /// <summary>
        /// Runs the license check before building the title, so an exit triggered there happens
        /// before the title changes.
        /// </summary>
        private void InitializeTitleWithVersion(object sender, EventArgs e) {
            this.CheckLicense();
             
            string versNumber = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string addString = this.Text;
            this.Text = versNumber + " " + addString;

            // Update repaints the invalidated title area right away.
            this.Update();
        }

        /// <summary>
        /// Adds a device only when pathTextBox and channelNameTextBox are non-empty and a category
        /// is selected. It appends the name to fileList and a matching row to DeviceTable, then
        /// saves the table to settings. Each missing input then shows its own warning, so several
        /// boxes can appear for one click.
        /// </summary>
        private void AddDeviceEntry(object sender, EventArgs e) {
            if (pathTextBox.Text != "") {
                if (channelNameTextBox.Text != "" && categoryCombo.SelectedIndex != -1) {
                    // The list count before adding becomes ChannelAddress, so the first device
                    // gets 0, the next 1, and so on.
                    int count = fileList.Items.Count;
                    fileList.Items.Add(pathTextBox.Text);
                    DataRow row = DeviceTable.NewRow();
                    // now set the fields
                    row["ChannelAddress"] = count;
                    // The device name, the channelNameTextBox value and the selected category fill
                    // ChannelOpt, ChannelDelay and BinaryPinOut.
                    row["ChannelOpt"] = pathTextBox.Text;
                    row["ChannelDelay"] = channelNameTextBox.Text;
                    row["BinaryPinOut"] = categoryCombo.SelectedItem;

                    // add the new DataRow to the DataTable
                    DeviceTable.Rows.Add(row);
                    // display the new DataRow in the DataGridView
                    dataGridView.DataSource = DeviceTable;
                    // Hides ChannelAddress after every rebind, because assigning DataSource
                    // regenerates the columns.
                    dataGridView.Columns["ChannelAddress"].Visible = false;  // remove ChannelAddress column from DGV.
                    // deviceUpdate is set to "1" and the whole DeviceTable stored, then Save
                    // persists both.
                    graphtest.Properties.Settings.Default.deviceUpdate = "1";

                    graphtest.Properties.Settings.Default.DeviceData = DeviceTable;
                    graphtest.Properties.Settings.Default.Save();
                    }
            }
 
            if (categoryCombo.SelectedIndex == -1) {
                DialogResult dr = MessageBox.Show("Please select a Device type before clickinging on Add Device. As installed, this button is used to add a new Device to the Devices list.", "Information" , MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if (pathTextBox.Text == "") {
                DialogResult dr = MessageBox.Show("Please type in the device name before clicking on Add Device. As installed, this button is used to add a new device to the devices list.", "Information",MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if (channelNameTextBox.Text == "") {
                DialogResult dr = MessageBox.Show("Please input the minimum radius of curvature for the device under test. The dimension is inch. ", "Information",MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Removes the selected device from fileList and the row at the same position in
        /// DeviceTable, then clears the input fields. fileList and DeviceTable are matched by
        /// position, so the list index addresses the table row.
        /// </summary>
        private void RemoveDeviceEntry(object sender, EventArgs e) {
            if (fileList.SelectedItem != null && fileList.SelectedItem.ToString() != "")
 {
                // The index is captured before removing the item, because Remove and the following
                // SelectedIndex reset discard the selection.
                int numberSelected = fileList.SelectedIndex;
                
                fileList.Items.Remove(fileList.SelectedItem);
                fileList.SelectedIndex = -1;
                pathTextBox.Text = "";
                channelNameTextBox.Text = "";
                categoryCombo.SelectedIndex = -1;
                    
                // for the device data table
                DeviceTable.Rows[numberSelected].Delete();
            }

            // Settings are saved on every click, even when nothing was selected and nothing
            // removed.
            graphtest.Properties.Settings.Default.DeviceData = DeviceTable;
            graphtest.Properties.Settings.Default.deviceUpdate = "1";
            graphtest.Properties.Settings.Default.Save();
        }
    }
}
