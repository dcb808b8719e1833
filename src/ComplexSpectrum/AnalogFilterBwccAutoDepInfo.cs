using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Handle the dependency between AnalogFilterBwccState and AnalogFilterBwcc
    /// </summary>
    public class AnalogFilterBwccAutoDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// constructor for analog filter bwcc auto dependency info
        /// </summary>
        /// <param name="data">Datadictionary</param>
        public AnalogFilterBwccAutoDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(CE.Acq.AnalogFilterBwccAutoTag), data)
        {

        }
    }
}
