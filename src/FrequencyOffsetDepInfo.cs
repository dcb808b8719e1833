/*
 * Ties the frequency offset to the user-facing center frequency. The UI center is kept at hardware
 * center plus offset, and its limits are shifted by the offset. The exception is the 1 MOhm RF
 * input, where the offset is disabled and no adjustment is made. The constructor caches the
 * offset, hardware center and UI center, stopping early if either of the first two is absent.
 * AdjustFrequencies re-resolves the UI center on each call.
 */
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;

using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class FrequencyOffsetDepInfo : DataObjDepInfo
    {
        protected IFrequencyParameter frequencyOffset;
        protected IFrequencyParameter centerFrequencyHW;
        protected IFrequencyParameter centerFrequencyUI;
        /// <summary>
        /// The starting value of 10 is replaced in the constructor by the dictionary's non-zero
        /// span minimum.
        /// </summary>
        private double m_nonZeroSpanMin = 10;

        public FrequencyOffsetDepInfo(IDataDictionary dict) :
            base(dict.SafeGet(GpsaObjKey.FrequencyOffsetString) as IParameter, dict,
            new[] { typeof(SignalInputPortDepInfo) })
        {
            this.m_nonZeroSpanMin = DepInfoUtility.GetNonZeroSpanMin(dict);
            frequencyOffset = _externalObj as IFrequencyParameter;
            if (frequencyOffset == null)
            {
                return;
            }
            centerFrequencyHW = _data.SafeGet(GpsaObjKey.CenterFrequencyString) as IFrequencyParameter;
            if (centerFrequencyHW == null)
            {
                return;
            }

            centerFrequencyUI = _data.SafeGet(GpsaObjKey.CenterFrequencyUiString) as IFrequencyParameter;
        }

        public override void FirstChange()
        {
            AdjustFrequencies();
        }

        public override void Adjust()
        {
            //Make Frequency Offset NA for E8257D_AMPT in 1M input path because PSG+UXE(E8257D_AMPT) will not be getting loop power without signal in 1M//
            _externalObj.Enabled = !_data.SafeGet<IEnumParameter>(PdString.InputPort).Value.Equals(SignalInput.RfInput1MOhm);
            // Frequencies are recomputed only when no other dependency object instigated this
            // pass.
            if (_dependencyResolver.Instigator == null)
            {
                AdjustFrequencies();
            }
        }

        protected virtual void AdjustFrequencies()
        {
            // When the UI center is a per-port set, its RF input entry is the one kept in step
            // with the offset.
            var externalFreqAxis = _data[GpsaObjKey.CenterFrequencyUiString] as FrequencySetParameter;
            if (externalFreqAxis != null)
            {
                centerFrequencyUI = externalFreqAxis.GetFreqParm(SignalInput.RfInput);
            }
            else
            {
                centerFrequencyUI = _data.SafeGet(GpsaObjKey.CenterFrequencyUiString) as IFrequencyParameter;
            }

            var dbsa = _data.SafeGet<ActiveDatabase>("ActiveDB");
            var foffset = _data.SafeGet<IFrequencyParameter>(GpsaObjKey.FrequencyOffsetString);

            if (centerFrequencyHW != null && centerFrequencyUI != null)
            {
                var iesp = _data.SafeGet<IEnumParameter>(GpsaObjKey.InputPort);
                if (!(iesp.Value.Equals(SignalInput.RfInput1MOhm)))
                {
                    // Limits are the hardware clip range from the active database, narrowed by 5
                    // at each end and shifted by the offset. Example: clip 0 to 100 with offset 20
                    // gives a UI range of 25 to 115.
                    FreqAdjUtilities.SafeSetMinMaxValue(centerFrequencyUI, (double)dbsa["RfCfHwClipMin"] + 5.0 + foffset.Value, (double)dbsa["RfCfHwClipMax"] - 5.0 + foffset.Value);
                    centerFrequencyUI.Value = centerFrequencyHW.Value + frequencyOffset.Value;
                }
            }
        }
    }
}
