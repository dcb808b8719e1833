/*
 * Adapts the LTE-Advanced multi-carrier settings to the ICommonParametersAdapter interface.
 * Configuration parameters, such as link direction, carrier count, per-carrier offsets and measure
 * states, are looked up by key in the data dictionary given to the constructor. Per-carrier and
 * aggregate values, such as frequencies, bandwidths, subblock layout and interference range, are
 * read from static members of LteAdvEntireCarrierInfo. Nothing is cached here, so each call
 * reflects the dictionary and LteAdvEntireCarrierInfo at the moment of the call. Subblock queries
 * use fixed numbers: 1 for the lower subblock and 2 for the upper.
 */
using System;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Interfaces.MultiCarrier;
using BriroDor.Types;
using Keysight.SA.Data;
using System.Collections.Generic;
using BriroDor.Instrument.Shared;
using Keysight.SA.Hooks;


namespace BriroDor.Measurements.LteAdvCommon
{
    public class LteAdvParametersAdapter : ICommonParametersAdapter
    {
        /// <summary>
        /// Dictionary from the constructor; every key-based getter below performs a fresh SafeGet
        /// on it.
        /// </summary>
        IDataDictionary _data;

        /// <summary>
        /// Subblock numbers passed to the LteAdvEntireCarrierInfo subblock helpers; the lower
        /// subblock is 1 and the upper subblock is 2.
        /// </summary>
        const int lowerSubblockIndex = 1;
        const int upperSubblockIndex = 2;


        public LteAdvParametersAdapter( IDataDictionary dataDic )
        {
            _data = dataDic;
        }
        #region ICommonParametersAdapter
        /// <summary>
        /// Link direction is the enum parameter stored under "DemodLTELinkType".
        /// </summary>
        public IEnumParameter LinkDirection
        {
            get
            {
                return _data.SafeGet<IEnumParameter>("DemodLTELinkType");
            }
        }
        public IFrequencyParameter CenterFreqOffset
        {
            get
            {
                return _data.SafeGet<IFrequencyParameter>("CenterFreqOffset");
            }
        }

        public IFrequencyParameter CarrierRefFreq
        {
            get
            {
                return _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
            }
        }

        public IIntParameter NumOfCarriers
        {
            get
            {
                return _data.SafeGet<IIntParameter>("NumComponentCarriers");
            }
        }

        /// <summary>
        /// Comes from LteAdvEntireCarrierInfo rather than the dictionary, unlike NumOfCarriers,
        /// which returns the "NumComponentCarriers" parameter.
        /// </summary>
        public int NumOfActiveCarriers
        {
            get { return LteAdvEntireCarrierInfo.NumberOfActiveCarriers; }
        }

        /// <summary>
        /// The stored parameter is an IEnumParameter but is returned as object, so callers must
        /// cast it to read its value.
        /// </summary>
        public object SelectedCarrier
        {
            get
            {
                return _data.SafeGet<IEnumParameter>("SelectedComponentCarrier");
            }
        }

        public IFrequencyParameterArray CarrierFreqOffsetArray
        {
            get
            {
                return _data.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");
            }
        }

        public IBooleanParameterArray CarrierStateArray
        {
            get
            {
                return _data.SafeGet<IBooleanParameterArray>("MeasureCarrier");
            }
        }

        /// <summary>
        /// Looks the key up in the dictionary passed in, not in _data, so the caller decides which
        /// dictionary supplies the RF bandwidth center.
        /// </summary>
        public IFrequencyParameter RFBWCenterFrequencyParameter(IDataDictionary MeasDataDic)
        {
            return MeasDataDic.SafeGet<IFrequencyParameter>("LteAdvRFBWCenterFrequency");
        }

        public bool InterferencePresent
        {
            get { return LteAdvEntireCarrierInfo.InterferencePresent; }
        }

        public double InterferenceStartFrequency
        {
            get { return LteAdvEntireCarrierInfo.InterferenceStartFrequency; }
        }

        public double InterferenceStopFrequency
        {
            get { return LteAdvEntireCarrierInfo.InterferenceStopFrequency; }
        }

        /// <summary>
        /// Every per-carrier getter indexes LteAdvCarrierInfoList directly with the given index,
        /// with no range check in this class.
        /// </summary>
        public double CarrierChpIntegBw(int index)
        {
            return LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[index].ChpIntegBw;
        }

        public string CarrierChpIntegBwText(int index)
        {
            return LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[index].ChpIntegBWText;
        }

        public double CarrierFreq(int index)
        {
            return LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[index].CarrierFrequency;
        }

        public bool CarrierState(int index)
        {
            return LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[index].MeasureOn;
        }
        
        public string CarrierAbsFreqFormattedValue(int index)
        {
            return LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[index].CarrierAbsFreqFormattedValue;
        }

        /// <summary>
        /// The carrier bandwidth reported here is the carrier's ChannelSpacing value.
        /// </summary>
        public double CarrierBW(int index)
        {
            return LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[index].ChannelSpacing;
        }

