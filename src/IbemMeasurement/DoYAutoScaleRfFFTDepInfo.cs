using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.IbemMeasurement
{
    /// <summary>
    /// Dependency resolver class for Y-axis auto-scale for FFT window.
    /// </summary>
    public class DoYAutoScaleRfFFTDepInfo: DataObjDepInfo
    {
        #region Constructors
        /// <summary>
        /// Holds only the flag that requests an auto-scale; the scale resolvers read it and list
        /// this type as a superior.
        /// </summary>
        public DoYAutoScaleRfFFTDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("DoYAutoScale_FFT"), data)
        {
        }
        #endregion

        #region Property

        #endregion
    }
}
