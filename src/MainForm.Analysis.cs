/*
 * Handles the main form's selection, folder and analysis events. Picking a row in the list or grid
 * copies three columns of that DeviceTable row into the edit boxes. RunAnalysis chooses a source
 * from the radio buttons and clears three charts. ProcessSignal then turns in-memory samples or
 * delimited text lines into acceleration, filters it, removes a baseline and finds a start index,
 * either from a typed cut time or through DetectTrigger. From that start it integrates velocity
 * and displacement and derives force and a filtered force rate. Every result is kept in form
 * fields, so DetectTrigger hands back only limitIndex, and TrimSeries needs seriesLength to be set
 * before it runs.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DataAcquisition
{
	public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		private void ShowSelectedRow(object sender, EventArgs e)
		{
			// Nothing is selected (-1) once RemoveDeviceEntry takes the selected item out: no row to show.
			int index = fileList.SelectedIndex;
			if (index < 0)
				return;
			pathTextBox.Text = Convert.ToString(DeviceTable.Rows[index][StringTable.GetString(3448)]);
			channelNameTextBox.Text = Convert.ToString(DeviceTable.Rows[index][StringTable.GetString(3469)]);
			categoryCombo.SelectedItem = Convert.ToString(DeviceTable.Rows[index][StringTable.GetString(3486)]);
		}

		private void SelectRowFromGrid(object sender, DataGridViewCellMouseEventArgs e)
		{
			// The row index must fall inside the list's item count because the same index is used
			// for both fileList and DeviceTable.Rows.
			if (e.RowIndex >= 0 & e.RowIndex < fileList.Items.Count)
			{
				fileList.SelectedIndex = e.RowIndex;
				pathTextBox.Text = Convert.ToString(DeviceTable.Rows[e.RowIndex][StringTable.GetString(3448)]);
				channelNameTextBox.Text = Convert.ToString(DeviceTable.Rows[e.RowIndex][StringTable.GetString(3469)]);
				categoryCombo.SelectedItem = Convert.ToString(DeviceTable.Rows[e.RowIndex][StringTable.GetString(3486)]);
			}
		}

		private void OnChartPaint(object sender, PaintEventArgs e)
		{
		}

		private void OnGraphResize(object sender, EventArgs e)
		{
		}

		private void BrowseFolder(object sender, EventArgs e)
		{
			if (folderDialog.ShowDialog() == DialogResult.OK)
			{
				string selectedPath = folderDialog.SelectedPath;
				this.folderEdit.Text = selectedPath;
			}
		}

		private void OnFolderChanged(object sender, EventArgs e)
		{
		}

		private void ShowFolderTooltip(object sender, EventArgs e)
		{
			// Disposes the previous balloon before creating a new one, so repeated calls keep only
			// one ToolTip instance alive.
			this.balloonTip?.Dispose();
			this.balloonTip = new ToolTip();
			this.balloonTip.InitialDelay = 0;
			this.balloonTip.IsBalloon = true;
			this.balloonTip.Show(string.Empty, this.folderEdit);
			this.balloonTip.Show(this.folderEdit.Text, this.folderEdit, 0);
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
		}

		private void ProcessSignal(string source, double sampleRate, double mass, int length, bool fromResource, bool extraFlag)
		{
			string line;
			int sampleIndex = 0;
			// Each text line is split on every character of this string, not on the string as a
			// whole.
			char[] separators = StringTable.GetString(3720).ToCharArray();
			double[] timeMs = new double[length];
			double velocity = 0.0;
			double displacement = 0.0;
			double baseCodeValue = Convert.ToDouble(this.maskedBaseCode.Text);
			double endTimeValue = Convert.ToDouble(this.cutoffFrequencyBox.Text);
			double baseline = 0.0;
			double offsetValue = 0.0;
			float sensitivity = Convert.ToSingle(this.accelerometerBox.Text);
			float areaValue = Convert.ToSingle(this.areaBox.Text);
			float keyValue = Convert.ToSingle(this.keyBox.Text);
			float baseCode = Convert.ToSingle(this.samplingRateBox.Text);
			float concreteValue = Convert.ToSingle(this.concreteBox.Text);
			// Scales the entered sensitivity, for example 100 / 10 * 2 = 20, and the result
			// divides the signal into acceleration further down.
			sensitivity = sensitivity / 10f * keyValue;
			// RunAnalysis passes this same table string when no source radio button is checked.
			// That selects the in-memory unfilteredSamples path instead of reading lines.
			if (source == StringTable.GetString(3723))
			{
				// Every output buffer is sized from the samples box. unfilteredSamples must hold
				// at least that many entries, and timeMs (sized by the length argument) must hold
				// at least as many as well.
				int bufferLength = Convert.ToInt32(this.samplesTextBox.Text);
				this.accelerationG = new double[bufferLength];
				this.velocitySeries = new double[bufferLength];
				this.displacementSeries = new double[bufferLength];
				this.forceSeries = new double[bufferLength];
				this.filteredForceRate = new double[bufferLength];
				this.forceRate = new double[bufferLength];
				this.filteredAcceleration = new double[bufferLength];
				this.trimmedAcceleration = new double[bufferLength];
				this.accelerationSeries = new double[bufferLength];
				this.unfilteredSeries = new double[bufferLength];
				this.filteredSeries = new double[bufferLength];
				for (int i = 0; i < bufferLength; i++)
				{
					this.unfilteredSeries[i] = (double)this.unfilteredSamples[i];
				}
				this.filteredSeries = new double[this.unfilteredSeries.Length];
				new MainForm.ButterworthFilter(2).Filter(this.unfilteredSeries, this.filteredSeries, Convert.ToDouble(this.cutoffFrequencyBox.Text), baseCodeValue, false);
				// The baseline is the mean of filtered samples 500 to 5499, so this branch needs
				// at least 5500 samples.
				for (int i = 500; i < 5500; i++)
				{
					baseline += this.filteredSeries[i];
				}
				baseline /= 5000.0;
				for (int i = 0; i < this.filteredSeries.Length; i++)
				{
					// Samples 0 to 500 are all replaced by sample 500 minus the baseline, which
					// flattens the start of the filtered series.
					if (i <= 500)
					{
						offsetValue = this.filteredSeries[500] - baseline;
					}
					else
					{
						offsetValue = this.filteredSeries[i] - baseline;
					}
					this.filteredSeries[i] = offsetValue;
				}
				for (int i = 0; i < this.filteredSeries.Length; i++)
				{
					this.accelerationG[i] = this.filteredSeries[i] / (sensitivity * areaValue) * StandardGravity;
					// With sampleRate 10000, sample 2500 sits at 2500 / 10000 * 1000 = 250 ms.
					timeMs[i] = (double)i / sampleRate * 1000.0;
					this.accelerationSeries[i] = this.accelerationG[i];
				}
				this.seriesLength = this.filteredSeries.Length;
				this.timeAxis = new double[bufferLength];
				for (int i = 0; i < this.timeAxis.Length; i++)
				{
					this.timeAxis[i] = timeMs[i];
				}
				if (this.manualCutCheckBox.Checked)
				{
					// Converts the typed cut time in ms into a sample index, for example 12.5 ms
					// at 10000 Hz gives 125.
					this.limitIndex = Convert.ToInt32(Convert.ToDouble(this.cutTimeNumeric.Text) * sampleRate / 1000.0);
				}
				else
				{
					this.DetectTrigger(this.accelerationSeries, Convert.ToDouble(this.searchStartNumeric.Value), Convert.ToInt16(this.searchStepBox.Text), Convert.ToInt16(this.searchEndNumeric.Value));
				}
				for (int i = 0; i < this.accelerationSeries.Length; i++)
				{
					this.trimmedAcceleration[i] = offsetValue;
				}
				this.trimmedAcceleration = this.TrimSeries(this.accelerationSeries, this.limitIndex);
				for (int i = 0; i < this.filteredAcceleration.Length; i++)
				{
					if (i < this.trimmedAcceleration.Length)
					{
						// This is a running rectangle sum: each step adds acceleration times
						// 1/sampleRate. Velocity index 0 corresponds to sample limitIndex, and
						// indexes past the trimmed length are set to NaN.
						velocity += this.trimmedAcceleration[i] * (1.0 / sampleRate);
						this.velocitySeries[i] = velocity;
					}
					else
					{
						this.velocitySeries[i] = double.NaN;
					}
				}
				for (int i = 0; i < this.velocitySeries.Length; i++)
				{
					// The factor 1000 scales the summed distance. Once a NaN velocity is reached,
					// every later displacement is NaN as well.
					displacement += this.velocitySeries[i] * (1.0 / sampleRate) * 1000.0;
					this.displacementSeries[i] = displacement;
				}
				for (int i = 0; i < this.trimmedAcceleration.Length; i++)
				{
					// Only the trimmed span is written. Entries of forceSeries past it keep their
					// zero from allocation.
					this.forceSeries[i] = Convert.ToDouble(this.trimmedAcceleration[i]) * mass + mass * StandardGravity;
				}
				for (int i = 1; i < this.forceSeries.Length; i++)
				{
					if (double.IsNaN(this.forceSeries[i]))
					{
						this.forceRate[i] = double.NaN;
					}
					else
					{
						// The time step is 1000/sampleRate ms, so the rate is per millisecond.
						// forceRate[0] is never assigned and stays 0.
						this.forceRate[i] = (this.forceSeries[i] - this.forceSeries[i - 1]) / (timeMs[i] - timeMs[i - 1]);
					}
				}
				new MainForm.ButterworthFilter(2).Filter(this.forceRate, this.filteredForceRate, 250.0, baseCodeValue, false);
			}
			else
			{
				StreamReader streamReader;
				if (fromResource)
				{
					System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
					// The manifest resource name is built as a fixed prefix, then the source
					// string, then a fixed suffix.
					streamReader = new StreamReader(executingAssembly.GetManifestResourceStream(StringTable.GetString(3744) + source + StringTable.GetString(3785)));
				}
				else
				{
					streamReader = new StreamReader(source);
					System.IO.FileInfo fileInfo = new System.IO.FileInfo(source);
					// For a file path, the window title gets the assembly version and the file
					// name, and Update repaints the title straight away.
					this.Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + StringTable.GetString(3438) + this.Text + StringTable.GetString(3794) + fileInfo.Name;
					this.Update();
				}
				// This branch allocates neither accelerationG nor the velocity, displacement and
				// force buffers. They must already exist from an earlier allocation and have at
				// least as many entries as there are lines.
				while ((line = streamReader.ReadLine()) != null)
				{
					string[] fields = line.Split(separators);
					// Field 1 of each line is taken as acceleration in g units, then its sign is
					// flipped and it is multiplied by StandardGravity.
					this.accelerationG[sampleIndex] = -1.0 * Convert.ToDouble(fields[1]) * StandardGravity;
					timeMs[sampleIndex] = (double)sampleIndex / sampleRate * 1000.0;
					this.accelerationSeries[sampleIndex] = this.accelerationG[sampleIndex];
					sampleIndex++;
				}
				streamReader.Close();
				// seriesLength becomes the count of lines read, not the buffer size, and
				// TrimSeries later stops there.
				this.seriesLength = sampleIndex;
				this.timeAxis = new double[sampleIndex];
				for (int i = 0; i < this.timeAxis.Length; i++)
				{
					this.timeAxis[i] = timeMs[i];
				}
				this.filteredAcceleration = new double[this.accelerationG.Length];
				this.trimmedAcceleration = new double[this.accelerationG.Length];
				MainForm.ButterworthFilter filter = new MainForm.ButterworthFilter(2);
				filter.Filter(this.accelerationG, this.filteredAcceleration, Convert.ToDouble(this.cutoffFrequencyBox.Text), baseCodeValue / 2.0, false);
				// Runs a second pass of the same filter in place, because input and output are the
				// same array.
				filter.Filter(this.filteredAcceleration, this.filteredAcceleration, Convert.ToDouble(this.cutoffFrequencyBox.Text), baseCodeValue / 2.0, false);
				if (this.manualCutCheckBox.Checked)
				{
					this.limitIndex = Convert.ToInt32(Convert.ToDouble(this.cutTimeNumeric.Text) * sampleRate / 1000.0);
				}
				else
				{
					this.DetectTrigger(this.filteredAcceleration, Convert.ToDouble(this.searchStartNumeric.Value), Convert.ToInt16(this.searchStepBox.Text), Convert.ToInt16(this.searchEndNumeric.Value));
				}
				// The baseline averages samples 0 to limitIndex − 101, for example samples 0 to
				// 499 when limitIndex is 600. A limitIndex of exactly 100 gives 0/0, and the
				// resulting NaN spreads through every series.
				for (int i = 0; i < this.limitIndex - 100; i++)
				{
					baseline += this.filteredAcceleration[i];
				}
				baseline /= (double)(this.limitIndex - 100);
				for (int i = 0; i < this.filteredAcceleration.Length; i++)
				{
					offsetValue = this.filteredAcceleration[i] - baseline;
					this.filteredAcceleration[i] = offsetValue;
					this.trimmedAcceleration[i] = offsetValue;
				}
				this.trimmedAcceleration = this.TrimSeries(this.filteredAcceleration, this.limitIndex);
				for (int i = 0; i < this.filteredAcceleration.Length; i++)
				{
					if (i < this.trimmedAcceleration.Length)
					{
						velocity += this.trimmedAcceleration[i] * (1.0 / sampleRate);
						this.velocitySeries[i] = velocity;
					}
					else
					{
						this.velocitySeries[i] = double.NaN;
					}
				}
				for (int i = 0; i < this.velocitySeries.Length; i++)
				{
					displacement += this.velocitySeries[i] * (1.0 / sampleRate) * 1000.0;
					this.displacementSeries[i] = displacement;
				}
				for (int i = 0; i < this.trimmedAcceleration.Length; i++)
				{
					this.forceSeries[i] = Convert.ToDouble(this.trimmedAcceleration[i]) * mass + mass * StandardGravity;
				}
				for (int i = 1; i < this.forceSeries.Length; i++)
				{
					if (double.IsNaN(this.forceSeries[i]))
					{
						this.forceRate[i] = double.NaN;
					}
					else
					{
						this.forceRate[i] = (this.forceSeries[i] - this.forceSeries[i - 1]) / (timeMs[i] - timeMs[i - 1]);
					}
				}
				new MainForm.ButterworthFilter(2).Filter(this.forceRate, this.filteredForceRate, 250.0, baseCodeValue / 2.0, false);
			}
		}

		public void DetectTrigger(double[] data, double startMs, int step, double endMs)
		{
			// Both search bounds are turned from ms into sample indexes with the rate box, for
			// example 5 ms at 10000 Hz gives index 50.
			int startIndex = Convert.ToInt32(startMs * Convert.ToDouble(this.maskedBaseCode.Text) / 1000.0);
			int endIndex = Convert.ToInt32(endMs * Convert.ToDouble(this.maskedBaseCode.Text) / 1000.0);
			// Only step*5 differences fit here, so the window from start to end must not need more
			// strides than that before a trigger is found.
			double[] differences = new double[step * 5];
			differences[0] = 0.0;
			int triggerIndex = 0;
			int count = 0;
			for (int i = startIndex + step; i < endIndex; i += step)
			{
				differences[count] = data[i] - data[i - step];
				count++;
				// The trigger is the first stride at which, with at least five differences stored,
				// the latest four differences fall strictly in a row.
				if (count > 4 && differences[count - 1] < differences[count - 2] && differences[count - 2] < differences[count - 3] && differences[count - 3] < differences[count - 4])
				{
					triggerIndex = i;
					break;
				}
			}
			int index = triggerIndex;
			// Walks backward from triggerIndex − 1 to the nearest sample above zero. If no trigger
			// was found, or no earlier sample is positive, limitIndex keeps its previous value.
			while (index-- > 0)
			{
				if (data[index] > 0.0)
				{
					this.limitIndex = index;
					break;
				}
			}
		}

		/// <summary>
		/// Returns data[start..seriesLength). seriesLength must already hold the sample count, and
		/// start must not exceed it, or the array size goes negative.
		/// </summary>
		private double[] TrimSeries(double[] data, int start)
		{
			int count = 0;
			// For example, with seriesLength 8000 and start 600 the result has 7400 entries, and
			// result[0] is data[600].
			double[] result = new double[this.seriesLength - start];
			for (int i = start; i < this.seriesLength; i++)
			{
				result[count] = data[i];
				count++;
			}
			return result;
		}

		private void OnRecalculateClick(object sender, EventArgs e)
		{
			this.RunAnalysis();
		}

		private void RunAnalysis()
		{
			string text;
			// The Tag of the checked radio button names the source. With none of the three
			// checked, both remaining branches pick the in-memory sample path.
			if (this.externalRadioButton.Checked)
			{
				text = this.externalRadioButton.Tag.ToString();
			}
			else
			{
				if (this.burstRadioButton.Checked)
				{
					text = this.burstRadioButton.Tag.ToString();
				}
				else
				{
					if (this.continuousRadioButton.Checked)
					{
						text = this.continuousRadioButton.Tag.ToString();
					}
					else
					{
						if (this.radioNone.Checked)
						{
							text = StringTable.GetString(3723);
						}
						else
						{
							text = StringTable.GetString(3723);
						}
					}
				}
			}
			this.ResetChart(this.firstChart, Convert.ToInt32(this.maskedBaseCode.Text));
			this.ResetChart(this.amplitudeGraphControl, Convert.ToInt32(this.maskedBaseCode.Text));
			this.ResetChart(this.thirdChart, Convert.ToInt32(this.maskedBaseCode.Text));
			// The rate box supplies both the sample rate and the timeMs length, the percent box
			// supplies the mass, and fromResource is true, so a named source is always read from
			// embedded resources.
			this.ProcessSignal(text, Convert.ToDouble(this.maskedBaseCode.Text), Convert.ToDouble(this.percentNumeric.Text), Convert.ToInt32(this.maskedBaseCode.Text), true, false);
			this.ConfigureCharts();
			// UpdateResultsDisplay and the curves below read the arrays ProcessSignal just filled,
			// so they must run after it.
			this.UpdateResultsDisplay(this.accelerationG, this.velocitySeries, this.displacementSeries, this.forceSeries, this.filteredForceRate, Convert.ToDouble(this.percentNumeric.Text), Convert.ToDouble(this.maskedKeyBox.Text));
			this.SecondaryPane = this.amplitudeGraphControl.GraphPane;
			this.filteredPoints.Add(this.timeAxis, this.trimmedAcceleration);
			this.CurrentCurve = this.SecondaryPane.AddCurve(StringTable.GetString(3801), this.filteredPoints, System.Drawing.Color.Purple, ZedGraph.SymbolType.None);
			// AxisChange recalculates the scales for the new curve before Refresh redraws the
			// control, and the x-axis maximum is then capped at upperCrossingTime.
			this.amplitudeGraphControl.GraphPane.XAxis.Scale.Max = upperCrossingTime;
			this.amplitudeGraphControl.AxisChange();
			this.amplitudeGraphControl.Refresh();
			// The untrimmed acceleration is plotted against the same time axis on the primary
			// pane.
			this.pointList20.Add(this.timeAxis, this.accelerationSeries);
			this.CurrentCurve = this.PrimaryPane.AddCurve(StringTable.GetString(3801), this.pointList20, System.Drawing.Color.Blue, ZedGraph.SymbolType.None);
			this.firstChart.AxisChange();
			this.firstChart.Refresh();
		}
	}
}
