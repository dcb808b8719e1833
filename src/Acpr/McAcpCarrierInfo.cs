/*
 * Exposes ACP carrier settings held as parameter objects in a data dictionary, one wrapper per
 * carrier plus an owner that aggregates them. The McAcpEntireCarrierInfo constructor creates
 * maxNumCarriers McAcpSingleCarrierInfo objects. It picks either the BTS or the MS parameter
 * arrays and hands each carrier its element of each array through the Set...DataObject methods.
 * Getters read the parameters' Value on every access, so results follow the current settings
 * without being cached. A carrier's absolute frequency is the owner's CarrierRefFrequency plus its
 * own offset. The owner scans the first NumberOfCarriers carriers to find edge carriers,
 * sub-blocks, spans, guard bands and the aggregated measurement bandwidth.
 */
using System;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System.Globalization;
using System.Linq;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// A wrapper class of single ACP carrier info.
    /// </summary>
    public class McAcpSingleCarrierInfo
    {
        /// <summary>
        /// Used to look up the shared frequency formatter and the CarrierAllocation and
        /// AllocationBreakPoint settings that decide SubBlockIndex.
        /// </summary>
        private IDataDictionary _dataDictionary;
        /// <summary>
        /// Owner of this carrier; supplies the reference frequency, the configured carrier count
        /// and the sibling list that SubBlockIndex compares against.
        /// </summary>
        private McAcpEntireCarrierInfo _entireCarrierInfoRef;
        private IEnumParameter _measureCarrierOn;            //MeasureCarrier Nth:Carrier and Noise/Adjacent Channel Array
        private IFrequencyParameter _carrierFreqOffset;        //Carrier offset frequency Nth:Carrier and Noise/Adjacent Channel Array
        private IFrequencyParameter _carrierSpacing;         //Carr/adjacent ch spacing
        private IFrequencyParameter _carrierMeasNoiseBw;      //Meas noise bandwidth (Ratio)
        private IEnumParameter _carrierMethod;            //Method (per carrier)
        private IDoubleParameter _carrierRRCFilterAlpha;      //Rolloff factor (per carrier)

        /// <summary>
        /// Only stores references; every parameter field stays null until the owner's constructor
        /// calls the setters, and the getters dereference those fields.
        /// </summary>
        public McAcpSingleCarrierInfo(McAcpEntireCarrierInfo parent, IDataDictionary dic)
        {
            _dataDictionary = dic;
            _entireCarrierInfoRef = parent;
        }

        /// <summary>
        /// Each setter stores the parameter object itself, not its current value, so later edits to
        /// that parameter are seen by the getters without calling the setter again.
        /// </summary>
        public void SetMeasureCarrierOnDataObject(IEnumParameter param)
        {
            _measureCarrierOn = param;
        }

        public void SetCarrierOffsetDataObject(IFrequencyParameter param)
        {
            _carrierFreqOffset = param;
        }

        public void SetCarrierSpacingDataObject(IFrequencyParameter param)
        {
            _carrierSpacing = param;
        }

        public void SetCarrierMeasNoiseBwDataObject(IFrequencyParameter param)
        {
            _carrierMeasNoiseBw = param;
        }

        public void SetCarrierMethodDataObject(IEnumParameter param)
        {
            _carrierMethod = param;
        }

        public void SetCarrierRRCFilterAlphaDataObject(IDoubleParameter param)
        {
            _carrierRRCFilterAlpha = param;
        }

        /// <summary>
        /// The measure carrier state.
        /// </summary>
        public bool MeasureOn
        {
            get
            {
                // Any enum value other than Yes counts as not measured.
                return ((YesNoType)_measureCarrierOn.Value == YesNoType.Yes);
            }
        }

        /// <summary>
        /// Carrier Offset Frequency.
        /// </summary>
        public double CarrierFreqOffset
        {
            get
            {
                return _carrierFreqOffset.Value;
            }
        }

        /// <summary>
        /// Carrier frequency.
        /// </summary>
        public double CarrierFrequency
        {
            get
            {
                // Offsets are relative to the owner's reference frequency; for example, a
                // reference of 1 GHz and an offset of -10 MHz give 990 MHz.
                return _entireCarrierInfoRef.CarrierRefFrequency + _carrierFreqOffset.Value;
            }
        }

        /// <summary>
        /// Carrier frequency starts.
        /// </summary>
        public double CarrierFreqStart
        {
            // Half the channel spacing on each side; a 20 MHz spacing at 990 MHz spans 980 to 1000
            // MHz. ChSpacingStartFrequency and ChSpacingStopFrequency compute the same edges.
            get { return CarrierFrequency - ChannelSpacing / 2; }
        }

        /// <summary>
        /// Carrier frequency stops.
        /// </summary>
        public double CarrierFreqStop
        {
            get { return CarrierFrequency + ChannelSpacing / 2; }
        }

        /// <summary>
        /// Carrier Absolute Frequency Formatted Value
        /// </summary>
        public string CarrierAbsFreqFormattedValue
        {
            get
            {
                // Writes into the shared formatter parameter and then reads its text, so the
                // formatter's Value is left holding this carrier's frequency.
                var frequencyValueFormatter = FrequencyValueFormatter;
                frequencyValueFormatter.Value = CarrierFrequency;
                return frequencyValueFormatter.FormattedValue;
            }
        }

        /// <summary>
        /// Foffset for Rel & Abs AclR Lim.
        /// </summary>
        public double Foffset_RAT
        {
            get
            {
                double rValue = 0.0;
                // With numberOfChannel at 2, a 1.4 MHz spacing yields 0.7 MHz and a 3 MHz spacing
                // yields 1.5 MHz.
                int numberOfChannel = 2; //Always promote UI show two sub blocks (GB)

                // The comparisons are exact double equality, so a spacing that is not exactly
                // 1.4e6 or 3.0e6 takes the half-spacing branch.
                if (_carrierSpacing.Value == 1.4e6)
                {
                    if (numberOfChannel == 1 || numberOfChannel >= 3)  //if 1 channel or > 2 channels
                    {
                        rValue = 0.9e6;
                    }
                    else if (numberOfChannel == 2)
                    {
                        rValue = 0.7e6;
                    }
                }
                else if (_carrierSpacing.Value == 3.0e6)
                {
                    if (numberOfChannel == 1 || numberOfChannel >= 3)  //if 1 channel or > 2 channels
                    {
                        rValue = 1.7e6;
                    }
                    else if (numberOfChannel == 2)
                    {
                        rValue = 1.5e6;
                    }
                }
                //Added for "3GPP5007" - All others: Foffset = Channel Power Integration / 2
                else
                {
                    // For example, a 10 MHz spacing gives 5 MHz and a 20 MHz spacing gives 10 MHz.
                    rValue = _carrierSpacing.Value / 2;
                }
                return rValue;
            }
        }

        /// <summary>
        /// Foffset of Half resource block.
        /// </summary>
        public double FHalfRBOffset
        {
            get
            {
                double rValue = 0.0;
                // A fixed table keyed on exact spacing values: 1.4, 3, 5, 10, 15 and 20 MHz map to
                // 0.54, 1.35, 2.25, 4.5, 6.75 and 9 MHz.
                if (_carrierSpacing.Value == 1.4e6)
                {
                    rValue = 0.54e6;
                }
                else if (_carrierSpacing.Value == 3.0e6)
                {
                    rValue = 1.35e6;
                }
                else if (_carrierSpacing.Value == 5.0e6)
                {
                    rValue = 2.25e6;
                }
                else if (_carrierSpacing.Value == 10.0e6)
                {
                    rValue = 4.5e6;
                }
                else if (_carrierSpacing.Value == 15.0e6)
                {
                    rValue = 6.75e6;
                }
                else if (_carrierSpacing.Value == 20.0e6)
                {
                    rValue = 9.0e6;
                }
                else
                {
                    // Any spacing not in the table, such as 200 kHz, falls back to 0.09 MHz.
                    rValue = 0.09e6;
                }
                return rValue;
            }
        }

        /// <summary>
        /// ACP measure noise bandwidth (Numeric format).
        /// </summary>
        public double ACPMeasNoiseBW
        {
            get
            {
                return _carrierMeasNoiseBw.Value;
            }
        }

        /// <summary>
        /// ACP measure noise bandwidth (String forst format).
        /// </summary>
        public string ACPMeasNoiseBWText
        {
            get
            {
                // Uses the same shared formatter as CarrierAbsFreqFormattedValue and likewise
                // leaves its Value set to this bandwidth.
                var frequencyValueFormatter = FrequencyValueFormatter;
                frequencyValueFormatter.Value = this.ACPMeasNoiseBW;
                return frequencyValueFormatter.FormattedValue;
            }
        }

        /// <summary>
        /// Rrc filter state ("ON"/"OFF").
        /// </summary>
        public string RRCFilterStateText
        {
            get
            {
                // Only the RRC method reports ON; every other method value reports OFF.
                if ((CarrierMethod)_carrierMethod.Value == CarrierMethod.RRC)
                {
                    return "ON";
                }
                return "OFF";
            }
        }

        private IFrequencyParameter FrequencyValueFormatter
        {
            get
            {
                // Looked up on every access rather than cached; each caller gets the one
                // dictionary-held formatter object.
                var formatter = _dataDictionary.SafeGet<IFrequencyParameter>("FrequencyValueFormatter");
                return formatter;
            }
        }

        /// <summary>
        /// Set by the owner's constructor to this carrier's position in McAcpCarrierInfoList; the
        /// sub-block index lists and edge-carrier properties report this value.
        /// </summary>
        public int Index
        {
            get;
            set;
        }

        /// <summary>
        /// carrier spacing.
        /// </summary>
        public double ChannelSpacing { get { return _carrierSpacing.Value; } }

        public int SubBlockIndex 
        { 
            get 
            {
                // Contiguous in-band allocation puts every carrier in sub-block 1, so the break
                // point is not consulted.
                LteAdvCarrierAllocType allocType = (LteAdvCarrierAllocType)_dataDictionary.SafeGet<IEnumParameter>("CarrierAllocation").Value;
                if (allocType == LteAdvCarrierAllocType.ContigInBand)
                {
                    return 1;
                }
                var breakPointVal = _dataDictionary.SafeGet<IEnumParameter>("AllocationBreakPoint").Value;
                // The break point is an enum whose numeric value is used as a list position into
                // the owner's carriers.
                int accumulate = Convert.ToInt32(breakPointVal, CultureInfo.InvariantCulture);
                int nIndex = _entireCarrierInfoRef.NumberOfCarriers;
                // A break point at or beyond the configured carrier count leaves every carrier in
                // sub-block 1.
                if (accumulate >= nIndex)
                {
                    return 1;
                }

                // The threshold comes from list position accumulate, not from frequency order. For
                // example, with four carriers, a break point of 2 and carrier 2 at 1.01 GHz, a
                // carrier at 1.02 GHz gets sub-block 2. A carrier at 1.01 GHz or below gets
                // sub-block 1.
                double firstSubblockHighestCarrierCenterFrequency = _entireCarrierInfoRef.McAcpCarrierInfoList[accumulate].CarrierFrequency;
                if (CarrierFrequency <= firstSubblockHighestCarrierCenterFrequency)
                {
                    return 1;
                }

                return 2;
            }
        }

        /// <summary>
        /// Edges used for the Rel and Abs ACLR test cases; at 1 GHz with 20 MHz spacing they are
        /// 990 and 1010 MHz.
        /// </summary>
        public double StartFrequencyDefinedByFoffsetRAT { get { return CarrierFrequency - Foffset_RAT; } }

        public double StopFrequencyDefinedByFoffsetRAT { get { return CarrierFrequency + Foffset_RAT; } }

        public double ChSpacingStartFrequency { get { return CarrierFrequency - ChannelSpacing / 2.0; } }

        public double ChSpacingStopFrequency { get { return CarrierFrequency + ChannelSpacing / 2.0; } }

        public double ChMeasNoiseSpanStartFrequency
        {
            get
            {
                // With RRC the integration width widens by the roll-off factor. For example, 3.84
                // MHz with alpha 0.22 gives 4.6848 MHz, so the start is 2.3424 MHz below the
                // carrier.
                double spanWiteRRCCompensate = Method ? ACPMeasNoiseBW * (1.0f + RRCFilterAlpha) : ACPMeasNoiseBW;
                return CarrierFrequency - spanWiteRRCCompensate / 2.0;
            }
        }

        public double ChMeasNoiseSpanStopFrequency
        {
            get
            {
                // Same width as the start frequency, mirrored above the carrier, so the span stays
                // centred on CarrierFrequency.
                double spanWiteRRCCompensate = Method ? ACPMeasNoiseBW * (1.0f + RRCFilterAlpha) : ACPMeasNoiseBW;
                return CarrierFrequency + spanWiteRRCCompensate / 2.0;
            }
        }

        /// <summary>
        /// True is RRC false is other method.
        /// </summary>
        public bool Method 
        {
            get
            {
                if ((CarrierMethod)_carrierMethod.Value == CarrierMethod.RRC)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Rrc filter alpha.
        /// </summary>
        public double RRCFilterAlpha { get { return _carrierRRCFilterAlpha.Value; } }

        public bool NarrowBwCarrier
        {
            get
            {
                // Spacings of 3 MHz or less, including 1.4 MHz, count as narrow.
                if (ChannelSpacing <= 3e6)
                {
                    return true;
                }

                return false;
            }
        }

        public double CarrierRbw
        {
            get
            {
                // Picks an RBW by spacing: up to 200 kHz gives 10 kHz, up to 3 MHz gives 51 kHz,
                // and anything wider gives 100 kHz. For example, 1.4 MHz gives 51 kHz and 5 MHz
                // gives 100 kHz.
                if (ChannelSpacing <= 200e3)
                {
                    return 10e3;
                }
                else if (ChannelSpacing <= 3e6)
                {
                    return 51e3;
                }

                return 100e3;
            }
        }

    }

    /// <summary>
    /// A wrapper class of all ACP carriers info.
    /// </summary>
    public class McAcpEntireCarrierInfo
    {
        private IApplication _application;
        private IDataDictionary _dataDictionary;
        /// <summary>
        /// Always holds maxNumCarriers entries. That can exceed NumberOfCarriers, so aggregates
        /// look only at the first NumberOfCarriers entries.
        /// </summary>
        public IList<McAcpSingleCarrierInfo> McAcpCarrierInfoList { get; private set; }
        /// <summary>
        /// Filled only by CreateAscendingOrderEntireCarrierInfo, so it keeps its last contents
        /// until that method runs again after offsets or the carrier count change.
        /// </summary>
        public List<int> AcpAscendingOrderCarrierIndexList = new List<int>();

        /// <summary>
        /// The BTS or MS element of the AcpNumberOfCarriers array, chosen in the constructor.
        /// </summary>
        private IIntParameter _numOfCarrier;                       //Number of Carriers
        /// <summary>
        /// 15 kHz for BTS and 0 otherwise; AggregatedChanMeasBw and its centre frequency add it to
        /// the span.
        /// </summary>
        private double _deltaFoffset = 0.0;
        private IFrequencyParameterArray _freqOffsetArray;       //Freq of Carrier Channel (MHz) Nth:Carrier
        /// <summary>
        /// These match the values SubBlockIndex returns, 1 and 2.
        /// </summary>
        private const int lowerSubblockIndex = 1;
        private const int upperSubblockIndex = 2;

        /// <summary>
        /// Every parameter array fetched here must have at least maxNumCarriers elements, because
        /// the wiring loop indexes each one up to that count.
        /// </summary>
        public McAcpEntireCarrierInfo(IApplication app, IDataDictionary data, int maxNumCarriers, RadioDevice deviceIndex)
        {
            _application = app;
            _dataDictionary = data;

            // Wrappers and their Index values are created before any parameter is attached; the
            // second loop supplies the parameters.
            McAcpCarrierInfoList = new List<McAcpSingleCarrierInfo>(maxNumCarriers);
            for (int i = 0; i < maxNumCarriers; i++)
            {
                McAcpCarrierInfoList.Add(new McAcpSingleCarrierInfo(this, _dataDictionary));
                McAcpCarrierInfoList[i].Index = i;
            }

            //Set each Nth:Carrier and Noise/Adjacent Channel Array data
            _numOfCarrier = (deviceIndex == RadioDevice.BTS) ? _dataDictionary.SafeGet<IIntParameterArray>("AcpNumberOfCarriers")[0] : _dataDictionary.SafeGet<IIntParameterArray>("AcpNumberOfCarriers")[1];
            // BTS gets a 15 kHz delta offset and any other device gets none.
            _deltaFoffset = (deviceIndex == RadioDevice.BTS) ? 15e3 : 0.0;

            // Both BS and MS arrays are fetched, but only the set matching deviceIndex is attached
            // to the carriers.
            var acpCarrierDataIn_BsArrayObject = _dataDictionary.SafeGet<IEnumParameterArray<YesNoType>>("AcpCarrierPowerPresentArrayBS");
            var acpCarrierDataIn_MsArrayObject = _dataDictionary.SafeGet<IEnumParameterArray<YesNoType>>("AcpCarrierPowerPresentArrayMS");

            var acpMeasNoiseBWDataIn_BsArrayObject = _dataDictionary.SafeGet<IFrequencyParameterArray>("AcpCarrierMeasurementNoiseBandwidthArray_BS");
            var acpMeasNoiseBWDataIn_MsArrayObject = _dataDictionary.SafeGet<IFrequencyParameterArray>("AcpCarrierMeasurementNoiseBandwidthArray_MS");

            var acpChannelSpacingDataIn_BsArrayObject = _dataDictionary.SafeGet<IFrequencyParameterArray>("AcpCarrierSpacingArray_BS");
            var acpChannelSpacingDataIn_MsArrayObject = _dataDictionary.SafeGet<IFrequencyParameterArray>("AcpCarrierSpacingArray_MS");

            var acpFreqOffsetDataIn_BsArrayObject = _dataDictionary.SafeGet<IFrequencyParameterArray>("CarrierFreqOffsetArrayBS");
            var acpFreqOffsetDataIn_MsArrayObject = _dataDictionary.SafeGet<IFrequencyParameterArray>("CarrierFreqOffsetArrayMS");

            var acpRRCFilterAlphaDataIn_BsArrayObject = _dataDictionary.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_BS");
            var acpRRCFilterAlphaDataIn_MsArrayObject = _dataDictionary.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_MS");

            var acpMethodDataIn_BsArrayObject = _dataDictionary.SafeGet<IEnumParameterArray<CarrierMethod>>("AcpCarrierMethodArray_BS");
            var acpMethodDataIn_MsArrayObject = _dataDictionary.SafeGet<IEnumParameterArray<CarrierMethod>>("AcpCarrierMethodArray_MS");

            // Kept so that CarriersFreqOffset exposes the whole offset array for the chosen
            // device.
            _freqOffsetArray = (deviceIndex == RadioDevice.BTS) ? acpFreqOffsetDataIn_BsArrayObject : acpFreqOffsetDataIn_MsArrayObject;

            for (int i = 0; i < maxNumCarriers; i++)
            {
                // The device choice is fixed at construction; switching between BTS and MS needs a
                // new instance.
                if (deviceIndex == RadioDevice.BTS)
                {
                    McAcpCarrierInfoList[i].SetMeasureCarrierOnDataObject(acpCarrierDataIn_BsArrayObject[i]);
                    McAcpCarrierInfoList[i].SetCarrierOffsetDataObject(acpFreqOffsetDataIn_BsArrayObject[i]);
                    McAcpCarrierInfoList[i].SetCarrierSpacingDataObject(acpChannelSpacingDataIn_BsArrayObject[i]);
                    McAcpCarrierInfoList[i].SetCarrierMeasNoiseBwDataObject(acpMeasNoiseBWDataIn_BsArrayObject[i]);
                    McAcpCarrierInfoList[i].SetCarrierMethodDataObject(acpMethodDataIn_BsArrayObject[i]);
                    McAcpCarrierInfoList[i].SetCarrierRRCFilterAlphaDataObject(acpRRCFilterAlphaDataIn_BsArrayObject[i]);
                }
                else
                {
                    McAcpCarrierInfoList[i].SetMeasureCarrierOnDataObject(acpCarrierDataIn_MsArrayObject[i]);
                    McAcpCarrierInfoList[i].SetCarrierOffsetDataObject(acpFreqOffsetDataIn_MsArrayObject[i]);
                    McAcpCarrierInfoList[i].SetCarrierSpacingDataObject(acpChannelSpacingDataIn_MsArrayObject[i]);
                    McAcpCarrierInfoList[i].SetCarrierMeasNoiseBwDataObject(acpMeasNoiseBWDataIn_MsArrayObject[i]);
                    McAcpCarrierInfoList[i].SetCarrierMethodDataObject(acpMethodDataIn_MsArrayObject[i]);
                    McAcpCarrierInfoList[i].SetCarrierRRCFilterAlphaDataObject(acpRRCFilterAlphaDataIn_MsArrayObject[i]);
                }
            }
        }

        /// <summary>
        /// Number of carriers.
        /// </summary>
        public int NumberOfCarriers { get { return _numOfCarrier.Value; } }

        /// <summary>
        /// Published to UI by each meas to show a clue value between two sub blocks(BS only).
        /// </summary>
        public double DeltaFoffset { get { return _deltaFoffset; } }

        /// <summary>
        /// Converging every relative freq offset.
        /// </summary>
        public IFrequencyParameterArray CarriersFreqOffset { get { return _freqOffsetArray; } }

        /// <summary>
        /// Number of actived carriers.
        /// </summary>
        public int NumberOfActiveCarriers
        {
            get
            {
                int activeCarrierNum = 0;
                // Only the first NumberOfCarriers carriers are counted, even if later entries are
                // set to measure.
                for (int k = 0; k < NumberOfCarriers; k++)
                {
                    if (McAcpCarrierInfoList[k].MeasureOn)
                    {
                        activeCarrierNum++;
                    }
                }
                return activeCarrierNum;
            }
        }

        /// <summary>
        /// Used to detect if two guard bands will be overlaped.
        /// </summary>
        public double AcpCarriersSpan
        {
            get
            {
                // Covers the outer channel-spacing edges of all configured carriers, whether
                // measured or not. With zero carriers, Min on the empty sequence throws
                // InvalidOperationException.
                var carrierList = McAcpCarrierInfoList.Take(NumberOfCarriers);
                var minStartFreq = carrierList.Select(c => c.ChSpacingStartFrequency).Min();
                var maxStopFreq = carrierList.Select(c => c.ChSpacingStopFrequency).Max();
                var span = maxStopFreq - minStartFreq;
                return span;
            }
        }

        public double AcpCarriersMeasNoiseSpan
        {
            get
            {
                // Same as AcpCarriersSpan but uses each carrier's noise-bandwidth span, which
                // includes RRC widening.
                var carrierList = McAcpCarrierInfoList.Take(NumberOfCarriers);
                var minStartFreq = carrierList.Select(c => c.ChMeasNoiseSpanStartFrequency).Min();
                var maxStopFreq = carrierList.Select(c => c.ChMeasNoiseSpanStopFrequency).Max();
                var span = maxStopFreq - minStartFreq;
                return span;
            }
        }

        /// <summary>
        /// Indicates sub blocks' some one carrier exists.
        /// </summary>
        public bool IsSubblockGapExists
        {
            get
            {
                // Both sub-blocks are recomputed from the dictionary settings. With contiguous
                // allocation the upper list is empty, so this is false.
                var lowerSubblockCarrierInfos = GetSubblockCarrierInfos(lowerSubblockIndex);
                var upperSubblockCarrierInfos = GetSubblockCarrierInfos(upperSubblockIndex);

                return lowerSubblockCarrierInfos.Count > 0 && upperSubblockCarrierInfos.Count > 0;
            }
        }

        /// <summary>
        /// Indicates sub block one carrier indices.
        /// </summary>
        public List<int?> LowerSubblockCarrierIndicies
        {
            // Returns nullable ints; the list is empty, not null, when the sub-block has no
            // carriers.
            get { return GetSubblockCarrierInfos(lowerSubblockIndex).Select(c => (int?)c.Index).ToList(); }
        }

        /// <summary>
        /// Indicates sub block two carrier indices.
        /// </summary>
        public List<int?> UpperSubblockCarrierIndicies
        {
            get { return GetSubblockCarrierInfos(upperSubblockIndex).Select(c => (int?)c.Index).ToList(); }
        }

        /// <summary>
        /// Indicates index of the lowest carrier in sub block one.
        /// </summary>
        public int LowestCarrierIndexInLowerSB 
        { 
            get
            {
                // Returns -1 when sub-block 1 has no configured carriers; the other three edge
                // properties follow the same rule.
                var carrier = GetSubblockLowestCarrierInfo(1);
                if (carrier != null)
                {
                    return carrier.Index;
                }
                return -1;
            }
        }

        /// <summary>
        /// Indicates index of the highest carrier in sub block one.
        /// </summary>
        public int HighestCarrierIndexInLowerSB
        {
            get
            {
                var carrier = GetSubblockHighestCarrierInfo(1);
                if (carrier != null)
                {
                    return carrier.Index;
                }
                return -1;
            }
        }

        /// <summary>
        /// Indicates index of the lowest carrier in sub block two.
        /// </summary>
        public int LowestCarrierIndexInUpperSB
        {
            get
            {
                var carrier = GetSubblockLowestCarrierInfo(2);
                if (carrier != null)
                {
                    return carrier.Index;
                }
                return -1;
            }
        }

        /// <summary>
        /// Indicates index of the highest carrier in sub block two.
        /// </summary>
        public int HighestCarrierIndexInUpperSB
        {
            get
            {
                var carrier = GetSubblockHighestCarrierInfo(2);
                if (carrier != null)
                {
                    return carrier.Index;
                }
                return -1;
            }
        }

        /// <summary>
        /// Absolute value of upper carrier channel spacing.
        /// </summary>
        public double UpperCarrierChanSpacing
        {
            get
            {
                // UpperCarrierIndex falls back to 0, so with no carriers this reads carrier 0.
                return McAcpCarrierInfoList[UpperCarrierIndex].ChannelSpacing;
            }
        }

        /// <summary>
        /// Absolute value of lower carrier channel spacing.
        /// </summary>
        public double LowerCarrierChanSpacing
        {
            get
            {
                return McAcpCarrierInfoList[LowerCarrierIndex].ChannelSpacing;
            }
        }

        public IList<McAcpSingleCarrierInfo> GetSubblockCarrierInfos(int subblockIndex)
        {
            // Each call re-evaluates SubBlockIndex for every configured carrier, which reads the
            // allocation settings from the dictionary again.
            int numCarrier = _numOfCarrier.Value;
            var limitedCarriers = McAcpCarrierInfoList.Take(numCarrier);
            return limitedCarriers.Where(c => c.SubBlockIndex == subblockIndex).ToList();
        }

        public McAcpSingleCarrierInfo GetSubblockLowestCarrierInfo(int subblockIndex)
        {
            var carrierList = GetSubblockCarrierInfos(subblockIndex);
            if (carrierList.Count == 0)
            {
                return null;
            }

            // The lowest frequency is found first. The carrier is then matched within 1e-10 Hz, so
            // among carriers sharing that frequency the earliest in list order is returned.
            var minFreq = carrierList.Min(c => c.CarrierFrequency);
            var carrier = carrierList.First(c => Math.Abs(c.CarrierFrequency - minFreq) < 1e-10);
            return carrier;
        }

        public McAcpSingleCarrierInfo GetSubblockHighestCarrierInfo(int subblockIndex)
        {
            var carrierList = GetSubblockCarrierInfos(subblockIndex);
            if (carrierList.Count == 0)
            {
                return null;
            }

            // Same approach as the lowest case; ties go to the earliest carrier in list order.
            var maxFreq = carrierList.Max(c => c.CarrierFrequency);
            var carrier = carrierList.First(c => Math.Abs(c.CarrierFrequency - maxFreq) < 1e-10);
            return carrier;
        }

        /// <summary>
        /// Each acp carrier is arranged in ascending order.
        /// </summary>
        public void CreateAscendingOrderEntireCarrierInfo()
        {
            // Builds AcpAscendingOrderCarrierIndexList from the first NumberOfCarriers carriers,
            // ordered by CarrierFrequency, through a temporary list of index and frequency pairs.
            var indexAndFreqOffsetList = new List<IndexAndFreqOffset>();
            int nCarriers = this.NumberOfCarriers;

            for (int i = 0; i < nCarriers; i++)
            {
                indexAndFreqOffsetList.Add(new IndexAndFreqOffset());
                indexAndFreqOffsetList[i].index = i;
                indexAndFreqOffsetList[i].carrierFreq = this.McAcpCarrierInfoList[i].CarrierFrequency;
            }

            // The comparison uses the frequency difference in Hz converted to int, so its sign
            // decides the order.
            indexAndFreqOffsetList.Sort((x, y) => (int)(x.carrierFreq - y.carrierFreq));

            // The stored list is replaced, not appended to, so repeated calls leave only the
            // newest ordering.
            AcpAscendingOrderCarrierIndexList.Clear();
            for (int i = 0; i < nCarriers; i++)
            {
                AcpAscendingOrderCarrierIndexList.Add(indexAndFreqOffsetList[i].index);
            }
            indexAndFreqOffsetList.Clear();
        }

        public double UpperSideBoundaryFreq(OffsetFreqDefineType offsetType)
        {
            double retval = 0.0;
            // The Rel and Abs ACLR test types measure from the Foffset_RAT edge, and every other
            // type from the channel-spacing edge. The edge carrier is chosen among all configured
            // carriers, not only measured ones.
            switch (offsetType)
            {
                case OffsetFreqDefineType.RelAclrTest:
                case OffsetFreqDefineType.AbsAclrTest:
                    retval = McAcpCarrierInfoList[UpperCarrierIndex].StopFrequencyDefinedByFoffsetRAT;
                    break;
                default:
                    retval = McAcpCarrierInfoList[UpperCarrierIndex].ChSpacingStopFrequency;
                    break;
            }
            return retval;
        }

        public double LowerSideBoundaryFreq(OffsetFreqDefineType offsetType)
        {
            double retval = 0.0;
            // Mirror of UpperSideBoundaryFreq for the lowest-frequency carrier.
            switch (offsetType)
            {
                case OffsetFreqDefineType.RelAclrTest:
                case OffsetFreqDefineType.AbsAclrTest:
                    retval = McAcpCarrierInfoList[LowerCarrierIndex].StartFrequencyDefinedByFoffsetRAT;
                    break;
                default:
                    retval = McAcpCarrierInfoList[LowerCarrierIndex].ChSpacingStartFrequency;
                    break;
            }
            return retval;
        }

        /// <summary>
        /// Same scan as UpperCarrierIndex but over a caller-given count, which must not exceed the
        /// list length. Ties keep the first index, and a count of 0 returns 0.
        /// </summary>
        public int UpperCarrierIndexOfRange(int numOfCarriers)
        {
            var carrierFreq = Double.MinValue;
            int upperCarrierIndex = 0;
            for (int i = 0; i < numOfCarriers; i++)
            {
                if (McAcpCarrierInfoList[i].CarrierFrequency > carrierFreq)
                {
                    carrierFreq = McAcpCarrierInfoList[i].CarrierFrequency;
                    upperCarrierIndex = i;
                }
            }
            return upperCarrierIndex;
        }

        /// <summary>
        /// Same scan as LowerCarrierIndex over a caller-given count; a count of 0 returns 0.
        /// </summary>
        public int LowerCarrierIndexOfRange(int numOfCarriers)
        {
            var carrierFreq = Double.MaxValue;
            int lowerCarrierIndex = 0;
            for (int i = 0; i < numOfCarriers; i++)
            {
                if (McAcpCarrierInfoList[i].CarrierFrequency < carrierFreq)
                {
                    carrierFreq = McAcpCarrierInfoList[i].CarrierFrequency;
                    lowerCarrierIndex = i;
                }
            }
            return lowerCarrierIndex;
        }

        public double RFBWOfRange(int numOfCarriers)
        {
            // Like RFBW but limited to the first numOfCarriers entries.
            var startFreq = McAcpCarrierInfoList[LowerCarrierIndexOfRange(numOfCarriers)].StartFrequencyDefinedByFoffsetRAT;
            var stopFreq = McAcpCarrierInfoList[UpperCarrierIndexOfRange(numOfCarriers)].StopFrequencyDefinedByFoffsetRAT;
            var span = stopFreq - startFreq;
            return span;
        }

        /// Index of the carrier which is at the highest frequency.
        public int UpperCarrierIndex
        {
            get
            {
                // Starting at Double.MinValue with a strict comparison means ties keep the lowest
                // index and zero carriers returns 0.
                var carrierFreq = Double.MinValue;
                int upperCarrierIndex = 0;
                for (int i = 0; i < NumberOfCarriers; i++)
                {
                    if (McAcpCarrierInfoList[i].CarrierFrequency > carrierFreq)
                    {
                        carrierFreq = McAcpCarrierInfoList[i].CarrierFrequency;
                        upperCarrierIndex = i;
                    }
                }
                return upperCarrierIndex;
            }
        }

        public int UpperActiveCarrierIndex
        {
            get
            {
                // Measured carriers only; if none is measured the result is 0, the same as when
                // carrier 0 is the answer.
                var carrierFreq = Double.MinValue;
                int upperActiveCarrierIndex = 0;

                for (int i = 0; i < NumberOfCarriers; i++)
                {
                    if (McAcpCarrierInfoList[i].MeasureOn && McAcpCarrierInfoList[i].CarrierFrequency > carrierFreq)
                    {
                        carrierFreq = McAcpCarrierInfoList[i].CarrierFrequency;
                        upperActiveCarrierIndex = i;
                    }
                }
                return upperActiveCarrierIndex;
            }
        }

        /// Index of the carrier which is at the lowest frequency.
        public int LowerCarrierIndex
        {
            get
            {
                // Mirror of UpperCarrierIndex. Ties keep the lowest index and zero carriers
                // returns 0.
                var carrierFreq = Double.MaxValue;
                int lowerCarrierIndex = 0;
                for (int i = 0; i < NumberOfCarriers; i++)
                {
                    if (McAcpCarrierInfoList[i].CarrierFrequency < carrierFreq)
                    {
                        carrierFreq = McAcpCarrierInfoList[i].CarrierFrequency;
                        lowerCarrierIndex = i;
                    }
                }
                return lowerCarrierIndex;
            }
        }

        public int LowerActiveCarrierIndex
        {
            get
            {
                // Measured carriers only; returns 0 when none is measured.
                var carrierFreq = Double.MaxValue;
                int lowerActiveCarrierIndex = 0;

                for (int i = 0; i < NumberOfCarriers; i++)
                {
                    if (McAcpCarrierInfoList[i].MeasureOn && McAcpCarrierInfoList[i].CarrierFrequency < carrierFreq)
                    {
                        carrierFreq = McAcpCarrierInfoList[i].CarrierFrequency;
                        lowerActiveCarrierIndex = i;
                    }
                }
                return lowerActiveCarrierIndex;
            }
        }

        /// The RF bandwidth about SA objects
        public double RFBW
        {
            get
            {
                // From the lowest carrier's Foffset_RAT start to the highest carrier's stop. For
                // example, 990 MHz with 10 MHz spacing starts at 985 MHz, and 1010 MHz with 20 MHz
                // spacing stops at 1020 MHz, giving 35 MHz.
                var startFreq = McAcpCarrierInfoList[LowerCarrierIndex].StartFrequencyDefinedByFoffsetRAT;
                var stopFreq = McAcpCarrierInfoList[UpperCarrierIndex].StopFrequencyDefinedByFoffsetRAT;
                var span = stopFreq - startFreq;
                return span;
            }
        }

        /// The RF bandwidth center frequency about SA objects
        public double RFBWCenterFrequency
        {
            get
            {
                var startFreq = McAcpCarrierInfoList[LowerCarrierIndex].StartFrequencyDefinedByFoffsetRAT;
                // Midpoint of that range; in the example, 985 + 17.5 gives 1002.5 MHz.
                var centerFreq = startFreq + RFBW / 2;
                return centerFreq;
            }
        }

        /// <summary>
        /// The reference frequency of our Acp call out measurement.
        /// </summary>
        public double CarrierRefFrequency
        {
            get
            {
                // 1 GHz is returned when no CarrierRefFreq entry is found.
                var centerFreq = 1e9;
                if (_application != null && _application.CurrentMeasurement != null)
                {
                    var measName = _application.CurrentMeasurement.Name;
                    // The current measurement's own dictionary is checked first, then the
                    // top-level dictionary. Without a current measurement only the top-level entry
                    // is used.
                    var measDic = _dataDictionary.SafeGet<IDataDictionary>(measName);
                    if (measDic.Contains("CarrierRefFreq"))
                    {
                        centerFreq = measDic.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
                    }
                    else if (_dataDictionary.Contains("CarrierRefFreq"))
                    {
                        centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
                    }
                }
                else if (_dataDictionary.Contains("CarrierRefFreq"))
                {
                    centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
                }

                return centerFreq;
            }
        }

        /// <summary>
        /// Get the max nominal guard band.
        /// </summary>
        public double MaxNominalGB
        {
            get
            {
                // Each edge's guard band is half of the channel spacing minus the noise bandwidth,
                // and the larger of the two is returned. For example, 20 MHz spacing with an 18
                // MHz noise bandwidth gives 1 MHz.
                var gbOfLower = McAcpCarrierInfoList[LowerActiveCarrierIndex].ChannelSpacing - McAcpCarrierInfoList[LowerActiveCarrierIndex].ACPMeasNoiseBW;
                var gbOfUpper = McAcpCarrierInfoList[UpperActiveCarrierIndex].ChannelSpacing - McAcpCarrierInfoList[UpperActiveCarrierIndex].ACPMeasNoiseBW;
                return Math.Max(gbOfLower / 2, gbOfUpper / 2);
            }
        }

        /// <summary>
        /// Get aggregated channel measure bandwidth.
        /// </summary>
        public double AggregatedChanMeasBw
        {
            get
            {
                // Centre-to-centre distance of the outer measured carriers, plus each one's
                // half-RB offset and DeltaFoffset. For example, 1000 MHz at 20 MHz spacing and
                // 1020 MHz at 10 MHz spacing on BTS give 20 + 9 + 4.5 + 0.015 = 33.515 MHz.
                return McAcpCarrierInfoList[UpperActiveCarrierIndex].CarrierFrequency - McAcpCarrierInfoList[LowerActiveCarrierIndex].CarrierFrequency +
                    McAcpCarrierInfoList[UpperActiveCarrierIndex].FHalfRBOffset + McAcpCarrierInfoList[LowerActiveCarrierIndex].FHalfRBOffset + DeltaFoffset;
            }
        }

        /// <summary>
        /// Get aggregated channel measure bandwidth center frequency.
        /// </summary>
        public double AggregatedChanMeasBwCenterFreq
        {
            get
            {
                // Starts half of DeltaFoffset below the lower edge, then adds half the bandwidth.
                // In the example, 1000 - 9 - 0.0075 + 16.7575 gives 1007.75 MHz, leaving equal
                // padding on each side.
                return McAcpCarrierInfoList[LowerActiveCarrierIndex].CarrierFrequency - McAcpCarrierInfoList[LowerActiveCarrierIndex].FHalfRBOffset - DeltaFoffset / 2 + AggregatedChanMeasBw / 2;
            }
        }
    }
}
