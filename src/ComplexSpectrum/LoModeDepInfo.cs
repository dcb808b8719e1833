using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Handle the dependency of the LO mode.
    /// </summary>
    public class LoModeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// constructor for Lo mode dependency info
        /// </summary>
        /// <param name="data">Datadictionary.</param>
        public LoModeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(HMD.LoMode), data)
        {
        }
    }
}
