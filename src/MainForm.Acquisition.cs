/*
 * Runs one measurement: it resets and titles four ZedGraph panes, fills the shared float arrays
 * hanningWindow and unfilteredSamples, then either plots them through ProcessAndPlotSignal or
 * derives and plots its own curves. confirmAnswer chooses between two sets of graph controls and
 * two data sources: with Yes the samples come from a text file or from BuildHanningWindow,
 * otherwise from an MccDaq board scan or a text file. Samples pass between steps only through the
 * form's array fields, so those arrays must already be allocated long enough for every line read
 * or every point scanned. Either branch can write hanningWindow to a text file with one value per
 * line. Any exception is caught at the end and its full text shown in a dialog.
 */
#pragma warning disable

using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;
using MccDaq;

namespace DataAcquisition
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Every setting is read from the form's text boxes with Convert, so an empty or
        /// non-numeric box throws and ends in the catch block, with the graphs already reset.
        /// </summary>
        private void RunAcquisition(int index)
        {
            try
            {
                // confirmAnswer is a field set elsewhere, and only its value at call time picks
                // the branch. Yes works on the statistics, histogram, spectrum and phase controls;
                // any other answer works on the voltage, current, temperature and pressure
                // controls.
                if (confirmAnswer == System.Windows.Forms.DialogResult.Yes)
                {
                    // ResetGraph runs on each control before its GraphPane is fetched into the
                    // graphPane fields that the curves below are added to.
                    ResetGraph(statisticsGraphControl);
                    ResetGraph(histogramGraphControl);
                    ResetGraph(spectrumGraphControl);
                    ResetGraph(phaseGraphControl);
                    // graphPane1 to graphPane4 are form fields, so after this method they still
                    // refer to the panes of whichever branch ran last.
                    graphPane1 = statisticsGraphControl.GraphPane;
                    graphPane1.YAxis.MajorGrid.IsVisible = true;
                    graphPane1.XAxis.MajorGrid.IsVisible = true;
                    graphPane1.Title.Text = "Air Flow Response";
                    graphPane1.XAxis.Title.Text = "Time(s)";
                    graphPane1.YAxis.Title.Text = "Flow Volume(L/s)";
                    graphPane2 = histogramGraphControl.GraphPane;
                    graphPane2.YAxis.MajorGrid.IsVisible = true;
                    graphPane2.XAxis.MajorGrid.IsVisible = true;
                    graphPane2.Title.Text = "Pressure(kPa) vs Time(s)";
                    graphPane2.XAxis.Title.Text = "Time(s)";
                    graphPane2.YAxis.Title.Text = "Pressure(kPa)";
                    graphPane3 = spectrumGraphControl.GraphPane;
                    graphPane3.YAxis.MajorGrid.IsVisible = true;
                    graphPane3.XAxis.MajorGrid.IsVisible = true;
                    graphPane3.Title.Text = "Volume(mL) vs Time(s)";
                    graphPane3.XAxis.Title.Text = "Time(s)";
                    graphPane3.YAxis.Title.Text = "Volume(mL)";
                    graphPane4 = phaseGraphControl.GraphPane;
                    graphPane4.YAxis.MajorGrid.IsVisible = true;
                    graphPane4.XAxis.MajorGrid.IsVisible = true;
                    graphPane4.Title.Text = "Flow Volume(L/s) vs Pressure(kPa)";
                    graphPane4.XAxis.Title.Text = "Time(s)";
                    graphPane4.YAxis.Title.Text = "Flow Volume(L/s)";
                    // Checked means the signal comes from a file instead of BuildHanningWindow.
                    // Those samples then go to ProcessAndPlotSignal instead of the inline
                    // calculations further down.
                    if (saveEnabledCheckBox.Checked)
                    {
                        // With minSamples equal to 1, the path already in progressTextBox is read
                        // again with no dialog. Any other value asks the user for a file.
                        if (minSamples == 1)
                        {
                            StreamReader reader = new StreamReader(progressTextBox.Text);
                            int count = Convert.ToInt32(samplesTextBox.Text);
                            string line;
                            int i = 0;
                            while ((line = reader.ReadLine()) != null)
                            {
                                hanningWindow[i] = (float)Convert.ToDouble(line);
                                unfilteredSamples[i] = (float)Convert.ToDouble(line);
                                i++;
                            }
                            reader.Close();
                        }
                        else
                        {
                            OpenFileDialog openDialog = new OpenFileDialog();
                            openDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
                            openDialog.Title = "Open Air Flow Calibration Data";
                            // Cancelling returns before ProcessAndPlotSignal and before the save,
                            // so the run ends with the graphs only reset.
                            if (openDialog.ShowDialog() == DialogResult.OK)
                            {
                                if (openDialog.FileName != "")
                                {
                                    StreamReader reader = new StreamReader(openDialog.FileName);
                                    // Keeping the chosen path in progressTextBox is what lets the
                                    // minSamples == 1 branch reread the same file on a later run.
                                    progressTextBox.Text = openDialog.FileName;
                                    int count = Convert.ToInt32(samplesTextBox.Text);
                                    string line;
                                    int i = 0;
                                    while ((line = reader.ReadLine()) != null)
                                    {
                                        hanningWindow[i] = (float)Convert.ToDouble(line);
                                        unfilteredSamples[i] = (float)Convert.ToDouble(line);
                                        i++;
                                    }
                                    reader.Close();
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                        // Runs for both file sources once the arrays are filled, and it replaces
                        // all of the inline curve code in the else block below.
                        ProcessAndPlotSignal();
                    }
                    else
                    {
                        // pulseTimes becomes the X values of all three curves below, and
                        // hanningWindow is the input signal.
                        BuildHanningWindow(1.68038, 0.0138, out pulseTimes, out hanningWindow);
                        float value;
                        float max = 0.0f;
                        // All seven parameters are parsed before any computing starts. sampleRate
                        // divides each step of the two running sums below. Because this is float
                        // arithmetic, a zero rate gives infinities, not an exception.
                        float sensitivity = Convert.ToSingle(accelerometerBox.Text);
                        float area = Convert.ToSingle(areaBox.Text);
                        float factor = Convert.ToSingle(keyBox.Text);
                        float sampleRate = Convert.ToSingle(samplingRateBox.Text);
                        float concrete = Convert.ToSingle(concreteBox.Text);
                        float mass = Convert.ToSingle(massBox.Text);
                        float divisor = Convert.ToSingle(springBox.Text);
                        float flow = 0;
                        float min = 0;
                        float max2 = 0;
                        value = 0;
                        // Each sample is divided by sensitivity / 10 * factor * area. For example,
                        // accelerometer 50, key 2 and area 0.5 give 50 / 10 * 2 = 10 and 10 * 0.5
                        // = 5, so a window value of 10 becomes 2.
                        sensitivity = sensitivity / 10 * factor;
                        // scaledSamples must be at least as long as hanningWindow. The later loops
                        // walk scaledSamples.Length, so any extra entries keep whatever they held
                        // before.
                        for (int i = 0; i < hanningWindow.Length; i++)
                        {
                            scaledSamples[i] = (hanningWindow[i] / (sensitivity * area));
                        }
                        // The float samples are copied into double arrays because the point lists
                        // are given doubles. pulseTimes supplies the X value for each point.
                        double[] scaledValues = new double[scaledSamples.Length];
                        for (int i = 0; i < scaledSamples.Length; i++)
                        {
                            scaledValues[i] = Convert.ToDouble(scaledSamples[i]);
                        }
                        pointList01.Add(pulseTimes, scaledValues);
                        channelCurve1 = graphPane1.AddCurve("", pointList01, Color.Blue, SymbolType.None);
                        // AxisChange recomputes the axis ranges from the new points and Refresh
                        // repaints, so each pane is drawn as soon as its curve is added.
                        statisticsGraphControl.AxisChange();
                        statisticsGraphControl.Refresh();
                        // max starts at 0, so if every scaled sample is zero or negative it stays
                        // 0.
                        for (int i = 0; i < scaledSamples.Length; i++)
                        {
                            if (scaledSamples[i] > max)
                            {
                                max = scaledSamples[i];
                            }
                        }
                        // plFL equals mass * StandardGravity * (max + 1). With max 2 and mass 10
                        // it is 30 * StandardGravity. If concrete is 120 * StandardGravity,
                        // fraction is 1 - 0.25 = 0.75. A concrete of zero makes fraction infinite
                        // or NaN instead of throwing.
                        float plFL = max * mass * StandardGravity + mass *
                          StandardGravity;
                        calibrationTextBox.Text = max.ToString();
                        float fraction = 1 - plFL / concrete;
                        minTextBox.Text = plFL.ToString("0.000");
                        elapsedTextBox.Text = fraction.ToString("0.00");

                        // flow and value serve as accumulators. Each running sum starts from its
                        // own fixed offset instead of zero.
                        flow = -1.008f;
                        for (int i = 0; i < scaledSamples.Length; i++)
                        {
                            // This is a running sum, not a spectrum. Each sample adds
                            // scaledSamples[i] * StandardGravity / sampleRate, starting from
                            // -1.008. With sampleRate 100 and a sample of 2, one step adds 0.02 *
                            // StandardGravity. velocitySamples[i] holds the sum up to and including
                            // i.
                            flow = flow + (scaledSamples[i] * StandardGravity * (1 / sampleRate));
                            velocitySamples[i] = flow;
                        }
                        double[] flowValues = new double[velocitySamples.Length];
                        for (int i = 0; i < velocitySamples.Length; i++)
                        {
                            flowValues[i] = Convert.ToDouble(velocitySamples[i]);
                        }
                        // graphPane2's curve is the running sum held in velocitySamples, plotted
                        // against the same pulseTimes.
                        pointList02.Add(pulseTimes, flowValues);

                        channelCurve2 = graphPane2.AddCurve("", pointList02, Color.Green, SymbolType.None);
                        histogramGraphControl.AxisChange();
                        histogramGraphControl.Refresh();
                        //Volume(ml)
                        value = -54.3f;
                        // The second running sum is taken over velocitySamples. Each step adds
                        // velocity / sampleRate * 1000, starting from -54.3. With sampleRate 100,
                        // a first velocity of 0.5 adds 5, so displacementSamples[0] is -49.3.
                        for (int i = 0; i < velocitySamples.Length; i++)
                        {
                            value = value + (velocitySamples[i] * 1 / sampleRate * 1000);
                            displacementSamples[i] = value;
                        }
                        double[] volumeValues = new double[displacementSamples.Length];
                        for (int i = 0; i < displacementSamples.Length; i++)
                        {
                            volumeValues[i] = Convert.ToDouble(displacementSamples[i]);
                        }
                        pointList03.Add(pulseTimes, volumeValues);

                        channelCurve3 = graphPane3.AddCurve("", pointList03, Color.Green, SymbolType.None);
                        spectrumGraphControl.AxisChange();
                        spectrumGraphControl.Refresh();

                        // min starts at 0, so this finds the most negative velocity and the first
                        // index where it occurs. If no value is negative, min and minindex both
                        // stay 0.
                        value = 0;
                        int minindex = 0;
                        for (int i = 0; i < velocitySamples.Length; i++)
                        {
                            value = velocitySamples[i];
                            if (value < min)
                            {
                                min = value;
                                minindex = i;
                            }
                        }
                        // The peak is searched only from minindex onward, so it is the highest
                        // velocity at or after the minimum. max2 starts at 0, so if no later value
                        // is positive, max2 is 0 and maxindex stays 0.
                        value = 0;
                        int maxindex = 0;
                        for (int i = minindex; i < velocitySamples.Length; i++)
                        {
                            value = velocitySamples[i];
                            if (value > max2)
                            {
                                max2 = value;
                                maxindex = i;
                            }
                        }

                        // amf becomes the lowest displacement in [minindex, maxindex), but never
                        // rises above 0 because it starts there. When maxindex is not past
                        // minindex, the loop runs zero times and amf stays 0. minvol is the
                        // displacement at the velocity minimum.
                        value = 0;
                        float amf = 0;
                        float minvol = displacementSamples[minindex];

                        for (int i = minindex; i < maxindex; i++)
                        {
                            value = displacementSamples[i];
                            if (amf > value)
                            {
                                amf = value;
                            }
                        }
                        // A zero min means no negative velocity was found. It is replaced by 99.9
                        // so the ratio below stays finite, and commentTextBox then shows 99.90.
                        if (min == 0)
                        {
                            min = 99.9f;
                        }
                        // ratioPercent is (max2 / min) squared times 100. For example, min -2 and
                        // max2 1 give 1 / 4 * 100 = 25.
                        float ratioPercent = ((max2 * max2) / (min * min)) * 100;
                        commentTextBox.Text = min.ToString("0.00");
                        maxTextBox.Text = max2.ToString("0.00");
                        velocityRatioTextBox.Text = ratioPercent.ToString("0.00");
                        noteTextBox.Text = minvol.ToString("0.00");

                        // offset is -(plFL / divisor). With plFL 30 and divisor 10 it is -3. Then
                        // with amf -60 and minvol -50, difference is -60 + 50 + 3 = -7.
                        float offset = (plFL / divisor) * -1;
                        dateTextBox.Text = offset.ToString("0.00");

                        float difference = amf - minvol - offset;
                        netDisplacementTextBox.Text = difference.ToString("0.00");
                    }

                    // The save writes hanningWindow, the input signal, and none of the derived
                    // arrays. Each value goes on its own line.
                    if (saveDataCheckBox.Checked)
                    {
                        // A non-empty filePathBox is used as a name stem. With stem run1 the file
                        // becomes run1_, plus the time in yyyyMMMdd-HHmmss form (month as a
                        // culture-dependent abbreviated name), plus .txt, inside folderEdit's
                        // folder joined with a backslash. Saves made in different seconds
                        // therefore get different names.
                        if (filePathBox.Text != "")
                        {
                            DateTime now = System.DateTime.Now;
                            dataFileName = filePathBox.Text + "_" + now.ToString(
                            "yyyyMMMdd-HHmmss") + ".txt";
                            StreamWriter writer = new StreamWriter(folderEdit.Text + @"\" + dataFileName);
                            for (int i = 0; i < hanningWindow.Length; i++)
                            {
                                writer.Write(hanningWindow[i]);
                                writer.Write(writer.NewLine);

                            }
                            writer.Close();

                            // Shown after the writer is closed, so the file is complete by the
                            // time the user reads this.
                            DialogResult result = MessageBox.Show("Air Flow Data successfully saved to the following path" + '\n' + dataFileName + '\n' + "Do you need to save the data to other path?",
                           "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        }
                        else
                        {
                            // With no stem yet, the dialog provides one. The picked file's name
                            // without extension becomes the stem and its folder becomes
                            // folderEdit, so the next save takes the branch above without a
                            // dialog. The file written is the timestamped name in that folder, not
                            // the exact name picked.
                            SaveFileDialog saveDialog = new SaveFileDialog();
                            saveDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
                            saveDialog.Title = "Save Air Flow Data";
                            saveDialog.FileName = filePathBox.Text;
                            if (saveDialog.ShowDialog() == DialogResult.OK)
                            {

                                if (saveDialog.FileName != "")
                                {
                                    //reset filePath to any save new files to the directory //

                                    dataFile = new FileInfo(saveDialog.FileName);

                                    filePathBox.Text = Path.GetFileNameWithoutExtension(dataFile.Name);

                                    DateTime now = System.DateTime.Now;
                                    folderEdit.Text = dataFile.DirectoryName;
                                    dataFileName = filePathBox.Text + "_" +
                                    now.ToString("yyyyMMMdd-HHmmss") + ".txt";
                                    StreamWriter writer = new StreamWriter(dataFile.DirectoryName + @"\" + dataFileName);
                                    for (int i = 0; i < hanningWindow.Length; i++)
                                    {
                                        writer.Write(hanningWindow[i]);
                                        writer.Write(writer.NewLine);

                                    }
                                    writer.Close();
                                }

                                DialogResult result = MessageBox.Show("Air Flow Data successfully saved to the following path" + '\n' + dataFileName + '\n' + "Do you need to save the data to other path?",
                               "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }
                else
                {
                    // Any answer other than Yes uses the second set of controls. The titles given
                    // to the four panes are the same as in the Yes branch.
                    ResetGraph(voltageGraphControl);
                    ResetGraph(currentGraphControl);
                    ResetGraph(temperatureGraphControl);
                    
                    graphPane1 = voltageGraphControl.GraphPane;
                    graphPane1.YAxis.MajorGrid.IsVisible = true;
                    graphPane1.XAxis.MajorGrid.IsVisible = true;
                    graphPane1.Title.Text = "Air Flow Response";
                    graphPane1.XAxis.Title.Text = "Time(s)";
                    graphPane1.YAxis.Title.Text = "Flow Volume(L/s)";
                    graphPane2 = currentGraphControl.GraphPane;
                    graphPane2.YAxis.MajorGrid.IsVisible = true;
                    graphPane2.XAxis.MajorGrid.IsVisible = true;
                    graphPane2.Title.Text = "Pressure(kPa) vs Time(s)";
                    graphPane2.XAxis.Title.Text = "Time(s)";
                    graphPane2.YAxis.Title.Text = "Pressure(kPa)";
                    graphPane3 = temperatureGraphControl.GraphPane;
                    graphPane3.YAxis.MajorGrid.IsVisible = true;
                    graphPane3.XAxis.MajorGrid.IsVisible = true;
                    graphPane3.Title.Text = "Volume(mL) vs Time(s)";
                    graphPane3.XAxis.Title.Text = "Time(s)";
                    graphPane3.YAxis.Title.Text = "Volume(mL)";
                    graphPane4 = pressureGraphControl.GraphPane;
                    graphPane4.YAxis.MajorGrid.IsVisible = true;
                    graphPane4.XAxis.MajorGrid.IsVisible = true;
                    graphPane4.Title.Text = "Flow Volume(L/s) vs Pressure(kPa)";
                    graphPane4.XAxis.Title.Text = "Time(s)";
                    graphPane4.YAxis.Title.Text = "Flow Volume(L/s)";

                    // Unchecked means a live scan from the board. Checked skips the scan and reads
                    // a file further down instead.
                    if (!saveEnabledCheckBox.Checked)
                    {
                        // There are two separate limits. count, the rate from samplingRateBox, may
                        // not exceed 50000, and count2, the number of points from samplesTextBox,
                        // may not exceed 0x8000 (32768). If either check fails, a message is shown
                        // and the method returns with the graphs already reset.
                        UInt16 maxPoints = 0x8000;
                        int maxSamples = 50000;
                        int backcount = 0;
                        int lowChannel = Convert.ToInt16(startChannelBox.Text);
                        int highChannel = Convert.ToInt16(endChannelBox.Text);
                        int count = Convert.ToInt32(samplingRateBox.Text);
                        if (count > maxSamples) { MessageBox.Show("# samples can not exceed " + maxSamples.ToString() + " , please reset the sampling frequency and duration time", "PROMIS Plus", MessageBoxButtons.OK); return; }
                        // Only these four strings are accepted. Any other text in rangeComboBox
                        // stops the run before the board is touched.
                        if (rangeComboBox.Text == "±5 V") { InputRange = Range.Bip5Volts; }
                        else if (rangeComboBox.Text == "±2.08 V") { InputRange = Range.Bip2Volts; }
                        else if (rangeComboBox.Text == "0-10 V") { InputRange = Range.Uni10Volts; }
                        else if (rangeComboBox.Text == "0-5 V") { InputRange = Range.Uni5Volts; }
                        else { DialogResult dr = MessageBox.Show("No input range appply to the current board, please check the code", "PROMIS Plus", MessageBoxButtons.OK); return; }

                        int count2 = Convert.ToInt32(samplesTextBox.Text);
                        if (count2 > maxPoints)
                        { DialogResult dr = MessageBox.Show("Sample points can not exeed " + maxPoints.ToString() + " , please set the time accordingly", "PROMIS Plus", MessageBoxButtons.OK); return; }

                        //DAQ Initialization
                        ScanMode = ScanOptions.Foreground;
                        // Background lets AInScan return while the board keeps sampling, and the
                        // timed bit change and StopBackground below depend on that. Foreground
                        // blocks until all count2 points are taken.
                        if (backgroundCheckBox.Checked)
                        {
                            ScanMode = ScanOptions.Background;
                        }
                        else { ScanMode = ScanOptions.Foreground; }

                        // firstChannel is a field holding a board buffer handle between runs.
                        // Freeing it first releases any buffer still held before a new one of
                        // count2 samples is allocated.
                        int boardNumber = 0;
                        int bitNumber = 0;
                        Board = new MccBoard(boardNumber);
                        LastError = MccDaq.MccService.WinBufFree(firstChannel);
                        // count2 is the total number of samples across all channels from
                        // lowChannel to highChannel, and the buffer is sized to match.
                        firstChannel = MccDaq.MccService.WinBufAlloc(count2);
                        // Both values go to Thread.Sleep, so they are milliseconds, and
                        // Convert.ToInt16 caps them at 32767. backDelay is used only in background
                        // mode.
                        int delay = Convert.ToInt16(stopDelayTextBox.Text);
                        int backDelay = Convert.ToInt16(preTriggerTextBox.Text);
                        
                        // Order of steps: bit 2 is driven high, then the port is configured with
                        // PortDirection, then OutputState is set Low for bit 0. bitNumber stays 0
                        // for the rest of the method.
                        bitNumber = 2;
                        OutputState = DigitalLogicState.High;
                        LastError = Board.DBitOut(DigitalPortKind, bitNumber, OutputState);
                        bitNumber = 0;
                        LastError = Board.DConfigPort(DigitalPortKind, PortDirection);
                        OutputState = DigitalLogicState.Low;
                        // In foreground mode bit 0 must go low before the scan starts, because
                        // AInScan does not return until sampling is finished.
                        if (!backgroundCheckBox.Checked)
                        {
                            LastError = Board.DBitOut(DigitalPortKind, bitNumber, OutputState);

                        }
                        // AInScan takes the rate in count by ref and may replace it with the rate
                        // the board actually uses. That value is written back to samplingRateBox,
                        // which the other branch reads as sampleRate.
                        LastError = Board.AInScan(lowChannel, highChannel, count2, ref count, InputRange, firstChannel, ScanMode);
                       
                        // In background mode the scan is already running. It samples for backDelay
                        // ms before bit 0 goes low and for delay ms after, then is stopped, so the
                        // bit change falls roughly backDelay ms into the record.
                        if (backgroundCheckBox.Checked)
                        {
                            System.Threading.Thread.Sleep(backDelay);
                            LastError = Board.DBitOut(DigitalPortKind, bitNumber, OutputState);
                            System.Threading.Thread.Sleep(delay);
                            LastError = Board.StopBackground(FunctionType.AiFunction);
                        }

                        samplingRateBox.Text = count.ToString();
                        // Copies count2 raw counts out of the board buffer into rawSamples,
                        // starting at offset backcount (0). rawSamples must hold at least count2
                        // entries.
                        LastError = MccDaq.MccService.WinBufToArray(firstChannel, out rawSamples[0],
                        backcount, count2);
                        // Only the first count2 entries of hanningWindow are overwritten. Later
                        // entries are cleared, so the copy below and every save, which cover the
                        // whole array, hold no samples of earlier runs.
                        Array.Clear(hanningWindow, count2, hanningWindow.Length - count2);
                        // ToEngUnits converts each raw count to a voltage for the chosen
                        // InputRange and writes it straight into hanningWindow.
                        for (int i = 0; i < count2 ; i++)
                        {
                            ErrorInfo EIE_temp = Board.ToEngUnits(InputRange, rawSamples[i], out hanningWindow[i]);

                        }
                        // unfilteredSamples gets a full copy, cleared tail included, so it matches
                        // hanningWindow entry for entry.
                        for (int i = 0; i < hanningWindow.Length; i++)
                        {
                            unfilteredSamples[i] = hanningWindow[i];
                        }
                        // After the free, firstChannel is set to 0 so the WinBufFree at the start
                        // of the next run receives 0 instead of a released handle.
                        LastError = MccDaq.MccService.WinBufFree(firstChannel); //Free buffer for reuse
                        firstChannel = 0;
                        // Once the data is copied, bit 0 goes back high, ending the low level set
                        // before or during the scan.
                        OutputState = DigitalLogicState.High;
                        LastError = Board.DBitOut(DigitalPortKind, bitNumber, OutputState);

                        // Same timestamped save as in the Yes branch. It writes the whole of
                        // hanningWindow, cleared tail included.
                        if (saveDataCheckBox.Checked)
                        {
                            if (filePathBox.Text != "")
                            {
                                DateTime now = System.DateTime.Now;
                                dataFileName = filePathBox.Text + "_" + now.ToString(
                                "yyyyMMMdd-HHmmss") + ".txt";
                                StreamWriter writer = new StreamWriter(folderEdit.Text + @"\" + dataFileName);
                                for (int i = 0; i < hanningWindow.Length; i++)
                                {
                                    writer.Write(hanningWindow[i]);
                                    writer.Write(writer.NewLine);

                                }
                                writer.Close();

                                DialogResult result = MessageBox.Show("Air Flow Data successfully saved to the following path" + '\n' + dataFileName + '\n' + "Do you need to save the data to other path?",
                               "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            }
                            else
                            {
                                // Here the picked name is used exactly as given, with no
                                // timestamp. filePathBox and folderEdit are left unchanged, so
                                // each later save from this branch opens the dialog again.
                                SaveFileDialog saveDialog = new SaveFileDialog();
                                saveDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
                                saveDialog.Title = "Save Air Flow Data";
                                saveDialog.InitialDirectory = folderEdit.Text;
                                if (saveDialog.ShowDialog() == DialogResult.OK)
                                {

                                    if (saveDialog.FileName != "")
                                    {
                                        StreamWriter writer = new StreamWriter(saveDialog.FileName);
                                        for (int i = 0; i < hanningWindow.Length; i++)
                                        {
                                            writer.Write(hanningWindow[i]);
                                            writer.Write(writer.NewLine);

                                        }
                                        writer.Close();
                                    }

                                    DialogResult result = MessageBox.Show("Air Flow Data successfully saved to the following path" + '\n' + saveDialog.FileName.ToString() + '\n' + "Do you need to save the data to other path?",
                                "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }
                    }
                    // This read runs only when no scan took place. Blank lines are skipped here,
                    // unlike the reads in the Yes branch. Cancelling does not return, so
                    // ProcessAndPlotSignal then runs on whatever the arrays already hold.
                    if (saveEnabledCheckBox.Checked)
                    {
                        OpenFileDialog openDialog = new OpenFileDialog();
                        openDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
                        openDialog.Title = "Open Air Flow Calibration Data";
                        if (openDialog.ShowDialog() == DialogResult.OK)
                        {
                            if (openDialog.FileName != "")
                            {
                                StreamReader reader = new StreamReader(openDialog.FileName);
                                string line;
                                int i = 0;
                                while ((line = reader.ReadLine()) != null)
                                {
                                    if (line != "")
                                    {
                                        hanningWindow[i] = (float)Convert.ToDouble(line);
                                        unfilteredSamples[i] = (float)Convert.ToDouble(line);

                                        i++;
                                    }
                                }
                                reader.Close();
                            }
                        }
                    }
                    // Called in this branch whether the samples came from the board or from a
                    // file.
                    ProcessAndPlotSignal();
                }
            }
            catch (Exception ex1)
            {
                // An exception from parsing, file access or array bounds ends the run here. Its
                // full text, stack trace included, is shown in a ReportViewControl inside an
                // OK/Cancel dialog, and the dialog's result is not used.
                ReportViewControl frm = new ReportViewControl();
                frm.ReportMemo.Text = ex1.ToString();
                DevExpress.XtraEditors.XtraDialog.Show(frm, "Message", System.Windows.Forms.MessageBoxButtons.OKCancel);

            }
        }
    }
}
