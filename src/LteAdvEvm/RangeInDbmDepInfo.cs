/*
 * Keeps the range in dBm, and the attenuation, preamp and IF gain settings, on entries of the
 * legacy-LTE auto-ranging table. When the user sets the range, it is marked touched, the
 * pre-adjust attenuation is reset to Uninitialized, and the settings are snapped to the table.
 * Later changes to the carrier reference frequency or the carrier offsets (its superiors) snap the
 * settings again only while the range is still marked touched. RangeInDbmTouchedDepInfo clears
 * that mark once the pre-adjust attenuation leaves Uninitialized.
 */
using System;

using Keysight.SA.Data;
using BriroDor.Vsa;
using BriroDor.Measurements;
using BriroDor.Measurements.VSA;
using Agilent.TMFramework.DataVisualization;
using Agilent.Vsa.Measurement;
using BriroDor.Instrument.Shared;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class RangeInDbmDepInfo : DataObjDepInfo
    {
        public RangeInDbmDepInfo(IDataDictionary data, MeasurementOperation.AutoRangingLegacyLte rangingExpert)
            : base(data.SafeGet<IAmplitudeParameter>("RangeInDbm"), data, _superiors)
        {
            m_autoRangeLegacyLte = rangingExpert;

            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // FirstChange can run for other reasons, so this branch acts only when this node
            // itself instigated the change.
            if (_dependencyResolver.Instigator is RangeInDbmDepInfo)
            {
                IBooleanParameter RangeTouched = _data.SafeGet<IBooleanParameter>("IsRangeInDbmTouched");
                RangeTouched.Value = true;
                // This must come before AdjustAtten, which writes hardware settings only in the
                // Uninitialized state.
                _data.SafeGet<IEnumParameter>("Pre-Adjust Atten").Value = BriroDor.Types.PreAdjustAttenMethod.Uninitialized;
                AdjustAtten();
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            if ((_dependencyResolver.Instigator is LteAdvEvmCommon.ComponentCarrierFreqOffsetArrayDepInfo)
               || (_dependencyResolver.Instigator is LteAdvCommon.CarrierRefFrequencyDepInfo))
            {
                // Updates the range to the nearest one when frequency changed.
                if (_data.SafeGetValue<bool>("IsRangeInDbmTouched"))
                {
                    AdjustAtten();
                }
            }
        }

        /// <summary>
        /// Auto-adjust the attenuations base on the range table.
        /// </summary>
        private void AdjustAtten()
        {
            double range = _data.SafeGetValue<double>("RangeInDbm");
            double rfskFreq = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
            IFrequencyParameterArray ccOffsetFreqs = _data.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");
            // The lookup uses the first carrier's frequency. Example: a reference of 1 GHz with an
            // offset of -10 MHz gives 990 MHz.
            double freq = rfskFreq + ccOffsetFreqs[0].Value;
            var attenInfo = m_autoRangeLegacyLte.FindNearest(range, freq);
            // With no table entry, the range stays as entered and no hardware setting is changed.
            if (attenInfo == null)
                return;

            // The range is written only when it differs from the entry, so an already matching
            // range is not written again.
            if (!Agilent.Vsa.Util.MathUtil.IsDoubleEqual(_data.SafeGetValue<double>("RangeInDbm"), attenInfo.Range))
            {
                _data.SafeGet<IAmplitudeParameter>("RangeInDbm").Value = attenInfo.Range;
            }

            IEnumParameter preAdjustAtten = _data.SafeGet<IEnumParameter>("Pre-Adjust Atten");

            // The state check and the five writes run under the shared DataObject.SyncRoot lock,
            // so they apply as one group with respect to any other code holding that lock.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                if ((BriroDor.Types.PreAdjustAttenMethod)preAdjustAtten.Value == BriroDor.Types.PreAdjustAttenMethod.Uninitialized)
                {
                    // Electrical attenuation is forced to 0; the mechanical attenuation, preamp
                    // state, preamp band and IF gain come from the table entry.
                    _data.SafeGet<IDoubleParameter>("Electrical Atten").Value = 0;
                    _data.SafeGet<IDoubleParameter>("Mechanical Atten").Value = attenInfo.MAttenuation;
                    _data.SafeGet<IBooleanParameter>("Internal Preamp").Value = attenInfo.IsPreampOn;
                    _data.SafeGet<IEnumParameter>("Internal Preamp Band").Value = attenInfo.PreampBand;
                    _data.SafeGet<IRelativeAmplitudeParameter>(LteAdvEvmNameStrings.IfGainValue).Value = attenInfo.IfGain;

                }
            }
        }
        #region Data members

        /// <summary>
        /// Supplies FindNearest, which is used to map a range and a frequency to an attenuation
        /// entry.
        /// </summary>
        private MeasurementOperation.AutoRangingLegacyLte m_autoRangeLegacyLte;

        static Type[] _superiors =
            new Type[] { typeof(LteAdvEvmCommon.ComponentCarrierFreqOffsetArrayDepInfo), typeof(LteAdvCommon.CarrierRefFrequencyDepInfo) };

        #endregion
    }
}
