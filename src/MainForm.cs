/*
 * Runs a data acquisition form. The constructor first builds a six-row device table, or loads the
 * one saved in settings, and binds it to the grid and the file list. It then asks whether the
 * generator and acquisition run in parallel. On "No" it configures a digital port on MCC board 0
 * and sets bit 0 high and bit 1 low. A one-minute-resolution countdown uses durationTextBox and
 * channelTextBox as its minutes and seconds, parsing them again on every refreshTimer tick.
 * Helpers clear the graph, reset the UI and drive output bits low, build a raised-cosine window,
 * and fill byte buffers with square or sine waves.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraSplashScreen;
using MccDaq;
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using ZedGraph;

namespace DataAcquisition
{
    public partial class MainForm : RibbonForm
    {
        // Global Variables
        private ushort[] rawSamples = new ushort[0x8000];
        /// <summary>
        /// Starts with 32768 entries. ResetGraph replaces it with an array sized from
        /// samplesTextBox, and BuildHanningWindow grows it and hands back this same array, so any
        /// caller holding its output sees later rewrites.
        /// </summary>
        float[] hanningWindow = new float[0x8000];
        float[] unfilteredSamples = new float[0x8000];
        float[] scaledSamples = new float[0x8000];
        float[] velocitySamples = new float[0x8000];
        float[] displacementSamples = new float[0x8000];
        float[] magnitudeBuffer = new float[0x8000];
        float[] averagedBuffer = new float[0x8000];
        /// <summary>
        /// ResetGraph clears only pointList01 to pointList05; the other lists keep their points
        /// across a reset.
        /// </summary>
        PointPairList pointList01 = new PointPairList(); PointPairList pointList02 = new PointPairList();
        PointPairList pointList03 = new PointPairList(); PointPairList pointList04 = new PointPairList();
        PointPairList pointList05 = new PointPairList(); PointPairList pointList06 = new PointPairList();
        PointPairList pointList07 = new PointPairList(); PointPairList markerPoints = new PointPairList();
        PointPairList pointList09 = new PointPairList(); PointPairList pointList10 = new PointPairList();
        PointPairList pointList11 = new PointPairList(); PointPairList pointList12 = new PointPairList();
        PointPairList pointList13 = new PointPairList(); PointPairList fourthPanePoints = new PointPairList();
        PointPairList fifthPanePoints = new PointPairList(); PointPairList pointList16 = new PointPairList();
        PointPairList pointList17 = new PointPairList(); PointPairList pointList18 = new PointPairList();
        PointPairList pointList19 = new PointPairList(); PointPairList pointList20 = new PointPairList();
        PointPairList filteredPoints = new PointPairList();

        /// <summary>
        /// Columns are added only in the constructor's first-setup branch; otherwise this instance
        /// is replaced by the table stored in settings.
        /// </summary>
        public DataTable DeviceTable = new System.Data.DataTable();
        public DataSet DeviceDataSet = new System.Data.DataSet();

        /// <summary>
        /// These double buffers hold 8000 entries, unlike the 32768-entry float buffers above.
        /// </summary>
        double[] unfilteredSeries = new double[8000];
        double[] accelerationSeries = new double[8000];
        double[] filteredSeries = new double[8000];
        double[] trimmedAcceleration = new double[8000];
        double[] accelerationG = new double[8000];
        double[] velocitySeries = new double[8000];
        double[] displacementSeries = new double[8000];
        double[] forceSeries = new double[8000];
        double[] doubleBuffer09 = new double[8000];
        double[] filteredAcceleration = new double[8000];
        double[] forceRate = new double[8000];
        double[] filteredForceRate = new double[8000];

        public MainForm()
        {
            // Intialize the application with a splashscreen module to conceal the application launch 
            DevExpress.XtraSplashScreen.SplashScreenManager splashManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(LoadingSplash), true, true);
            splashManager.ClosingDelay = 500;
            DevExpress.XtraSplashScreen.SplashScreenManager instructionManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(ProcessingSplash), true, true);
            instructionManager.ClosingDelay = 500;
            // Set the culture to en-US for consistent datagridview loading per culture settings
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            // Must run before the device table is bound, because fileList, dataGridView and the
            // other controls are created here.
            InitializeComponent();

            // Grab the Device 1 details for preset values
            // Get the number of rows
            int rows_count;

            // Any deviceUpdate value other than 1 rebuilds the six default rows and overwrites the
            // saved DeviceData; Convert.ToInt16 throws if the setting is not numeric.
            if (Convert.ToInt16(graphtest.Properties.Settings.Default.deviceUpdate) != 1)
            {
                DeviceTable.Columns.Add("ChannelAddress", typeof(System.Int16));
                DeviceTable.Columns.Add("ChannelDelay", typeof(System.Int16));
                DeviceTable.Columns.Add("ChannelOpt", typeof(System.String));
                DeviceTable.Columns.Add("BinaryPinOut", typeof(System.String));
                // The table joins DeviceDataSet only in this branch, not when it is loaded from
                // settings.
                DeviceDataSet.Tables.Add(DeviceTable);
                // Fill the datatable with values
                DataRow dtrow = DeviceTable.NewRow();
                // ChannelAddress runs 0 to 5 across the rows; the "No" branch below looks a row up
                // by this value.
                dtrow["ChannelAddress"] = 0;
                dtrow["ChannelDelay"] = 130;
                dtrow["ChannelOpt"] = "Amplifier 1";
                dtrow["BinaryPinOut"] = "FIOD6111";
                DeviceTable.Rows.Add(dtrow);

                dtrow = DeviceTable.NewRow();
                dtrow["ChannelAddress"] = 1;
                dtrow["ChannelDelay"] = 125;
                dtrow["ChannelOpt"] = "Amplifier 2";
                dtrow["BinaryPinOut"] = "FIOD6511";
                DeviceTable.Rows.Add(dtrow);

                dtrow = DeviceTable.NewRow();
                dtrow["ChannelAddress"] = 2;
                dtrow["ChannelDelay"] = 234;
                dtrow["ChannelOpt"] = "Amplifier 3";
                dtrow["BinaryPinOut"] = "FIOD6511";
                DeviceTable.Rows.Add(dtrow);

                dtrow = DeviceTable.NewRow();
                dtrow["ChannelAddress"] = 3;
                dtrow["ChannelDelay"] = 232;
                dtrow["ChannelOpt"] = "Amplifier 4";
                dtrow["BinaryPinOut"] = "FIOD6511";
                DeviceTable.Rows.Add(dtrow);

                dtrow = DeviceTable.NewRow();
                dtrow["ChannelAddress"] = 4;
                dtrow["ChannelDelay"] = 272;
                dtrow["ChannelOpt"] = "Amplifier 5";
                dtrow["BinaryPinOut"] = "FIOD6511";
                DeviceTable.Rows.Add(dtrow);

                dtrow = DeviceTable.NewRow();
                dtrow["ChannelAddress"] = 5;
                dtrow["ChannelDelay"] = 297;
                dtrow["ChannelOpt"] = "Amplifier 6";
                dtrow["BinaryPinOut"] = "FIOD6511";
                DeviceTable.Rows.Add(dtrow);

                // Storing the table in settings and calling Save makes the next start take the
                // load branch, provided deviceUpdate is then 1.
                graphtest.Properties.Settings.Default.DeviceData = DeviceTable;
                graphtest.Properties.Settings.Default.Save();
            }
            else
            {
                if (graphtest.Properties.Settings.Default.DeviceData != null)
                {
                    DeviceTable = graphtest.Properties.Settings.Default.DeviceData;
                    rows_count = graphtest.Properties.Settings.Default.DeviceData.Rows.Count;

                    // Both branches add one item per row's ChannelOpt; the first also removes
                    // items the designer may already have placed in the list.
                    if (fileList.Items.Count > 0)
                    {
                        fileList.Items.Clear();
                        // The loop is 1-based, so row i-1 is read; with three saved rows it adds
                        // the items for rows 0, 1 and 2.
                        for (int i = 1; i <= rows_count; i++)
                        {
                            string myValue = graphtest.Properties.Settings.Default.DeviceData.Rows[i - 1]["ChannelOpt"].ToString();
                            fileList.Items.Add(myValue);
                        }
                    }
                    else
                    {
                        for (int i = 1; i <= rows_count; i++)
                        {
                            string myValue = graphtest.Properties.Settings.Default.DeviceData.Rows[i - 1]["ChannelOpt"].ToString();
                            fileList.Items.Add(myValue);
                        }
                    }
                }
            }
            // The grid edits DeviceTable directly, so the row lookup in the "No" branch sees the
            // same data.
            dataGridView.DataSource = DeviceTable;
            // Hide the Channel address from the datagridview
            dataGridView.Columns["ChannelAddress"].Visible = false;
            // Remember path
            string LastPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The folder starts at the user's Personal (Documents) folder.
            folderEdit.Text = LastPath;

            // Get the date and time from the system to display and export asset name file
            this.Text = "STEAAA Signal Generator and Acquisition System v1.1 Build 2122 | " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | 190265";
            // confirmAnswer is kept in a field; ResetUiState checks it again before touching the
            // digital port.
            confirmAnswer = MessageBox.Show("Run GENERATOR & ACQUISITION in Parallel ?", "System Configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (confirmAnswer == System.Windows.Forms.DialogResult.Yes)
            {
                // In parallel mode no board or port is configured here, so DigitalPortKind keeps
                // whatever value it already had.
                ApplySavedSettings();
                singleRadioButton.Checked = true;
                saveEnabledCheckBox.Visible = true;
                graphTabPage.Text = "Please perform the Asset Download to initiate the Triggered Acquisition...";
                firstTab.Text = "";
                measurementTabControl.SelectedTabPage = graphTabPage;
                radioNone.Checked = true;
            }
            else
            {
                // Configure the digital port listed for this board as output
                LastError = MccDaq.MccService.ErrHandling(MccDaq.ErrorReporting.PrintAll, MccDaq.ErrorHandling.DontStop);
                // Board 0 is set to 8 A/D channels.
                int Count = 8;
                int data = 0;
                // select board number 0
                MccBoard DaqBoard = new MccBoard(0);
                LastError = DaqBoard.BoardConfig.SetNumAdChans(Count);

                // The value read into boardNumber is used as the ChannelAddress key for the row
                // lookup below.
                LastError = DaqBoard.BoardConfig.GetBoardType(out boardNumber);
                // collect and read values as source for DIO address
                MccDaq.DigitalPortType portType;
                // If no row has that ChannelAddress, or its BinaryPinOut does not parse as a
                // DigitalPortType, portType is left at the enum's default value.
                DataRow[] boardRows = DeviceTable.Select("ChannelAddress=" + boardNumber.ToString());
                Enum.TryParse(boardRows.Length > 0 ? boardRows[0]["BinaryPinOut"].ToString() : "", out portType);
                // Kept in a field so ResetUiState can write bits to the same port later.
                DigitalPortKind = portType;
                PortDirection = DigitalPortDirection.DigitalOut;
                LastError = DaqBoard.DConfigPort(DigitalPortKind, PortDirection);
                //Send Bit 0 output to be High signalling unarmed device
                OutputState = DigitalLogicState.High;
                // Each DBitOut result overwrites LastError, so only the last call's status
                // remains.
                LastError = DaqBoard.DBitOut(DigitalPortKind, data, OutputState);
                data = 1;
                //Send Bit 1 output to be Low
                OutputState = DigitalLogicState.Low;
                // Bit 1 is now low; bits 2 and 3 are left alone here and are driven low by
                // ResetUiState.
                LastError = DaqBoard.DBitOut(DigitalPortKind, data, OutputState);
                saveEnabledCheckBox.Visible = true;
                ApplySavedSettings();
            }
        }
        /// <summary>
        /// Does nothing unless at least one of channelCurve1 to channelCurve5 exists. Otherwise it
        /// removes every curve, restores automatic axis ranges, redraws, clears the first five
        /// point lists, clears pulseTimes and replaces hanningWindow with a zeroed array. For
        /// example, "1000" in samplesTextBox gives a 1000-entry window.
        /// </summary>
        private void ResetGraph(ZedGraphControl zgc)
        {
            // First check if a chart exists
            if ((channelCurve1 != null) || (channelCurve2 != null) || (channelCurve3 != null) || (channelCurve4 != null) || (channelCurve5 != null))
            {
                // Clear the list of existing and pre-defined curves, scales and axis
                zgc.GraphPane.CurveList.Clear();
                // Turning auto-scaling back on lets the next plotted data set its own axis ranges,
                // not the previous chart's.
                zgc.GraphPane.YAxis.Scale.MaxAuto = true;
                zgc.GraphPane.XAxis.Scale.MaxAuto = true;
                zgc.GraphPane.YAxis.Scale.MinAuto = true;
                zgc.GraphPane.XAxis.Scale.MinAuto = true;
                // Refresh the library
                zgc.AxisChange();
                zgc.Invalidate();
                zgc.Refresh();
                // Clear the point pair list previous displayed chart
                pointList01.Clear();
                pointList02.Clear();
                pointList03.Clear();
                pointList04.Clear();
                pointList05.Clear();
                // samplesTextBox must hold an integer, or Convert throws FormatException.
                int windowSize = Convert.ToInt32(samplesTextBox.Text);
                pulseTimes = null;
                hanningWindow = new float[windowSize];
            }
        }

        // STIMULUS CONFIGURATION
        private void OnStartCountdownClick(object sender, EventArgs e)
        {
            // The acquire button stays disabled until the countdown reaches zero or is reset.
            refreshTimer.Enabled = true;
            // The greyed colours mark the acquire button as waiting while the countdown runs.
            acquireButton.BackColor = SystemColors.Control;
            acquireButton.ForeColor = SystemColors.ControlLight;
            acquireButton.Enabled = false;
        }
        private void OnCountdownReset(object sender, EventArgs e)
        {
            // Stops the countdown before the start values are reloaded, so a pending tick cannot
            // decrement them.
            refreshTimer.Enabled = false;
            LoadCountdownSettings();
            acquireButton.BackColor = Color.MediumSpringGreen;
            acquireButton.ForeColor = SystemColors.ControlText;
            acquireButton.Enabled = true;
        }
        /// <summary>
        /// Minutes go into durationTextBox and seconds into channelTextBox; OnCountdownTick parses
        /// these boxes as its only countdown state.
        /// </summary>
        private void LoadCountdownSettings()
        {
            durationTextBox.Text=graphtest.Properties.Settings.Default.AAAminutes;
            channelTextBox.Text=graphtest.Properties.Settings.Default.AAAseconds;
        }

        // Reset the controls and drive the output bits low
        private void ResetUiState()
        {
            // The second pair of colour assignments overrides the first, so the button ends up
            // grey.
            singleRadioButton.BackColor = Color.SteelBlue;
            singleRadioButton.ForeColor = Color.White;
            singleRadioButton.BackColor = Color.LightGray;
            singleRadioButton.ForeColor = Color.DarkGray;
            maxTextBox.Visible = false;
            noteTextBox.Visible = false;
            dateTextBox.Visible = false;
            averageLabel.Text = "AAA Stimulus Configuration";
            averageLabel.Visible = false;
            maxLabel.Visible = false;
            springBox.Visible = false;
            springLabel.Visible = false;
            staticDisplacementLabel.Visible = false;
            massBox.Visible = false;
            massBoxLabel.Visible = false;
            velocityRatioTextBox.Visible = false;
            velocityRatioLabel.Visible = false;
            netDisplacementLabel.Visible = false;
            netDisplacementTextBox.Visible = false;
            startDisplacementLabel.Visible = false;
            minTextBox.Visible = false;
            elapsedTextBox.Visible = false;
            forceLabel.Visible = false;
            elapsedLabel.Visible = false;
            exportButton.Visible = false;
            // Clear the export asset details
            commentTextBox.Text = "";
            maxTextBox.Text = "";
            backgroundCheckBox.Checked = false;
            sampleTimer.Enabled = false;
            progressLabel.Text = "Get the Digital Hi/Lo (Acquisition Output) Bitmask";
            progressLabel.ForeColor = Color.Black;
            calibrationTextBox.Visible = false;
            calibrationLabel.Visible = false;
            // data is 0 here, so Board refers to board 0, the same board the constructor
            // configured.
            int data = 0;
            // select board number 0
            Board = new MccBoard(data);
            OutputState = DigitalLogicState.Low;
            // sampleCount is used here as the bit number and is left at 3 afterwards.
            sampleCount = 1;
            // Bits 1, 2 and 3 are driven low only when the port was configured at startup, meaning
            // the user answered "No".
            if (confirmAnswer == System.Windows.Forms.DialogResult.No)
            {
                LastError = Board.DBitOut(DigitalPortKind, sampleCount, OutputState);
                sampleCount = 2;
                LastError = Board.DBitOut(DigitalPortKind, sampleCount, OutputState);
                sampleCount = 3;
                LastError = Board.DBitOut(DigitalPortKind, sampleCount, OutputState);
            }
        }

        // Build a raised-cosine (Hanning) window sampled at the configured rate
        private void BuildHanningWindow(double freq, double duration, out double[] outputSin, out float[] output)
        {
            // Sample size calculation applies 
            double Samplesize = Convert.ToInt32(samplingRateBox.Text);
            // Subtracting 1 from every sample moves the curve's starting value from 0 to -1.
            float yshift = 1.0f;

            // Sample count is duration times the rate from samplingRateBox, so 0.5 s at 1000 gives
            // 500. Convert.ToInt32 rounds to the nearest integer rather than truncating.
            int numSamples = Convert.ToInt32((duration * Samplesize));
            // xvalue holds each sample's time in seconds, i divided by the rate.
            double[] xvalue = new double[numSamples];

            // The length is 32768 at start, or the samplesTextBox value once ResetGraph has run; a
            // shorter buffer is grown to hold the numSamples points.
            if (numSamples > hanningWindow.Length)
                hanningWindow = new float[numSamples];
            // Only the first numSamples entries are written on this call; any entries beyond them
            // keep earlier values.
            for (int i = 0; i < numSamples; i++)
            {
                xvalue[i] = (double)i / Samplesize;
                // Computes freq*(1-cos(2*pi*t/duration)) then shifts it by -1. With freq 1,
                // duration 0.5 and rate 1000, i=250 gives t=0.25 and cos(pi)=-1, so the value is
                // 2-1=1, the peak; t=0 gives -1.
                hanningWindow[i] = ((float)(freq * (1f - Math.Cos(2 * Math.PI * xvalue[i] / duration))));
                hanningWindow[i] -= yshift;
            }

            // output is the hanningWindow field itself, not a copy, and its Length may exceed
            // numSamples.
            outputSin = xvalue; output = hanningWindow;
        }

        /// <summary>
        /// Fires on each refreshTimer tick. It parses the remaining minutes and seconds from the
        /// two text boxes, so non-numeric text throws FormatException here.
        /// </summary>
        private void OnCountdownTick(object sender, EventArgs e)
        {
            int i_minute = Convert.ToInt32(durationTextBox.Text);
            int i_second = Convert.ToInt32(channelTextBox.Text);

            // At 0:00 the timer is stopped and the values are written back unchanged.
            if (i_minute == 0 && i_second == 0)
            {
                refreshTimer.Enabled = false;
            }
            else
            {
                // Seconds are decremented with a borrow from minutes, so 2:00 becomes 1:59 and
                // 0:01 becomes 0:00.
                i_second--;
                if (i_second == -1)
                {
                    i_second = 59;
                    i_minute--;
                }
            }
            // Writing the values back is what carries the state to the next tick.
            durationTextBox.Text = Convert.ToString(i_minute);
            channelTextBox.Text = Convert.ToString(i_second);
            // On reaching zero, the start values are reloaded from settings and the acquire button is
            // enabled again, the same as OnCountdownReset.
            if (i_minute == 0 && i_second == 0)
            {
                refreshTimer.Enabled = false;
                LoadCountdownSettings();
                acquireButton.BackColor = Color.MediumSpringGreen;
                acquireButton.ForeColor = SystemColors.ControlText;
                acquireButton.Enabled = true;

            }

        }
        // Fill the buffer with a square wave
        private void FillSquareWave(ref byte[] outputByte, int numSamples, double Frequency, double duration)
        {
            // Period is the half-cycle length in samples. For example, duration 1000 and Frequency
            // 5 give 100, so the output alternates 100 high and 100 low samples. When duration is
            // less than twice Frequency, Period is 0 and the level flips on every sample.
            int Period = (int)(duration / (Frequency * 2.0));
            // switch_count alternates between +127 and -127, which the offset below maps to bytes
            // 254 and 0.
            int switch_count = 127;
            int half_time = 0;

            for (int i = 0; i < numSamples; i++)
            {
                // The half-cycle counter resets before the flip, so each level lasts exactly
                // Period samples.
                if (half_time >= Period)
                {
                    half_time = 0;
                    switch_count *= -1;
                }
                // outputByte must hold at least numSamples entries, or indexing throws.
                outputByte[i] = (byte)(switch_count + 127);
                half_time++;
            }
        }

        // Fill the buffer with a sine wave
        private void FillSineWave(ref byte[] outputByte, int numSamples, double Frequency, double duration)
        {
            // pulsewidth is the samples per full cycle, truncated. If duration is smaller than
            // Frequency it becomes 0, and i % pulsewidth throws DivideByZeroException.
            int pulsewidth = (int)(duration / Frequency);
            // Period is the phase step in radians per sample, so one sine cycle spans pulsewidth
            // samples.
            double Period = 2 * Math.PI / pulsewidth;
            double currPosition = 0.0;
            for (int i = 0; i < numSamples; i++)
            {
                // Taking i modulo pulsewidth restarts the phase each cycle, so every cycle repeats
                // exactly.
                currPosition = Math.Sin(Period * (i % pulsewidth));
                // Maps sine values from -1 to 1 onto bytes 1 to 255. With pulsewidth 100, i=25
                // gives sin(pi/2)=1 and 127+128=255, while i=75 gives -127+128=1.
                outputByte[i] = (byte)(Math.Floor((currPosition) * 127) + 128);
            }
        }
    }
}
