/*
 * Wraps a Windows Forms Chart that is supplied through SetChartDiagramm and must be assigned
 * before any method runs. ChartMakeSection rebuilds the series list, one series per legend entry.
 * ChartAufbauu or ChartAufbauen then style the first chart area and the first four series, and
 * clear their points. ChartBindung fills one series at a time afterwards. Both styling methods
 * index series 0 to 3, so at least four series must exist by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace ChartDiagramm
{
    public class ChartDiagr
    {
        /// <summary>
        /// The chart every method works on; it stays null until the setter assigns it.
        /// </summary>
        private Chart chartDiagramm;
        public Chart SetChartDiagramm { get => chartDiagramm; set => chartDiagramm = value; }

       /// <summary>
       /// Replaces every existing series with a new one per legend entry, in array order, so series
       /// i shows legend[i]. An empty array leaves the chart with no series, and the styling
       /// methods then fail on their first index.
       /// </summary>
       public void ChartMakeSection(String []  legend)
        {
            chartDiagramm.Series.Clear();
            
            for(int i=0; i<legend.Length;i++)
            {
                Series legendSeries = new Series();
                legendSeries.LegendText = legend[i];
                chartDiagramm.Series.Add(legendSeries);
            }
           
        }

        public void ChartAufbauu(Boolean balkenDiagramm, Boolean dreidimensional, Boolean keinHintergrund, Boolean quartal, Boolean[] visibleInLegend, int minorGridInvterval, int axisXmax, int axisX2min, Boolean startFromZero)
        {
       
           
            // Only the first four series get a type here; any further series keep their current
            // type.
            if (balkenDiagramm == false)
            {
                 chartDiagramm.Series[0].ChartType = SeriesChartType.Line;
                 chartDiagramm.Series[1].ChartType = SeriesChartType.Line;
                 chartDiagramm.Series[2].ChartType = SeriesChartType.Line;
                 chartDiagramm.Series[3].ChartType = SeriesChartType.Line;
            }
            else
            {
               chartDiagramm.Series[0].ChartType = SeriesChartType.Column;
                chartDiagramm.Series[1].ChartType = SeriesChartType.Column;
                chartDiagramm.Series[2].ChartType = SeriesChartType.Column;
                chartDiagramm.Series[3].ChartType = SeriesChartType.Column;
            }

           

            if (dreidimensional == true)
            {
                chartDiagramm.ChartAreas[0].Area3DStyle.Enable3D = true;
            }
            else
            {
              chartDiagramm.ChartAreas[0].Area3DStyle.Enable3D = false;
            }

            if (keinHintergrund == true)
            {
                chartDiagramm.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                chartDiagramm.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
                chartDiagramm.ChartAreas[0].AxisX.MinorGrid.Enabled = false;
                chartDiagramm.ChartAreas[0].AxisY.MinorGrid.Enabled = false;
            }
            else
            {
                chartDiagramm.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
                chartDiagramm.ChartAreas[0].AxisY.MajorGrid.Enabled = true;
                chartDiagramm.ChartAreas[0].AxisX.MinorGrid.Enabled = true;
                chartDiagramm.ChartAreas[0].AxisY.MinorGrid.Enabled = true;
            }
            chartDiagramm.ChartAreas[0].AxisX.MinorGrid.Interval = (double) minorGridInvterval;
            chartDiagramm.ChartAreas[0].AxisX.Maximum = axisXmax;
            chartDiagramm.ChartAreas[0].AxisX.IsStartedFromZero = startFromZero;
            // An X interval of 1 puts a label at each whole position, while the minor grid spacing
            // comes from the caller.
            chartDiagramm.ChartAreas[0].AxisX.Interval = 1;

            chartDiagramm.ChartAreas[0].AxisX2.Minimum = axisX2min;

            // All points are cleared here, so data must be bound with ChartBindung after this
            // call, not before it.
            for(int i =0; i < chartDiagramm.Series.Count;i++)
            {
                chartDiagramm.Series[i].Points.Clear();
            }
           
           

           
            // Flags are matched to series by index. A longer array than the series count throws,
            // and a shorter one leaves the remaining series unchanged.
            for (int i = 0; i< visibleInLegend.Count();i++)
            {
                chartDiagramm.Series[i].IsVisibleInLegend = visibleInLegend[i];
            }
          
}
        /// <summary>
        /// DataBindXY replaces the points of series i with pairs from the two lists. For example, x
        /// {"A","B"} with y {3,7} gives two points labelled A and B with heights 3 and 7. i must be
        /// a valid series index.
        /// </summary>
        public void ChartBindung(int i, List<string> xValues, List<int> yValues)
        {
           chartDiagramm.Series[i].Points.DataBindXY(xValues, yValues);
        }

    /// <summary>
    /// Applies a fixed layout with four column series in 2D and all grids on. The axis settings
    /// match ChartAufbauu with minor grid 5, X maximum 5, X2 minimum 1 and start from zero. Legend
    /// visibility is set only for series 2 and 3, so series 0 and 1 keep their earlier setting.
    /// </summary>
    public void ChartAufbauen(int jahr)
    {

            chartDiagramm.Series[0].ChartType = SeriesChartType.Column;
            chartDiagramm.Series[1].ChartType = SeriesChartType.Column;
            chartDiagramm.Series[2].ChartType = SeriesChartType.Column;
            chartDiagramm.Series[3].ChartType = SeriesChartType.Column;


            chartDiagramm.ChartAreas[0].Area3DStyle.Enable3D = false;

            chartDiagramm.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
            chartDiagramm.ChartAreas[0].AxisY.MajorGrid.Enabled = true;
            chartDiagramm.ChartAreas[0].AxisX.MinorGrid.Enabled = true;
            chartDiagramm.ChartAreas[0].AxisY.MinorGrid.Enabled = true;
            chartDiagramm.ChartAreas[0].AxisX.MinorGrid.Interval = 5;
            chartDiagramm.ChartAreas[0].AxisX.Maximum = 5;
            chartDiagramm.ChartAreas[0].AxisX.Interval = 1;
            chartDiagramm.ChartAreas[0].AxisX.IsStartedFromZero = true;

            chartDiagramm.ChartAreas[0].AxisX2.Minimum = 1;

            chartDiagramm.Series[0].Points.Clear();
            chartDiagramm.Series[1].Points.Clear();
            chartDiagramm.Series[2].Points.Clear();
            chartDiagramm.Series[3].Points.Clear();

            chartDiagramm.Series[2].IsVisibleInLegend = true;
            chartDiagramm.Series[3].IsVisibleInLegend = true;

            // Series 0 gets columns of 100, 200, 300 and 400 for the four quarter labels, while
            // series 1 to 3 stay empty after the clears above.
            List<int> yValues = new List<int> { 100, 200, 300, 400 }; ;
            List<string> xValues = new List<string> { "1-Quart", "2.Quart", "3.Quart", "4.Quart" };

            chartDiagramm.Series[0].Points.DataBindXY(xValues, yValues);
        }
        }
}
