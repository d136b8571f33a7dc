/*
 * Turns acquired acceleration, force, displacement and force-rate series into the values and plots
 * shown on the form. The acceleration peak anchors a search for lower and upper force crossings,
 * which a force-rate threshold may then refine. The samples between the two crossings are cut into
 * a residual series (displacement minus force over a divisor) and a relative force series. These
 * are plotted, and the trapezoid rule turns them into compression and expansion work. A
 * frequency-domain filter and handlers for input toggling, syncing and defaults share state
 * through the form: maskedKeyBox holds the divisor, and attemptCount decides whether Start runs
 * analysis or acquisition.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using CenterSpace.NMath.Core;
using DevExpress.XtraBars.Ribbon;
using ZedGraph;

namespace DataAcquisition
{
    /// <summary>
    /// Manages the main application window
    /// </summary>
    public partial class MainForm : RibbonForm
    {
        /// <summary>
        /// Calculate all data and write to user interface.
        /// </summary>
        private void UpdateResultsDisplay(double[] accelerationData, double[] velocityData, double[] displacementData, double[] forceData, double[] forceRateData, double mass, double area)
        {
            // FindPeak's result is read as [0] = sample index and [1] = value. The value is shown
            // raw and in multiples of StandardGravity, and the index becomes the anchor for both
            // crossing searches.
            double[] peak = FindPeak(accelerationData, 0, 0);
            voltageTextBox.Text = peak[1].ToString(StringTable.Get(4023));
            double peakInG = peak[1] / StandardGravity;
            cutoffTextBox.Text = peakInG.ToString(StringTable.Get(4036));
            // This equals mass * (peak + g). If StandardGravity were 9.81, a peak of 19.62 and a
            // mass of 2 would give 39.24 + 19.62 = 58.86.
            double totalForce = peak[1] * mass + mass * StandardGravity;
            double capacity = Convert.ToDouble(concreteBox.Text);
            // A capacity of 100 with the force above gives 1 - 0.5886 = 0.4114. A capacity of 0
            // gives an infinite ratio, because double division does not throw.
            double ratio = 1.0 - totalForce / capacity;
            currentTextBox.Text = totalForce.ToString(StringTable.Get(4047));
            humidityTextBox.Text = ratio.ToString(StringTable.Get(1135));
            int peakIndex = Convert.ToInt32(peak[0]);
            // Both crossing searches start limitIndex samples before the peak, and the final flag
            // chooses lower (true) or upper (false). The result is read as [0] = index and [1] =
            // value.
            double[] lowerCrossing = FindCrossing(forceData, peakIndex - limitIndex, (int)crossingLevelNumeric.Value, true);
            // The lower time is taken one sample before the crossing index, but the upper time is
            // taken at its crossing index. The crossing index must therefore be at least 1.
            lowerCrossingTime = timeAxis[Convert.ToInt32(lowerCrossing[0] - 1.0)];
            rangeMaxTextBox.Text = lowerCrossingTime.ToString(StringTable.Get(4060));
            lowerCrossingIndex = Convert.ToInt32(lowerCrossing[0]);
            // The result is lowerCrossingIndex itself when the force rate there already exceeds
            // the threshold. Otherwise it is the first later sample above it, so only a changed
            // index replaces the time, now read at lowerIndex without the - 1 offset.
            int lowerIndex = FindThresholdIndex(lowerCrossingIndex, velocitySeries, forceRateData, decreasing: true);
            if (lowerIndex != Convert.ToInt32(lowerCrossing[0]))
            {
                lowerCrossingTime = timeAxis[lowerIndex];
                rangeMaxTextBox.Text = lowerCrossingTime.ToString(StringTable.Get(4060));
            }
            double displayValue = Convert.ToDouble(lowerCrossing[1]);
            filterTextBox.Text = displayValue.ToString(StringTable.Get(4075));
            // The force rate is shown at the refined index, while the velocity below still comes
            // from the unrefined crossing, one sample earlier.
            displayValue = forceRateData[lowerIndex];
            lowerLimitTextBox.Text = displayValue.ToString(StringTable.Get(4088));
            lengthTextBox.Text = velocityData[lowerCrossingIndex - 1].ToString(StringTable.Get(4107));
            double[] upperCrossing = FindCrossing(forceData, peakIndex - limitIndex, (int)crossingLevelNumeric.Value, false);
            upperCrossingTime = timeAxis[Convert.ToInt32(upperCrossing[0])];
            densityTextBox.Text = upperCrossingTime.ToString(StringTable.Get(4060));
            // This span uses the upper crossing time before the threshold search below replaces
            // upperCrossingTime.
            displayValue = upperCrossingTime - lowerCrossingTime;
            upperLimitTextBox.Text = displayValue.ToString(StringTable.Get(4060));
            upperCrossingIndex = Convert.ToInt32(upperCrossing[0]);
            // The upper refinement tests the absolute rate first and then searches backwards. The
            // time is replaced even when the index is unchanged, which is harmless because the
            // upper time already uses the crossing index directly.
            int upperIndex = FindThresholdIndex(upperCrossingIndex, velocitySeries, forceRateData, decreasing: false);
            upperCrossingTime = timeAxis[upperIndex];
            densityTextBox.Text = upperCrossingTime.ToString(StringTable.Get(4060));
            displayValue = Convert.ToDouble(upperCrossing[1]);
            windowTextBox.Text = displayValue.ToString(StringTable.Get(4075));
            // The upper rate is shown as an absolute value, while the lower rate above is shown
            // signed.
            displayValue = Math.Abs(forceRateData[upperIndex]);
            thresholdTextBox.Text = displayValue.ToString(StringTable.Get(4088));
            displayValue = velocityData[upperCrossingIndex - 1];
            weightTextBox.Text = displayValue.ToString(StringTable.Get(4107));
            // The plotted ranges run from lowerCrossingIndex to upperCrossingIndex, inclusive, not
            // from the threshold indices. All three series share the length
            // upperCrossingIndex - lowerCrossingIndex + 1.
            double[] residualSeries = ComputeResidualSeries(forceData, displacementData, lowerCrossingIndex, upperCrossingIndex, -1);
            // The force series is made relative to its first sample, while the time series keeps
            // its absolute values.
            double[] scaledForce = BuildScaledSeries(forceData, lowerCrossingIndex, upperCrossingIndex, 1, suckTempWithoutPhaseShift: true);
            double[] scaledTime = BuildScaledSeries(timeAxis, lowerCrossingIndex, upperCrossingIndex, 1, suckTempWithoutPhaseShift: false);
            // The first plot draws residual against time, and the second draws force against
            // residual, with the axes swapped relative to the first.
            PlotSeries(accelerationGraphControl, graphPane15, pointList18, channelCurve17, scaledTime, residualSeries, StringTable.Get(4120), StringTable.Get(1968), StringTable.Get(4159));
            PlotSeries(powerGraphControl, graphPane16, pointList19, channelCurve18, residualSeries, scaledForce, StringTable.Get(4192), StringTable.Get(4159), StringTable.Get(1005));
            // The peak index points into the sliced series, so it indexes scaledTime and
            // scaledForce alike.
            double[] residualPeak = FindPeak(residualSeries, 0, 0);
            pointList07 = new PointPairList();
            // The same residual peak is marked on both plots: here as (time, residual), further
            // down as (residual, force).
            double peakTime = scaledTime[Convert.ToInt32(residualPeak[0])];
            pointList07.Add(peakTime, residualPeak[1]);
            graphPane17 = accelerationGraphControl.GraphPane;
            channelCurve8 = graphPane17.AddCurve("", pointList07, Color.Red, SymbolType.Circle);
            // All six charts are cut at the refined upper crossing time.
            SetGraphXMax(thirdChart, upperCrossingTime);
            SetGraphXMax(fourthChart, upperCrossingTime);
            SetGraphXMax(accelerationGraphControl, upperCrossingTime);
            SetGraphXMax(displacementGraphControl, upperCrossingTime);
            SetGraphXMax(forceGraphControl, upperCrossingTime);
            SetGraphXMax(energyGraphControl, upperCrossingTime);
            double peakForce = scaledForce[Convert.ToInt32(residualPeak[0])];
            pointList06 = new PointPairList();
            pointList06.Add(residualPeak[1], peakForce);
            graphPane16 = powerGraphControl.GraphPane;
            channelCurve6 = graphPane16.AddCurve("", pointList06, Color.Red, SymbolType.Circle);
            powerGraphControl.AxisChange();
            powerGraphControl.Refresh();
            // With endIndex at the peak, compression covers the intervals from sample 0 up to the
            // one ending at peak - 1. Expansion starts with the interval ending at the peak and
            // runs to the last sample, so each interval is counted exactly once. A peak at index 0
            // gives zero compression work.
            double compressionWork = IntegrateTrapezoid(residualSeries, scaledForce, 1, Convert.ToInt32(residualPeak[0]), Convert.ToDouble(maskedKeyBox.Text));
            pressureTextBox.Text = compressionWork.ToString(StringTable.Get(4233));
            double expansionWork = IntegrateTrapezoid(residualSeries, scaledForce, Convert.ToInt32(residualPeak[0]), residualSeries.Length, Convert.ToDouble(maskedKeyBox.Text)) * -1.0;
            stiffnessTextBox.Text = expansionWork.ToString(StringTable.Get(4233));
            FindMinimum(displacementData, lowerCrossingIndex, upperCrossingIndex);
            // With compression 4 and expansion 3 this gives 75.0. Zero compression yields Infinity
            // or NaN text rather than an exception.
            double workRatio = Math.Round(expansionWork / compressionWork * 100.0, 1);
            sampleTextBox.Text = workRatio.ToString();
            temperatureTextBox.Text = residualPeak[1].ToString(StringTable.Get(4244));
            // The stress divides the total force from the start of the method by area, and the
            // final total adds it to the residual peak.
            double stress = totalForce / area;
            powerTextBox.Text = stress.ToString(StringTable.Get(4107));
            double total = residualPeak[1] + stress;
            resistanceTextBox.Text = total.ToString(StringTable.Get(4257));
        }

        /// <summary>
        /// Only the X maximum is set here. AxisChange recomputes the other axis scaling so the new
        /// maximum takes effect, and Refresh repaints the control.
        /// </summary>
        private void SetGraphXMax(ZedGraphControl graphControl, double maximum)
        {
            graphControl.GraphPane.XAxis.Scale.Max = maximum;
            graphControl.AxisChange();
            graphControl.Refresh();
        }

        /// <summary>
        /// Subtracts the scaled force from the shifted displacement over a range.
        /// </summary>
        private double[] ComputeResidualSeries(double[] forceData, double[] displacementData, int startIndex, int endIndex, int factor)
        {
            int resultIndex = 0;
            int count = endIndex - startIndex + 1;
            double[] result = new double[count];
            // The divisor is the text that OnSyncInputsChanged copies from springBox. Non-numeric
            // text throws, and a value of 0 makes every element infinite.
            double divisor = Convert.ToDouble(maskedKeyBox.Text);
            int shiftedIndex = 0;
            double baseline = displacementData[startIndex];
            double[] shifted = new double[endIndex - startIndex + 1];
            for (int i = startIndex; i <= endIndex; i++)
            {
                // Each element is factor * (displacement - first displacement) - force / divisor.
                // With displacements 20 and 23, forces 0 and 50, divisor 10 and factor -1, the
                // second element is -3 - 5 = -8.
                shifted[shiftedIndex] = (displacementData[i] - baseline) * (double)factor;
                shiftedIndex++;
            }
            for (int j = startIndex; j <= endIndex; j++)
            {
                double forceValue = forceData[j] / divisor;
                double displacementValue = shifted[resultIndex];
                result[resultIndex] = displacementValue - forceValue;
                resultIndex++;
            }
            return result;
        }

        /// <summary>
        /// Scales a range of data, optionally relative to its first value.
        /// </summary>
        private double[] BuildScaledSeries(double[] data, int startIndex, int endIndex, int factor, bool suckTempWithoutPhaseShift)
        {
            // Indices are inclusive, so equal start and end give one element. For data 5, 7, 9
            // with factor 1, relative mode gives 0, 2, 4 and absolute mode gives 5, 7, 9.
            double[] result = new double[endIndex - startIndex + 1];
            int index = 0;
            double baseline = data[startIndex];
            if (suckTempWithoutPhaseShift)
            {
                for (int i = startIndex; i <= endIndex; i++)
                {
                    result[index] = (data[i] - baseline) * (double)factor;
                    index++;
                }
            }
            else
            {
                for (int j = startIndex; j <= endIndex; j++)
                {
                    result[index] = data[j] * (double)factor;
                    index++;
                }
            }
            return result;
        }
        /// <summary>
        /// Finds the first index from a start index whose value exceeds the retry threshold.
        /// </summary>
        private int FindThresholdIndex(int startIndex, double[] velocityData, double[] forceRateData, bool decreasing)
        {
            // The velocity array takes no part in the search. When no sample qualifies, startIndex
            // is returned.
            int result = startIndex;
            double value;
            if (decreasing)
            {
                value = forceRateData[startIndex];
            }
            else
            {
                value = Math.Abs(forceRateData[startIndex]);
            }
            // The decimal threshold is truncated by the int cast, so a setting of 5.7 becomes 5
            // and a rate of 5.2 already passes.
            if (value > (double)(int)forceRateThresholdNumeric.Value)
            {
                result = startIndex;
            }
            else if (decreasing)
            {
                // The forward scan compares signed rates up to the end of the array.
                for (int i = startIndex; i < forceRateData.Length; i++)
                {
                    if (forceRateData[i] > (double)(int)forceRateThresholdNumeric.Value)
                    {
                        result = i;
                        break;
                    }
                }
                // The hysteresis text is set only when a scan was needed, not when the start
                // sample already passed.
                hysteresisTextBox.Text = StringTable.Get(4270) + forceRateThresholdNumeric.Value + StringTable.Get(4355);
            }
            else
            {
                // The backward scan stops before index 0. It compares signed rates, even though
                // the start sample was tested by its absolute value.
                for (int index = startIndex; index != 0; index--)
                {
                    if (forceRateData[index] > (double)(int)forceRateThresholdNumeric.Value)
                    {
                        result = index;
                        break;
                    }
                }
                hysteresisTextBox.Text = StringTable.Get(4364) + forceRateThresholdNumeric.Value + StringTable.Get(4355);
            }
            return result;
        }

        /// <summary>
        /// Filters the signal in the frequency domain and transforms it back.
        /// </summary>
        private DoubleComplexVector RunFftPipeline(DoubleComplexVector signal, double sampleRate, int cutoffFrequency, double gain, double bandFrequency)
        {
            // When gain is 0 or less, the spectrum is left untouched and the method is a plain
            // forward and back transform.
            int length = signal.Length;
            DoubleComplexForward1DFFT forwardFft = new DoubleComplexForward1DFFT(length);
            DoubleComplexVector spectrum = forwardFft.FFT(signal);
            if (gain > 0.0)
            {
                double frequencyStep = sampleRate / (double)length;
                // Each iteration changes only bin i and its mirror length - i. For i from 1 to
                // length/2 - 1 these sets never overlap, so parallel iterations never write the
                // same bin. Treating both bins alike keeps the spectrum symmetric, and bin 0 and
                // bin length/2 are left unchanged.
                Parallel.For(1, length / 2, delegate (int i)
                {
                    double frequency = (double)i * frequencyStep;
                    // Between bandFrequency and 3 * bandFrequency each bin is damped by
                    // exp(-|f - band| / (2 * band) * gain). For band 10, gain 2 and f 20 that is
                    // exp(-1), about 0.368. Other bins below the cutoff are zeroed, and bins above
                    // both limits are kept.
                    if (frequency < bandFrequency + 2.0 * bandFrequency && frequency > bandFrequency)
                    {
                        double damping = Math.Exp(0.0 - Math.Abs((frequency - bandFrequency) / (2.0 * bandFrequency)) * gain);
                        spectrum[i] = new DoubleComplex(spectrum[i].Real * damping, spectrum[i].Imaginary * damping);
                        spectrum[length - i] = new DoubleComplex(spectrum[length - i].Real * damping, spectrum[length - i].Imaginary * damping);
                    }
                    else if (frequency < cutoffFrequency)
                    {
                        spectrum[i] = DoubleComplex.Zero;
                        spectrum[length - i] = DoubleComplex.Zero;
                    }
                });
            }
            DoubleComplexBackward1DFFT backwardFft = new DoubleComplexBackward1DFFT(length);
            // The inverse is scaled by the length, so an unfiltered signal comes back at its
            // original amplitude.
            backwardFft.SetScaleFactorByLength();
            signal = backwardFft.FFT(spectrum);
            return signal;
        }
        /// <summary>
        /// Numerically integrate chart data by trapezoid rule.
        /// </summary>
        public static double IntegrateTrapezoid(double[] xValues, double[] yValues, int startIndex, int endIndex, double area)
        {
            // Each step uses point i - 1, so startIndex must be at least 1, and the sum covers
            // intervals up to endIndex - 1. With x values 0 and 1000 and y values 2 and 4, the
            // width is 1 after dividing by 1000, the height is 3, and the result is 3.
            double result = 0.0;
            for (int i = startIndex; i < endIndex; i++)
            {
                double width = (xValues[i] - xValues[i - 1]) / 1000.0;
                double height = (yValues[i] + yValues[i - 1]) / 2.0;
                result += height * width;
            }
            return result;
        }
        /// <summary>
        /// The empty body means events wired to this handler have no effect.
        /// </summary>
        private void OnNoOpEvent(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Enables or disables manual entry of the cut time.
        /// </summary>
        private void OnCheckedToggleInputs(object sender, EventArgs e)
        {
            // The cut time and the retry button are enabled and disabled together, along with the
            // field's background colour.
            if (manualCutCheckBox.Checked)
            {
                cutTimeNumeric.Enabled = true;
                cutTimeNumeric.BackColor = Color.White;
                retryButton.Enabled = true;
            }
            else
            {
                cutTimeNumeric.Enabled = false;
                cutTimeNumeric.BackColor = Control.DefaultBackColor;
                retryButton.Enabled = false;
            }
        }
        /// <summary>
        /// Create different scenario for collect data from sensor
        /// </summary>
        private void OnStartClicked(object sender, EventArgs e)
        {
            // minSamples is 1 only while the chosen run executes. An attemptCount of 1, set by the
            // default-restoring handlers, runs analysis, and any other value starts acquisition in
            // mode 0.
            minSamples = 1;
            int acquisitionMode = 0;
            if (attemptCount == 1)
            {
                RunAnalysis();
            }
            else
            {
                RunAcquisition(acquisitionMode);
            }
            minSamples = 0;
        }
        /// <summary>
        /// Copies the entered values into the active settings.
        /// </summary>
        private void OnSyncInputsChanged(object sender, EventArgs e)
        {
            // The activation group is enabled exactly when saving is not checked.
            if (saveEnabledCheckBox.Checked)
            {
                activationGroup.Enabled = false;
            }
            else
            {
                activationGroup.Enabled = true;
            }
            // These copies feed later runs: maskedKeyBox becomes the force divisor used when
            // building residuals and is passed to the work integration.
            percentNumeric.Text = massBox.Text;
            maskedKeyBox.Text = springBox.Text;
            maskedBaseCode.Text = samplingRateBox.Text;
            // Resetting attemptCount to 0 makes the next Start run acquisition instead of
            // analysis.
            attemptCount = 0;
        }
        /// <summary>
        /// Restores the default settings.
        /// </summary>
        private void ResetDefaults(object sender, EventArgs e)
        {
            // Restores the defaults and sets attemptCount to 1, so the next Start runs
            // RunAnalysis. The search range is reset to 0 to 60.
            percentNumeric.Text = StringTable.Get(4451);
            maskedKeyBox.Text = StringTable.Get(4456);
            maskedBaseCode.Text = StringTable.Get(4465);
            searchStartNumeric.Value = decimal.Zero;
            searchEndNumeric.Value = new decimal(60);
            searchStepBox.Text = StringTable.Get(4451);
            activateButton.Enabled = true;
            attemptCount = 1;
            activationGroup.Enabled = false;
        }
        /// <summary>
        /// Restores the default settings.
        /// </summary>
        private void ReloadDefaultValues(object sender, EventArgs e)
        {
            // Performs the same steps as ResetDefaults, including attemptCount = 1.
            percentNumeric.Text = StringTable.Get(4451);
            maskedKeyBox.Text = StringTable.Get(4456);
            maskedBaseCode.Text = StringTable.Get(4465);
            searchStartNumeric.Value = decimal.Zero;
            searchEndNumeric.Value = new decimal(60);
            searchStepBox.Text = StringTable.Get(4451);
            activateButton.Enabled = true;
            attemptCount = 1;
            activationGroup.Enabled = false;
        }
        /// <summary>
        /// Restores the default settings.
        /// </summary>
        private void RestoreDefaultSettings(object sender, EventArgs e)
        {
            // Performs the same steps as ResetDefaults, including attemptCount = 1.
            percentNumeric.Text = StringTable.Get(4451);
            maskedKeyBox.Text = StringTable.Get(4456);
            maskedBaseCode.Text = StringTable.Get(4465);
            searchStartNumeric.Value = decimal.Zero;
            searchEndNumeric.Value = new decimal(60);
            searchStepBox.Text = StringTable.Get(4451);
            activateButton.Enabled = true;
            attemptCount = 1;
            activationGroup.Enabled = false;
        }
    }
}
