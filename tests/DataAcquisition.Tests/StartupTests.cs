/*
 * Checks what the MainForm constructor and Load show from freshly reset settings, for both answers
 * to the startup question. App.Printed captures the port commands written to the console while the
 * form is built. The No case is then checked for port 0's setup and the Yes case for the absence
 * of bit writes.
 */
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTab;
using Xunit;

namespace DataAcquisition.Tests
{
    public class StartupTests
    {
        [Theory]
        [InlineData(DialogResult.No)]
        [InlineData(DialogResult.Yes)]
        public void ConstructorAndLoadShowTheSavedSettingsAndDeviceTable(DialogResult answer)
        {
            Ui.Run(() =>
            {
                MainForm form = null;
                // Printing is captured across both construction and Load, because either step may
                // write port commands.
                string printed = App.Printed(() => form = App.Start(answer));

                Assert.Equal("5.0", form.Get<TextBox>("keyBox").Text);
                Assert.Equal("10000", form.Get<TextBox>("samplingRateBox").Text);
                Assert.Equal("10000", form.Get<TextBox>("samplesTextBox").Text);
                Assert.Equal("10", form.Get<TextBox>("channelTextBox").Text);
                Assert.Equal("±5 V", form.Get<ComboBox>("rangeComboBox").Text);
                Assert.Equal(0, form.Get<ComboBox>("filterComboBox").SelectedIndex);
                Assert.Equal("10", form.Get<TextBox>("accelerometerBox").Text);
                Assert.Equal("1000", form.Get<TextBox>("concreteBox").Text);
                Assert.False(form.Get<CheckBox>("backgroundCheckBox").Checked);   // the saved value
                Assert.Equal("Uncertainty (mass)", form.Get<Label>("averageLabel").Text);

                // The reset settings give six devices, and the grid is bound to this same table
                // rather than a copy.
                Assert.Equal(6, form.DeviceTable.Rows.Count);
                DataGridView grid = form.Get<DataGridView>("dataGridView");
                Assert.Same(form.DeviceTable, grid.DataSource);
                Assert.False(grid.Columns["ChannelAddress"].Visible);
                Assert.Equal(6, graphtest.Properties.Settings.Default.DeviceData.Rows.Count);

                XtraTabControl tabs = form.Get<XtraTabControl>("measurementTabControl");
                // No configures port 0 as digital output, drives bit 0 high and bit 3 low, and
                // keeps the first tab. Yes writes no bit and selects the graph tab with radioNone
                // checked.
                if (answer == DialogResult.No)
                {
                    Assert.Contains("DConfigPort port 0 DigitalOut", printed);
                    Assert.Contains("DBitOut port 0 bit 0 High", printed);
                    Assert.Contains("DBitOut port 0 bit 3 Low", printed);
                    Assert.Same(form.Get<XtraTabPage>("firstTab"), tabs.SelectedTabPage);
                }
                else
                {
                    Assert.DoesNotContain("DBitOut", printed);
                    Assert.Same(form.Get<XtraTabPage>("graphTabPage"), tabs.SelectedTabPage);
                    Assert.True(form.Get<RadioButton>("radioNone").Checked);
                    Assert.Equal("10000", form.Get<MaskedTextBox>("maskedBaseCode").Text);
                }
                form.Dispose();
            });
        }
    }
}
