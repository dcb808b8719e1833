/*
 * Wraps the EqualizerResetFlag boolean as a dependency node and also keeps the EqualizerFlag
 * on/off parameter and the owning measurement supplied by the caller.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class EqualizerResetStateDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_equalizerResetState;
        private IBooleanParameter m_equalizerOnOff;
        /// <summary>
        /// Owning measurement, given by the caller and stored as is.
        /// </summary>
        private DigitalCATVEvmMeasurement m_theMeas;

        public EqualizerResetStateDepInfo(IDataDictionary data, DigitalCATVEvmMeasurement theMeas)
            : base(data.SafeGet<IBooleanParameter>("EqualizerResetFlag"), data)
        {
            m_theMeas = theMeas;
            m_equalizerResetState = data.SafeGet<IBooleanParameter>("EqualizerResetFlag");
            m_equalizerOnOff = data.SafeGet<IBooleanParameter>("EqualizerFlag");
        }
    }
}
