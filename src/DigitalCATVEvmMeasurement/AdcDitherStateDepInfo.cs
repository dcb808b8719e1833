/*
 * Builds the digital CATV ADC dither dependency node by handing the shared dither base the
 * AdcDitherState flag, the SetupInfoBw frequency, the IFGain flag and the instrument input port,
 * with the IF bandwidth, IF gain and signal input port nodes as its superiors.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Utils;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        /// <summary>
        /// Initializes a new instance of the AdcDitherStateDepInfo class.
        /// </summary>
        public AdcDitherStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("AdcDitherState"),
                data, false, null, data.SafeGet<IFrequencyParameter>("SetupInfoBw"), 
                data.SafeGet<IBooleanParameter>("IFGain"),
                IoUtils.InputPort, new Type[] 
                {typeof(IfBwDepInfo), typeof(IfGainStateDepInfo), 
                typeof(SignalInputPortDepInfo)})
        {
        }
    }
}
