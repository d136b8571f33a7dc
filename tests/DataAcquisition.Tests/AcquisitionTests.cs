/*
 * These tests drive the main form as a user would and check what it computes. Each scan points the
 * MCCDAQ_INPUT environment variable at a text file of volts, starts the app in mode No or Yes,
 * fills boxes, raises button clicks and then reads the result boxes and chart curve counts.
 * Synthetic records are 10000 samples of half-sine pulses or flat steps, written to one temp
 * folder in invariant culture. Dialogs scopes answer dialogs with queued presses or file choices,
 * and their Seen list, entries shaped "caption|text", is compared with the expected messages.
 * Expected results follow the chain from volts to acceleration, force, velocity and displacement,
 * using standard gravity G.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZedGraph;

namespace DataAcquisition.Tests
{
    public class AcquisitionTests
    {
        /// <summary>
        /// Standard gravity in m/s²; expected forces are written as (peak + 1) * 10 * G.
        /// </summary>
        const double G = 9.80665;
        /// <summary>
        /// Every number is written and parsed with the invariant culture, so files and boxes use a
        /// decimal point whatever the machine's culture.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>
        /// Created once, when the class is first used; every file these tests write goes under this
        /// uniquely named folder, so runs don't collide.
        /// </summary>
        static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "acq_" + Guid.NewGuid().ToString("N"))).FullName;

        // 10000 volts, 0 outside a half sine of amp from start for len samples (len < 0: a flat step).
        static double[] Wave(params double[] amp_start_len)
        {
            // The record length is fixed, so start + length must stay within 10000 or the
            // assignment below throws.
            double[] v = new double[10000];
            // Arguments are read as (amplitude, start, length) triples; a count that isn't a
            // multiple of three throws on the k + 1 or k + 2 read.
            for (int k = 0; k < amp_start_len.Length; k += 3)
            {
                // The sign of the length picks the shape and its magnitude is the length:
                // Wave(0.9, 7001, -300) sets samples 7001 to 7300 to exactly 0.9.
                int start = (int)amp_start_len[k + 1], len = (int)Math.Abs(amp_start_len[k + 2]);
                for (int i = 0; i < len; i++)
                    v[start + i] = amp_start_len[k] * (amp_start_len[k + 2] < 0 ? 1 : Math.Sin(Math.PI * i / len));
            }
            return v;
        }

        /// <summary>
        /// A null name gives a fresh random file name; a given name writes to that name in Dir and
        /// replaces its content, which lets a test change a file already loaded.
        /// </summary>
        static string Write(double[] volts, string name = null, int blankEvery = 0)
        {
            string path = Path.Combine(Dir, name ?? Guid.NewGuid().ToString("N") + ".txt");
            // With blankEvery > 0 an empty line goes before each value whose index is a multiple
            // of blankEvery, starting at 0: 10000 values with blankEvery 100 make 10100 lines.
            File.WriteAllLines(path, volts.SelectMany((x, i) => blankEvery > 0 && i % blankEvery == 0 ? new[] { "", x.ToString(Inv) } : new[] { x.ToString(Inv) }));
            return path;
        }

        // The board reads MCCDAQ_INPUT at each scan.
        static void Board(double[] volts) => Environment.SetEnvironmentVariable("MCCDAQ_INPUT", Write(volts));

        // Raises Click as a click on the enabled button does.
        static void Click(MainForm form, string name)
        {
            // The ribbon item is raised by name through the form, with no enabled check.
            if (name == "refreshBarButton") { form.Hit(name); return; }
            Button button = form.Get<Button>(name);
            // Fails the test if the button is disabled, rather than running a handler the user
            // could not reach.
            Assert.True(button.Enabled);
            button.Hit();
        }

        // Starts in mode No with the board on those volts, names the run, sets up the form and scans once.
        static MainForm Scan(double[] volts, Action<MainForm> setup = null)
        {
            // The variable is process-wide, so each scan points it at its own file before
            // clicking.
            Board(volts);
            MainForm form = App.Start(DialogResult.No);
            // A non-empty run name is needed, or Acquire refuses, as the first test shows.
            form.Get<TextBox>("filePathBox").Text = "run";
            // Runs after the name is set, so the setup can change any box before the scan.
            setup?.Invoke(form);
            Click(form, "acquireButton");
            return form;
        }

        /// <summary>
        /// Throws FormatException on an empty box, so a test that reads an unfilled result fails at
        /// the read.
        /// </summary>
        static double Box(MainForm form, string name) => double.Parse(form.Get<TextBox>(name).Text, Inv);
        static int Curves(MainForm form, string chart) => form.Get<ZedGraphControl>(chart).GraphPane.CurveList.Count;
        /// <summary>
        /// The bound is relative to |expected| plus 1e-6 absolute, so an expected 0 still passes:
        /// Near(0.18, x) accepts x from about 0.17982 to 0.18018.
        /// </summary>
        static void Near(double expected, double actual, double rel = 1e-3) => Assert.InRange(actual, expected - Math.Abs(expected) * rel - 1e-6, expected + Math.Abs(expected) * rel + 1e-6);

        static readonly string[] Results = { "calibrationTextBox", "minTextBox", "elapsedTextBox", "commentTextBox", "maxTextBox", "velocityRatioTextBox", "noteTextBox", "dateTextBox", "netDisplacementTextBox" };
        /// <summary>
        /// Returns the texts in the order of Results.
        /// </summary>
        static string[] Read(MainForm form) => Results.Select(n => form.Get<TextBox>(n).Text).ToArray();

        /// <summary>
        /// One case per entry point: an empty name shows one dialog, prints nothing, turns the name
        /// box yellow and draws nothing; with a name, the scan prints the digital I/O sequence and
        /// fills four charts.
        /// </summary>
        [Theory]
        [InlineData("acquireButton")]
        [InlineData("refreshBarButton")]
        public void AcquireRefusesAnEmptyNameThenScansAndFillsChartsAndBoxes(string acquire)
        {
            Ui.Run(() =>
            {
                Board(Wave(0.9, 7200, 300));
                MainForm form = App.Start(DialogResult.No);
                using (var d = new Dialogs(Dialogs.Press(DialogResult.OK)))
                {
                    Assert.Equal("", App.Printed(() => Click(form, acquire)));
                    Assert.Single(d.Seen);
                }
                Assert.Equal(System.Drawing.Color.Yellow, form.Get<TextBox>("filePathBox").BackColor);
                Assert.Equal(0, Curves(form, "voltageGraphControl"));

                form.Get<TextBox>("filePathBox").Text = "run";
                string printed;
                using (var d = new Dialogs())
                {
                    printed = App.Printed(() => Click(form, acquire));
                    Assert.Empty(d.Seen);
                }
                // Each printed line is reduced to "DConfigPort" or to the text from "bit" on, so
                // prefixes before "bit" don't matter and only the order of the four steps is
                // checked.
                Assert.Equal(new[] { "bit 2 High", "DConfigPort", "bit 0 Low", "bit 0 High" },
                    printed.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Contains("DConfigPort") ? "DConfigPort" : l.Substring(l.IndexOf("bit")).Trim()));
                Assert.Equal(System.Drawing.Color.White, form.Get<TextBox>("filePathBox").BackColor);
                foreach (string chart in new[] { "voltageGraphControl", "currentGraphControl", "temperatureGraphControl", "pressureGraphControl" })
                    Assert.Equal(1, Curves(form, chart));
                // The filtered pulse peaks near 0.9 V; divided by accelerometer 10 / 10 * key 5 * gain 1.
                double peak = Box(form, "calibrationTextBox");
                // The unfiltered level would be 0.9 / 5 = 0.18; the filter lowers the pulse's
                // peak, so the result must be below that but not far below.
                Assert.InRange(peak, 0.1, 0.18);
                // With peak 0.15, for example, the force is 1.15 * 10 * G ≈ 112.78.
                Near((peak + 1) * 10 * G, Box(form, "minTextBox"));
                // The elapsed box holds 1 - force / 1000; a force of 112.78 gives 0.8872.
                Near(1 - (peak + 1) * 10 * G / 1000, Box(form, "elapsedTextBox"));
                Assert.Equal("99.9", form.Get<TextBox>("commentTextBox").Text);   // no negative velocity
                Assert.InRange(Box(form, "maxTextBox"), 0.02, 0.04);
                // The date box holds the force with its sign flipped.
                Near(-(peak + 1) * 10 * G, Box(form, "dateTextBox"));
                form.Dispose();
            });
        }

        // The board scans on the range chosen in the range box, so a level within it reads back as it is.
        [Theory]
        [InlineData("±5 V", 4.0)]
        [InlineData("0-10 V", 8.0)]
        public void TheChosenInputRangeReadsBackALevelWithinIt(string range, double volts)
        {
            Ui.Run(() =>
            {
                // A flat 300-sample step from 7001 holds the level long enough that sample 7100
                // reads it back without a pulse shape.
                MainForm form = Scan(Wave(volts, 7001, -300), f => f.Get<ComboBox>("rangeComboBox").SelectedItem = range);
                // The raw samples are read from a private field.
                Near(volts, form.Get<float[]>("unfilteredSamples")[7100]);
                form.Dispose();
            });
        }

        // The biquad is a second-order low-pass: its response to a 0.9 V step overshoots the level.
        [Fact]
        public void BiquadFilterModeOvershootsAStep()
        {
            Ui.Run(() =>
            {
                MainForm form = Scan(Wave(0.9, 7001, -300), f => f.Get<RadioButton>("secondModeRadioButton").Checked = true);
                // The accepted range, 0.198 to 0.234, is 10 % to 30 % above the step's scaled
                // level of 0.18, so a plain low-pass without overshoot fails.
                Assert.InRange(Box(form, "calibrationTextBox"), 0.9 / 5 * 1.1, 0.9 / 5 * 1.3);
                form.Dispose();
            });
        }

        // Search from start: the series is the unscaled buffer, and the peak is taken over all of it.
        [Fact]
        public void SearchFromStartTakesThePeakOverTheWholeSeries()
        {
            Ui.Run(() =>
            {
                MainForm form = Scan(Wave(0.9, 7200, 300), f => f.Get<CheckBox>("averageCheckBox").Checked = true);
                // The bounds are in volts, not divided by 5: the filtered 0.9 V half-sine lands
                // between 0.7 and 0.9.
                Assert.InRange(Box(form, "calibrationTextBox"), 0.7, 0.9);   // the filtered 0.9 V pulse
                form.Dispose();
            });
        }

        /// <summary>
        /// Each refusal shows exactly one message dialog, prints nothing and leaves the voltage
        /// chart and the calibration box empty; the rejected values sit one above the limits 32768
        /// and 50000.
        /// </summary>
        [Theory]
        [InlineData("rangeComboBox", "", "PROMIS Plus|No input range appply to the current board, please check the code")]
        [InlineData("samplesTextBox", "32769", "PROMIS Plus|Sample points can not exeed 32768 , please set the time accordingly")]
        [InlineData("samplingRateBox", "50001", "PROMIS Plus|# samples can not exceed 50000 , please reset the sampling frequency and duration time")]
        public void RefusedInputsStopBeforeTheBoard(string box, string text, string message)
        {
            Ui.Run(() =>
            {
                Board(Wave(0.9, 7200, 300));
                MainForm form = App.Start(DialogResult.No);
                form.Get<TextBox>("filePathBox").Text = "run";
                // The range box is cleared by index; the other boxes get text.
                if (box == "rangeComboBox") form.Get<ComboBox>(box).SelectedIndex = -1;
                else form.Get<TextBox>(box).Text = text;
                using (var d = new Dialogs(Dialogs.Press(DialogResult.OK)))
                {
                    Assert.Equal("", App.Printed(() => Click(form, "acquireButton")));
                    Assert.Equal(new[] { message }, d.Seen);
                }
                Assert.Equal(0, Curves(form, "voltageGraphControl"));
                Assert.Equal("", form.Get<TextBox>("calibrationTextBox").Text);
                form.Dispose();
            });
        }

        // Filter off: the window opens at 7000 - 300 and closes 200 after the fall below 0.1, rounded
        // down to whole 256-sample blocks; a 0.9 V step from 7001 that falls at 7010 is cut out.
        [Theory]
        [InlineData(7010, 256, 0.0)]
        [InlineData(7011, 512, 0.18)]
        public void PulseWindowRoundsDownToWhole256SampleBlocks(int fall, int window, double peak)
        {
            Ui.Run(() =>
            {
                // The two cases differ by one sample of step length and fall on either side of the
                // 512-sample boundary: the window of one 256 block ends at 6955, before the step,
                // so the peak is 0; the 512 window takes in the step's 0.18.
                MainForm form = Scan(Wave(0.9, 7001, -(fall - 7001)), f => f.Get<ComboBox>("filterComboBox").SelectedIndex = 1);
                // The window length is read from a private field.
                Assert.Equal(window, form.Get<int>("windowLength"));
                Near(peak, Box(form, "calibrationTextBox"));
                // With peak 0 the force is 10 * G ≈ 98.07.
                Near((peak + 1) * 10 * G, Box(form, "minTextBox"));
                form.Dispose();
            });
        }

        // Filter off, a -0.25 V dip for 40 samples then 0.9 V for 100: acceleration a = V / 5, velocity
        // sums a * g / 10000, displacement sums velocity * 1000 / 10000.
        [Fact]
        public void IntegralsOfTheWindowFeedTheResultBoxes()
        {
            Ui.Run(() =>
            {
                // The dip fills samples 7001 to 7040 and the 0.9 V step fills 7041 to 7140.
                MainForm form = Scan(Wave(-0.25, 7001, -40, 0.9, 7041, -100), f =>
                {
                    f.Get<ComboBox>("filterComboBox").SelectedIndex = 1;
                    // With a spring of 1000 the displacement boxes are force / 1000.
                    f.Get<TextBox>("springBox").Text = "1000";
                });
                // Force is (0.18 + 1) * 10 * G ≈ 115.72; vmin is 40 samples of -0.05 g over 1e4,
                // about -0.00196, and vmax adds 100 samples of 0.18 g.
                double force = 1.18 * 10 * G, vmin = -0.05 * 40 * G / 1e4, vmax = vmin + 0.18 * 100 * G / 1e4;
                // The velocity at sample k of the dip is -0.05 * k * G / 1e4; summed over k =
                // 1..40 (820) and scaled by 1000 / 10000, that gives -0.05 * 820 * G * 1e-5 ≈
                // -0.00402.
                double dStart = -0.05 * (40 * 41 / 2) * G * 1e-5;            // at the velocity minimum
                // After the dip each step sample adds 0.18 to -2 (in units of G / 1e4): it stays
                // negative for k = 1..11 (-2 + 1.98 < 0) and turns positive at k = 12, so the sum
                // is -2 * 11 + 0.18 * 66.
                double dMin = dStart + (-2 * 11 + 0.18 * 66) * G * 1e-5;      // until the velocity turns positive
                Near(0.18, Box(form, "calibrationTextBox"));
                Near(force, Box(form, "minTextBox"));
                Near(1 - force / 1000, Box(form, "elapsedTextBox"));
                Near(vmin, Box(form, "commentTextBox"));
                Near(vmax, Box(form, "maxTextBox"));
                // The velocity ratio is (vmax / vmin)² as a percentage.
                Near(vmax * vmax / (vmin * vmin) * 100, Box(form, "velocityRatioTextBox"));
                Near(dStart, Box(form, "noteTextBox"));
                Near(-force / 1000, Box(form, "dateTextBox"));
                // The net displacement is the fall from dStart to dMin plus the spring deflection
                // force / 1000.
                Near(dMin - dStart + force / 1000, Box(form, "netDisplacementTextBox"));
                form.Dispose();
            });
        }
    
        [Fact]
        public void SecondAcquisitionInARowResizesTheBuffersAndFollowsTheNewInput()
        {
            Ui.Run(() =>
            {
                // The second scan uses the same form, with the board switched to a 0.7 V pulse.
                MainForm form = Scan(Wave(0.9, 7200, 300));
                double first = Box(form, "calibrationTextBox");
                Board(Wave(0.7, 7200, 300));
                using (var d = new Dialogs())
                {
                    Click(form, "acquireButton");
                    Assert.Empty(d.Seen);
                }
                // The buffers stay at the 10000-sample record length, and the single curve shows
                // the old one was replaced rather than added to.
                Assert.Equal(10000, form.Get<float[]>("hanningWindow").Length);
                Assert.Equal(1, Curves(form, "voltageGraphControl"));
                // The analysis is linear in the input, so the result scales by 0.7 / 0.9.
                Near(first * 0.7 / 0.9, Box(form, "calibrationTextBox"));
                form.Dispose();
            });
        }

        // The path is folder + "\" + name: MONO_IOMAP=all (set before Mono starts, as .ci/run does) maps
        // the backslash; without it Mono writes a file of that literal name next to the folder.
        [Fact]
        public void SaveOptionWritesEveryValueToFolderNameTimestampFile()
        {
            Ui.Run(() =>
            {
                double[] volts = Wave(0.9, 7200, 300);
                Board(volts);
                MainForm form = App.Start(DialogResult.No);
                string folder = Directory.CreateDirectory(Path.Combine(Dir, "saved")).FullName;
                form.Get<TextBox>("filePathBox").Text = "run";
                form.Get<CheckBox>("saveDataCheckBox").Checked = true;
                // The folder is typed into the folder edit.
                form.Get<DevExpress.XtraEditors.TextEdit>("folderEdit").Text = folder;
                // A load that fails in the analysis (no sensitivity) leaves 20000 values in the
                // buffer; the scan after it saves none of them.
                form.Get<CheckBox>("saveEnabledCheckBox").Checked = true;
                form.Get<TextBox>("accelerometerBox").Text = "";
                using (new Dialogs(Dialogs.File(Write(Enumerable.Repeat(0.5, 20000).ToArray())), Dialogs.Press(DialogResult.OK)))
                    Click(form, "acquireButton");
                // Switches back to the board and restores the sensitivity, so the next click scans
                // and analyses.
                form.Get<CheckBox>("saveEnabledCheckBox").Checked = false;
                form.Get<TextBox>("accelerometerBox").Text = "10";
                string seen;
                using (var d = new Dialogs(Dialogs.Press(DialogResult.OK)))
                {
                    Click(form, "acquireButton");
                    seen = d.Seen.Single();
                }
                // The single dialog's second line is the saved file's name.
                string name = seen.Split('\n')[1];
                // The name is "run_" followed by four digits, a capitalised three-letter word, two
                // digits, a hyphen, six digits and ".txt".
                Assert.Matches(@"^run_\d{4}[A-Z][a-z]{2}\d{2}-\d{6}\.txt$", name);
                string[] lines = File.ReadAllLines(folder + @"\" + name);
                if (Environment.GetEnvironmentVariable("MONO_IOMAP") == "all")
                    Assert.Equal(new[] { Path.Combine(folder, name) }, Directory.GetFiles(folder));
                // The saved file holds the 32768-value buffer: the first 10000 values match the
                // scanned volts within 1e-4 and the rest are "0", so none of the 20000 loaded 0.5
                // values remain.
                Assert.Equal(32768, lines.Length);
                for (int i = 0; i < volts.Length; i++)
                    Assert.InRange(double.Parse(lines[i], Inv) - volts[i], -1e-4, 1e-4);
                Assert.All(lines.Skip(volts.Length), l => Assert.Equal("0", l));
                Assert.Equal(1, Curves(form, "voltageGraphControl"));
                form.Dispose();
            });
        }

        // Mode No: Start on the analysis tab acquires without the name check and writes the chosen
        // file as named; mode Yes: Acquire writes <chosen folder>\<chosen name>_<timestamp>.txt.
        [Theory]
        [InlineData(DialogResult.No, "activateButton")]
        [InlineData(DialogResult.Yes, "acquireButton")]
        public void SaveOptionWithoutANameAsksForAFile(DialogResult mode, string acquire)
        {
            Ui.Run(() =>
            {
                Board(Wave(0.9, 7200, 300));
                MainForm form = App.Start(mode);
                string folder = Directory.CreateDirectory(Path.Combine(Dir, "asked" + mode)).FullName;
                form.Get<CheckBox>("saveDataCheckBox").Checked = true;
                using (var d = new Dialogs(Dialogs.File(Path.Combine(folder, "chosen.txt")), Dialogs.Press(DialogResult.OK)))
                {
                    Click(form, acquire);
                    // Both queued answers, the file choice and the OK, must have been used.
                    Assert.Equal(0, d.Pending);
                }
                // Searches both the parent and the folder for names containing "chosen", because
                // the two modes place the file differently; exactly one must exist.
                string[] files = Directory.GetFiles(Path.GetDirectoryName(folder)).Concat(Directory.GetFiles(folder)).Where(f => f.Contains("chosen")).ToArray();
                Assert.Single(files);
                Assert.Equal(32768, File.ReadAllLines(files[0]).Length);
                if (mode == DialogResult.No)
                    Assert.Equal(Path.Combine(folder, "chosen.txt"), files[0]);
                else
                {
                    // In mode Yes the chosen file's name without extension and its folder are put
                    // into the boxes.
                    Assert.Equal("chosen", form.Get<TextBox>("filePathBox").Text);
                    Assert.Equal(folder, form.Get<DevExpress.XtraEditors.TextEdit>("folderEdit").Text);
                }
                form.Dispose();
            });
        }

        [Fact]
        public void LoadOptionReadsTheChosenFileSkippingBlankLinesAndAnalysesItLikeAScan()
        {
            Ui.Run(() =>
            {
                MainForm form = Scan(Wave(0.9, 7200, 300));
                double scanned = Box(form, "calibrationTextBox");
                // An empty name with loading enabled takes the file path instead of the board.
                form.Get<TextBox>("filePathBox").Text = "";
                form.Get<CheckBox>("saveEnabledCheckBox").Checked = true;
                // Every 100th value is preceded by a blank line, which the load must skip.
                using (var d = new Dialogs(Dialogs.File(Write(Wave(0.7, 7200, 300), null, 100))))
                {
                    Assert.Equal("", App.Printed(() => Click(form, "acquireButton")));
                    // The file chooser is the only dialog shown.
                    Assert.Equal(new[] { "Open Air Flow Calibration Data|DialogForm" }, d.Seen);
                }
                double loaded = Box(form, "calibrationTextBox");
                // The loaded 0.7 V pulse goes through the same analysis as the scanned 0.9 V one,
                // so its result is scaled by 0.7 / 0.9.
                Near(scanned * 0.7 / 0.9, loaded);
                Near((loaded + 1) * 10 * G, Box(form, "minTextBox"));
                Assert.Equal(1, Curves(form, "voltageGraphControl"));
                form.Dispose();
            });
        }

        // The synthetic pulse: 1.68038 * (1 - cos) - 1 over 0.0138 s at 10000 Hz, peak 2.36076 / 5.
        [Fact]
        public void GeneratorModeAcquireBuildsTheSyntheticPulse()
        {
            Ui.Run(() =>
            {
                // Mode Yes builds the pulse instead of reading the board.
                MainForm form = App.Start(DialogResult.Yes);
                using (var d = new Dialogs())
                {
                    Click(form, "acquireButton");
                    Assert.Empty(d.Seen);
                }
                foreach (string chart in new[] { "statisticsGraphControl", "histogramGraphControl", "spectrumGraphControl" })
                    Assert.Equal(1, Curves(form, chart));
                // Peak 2.36076 / 5 ≈ 0.47215 and force 1.47215 * 10 * G ≈ 144.37.
                double peak = 2.36076 / 5, force = (peak + 1) * 10 * G;
                Near(peak, Box(form, "calibrationTextBox"), 1e-5);
                // The texts are compared exactly: force to three decimals, the other two to two.
                Assert.Equal(force.ToString("0.000", Inv), form.Get<TextBox>("minTextBox").Text);
                Assert.Equal((1 - force / 1000).ToString("0.00", Inv), form.Get<TextBox>("elapsedTextBox").Text);
                Assert.Equal((-force).ToString("0.00", Inv), form.Get<TextBox>("dateTextBox").Text);
                foreach (string box in Results)
                    Assert.NotEqual("", form.Get<TextBox>(box).Text);

                // Fewer samples than the pulse's 138 points: the second run's buffer, cut to the
                // sample count, still takes the whole pulse.
                form.Get<TextBox>("samplesTextBox").Text = "100";
                using (var d = new Dialogs())
                {
                    Click(form, "acquireButton");
                    Assert.Empty(d.Seen);
                }
                Near(peak, Box(form, "calibrationTextBox"), 1e-5);
                form.Dispose();
            });
        }

        [Fact]
        public void GeneratorModeLoadsACalibrationFileAndStartRereadsIt()
        {
            Ui.Run(() =>
            {
                // The file is written before the form starts and is picked through the file dialog
                // below.
                string path = Write(Wave(0.9, 7200, 300));
                MainForm form = App.Start(DialogResult.Yes);
                form.Get<CheckBox>("saveEnabledCheckBox").Checked = true;
                // RunAnalysis runs too (radioNone is checked in this mode); if it fails its report is answered.
                using (new Dialogs(Dialogs.File(path), Dialogs.Press(DialogResult.OK)))
                    Click(form, "acquireButton");
                // The loaded file's path is shown in the progress box.
                Assert.Equal(path, form.Get<TextBox>("progressTextBox").Text);
                foreach (string chart in new[] { "statisticsGraphControl", "histogramGraphControl", "spectrumGraphControl", "phaseGraphControl" })
                    Assert.Equal(1, Curves(form, chart));
                double first = Box(form, "calibrationTextBox");
                // Overwrites the same file in Dir with a 0.7 V pulse, so that rereading it must
                // change the result.
                Write(Wave(0.7, 7200, 300), Path.GetFileName(path));
                using (var d = new Dialogs(Dialogs.Press(DialogResult.OK)))
                {
                    Click(form, "activateButton");
                    // Start rereads the file without opening the file chooser again.
                    Assert.DoesNotContain(d.Seen, s => s.StartsWith("Open Air Flow Calibration Data"));
                }
                Near(first * 0.7 / 0.9, Box(form, "calibrationTextBox"));
                form.Dispose();
            });
        }
    }
}
