using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.EtcTiming.DepInfos
{
    ///<summary>
    ///dependency infor for the Center Frequency object.
    ///</summary>
    public class CenterFrequencyDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Watches the "Center Frequency" setting; a change both marks results dirty and restarts
        /// the measurement.
        /// </summary>
        public CenterFrequencyDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Center Frequency"), data)
        {
        }
    }
}
