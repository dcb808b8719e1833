using System.ComponentModel.Design;
using System.Collections.Generic;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Allows the host to compare 2 measurements and determine whether the settings in a measurement
    /// support an ITableFormView
    /// </summary>
    public interface ITableFormResultViewMeasurement
    {
        /// <summary>
        /// Row definitions grouped by category, which the table-form view enumerates.
        /// </summary>
        IEnumerable<ICategory> RowDefinitions { get; }
    }
}
