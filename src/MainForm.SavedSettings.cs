/*
 * The form fills a byte buffer with a repeating ramp, copies saved application settings into its
 * controls, clears the yellow input highlight from text boxes, and decides whether a start click
 * may run an acquisition. OnFormLoad calls ResetUiState before ApplySavedSettings, so the saved
 * values win over the reset state. A start click calls RunAcquisition with 0 when confirmAnswer is
 * Yes, when a file path is entered, or when the path is empty but saving is enabled. Otherwise it
 * shows a warning and marks the path box yellow.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing;
using MccDaq;
using ZedGraph;
using DevExpress.XtraBars.Ribbon;


namespace DataAcquisition
{
    public partial class MainForm : RibbonForm
    {
        /// <summary>
        /// Writes nCount bytes that climb by a fixed step and drop back to 0 every gapCounter+1
        /// samples. With spacing 4 and samplePeriod 1, gapCounter is 4 and the step is 255/4 =
        /// 63.75, rounded to 64. The output is then 64, 128, 192, 255 (256 clamped), 0, and this
        /// repeats. The first ramp starts at one step, not at 0. The buffer must hold at least
        /// nCount elements.
        /// </summary>
        private void FillSawtoothBuffer(ref byte[] buffer, int nCount, double samplePeriod, double spacing)
        {
            // The cast truncates toward zero. If spacing is smaller than samplePeriod, gapCounter
            // is 0, the reset branch runs on every sample, and every byte is 0.
            int gapCounter = (int) (spacing / samplePeriod);
            int addValue = 0;
            int counter = 0;
            // When gapCounter is 0 this division gives infinity, but the value is never used
            // because the reset branch always runs first.
            double studyRound = 255d / gapCounter;
            for (int i = 0; i < nCount; ++i)
            {
                if (counter >= gapCounter)
                {
                    counter = 0;
                    addValue = 0;
                }
                else
                {
                    addValue += (int)Math.Round(studyRound, 0);
                    // Clamping keeps a rounded-up step from going past the byte range, as on the
                    // fourth sample in the example above.
                    if (addValue > 255)
                    {
                        addValue = 255;
                    }
                }
                buffer[i] = (byte)addValue;
                ++counter;
            }
        }
        /// <summary>
        /// Each saved string, index or flag is copied into its control. SelectedIndex assignments
        /// throw if the stored index is outside the combo box's items. Several labels and boxes are
        /// made visible whatever the saved values are.
        /// </summary>
        private void ApplySavedSettings()
        {
            keyBox.Text = graphtest.Properties.Settings.Default.FRvoltage;
            durationTextBox.Text = graphtest.Properties.Settings.Default.AAAminutes;
            channelTextBox.Text = graphtest.Properties.Settings.Default.AAAseconds;
            // The single-mode radio button is highlighted yellow on every load, independent of any
            // setting.
            singleRadioButton.BackColor = System.Drawing.Color.Yellow;
            singleRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            startChannelBox.Text = graphtest.Properties.Settings.Default.AAAStartChan;
            endChannelBox.Text = graphtest.Properties.Settings.Default.AAAEndChan;
            samplingRateBox.Text = graphtest.Properties.Settings.Default.AAAfrequency;
            samplesTextBox.Text = graphtest.Properties.Settings.Default.AAAsamples;
            rangeComboBox.SelectedIndex = graphtest.Properties.Settings.Default.AAArangeBox;
            methodComboBox.SelectedIndex = graphtest.Properties.Settings.Default.AAAmethod;
            elapsedLabel.Text = edu.landalia.TPLTS.Resources.STE_Notice;

            // Each if/else pair sets the check box to the same state as the stored boolean.
            if (graphtest.Properties.Settings.Default.AAAbackground)
            {
                backgroundCheckBox.Checked = true;
            }
            else
            {
                backgroundCheckBox.Checked = false;
            }
            if (graphtest.Properties.Settings.Default.AAAcontinuous)
            {
                continuousCheckBox.Checked = true;
            }
            else
            {
                continuousCheckBox.Checked = false;
            }
            if (graphtest.Properties.Settings.Default.AAANoCal)
            {
                noCalibrationCheckBox.Checked = true;
            }
            else
            {
                noCalibrationCheckBox.Checked = false;
            }
            if (graphtest.Properties.Settings.Default.AAAExtTrig)
            {
                externalTriggerCheckBox.Checked = true;
            }
            else
            {
                externalTriggerCheckBox.Checked = false;
            }
            if (graphtest.Properties.Settings.Default.AAAExtClk)
            {
                externalClockCheckBox.Checked = true;
            }
            else
            {
                externalClockCheckBox.Checked = false;
            }
            triggerTypeComboBox.SelectedIndex = graphtest.Properties.Settings.Default.AAAtrigType;
            preTriggerTextBox.Text = graphtest.Properties.Settings.Default.AAApreTrig;
            triggerValueTextBox.Text = graphtest.Properties.Settings.Default.AAAtrigValue;
            stopDelayTextBox.Text = graphtest.Properties.Settings.Default.AAAtrigDelay;
            // The filter flag is inverted into an index: true selects item 0 and false selects
            // item 1.
            if (graphtest.Properties.Settings.Default.AAAfilter)
            {
                filterComboBox.SelectedIndex = 0;
            }
            else
            {
                filterComboBox.SelectedIndex = 1;
            }
            graphMethodComboBox.SelectedIndex = graphtest.Properties.Settings.Default.AAAgraphMethod;
            graphCountBox.Text = graphtest.Properties.Settings.Default.AAAgraphCount;
            accelerometerBox.Text = graphtest.Properties.Settings.Default.AAA_Accelerometer;
            concreteBox.Text = graphtest.Properties.Settings.Default.AAAConcrete;
            areaBox.Visible = true;
            massBox.Visible = true;
            massBoxLabel.Visible = true;
            areaLabel.Visible = true;
            areaBox.Text = graphtest.Properties.Settings.Default.AAA_Gain;
            massBox.Text = graphtest.Properties.Settings.Default.AAAMass;
            averageLabel.Visible = true;
            averageLabel.Text = edu.landalia.TPLTS.Resources.AAA_Uncertainty_Mass;
            maxLabel.Visible = true;
            maxLabel.Text = edu.landalia.TPLTS.Resources.AAA_Uncertainty_Gain;
            commentTextBox.Visible = true;
            maxTextBox.Visible = true;
            minTextBox.Visible = true;
            elapsedTextBox.Visible = true;
            velocityRatioTextBox.Visible = true;
            noteTextBox.Visible = true;
            springBox.Visible = true;
            springLabel.Visible = true;
            dateTextBox.Visible = true;
            netDisplacementTextBox.Visible = true;
            forceLabel.Visible = true;
            elapsedLabel.Visible = true;
            velocityRatioLabel.Visible = true;
            netDisplacementLabel.Visible = true;
            staticDisplacementLabel.Visible = true;
            startDisplacementLabel.Visible = true;
            springBox.Text = graphtest.Properties.Settings.Default.AAAspring;
            exportButton.Visible = true;
            // The box keeps the saved background value applied above.
            backgroundCheckBox.Checked = graphtest.Properties.Settings.Default.AAAbackground;
            calibrationTextBox.Visible = true;
            calibrationLabel.Visible = true;
        }

        private void OnFormLoad(object sender, System.EventArgs e)
        {
            ResetUiState();
            ApplySavedSettings();
        }
        /// <summary>
        /// The cast assumes the event comes from a TextBox. A box left empty keeps its current
        /// color, so a yellow "needs input" mark stays until text is present.
        /// </summary>
        private void OnInputBoxValidated(object sender, System.EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            if(textBox.Text != "")
            {
                textBox.BackColor = Color.White;
            }
        }
        private void OnStartButtonClick(object sender, System.EventArgs e)
        {
            // Every path through this handler passes 0 to RunAcquisition.
            int AAAPGAObject = 0;
            // A Yes in confirmAnswer skips the file-path check entirely.
            if (confirmAnswer == DialogResult.Yes)
            {
                filePathBox.BackColor = Color.White;
                RunAcquisition(AAAPGAObject);
                return;
            }
            if (filePathBox.Text == "")
            {
                // An empty path is only accepted when saving is enabled. Otherwise the user is
                // warned and no acquisition starts.
                if (!saveEnabledCheckBox.Checked)
                {
                    DialogResult graph = MessageBox.Show(edu.landalia.TPLTS.Resources.STE_InputConcreteType, edu.landalia.TPLTS.Resources.STE_SelectConcreteType, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Yellow marks the box that needs input, and OnInputBoxValidated turns it back
                    // to white once text is entered.
                    filePathBox.BackColor = Color.Yellow;
                    return;
                }
                else
                {
                    filePathBox.BackColor = Color.White;
                    RunAcquisition(AAAPGAObject);
                }
            }
            else
            {
                // With a path present, any earlier yellow mark is cleared before the run.
                filePathBox.BackColor = Color.White;
                RunAcquisition(AAAPGAObject);
            }
        }
    }
}
