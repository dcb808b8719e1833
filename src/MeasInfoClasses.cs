using System.Collections.Generic;

namespace BriroDor.Measurements
{
    /// <summary>
    /// SingleCarrier carrier info for ACP, CHP, SEM, RefViewPower and Occupied BW
    /// </summary>
    public abstract class SingleCarrierInfo
    {
        /// <summary>
        /// Per-carrier measure on/off indicator
        /// </summary>
        public abstract bool MeasureOn { get; }
        
        /// <summary>
        /// Carrier Frequency Offset from ref frequency
        /// </summary>
        public abstract double CarrierFreqOffset { get; }
        
        /// <summary>
        /// Center frequency of the carrier being measured
        /// </summary>
        public abstract double CarrierFrequency { get; }
        
        /// <summary>
        /// Lower border of the carrier being measured
        /// </summary>
        public abstract double CarrierFreqStart { get; }
        
        /// <summary>
        /// Higher border of the carrier being measured
        /// </summary>
        public abstract double CarrierFreqStop { get; }
        
        /// <summary>
        /// The center frequency value after the offset is added 
        /// </summary>
        public abstract string CarrierAbsFreqFormattedValue { get; }
        
        /// <summary>
        /// Defined by Frequency offset for ACP/SEM Adjacent Channel.
        /// This value indidates where the choosen channel is apart from each other
        /// </summary>
        public abstract double Foffset_RAT { get; }
        
        /// <summary>
        /// One particular carrier integ BW. The value is from DD.
        /// </summary>
        public abstract double ChpIntegBw { get; }
        
        /// <summary>
        /// One particular carrier integ BW. The text is built based on the value above
        /// </summary>
        public abstract string ChpIntegBWText { get; }
        
        /// <summary>
        /// Per-carrier SEM integration BW
        /// </summary>
        public abstract double SEM_IntegBW { get; }
        
        /// <summary>
        /// Per-carrier ACP noise BW
        /// </summary>
        public abstract double ACPMeasNoiseBW { get; }
        
        /// <summary>
        /// Per-carrier ACP noise BW text
        /// </summary>
        public abstract string ACPMeasNoiseBWText { get; }
        
        /// <summary>
        /// The measurement carrier BW for MEAS BW fields
        /// </summary>
        public abstract string CarrierBWText { get; }
        
        /// <summary>
        /// Integitation BW for SEM
        /// </summary>
        public abstract string SEM_IntegBWText { get; }
        
        /// <summary>
        /// Surves the purpose of indicating which result that given carrier will contribute to
        /// </summary>
        public abstract bool SEM_Method { get; }
        
        /// <summary>
        /// Provides SEM resolution bandwidth
        /// </summary>
        public abstract double SEM_rbw { get; }
        
        /// <summary>
        /// Provides CHP resolution bandwidth
        /// </summary>
        public abstract double CHP_rbw { get; }
        
        /// <summary>
        /// provides the index of carrier in the entire carrier list
        /// </summary>
        public abstract int Index { get; }
        
        /// <summary>
        /// Provides the catrier spacing between current and adjacent channels
        /// </summary>
        public abstract double ChannelSpacing { get; }

        /// <summary>
        /// Provides the OBW frequency offset
        /// </summary>
        public abstract double Foffset_OBW { get; }
        
        /// <summary>
        /// Provides the Subblock Index the carrier belongs to
        /// </summary>
        public abstract int SubBlockIndex { get; }

        /// <summary>
        /// Provides the start of the measurement window defined by the Offset setting
        /// </summary>
        public abstract double StartFrequencyDefinedByFoffsetRAT { get; }

        /// <summary>
        /// Provides the end of the measurement window defined by the Offset setting
        /// </summary>
        public abstract double StopFrequencyDefinedByFoffsetRAT { get; }
        
        /// <summary>
        /// Provides the start of the measurement window defined by the Individual 
        /// Measurement BW
        /// </summary>
        public abstract double ChSpacingStartFrequency { get; }
        
        /// <summary>
        /// Provides the end of the measurement window defined by the Individual 
        /// Measurement BW
        /// </summary>
        public abstract double ChSpacingStopFrequency { get; }
        
        /// <summary>
        /// Provides the start of the channel integration window defined by the CHP 
        /// Integ BW
        /// </summary>
        public abstract double ChpIntegBandStartFrequency { get; }
        
        /// <summary>
        /// Provides the end of the channel integration window defined by the CHP 
        /// Integ BW
        /// </summary>
        public abstract double ChpIntegBandStopFrequency { get; }

        /// <summary>
        /// Provides the start of the channel integration window defined by the SEM 
        /// Integ BW
        /// </summary>
        public abstract double SEMIntegBandStartFrequency { get; }

