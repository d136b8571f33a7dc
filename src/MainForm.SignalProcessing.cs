/*
 * Turns the shared hanningWindow sample buffer into acceleration, velocity, displacement and force
 * series, plots them with ZedGraph, and writes derived figures into text boxes.
 * ProcessAndPlotSignal drives the flow. It removes a baseline, may run one of the recursive
 * filters in place on hanningWindow, and searches for a window around the pulse. It then scales
 * that window into scaledSamples and integrates it into velocitySamples and displacementSamples.
 * Each filter method reads its sample count from samplesTextBox and overwrites hanningWindow, so
 * filtering has to happen before the window search reads the buffer. confirmAnswer picks which of
 * two sets of graph controls is redrawn, while the curves always go to graphPane1 to graphPane4.
 */
using System;
using System.IO;

using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

using LogicNP.CryptoLicensing;

using MccDaq;

using ZedGraph;
using System.Drawing;
using System.Resources;

namespace DataAcquisition
{
    public partial class MainForm : RibbonForm
    {

        /// <summary>
        /// Copies the first column of a two-dimensional array into a zero-based string array. It
        /// reads rows 1 through GetLength(0) with GetValue(row, 1), so the array's valid indices
        /// must include 1 in both dimensions. A null cell leaves a null entry. For a three-row
        /// array with lower bounds of 1, rows 1, 2 and 3 land in result[0], result[1] and
        /// result[2].
        /// </summary>
        private string[] ConvertToStringArray(System.Array values)
        {
            string[] result = new string[values.GetLength(0)];
            int position = 1;
            while (position <= values.GetLength(0))
            {
                if (values.GetValue(position, 1) != null)
                {
                    result[position - 1] = values.GetValue(position, 1).ToString();
                }
                position++;
            }
            return (result);
        }

