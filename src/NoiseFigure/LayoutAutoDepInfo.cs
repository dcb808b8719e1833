using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Layout changes automatically based on "LayoutAuto" and "Frequency Mode" parameters.
    /// </summary>
    internal class LayoutAutoDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// first change LayoutAuto to false when Layout changes.  Only when adjust  the LayoutAuto is true,
        /// and the result follow the guideline
        ///  "Frequency Mode" --> "Layout"
        ///  SWEEP --> Graph
        ///  LIST  --> Table
        ///  FIXED --> Meter
        /// </summary>
        public LayoutAutoDepInfo(IDataDictionary info) : base(info[NameStrings.LayoutAuto])
        {
        }
    }
}
