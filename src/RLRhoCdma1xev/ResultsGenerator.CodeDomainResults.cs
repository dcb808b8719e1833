/*
 * Turns the code-domain output of m_MacMeas and the stored scalar fields into the list results the
 * measurement publishes. CalcCodeDomain wraps the per-code vectors and, when the active-channel
 * list is usable, calls StoreActiveChannelResults. That method classifies each seven-value channel
 * entry and puts recognised kinds ahead of unknown ones. It writes every row through
 * AddActiveChannelEntry into a seven-per-row remote table and an eight-per-row display table.
 * AddActiveChannelEntry derives the symbol rate, display code, sign and time offsets relative to
 * one reference entry, using TimeInChipToUsec for the chip-to-time conversion. CalcScalarResults
 * packs the scalar fields into four fixed-order lists, and CalcMeasOffsetMetrics picks the offset
 * path from m_isSyncError alone.
 */
using BriroDor.Utils;
using BriroDor.Instrument.Shared.Utils;
using Keysight.SA.Data;


namespace BriroDor.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// This class is responsible for generating various metrics output parameters in measurement.
    /// </summary>
    public partial class ResultsGenerator
    {
        #region Methods

        private void CalcMeasOffsetMetrics()
        {
            // Offset metrics are computed only when synchronisation succeeded. After a sync error
            // the invalid path is taken instead.
            if (m_isSyncError == false)
            {
                CalcMeasOffsetMetricsValid();
            }
            else
            {
                CalcMeasOffsetMetricsInvalid();
            }
        }

        /// <summary>
        /// Replaces m_CalcActiveChannelList, which StoreActiveChannelResults and
        /// AddActiveChannelEntry then index into, so this must run before either of them.
        /// </summary>
        private void CalcCodeDomain()
        {
            //Code domain power vector
            m_vresSingleSlotCdpVector.Value = new SAListValue<double>(m_MacMeas.CalculatingCodeDomainPowerVr);
            // These vectors are wrapped as m_MacMeas returns them, with no length or NaN check,
            // unlike the active-channel list below.
            m_vresSingleSlotSymbolWidth.Value = new SAListValue<double>(m_MacMeas.CalculatingSymbolWidthVr);
            m_vresSingleSlotSymbolRate.Value = new SAListValue<double>(m_MacMeas.CalculatingSymbolRateVr);
            m_vresSingleSlotActiveStates.Value = new SAListValue<double>(m_MacMeas.CalculatingActiveStateVr);
            // Kept in a field rather than passed as an argument, because the two helpers read
            // entries from it by index.
            m_CalcActiveChannelList = m_MacMeas.CalculatingActiveChannelListVr;

            // The table is only built when the list holds at least one full seven-value entry and
            // its first value is not NaN. Otherwise the raw list, which may be null, is published
            // as is, together with an empty display list.
            if (null != m_CalcActiveChannelList &&
                m_CalcActiveChannelList.Length >= 7 &&
                false == double.IsNaN(m_CalcActiveChannelList[0]) )
            {
                // Fills m_ActiveChannelListSCPI and m_ActiveChannelListDISP, which must happen
                // before the copies below are taken.
                StoreActiveChannelResults();
                // The results are published through copies, so later resizing or rewriting of the
                // working lists does not change values that have already been published.
                m_vresActiveChannel.Value = ListValueUtil.CopyAndGetSAListValue(m_ActiveChannelListSCPI, m_ActiveChannelListSCPI_Copy);
                m_vresActiveChannelDisp.Value = ListValueUtil.CopyAndGetSAListValue(m_ActiveChannelListDISP, m_ActiveChannelListDISP_Copy);
            }
            else
            {
                // Example: a list of length 5, or one whose first value is NaN, lands here. The
                // remote result then carries those raw values and the display result is empty.
                m_vresActiveChannel.Value = new SAListValue<double>(m_CalcActiveChannelList);
                double[] emptyDispActiveChannelList = new double[0];
                m_vresActiveChannelDisp.Value = new SAListValue<double>(emptyDispActiveChannelList);
            }
        }


        /// <summary>
        /// Works in two passes. The first loop only records which known kinds appear and where. The
        /// second writes rows in a fixed call sequence, so row order is set by that sequence and
        /// not by detection order.
        /// </summary>
        private void StoreActiveChannelResults()
        {
           

            // Every platform sub-type except DoMoBs is decoded with the reverse-link channel
            // patterns. DoMoBs uses the forward-link patterns and has a different choice of time
            // reference.
            bool bIsReverse = (m_PlSubType.Value != PlatformSubType.DoMoBs);

            int activeChanId, channelType, channelVariation;
            // Each has/index pair records whether a kind was seen and the entry of its last
            // occurrence. An index is read only when its flag is set.
            bool hasCPichChannel = false;
            int  cpilotChanIndex = 0;
            bool hasPichChannel = false;
            int  pilotChanIndex = 0;
            bool hasDsc  = false;
            int  dscChanIndex = 0;
            bool hasDncopChannel = false;
            int  dcopChanIndex = 0;
            bool hasRccopChannel = false;
            int  rccopChanIndex = 0;
            bool hasAuxPilotChannel = false;
            int  auxPilotChanIndex = 0;
            
            
            // Aux and access-sync are only set on the reverse path, and the Dncop flag only on the
            // forward path. Each output section below reads just the flags of its own direction.
            bool hasAuxChannel = false;
            int auxChanIndex = 0;
            bool hasAccessSyncChannel = false;
            int accessSyncChanIndex = 0;

            int numUnknownChannels = 0;
            // Each direction has its own unknown buffer, and one call fills only the buffer for
            // the current direction.
            int[] unknownList = new int[256];
            int numRevUnknownChannels = 0;
            int[] revUnknownList = new int[256];
            

            //To ease the process of storing results (especially when sorting active channel results on MS side),
            //iterate the channel list in 7 steps (l,i,symbol_sign,weight.re, weight.im)  //

            int numChannels = (int)m_MacMeas.NumActiveChannels;
            // Example: with NumActiveChannels of 3, the loop reads entries starting at 0, 7 and 14
            // and needs a list of at least 21 values.
            for (int chanIndex = 0; chanIndex < numChannels; chanIndex++)
            {
                // Each detected channel takes seven consecutive doubles, so entry n starts at n*7.
                // The loop trusts NumActiveChannels and not the list length, so a count larger
                // than Length/7 would read past the end of the list.
                channelType = (int)m_CalcActiveChannelList[chanIndex * 7];
                // Fields 0 to 2 are used here only to classify the entry. AddActiveChannelEntry
                // reads the same entry again, fields 0 to 6, to build the row.
                channelVariation = (int)m_CalcActiveChannelList[chanIndex * 7 + 1];
                activeChanId = (int)m_CalcActiveChannelList[chanIndex * 7 + 2];

                // bIsReverse selects which pattern set applies to every entry in this call, so one
                // list is never split between the two pattern sets.
                if (bIsReverse)
                {
                    // A later entry that matches the same pattern overwrites the stored index, so
                    // only the last match of each known kind is reported. The earlier ones are
                    // dropped from both tables, and those rows stay at whatever the resize left in
                    // them.
                    if (channelType == 4 && channelVariation == 0 && activeChanId == 0)  //Reverse base pilot channel
                    {
                        // On the reverse path, the entry matching this first pattern later becomes
                        // the time reference for all rows.
                        hasCPichChannel = true;
                        cpilotChanIndex = chanIndex;
                    }
                    else if (channelType == 4 && channelVariation == 4 && activeChanId == 0) //Reverse traffic pilot channels
                    {
                        hasPichChannel = true;
                        pilotChanIndex = chanIndex;
                    }
                    else if (channelType == 5 && channelVariation == ACK_DSC_CHANNEL_INDEX && activeChanId == 0)  //Dsc channels
                    {
                        // The reverse DSC pattern compares its variation against
                        // ACK_DSC_CHANNEL_INDEX, unlike the fixed values of the forward DSC
                        // pattern.
                        hasDsc = true;
                        dscChanIndex = chanIndex;
                    }
                    else if (channelType == 4 && channelVariation == 8 && activeChanId == 1) //Rcop channels
                    {
                        // The Rcop pattern, type 4, variation 8 and id 1, is the same in both
                        // directions.
                        hasRccopChannel = true;
                        rccopChanIndex = chanIndex;
                    }
                    else if (channelType == 5 && channelVariation == AUX_PILOT_CHANNEL_INDEX && activeChanId == 0)  //Aux Pilot channels
                    {
                        // Aux pilot also compares against a named constant,
                        // AUX_PILOT_CHANNEL_INDEX, and requires id 0.
                        hasAuxPilotChannel = true;
                        auxPilotChanIndex = chanIndex;
                    }
                    else if (channelType == 2 && channelVariation == 2 && (activeChanId == 1 || activeChanId == 2))  //Aux channels
                    {
                        // Ids 1 and 2 both match here and share one slot, so when both appear only
                        // the later entry gets a row.
                        hasAuxChannel = true;
                        auxChanIndex = chanIndex;
                    }
                    else if (channelType == 1 && channelVariation == 1 && activeChanId == 2)  //Rev Access Sync channel
                    {
                        // Access sync needs type 1, variation 1 and id 2. Its row comes after the
                        // aux row even though both get group number 6.
                        hasAccessSyncChannel = true;
                        accessSyncChanIndex = chanIndex;
                    }
                    else
                    {
                        // Channels that match no known pattern are kept in detection order and are
                        // appended after the recognised channels. The 256-slot buffer bounds how
                        // many unmatched channels one call can hold.
                        revUnknownList[numRevUnknownChannels++] = chanIndex;
                    }
                }
                else
                {
                    // This condition is identical to the one on the next else-if, so on this
                    // branch a matching entry always sets the pilot flag and never the
                    // filtered-pilot flag.
                    if (channelType == 4 && channelVariation == 0 && activeChanId == 0)  //Forward base pilot channel
                    {
                        // On the forward path this pilot, not the filtered pilot, becomes the time
                        // reference.
                        hasPichChannel = true;
                        pilotChanIndex = chanIndex;
                    }
                    else if (channelType == 4 && channelVariation == 0 && activeChanId == 0)  //Forward pilot channel, usually the same as filtered pilot
                    {
                        hasCPichChannel = true;
                        cpilotChanIndex = chanIndex;
                    }
                    else if (channelType == 3 && channelVariation == 4 && activeChanId == 0)  //Dsc channels
                    {
                        // The forward DSC pattern is fixed at type 3, variation 4 and id 0.
                        hasDsc = true;
                        dscChanIndex = chanIndex;
                    }
                    else if (channelType == 4 && channelVariation == 8 && activeChanId == 1)  //Rcop channels
                    {
                        hasRccopChannel = true;
                        rccopChanIndex = chanIndex;
                    }
                    else if (channelType == 2 && channelVariation == 2 && activeChanId == 1) //Dncop channels
                    {
                        // This is the reverse Aux pattern narrowed to id 1. A forward entry with
                        // type 2, variation 2 and id 2 falls through to the unknown list.
                        hasDncopChannel = true;
                        dcopChanIndex = chanIndex;
                    }
                    else
                    {
                        // The forward buffer is also bounded at 256 entries.
                        unknownList[numUnknownChannels++] = chanIndex;
                    }
                }
            }

            // The remote-query table keeps seven values per channel and the display table keeps
            // eight, with the extra field being the channel group number. Both are resized before
            // any entry is written, because AddActiveChannelEntry writes by index.
            int scpiListResizeDim = numChannels * 7;
            // Example: 3 channels give 21 remote values and 24 display values.
            int dispListResizeDim = numChannels * 8;
            // Each input entry yields at most one row, because it matches at most one kind, only
            // the last of each kind is kept, and each unknown gets one row. So every row index
            // written below stays under numChannels.
            m_ActiveChannelListSCPI.Resize( scpiListResizeDim );
            m_ActiveChannelListDISP.Resize( dispListResizeDim );

            // Counts rows as they are written. It is the row position in both tables, not a
            // property of the channel.
            int scpiGroupIndex = 0;
            // -1 means no time reference. AddActiveChannelEntry then gives non-reference rows
            // negative infinity and NaN offsets instead of differences.
            int activeChanRef = -1;
            if (bIsReverse)
            {
                //hasCPichChannel is used to determine if time reference exists.
                if (hasCPichChannel == true)
                {
                    // On the reverse path the filtered-pilot entry is the reference, so the plain
                    // pilot row is measured against it.
                    activeChanRef = cpilotChanIndex;
                }
                else
                {
                    activeChanRef = -1;
                }

                // The order of these calls sets the row order in both output tables. The reference
                // channel is always written first when it exists, and the first argument is the
                // group number shown on the display.
                if (hasCPichChannel == true) AddActiveChannelEntry(0, cpilotChanIndex, scpiGroupIndex++, true, activeChanRef);
                // Reverse group numbers are fixed per kind and not consecutive: 0, 1, 2, 4, 5 and
                // 6, with 3 unused. scpiGroupIndex, in contrast, counts up without gaps.
                if (hasPichChannel == true) AddActiveChannelEntry(1, pilotChanIndex, scpiGroupIndex++, false, activeChanRef);
                if (hasDsc == true) AddActiveChannelEntry(2, dscChanIndex, scpiGroupIndex++, false, activeChanRef);
                if (hasRccopChannel == true) AddActiveChannelEntry(4, rccopChanIndex, scpiGroupIndex++, false, activeChanRef);
                if (hasAuxPilotChannel == true) AddActiveChannelEntry(5, auxPilotChanIndex, scpiGroupIndex++, false, activeChanRef);
                if (hasAuxChannel == true) AddActiveChannelEntry(6, auxChanIndex, scpiGroupIndex++, false, activeChanRef);
                // Aux and access-sync channels both use group number 6.
                if (hasAccessSyncChannel == true) AddActiveChannelEntry(6, accessSyncChanIndex, scpiGroupIndex++, false, activeChanRef);

                for (int i = 0; i < numRevUnknownChannels; i++ )
                {
                    // Unrecognised channels get group number -999 so the display can tell them
                    // apart from known groups.
                    AddActiveChannelEntry(-999, revUnknownList[i], scpiGroupIndex++, false, activeChanRef);
                }
            }
            else
            {
                //hasPichChannel is used to determine if time reference exists.
                if (hasPichChannel == true)
                {
                    // Forward uses the pilot entry as reference, which is why pilot and filtered
                    // pilot swap places in the row order compared with the reverse path.
                    activeChanRef = pilotChanIndex;
                }
                else
                {
                    activeChanRef = -1;
                }

                // Forward group numbers are 0, 1, 3, 4 and 6. Only the reference row gets
                // isReference true.
                if (hasPichChannel == true) AddActiveChannelEntry(0, pilotChanIndex, scpiGroupIndex++, true, activeChanRef);
                if (hasCPichChannel == true) AddActiveChannelEntry(1, cpilotChanIndex, scpiGroupIndex++, false, activeChanRef) ;
                if (hasDsc == true) AddActiveChannelEntry(3, dscChanIndex, scpiGroupIndex++, false, activeChanRef);
                if (hasRccopChannel == true) AddActiveChannelEntry(4, rccopChanIndex, scpiGroupIndex++, false, activeChanRef);
                if (hasDncopChannel == true) AddActiveChannelEntry(6, dcopChanIndex, scpiGroupIndex++, false, activeChanRef);
                

                for (int i = 0; i < numUnknownChannels; i++ )
                {
                    // Forward unknowns also get -999 and follow every known kind, in detection
                    // order.
                    AddActiveChannelEntry(-999, unknownList[i], scpiGroupIndex++, false, activeChanRef) ;
                }
            }
        }

        /// <summary>
        /// Builds one row of each table from list entry activeChanId and writes it at row
        /// scpiGroupIndex. channel is stored only as the display group number, and refActiveChanId
        /// is the reference entry or -1.
        /// </summary>
        private void AddActiveChannelEntry(int channel, int activeChanId, int scpiGroupIndex, bool isReference, int refActiveChanId)
        {
            // The entry's first field is used as a spreading-factor exponent: a value of 4 gives
            // code 2^4 = 16 and symbol rate 1.2288e6 / 16 = 76800 symbols per second.
            double spreadingFactor = m_CalcActiveChannelList[activeChanId * 7];
            // Example: an exponent of 2.5 gives a display code of about 5.657, while the loop
            // below runs twice and gives a rate of 307200.
            double code = System.Math.Pow(2.0, spreadingFactor);
            // The starting rate, which each spreading step below halves.
            double symbolRate = 1.2288e6;
            // Halving once per step gives the same value as dividing by 2^spreadingFactor. The
            // cast truncates toward zero, so a fractional or negative exponent leaves the rate at
            // 1.2288e6 while the display code still uses the unrounded power.
            for (int i = 0; i < (int)spreadingFactor; i++)
            {
                symbolRate /= 2.0;
            }

            // Field 1 is copied unchanged into field 1 of both tables.
            double walshCode = (double)m_CalcActiveChannelList[activeChanId * 7 + 1];

            // Field 2 is cast to int before the switch, so a value of 1.7 is treated as 1 and
            // gives -1.
            double symSign = (double)m_CalcActiveChannelList[activeChanId * 7 + 2];
            double symbolSign = 1.0;
            // The sign code maps 0 to +1, 1 to -1 and 2 to 0. Any other value falls back to +1.
            switch ((int)symSign)
            {
                case 0:
                    symbolSign = 1.0;
                    break;
                case 1:
                    symbolSign = -1.0;
                    break;
                case 2:
                    symbolSign = 0.0;
                    break;
                default:
                    symbolSign = 1.0;
                    break;
            }

            // channel= {... weight.re, weight.im}
            double weightRe = m_CalcActiveChannelList[activeChanId * 7 + 3];
            // Fields 3 and 4 are copied unchanged into both tables as the real and imaginary
            // parts.
            double weightIm = m_CalcActiveChannelList[activeChanId * 7 + 4];
            // Every branch below assigns all four values, as C# definite assignment requires
            // before they are stored in the rows.
            double timeOffsetInUsec;
            double timeOffsetInSec;
            double finalslot_timeOffsetInUsec;
            double finalslot_timeOffsetInSec;	// final slot timeOffset
            // The reference entry must point at the same list entry as the time reference, or its
            // zero offsets would not match what the other rows are measured against.
            if (isReference)
            {
                AssertUtil.DebugAssert("ResultsGenerator", activeChanId == refActiveChanId, "activeChanId != refActiveChanId", "", null);
            }

            // Per-channel time offsets are only produced when the multi-channel estimator is off.
            // With it on, every channel, including the reference, reports NaN and negative
            // infinity.
            if (m_MultiChannelEstimator.Value == OnOffValue.Off)
            {
                // The reference row gets zero in all four offset fields, since it is its own time
                // base.
                if (isReference)
                {
                    timeOffsetInUsec = 0.0;
                    timeOffsetInSec = 0.0;
                    finalslot_timeOffsetInUsec = 0.0;
                    finalslot_timeOffsetInSec = 0.0;
                }
                else if (refActiveChanId >= 0)
                {
                    // timeOffset
                    double chanTimeOffset = m_CalcActiveChannelList[activeChanId * 7 + 5] - m_CalcActiveChannelList[refActiveChanId * 7 + 5];
                    // Example: field 5 values of 40 chips for this entry and 10 chips for the
                    // reference give a difference of 30 chips. That difference is then converted
                    // with the current chip rate.
                    double lTimeInUsec = TimeInChipToUsec(chanTimeOffset);
                    timeOffsetInUsec = lTimeInUsec;
                    // The second-based value is derived from the microsecond one, so both come
                    // from the same chip-rate conversion.
                    timeOffsetInSec = lTimeInUsec * RATIO_USEC_TO_SEC;

                    // final slot timeoffset
                    finalslot_timeOffsetInSec = m_CalcActiveChannelList[activeChanId * 7 + 6] - m_CalcActiveChannelList[refActiveChanId * 7 + 6];
                    finalslot_timeOffsetInUsec = finalslot_timeOffsetInSec;
                }
                else
                {
                    // No reference exists in this list, so non-reference rows get negative
                    // infinity in the microsecond display fields and NaN in the second-based
                    // remote fields.
                    timeOffsetInUsec = double.NegativeInfinity;
                    timeOffsetInSec = double.NaN;
                    finalslot_timeOffsetInUsec = double.NegativeInfinity;
                    finalslot_timeOffsetInSec = double.NaN;
                }
            }
            else
            {
                timeOffsetInUsec = double.NegativeInfinity;
                timeOffsetInSec = double.NaN;
                finalslot_timeOffsetInUsec = double.NegativeInfinity;
                finalslot_timeOffsetInSec = double.NaN;
            }

            // Assemble m_ActiveChannelList (for SCPI)
            // Assemble m_ActiveChannelDispList (For Display)

            m_ActiveChannelListSCPI[scpiGroupIndex * 7 + 0] = symbolRate;
            // In order, the remote row holds the symbol rate, field 1, the sign, the weight's real
            // and imaginary parts, the time offset in seconds and the final-slot offset.
            m_ActiveChannelListSCPI[scpiGroupIndex * 7 + 1] = walshCode;
            m_ActiveChannelListSCPI[scpiGroupIndex * 7 + 2] = symbolSign;
            m_ActiveChannelListSCPI[scpiGroupIndex * 7 + 3] = weightRe;
            m_ActiveChannelListSCPI[scpiGroupIndex * 7 + 4] = weightIm;
            m_ActiveChannelListSCPI[scpiGroupIndex * 7 + 5] = timeOffsetInSec;
            m_ActiveChannelListSCPI[scpiGroupIndex * 7 + 6] = finalslot_timeOffsetInSec;

            // The display row differs from the remote row in three places. Field 0 holds the code
            // 2^exponent instead of the symbol rate, field 5 holds microseconds, and an extra
            // field 7 holds the group number.
            m_ActiveChannelListDISP[scpiGroupIndex * 8 + 0] = code;
            m_ActiveChannelListDISP[scpiGroupIndex * 8 + 1] = walshCode;
            m_ActiveChannelListDISP[scpiGroupIndex * 8 + 2] = symbolSign;
            m_ActiveChannelListDISP[scpiGroupIndex * 8 + 3] = weightRe;
            m_ActiveChannelListDISP[scpiGroupIndex * 8 + 4] = weightIm;
            m_ActiveChannelListDISP[scpiGroupIndex * 8 + 5] = timeOffsetInUsec;
            m_ActiveChannelListDISP[scpiGroupIndex * 8 + 6] = finalslot_timeOffsetInUsec;
            // This is the group number chosen in StoreActiveChannelResults: -999 for unrecognised
            // channels, and a shared 6 for reverse aux and access sync.
            m_ActiveChannelListDISP[scpiGroupIndex * 8 + 7] = channel;

        }


        /// <summary>
        /// Converts a chip count to microseconds using the configured chip rate. A zero chip rate
        /// gives infinity or NaN rather than an exception, because this is floating-point division.
        /// </summary>
        private double TimeInChipToUsec(double chipVal)
        {
            // Example: a chipVal of 1228.8 with a chip rate of 1.2288e6 gives 1e-3 before the
            // SEC_TO_USEC_RATE scaling. A negative chipVal, such as a channel ahead of its
            // reference, keeps its sign.
            double lTimeInUsec = chipVal / m_ChipRate.Value;
            lTimeInUsec *= SEC_TO_USEC_RATE;
            return lTimeInUsec;
        }


        /// <summary>
        /// Calculates the scalar results for the various metrics.
        /// </summary>
        private void CalcScalarResults()
        {
            // Every list below is a fixed-order snapshot of the m_sres fields as they stand after
            // SetupScalarResults returns, and this method changes none of those fields. In the
            // first, 22-slot list, the active-channel count is tested with a negative check, as
            // the indices are, while the average and peak lists test it for negative infinity. A
            // value of -1 therefore reads NaN in the first list and -1 in the other two.
            SetupScalarResults();
            // Negative infinity is the marker for an unavailable value and is reported as NaN.
            // Code indices and counts use a negative value as the marker instead. In this list,
            // slot 2 takes the peak-of-peak EVM and slot 8 the peak-of-peak CDE, not the average
            // values used in the average list.
            m_ScalarResults1.Value = new SAListValue<double>(new double[]{
                                                           // Average Metrics
                                                           (double.IsNegativeInfinity(m_sresAvgRmsEvm.Value) ? double.NaN : m_sresAvgRmsEvm.Value),                      //1.avgRmsEvm                  dB
                                                           (double.IsNegativeInfinity(m_sresPeakPeakEvm.Value) ? double.NaN : m_sresPeakPeakEvm.Value),                   //2.avgPeakEvm                 dB
                                                           (double.IsNegativeInfinity(m_sresAvgRmsMagError.Value) ? double.NaN : m_sresAvgRmsMagError.Value),                   //3.avgRmsMagError             
                                                           (double.IsNegativeInfinity(m_sresAvgRmsPhaseError.Value) ? double.NaN : m_sresAvgRmsPhaseError.Value),           //4.avgPhaseMagError           deg
                                                           (double.IsNegativeInfinity(m_sresAvgIqOffset.Value) ? double.NaN : m_sresAvgIqOffset.Value),                   //5.avgIqOrigOffset            dB
                                                           (double.IsNegativeInfinity(m_sresAvgFrequencyError.Value) ? double.NaN : m_sresAvgFrequencyError.Value),               //6.avgFreqError               Hz
                                                           (double.IsNegativeInfinity(m_sresAvgRho.Value) ? double.NaN : m_sresAvgRho.Value),                             //7.avgRho                     
                                                           (double.IsNegativeInfinity(m_sresPeakPeakCde.Value) ? double.NaN : m_sresPeakPeakCde.Value),                   //8.avgPeakCde                 dB
                                                           (m_sresPeakPeakCdeCodeIndexIq.Value < 0) ? (double)double.NaN : (double)m_sresPeakPeakCdeCodeIndexIq.Value,   //9.avgPeakCdeCodeIndexIq      
                                                           (m_sresAvgActiveChannels.Value < 0) ? (double)double.NaN : (double)m_sresAvgActiveChannels.Value,   //10.avgNumActiveChanNum       
                                                           (double.IsNegativeInfinity(m_sresAvgTimeOffset.Value) ? double.NaN : m_sresAvgTimeOffset.Value),               //11.avgTimeOffset             sec
                                                           (double.IsNegativeInfinity(m_sresPeakMaxInactivePower.Value) ? double.NaN : m_sresPeakMaxInactivePower.Value), //12.avgMaxInactivePower       dB
                                                           (double.IsNegativeInfinity(m_sresAvgRRIRelPower.Value) ? double.NaN : m_sresAvgRRIRelPower.Value),              //13.avgRRIRelPower            dB
                                                           (double.IsNegativeInfinity(m_sresAvgDRCRelPower.Value) ? double.NaN : m_sresAvgDRCRelPower.Value),              //14.avgDRCRelPower            dB
                                                           (double.IsNegativeInfinity(m_sresAvgACKRelPower.Value) ? double.NaN : m_sresAvgACKRelPower.Value),              //15.avgACKRelPower            dB
                                                           (double.IsNegativeInfinity(m_sresAvgDataRelPower.Value) ? double.NaN : m_sresAvgDataRelPower.Value),            //16.avgDataRelPower           dB
                                                           double.NaN,                                                                                                    //17.avgBSRelPower             dB
                                                           double.NaN,                                                                                                    //18.avgMSRelPower             dB
                                                           (double.IsNegativeInfinity(m_sresAvgAuxPilotRelPower.Value) ? double.NaN : m_sresAvgAuxPilotRelPower.Value),    //19.avgAuxPilotRelPower       dB          
                                                           (m_sresFirstSlotIndex.Value < 0) ? (double)double.NaN : (double)m_sresFirstSlotIndex.Value,                 //20.FirstSlotIndex            
                                                           (double.IsNegativeInfinity(m_sresAvgTotalPower.Value) ? double.NaN : m_sresAvgTotalPower.Value),               //21.avgTotalPower             dBfs
                                                           (double.IsNegativeInfinity(m_sresAvgDSCRelPower.Value) ? double.NaN : m_sresAvgDSCRelPower.Value)               //22.avgDSCRelPower             dB
                                                       });

            // Clients read these lists by position, so inserting or removing an entry shifts every
            // value after it.
            m_vresAvgMetrics.Value = new SAListValue<double>(new double[]{
                                                           // Average Metrics
                                                           (double.IsNegativeInfinity(m_sresAvgRmsEvm.Value) ? double.NaN : m_sresAvgRmsEvm.Value),                        //1.avgRmsEvm                  dB
                                                           (double.IsNegativeInfinity(m_sresAvgPeakEvm.Value) ? double.NaN : m_sresAvgPeakEvm.Value),                     //2.avgPeakEvm                 dB
                                                           (double.IsNegativeInfinity(m_sresAvgRmsMagError.Value) ? double.NaN : m_sresAvgRmsMagError.Value),                     //3.avgRmsMagError             
                                                           (double.IsNegativeInfinity(m_sresAvgRmsPhaseError.Value) ? double.NaN : m_sresAvgRmsPhaseError.Value),             //4.avgPhaseMagError           deg
                                                           (double.IsNegativeInfinity(m_sresAvgIqOffset.Value) ? double.NaN : m_sresAvgIqOffset.Value),                     //5.avgIqOrigOffset            dB
                                                           (double.IsNegativeInfinity(m_sresAvgFrequencyError.Value) ? double.NaN : m_sresAvgFrequencyError.Value),                 //6.avgFreqError               Hz
                                                           (double.IsNegativeInfinity(m_sresAvgRho.Value) ? double.NaN : m_sresAvgRho.Value),                               //7.avgRho                     
                                                           (double.IsNegativeInfinity(m_sresAvgPeakCde.Value) ? double.NaN : m_sresAvgPeakCde.Value),                       //8.avgPeakCde                 dB
                                                           (m_sresAvgPeakCdeCodeIndexIq.Value < 0) ? (double) double.NaN : (double) m_sresAvgPeakCdeCodeIndexIq.Value,      //9.avgPeakCdeCodeIndexIq      
                                                           (double.IsNegativeInfinity(m_sresAvgActiveChannels.Value) ? double.NaN : m_sresAvgActiveChannels.Value),         //10.avgNumActiveChanNum       
                                                           (double.IsNegativeInfinity(m_sresAvgTimeOffset.Value) ? double.NaN : m_sresAvgTimeOffset.Value),                 //11.avgTimeOffset             sec
                                                           (double.IsNegativeInfinity(m_sresAvgMaxInactivePower.Value) ? double.NaN : m_sresAvgMaxInactivePower.Value),     //12.avgMaxInactivePower       dB
                                                           (double.IsNegativeInfinity(m_sresAvgPilotPower.Value) ? double.NaN : m_sresAvgPilotPower.Value),                 //13.avgPilotPower             dBm
                                                           (double.IsNegativeInfinity(m_sresAvgRRIPower.Value) ? double.NaN : m_sresAvgRRIPower.Value),                     //14.avgRRIPower               dBm
                                                           (double.IsNegativeInfinity(m_sresAvgRRIRelPower.Value) ? double.NaN : m_sresAvgRRIRelPower.Value),               //15.avgRRIRelPower            dB
                                                           (double.IsNegativeInfinity(m_sresAvgDRCPower.Value) ? double.NaN : m_sresAvgDRCPower.Value),                     //16.avgDRCPower               dBm
                                                           (double.IsNegativeInfinity(m_sresAvgDRCRelPower.Value) ? double.NaN : m_sresAvgDRCRelPower.Value),               //17.avgDRCRelPower            dB
                                                           (double.IsNegativeInfinity(m_sresAvgACKPower.Value) ? double.NaN : m_sresAvgACKPower.Value),                     //18.avgACKPower               dBm
                                                           (double.IsNegativeInfinity(m_sresAvgACKRelPower.Value) ? double.NaN : m_sresAvgACKRelPower.Value),               //19.avgACKRelPower            dB
                                                           (double.IsNegativeInfinity(m_sresAvgDataPower.Value) ? double.NaN : m_sresAvgDataPower.Value),                   //20.avgDataPower              dBm
                                                           (double.IsNegativeInfinity(m_sresAvgDataRelPower.Value) ? double.NaN : m_sresAvgDataRelPower.Value),             //21.avgDataRelPower           dB
                                                           double.NaN,                                                                                                       //22.avgBSPower                dBm
                                                           double.NaN,                                                                                                       //23.avgMSPower                dBm
                                                           double.NaN,                                                                                                       //24.avgBSRelPower             dB
                                                           double.NaN,                                                                                                       //25.avgMSRelPower             dB
                                                           (double.IsNegativeInfinity(m_sresAvgAuxPilotPower.Value) ? double.NaN : m_sresAvgAuxPilotPower.Value),           //26.avgAuxPilotPower          dBm
                                                           (double.IsNegativeInfinity(m_sresAvgAuxPilotRelPower.Value) ? double.NaN : m_sresAvgAuxPilotRelPower.Value),     //27.avgAuxPilotRelPower       dB
                                                           (double.IsNegativeInfinity(m_sresAvgTotalPower.Value) ? double.NaN : m_sresAvgTotalPower.Value),                 //28.avgTotalPower             dBfs
                                                           (double.IsNegativeInfinity(m_sresAvgRRIPilotPower.Value) ? double.NaN : m_sresAvgRRIPilotPower.Value),           //29.avgMaxRRIPilotPower       dBm or dBfs
                                                           (double.IsNegativeInfinity(m_sresAvgDSCPower.Value) ? double.NaN : m_sresAvgDSCPower.Value),                     //30.avgDSCPower               dBm
                                                           (double.IsNegativeInfinity(m_sresAvgDSCRelPower.Value) ? double.NaN : m_sresAvgDSCRelPower.Value)                //31.avgDSCRelPower            dB
                                                       });

            // The peak list follows the average list's 31-slot layout slot for slot, and slots 22
            // to 25 are always NaN in both lists.
            m_vresPeakMetrics.Value = new SAListValue<double>(new double[]{
                                                           // Peak Metrics
                                                           (double.IsNegativeInfinity(m_sresPeakRmsEvm.Value) ? double.NaN : m_sresPeakRmsEvm.Value),                      //1.maxRmsEvm                  dB
                                                           (double.IsNegativeInfinity(m_sresPeakPeakEvm.Value) ? double.NaN : m_sresPeakPeakEvm.Value),                   //2.peakEvm                    dB
                                                           (double.IsNegativeInfinity(m_sresPeakRmsMagError.Value) ? double.NaN : m_sresPeakRmsMagError.Value),                   //3.maxRmsMagError               
                                                           (double.IsNegativeInfinity(m_sresPeakRmsPhaseError.Value) ? double.NaN : m_sresPeakRmsPhaseError.Value),           //4.maxPhaseMagError             deg
                                                           (double.IsNegativeInfinity(m_sresPeakIqOffset.Value) ? double.NaN : m_sresPeakIqOffset.Value),                   //5.maxIqOrigOffset              dB
                                                           (double.IsNegativeInfinity(m_sresPeakFrequencyError.Value) ? double.NaN : m_sresPeakFrequencyError.Value),               //6.maxFreqError                 Hz
                                                           (double.IsNegativeInfinity(m_sresPeakRho.Value) ? double.NaN : m_sresPeakRho.Value),                             //7.maxRho                       
                                                           (double.IsNegativeInfinity(m_sresPeakPeakCde.Value) ? double.NaN : m_sresPeakPeakCde.Value),                   //8.maxPeakCde                   dB
                                                           (m_sresPeakPeakCdeCodeIndexIq.Value < 0) ? (double) double.NaN : (double) m_sresPeakPeakCdeCodeIndexIq.Value,    //9.maxPeakCdeCodeIndexIq      
                                                           (double.IsNegativeInfinity(m_sresPeakActiveChannels.Value) ? double.NaN : m_sresPeakActiveChannels.Value),         //10.maxNumActiveChanNum       
                                                           (double.IsNegativeInfinity(m_sresPeakTimeOffset.Value) ? double.NaN : m_sresPeakTimeOffset.Value),                 //11.maxTimeOffset               sec
                                                           (double.IsNegativeInfinity(m_sresPeakMaxInactivePower.Value) ? double.NaN : m_sresPeakMaxInactivePower.Value),     //12.maxMaxInactivePower         dB
                                                           (double.IsNegativeInfinity(m_sresPeakPilotPower.Value) ? double.NaN : m_sresPeakPilotPower.Value),                 //13.maxPilotPower               dBm
                                                           (double.IsNegativeInfinity(m_sresPeakRRIPower.Value) ? double.NaN : m_sresPeakRRIPower.Value),                     //14.maxRRIPower                 dBm
                                                           (double.IsNegativeInfinity(m_sresPeakRRIRelPower.Value) ? double.NaN : m_sresPeakRRIRelPower.Value),               //15.maxRRIRelPower              dB
                                                           (double.IsNegativeInfinity(m_sresPeakDRCPower.Value) ? double.NaN : m_sresPeakDRCPower.Value),                     //16.maxDRCPower                 dBm
                                                           (double.IsNegativeInfinity(m_sresPeakDRCRelPower.Value) ? double.NaN : m_sresPeakDRCRelPower.Value),               //17.maxDRCRelPower              dB
                                                           (double.IsNegativeInfinity(m_sresPeakACKPower.Value) ? double.NaN : m_sresPeakACKPower.Value),                     //18.maxACKPower                 dBm
                                                           (double.IsNegativeInfinity(m_sresPeakACKRelPower.Value) ? double.NaN : m_sresPeakACKRelPower.Value),               //19.maxACKRelPower              dB
                                                           (double.IsNegativeInfinity(m_sresPeakDataPower.Value) ? double.NaN : m_sresPeakDataPower.Value),                   //20.maxDataPower                dBm
                                                           (double.IsNegativeInfinity(m_sresPeakDataRelPower.Value) ? double.NaN : m_sresPeakDataRelPower.Value),             //21.maxDataRelPower             dB
                                                           double.NaN,                                                                                                         //22.maxBSPower                  dBm
                                                           double.NaN,                                                                                                         //23.maxMSPower                  dBm
                                                           double.NaN,                                                                                                         //24.maxBSRelPower               dB
                                                           double.NaN,                                                                                                         //25.maxMSRelPower               dB
                                                           (double.IsNegativeInfinity(m_sresPeakAuxPilotPower.Value) ? double.NaN : m_sresPeakAuxPilotPower.Value),           //26.maxAuxPilotPower            dBm, dBfs
                                                           (double.IsNegativeInfinity(m_sresPeakAuxPilotRelPower.Value) ? double.NaN : m_sresPeakAuxPilotRelPower.Value),     //27.maxAuxPilotRelPower         dB          
                                                           (double.IsNegativeInfinity(m_sresPeakTotalPower.Value) ? double.NaN : m_sresPeakTotalPower.Value),                 //28.maxTotalPower               dBfs
                                                           (double.IsNegativeInfinity(m_sresPeakRRIPilotPower.Value) ? double.NaN : m_sresPeakRRIPilotPower.Value),           //29.maxRRIPilotPower            dBm
                                                           (double.IsNegativeInfinity(m_sresPeakDSCPower.Value) ? double.NaN : m_sresPeakDSCPower.Value),                     //30.maxDSCPower                 dBm
                                                           (double.IsNegativeInfinity(m_sresPeakDSCRelPower.Value) ? double.NaN : m_sresPeakDSCRelPower.Value)                //31.maxDSCRelPower              dB
                                                       });

            // Sync failure is not checked here. This list reports whatever CalcMeasOffsetMetrics
            // left in the offset fields, with negative infinity mapped to NaN.
            m_vresMeasOffsetMetrics.Value = new SAListValue<double>(new double[]{
                                                           // Meas Offset Metrics
                                                           (double.IsNegativeInfinity(m_sresMeasOffsetRmsEvm.Value) ? double.NaN : m_sresMeasOffsetRmsEvm.Value),          //1.measOffsetRmsEvm              dB
                                                           (double.IsNegativeInfinity(m_sresMeasOffsetPeakEvm.Value) ? double.NaN : m_sresMeasOffsetPeakEvm.Value),        //2.measOffsetPeakEvm             dB
                                                           (double.IsNegativeInfinity(m_sresMeasOffsetMagError.Value) ? double.NaN : m_sresMeasOffsetMagError.Value),        //3.measOffsetRmsMagError         
                                                           (double.IsNegativeInfinity(m_sresMeasOffsetPhaseError.Value) ? double.NaN : m_sresMeasOffsetPhaseError.Value),   //4.measOffsetRmsPhaseError       deg
                                                           (double.IsNegativeInfinity(m_sresMeasOffsetIqOffset.Value) ? double.NaN : m_sresMeasOffsetIqOffset.Value),        //5.measOffsetIqOrigOffset        dB
                                                           (double.IsNegativeInfinity(m_sresMeasOffsetFreqError.Value) ? double.NaN : m_sresMeasOffsetFreqError.Value),      //6.measOffsetFreqError           Hz
                                                           (double.IsNegativeInfinity(m_sresMeasOffsetRho.Value) ? double.NaN : m_sresMeasOffsetRho.Value),                  //7.measOffsetRho                 
                                                           (double.IsNegativeInfinity(m_sresMeasOffsetPeakCde.Value) ? double.NaN : m_sresMeasOffsetPeakCde.Value),          //8.measOffsetPeakCde             dB
                                                           (m_sresMeasOffsetPeakCdeCodeIndexIq.Value < 0) ? (double) double.NaN : (double) m_sresMeasOffsetPeakCdeCodeIndexIq.Value,                  //9.measOffsetPeakCdeCodeIndexIq               
                                                           (double.IsNegativeInfinity(m_sresMeasOffsetNumOfActiveChannels.Value) ? double.NaN : m_sresMeasOffsetNumOfActiveChannels.Value),//10.measOffsetNumOfActiveChannels     
                                                           (double.IsNegativeInfinity(m_sresMeasOffsetTimeOffset.Value) ? double.NaN : m_sresMeasOffsetTimeOffset.Value),        //11.measOffsetTimeOffset         sec
                                                           (double.IsNegativeInfinity(m_sresMeasOffsetTotalPower.Value) ? double.NaN : m_sresMeasOffsetTotalPower.Value)    //12.measOffsetTotalPower         dBfs
                                                       });
        }
        #endregion
    }// end class ResultsGenerator
} // end BriroDor.Measurements.RLRhoCdma1xev namespace
