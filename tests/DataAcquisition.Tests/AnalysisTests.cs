/*
 * These tests cover the analysis side of the form. Picking a test curve and pressing Start fills
 * nine charts and twenty result boxes, a manual cut reruns the analysis at a typed time, and a
 * file acquisition in buffer mode ends in the analysis or, on failure, in a report dialog. The
 * rest call the form's search, series and integration routines directly, public ones or private
 * ones through Call, on small arrays under Rules' settings of 1000 Hz, where one sample is a
 * millisecond. The Butterworth filter is checked on its own against a steady level, a fast tone
 * and a slow tone.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZedGraph;

namespace DataAcquisition.Tests
{
    public class AnalysisTests
    {
        /// <summary>
        /// Every chart that must hold points after a full analysis.
        /// </summary>
        static readonly string[] Charts = { "firstChart", "amplitudeGraphControl", "thirdChart", "fourthChart", "displacementGraphControl", "forceGraphControl", "energyGraphControl", "accelerationGraphControl", "powerGraphControl" };
        /// <summary>
        /// Every result box that must be non-empty after a full analysis.
        /// </summary>
        static readonly string[] Results = { "voltageTextBox", "cutoffTextBox", "currentTextBox", "humidityTextBox", "rangeMaxTextBox", "filterTextBox", "lowerLimitTextBox", "lengthTextBox", "densityTextBox", "upperLimitTextBox", "windowTextBox", "thresholdTextBox", "weightTextBox", "pressureTextBox", "stiffnessTextBox", "sampleTextBox", "temperatureTextBox", "powerTextBox", "resistanceTextBox", "hysteresisTextBox" };

        // A Button's PerformClick needs a shown form; this raises Click the same way.
        static void Click(MainForm form, string button) => form.Get<Button>(button).Hit();
        static string Box(MainForm form, string name) => form.Get<TextBox>(name).Text;
        /// <summary>
        /// Counts points over all curves, so a chart with several curves counts them all.
        /// </summary>
        static int Points(MainForm form, string chart) => form.Get<ZedGraphControl>(chart).GraphPane.CurveList.Sum(c => c.Points.Count);

        // Picks a curve and types what the hidden defaults leave empty.
        static void Pick(MainForm form, string radio)
        {
            form.Get<RadioButton>(radio).Checked = true;
            form.Get<NumericUpDown>("percentNumeric").Text = "10";
            form.Get<MaskedTextBox>("maskedKeyBox").Text = "100000";
            form.Get<MaskedTextBox>("maskedBaseCode").Text = "10000";
            form.Get<MaskedTextBox>("searchStepBox").Text = "10";
        }

        [Fact]
        public void EachTestCurveFillsTheChartsAndGivesItsOwnResults()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                // ToList forces the three runs, in order, on one form, so each run starts from the
                // state the previous one left.
                var seen = new[] { "externalRadioButton", "burstRadioButton", "continuousRadioButton" }.Select(radio =>
                {
                    Pick(form, radio);
                    Click(form, "activateButton");
                    Assert.All(Results, r => Assert.NotEqual("", Box(form, r)));
                    Assert.All(Charts, c => Assert.True(Points(form, c) > 0, c));
                    // A short record of each run: the cutoff text, the cut index and the sample
                    // text.
                    return Box(form, "cutoffTextBox") + " " + form.Get<int>("limitIndex") + " " + Box(form, "sampleTextBox");
                }).ToList();
                // The three curves differ in all three values.
                Assert.Equal(new[] { "8.59 149 73.8", "12.3 129 49.9", "10 139 59.1" }, seen);
                form.Dispose();
            });
        }

        [Fact]
        public void ManualCutRecalculatesAtTheTypedTime()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                Pick(form, "externalRadioButton");
                Click(form, "activateButton");
                form.Get<CheckBox>("manualCutCheckBox").Checked = true;
                // Checking the manual cut enables both the time box and Retry.
                Assert.True(form.Get<NumericUpDown>("cutTimeNumeric").Enabled && form.Get<Button>("retryButton").Enabled);
                form.Get<NumericUpDown>("cutTimeNumeric").Text = "16";
                Click(form, "retryButton");
                // With the 10000 Hz rate from Pick, 16 ms is sample 160.
                Assert.Equal(160, form.Get<int>("limitIndex"));
                Assert.Equal("10.2", Box(form, "rangeMaxTextBox"));
                Assert.Equal("94.1", Box(form, "sampleTextBox"));
                form.Get<CheckBox>("manualCutCheckBox").Checked = false;
                // Unchecking disables Retry again.
                Assert.False(form.Get<Button>("retryButton").Enabled);
                form.Dispose();
            });
        }

        // Mode No with the buffer radio: "File defaults", type the step, ribbon Acquire loads a
        // data file (one voltage a line) and the acquisition ends in the analysis.
        static MainForm Acquire(Func<double, double> volts, Action<Form> report)
        {
            // Line i holds volts(i / 10.0), so one unit of t spans ten samples of the 10000-line
            // file.
            string path = App.TempFile("impact.txt", Enumerable.Range(0, 10000).Select(i => volts(i / 10.0).ToString(CultureInfo.InvariantCulture)).ToArray());
            MainForm form = App.Start(DialogResult.No);
            form.Get<RadioButton>("radioNone").Checked = true;
            // The confirm button applies the file defaults before the step is typed.
            Click(form, "confirmButton");
            form.Get<MaskedTextBox>("searchStepBox").Text = "10";
            using (var d = new Dialogs(Dialogs.File(path), report))
            {
                form.Hit("refreshBarButton");
                // Seen holds the file chooser plus the report dialog when one is expected.
                Assert.Equal(report == null ? 0 : 1, d.Seen.Count - 1);
            }
            File.Delete(path);
            return form;
        }

        [Fact]
        public void AcquisitionWithTheBufferRadioEndsInTheAnalysis()
        {
            Ui.Run(() =>
            {
                // 5 V until t = 105, a cosine fall to 0 by 110, zero until 118, a 45 V half-sine
                // until 121, zero until 126, then 5 V again.
                MainForm form = Acquire(t => 5 * (t < 105 ? 1 : t < 110 ? (1 + Math.Cos(Math.PI * (t - 105) / 5)) / 2 : t < 118 ? 0 : t < 121 ? 9 * Math.Sin(Math.PI * (t - 118) / 3) : t < 126 ? 0 : 1), null);
                // The cut falls at sample 1054, in the cosine fall.
                Assert.Equal(1054, form.Get<int>("limitIndex"));
                // One time value per loaded line.
                Assert.Equal(10000, form.Get<double[]>("timeAxis").Length);
                Assert.StartsWith("77.739", Box(form, "voltageTextBox"));
                Assert.All(Results, r => Assert.NotEqual("", Box(form, r)));
                form.Dispose();
            });
        }

        [Fact]
        public void BufferAnalysisFailureShowsTheReportWithTheAccelerationChart()
        {
            Ui.Run(() =>
            {
                string memo = null;
                PointPair last = null;
                // A flat signal gives no trigger: the search outruns its rise array.
                MainForm form = Acquire(t => 5, f =>
                {
                    // The report is found among the dialog's controls; setting DialogResult closes
                    // the dialog.
                    ReportViewControl report = Dialogs.All(f).OfType<ReportViewControl>().Single();
                    memo = report.ReportMemo.Text;
                    IPointList list = report.Chart.GraphPane.CurveList.Single().Points;
                    last = list[list.Count - 1];
                    f.DialogResult = DialogResult.OK;
                });
                Assert.StartsWith("System.IndexOutOfRangeException", memo);
                Assert.Contains("DetectTrigger", memo);
                // The acceleration is appended to the acquisition's own points (pointList01).
                Assert.Equal(999.9, last.X, 6);
                Assert.Equal(0.0, last.Y);
                form.Dispose();
            });
        }

        [Fact]
        public void AnEmptyRateStopsStartBeforeAnythingChanges()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                Pick(form, "burstRadioButton");
                Click(form, "activateButton");
                form.Get<MaskedTextBox>("maskedBaseCode").Text = "";
                // The handler's FormatException goes to the thread-exception dialog in the program.
                Exception e = Assert.Throws<TargetInvocationException>(() => Click(form, "activateButton"));
                Assert.IsType<FormatException>(e.InnerException);
                // The earlier burst results and charts remain as they were.
                Assert.Equal("49.9", Box(form, "sampleTextBox"));
                Assert.Equal(Charts.Select(c => Points(form, c) > 0), Charts.Select(c => true));
                form.Dispose();
            });
        }

        // Rules: the rate is 1000 Hz, so a millisecond is a sample.
        static MainForm Rules()
        {
            MainForm form = App.Start(DialogResult.No);
            // Base code 1000 is the rate in Hz; key 10 and a force-rate threshold of 5 are the
            // other settings the searches read.
            form.Get<MaskedTextBox>("maskedBaseCode").Text = "1000";
            form.Get<MaskedTextBox>("maskedKeyBox").Text = "10";
            form.Get<NumericUpDown>("forceRateThresholdNumeric").Value = 5;
            return form;
        }

        [Fact]
        public void TriggerSearchCutsAtTheLastPositiveSampleBeforeTheBend()
        {
            Ui.Run(() =>
            {
                MainForm form = Rules();
                // From 2 ms the rises are 0, -0.1, -0.3, -0.6, -0.7: the fourth falling one ends at 7,
                // and 6 is not above zero.
                form.DetectTrigger(new[] { 1, 1, 1, 1, 0.9, 0.6, 0, -0.7, -1.5, -2 }, 2, 1, 9);
                Assert.Equal(5, form.Get<int>("limitIndex"));
                // No bend within the window keeps the earlier cut.
                form.DetectTrigger(new double[20], 0, 2, 20);
                Assert.Equal(5, form.Get<int>("limitIndex"));
                // With seriesLength 5 and start 2, TrimSeries returns elements 2 through 4.
                form.Set("seriesLength", 5);
                Assert.Equal(new double[] { 2, 3, 4 }, (double[])form.Call("TrimSeries", new double[] { 0, 1, 2, 3, 4, 5, 6 }, 2));
                form.Dispose();
            });
        }

        [Theory]
        [InlineData(new double[] { 0, 2, 6, 9 }, 3, true, 2, 6)]
        [InlineData(new double[] { 0, 2, 6, 9 }, 0, true, 0, 0)]
        [InlineData(new double[] { 9, 6, 3, 1 }, 0, false, 2, 3)]
        [InlineData(new double[] { 9, 6, 5, 7 }, 0, false, 3, 7)]
        [InlineData(new double[] { 1, 5, 3, 7 }, 0, null, 3, 7)]
        [InlineData(new double[] { 7, 5, 3, 7 }, 0, null, 1, 7)]
        public void PeakAndCrossingSearches(double[] values, int sample, bool? down, double index, double value)
        {
            Ui.Run(() =>
            {
                MainForm form = Rules();
                // A null direction selects the peak search; otherwise the crossing search runs
                // with the given direction. Each row fixes the [index, value] pair returned.
                double[] found = down == null ? form.FindPeak(values, sample, 0) : form.FindCrossing(values, sample, 4, down.Value);
                Assert.Equal(new[] { index, value }, found);
                form.Dispose();
            });
        }

        [Theory]
        [InlineData(2, true, 2, "")]
        [InlineData(0, true, 2, "5")]
        [InlineData(5, true, 5, "5")]
        [InlineData(4, false, 2, "5")]
        [InlineData(5, false, 5, "")]
        public void ThresholdSearch(int start, bool decreasing, int found, string message)
        {
            Ui.Run(() =>
            {
                MainForm form = Rules();
                // Each row pairs a start and direction with the index returned and with whether
                // the hysteresis box shows "5", the threshold set in Rules.
                double[] rate = { 0, 1, 9, 2, 0, -7 };
                Assert.Equal(found, form.Call("FindThresholdIndex", start, null, rate, decreasing));
                Assert.Equal(message, Box(form, "hysteresisTextBox"));
                form.Dispose();
            });
        }

        [Fact]
        public void ResidualScaledSeriesAndWorkIntegral()
        {
            Ui.Run(() =>
            {
                MainForm form = Rules();
                Assert.Equal(new double[] { 0, -8 }, (double[])form.Call("ComputeResidualSeries", new double[] { 9, 0, 50 }, new double[] { 9, 20, 23 }, 1, 2, -1));
                Assert.Equal(new double[] { 0, 2 }, (double[])form.Call("BuildScaledSeries", new double[] { 1, 5, 7 }, 1, 2, 1, true));
                Assert.Equal(new double[] { 10, 14 }, (double[])form.Call("BuildScaledSeries", new double[] { 1, 5, 7 }, 1, 2, 2, false));
                // Times are in ms: (1, 2) spans the first interval, (2 + 4) / 2 * 10 / 1000 =
                // 0.03, and (1, 3) adds (4 + 8) / 2 * 20 / 1000 = 0.12, for 0.15.
                Assert.Equal(0.03, MainForm.IntegrateTrapezoid(new double[] { 0, 10, 30 }, new double[] { 2, 4, 8 }, 1, 2, 1), 12);
                Assert.Equal(0.15, MainForm.IntegrateTrapezoid(new double[] { 0, 10, 30 }, new double[] { 2, 4, 8 }, 1, 3, 1), 12);
                form.Dispose();
            });
        }

        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void ButterworthPassesASteadyLevelAndDampsAToneAboveTheCutoff(int order)
        {
            // 1000 Hz sampling, 50 Hz cutoff, filtered in place as the callers do.
            double[] level = Enumerable.Repeat(2.0, 2000).ToArray();
            double[] tone = Enumerable.Range(0, 2000).Select(i => Math.Sin(2 * Math.PI * 400 * i / 1000.0)).ToArray();
            double[] slow = Enumerable.Range(0, 2000).Select(i => Math.Sin(2 * Math.PI * 5 * i / 1000.0)).ToArray();
            foreach (double[] signal in new[] { level, tone, slow })
                new MainForm.ButterworthFilter(order).Filter(signal, signal, 50, 1000, false);
            // Only the second half is checked, after the start-up transient: the level must stay
            // at 2 to six decimals.
            Assert.Equal(2.0, level.Skip(1000).Min(), 6);
            Assert.Equal(2.0, level.Skip(1000).Max(), 6);
            // The 400 Hz tone must be damped below 0.01, while the 5 Hz tone keeps its amplitude
            // within 1 %.
            Assert.True(tone.Skip(1000).Max(Math.Abs) < 0.01);
            Assert.InRange(slow.Skip(1000).Max(), 0.99, 1.01);
        }
    }
}
