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
    /// This class calculates the YScaleRefPos IQ Mode dependencies
    /// </summary>
    public class YScaleRefPosIQDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="YScaleRefPosIQDepInfo" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public YScaleRefPosIQDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("WAV_YRefPosition_IQ"),
            data)
        {
        }
    }
}
