/*
 * Marshals the workers' updates to progress bars, labels, text boxes, buttons, a list box and
 * charts onto the thread that owns each control. Each helper checks InvokeRequired and, when off
 * that thread, calls itself again through Control.Invoke, which blocks the worker until the UI
 * thread has run it. The chart helpers share the fields chart_min, chart_max, chart_color and
 * chart_line. ManageChart or ManageChartStaticImage replaces every series with the one signal
 * series, the marker helpers then add black two-point series after it, and ManageChartClear trims
 * the chart back to that first series.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace ToolConnect
{
    public partial class RawData : Form
    {
        // The workers run off the UI thread, so each helper that they call goes back to the
        // control's own thread through Invoke.
        private delegate void ChartDataHandler(Chart chart, double[] x, double[] y, double min, double max);

        /// <summary>
        /// The percent must lie within the bar's Minimum to Maximum range (0 to 100 unless
        /// changed), since ProgressBar.Value throws ArgumentOutOfRangeException outside it.
        /// </summary>
        private void updateProgressbar(int percent, ProgressBar bar)
        {
            if (bar.InvokeRequired)
                bar.Invoke(new Action<int, ProgressBar>(updateProgressbar), percent, bar);
            else
                bar.Value = percent;
        }

        private void upLabel(Label label, bool visible, string text)
        {
            if (label.InvokeRequired)
                label.Invoke(new Action<Label, bool, string>(upLabel), label, visible, text);
            else
            {
                label.Text = text;
                label.Visible = visible;
            }
        }

        private void updatetextbox(string text, TextBox box)
        {
            if (box.InvokeRequired)
                box.Invoke(new Action<string, TextBox>(updatetextbox), text, box);
            else
                box.Text = text;
        }

        private void updatetextboxstate(string text, TextBox box, bool visible)
        {
            if (box.InvokeRequired)
                box.Invoke(new Action<string, TextBox, bool>(updatetextboxstate), text, box, visible);
            else
            {
                box.Text = text;
                box.Visible = visible;
            }
        }

        private void upButton(Button button, bool enabled)
        {
            if (button.InvokeRequired)
                button.Invoke(new Action<Button, bool>(upButton), button, enabled);
            else
                button.Enabled = enabled;
        }

        private void upButtonState(Button button, bool state)
        {
            if (button.InvokeRequired)
                button.Invoke(new Action<Button, bool>(upButtonState), button, state);
            else
            {
                // Unlike upButton, this shows and enables together, or hides and disables
                // together.
                button.Visible = state;
                button.Enabled = state;
            }
        }

        private void Upprogressbar_marquee(ProgressBar bar, bool on)
        {
            if (bar.InvokeRequired)
                bar.Invoke(new Action<ProgressBar, bool>(Upprogressbar_marquee), bar, on);
            else if (on)
                bar.Style = ProgressBarStyle.Marquee;
            else
            {
                // Turning the marquee off also fills the bar to Maximum, so the finished task
                // shows as a full bar.
                bar.Style = ProgressBarStyle.Blocks;
                bar.Value = bar.Maximum;
            }
        }

        private void updatelist(ListBox list, int[] items, bool visible)
        {
            if (list.InvokeRequired)
                list.Invoke(new Action<ListBox, int[], bool>(updatelist), list, items, visible);
            else
            {
                // Clearing first makes the list hold exactly the given items in their order; they
                // are stored as boxed ints, which get_list_value reads back as text.
                list.Items.Clear();
                foreach (int item in items)
                    list.Items.Add(item);
                list.Visible = visible;
            }
        }

        private string get_list_value(ListBox list)
        {
            if (list.InvokeRequired)
                return (string)list.Invoke(new Func<ListBox, string>(get_list_value), list);
            // Invoke returns the string as object, hence the cast above; with nothing selected the
            // result is the empty string, not null.
            return list.SelectedItem == null ? "" : list.SelectedItem.ToString();
        }

        private void upChart(Chart chart, bool visible)
        {
            if (chart.InvokeRequired)
                chart.Invoke(new Action<Chart, bool>(upChart), chart, visible);
            else
                chart.Visible = visible;
        }

        /// <summary>
        /// Shows the chart with y over x as its one series, X from min to max and Y from
        /// chart_min to chart_max.
        /// </summary>
        private void ManageChart(Chart chart, double[] x, double[] y, double min, double max)
        {
            if (chart.InvokeRequired)
                chart.Invoke(new ChartDataHandler(ManageChart), chart, x, y, min, max);
            else
            {
                // The Y range comes from chart_min and chart_max, which must be set beforehand;
                // ManageChartStaticImage sets only X, so later playback frames keep this Y range.
                chart.ChartAreas[0].AxisY.Minimum = chart_min;
                chart.ChartAreas[0].AxisY.Maximum = chart_max;
                ManageChartStaticImage(chart, x, y, min, max);
            }
        }

        /// <summary>
        /// One frame of playback: the signal drawn as ManageChart draws it, keeping the Y limits
        /// that were set before.
        /// </summary>
        private void ManageChartStaticImage(Chart chart, double[] x, double[] y, double min, double max)
        {
            if (chart.InvokeRequired)
                chart.Invoke(new ChartDataHandler(ManageChartStaticImage), chart, x, y, min, max);
            else
            {
                chart.Visible = true;
                // Clearing removes the earlier signal and any markers, so the new RawData series
                // is the only one and its name cannot clash.
                chart.Series.Clear();
                Series signal = chart.Series.Add("RawData");
                signal.ChartType = SeriesChartType.Line;
                signal.Color = chart_color;
                signal.BorderWidth = chart_line;
                chart.ChartAreas[0].AxisX.Minimum = min;
                chart.ChartAreas[0].AxisX.Maximum = max;
                // x and y are read in pairs up to x.Length, so y must be at least as long as x;
                // the X axis shows min to max whatever span the points cover.
                for (int i = 0; i < x.Length; i++)
                    signal.Points.AddXY(x[i], y[i]);
                chart.Update();
            }
        }

        private void ManageChartSetDataLimits(Chart chart, double max)
        {
            if (chart.InvokeRequired)
                chart.Invoke(new Action<Chart, double>(ManageChartSetDataLimits), chart, max);
            else
            {
                // Symmetric about zero: max 150 gives a Y range of -150 to 150.
                chart.ChartAreas[0].AxisY.Minimum = -max;
                chart.ChartAreas[0].AxisY.Maximum = max;
            }
        }

        /// <summary>
        /// Removes the markers of an earlier threshold view; the signal is the first series.
        /// </summary>
        private void ManageChartClear(Chart chart)
        {
            if (chart.InvokeRequired)
                chart.Invoke(new Action<Chart>(ManageChartClear), chart);
            else
                while (chart.Series.Count > 1)
                    chart.Series.RemoveAt(chart.Series.Count - 1);
        }

        /// <summary>
        /// A vertical marker at x (ms) across the Y range.
        /// </summary>
        private void ManageChart_threshold(Chart chart, double x)
        {
            if (chart.InvokeRequired)
                chart.Invoke(new Action<Chart, double>(ManageChart_threshold), chart, x);
            else
            {
                Axis y = chart.ChartAreas[0].AxisY;
                // The marker spans the Y limits as they stand, so ManageChart or
                // ManageChartSetDataLimits must have set them first for it to cross the plot.
                addMarker(chart, x, y.Minimum, x, y.Maximum);
            }
        }

        /// <summary>
        /// Horizontal markers at +threshold and -threshold across the X range.
        /// </summary>
        private void ManageChart_thresholdLevel(Chart chart, double threshold)
        {
            if (chart.InvokeRequired)
                chart.Invoke(new Action<Chart, double>(ManageChart_thresholdLevel), chart, threshold);
            else
            {
                Axis x = chart.ChartAreas[0].AxisX;
                // Both lines span the X limits that ManageChartStaticImage set; a threshold of 40
                // gives lines at 40 and -40.
                addMarker(chart, x.Minimum, threshold, x.Maximum, threshold);
                addMarker(chart, x.Minimum, -threshold, x.Maximum, -threshold);
            }
        }

        /// <summary>
        /// Runs only on the chart's thread: it is called solely from the UI-thread branches of the
        /// two marker helpers and does no Invoke of its own.
        /// </summary>
        private void addMarker(Chart chart, double x1, double y1, double x2, double y2)
        {
            // The name uses the series count, which grows with each marker: after ManageChartClear
            // leaves the signal alone, the markers become Marker1, Marker2 and Marker3, so their
            // names stay distinct.
            Series marker = chart.Series.Add("Marker" + chart.Series.Count);
            marker.ChartType = SeriesChartType.Line;
            marker.Color = Color.Black;
            marker.BorderWidth = chart_line;
            marker.Points.AddXY(x1, y1);
            marker.Points.AddXY(x2, y2);
            chart.Update();
        }
    }
}
