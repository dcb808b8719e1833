/*
 * Dependency nodes that derive the ACP noise bandwidth, the SEM integration bandwidth and the
 * channel power integration bandwidth from the DemodLTEBW enum through LteAdvUtils. Each names
 * "CevmModeBWDepInfo" plus a suffix as its superior and takes its own name with the same suffix,
 * so node sets with different suffixes carry distinct names. Each Adjust returns early during a
 * save/load resolve, so restored values are kept and not recomputed from the bandwidth. The SEM
 * and channel power nodes also take a second dictionary holding span settings, which they use when
 * the user edits them.
 */
using BriroDor.InstInterfaces;
using BriroDor.LteAdv;
using Common.DR;
using BriroDor.Types;


namespace BriroDor.Measurements.LteAdvCommon
{
    public class AcpMeasurementNoiseBwDepInfo : ParameterArrayDepInfo
    {
        public AcpMeasurementNoiseBwDepInfo(IDataDictionary dict, string suffixStr)
            : base(dict, "ACP Measurement Noise BW", new[] { "CevmModeBWDepInfo" + suffixStr }, "AcpMeasurementNoiseBwDepInfo" + suffixStr)
        {

        }
        public override void Adjust()
        {
            if (ResolveType == DependencyResolveType.SaveLoad)
            {
                return;
            }
            doAdjust();
        }

        private void doAdjust()
        {
            Keysight.SA.Data.IEnumParameter bw = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("DemodLTEBW");
            // The array holds two entries: index 0 gets the base-station transmission bandwidth
            // and index 1 gets the mobile one.
            Keysight.SA.Data.IFrequencyParameterArray acpMeasurementBwArray = _externalObj as Keysight.SA.Data.IFrequencyParameterArray;

            acpMeasurementBwArray[0].Value = LteAdvUtils.GetBsTransmissionBandwidth(bw);
            acpMeasurementBwArray[1].Value = LteAdvUtils.GetMsTransmissionBandwidth(bw);
        }
    }

    public class SemIntegBwDepInfo : ParameterArrayDepInfo
    {
        private IDataDictionary _semDict;

        public SemIntegBwDepInfo(IDataDictionary dict, IDataDictionary semDict, string suffixStr)
            : base(dict, "SEM Integration BW", new[] { "CevmModeBWDepInfo" + suffixStr }, "SemIntegBwDepInfo" + suffixStr)
        {
            _semDict = semDict;
        }

        /// <summary>
        /// An edit only clips the values against the span limits; it does not recompute them from
        /// the bandwidth.
        /// </summary>
        public override void FirstChange()
        {
            doClipping();
        }

        public override void Adjust()
        {
            if (ResolveType == DependencyResolveType.SaveLoad)
            {
                return;
            }
            doAdjust();
        }

        private void doAdjust()
        {
            Keysight.SA.Data.IEnumParameter bw = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("DemodLTEBW");
            // Same layout as the ACP array: index 0 is base-station bandwidth, index 1 is mobile
            // bandwidth.
            Keysight.SA.Data.IFrequencyParameterArray semIntegrationBwArray = _externalObj as Keysight.SA.Data.IFrequencyParameterArray;

            semIntegrationBwArray[0].Value = LteAdvUtils.GetBsTransmissionBandwidth(bw);
            semIntegrationBwArray[1].Value = LteAdvUtils.GetMsTransmissionBandwidth(bw);
        }

        private void doClipping()
        {
            Keysight.SA.Data.IEnumParameter bw = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("DemodLTEBW");
            double bwVal = LteAdvUtils.GetChannelSpacing(bw);
            Keysight.SA.Data.IFrequencyParameterArray semSpan = _semDict.SafeGet<Keysight.SA.Data.IFrequencyParameterArray>("ChanSpan");

            double originalLte20BW = LteAdvEntireCarrierInfo.RFBW;
            // Each side's cap is the channel spacing plus the amount by which that side's SEM span
            // exceeds LteAdvEntireCarrierInfo.RFBW; e.g. a 10 MHz spacing with a left span 5 MHz
            // above RFBW caps the left value at 15 MHz.
            double maxLeftPwrIntegBW = bwVal + (semSpan[0].Value - originalLte20BW);
            double maxRightPwrIntegBW = bwVal + (semSpan[1].Value - originalLte20BW);
            Keysight.SA.Data.IFrequencyParameterArray semIntegrationBwArray = _externalObj as Keysight.SA.Data.IFrequencyParameterArray;
            if (semIntegrationBwArray != null)
            {
                // Values are only lowered to the cap, never raised toward it.
                if (semIntegrationBwArray[0].Value > maxLeftPwrIntegBW)
                {
                    semIntegrationBwArray[0].Value = maxLeftPwrIntegBW;
                }
                if (semIntegrationBwArray[1].Value > maxRightPwrIntegBW)
                {
                    semIntegrationBwArray[1].Value = maxRightPwrIntegBW;
                }
            }
        }
    }

    public class ChpIntegBwDepInfo : DataObjDepInfo
    {
        private IDataDictionary _chpDict;

        public ChpIntegBwDepInfo(IDataDictionary dict, IDataDictionary chpDict, string suffixStr)
            : base(dict.SafeGet<Keysight.SA.Data.IFrequencyParameter>("CHP Integration BW"), dict,
            new[] { "CevmModeBWDepInfo" + suffixStr }, "ChpIntegBwDepInfo" + suffixStr)
        {
            _chpDict = chpDict;
        }

        public override void FirstChange()
        {
            Keysight.SA.Data.IBooleanParameter chpSpanManAuto = _chpDict.SafeGet<Keysight.SA.Data.IBooleanParameter>("ChpSpanAutoMan");
            // Editing the integration bandwidth switches the channel power span back to auto by
            // setting ChpSpanAutoMan to true; a value already true is left alone.
            if (chpSpanManAuto.Value == false)
            {
                chpSpanManAuto.Value = true;
            }
        }

        public override void Adjust()
        {
            if (ResolveType == DependencyResolveType.SaveLoad)
            {
                return;
            }
            doAdjust();
        }

        private void doAdjust()
        {
            Keysight.SA.Data.IEnumParameter bw = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("DemodLTEBW");
            Keysight.SA.Data.IFrequencyParameter chpBw = _externalObj as Keysight.SA.Data.IFrequencyParameter;

            // This bandwidth follows the channel spacing for the selected bandwidth, not the
            // transmission bandwidths used by the ACP and SEM nodes.
            chpBw.Value = LteAdvUtils.GetChannelSpacing(bw);
        }

        private void doClipping()
        {
            Keysight.SA.Data.IEnumParameter bw = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("DemodLTEBW");
            double bwVal = LteAdvUtils.GetChannelSpacing(bw);
            Keysight.SA.Data.IFrequencyParameter chpIntegBw = _externalObj as Keysight.SA.Data.IFrequencyParameter;
            if (chpIntegBw != null)
            {
                if (chpIntegBw.Value > bwVal)
                {
                    chpIntegBw.Value = bwVal;
                }
            }
        }
    }
}