        public string CarrierBWText(int index)
        {
            return LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[index].CarrierBWText;
        }

        /// <summary>
        /// LTE-A carriers have no parameter set name or radio format here: this returns null, and
        /// CarrierRadioFormat returns an empty string.
        /// </summary>
        public string CarrierParamSetName(int index)
        {
            return null;
        }

        public string CarrierRadioFormat(int index)
        {
            return String.Empty;
        }

        /// <summary>
        /// Annotation is "CC" followed by the index, e.g. index 2 gives "CC2".
        /// </summary>
        public string CarrierAttributeAnnotation(int index)
        {
            return "CC" + index;
        }

        /// <summary>
        /// Enum.GetName returns the name of the LteAdvComponentCarrier member whose value equals
        /// index, or null if no member has that value.
        /// </summary>
        public string CarrierName(int index)
        {
            return System.Enum.GetName(typeof(LteAdvComponentCarrier), index)  ;
        }

        public double CarrierACPMeasNoiseBW(int index)
        {
            return LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[index].ACPMeasNoiseBW;
        }

        public string CarrierACPMeasNoiseBWText(int index)
        {
            return LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[index].ACPMeasNoiseBWText;
        }

        public string CarrierSEMIntegBWText(int index)
        {
            return LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[index].SEM_IntegBWText;
        }

        public string CarrierRRCFilterStateText(int index)
        {
            return LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[index].RRCFilterStateText;
        }

        public double CarrierSEMIntegBW(int index)
        {
            return LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[index].SEM_IntegBW;
        }

        /// <summary>
        /// The result is compared against the subblock numbers 1 (lower) and 2 (upper) used
        /// elsewhere in this class.
        /// </summary>
        public int CarrierSubblockIndex(int index)
        {
            return LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[index].SubBlockIndex;
        }

        /// <summary>
        /// The argument identifies the lower subblock of the pair; the gap is computed by
        /// LteAdvEntireCarrierInfo.SubBlockGap.
        /// </summary>
        public double SubblockGap(int lowerSubBlockIndex)
        {
            return LteAdvEntireCarrierInfo.SubBlockGap(lowerSubBlockIndex);
        }

        public double SubblockBw(int subBlockIndex) 
        {
            return LteAdvEntireCarrierInfo.SubBlockBw(subBlockIndex);
        }

        public double SubblockCenterFreq(int subBlockIndex)
        {
            return LteAdvEntireCarrierInfo.SubBlockCenterFreq(subBlockIndex);
        }

        /// <summary>
        /// A gap exists only when both the lower (1) and the upper (2) subblock contain at least
        /// one carrier; one empty side gives false.
        /// </summary>
        public bool IsSubblockGapExists
        {
            get
            {
                var lowerSubBlock = LteAdvEntireCarrierInfo.GetSubblockCarrierInfos(lowerSubblockIndex);
                var upperSubBlock = LteAdvEntireCarrierInfo.GetSubblockCarrierInfos(upperSubblockIndex);
                return lowerSubBlock.Count > 0 && upperSubBlock.Count > 0;
            }
        }

        /// <summary>
        /// Carrier indices are boxed as nullable ints; a subblock with no carriers yields an empty
        /// list.
        /// </summary>
        public List<int?> LowerSubblockCarrierIndicies
        {
            get 
            {
                var subblockCarriers = LteAdvEntireCarrierInfo.GetSubblockCarrierInfos(lowerSubblockIndex);
                return subblockCarriers.Select(c => (int?) c.Index).ToList(); 
            }
        }

        public List<int?> UpperSubblockCarrierIndicies
        {
            get 
            {
                var subblockCarriers = LteAdvEntireCarrierInfo.GetSubblockCarrierInfos(upperSubblockIndex);
                return subblockCarriers.Select(c => (int?)c.Index).ToList();
            }
        }

        /// <summary>
        /// Returns -1 when the helper returns null for the subblock. The other three lowest/highest
        /// getters follow the same rule.
        /// </summary>
        public int LowestCarrierIndexInLowerSB
        {
            get
            {
                var lowerSubblockCarrierInfo = LteAdvEntireCarrierInfo.GetSubblockLowestCarrierInfo(lowerSubblockIndex);
                return lowerSubblockCarrierInfo != null ? lowerSubblockCarrierInfo.Index : -1;
            }
        }

        public int HighestCarrierIndexInLowerSB
        {
            get
            {
                var lowerSubblockCarrierInfo = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(lowerSubblockIndex);
                return lowerSubblockCarrierInfo != null ? lowerSubblockCarrierInfo.Index : -1;
            }
        }

        public int LowestCarrierIndexInUpperSB
        {
            get
            {
                var upperSubblockCarrierInfo = LteAdvEntireCarrierInfo.GetSubblockLowestCarrierInfo(upperSubblockIndex);
                return upperSubblockCarrierInfo != null ? upperSubblockCarrierInfo.Index : -1;
            }
        }

