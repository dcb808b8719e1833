/*
 * Recomputes the measurement span from the offset table of the selected radio device, BTS or MS.
 * The span starts at the RF bandwidth, half on each side of the RF bandwidth centre. For one-slot
 * allocation or the across-carriers region, each enabled offset can widen the lower side, measured
 * from the lowest carrier, or the upper side, measured from the highest carrier. Adjust then
 * writes the lower-side extent, the total span (twice the wider side) and the upper-side span.
 * Superiors from both devices are registered, so changes coming from the device that is not
 * selected are filtered out.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using static BriroDor.MAC.Sem;
using BriroDor.Measurements.Msr;
using ResolveType = BriroDor.Types.DependencyResolveType;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// DataObjDepInfo to adjust Span, according Offset, Fb and Reference Ch infomation.
    /// </summary>
    public class MsrSemVariousSpanChangeDepInfo:DataObjDepInfo
    {
		/// <summary>
		/// Chooses which offset arrays drive the span; any value other than Bts takes the MS arrays
		/// and slot 1 of OffsetFreqDefineArray.
		/// </summary>
		private IEnumParameter<RadioDevice> m_radioDevice;

        /// <summary>
        /// Manages the "Span" parameter and reads the radio device after the base constructor has
        /// set _data.
        /// </summary>
        public MsrSemVariousSpanChangeDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IParameter>("Span"), dic, VariousSpanChangeDepInfoSuperiors, "TotalSpanDepInfo")
        {
            m_radioDevice = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
        }

        /// <summary>
        /// calculate Span according Offset, Fb and Reference Ch infomation.
        /// </summary>
        public override void Adjust()
        {
            // For an up-level notification, a change coming from the offset or reference-channel
            // rules of the device that is not selected leaves all three outputs untouched, because
            // those settings do not affect the current span.
            if (ResolveType.HasFlag(ResolveType.Uplevelotification))
            {
                // With no instigator the filter is skipped and a full recalculation runs.
                if (_dependencyResolver.Instigator != null)
                {
                    string name = _dependencyResolver.Instigator.Name;
                    if (((m_radioDevice.Value == RadioDevice.Bts) &&
                        (name == MsrSemTotalSpanDepInfo.OffsetStopFrequencyDepInfo_MS ||
                        name == MsrSemTotalSpanDepInfo.OffsetStateDepInfo_MS ||
                        name == MsrSemTotalSpanDepInfo.OffsetSideDepInfo_MS ||
                        name == MsrSemTotalSpanDepInfo.OffsetResBwListParamArrayDepInfo_MS ||
                        name == MsrSemTotalSpanDepInfo.OffsetMeasBwDepInfo_MS ||
                        name == MsrSemTotalSpanDepInfo.AcquisitionSpanDepInfo_MsRefCh)) ||
						((m_radioDevice.Value == RadioDevice.Ms) &&
                        (name == MsrSemTotalSpanDepInfo.OffsetStopFrequencyDepInfo_BTS ||
                        name == MsrSemTotalSpanDepInfo.OffsetStateDepInfo_BTS ||
                        name == MsrSemTotalSpanDepInfo.OffsetSideDepInfo_BTS ||
                        name == MsrSemTotalSpanDepInfo.OffsetResBwListParamArrayDepInfo_BTS ||
                        name == MsrSemTotalSpanDepInfo.OffsetMeasBwDepInfo_BTS ||
                        name == MsrSemTotalSpanDepInfo.AcquisitionSpanDepInfo_BtsRefCh)))
                    {
                        return;
                    }
                }
            }

            // Both sides begin at half the RF bandwidth, for example 20 MHz gives 10 MHz per side,
            // so with no wider offset the span equals the RF bandwidth.
            double rfBWCenterFrequency = MsrEntireCarrierInfo.RFBWCenterFrequency;
            double rfBW = MsrEntireCarrierInfo.RFBW;
            double MaxStopBW = rfBW / 2;
            double MaxActiveStopFreqInLowerSide = MaxStopBW;

            CarrierAllocationType carrierAllocation = (CarrierAllocationType)_data.SafeGet<IEnumParameter>(Msr.Constants.Name.CarrierAllocation).Value;
            InterferenceRegionType interferenceRegionType = (InterferenceRegionType)_data.SafeGet<IEnumParameter>(Msr.Constants.Name.NonContiguousMeasRegion).Value;

            // In any other allocation or region, offsets are ignored and both sides stay at half
            // the RF bandwidth.
            if (carrierAllocation == CarrierAllocationType.OneSlot || interferenceRegionType == InterferenceRegionType.AcrossCarriers)
            {
                int lowerCarrierIndex = MsrEntireCarrierInfo.LowerCarrierIndex;
                int upperCarrierIndex = MsrEntireCarrierInfo.UpperCarrierIndex;

                IDoubleParameterArray offsetStopFrequencyRaArray;
                IBooleanParameterArray offsetStateRaArray;
                IEnumParameterArray offsetSideRaArray;
                IIntParameterArray offsetMeasBWRaArray;
                IFrequencyParameterArray offsetResBWRaArray;
                IEnumParameter offsetFreqDefineArray;
                // Each of the six references is bound to the selected device's parameters before
                // the loop, so the loop body does not depend on the device.
                if (m_radioDevice.Value == RadioDevice.Bts)
                {
                    offsetStopFrequencyRaArray = _data.SafeGet<IDoubleParameterArray>(MsrSemConstants.OffsetStopFrequencyBTS);
                    offsetStateRaArray = _data.SafeGet<IBooleanParameterArray>(MsrSemConstants.OffsetStateBTS);
                    offsetSideRaArray = _data.SafeGet<IEnumParameterArray>(MsrSemConstants.OffsetSideBTS);
                    offsetMeasBWRaArray = _data.SafeGet<IIntParameterArray>(MsrSemConstants.OffsetMeasBWBTS);
                    offsetResBWRaArray = _data.SafeGet<IFrequencyParameterArray>(MsrSemConstants.OffsetResolutionBWBTS);
                    offsetFreqDefineArray = _data.SafeGet<IEnumParameterArray>("OffsetFreqDefineArray")[0];
                }
                else
                {
                    offsetStopFrequencyRaArray = _data.SafeGet<IDoubleParameterArray>(MsrSemConstants.OffsetStopFrequencyMS);
                    offsetStateRaArray = _data.SafeGet<IBooleanParameterArray>(MsrSemConstants.OffsetStateMS);
                    offsetSideRaArray = _data.SafeGet<IEnumParameterArray>(MsrSemConstants.OffsetSideMS);
                    offsetMeasBWRaArray = _data.SafeGet<IIntParameterArray>(MsrSemConstants.OffsetMeasBWMS);
                    offsetResBWRaArray = _data.SafeGet<IFrequencyParameterArray>(MsrSemConstants.OffsetResolutionBWMS);
                    offsetFreqDefineArray = _data.SafeGet<IEnumParameterArray>("OffsetFreqDefineArray")[1];
                }

                // The offset count comes from the state array, and the other five arrays are
                // indexed with the same index.
                for (int index = 0; index < offsetStateRaArray.Size; index++)
                {
                    if (offsetStateRaArray[index].Value)
                    {
                        double startFreq = 0;
                        double stopFreq = 0;
                        double startFreqRelativeToCarrier;

                        // Both calls take the same offset settings and differ only in carrier
                        // index: the first gives the lower-side extent from the lowest carrier,
                        // the second the upper-side extent from the highest. Only the last out
                        // value of each call is used, and the relative start is overwritten.
                        SemUtilities.CalcRelativeStartAndStopFreqMsr(0, offsetStopFrequencyRaArray[index].Value, offsetMeasBWRaArray[index].Value, offsetResBWRaArray[index].Value, (OffsetFreqDefineType)offsetFreqDefineArray.Value, 
																															out startFreqRelativeToCarrier, out startFreq, lowerCarrierIndex, rfBWCenterFrequency, rfBW);
                        SemUtilities.CalcRelativeStartAndStopFreqMsr(0, offsetStopFrequencyRaArray[index].Value, offsetMeasBWRaArray[index].Value, offsetResBWRaArray[index].Value, (OffsetFreqDefineType)offsetFreqDefineArray.Value,
                                                                                                                            out startFreqRelativeToCarrier, out stopFreq, upperCarrierIndex, rfBWCenterFrequency, rfBW);

                        switch ((OffsetSide)offsetSideRaArray[index].Value)
                        {
                            // "Both" can raise both limits, a lower offset only the lower-side
                            // limit and an upper offset only the upper limit. Values are only ever
                            // raised, never lowered below half the RF bandwidth.
                            case OffsetSide.Both:
                                if (MaxActiveStopFreqInLowerSide < startFreq)
                                {
                                    MaxActiveStopFreqInLowerSide = startFreq;
                                }
                                if (MaxStopBW < stopFreq)
                                {
                                    MaxStopBW = stopFreq;
                                }
                                break;
                            case OffsetSide.Lower:
                                if (MaxActiveStopFreqInLowerSide < startFreq)
                                {
                                    MaxActiveStopFreqInLowerSide = startFreq;
                                }
                                break;
                            case OffsetSide.Upper:
                                if (MaxStopBW < stopFreq)
                                {
                                    MaxStopBW = stopFreq;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            // Three outputs are written from the two running maxima: the lower-side extent, the
            // managed span and the upper-side span.
            IDoubleParameter lowerSpan = _data.SafeGet<IDoubleParameter>("MaxActiveStopFreqInLowerSide");
            lowerSpan.Value = MaxActiveStopFreqInLowerSide;
            IDoubleParameter span = _externalObj as IDoubleParameter;
            // The span stays symmetric by using the wider side: lower 12 MHz and upper 15 MHz give
            // a span of 30 MHz, and MaxSpanUpperSide is also 30 MHz.
            span.Value = Math.Max(MaxActiveStopFreqInLowerSide, MaxStopBW) * 2;
            IDoubleParameter totalSpan = _data.SafeGet<IDoubleParameter>("MaxSpanUpperSide");
            totalSpan.Value = MaxStopBW * 2;
        }
        /// <summary>
        /// A change to any of these triggers Adjust: offset, reference-channel and
        /// frequency-definition rules for both devices, the measurement region, the radio device
        /// and the allocation settings.
        /// </summary>
        private static string[] VariousSpanChangeDepInfoSuperiors = { MsrSemTotalSpanDepInfo.OffsetStateDepInfo_BTS,
                                                                   MsrSemTotalSpanDepInfo.OffsetStopFrequencyDepInfo_BTS,
                                                                   MsrSemTotalSpanDepInfo.OffsetSideDepInfo_BTS,
                                                                   MsrSemTotalSpanDepInfo.OffsetResBwListParamArrayDepInfo_BTS,
                                                                   MsrSemTotalSpanDepInfo.OffsetMeasBwDepInfo_BTS,
                                                                   MsrSemTotalSpanDepInfo.AcquisitionSpanDepInfo_BtsRefCh,
                                                                   MsrSemTotalSpanDepInfo.OffsetStateDepInfo_MS,
                                                                   MsrSemTotalSpanDepInfo.OffsetStopFrequencyDepInfo_MS,
                                                                   MsrSemTotalSpanDepInfo.OffsetSideDepInfo_MS,
                                                                   MsrSemTotalSpanDepInfo.OffsetResBwListParamArrayDepInfo_MS,
                                                                   MsrSemTotalSpanDepInfo.OffsetMeasBwDepInfo_MS,
                                                                   MsrSemTotalSpanDepInfo.AcquisitionSpanDepInfo_MsRefCh, 
                                                                   MsrSemTotalSpanDepInfo.NonContiguousMeasRegionDepInfo,
                                                                   MsrSemTotalSpanDepInfo.OffsetFreqDefineArrayDepInfo,
                                                                   typeof(RadioDeviceDepInfo).Name,
                                                                   Msr.Constants.Name.CarrierAllocation,
                                                                   Msr.Constants.Name.AllocationBreakPoint };

    }
}
