using System.ComponentModel;

namespace BriroDor.Measurements.TdPvT
{
    /// <summary>
    /// Define StateString names for this class
    /// </summary>
    [DesignerCategory("")] // don't show this class in designer views.
    public class NameStringAvg
    {
        /// <summary>
        /// Average Type.
        /// </summary>
        public const string AverageType = "Average Type PvT";
    }
}
