namespace BriroDor.Measurements.LogPlot
{
    /// <summary>Log Plot measurement services.</summary>
    public interface ILogPlotMeasurement
    {
        /// <summary>Tells whether cancellation can be done against the given reference trace.</summary>
        bool IsCancellationDoable(LogPlotListValue refTrace);
    }
}