        public int HighestCarrierIndexInUpperSB
        {
            get
            {
                var upperSubblockCarrierInfo = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(upperSubblockIndex);
                return upperSubblockCarrierInfo != null ? upperSubblockCarrierInfo.Index : -1;
            }
        }

        /// <summary>
        /// "ModeDemodLTEBW" holds one enum per parameter set, and paramSetIndex selects the element
        /// directly.
        /// </summary>
        public IEnumParameter DemodLteBw(int paramSetIndex)
        {
            var array = _data.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
            return array[paramSetIndex];
        }

        /// <summary>
        /// For FoffsetCenter and FoffsetEdge, the boundary is the offset-defined stop frequency of
        /// the carrier at UpperCarrierIndex; any other offset type uses that carrier's
        /// channel-spacing stop frequency.
        /// </summary>
        public double UpperSideBoundaryFreq(OffsetFreqDefineType offsetType)
        {
            double val = 0.0;
            var upperCarrierIndex = LteAdvEntireCarrierInfo.UpperCarrierIndex;
            
            switch (offsetType)
            {
                case OffsetFreqDefineType.FoffsetCenter:
                case OffsetFreqDefineType.FoffsetEdge:
                    val = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[upperCarrierIndex].StopFrequencyDefinedByFoffsetRAT;
                    break;

                default:
                    val = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[upperCarrierIndex].ChSpacingStopFrequency;
                    break;
            }

            return val;
        }

        /// <summary>
        /// Mirrors UpperSideBoundaryFreq, using the carrier at LowerCarrierIndex and its start
        /// frequencies.
        /// </summary>
        public double LowerSideBoundaryFreq(OffsetFreqDefineType offsetType)
        {
            double val = 0.0;
            var lowerCarrierIndex = LteAdvEntireCarrierInfo.LowerCarrierIndex;

            switch (offsetType)
            {
                case OffsetFreqDefineType.FoffsetCenter:
                case OffsetFreqDefineType.FoffsetEdge:
                    val = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[lowerCarrierIndex].StartFrequencyDefinedByFoffsetRAT;
                    break;

                default:
                    val = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[lowerCarrierIndex].ChSpacingStartFrequency;
                    break;
            }

            return val;
        }
        /// <summary>
        /// number of different parameter sets that should be applied to CCs
        /// </summary>
        public int NumParameterSets
        {
            // Reads the same "NumComponentCarriers" key as NumOfCarriers, so the number of
            // parameter sets equals the configured carrier count.
            get
            {
                var nccId = this._data.SafeGet<IIntParameter>("NumComponentCarriers") as Keysight.SA.Data.IIntParameter;
                return nccId.Value;
            }
        }

        public bool IsAllocationContiguous
        {
            get
            {
                var carrierAlloc = _data.SafeGet<IEnumParameter>("CarrierAllocation");
                // The enum's value is cast to LteAdvCarrierAllocType, and any allocation type
                // other than Contiguous gives false.
                var type = (LteAdvCarrierAllocType)carrierAlloc.Value;
                return type == LteAdvCarrierAllocType.Contiguous;
            }
        }

        public double ChanPowerSpan
        {
            get { return LteAdvEntireCarrierInfo.ChpSpan; }
        }

        public double ChanPowerCenterFreq
        {
            get { return LteAdvEntireCarrierInfo.ChpCenterFrequency; }
        }

        public double McRFBW
        {
            get { return LteAdvEntireCarrierInfo.RFBW; }
        }

        public double McRFBWCenterFreq
        {
            get { return LteAdvEntireCarrierInfo.RFBWCenterFrequency; }
        }

        public double AcpCarriersSpan
        {
            get { return LteAdvEntireCarrierInfo.AcpCarriersSpan; }
        }

        /// <summary>
        /// Channel spacing of the carrier at UpperCarrierIndex; LowerCarrierChanSpacing does the
        /// same with LowerCarrierIndex.
        /// </summary>
        public double UpperCarrierChanSpacing
        {
            get
            {
                var upperCarrierIndex = LteAdvEntireCarrierInfo.UpperCarrierIndex;
                return LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[upperCarrierIndex].ChannelSpacing;
            }
        }

        public double LowerCarrierChanSpacing
        {
            get
            {
                var lowerCarrierIndex = LteAdvEntireCarrierInfo.LowerCarrierIndex;
                return LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[lowerCarrierIndex].ChannelSpacing;
            }
        }

        /// <summary>
        /// PsdVisible, PowerSummaryVisible and AggregatedChanBwSupported are fixed to true for
        /// LTE-A.
        /// </summary>
        public bool PsdVisible
        {
            get
            {
                return true;
            }
        }

        public bool PowerSummaryVisible
        {
            get
            {
                return true;
            }
        }

        public bool AggregatedChanBwSupported
        {
            get
            {
                return true;
            }
        }
        #endregion
    }
}
