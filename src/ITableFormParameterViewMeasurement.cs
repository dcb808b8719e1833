namespace BriroDor.Measurements
{
    /// <summary>
    /// Allows the host to compare 2 measurements and determine whether the settings in a measurement
    /// support an ITableFormView
    /// </summary>
    public interface ITableFormParameterViewMeasurement
    {
        /// <summary>
        /// A collection of function objects and their names - used by the remote module.
        /// </summary>
        ParameterSCPICommandTable ParameterSCPICommandTable { get; }
    }
}
