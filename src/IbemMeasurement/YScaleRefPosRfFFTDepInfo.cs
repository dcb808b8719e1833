using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.IbemMeasurement
{
    /// <summary>
    /// Dependency resolver class for YScaleRefPos
    /// </summary>
    public class YScaleRefPosRfFFTDepInfo: DataObjDepInfo
    {
        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public YScaleRefPosRfFFTDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("YRefPosition"), data)
        { }
        #endregion
    }
}
