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
    /// This class updates the Do  Auto Scale when AUTO Once button is pressed (IQ mode)
    /// </summary>
    public class DoYAutoScaleIQDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DoYAutoScaleIQDepInfo" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public DoYAutoScaleIQDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("WAV_DoYAutoScale_IQ"),
            data)
        {
        }
    }
}
