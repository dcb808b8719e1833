/*
 * Contract returning, for a marker index, a scatter-plot marker's SCPI X and Y values and absolute
 * X and Y positions.
 */
namespace BriroDor.Measurements.Pulse
{
    public interface IScatterPlotMarkerDataHandler
    {
        double GetScatterPlotMarkerScpiX(int index);
        double GetScatterPlotMarkerScpiY(int index);
        double GetScatterPlotMarkerAbsXPosition(int index);
        double GetScatterPlotMarkerAbsYPosition(int index);
    }
}
