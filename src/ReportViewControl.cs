/*
 * Lays out a read-only memo, 160 pixels tall, above a ZedGraph chart that fills the rest of the
 * control. Both are public fields, so code outside can set the text and draw the chart.
 */
using System.Windows.Forms;

namespace DataAcquisition
{
    /// <summary>
    /// Report shown in a dialog: a text memo above a chart.
    /// </summary>
    public class ReportViewControl : UserControl
    {
        public DevExpress.XtraEditors.MemoEdit ReportMemo;
        public ZedGraph.ZedGraphControl Chart;

        public ReportViewControl()
        {
            this.ReportMemo = new DevExpress.XtraEditors.MemoEdit();
            this.Chart = new ZedGraph.ZedGraphControl();
            this.SuspendLayout();
            this.ReportMemo.Dock = DockStyle.Top;
            this.ReportMemo.Name = "ReportMemo";
            this.ReportMemo.ReadOnly = true;
            this.ReportMemo.Size = new System.Drawing.Size(640, 160);
            this.Chart.Dock = DockStyle.Fill;
            this.Chart.Name = "Chart";
            // The chart is added before the memo on purpose. WinForms docks the last-added control
            // first, so the Top memo takes its strip and the Fill chart gets the space that is
            // left.
            this.Controls.Add(this.Chart);
            this.Controls.Add(this.ReportMemo);
            this.Name = "ReportViewControl";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);
        }
    }
}
