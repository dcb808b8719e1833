using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    /// <summary>
    /// This dependency info tracks the scale per division parameter
    /// </summary>
    public class ScalePerDivDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Carries no adjust logic; it exists so that grid classes can name scale per division as a
        /// superior.
        /// </summary>
        public ScalePerDivDepInfo(IDataDictionary data) : base(data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.ScalePerDivison), data)
        {
        }

    }
}