        private void ProcessAndPlotSignal()
        {
            float sample, running;
            float peakAcceleration = 0.0f;
            float sensitivity = Convert.ToSingle(accelerometerBox.Text);
            float area = Convert.ToSingle(areaBox.Text);
            float keyValue = Convert.ToSingle(keyBox.Text);
            float sampleRate = Convert.ToSingle(samplingRateBox.Text);
            float concrete = Convert.ToSingle(concreteBox.Text);
            float mass = Convert.ToSingle(massBox.Text);
            float reference = Convert.ToSingle(springBox.Text);
            int index;
            float velocity = 0.0f;
            float minVelocity = 0.0f;
            float maxVelocity = 0.0f;
            float baseline = 0.0f;
            running = 0.0f;
            // The effective sensitivity is the accelerometer value divided by 10, times the key
            // value. For example, 100 and 2 give 20. It is later multiplied by area to divide the
            // samples.
            sensitivity = (sensitivity / 10) * keyValue;
            baseline = 0.0f;
            running = 0;
            // The baseline is the mean of the 2048 samples from index 256 to 2303, so the buffer
            // needs at least 2304 entries. Subtracting it from every sample makes the later zero
            // and threshold tests relative to this resting level.
            for (int i = 256; i < 2304; i++)
                baseline = baseline + (hanningWindow[i]);
            baseline = baseline / 2048;
            for (int i = 0; i < hanningWindow.Length; i++)
            {
                sample = hanningWindow[i] - baseline;
                hanningWindow[i] = sample;
            }
            // Both values are parsed as integers, so samplingRateBox and notesTextBox must hold
            // whole numbers or Convert.ToInt32 throws a FormatException. The notesTextBox value
            // becomes the cutoff passed to ApplyBiquadFilter.
            int rate = Convert.ToInt32(samplingRateBox.Text);
            int iRANGE = Convert.ToInt32(notesTextBox.Text);
            // Only the first filter choice filters here. With any other selection, the
            // baseline-corrected data goes on unfiltered.
            if (filterComboBox.SelectedIndex == 0)
            {
                if (secondModeRadioButton.Checked == true)
                {
                    ApplyBiquadFilter(rate, iRANGE);
                }
                else
                {
                    ApplySinglePassFilter();
                }
            }
            // The pulse search starts at sample 0 in averaging mode and at sample 7000 otherwise.
            if (averageCheckBox.Checked == true)
            {
                index = 0;
            }
            else
            {
                index = 7000;
            }
            peakSample = 0;
            peakSampleIndex = 0;
            // peakSample starts at 0. If no sample is positive, the peak stays 0 and
            // peakSampleIndex stays 0.
            for (int i = 0; i < hanningWindow.Length; i++)
            {
                if (hanningWindow[i] > peakSample)
                {
                    peakSample = hanningWindow[i];
                    peakSampleIndex = i;
                }
            }
            int startIndex;
            int endIndex;
            // Two variants of the boundary search are chosen by comparing two StringTable entries.
            // They differ in the rising and falling thresholds and in how startIndex is set.
            if (StringTable.Get(1962) == StringTable.Get(1965))
            {
                // Walks backward while samples are negative and stops at index 0. startIndex is
                // 300 samples before the stopping point. For example, if samples 6990 to 7000 are
                // negative and 6989 is not, index stops at 6989 and startIndex becomes 6689.
                while (hanningWindow[index] < 0.0F)
                {
                    index--;
                    if (index <= 0)
                        break;
                }
                startIndex = index - 300;
                if (averageCheckBox.Checked == true)
                {
                    index = 0;
                }
                else
                {
                    index = 7000;
                }
                // Forward searches wrap from 32768 back to 0 and stop on reaching 0, so the buffer
                // must hold at least 32768 samples and one full wrap ends the search. This first
                // pass only skips negative samples.
                while (hanningWindow[index] < 0.0F)
                {
                    index++;
                    if (index == 32768)
                        index = 0;
                    if (index == 0)
                        break;
                }
                // Next the search moves until a sample reaches 0.5, then until one drops to 0.1 or
                // below. endIndex lies 200 samples past that drop.
                while (hanningWindow[index] < 0.5)
                {
                    index++;
                    if (index == 32768)
                        index = 0;
                    if (index == 0)
                        break;
                }
                while (hanningWindow[index] > 0.1)
                {
                    index++;
                    if (index == 32768)
                        index = 0;
                    if (index == 0)
                        break;
                }
                endIndex = index + 200;
            }
            else
            {
                while (hanningWindow[index] < 0.0F)
                {
                    index--;
                    if (index <= 0)
                        break;
                }
                // In averaging mode, startIndex is 0 whatever the backward walk found.
                if (averageCheckBox.Checked == true)
                {
                    startIndex = 0;
                }
                else
                {
                    startIndex = index - 300;
                }
                if (averageCheckBox.Checked == true)
                {
                    index = 0;
                }
                else
                {
                    index = 7000;
                }
                while (hanningWindow[index] < 0.0F)
                {
                    index++;
                    if (index == 32768)
                        index = 0;
                    if (index == 0)
                        break;
                }
                // In this variant the rising threshold is half of the positive peak found above,
                // and the falling threshold is zero.
                while (hanningWindow[index] < peakSample / 2)
                {
                    index++;
                    if (index == 32768)
                        index = 0;
                    if (index == 0)
                        break;
                }
                while (hanningWindow[index] > 0.0F)
                {
                    index++;
                    if (index == 32768)
                        index = 0;
                    if (index == 0)
                        break;
                }
                endIndex = index + 200;
            }
            if (averageCheckBox.Checked == true)
            {
                // This makes scaledSamples the same array as hanningWindow, so a write through
                // either name changes both. This path also skips the sensitivity and area scaling,
                // and the loops below cover the whole series.
                scaledSamples = hanningWindow;
                windowLength = scaledSamples.Length;
            }
            else
            {
                // The window is endIndex minus startIndex plus one, rounded down to a multiple of
                // 256 by integer division. For example, start 6689 and end 7900 give 1212, and
                // 1212 / 256 = 4, so 1024 samples are copied. scaledSamples must hold that many.
                windowLength = ((endIndex - startIndex + 1) / 256);
                windowLength *= 256;
                int target = 0;
                for (int source = startIndex; source < (startIndex + windowLength); source++)
                {
                    scaledSamples[target] = hanningWindow[source] / (sensitivity * area);
                    target++;
                }
            }
            // The time axis spans all of scaledSamples, not just windowLength, at i / sampleRate
            // seconds per sample. At 10000 Hz, sample 500 sits at 0.05 s.
            double[] accelerationValues = new double[scaledSamples.Length];
            double[] timeValues = new double[scaledSamples.Length];
            for (int i = 0; i < scaledSamples.Length; i++)
            {
                accelerationValues[i] = Convert.ToDouble(scaledSamples[i]);
                timeValues[i] = i / sampleRate;
            }
            // Add appends these points to pointList01, and each call adds a new curve to
            // graphPane1.
            pointList01.Add(timeValues, accelerationValues);
            channelCurve1 = graphPane1.AddCurve("", pointList01, System.Drawing.Color.Blue, SymbolType.None);
            // confirmAnswer decides which of the two control sets gets its axes recalculated and
            // redrawn. The same test is repeated for each plot below.
            if (confirmAnswer == DialogResult.Yes)
            {
                statisticsGraphControl.AxisChange();
                statisticsGraphControl.Refresh();
            }
            else
            {
                voltageGraphControl.AxisChange();
                voltageGraphControl.Refresh();
            }
            // The peak is taken only over the trimmed window of windowLength samples.
            for (int i = 0; i < windowLength; i++)
            {
                if (scaledSamples[i] > peakAcceleration)
                {
                    peakAcceleration = scaledSamples[i];
                }
            }
            // force is mass times StandardGravity times (peak + 1). For example, a peak of 2 and a
            // mass of 10 give 30 times StandardGravity. ratio is then 1 minus force divided by the
            // concrete value.
            float force = (peakAcceleration * mass) * (StandardGravity) + (mass * StandardGravity);
            calibrationTextBox.Text = peakAcceleration.ToString();
            float ratio = 1.0f - (force / concrete);
            minTextBox.Text = force.ToString(StringTable.Get(1124));
            elapsedTextBox.Text = ratio.ToString(StringTable.Get(1135));
            for (int i = 0; i < scaledSamples.Length; i++)
            {
                // This is a running sum of acceleration * g * dt. velocitySamples must be at least
                // as long as scaledSamples.
                velocity = (velocity + (scaledSamples[i]) * StandardGravity * (1 / sampleRate));
                velocitySamples[i] = velocity;
            }
            // This copies the full length of velocitySamples. Entries beyond scaledSamples.Length
            // are not rewritten by the integration loop above.
            double[] velocityValues = new double[velocitySamples.Length];
            for (int i = 0; i < velocitySamples.Length; i++)
            {
                velocityValues[i] = Convert.ToDouble(velocitySamples[i]);
            }
            pointList02.Add(timeValues, velocityValues);
            channelCurve2 = graphPane2.AddCurve("", pointList02, System.Drawing.Color.Green, SymbolType.None);
            if (confirmAnswer == DialogResult.Yes)
            {
                histogramGraphControl.AxisChange();
                histogramGraphControl.Refresh();
            }
            else
            {
                currentGraphControl.AxisChange();
                currentGraphControl.Refresh();
            }
            // Displacement accumulates velocity / sampleRate * 1000, but only over the first
            // windowLength samples. For example, a velocity of 0.5 at 10000 Hz adds 0.05 per
            // sample.
            running = 0;
            for (int i = 0; i < windowLength; i++)
            {
                running = running + velocitySamples[i] * 1 / sampleRate * 1000;
                displacementSamples[i] = running;
            }
            double[] displacementValues = new double[displacementSamples.Length];
            for (int i = 0; i < displacementSamples.Length; i++)
            {
                displacementValues[i] = Convert.ToDouble(displacementSamples[i]);
            }
            pointList03.Add(timeValues, displacementValues);
            channelCurve3 = graphPane3.AddCurve("", pointList03, System.Drawing.Color.Green, SymbolType.None);
            if (confirmAnswer == DialogResult.Yes)
            {
                spectrumGraphControl.AxisChange();
                spectrumGraphControl.Refresh();
            }
            else
            {
                temperatureGraphControl.AxisChange();
                temperatureGraphControl.Refresh();
            }
            // The force series length comes from magnitudeBuffer.Length while the values come from
            // scaledSamples at the same indices. scaledSamples must therefore be at least as long
            // as magnitudeBuffer. Each value uses the same peak-plus-one formula as force.
            double[] forceValues = new double[magnitudeBuffer.Length];
            for (int i = 0; i < magnitudeBuffer.Length; i++)
            {
                forceValues[i] = Convert.ToDouble(scaledSamples[i]) * mass * StandardGravity + (mass * StandardGravity);
            }
            pointList04.Add(timeValues, forceValues);
            channelCurve4 = graphPane4.AddCurve("", pointList04, System.Drawing.Color.Red, SymbolType.None);
            if (confirmAnswer == DialogResult.Yes)
            {
                phaseGraphControl.AxisChange();
                phaseGraphControl.Refresh();
            }
            else
            {
                pressureGraphControl.AxisChange();
                pressureGraphControl.Refresh();
            }
            // The minimum-velocity search starts at 0, so only negative velocities count. If none
            // is negative, minIndex stays 0.
            velocity = 0;
            int minIndex = 0;
            for (int i = 0; i < windowLength; i++)
            {
                velocity = velocitySamples[i];
                if (velocity < minVelocity)
                {
                    minVelocity = velocity;
                    minIndex = i;
                }
            }
            // The maximum is searched only from minIndex to windowLength, so it is the highest
            // positive velocity at or after the minimum. If none is positive, maxIndex stays 0.
            velocity = 0;
            int maxIndex = 0;
            for (int i = minIndex; i < windowLength; i++)
            {
                velocity = velocitySamples[i];
                if (velocity > maxVelocity)
                {
                    maxVelocity = velocity;
                    maxIndex = i;
                }
            }
            // Trims the X axis of the four controls in the chosen set so it ends at the time of
            // maxIndex.
            if (confirmAnswer == DialogResult.Yes)
            {
                statisticsGraphControl.GraphPane.XAxis.Scale.Max = timeValues[maxIndex];
                histogramGraphControl.GraphPane.XAxis.Scale.Max = timeValues[maxIndex];
                spectrumGraphControl.GraphPane.XAxis.Scale.Max = timeValues[maxIndex];
                phaseGraphControl.GraphPane.XAxis.Scale.Max = timeValues[maxIndex];
                statisticsGraphControl.Refresh();
                histogramGraphControl.Refresh();
                spectrumGraphControl.Refresh();
                phaseGraphControl.Refresh();
            }
            else
            {
                voltageGraphControl.GraphPane.XAxis.Scale.Max = timeValues[maxIndex];
                currentGraphControl.GraphPane.XAxis.Scale.Max = timeValues[maxIndex];
                temperatureGraphControl.GraphPane.XAxis.Scale.Max = timeValues[maxIndex];
                pressureGraphControl.GraphPane.XAxis.Scale.Max = timeValues[maxIndex];
                voltageGraphControl.Refresh();
                currentGraphControl.Refresh();
                temperatureGraphControl.Refresh();
                pressureGraphControl.Refresh();
            }
            // minDisplacement covers indices minIndex up to but not including maxIndex and starts
            // at 0, so only negative values lower it. When maxIndex is not past minIndex, the loop
            // is empty and minDisplacement stays 0.
            running = 0;
            float minDisplacement = 0;
            float startDisplacement = displacementSamples[minIndex];
            for (int i = minIndex; i < maxIndex; i++)
            {
                running = displacementSamples[i];
                if (minDisplacement > running)
                {
                    minDisplacement = running;
                }
            }
            // A zero minimum velocity is replaced with 99.9 so the ratio never divides by zero.
            // For example, a maximum of 1 and a minimum of -2 give 1 / 4 * 100 = 25.
            if (minVelocity == 0)
            {
                minVelocity = 99.9f;
            }
            float velocityRatio = maxVelocity * maxVelocity / (minVelocity * minVelocity) * 100f;
            commentTextBox.Text = minVelocity.ToString(StringTable.Get(1146));
            maxTextBox.Text = maxVelocity.ToString(StringTable.Get(1146));
            velocityRatioTextBox.Text = velocityRatio.ToString(StringTable.Get(1155));
            noteTextBox.Text = startDisplacement.ToString(StringTable.Get(1155));
            // staticDisplacement is force divided by reference, negated. The net value is
            // minDisplacement minus startDisplacement minus staticDisplacement. For example, -3,
            // -1 and -0.5 give -1.5.
            float staticDisplacement = force / reference * -1f;
            dateTextBox.Text = staticDisplacement.ToString(StringTable.Get(1164));
            float netDisplacement = minDisplacement - startDisplacement - staticDisplacement;
            netDisplacementTextBox.Text = netDisplacement.ToString(StringTable.Get(1155));
            // RunAnalysis runs only when radioNone is checked. Any exception is shown in a report
            // dialog holding the exception text and a chart of timeAxis against
            // accelerationSeries, added through pointList01 again.
            if (radioNone.Checked == true)
            {
                try
                {
                    RunAnalysis();
                }
                catch (Exception ex)
                {
                    ReportViewControl report = new ReportViewControl();
                    report.ReportMemo.Text = ex.ToString();
                    graphPane6 = report.Chart.GraphPane;
                    graphPane6.YAxis.MajorGrid.IsVisible = true;
                    graphPane6.XAxis.MajorGrid.IsVisible = true;
                    graphPane6.Title.Text = StringTable.Get(747);
                    graphPane6.XAxis.Title.Text = StringTable.Get(1968);
                    graphPane6.YAxis.Title.Text = StringTable.Get(1987);
                    pointList01.Add(timeAxis, accelerationSeries);
                    channelCurve1 = graphPane6.AddCurve("", pointList01, System.Drawing.Color.Blue, SymbolType.None);
                    graphPane6.XAxis.Scale.MaxAuto = true;
                    graphPane6.YAxis.Scale.MaxAuto = true;
                    report.Chart.AxisChange();
                    report.Chart.Invalidate();
                    report.Chart.Refresh();
                    DialogResult answer = XtraDialog.Show(report, StringTable.Get(1899), MessageBoxButtons.OKCancel);
                }
            }
        }

