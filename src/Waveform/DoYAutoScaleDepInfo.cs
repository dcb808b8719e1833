using BriroDor.Instrument;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using KeysightDataObjects = Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// This class updates Do Auto Y Scale on AUTO ONCE button press (RF Env/ RF Env EVM)
    /// </summary>
    public class DoYAutoScaleDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DoYAutoScaleDepInfo" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public DoYAutoScaleDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("WAV_DoYAutoScale_RfEnv"),
            data)
        {
        }
    }
}