        /// <summary>
        /// Provides the end of the channel integration window defined by the SEM 
        /// Integ BW
        /// </summary>
        public abstract double SEMIntegBandStopFrequency { get; }
        
        /// <summary>
        /// A flag indicates this Carrier is narrowband carrier
        /// </summary>
        public abstract bool NarrowBwCarrier { get; }

        /// <summary>
        /// Indicate the BW type is NB, MB or Non (undefined)
        /// </summary>
        public abstract BriroDor.Types.LteBWType LteBw { get; }
        
        /// <summary>
        /// NR5G counterpart of LteBw for the bandwidth type of this carrier.
        /// </summary>
        public abstract BriroDor.Types.NR5GBWType NR5GBw { get; }


        /// <summary>
        /// value of the BW type
        /// </summary>
        public abstract double LteBwValue { get; }

        /// <summary>
        /// RRC filter state
        /// </summary>
        public abstract string RRCFilterStateText { get; }

        /// <summary>
        ///  has the information on what carrier pair being measured
        /// </summary>
        public abstract string MeasureCarrierText { get; }
    }


    /// <summary>
    /// Capture the carrier info of all carriers of current measurement
    /// </summary>
    public abstract class EntireCarrierInfo
    {
        /// <summary>
        ///  Gets the list of Carrier Infos
        /// </summary>
        public abstract IList<SingleCarrierInfo> Carriers { get; }

        /// <summary>
        ///  Gets the list of LteAdv ascending order carrier indexes
        /// </summary>
        public abstract List<int> LteAdvAscendingOrderCarrierIndexList { get; }


        /// <summary>
        /// Returns the carrier information for a specific subblock carriers.
        /// </summary>
        /// <param name="subblockIndex">0-based index of the subblock</param>
        /// <returns></returns>
        public abstract IList<SingleCarrierInfo> GetSubblockCarrierInfos(int subblockIndex);

        /// <summary>
        /// Returns the carrier information for the lowest carrier of the particular subblock.
        /// </summary>
        /// <param name="subblockIndex">0-based index of the subblock</param>
        /// <returns></returns>
        public abstract SingleCarrierInfo GetSubblockLowestCarrierInfo(int subblockIndex);

        /// <summary>
        /// Returns the carrier information for the highest carrier of the particular subblock.
        /// </summary>
        /// <param name="subblockIndex">0-based index of the subblock</param>
        /// <returns></returns>
        public abstract SingleCarrierInfo GetSubblockHighestCarrierInfo(int subblockIndex);

        /// <summary>
        ///  Create LteAdv ascending order carrier info
        /// </summary>
        public abstract void CreateLteAdvAscendingOrderEntireCarrierInfo();

        /// <summary>
        /// number of carriers, no matter active and inactive.
        /// </summary>
        public abstract int NumberOfCarriers { get; }


        /// <summary>
        /// Counts only the active carriers, so it is never above NumberOfCarriers.
        /// </summary>
        public abstract int NumberOfActiveCarriers { get; }

        /// <summary>
        /// Gets the info of the first active carrier for freq ref label.
        /// </summary>
        public abstract SingleCarrierInfo FirstActiveCarrier { get; }


        /// <summary>
        /// Index of the carrier with the greatest center frequency.
        /// </summary>
        public abstract int UpperCarrierIndex { get; }

        /// <summary>
        /// Index of the carrier which is active and with the greatest center frequency.
        /// </summary>
        public abstract int UpperActiveCarrierIndex { get; }

        /// <summary>
        /// Index of carrier (CE/disabled/inactive) with lowest center frequency.
        /// </summary>
        public abstract int LowerCarrierIndex { get; }

        /// <summary>
        /// Index of the  carrier which is active) with lowest center frequency.
        /// </summary>
        public abstract int LowerActiveCarrierIndex { get; }


        /// <summary>
        /// CH1, Interference calculated before or after the test?
        /// </summary>
        public abstract bool InterferencePresent { get; }

        /// <summary>
        /// CH1, the start frequency of Interference calculated before or after the test?
        /// </summary>
        public abstract double InterferenceStartFrequency { get; }

        /// <summary>
        /// CH1, the stop frequency of Interference calculated before or after the test?
        /// </summary>
        public abstract double InterferenceStopFrequency { get; }

        /// <summary>
        /// Reference Frequency
        /// </summary>
        public abstract double CarrierRefFrequency { get; }

        /// <summary>
        /// displayed center frequency value
        /// </summary>
        public abstract double CenterFrequency { get; }


        /// <summary>
        /// displayed RFBW value by using x MHz format
        /// </summary>
        public abstract double RFBW { get; }