        /// <summary>
        /// Writes each value on its own line using the float's default ToString, which follows the
        /// current culture. The confirmation message appears whenever the dialog returns OK, even
        /// when no file name was given.
        /// </summary>
        private void SaveDataToFile(float[] data)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = StringTable.Get(1024);
            dialog.Title = StringTable.Get(1286);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (dialog.FileName != "")
                {
                    System.IO.StreamWriter writer = new System.IO.StreamWriter(dialog.FileName);
                    for (int count = data.Length, position = 0; position < count; position++)
                    {
                        writer.Write(data[position]);
                        writer.Write(writer.NewLine);
                    }
                    writer.Close();
                }
                DialogResult result = MessageBox.Show(StringTable.Get(1199) + dialog.FileName.ToString() + StringTable.Get(1212), StringTable.Get(1251), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void ApplyResonantFilter()
        {
            float[] inputs = new float[3];
            float[] outputs = new float[3];
            float value = 0.0f;
            float filtered, centered, offset = 0.0f;
            int count = 0;
            count = Convert.ToInt32(samplesTextBox.Text);
            // area is parsed with Convert.ToInt32 here, so areaBox must hold a whole number,
            // unlike in ProcessAndPlotSignal.
            float area = Convert.ToInt32(areaBox.Text);
            float sensitivity = Convert.ToSingle(accelerometerBox.Text);
            value = 0; filtered = 0; centered = 0;
            inputs[0] = 0; inputs[1] = 0; inputs[2] = 0;
            outputs[0] = 0; outputs[1] = 0; outputs[2] = 0;
            float keyValue = Convert.ToSingle(keyBox.Text);
            // The loop starts at 1, so sample 0 is not scaled. Each sample is divided by the key
            // value and by sensitivity times area, then negated.
            for (int i = 1; i < count; i++)
            {
                value = hanningWindow[i];
                hanningWindow[i] = value / keyValue / (sensitivity * area) * -1.0f;
            }
            // offset is the mean of the 200 samples from index 100 to 299.
            for (int i = 100; i < 300; i++)
            {
                value = hanningWindow[i];
                offset = offset + value;
            }
            offset = (offset / 200);
            // The second negation restores the original sign. Each value is written one slot
            // earlier, shifting the data one place toward the start, while slot count - 1 keeps
            // its old value.
            for (int i = 1; i < count; i++)
            {
                value = hanningWindow[i];
                centered = (value - offset) * -1.0f;
                hanningWindow[i - 1] = centered;
            }
            // A second-order recurrence over the pre-divided input: new output = x[n-2] + x[n] +
            // 2·x[n-1] - 0.97889996·y[n-2] + 1.97867501·y[n-1]. It writes to i - 1, so the data
            // shifts one more slot.
            for (int i = 1; i < count; i++)
            {
                inputs[0] = inputs[1];
                inputs[1] = inputs[2];
                value = (hanningWindow[i] / 1.77783789e4f);
                inputs[2] = value;
                outputs[0] = outputs[1];
                outputs[1] = outputs[2];
                outputs[2] = (inputs[0] + inputs[2] + 2.0f * inputs[1] + -0.97889996f * outputs[0] + +1.97867501f * outputs[1]);
                filtered = outputs[2];
                hanningWindow[i - 1] = filtered;
            }
        }

        /// <summary>
        /// Runs the same second-order recurrence separately over three interleaved strides of the
        /// buffer, in place and without shifting. For a count of 9, the passes cover indices 0, 3,
        /// 6, then 1, 4, 7, then 2, 5, 8.
        /// </summary>
        private void ApplyTriplePhaseFilter()
        {
            float[] inputs = new float[3];
            float[] outputs = new float[3];
            float value = 0.0f;
            int count = 0;
            count = Convert.ToInt32(samplesTextBox.Text);
            value = 0; inputs[0] = 0; inputs[1] = 0; inputs[2] = 0; outputs[0] = 0; outputs[1] = 0; outputs[2] = 0;
            for (int i = 0; i < count; i = i + 3)
            {
                inputs[0] = inputs[1];
                inputs[1] = inputs[2];
                value = (hanningWindow[i] / 1.30121643e3F);
                inputs[2] = value;
                outputs[0] = outputs[1];
                outputs[1] = outputs[2];
                outputs[2] = (inputs[0] + inputs[2] + 2.0f * inputs[1] + -9.23142326e-1f * outputs[0] + 1.92006826f * outputs[1]);
                hanningWindow[i] = outputs[2];
            }
            // inputs and outputs are not cleared between passes, so each pass starts from the
            // history left by the previous one.
            for (int i = 1; i < count; i = i + 3)
            {
                inputs[0] = inputs[1];
                inputs[1] = inputs[2];
                value = (hanningWindow[i] / 1.30121643e3F);
                inputs[2] = value;
                outputs[0] = outputs[1];
                outputs[1] = outputs[2];
                outputs[2] = (inputs[0] + inputs[2] + 2.0f * inputs[1] + -9.23142326e-1f * outputs[0] + 1.92006826f * outputs[1]);
                hanningWindow[i] = outputs[2];
            }
            for (int i = 2; i < count; i = i + 3)
            {
                inputs[0] = inputs[1];
                inputs[1] = inputs[2];
                value = (hanningWindow[i] / 1.30121643e3F);
                inputs[2] = value;
                outputs[0] = outputs[1];
                outputs[1] = outputs[2];
                outputs[2] = (inputs[0] + inputs[2] + 2.0f * inputs[1] + -9.23142326e-1f * outputs[0] + 1.92006826f * outputs[1]);
                hanningWindow[i] = outputs[2];
            }
        }

        /// <summary>
        /// Filters samples 1 to count - 1 with a second-order recurrence whose history starts at
        /// zero. Each output is written to i - 1, so the buffer shifts one slot toward the start
        /// and slot count - 1 keeps its old value.
        /// </summary>
        private void ApplySinglePassFilter()
        {
            float[] inputs = new float[3];
            float[] outputs = new float[3];
            float value = 0.0f;
            int count = 0;
            count = Convert.ToInt32(samplesTextBox.Text);
            value = 0;
            for (int i = 1; i < count; i++)
            {
                inputs[0] = inputs[1];
                inputs[1] = inputs[2];
                value = (hanningWindow[i] / 1.77783789e4F);
                inputs[2] = value;
                outputs[0] = outputs[1];
                outputs[1] = outputs[2];
                outputs[2] = (inputs[0] + inputs[2] + 2.0f * inputs[1] + -0.97889996f * outputs[0] + +1.97867501f * outputs[1]);
                hanningWindow[i - 1] = outputs[2];
            }
        }

        /// <summary>
        /// Builds three-term numerator and denominator arrays for ApplyBiquadFilter from warp =
        /// tan(2π·cutoff / sampleRate). For example, sampleRate 10000 and cutoff 1250 give warp 1
        /// and norm ≈ 0.2266. That yields numerator ≈ 0.2266, 0.4531, 0.2266, denominator[1] ≈
        /// -0.4531 and denominator[2] ≈ 0.3593.
        /// </summary>
        private void ComputeBiquadCoefficients(int sampleRate, double cutoff, out double[] numerator, out double[] denominator)
        {
            double warp = System.Math.Tan(2.0 * Math.PI * cutoff / sampleRate);
            double norm = 1.0 / (1 + Math.Sqrt(2.0) / (warp) + 2.0 / (warp * warp));
            numerator = new double[3];
            denominator = new double[3];
            denominator[2] = (1.0 - Math.Sqrt(2.0) / (warp) + 2.0 / (warp * warp)) * norm;
            denominator[1] = (2.0 - 4.0 / (warp * warp)) * norm;
            // denominator[0] is fixed at 1, and ApplyBiquadFilter leaves it out of its sum.
            denominator[0] = 1.0;
            numerator[0] = 1.0 * norm;
            numerator[1] = 2.0 * norm;
            numerator[2] = 1.0 * norm;
        }

        /// <summary>
        /// Filters samples 0 to count - 1 in place with coefficients from
        /// ComputeBiquadCoefficients. Each output is b0·x0 + b1·x1 + b2·x2 - a1·y1 - a2·y2, with no
        /// shift.
        /// </summary>
        private void ApplyBiquadFilter(int sampleRate, double cutoff)
        {
            double[] numerator = new double[3];
            double[] denominator = new double[3];
            float[] inputs = new float[3];
            float[] outputs = new float[3];
            int count = Convert.ToInt32(samplesTextBox.Text);
            // The out parameters replace the arrays allocated just above.
            ComputeBiquadCoefficients(sampleRate, cutoff, out numerator, out denominator);
            for (int i = 0; i < count; i++)
            {
                // Unlike the fixed-coefficient filters, index 0 holds the newest value here, and
                // older values move toward index 2.
                inputs[2] = inputs[1];
                inputs[1] = inputs[0];
                inputs[0] = hanningWindow[i];
                outputs[2] = outputs[1];
                outputs[1] = outputs[0];
                outputs[0] = (float)(numerator[0] * inputs[0] + numerator[1] * inputs[1] + numerator[2] * inputs[2] - denominator[1] * outputs[1] - denominator[2] * outputs[2]);
                hanningWindow[i] = outputs[0];
            }
        }

        /// <summary>
        /// Applies a second-order recurrence with its own divisor and feedback weights. It reads
        /// sample i and writes i - 1, so the buffer shifts one slot toward the start and slot count
        /// - 1 keeps its old value.
        /// </summary>
        private void ApplyLowPassSmoothing()
        {
            float[] inputs = new float[3];
            float[] outputs = new float[3];
            float value = 0.0f;
            int count = 0;
            count = Convert.ToInt32(samplesTextBox.Text);
            value = 0;
            for (int i = 1; i < count; i++)
            {
                inputs[0] = inputs[1];
                inputs[1] = inputs[2];
                value = (hanningWindow[i] / 7.41448242e+2f);
                inputs[2] = value;
                outputs[0] = outputs[1];
                outputs[1] = outputs[2];
                outputs[2] = (inputs[0] + inputs[2] + 2.0f * inputs[1] + -0.89885896f * outputs[0] + 1.8934641f * outputs[1]);
                hanningWindow[i - 1] = outputs[2];
            }
        }

        /// <summary>
        /// Has the same body as ApplyLowPassSmoothing, so each call filters the buffer once more
        /// and shifts it one more slot.
        /// </summary>
        private void ApplyLowPassSmoothingRepeat()
        {
            float[] inputs = new float[3];
            float[] outputs = new float[3];
            float value = 0.0f;
            int count = 0;
            count = Convert.ToInt32(samplesTextBox.Text);
            value = 0;
            for (int i = 1; i < count; i++)
            {
                inputs[0] = inputs[1];
                inputs[1] = inputs[2];
                value = (hanningWindow[i] / 7.41448242e+2f);
                inputs[2] = value;
                outputs[0] = outputs[1];
                outputs[1] = outputs[2];
                outputs[2] = (inputs[0] + inputs[2] + 2.0f * inputs[1] + -0.89885896f * outputs[0] + 1.8934641f * outputs[1]);
                hanningWindow[i - 1] = outputs[2];
            }
        }
    }
}
