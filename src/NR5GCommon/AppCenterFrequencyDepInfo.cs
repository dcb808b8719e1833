/*
 * Derives the Center Frequency parameter as CarrierRefFreq plus CenterFreqOffset, and holds the
 * CenterFrequencyAuto flag as a separate node. AppCenterFrequencyDepInfo passes the carrier
 * reference, offset, auto and carrier-count nodes to the base as superiors, looks up those
 * parameters once in its constructor, and recomputes the center frequency in Adjust.
 * CenterFrequencyOffsetDepInfo derives the offset back from the center frequency, which keeps the
 * two values consistent.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.NR5GCommon
{
    public class AppCenterFrequencyDepInfo : DataObjDepInfo
    {
        private static Type[] _superiours = new Type[4]{ typeof(CarrierRefFrequencyDepInfo)
                                                       , typeof(CenterFrequencyOffsetDepInfo)
                                                       , typeof(CenterFrequencyAutoDepInfo)
                                                       , typeof(NumberOfComponentCarriersDepInfo) };
        private IFrequencyParameter _centerFreqOffset;
        private IBooleanParameter _centerFrequencyAuto;
        private IFrequencyParameter _carrierRefFreq;
        private IIntParameter _numComponentCarriers;

        public AppCenterFrequencyDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameter>("Center Frequency"), dict, _superiours)
        {
            _centerFreqOffset = _data.SafeGet<IFrequencyParameter>("CenterFreqOffset");
            _centerFrequencyAuto = _data.SafeGet<IBooleanParameter>("CenterFrequencyAuto");
            _carrierRefFreq = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
            _numComponentCarriers = _data.SafeGet<IIntParameter>("NumComponentCarriers");
        }

        /// <summary>
        /// Auto is cleared when more than one carrier is configured or the offset is non-zero. With
        /// auto on, 2 carriers and offset 0, auto becomes false. With 1 carrier and offset 0, it
        /// stays on.
        /// </summary>
        public override void FirstChange()
        {
            if (_centerFrequencyAuto != null
            &&  _centerFrequencyAuto.Value
            &&  (_numComponentCarriers.Value > 1 || _centerFreqOffset.Value != 0))
            {
                // Do not allows auto in multi Component-Carriers mode.
                _centerFrequencyAuto.Value = false;
            }
        }

        public override void Adjust()
        {
            // In auto mode the center frequency always follows the sum. For example, a 1 GHz
            // reference and a 10 MHz offset give 1.01 GHz.
            if (_centerFrequencyAuto.Value)// auto
            {
                this.ExternalObject.Value = _carrierRefFreq.Value + _centerFreqOffset.Value;
            }
            else if (!(_dependencyResolver.Instigator is CarrierRefFrequencyDepInfo))// manual
            {
                // In manual mode the sum is written only when the change did not come from the
                // carrier reference. When it did, the center frequency keeps its value and
                // CenterFrequencyOffsetDepInfo derives the offset as center minus reference.
                this.ExternalObject.Value = _carrierRefFreq.Value + _centerFreqOffset.Value;
            }
        }
    }

    /// <summary>
    /// Wraps the CenterFrequencyAuto flag with no superiors or overrides, so other nodes can name
    /// it as a superior.
    /// </summary>
    public class CenterFrequencyAutoDepInfo : DataObjDepInfo
    {
        public CenterFrequencyAutoDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameter>("CenterFrequencyAuto"))
        {
        }
    }
}
