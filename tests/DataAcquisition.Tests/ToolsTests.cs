/*
 * Tests MainForm's device tool, parameter boxes, ribbon commands, countdown, valve, register form
 * and close confirmation through its private fields. Each test builds a fresh form on the UI
 * thread from reset settings. Tool.AddDevice fills the device fields and raises the apply click.
 * Tool.Restart reloads the settings file and builds a new form without resetting, so a test can
 * check that what one form saved is what the next form shows. Dialog answers are queued before the
 * action that opens the dialog. A dialog with no answer left is cancelled but still recorded in
 * Seen. Port output is read through App.Printed.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTab;
using Xunit;
using Settings = graphtest.Properties.Settings;

namespace DataAcquisition.Tests
{
    internal static class Tool
    {
        /// <summary>A new MainForm over what the last one saved (read back from the settings file).</summary>
        public static MainForm Restart()
        {
            // Reload drops the in-memory values, so the new form sees only what was written to
            // disk. resetSettings false keeps Start from putting the defaults back.
            Settings.Default.Reload();
            return App.Start(DialogResult.No, resetSettings: false);
        }

        public static void AddDevice(MainForm form, string name, string radius, int type)
        {
            // These are name, minimum radius and the device type index; an index of -1 leaves the
            // type unselected.
            form.Get<TextBox>("pathTextBox").Text = name;
            form.Get<TextBox>("channelNameTextBox").Text = radius;
            form.Get<ComboBox>("categoryCombo").SelectedIndex = type;
            // Hit raises Click directly, because PerformClick does nothing while the form is not
            // shown.
            form.Get<Button>("applyButton").Hit();
        }
    }

    public class ToolsTests
    {
        [Fact]
        public void AddDeviceShowsItInTheListAndGridAndSavesTheTable()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                // No answers are queued, so any dialog would be cancelled and recorded. An empty
                // Seen shows the add opened none.
                using (Dialogs d = new Dialogs())
                {
                    Tool.AddDevice(form, "Rig 7", "12", 1);
                    Assert.Empty(d.Seen);
                }
                Assert.Equal("Rig 7", form.Get<ComboBox>("fileList").Items.Cast<string>().Last());
                DataRow row = form.DeviceTable.Rows[6];
                // The new row gets address 6, after the six default rows, then the radius as a
                // short, the name, and the pin-out chosen by type index 1. Type 0 gives FIOD6111
                // instead, as the restart test checks.
                Assert.Equal(new object[] { (short)6, (short)12, "Rig 7", "FIOD6511" }, row.ItemArray);
                DataGridView grid = form.Get<DataGridView>("dataGridView");
                // The grid's placeholder row for new entries is left out of the count.
                Assert.Equal(7, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                Assert.False(grid.Columns["ChannelAddress"].Visible);
                // After a change, deviceUpdate is "1" and the settings hold the live table itself.
                Assert.Equal("1", Settings.Default.deviceUpdate);
                Assert.Same(form.DeviceTable, Settings.Default.DeviceData);
                form.Dispose();
            });
        }

        [Fact]
        public void ANewStartAfterAnAddShowsTheSavedTable()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                Tool.AddDevice(form, "Rig 7", "12", 0);
                form.Dispose();

                // The second form reads the table the first form saved, so the added device comes
                // back as the seventh entry.
                form = Tool.Restart();
                Assert.Equal(new[] { "Amplifier 1", "Amplifier 2", "Amplifier 3", "Amplifier 4", "Amplifier 5", "Amplifier 6", "Rig 7" },
                    form.Get<ComboBox>("fileList").Items.Cast<string>());
                Assert.Equal(7, form.DeviceTable.Rows.Count);
                Assert.Equal("FIOD6111", form.DeviceTable.Rows[6]["BinaryPinOut"]);
                Assert.False(form.Get<DataGridView>("dataGridView").Columns["ChannelAddress"].Visible);
                form.Dispose();
            });
        }

        [Theory]
        [InlineData("", "12", 0, "Please type in the device name")]
        [InlineData("Rig 7", "", 0, "Please input the minimum radius")]
        [InlineData("Rig 7", "12", -1, "Please select a Device type")]
        public void AMissingFieldAddsNothingAndSaysWhichIsMissing(string name, string radius, int type, string message)
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                using (Dialogs d = new Dialogs(Dialogs.Press(DialogResult.OK)))
                {
                    Tool.AddDevice(form, name, radius, type);
                    // The caption is Information and the message names the field that is missing.
                    // The first empty field in the order name, radius, type decides which message
                    // is shown.
                    Assert.StartsWith("Information|" + message, Assert.Single(d.Seen));
                }
                Assert.Equal(6, form.DeviceTable.Rows.Count);
                Assert.Equal(6, form.Get<ComboBox>("fileList").Items.Count);
                // A refused add leaves the change flag at "0" and the table at six rows.
                Assert.Equal("0", Settings.Default.deviceUpdate);
                form.Dispose();
            });
        }

        [Fact]
        public void SelectingARowThrowsOnTheHiddenColumnNamesAndRemoveDeletesTheSelectedDevice()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                ComboBox list = form.Get<ComboBox>("fileList");
                // The column names come from hidden strings (empty).
                Assert.Contains("Column ''", Assert.Throws<ArgumentException>(() => list.SelectedIndex = 1).Message);
                // A left click on column 0 of grid row 2 is built here. The grid's handler runs
                // through reflection, so its exception arrives wrapped with the ArgumentException
                // as the inner exception.
                DataGridViewCellMouseEventArgs cell = new DataGridViewCellMouseEventArgs(0, 2, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Exception grid = Assert.ThrowsAny<Exception>(() => form.Get<DataGridView>("dataGridView").Call("OnCellMouseClick", cell));
                Assert.IsType<ArgumentException>(grid.InnerException);
                // The handler selected list entry 2 before it threw, so that selection stays.
                Assert.Equal(2, list.SelectedIndex);

                // Clear removes the selected device (the third default) and leaves nothing
                // selected.
                form.Get<Button>("clearButton").Hit();
                Assert.Equal(new[] { "Amplifier 1", "Amplifier 2", "Amplifier 4", "Amplifier 5", "Amplifier 6" }, list.Items.Cast<string>());
                Assert.Equal(-1, list.SelectedIndex);
                // The rows after the removed one move up one place, so row 2 now holds the fourth
                // amplifier.
                Assert.Equal("Amplifier 4", form.DeviceTable.Rows[2]["ChannelOpt"]);
                Assert.Equal("1", Settings.Default.deviceUpdate);
                // Without the first device (address 0, the board's row) the port keeps its default.
                Assert.Throws<ArgumentException>(() => list.SelectedIndex = 0);
                // Index 0 stays selected after the throw, so this second clear removes the first
                // device.
                form.Get<Button>("clearButton").Hit();
                form.Dispose();

                // Even without that device, the next start still writes the port 0 setup.
                Assert.Contains("DConfigPort port 0 DigitalOut", App.Printed(() => form = Tool.Restart()));
                Assert.Equal(4, form.Get<ComboBox>("fileList").Items.Count);
                Assert.Equal(4, form.DeviceTable.Rows.Count);
                form.Dispose();
            });
        }

        [Fact]
        public void SaveButtonShowsAndSavesTheFiveParametersForTheNextStart()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                Button save = form.Get<Button>("exportButton");
                // Shown reads the button's own visible flag, because Visible is false while the
                // form is not shown.
                Assert.True(save.Shown());
                form.Get<TextBox>("accelerometerBox").Text = "12";
                form.Get<TextBox>("areaBox").Text = "2";
                form.Get<TextBox>("concreteBox").Text = "900";
                form.Get<TextBox>("massBox").Text = "11";
                form.Get<TextBox>("springBox").Text = "3";
                // Editing any of the five boxes turns the save button yellow.
                Assert.Equal(Color.Yellow, save.BackColor);
                using (Dialogs d = new Dialogs(Dialogs.Press(DialogResult.OK)))
                {
                    save.Hit();
                    Assert.StartsWith("Save Commit|Settings Saved", Assert.Single(d.Seen));
                }
                form.Dispose();

                // The restarted form shows the five values in the order they were typed.
                form = Tool.Restart();
                Assert.Equal(new[] { "12", "2", "900", "11", "3" },
                    new[] { "accelerometerBox", "areaBox", "concreteBox", "massBox", "springBox" }.Select(n => form.Get<TextBox>(n).Text));
                form.Dispose();
            });
        }

        [Fact]
        public void RibbonSaveWritesTheSevenLinesAndOpenReadsThemBackAShortFileEmptyingTheRest()
        {
            Ui.Run(() =>
            {
                string[] boxes = { "accelerometerBox", "areaBox", "concreteBox", "massBox", "springBox", "keyBox", "notesBox" };
                MainForm form = App.Start(DialogResult.No);
                form.Get<TextBox>("notesBox").Text = "rig A";
                string path = App.TempFile("params.txt");
                using (Dialogs d = new Dialogs(Dialogs.File(path)))
                    form.Hit("saveBarButton");
                // The file holds one line per box, in the order of boxes: the five default
                // parameters, the key value, then the notes.
                Assert.Equal(new[] { "10", "1", "1000", "10", "1", "5.0", "rig A" }, File.ReadAllLines(path));

                foreach (string box in boxes)
                    form.Get<TextBox>(box).Text = "x";
                using (Dialogs d = new Dialogs(Dialogs.File(path)))
                    form.Hit("openBarButton");
                // Opening the file puts each line back into the same box, so every "x" is
                // replaced.
                Assert.Equal(File.ReadAllLines(path), boxes.Select(n => form.Get<TextBox>(n).Text));

                // A two-line file fills the first two boxes and empties the other five, instead of
                // leaving their old text.
                using (Dialogs d = new Dialogs(Dialogs.File(App.TempFile("short.txt", "7", "8"))))
                    form.Hit("openBarButton");
                Assert.Equal(new[] { "7", "8", "", "", "", "", "" }, boxes.Select(n => form.Get<TextBox>(n).Text));
                form.Dispose();
            });
        }

        [Fact]
        public void CountdownStartLocksAcquireAndResetRestoresTheSavedStart()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                Timer timer = form.Get<Timer>("refreshTimer");
                Button acquire = form.Get<Button>("acquireButton");
                // Start enables the countdown timer and locks the acquire button until the
                // countdown stops.
                form.Get<Button>("startButton").Hit();
                Assert.True(timer.Enabled);
                Assert.False(acquire.Enabled);
                // One tick moves the seconds box from its default 10 down to 9.
                timer.Call("OnTick", EventArgs.Empty);
                Assert.Equal("9", form.Get<TextBox>("channelTextBox").Text);

                // Reset stops the timer, unlocks acquire and puts back 0 minutes and the saved
                // start seconds.
                form.Get<Button>("resetButton").Hit();
                Assert.False(timer.Enabled);
                Assert.True(acquire.Enabled);
                Assert.Equal(Color.MediumSpringGreen, acquire.BackColor);
                Assert.Equal("0", form.Get<TextBox>("durationTextBox").Text);
                Assert.Equal("10", form.Get<TextBox>("channelTextBox").Text);
                form.Dispose();
            });
        }

        [Theory]
        [InlineData("1", "0", "0", "59", true)]
        [InlineData("2", "30", "2", "29", true)]
        [InlineData("0", "1", "0", "10", false)]
        [InlineData("0", "0", "0", "10", false)]
        public void CountdownTickBorrowsAMinuteAndAtZeroRestoresTheStart(string minutes, string seconds, string endMinutes, string endSeconds, bool running)
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                Timer timer = form.Get<Timer>("refreshTimer");
                form.Get<Button>("startButton").Hit();
                form.Get<TextBox>("durationTextBox").Text = minutes;
                form.Get<TextBox>("channelTextBox").Text = seconds;
                // One tick: 1:00 borrows a minute and gives 0:59; 2:30 gives 2:29. Both keep the
                // timer running. 0:01 reaches zero, and 0:00 is already there; either way the
                // timer stops, acquire unlocks and 0:10 comes back.
                timer.Call("OnTick", EventArgs.Empty);
                Assert.Equal(endMinutes, form.Get<TextBox>("durationTextBox").Text);
                Assert.Equal(endSeconds, form.Get<TextBox>("channelTextBox").Text);
                Assert.Equal(running, timer.Enabled);
                Assert.Equal(!running, form.Get<Button>("acquireButton").Enabled);
                form.Dispose();
            });
        }

        [Fact]
        public void ValveButtonTogglesColourTextAndBitZero()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                Button valve = form.Get<Button>("calibrateButton");
                // Each click toggles bit 0. The first drives it high and turns the button green
                // with the on text; the second drives it low and shows red with the off text.
                Assert.Contains("bit 0 High", App.Printed(() => valve.Hit()));
                Assert.Equal(Color.LimeGreen, valve.BackColor);
                Assert.Equal("Strain gauge shutoff\nvalve is on", valve.Text);
                Assert.Contains("bit 0 Low", App.Printed(() => valve.Hit()));
                Assert.Equal(Color.Red, valve.BackColor);
                Assert.Equal("Strain gauge shutoff\nvalve is off", valve.Text);
                form.Dispose();
            });
        }

        [Fact]
        public void RegisterFormMovesOnAfterThreeDigitsAndSavesOnTheFifthBoxAndOnSave()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                form.Hit("registerBarButton");
                RegisterForm registers = Application.OpenForms.OfType<RegisterForm>().Single();
                // The register form opens non-modal, so the test can keep typing into it while the
                // main form stays usable.
                Assert.False(registers.Modal);
                MaskedTextBox[] boxes = Enumerable.Range(1, 5).Select(i => registers.Get<MaskedTextBox>("registerBox" + i)).ToArray();
                // Two digits keep focus in the first box; the third digit moves focus on to the
                // next box.
                boxes[0].Text = "12";
                Assert.Same(boxes[0], registers.ActiveControl);
                boxes[0].Text = "123";
                Assert.Same(boxes[1], registers.ActiveControl);
                boxes[1].Text = "234";
                boxes[2].Text = "345";
                boxes[3].Text = "456";
                // Four full boxes save nothing yet.
                Assert.Equal("", Settings.Default.register1);
                // Completing the fifth box saves all five; Reload then proves the values reached
                // the settings file.
                boxes[4].Text = "567";
                Settings.Default.Reload();
                Assert.Equal(new[] { "123", "234", "345", "456", "567" },
                    new[] { Settings.Default.register1, Settings.Default.register2, Settings.Default.register3, Settings.Default.register4, Settings.Default.register5 });

                // Cancel closes the form without saving, so register 3 keeps 345 on disk.
                boxes[2].Text = "9";
                registers.Get<Button>("cancelButton").PerformClick();
                Assert.True(registers.IsDisposed);
                Settings.Default.Reload();
                Assert.Equal("345", Settings.Default.register3);

                form.Hit("registerBarButton");
                registers = Application.OpenForms.OfType<RegisterForm>().Single();
                registers.Get<MaskedTextBox>("registerBox3").Text = "9";
                // Save writes the edited value even though it is a single digit, then closes the
                // form.
                registers.Get<Button>("saveButton").PerformClick();
                Assert.True(registers.IsDisposed);
                Settings.Default.Reload();
                Assert.Equal("9", Settings.Default.register3);
                form.Dispose();
            });
        }

        [Fact]
        public void FolderBrowseSetsTheFolderHoverShowsItAndSourceBrowseFillsTheFileBox()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                string data = App.TempFile("pulse.dat", "1");
                string folder = Path.GetDirectoryName(data);
                // The folder dialog opens on SelectedPath; its OK takes the tree's selection.
                form.Get<FolderBrowserDialog>("folderDialog").SelectedPath = folder;
                // The answer presses the folder dialog's OK button, which takes the folder
                // selected in its tree.
                using (Dialogs d = new Dialogs(f => Dialogs.All(f).OfType<Button>().First(b => b.Text == "OK").PerformClick()))
                    form.Get<Control>("connectButton").Hit();
                TextBox folderBox = form.Get<TextBox>("folderEdit");
                Assert.Equal(folder, folderBox.Text);

                // Hovering shows the folder path in a balloon tip. The tip is hidden again so it
                // does not stay on screen into later tests.
                folderBox.Call("OnMouseHover", EventArgs.Empty);
                ToolTip tip = form.Get<ToolTip>("balloonTip");
                Assert.True(tip.IsBalloon);
                Assert.Equal(folder, tip.Get<Control>("tooltip_window").Text);
                tip.Hide(folderBox);

                // The separators and the timestamp format are hidden strings (empty).
                using (Dialogs d = new Dialogs(Dialogs.File(data)))
                    form.Get<Button>("loadButton").Hit();
                // The file box starts with the folder followed by the file's base name, and the
                // picked file is kept as a FileInfo.
                Assert.StartsWith(folder + "pulse", form.Get<TextBox>("filePathBox").Text);
                Assert.Equal("pulse.dat", form.Get<FileInfo>("dataFile").Name);
                form.Dispose();
            });
        }

        [Fact]
        public void PrintPreviewDrawsTheWindowOntoALandscapePage()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                bool landscape = false;
                Bitmap page = null;
                using (Dialogs d = new Dialogs(f =>
                {
                    // The preview is read inside the answer, while the dialog is open.
                    PrintPreviewControl preview = ((PrintPreviewDialog)f).PrintPreviewControl;
                    landscape = preview.Document.DefaultPageSettings.Landscape;
                    // Let the preview lay out its page (this needs a printer: .ci/run adds one).
                    for (int i = 0; i < 20 && page == null; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                        var pages = preview.Get<System.Drawing.Printing.PreviewPageInfo[]>("page_infos");
                        page = pages == null ? null : new Bitmap(Assert.Single(pages).Image);
                    }
                    f.DialogResult = DialogResult.Cancel;
                }))
                {
                    form.Hit("printBarButton");
                    // The preview dialog has no caption and no message field, so it is recorded by
                    // its type name.
                    Assert.Equal(new[] { "|PrintPreviewDialog" }, d.Seen);
                }
                Assert.True(landscape);
                // The window is drawn from (150, 150) on, the page's width and half its height; the
                // corner above it stays blank.
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(100, 100).ToArgb());
                // This point lies inside the drawn area. For a page 850 high, Height / 3 is 283,
                // between the top at 150 and the bottom at 150 + 425.
                Assert.Equal(form.BackColor.ToArgb(), page.GetPixel(page.Width / 2, page.Height / 3).ToArgb());
                form.Dispose();
            });
        }

        [Fact]
        public void AboutBoxInfoPanelAndLicensePanelShow()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                using (Dialogs d = new Dialogs(Dialogs.Press(DialogResult.OK)))
                {
                    form.Hit("aboutBarButton");
                    // The about box is recorded by its type name, since it has no message field.
                    Assert.EndsWith("|AboutForm", Assert.Single(d.Seen));
                }
                // The info panel starts hidden; each ribbon button shows its own panel.
                Assert.False(form.Get<Control>("infoPanel").Shown());
                form.Hit("infoBarButton");
                Assert.True(form.Get<Control>("infoPanel").Shown());
                form.Hit("licensePanelBarButton");
                Assert.True(form.Get<Control>("licensePanel").Shown());
                form.Dispose();
            });
        }

        [Theory]
        [InlineData(DialogResult.Yes)]
        [InlineData(DialogResult.No)]
        public void AdvancedOptionAsksAndEnablesItsGroupOnlyOnYes(DialogResult answer)
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                CheckBox advanced = form.Get<CheckBox>("advancedCheckBox");
                using (Dialogs d = new Dialogs(Dialogs.Press(answer)))
                {
                    advanced.Checked = true;
                    // Checking the box asks exactly one question. The answer decides both the
                    // checked state and whether the group is enabled.
                    Assert.Single(d.Seen);
                }
                Assert.Equal(answer == DialogResult.Yes, advanced.Checked);
                Assert.Equal(answer == DialogResult.Yes, form.Get<GroupBox>("advancedGroup").Enabled);
                // Unchecking must open no dialog: no answerer is active any more, and a modal
                // would block the thread.
                advanced.Checked = false;
                Assert.False(form.Get<GroupBox>("advancedGroup").Enabled);
                form.Dispose();
            });
        }

        [Fact]
        public void DetailsButtonTogglesTheTriggerDetailsAndManualCutEnablesItsBoxAndRecalculate()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                GroupBox details = form.Get<GroupBox>("advancedGroupBox");
                // The handler tests Visible, which stays false while the form is not shown, so
                // here it only shows; hiding was seen in a program run.
                form.Get<Button>("pauseButton").Hit();
                // The details group's own visible flag is on after the click.
                Assert.True(details.Shown());

                // Manual cut enables the cut-time box with a white background and enables the
                // retry button; unchecking disables both again.
                form.Get<CheckBox>("manualCutCheckBox").Checked = true;
                Assert.True(form.Get<NumericUpDown>("cutTimeNumeric").Enabled);
                Assert.Equal(Color.White, form.Get<NumericUpDown>("cutTimeNumeric").BackColor);
                Assert.True(form.Get<Button>("retryButton").Enabled);
                form.Get<CheckBox>("manualCutCheckBox").Checked = false;
                Assert.False(form.Get<NumericUpDown>("cutTimeNumeric").Enabled);
                Assert.False(form.Get<Button>("retryButton").Enabled);
                form.Dispose();
            });
        }

        [Fact]
        public void FileModeDefaultsDeviceModeAndBufferRadioSetTheBoxesAndStart()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                CheckBox saving = form.Get<CheckBox>("saveEnabledCheckBox");
                GroupBox group = form.Get<GroupBox>("activationGroup");
                Button start = form.Get<Button>("activateButton");
                Func<string[]> masked = () => new[] { form.Get<NumericUpDown>("percentNumeric").Text, form.Get<MaskedTextBox>("maskedKeyBox").Text, form.Get<MaskedTextBox>("maskedBaseCode").Text };
                // Confirm sets the search range to 100–160 and turns saving on, with the group
                // enabled and the start button still disabled.
                form.Get<Button>("confirmButton").Hit();
                Assert.Equal(100m, form.Get<NumericUpDown>("searchStartNumeric").Value);
                Assert.Equal(160m, form.Get<NumericUpDown>("searchEndNumeric").Value);
                // The default text for searchStepBox is a hidden string (empty).
                Assert.Equal("", form.Get<MaskedTextBox>("searchStepBox").Text);
                Assert.True(saving.Checked);
                Assert.True(group.Enabled);
                Assert.False(start.Enabled);
                // The three values are the percent box at three decimals and the two masked boxes.
                Assert.Equal(new[] { "10.000", "1", "10000" }, masked());

                // Choosing radioNone disables the activation group and leaves the attempt count at
                // 0.
                form.Get<RadioButton>("radioNone").Checked = true;
                Assert.False(group.Enabled);
                Assert.Equal(0, form.Get<int>("attemptCount"));

                form.Get<TextBox>("massBox").Text = "12";
                // Cancel turns saving off and keeps the search end. The percent box follows
                // massBox, so 12 becomes 12.000.
                form.Get<Button>("cancelButton").Hit();
                Assert.False(saving.Checked);
                Assert.Equal(160m, form.Get<NumericUpDown>("searchEndNumeric").Value);
                Assert.Equal(new[] { "12.000", "1", "10000" }, masked());
                Assert.False(start.Enabled);
                form.Dispose();
            });
        }

        [Theory]
        [InlineData(DialogResult.Yes, "firstTab", false, true)]
        [InlineData(DialogResult.No, "graphTabPage", true, true)]
        public void SelectingTheUncaptionedTabEnablesOnePageByTheModeAnswer(DialogResult answer, string page, bool firstEnabled, bool graphEnabled)
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(answer);
                XtraTabControl tabs = form.Get<XtraTabControl>("measurementTabControl");
                // Mono raises Selecting only once the tab control has its handle.
                Assert.NotEqual(IntPtr.Zero, tabs.Handle);
                tabs.SelectedTabPage = form.Get<XtraTabPage>(page);
                // The selection handler records the chosen page in currentTab and enables pages
                // according to the startup answer.
                Assert.Same(form.Get<XtraTabPage>(page), form.Get<XtraTabPage>("currentTab"));
                Assert.Equal(firstEnabled, form.Get<XtraTabPage>("firstTab").PageEnabled);
                Assert.Equal(graphEnabled, form.Get<XtraTabPage>("graphTabPage").PageEnabled);
                // A disabled page refuses the selection: the selected page stays where it was.
                tabs.SelectedTabPage = form.Get<XtraTabPage>("graphTabPage");
                tabs.SelectedTabPage = form.Get<XtraTabPage>("firstTab");
                // With the first tab disabled (answer Yes), the selection stays on the graph page.
                Assert.Same(form.Get<XtraTabPage>(firstEnabled ? "firstTab" : "graphTabPage"), tabs.SelectedTabPage);
                form.Dispose();
            });
        }

        [Theory]
        [InlineData(DialogResult.No, true)]
        [InlineData(DialogResult.Yes, false)]
        public void ClosingTheWindowAsksFirstAndOnlyYesLetsItClose(DialogResult answer, bool kept)
        {
            // Mono disposes a form that was never shown without raising FormClosing, so the close
            // is raised as the shown window raises it; OnFormClosed (Application.Exit) is left to
            // the program run, since it would end the test host.
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                // The close starts as a user close that is not yet cancelled. Only the handler's
                // answer can set Cancel.
                FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                using (Dialogs d = new Dialogs(Dialogs.Press(answer)))
                {
                    // The overload is picked by its parameter type, and base Form's method is
                    // called so the form's own override runs as it does in a real close.
                    typeof(Form).GetMethod("OnFormClosing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
                        null, new[] { typeof(FormClosingEventArgs) }, null).Invoke(form, new object[] { closing });
                    Assert.Equal("|", Assert.Single(d.Seen));
                }
                // No cancels the close and keeps the window open; Yes leaves Cancel false.
                Assert.Equal(kept, closing.Cancel);
                form.Dispose();
            });
        }
    }
}
