/*
 * Builds the ADC dither state node from named parameters in the data dictionary. The dither
 * boolean is its own value. The InfoBw frequency, the IFGain boolean and the input port go to the
 * base class, whose matching dependency types are listed as superiors.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using NameStrings = BriroDor.Measurements.QpskEvm.NameStrings;

namespace BriroDor.Measurements.QpskEvm
{
    public class QpskEvmAdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        public QpskEvmAdcDitherStateDepInfo(IDataDictionary data) : 
            base
            (
            data.SafeGet<IBooleanParameter>(NameStrings.AdcDitherState),
            data,
            false, 
            null, 
            data.SafeGet<IFrequencyParameter>("InfoBw"),
            data.SafeGet<IBooleanParameter>("IFGain"),
            IoUtils.InputPort,
            new []
            {
                typeof (InfoBwDepInfo),
                typeof (IfGainStateDepInfo),
                typeof (SignalInputPortDepInfo)
            }
            )
        {
        }
    }
}
