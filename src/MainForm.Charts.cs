/*
 * Sets up and refreshes the form's ZedGraph chart panes, and scans sample arrays for peak, minimum
 * and threshold-crossing indices. ConfigureCharts gives seven panes titles and grids, puts
 * time-axis curves on five of them and places a red marker at limitIndex on the first chart. Those
 * curves draw from shared form-level point lists and series arrays. ResetChart empties those lists
 * and reallocates the arrays to a new length, so a reset is needed before configuring again or
 * points pile up. The search helpers each return a two-element array of {index, value}.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using ZedGraph;
using MccDaq;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System.Media;

namespace DataAcquisition
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private void ResetChart(ZedGraphControl zg, int sampleNumbers)
        {
            // Everything below runs only when at least one of these curve fields is set; before
            // any curve exists, the call does nothing, so the arrays are not reallocated either.
            if (channelCurve11 != null || blueCurve != null || channelCurve13 != null || channelCurve14 != null
                || channelCurve15 != null || channelCurve16 != null || channelCurve17 != null || channelCurve18 != null
                || channelCurve10 != null || channelCurve9 != null)
            {
                // Only the passed control loses its curves and text objects, but every shared
                // point list below is emptied regardless of which chart was passed.
                zg.GraphPane.CurveList.Clear();
                zg.GraphPane.GraphObjList.Clear();
                // Turning auto-scaling back on before AxisChange lets the axes be recomputed from
                // the now empty pane instead of keeping the previous run's ranges.
                zg.GraphPane.YAxis.Scale.MaxAuto = true;
                zg.GraphPane.XAxis.Scale.MaxAuto = true;
                zg.GraphPane.YAxis.Scale.MinAuto = true;
                zg.GraphPane.XAxis.Scale.MinAuto = true;
                zg.AxisChange();

                zg.Invalidate();

                // Refresh repaints at once rather than waiting for the message loop to process the
                // invalidation.
                zg.Refresh();

                pointList11.Clear();
                pointList12.Clear();
                pointList13.Clear();
                fourthPanePoints.Clear();
                fifthPanePoints.Clear();
                pointList16.Clear();
                pointList17.Clear();
                pointList18.Clear();
                pointList19.Clear();
                pointList09.Clear();
                pointList10.Clear();
                pointList20.Clear();
                filteredPoints.Clear();
                pointList06.Clear();
                pointList07.Clear();
                hysteresisTextBox.Text = "";
                // Set to null rather than reallocated like the arrays below.
                pulseTimes = null;
                // Each new array is zero-filled with sampleNumbers entries; 0 gives empty arrays,
                // and a negative count throws OverflowException.
                accelerationG = new double[sampleNumbers];
                velocitySeries = new double[sampleNumbers];
                displacementSeries = new double[sampleNumbers];
                forceSeries = new double[sampleNumbers];
                filteredForceRate = new double[sampleNumbers];
                forceRate = new double[sampleNumbers];
                filteredAcceleration = new double[sampleNumbers];
                trimmedAcceleration = new double[sampleNumbers];
                accelerationSeries = new double[sampleNumbers];
            }

        }

        private void ConfigureCharts() 
        {
            //Start first graph setup
            PrimaryPane = firstChart.GraphPane;

            //Add Grids to the background
            PrimaryPane.YAxis.MajorGrid.IsVisible = true;
            PrimaryPane.XAxis.MajorGrid.IsVisible = true;

            //Add title
            PrimaryPane.Title.Text = "Pixel Intensity along Line";

            //Add x and y axis name text
            PrimaryPane.XAxis.Title.Text = "Pixel Number (#)";
            PrimaryPane.YAxis.Title.Text = "Intensity (counts)";

            //Start second graph setup
            SecondaryPane = amplitudeGraphControl.GraphPane;

            //Add Grids to the background
            SecondaryPane.YAxis.MajorGrid.IsVisible = true;
            SecondaryPane.XAxis.MajorGrid.IsVisible = true;

            //Add title
            SecondaryPane.Title.Text = "Pixel Intensity along Line";

            //Add x and y axis name text
            SecondaryPane.XAxis.Title.Text = "Pixel Number (#)";
            SecondaryPane.YAxis.Title.Text = "Intensity (counts)";

            // The third through seventh panes follow the same grid, title and axis-title pattern
            // as the first two.
            graphPane10 = thirdChart.GraphPane;

            //Add Grids to the background
            graphPane10.YAxis.MajorGrid.IsVisible = true;
            graphPane10.XAxis.MajorGrid.IsVisible = true;

            //Add title
            graphPane10.Title.Text = "Signal Histogram";

            //Add x and y axis name text
            graphPane10.XAxis.Title.Text = "Pixel Number (#)";
            graphPane10.YAxis.Title.Text = "Frequency";

            fourthPane = fourthChart.GraphPane;

            //Add Grids to the background
            fourthPane.YAxis.MajorGrid.IsVisible = true;
            fourthPane.XAxis.MajorGrid.IsVisible = true;

            //Add title
            fourthPane.Title.Text = "Background Histogram";

            //Add x and y axis name text
            fourthPane.XAxis.Title.Text = "Pixel Number (#)";
            fourthPane.YAxis.Title.Text = "Frequency";

            fifthPane = displacementGraphControl.GraphPane;

            //Add Grids to the background
            fifthPane.YAxis.MajorGrid.IsVisible = true;
            fifthPane.XAxis.MajorGrid.IsVisible = true;

            //Add title
            fifthPane.Title.Text = "Signal";

            //Add x and y axis name text
            fifthPane.XAxis.Title.Text = "Pixel Number (#)";
            fifthPane.YAxis.Title.Text = "Intensity (counts)";

            graphPane13 = forceGraphControl.GraphPane;

            //Add Grids to the background
            graphPane13.YAxis.MajorGrid.IsVisible = true;
            graphPane13.XAxis.MajorGrid.IsVisible = true;

            //Add title
            graphPane13.Title.Text = "Background";

            //Add x and y axis name text
            graphPane13.XAxis.Title.Text = "Pixel Number (#)";
            graphPane13.YAxis.Title.Text = "Intensity (counts)";

            graphPane14 = energyGraphControl.GraphPane;

            //Add Grids to the background
            graphPane14.YAxis.MajorGrid.IsVisible = true;
            graphPane14.XAxis.MajorGrid.IsVisible = true;

            //Add title
            graphPane14.Title.Text = "Amplitude Modulation Histogram";

            //Add x and y axis name text
            graphPane14.XAxis.Title.Text = "Pixel Number (#)";
            graphPane14.YAxis.Title.Text = "Intensity (counts)";

            //List is used to add the graph curve
            pointList13.Add(timeAxis, velocitySeries);

            // Five data curves go on the third through seventh panes; the second pane gets none
            // here.
            blueCurve = graphPane10.AddCurve("", pointList13, Color.DarkBlue, SymbolType.None);

            fourthPanePoints.Add(timeAxis, displacementSeries);

            channelCurve13 = fourthPane.AddCurve("", fourthPanePoints, Color.DarkRed, SymbolType.None);

            fifthPanePoints.Add(timeAxis, forceSeries);

            channelCurve14 = fifthPane.AddCurve("", fifthPanePoints, Color.DarkOrange, SymbolType.None);

            pointList16.Add(timeAxis, forceRate);

            channelCurve15 = graphPane13.AddCurve("", pointList16, Color.DarkCyan, SymbolType.None);

            pointList17.Add(timeAxis, filteredForceRate);

            channelCurve16 = graphPane14.AddCurve("", pointList17, Color.DarkCyan, SymbolType.None);

            firstChart.GraphPane.YAxis.Scale.MaxAuto = true;

            // limitIndex must be a valid index into both timeAxis and filteredAcceleration.
            selectedX = timeAxis[limitIndex];
            // The format shows up to three decimals, so 1.23456 is displayed as 1.235 and 2.0 as
            // 2.
            cutTimeNumeric.Text = selectedX.ToString("0.###");
            // The marker's height comes from filteredAcceleration at the same index as its time,
            // so the two arrays must line up.
            double scale = filteredAcceleration[limitIndex];

            // A fresh single-point list on each call, separate from the shared lists that
            // ResetChart clears.
            markerPoints = new PointPairList();
            markerPoints.Add(selectedX, scale);

            channelCurve7 = PrimaryPane.AddCurve("", markerPoints, Color.Red, SymbolType.Circle);

            // AxisChange has to come before the repaint so the scale covers the newly added
            // points; each control below repeats that order.
            firstChart.AxisChange();
            firstChart.Invalidate();
            firstChart.Refresh();

            amplitudeGraphControl.GraphPane.YAxis.Scale.MaxAuto = true;
            amplitudeGraphControl.AxisChange();
            amplitudeGraphControl.Invalidate();
            amplitudeGraphControl.Refresh();

            thirdChart.GraphPane.YAxis.Scale.MaxAuto = true;
            thirdChart.AxisChange();
            thirdChart.Invalidate();
            thirdChart.Refresh();

            fourthChart.GraphPane.YAxis.Scale.MaxAuto = true;
            fourthChart.AxisChange();
            fourthChart.Invalidate();
            fourthChart.Refresh();

            displacementGraphControl.GraphPane.YAxis.Scale.MaxAuto = true;
            displacementGraphControl.AxisChange();
            displacementGraphControl.Invalidate();
            displacementGraphControl.Refresh();

            forceGraphControl.GraphPane.YAxis.Scale.MaxAuto = true;
            forceGraphControl.AxisChange();
            forceGraphControl.Invalidate();
            forceGraphControl.Refresh();

            energyGraphControl.GraphPane.YAxis.Scale.MaxAuto = true;
            energyGraphControl.AxisChange();
            energyGraphControl.Invalidate();
            energyGraphControl.Refresh();
        }

        private void PlotSeries(ZedGraphControl zg, GraphPane pane, PointPairList list, LineItem curve,
            double[] xData, double[] yData, string title, string xTitle, string yTitle)
        {
            // pane and curve are value parameters, so reassigning them here does not change the
            // caller's variables; the new curve can be reached only through the pane's CurveList.
            pane = zg.GraphPane;

            //Add Grids to the background
            pane.YAxis.MajorGrid.IsVisible = true;
            pane.XAxis.MajorGrid.IsVisible = true;

            //Add title
            pane.Title.Text = title;

            //Add x and y axis name text
            pane.XAxis.Title.Text = xTitle;
            pane.YAxis.Title.Text = yTitle;

            // Appends to whatever list already holds; xData and yData are paired index by index.
            list.Add(xData, yData);

            // Each call adds another purple curve, so repeated calls without clearing the pane
            // stack curves.
            curve = pane.AddCurve("", list, Color.Purple, SymbolType.None);

            zg.GraphPane.YAxis.Scale.MaxAuto = true;
            zg.AxisChange();
            zg.Invalidate();
            zg.Refresh();
        }

        /// <summary>
        /// Returns {index, value} of the largest value after sample + offset. The start is
        /// values[0], so a later value counts only if strictly greater; if none is, index 1 and
        /// values[0] come back. Example: {1,5,3,7}, sample 0, offset 0 gives {3,7}.
        /// </summary>
        public double[] FindPeak(double[] values, int sample, int offset)
        {
            double max = values[0];

            int location = 0;

            // The scan starts at sample + 1 + offset and uses !=, so that start must not exceed
            // values.Length; equal to it, the loop does not run.
            for (int i = sample + 1 + offset; i != values.Length; i++)
            {
                // Strict comparison keeps the earliest position on ties.
                if (values[i] > max)
                {
                    max = values[i];
                    // Stored one lower and restored by the + 1 below, so the reported index is i
                    // itself.
                    location = i - 1;
                }
            }

            double[] nMaxValues = new double[] { location + 1, max };

            return nMaxValues;
        }

        /// <summary>
        /// Returns {index, value} of the smallest value in sample..sampleMax inclusive, so
        /// sampleMax must be below values.Length. If nothing is lower than values[sample], the
        /// index comes back as sample.
        /// </summary>
        public double[] FindMinimum(double[] values, int sample, int sampleMax)
        {
            // An empty array or a sample outside the array throws here.
            double min = values[sample];

            int location = sample - 1;

            for (int i = sample + 1; i <= sampleMax; i++)
            {
                // Ties keep the earliest index. Example: {4,2,2,5}, sample 0, sampleMax 3 gives
                // {1,2}.
                if (values[i] < min)
                {
                    min = values[i];
                    location = i - 1;
                }
            }

            double[] nMinValues = new double[] { location + 1, min };

            return nMinValues;
        }

        /// <summary>
        /// Walks from sample toward a threshold crossing and returns {index, value}. Downward
        /// (upperHalfMax true) it yields the last index still above HalfMaxFreq; upward it yields
        /// the first index at or below it.
        /// </summary>
        public double[] FindCrossing(double[] values, int sample, double HalfMaxFreq, bool upperHalfMax)
        {
            double currentHalfMaxformula = values[sample];

            // Stays 0 when the chosen loop never runs, such as sample 0 when walking down or
            // sample at values.Length - 1 or beyond when walking up.
            int location = 0;

            //Find upper or lower crossing of the threshold
            if (upperHalfMax)
            {
                // Index 0 is never tested; if every value from 1 to sample is above the threshold,
                // the result is index 1. Example: {0,2,6,9,7}, sample 3, threshold 4 gives {2,6}.
                for (int i = sample; i != 0; i--)
                {
                    if (values[i] > HalfMaxFreq)
                    {
                        currentHalfMaxformula = values[i];
                        location = i;
                    }
                    else
                    {
                        // Steps back to the last value above the threshold. If values[sample] is
                        // already at or below it, this reads sample + 1, which must exist.
                        currentHalfMaxformula = values[i + 1];
                        location = i + 1;
                        break;
                    }
                }
            }
            else
            {
                //check from the chosen point upwards
                for (int i = sample; i < values.Length - 1; i++)
                {
                    if (values[i] > HalfMaxFreq)
                    {
                        currentHalfMaxformula = values[i + 1];

                        location = i + 1;
                    }
                    else
                    {
                        // Here the reported point is the first value at or below the threshold,
                        // unlike the downward walk.
                        currentHalfMaxformula = values[i];
                        location = i;
                        break;
                    }
                }
            }
            double[] nUpperLowerHalfMaxValues = new double[] { location, currentHalfMaxformula };

            return nUpperLowerHalfMaxValues;

        }

    }
}