        /// <summary>
        /// the RFBW center frequency
        /// </summary>
        public abstract double RFBWCenterFrequency { get; }

        /// <summary>
        /// "FrequencyFormattedValue" 
        /// Give a pass in value, returns the corresponding formatted value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public abstract string FrequencyFormattedValue(double value);


        /// <summary>
        /// displayed RFBW value by using x MHz format
        /// </summary>
        public abstract string RFBWMHz { get; }
        
        /// <summary>
        /// the RFBW center frequency offset relative to the first active carrier
        /// </summary>
        public abstract double RFBWCenteredAtReferenceFrequency { get; }


        /// <summary>
        /// calculate and set the active carriers channel BW
        /// </summary>
        public abstract double ActiveCarriersChanBW { get; }

        /// <summary>
        /// span Hz value for cal BWSweep for CHP mode
        /// </summary>
        public abstract double ChpSpan { get; }
        
        /// <summary>
        /// span Hz value for cal BWSweep for ACP mode
        /// </summary>
        public abstract double AcpCarriersSpan { get; }

        /// <summary>
        /// calculate and set result Center Frequency for CHP Mode
        /// </summary>
        public abstract double ChpCenterFrequency { get; }


        /// <summary>
        /// Condition: indicates as to whether one or more narrow bw carriers are part of the measurement list.
        /// </summary>
        public abstract bool NarrowCarriersIncluded { get; }

        /// <summary>
        /// CONDITION: does the NARROW bandwidth carrier occupy the upmost position of the overall carrier map
        /// </summary>
        public abstract bool NarrowCarrierUppermost { get; }

        /// <summary>
        /// CONDITION: does the NARROW bandwidth carrier occupy the lowermost position of the overall carrier map
        /// </summary>
        public abstract bool NarrowCarrierLowermost { get; }
    
        

        /// <summary>
        ///  Get the highest of active carrier information
        /// </summary>
        /// <returns></returns>
        public abstract SingleCarrierInfo GetHighestActiveCarrierInfo();
    
        /// <summary>
        ///  Get the lowest of active carrier information
        /// </summary>
        /// <returns></returns>
        public abstract SingleCarrierInfo GetLowestActiveCarrierInfo();

        /// <summary>
        /// Provides the lowest active carrier info in the subblock
        /// </summary>
        /// <returns></returns>
        public abstract SingleCarrierInfo GetSubblockLowestActiveCarrierInfo(int subblockIndex);

        /// <summary>
        /// Provides the highest active carrier info in the subblock
        /// </summary>
        /// <returns></returns>
        public abstract SingleCarrierInfo GetSubblockHighestActiveCarrierInfo(int subblockIndex);

        /// <summary>
        /// Check if all the carriesr are diable
        /// </summary>
        /// <returns></returns>
        public abstract bool CheckAllCarriersDisable();

        /// <summary>
        /// Check if all the carriers is subblock are disable
        /// </summary>
        /// <param name="subblockIndex">0-based subblock index</param>
        /// <returns></returns>
        public abstract bool CheckSubblockAllCarriersDisable(int subblockIndex);
        
        /// <summary>
        /// Gets the lower frequency of a subBlock
        /// </summary>
        /// <param name="subBlockIndex">Zero-based indexing</param>
        /// <returns></returns>
        public abstract double SubBlockLowerEdge(int subBlockIndex);

        /// <summary>
        /// Gets the upper frequency of a subBlock
        /// </summary>
        /// <param name="subBlockIndex">Zero-based indexing</param>
        /// <returns></returns>
        public abstract double SubBlockUpperEdge(int subBlockIndex);

        /// <summary>
        /// Gets the bandwidth of a subBlock
        /// </summary>
        /// <param name="subBlockIndex">Zero-based indexing</param>
        /// <returns></returns>
        public abstract double SubBlockBw(int subBlockIndex);

        /// <summary>
        /// Gets the Center frequency of a subBlock
        /// </summary>
        /// <param name="subBlockIndex">Zero-based indexing</param>
        /// <returns></returns>
        public abstract double SubBlockCenterFreq(int subBlockIndex);

        /// <summary>
        /// Gets the gap between a subBlock and the next one
        /// </summary>
        /// <param name="lowerSubBlockIndex">Zero-based indexing</param>
        /// <returns></returns>
        public abstract double SubBlockGap(int lowerSubBlockIndex);
        
        /// <summary>
        /// Provides the highest MaxInstBW value
        /// </summary>
        public abstract double MaxNominalGB { get; }

        /// <summary>
        /// Provides the total SEM Integ BW from the entire bands
        /// </summary>
        public abstract double SEMTotalIntegBW { get; }
        
        
    }
}
