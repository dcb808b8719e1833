/*
 * On the first change of RatioMode, sets the display suffix of all four ratio readouts: "%" in
 * Linear mode and "dB" otherwise. This matches the percentages and log values the conversion
 * handler writes into those readouts.
 */
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Audio
{
    public class RatioModeDepInfo : AudioDepInfo
    {
        public RatioModeDepInfo(IDataDictionary data)
            : base(data, "RatioMode")
        {

        }

        public override void FirstChange()
        {
            if (_ratioMode.Value == EnumLogLin.Linear)
            {
                _audioRatioFreq.FormattedValueSuffix = "%";
                _audioRatioLevel.FormattedValueSuffix = "%";
                _audioRatioDist.FormattedValueSuffix = "%";
                _audioRatioSinad.FormattedValueSuffix = "%";
            }
            else
            {
                _audioRatioFreq.FormattedValueSuffix = "dB";
                _audioRatioLevel.FormattedValueSuffix = "dB";
                _audioRatioDist.FormattedValueSuffix = "dB";
                _audioRatioSinad.FormattedValueSuffix = "dB";
            }
        }
    }
}
