using System;

using BriroDor.PlatformDatabase;
using BriroDor.MacUtilities;
using BriroDor.Data;
using Keysight.NativeMemory.Arrays;

using BriroDor.Graph.DrawEngine;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// Holds one parameter object per post-capture setting of the measurement. It is only a
    /// container: it does no validation, and no setting here depends on another. Every field is
    /// created in the constructor, so a property is never null unless a caller assigns null through
    /// its setter.
    /// </summary>
    class PostProcessParameterGroup
    {
        ///the AverageState Parameter
        private Keysight.SA.Data.IBooleanParameter m_AverageState;

        ///the AverageNumber Parameter
        private Keysight.SA.Data.IIntParameter m_AverageNumber;

        ///the AverageMode Parameter
        private Keysight.SA.Data.IEnumParameter m_AverageMode;
        
        /// <summary>
        /// AvgSlots is an enum setting stored next to the other averaging settings. It is typed
        /// only as IEnumParameter, so any enum parameter can be assigned to it later.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_AvgSlots;
        /// <summary>
        /// The Error Vector Magnitude state 1
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_RMSEVMST01;
        
        /// <summary>
        /// The Error Vector Magnitude state 1
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_PeakEvmST01;
        
        /// <summary>
        /// The Rho Factor State 1
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_RhoST01;

        /// <summary>
        /// The Peak Code Domain Error State 1
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_PeakCDEST01;

        /// <summary>
        /// The Frequency Error State 1
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_FreqErrorST01;

        /// <summary>
        /// Pilot Offset Value State 1
        /// </summary>
        private Keysight.SA.Data.ITimeParameter m_PilotOffsetST01;

        
        /// <summary>
        /// The Inactive Code-Domain Power State 1
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_InactiveCDPST01;
        
        /// <summary>
        /// The Reverse Rate Indicator to Pilot Power ratio State 1
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_RRIPltPwrToleranceST01;
        
        /// <summary>
        /// The Active Code-Domain Power tolerance Stae 1
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_ActiveCDPToleranceST01;
        
        /// <summary>
        /// The Data Rate Control Channel Gain State 1
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_DRCChanGainST01;

        /// <summary>
        /// The Ack Channel Gain State 1
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_ACKChanGainST01;

        /// <summary>
        /// The Data Channel Gain State 1
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_DataChanGainST01;
       
       
        /// <summary>
        /// The Error Vector Magnitude state 23
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_RMSEVMST23;

        /// <summary>
        /// The Error Vector Magnitude state 23
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_PeakEvmST23;
        
        /// <summary>
        /// The Rho Factor State 23
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_RhoST23;

        /// <summary>
        /// The Peak Code Domain Error State 23
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_PeakCDEST23;

        /// <summary>
        /// The Frequency Error State 23
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_FreqErrorST23;

        /// <summary>
        /// Pilot Offset Value State 23
        /// </summary>
        private Keysight.SA.Data.ITimeParameter m_PilotOffsetST23;
        
        /// <summary>
        /// The Inactive Code-Domain Power State 23
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_InactiveCDPST23;
        
        /// <summary>
        /// The Active Code-Domain Power tolerance State 23
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_ActiveCDPToleranceST23;
        
        /// <summary>
        /// The Data Rate Control Channel Gain State 23
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_DRCChanGainST23;
        
        /// <summary>
        /// The Reverse Rate Indicator Channel Gain State 23
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_RRIChanGainST23;

        /// <summary>
        /// The Ack Channel Gain State 23
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_ACKChanGainST23;

        /// <summary>
        /// The DSC Channel Gain State 23
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_DSCChanGainST23;

        /// <summary>
        /// The T2PTotal State 23
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_T2PTotalST23;
        
        /// <summary>
        /// The Auxilliary Pilot Gain Channel Gain State 23
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_AuxPilotGainST23;
       

        /// <summary>
        /// Pilot offset magnitude to be measured.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_MeasOffset;

        
        /// <summary>
        /// The SyncType Parameter
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_SyncType;
        
        /// <summary>
        /// The ILongCodeMask Parameter
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_ILongCodeMask;
        
        /// <summary>
        /// The QLongCodeMask Parameter
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_QLongCodeMask;

        

        /// <summary>
        /// The ActiveCodeChan Parameter
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_ActiveCodeChan;
        
        /// <summary>
        /// The PilotRRIChan Parameter
        /// </summary>
        private Keysight.SA.Data.IOnOffParameter m_PilotRRIChan;

        /// <summary>
        /// The DRCChan Parameter
        /// </summary>
        private Keysight.SA.Data.IOnOffParameter m_DRCChan;

        /// <summary>
        /// The ACKChan Parameter
        /// </summary>
        private Keysight.SA.Data.IOnOffParameter m_ACKChan;

        /// <summary>
        /// The DataChan Parameter
        /// </summary>
        private Keysight.SA.Data.IOnOffParameter m_DataChan;

        /// <summary>
        /// The RRIChan Parameter
        /// </summary>
        private Keysight.SA.Data.IOnOffParameter m_RRIChan;

        /// <summary>
        /// The ACKDSCChan Parameter
        /// </summary>
        private Keysight.SA.Data.IOnOffParameter m_ACKDSCChan;

        /// <summary>
        /// The AuxPilotChan Parameter
        /// </summary>
        private Keysight.SA.Data.IOnOffParameter m_AuxPilotChan;

        /// <summary>
        /// The DataChanST23 Parameter
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_DataChanST23;

        /// <summary>
        /// The SyncStartSlot Parameter
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_SyncStartSlot;

        /// <summary>
        /// The boolean parameter to enable sync start slot
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_SyncStartSlotState;

        /// <summary>
        /// Time duration over which EVM calculations are averaged
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_CaptureInterval;

        /// <summary>
        /// The Spectrum Parameter
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_Spectrum;

        /// <summary>
        /// IQ Offset for EVM result
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_EVMResultIQOffset;

        /// <summary>
        /// Filter Alpha
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_FilterAlpha;
        
        /// <summary>
        /// IF Gain Auto/ Manual
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_IFGainAutoMan;

        /// <summary>
        /// IF Gain State
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_IFGainState;

        /// <summary>
        /// Chip Rate
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_ChipRate;

         /// <summary>
        /// Active Cdp Threshold
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_ActiveSetTh;

        /// <summary>
        /// Active Cdp Threshold on/off
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_ActiveSetThState;

        /// <summary>
        /// Multi channel estimator
        /// </summary>
        private Keysight.SA.Data.IOnOffParameter m_MultiChannelEstimator;

        /// <summary>
        /// Timing Estimation
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_TimingEstimation;

        /// <summary>
        /// Freq Error Range
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_FreqErrorTolRange;

        /// <summary>
        /// View IQ-Polar-Vec-Constln
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_IqPolarVecConstln;

        /// <summary>
        /// Chip Offset
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_ChipOffset;

        /// <summary>
        /// IQ Chips
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_IqChips;

        /// <summary>
        /// 45 Degree Rotation
        /// </summary>
        private Keysight.SA.Data.IOnOffParameter m_FortyfiveDegRot;

        /// <summary>
        /// Full Vector Trace
        /// </summary>
        private Keysight.SA.Data.IOnOffParameter m_FullVector;

        /// <summary>
        /// Interpolation 
        /// </summary>
        private Keysight.SA.Data.IOnOffParameter m_Interpolation;

        /// <summary>
        /// Code-Order Trace
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_CodeOrder;

        /// <summary>
        /// IQ Combined Trace 
        /// </summary>
        private Keysight.SA.Data.IOnOffParameter m_IqCombined;
        /// <summary>
        /// PostProcessParameterGroup constructor
        /// </summary>
        public PostProcessParameterGroup()
        {
            //Averaging parameters
            m_AverageState = new Keysight.SA.Data.BooleanParameter();
            // The averaging settings are created first. Each property hands out the live object,
            // so a value changed through a getter is seen by every holder of that object.
            m_AverageNumber = new Keysight.SA.Data.IntParameter();
            // AverageMode is built on the shared ExpRepeat enum. Every other enum setting in this
            // class is built on an enum specific to this measurement or its display. All enum
            // parameters here are created with the same (false, null) arguments.
            m_AverageMode = new Keysight.SA.Data.EnumParameter<Keysight.SA.Data.ExpRepeatParameter.ExpRepeat>(false, null);                       
            m_AvgSlots = new Keysight.SA.Data.EnumParameter<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots>(false, null);

            // MeasOffset is a plain double with no unit attached. The pilot offsets per state are
            // time parameters instead, so converting between the two is left to whoever reads
            // them.
            m_MeasOffset = new Keysight.SA.Data.DoubleParameter();  

            //State 01 parameters
            m_RMSEVMST01 = new Keysight.SA.Data.DoubleParameter();
            // The state 01 and state 23 sets are not mirror images. Only state 01 has an
            // RRI-to-pilot power tolerance and a data channel gain. Only state 23 has RRI, DSC,
            // T2PTotal and aux pilot gains. Code that loops over both sets must handle each set's
            // own members.
            m_PeakEvmST01 = new Keysight.SA.Data.DoubleParameter();
            m_RhoST01 = new Keysight.SA.Data.DoubleParameter();
            // Code-domain errors, powers and gains are relative amplitudes, frequency errors are
            // frequency parameters and pilot offsets are time parameters. Swapping a field for one
            // of another kind changes its interface type.
            m_PeakCDEST01 = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_FreqErrorST01 = new Keysight.SA.Data.FrequencyParameter();
            m_PilotOffsetST01 = new Keysight.SA.Data.TimeParameter();
            m_InactiveCDPST01 = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_RRIPltPwrToleranceST01 = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_ActiveCDPToleranceST01 = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_DRCChanGainST01 = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_ACKChanGainST01 = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_DataChanGainST01 = new Keysight.SA.Data.RelativeAmplitudeParameter();

            //State 23 parameters
            m_RMSEVMST23 = new Keysight.SA.Data.DoubleParameter();
            m_PeakEvmST23 = new Keysight.SA.Data.DoubleParameter();
            m_RhoST23 = new Keysight.SA.Data.DoubleParameter();
            m_PeakCDEST23 = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_FreqErrorST23 = new Keysight.SA.Data.FrequencyParameter();
            m_PilotOffsetST23 = new Keysight.SA.Data.TimeParameter();
            m_InactiveCDPST23 = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_ActiveCDPToleranceST23 = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_DRCChanGainST23 = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_RRIChanGainST23 = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_ACKChanGainST23 = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_DSCChanGainST23 = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_T2PTotalST23 = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_AuxPilotGainST23 = new Keysight.SA.Data.RelativeAmplitudeParameter();

            //Sync parameters
            m_SyncType = new Keysight.SA.Data.EnumParameter<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType>(false, null);

            //Long code masks parameters
            m_ILongCodeMask = new Keysight.SA.Data.DoubleParameter();
            // Both long code masks are held as doubles. A double keeps whole numbers exact only up
            // to 2^53, so a mask wider than 53 bits would lose its low bits.
            m_QLongCodeMask = new Keysight.SA.Data.DoubleParameter();

            //Active code Channel
            m_ActiveCodeChan = new Keysight.SA.Data.EnumParameter<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan>(false, null);

            //Pilot RRI Channel
            m_PilotRRIChan = new Keysight.SA.Data.OnOffParameter();

            //DRC Channel
            m_DRCChan = new Keysight.SA.Data.OnOffParameter();

            //ACK Channel
            m_ACKChan = new Keysight.SA.Data.OnOffParameter();

            //Data Channel
            m_DataChan = new Keysight.SA.Data.OnOffParameter();

            //RRI Channel
            m_RRIChan = new Keysight.SA.Data.OnOffParameter();

            //ACKDSC Channel
            m_ACKDSCChan = new Keysight.SA.Data.OnOffParameter();

            //Aux Pilot Channel
            m_AuxPilotChan = new Keysight.SA.Data.OnOffParameter();

            //Data Channel ST23
            m_DataChanST23 = new Keysight.SA.Data.EnumParameter<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23>(false, null);

             //Sync Start Slot
            m_SyncStartSlot = new Keysight.SA.Data.IntParameter();

            //Sync Start Slot State
            m_SyncStartSlotState = new Keysight.SA.Data.BooleanParameter();

            //Capture Interval 
            m_CaptureInterval = new Keysight.SA.Data.IntParameter();

            //Spectrum
            m_Spectrum = new Keysight.SA.Data.EnumParameter<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_Spectrum>(false, null);

            //IQ Offset
            m_EVMResultIQOffset = new Keysight.SA.Data.BooleanParameter();

            //Filter Alpha
            m_FilterAlpha = new Keysight.SA.Data.DoubleParameter();

            //IF Gain Auto/Manual
            m_IFGainAutoMan = new Keysight.SA.Data.BooleanParameter();

            //IF Gain State
            m_IFGainState = new Keysight.SA.Data.BooleanParameter();

            //Chip Rate
            m_ChipRate = new Keysight.SA.Data.FrequencyParameter(); 

            //Active Control threshold
            m_ActiveSetTh = new Keysight.SA.Data.RelativeAmplitudeParameter();

            //Active Control threshold
            m_ActiveSetThState = new Keysight.SA.Data.BooleanParameter();

            //Multi channel estimater
            m_MultiChannelEstimator = new Keysight.SA.Data.OnOffParameter();

            //Timing Estimation
            m_TimingEstimation = new Keysight.SA.Data.EnumParameter<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_TimingEstimation>(false, null);

            //Freq Error Range
            m_FreqErrorTolRange = new Keysight.SA.Data.EnumParameter<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange>(false , null);

            //View IQ-Polar-Vec-Constln
            m_IqPolarVecConstln = new Keysight.SA.Data.EnumParameter<Enum_RhoCdma1xev_Disp_IQPolarVecConstln>(false, null);

            //Chip Offset
            m_ChipOffset = new Keysight.SA.Data.IntParameter();

            //iQ Chips
            m_IqChips = new Keysight.SA.Data.IntParameter();

            //45 Degree rotation
            m_FortyfiveDegRot = new Keysight.SA.Data.OnOffParameter();

            //Full Vector Trace
            m_FullVector = new Keysight.SA.Data.OnOffParameter();
            
            //Interpolation
            m_Interpolation = new Keysight.SA.Data.OnOffParameter();

            // Code-Order trace
            m_CodeOrder = new Keysight.SA.Data.EnumParameter<Enum_RhoCdma1xev_Disp_CodeOrder>(false, null);

            //IQ Combined Trace
            m_IqCombined = new Keysight.SA.Data.OnOffParameter();
        }

        /// <summary>
        /// Get/Set method for the AverageState parameter
        /// </summary>
        public Keysight.SA.Data.IBooleanParameter AverageState
        {
            get { return m_AverageState; }
            // The setter replaces the whole parameter object rather than copying a value into it.
            // Anyone still holding the old object keeps reading the old one.
            set { m_AverageState = value; }
        }

        /// <summary>
        /// Get/Set method for the AverageNumber parameter
        /// </summary>
        public Keysight.SA.Data.IIntParameter AverageNumber
        {
            get { return m_AverageNumber; }
            set { m_AverageNumber = value; }
        }

        /// <summary>
        /// Get/Set method for the AverageMode parameter
        /// </summary>
        public Keysight.SA.Data.IEnumParameter AverageMode
        {
            get { return m_AverageMode; }
            set { m_AverageMode = value; }
        }
        /// <summary>
        /// Get/Set method for the AvgSlots parameter. It replaces the object in the same way as the
        /// other setters.
        /// </summary>
        public Keysight.SA.Data.IEnumParameter AvgSlots
        {
            get { return m_AvgSlots; }
            set { m_AvgSlots = value; }
        }
        /// <summary>
        /// Get/Set method for the Offset Magnitude parameter
        /// </summary>
        public Keysight.SA.Data.IDoubleParameter MeasOffset
        {
            // Returns the offset as a bare double. Its unit is not carried by the parameter type.
            get { return m_MeasOffset; }
            set { m_MeasOffset = value; }
        }

        /// <summary>
        /// Get/Set method for the Error Vector Mangnitude parameter for state 01 parameter
        /// </summary>
        public Keysight.SA.Data.IDoubleParameter Rmsevmst01
        {
            get { return m_RMSEVMST01; }
            set { m_RMSEVMST01 = value; }
        }


        /// <summary>
        /// Get/Set method for the Error Vector Mangnitude parameter for state 01 parameter
        /// </summary>
        public Keysight.SA.Data.IDoubleParameter PeakEvmSt01
        {
            get { return m_PeakEvmST01; }
            set { m_PeakEvmST01 = value; }
        }


        /// <summary>
        /// Get/Set method for the Rho Factor parameter for state 01
        /// </summary>
        public Keysight.SA.Data.IDoubleParameter RhoSt01
        {
            get { return m_RhoST01; }
            set { m_RhoST01 = value; }
        }

        /// <summary>
        /// Get/Set method for the Peak Code Domain Error parameter for state 01
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter PeakCdest01
        {
            get { return m_PeakCDEST01; }
            set { m_PeakCDEST01 = value; }
        }

        /// <summary>
        /// Get/Set method for the Peak Frequency Error parameter for state 01
        /// </summary>
        public Keysight.SA.Data.IFrequencyParameter FreqErrorSt01
        {
            get { return m_FreqErrorST01; }
            set { m_FreqErrorST01 = value; }
        }

        /// <summary>
        /// Get/Set method for the Pilot Offset parameter for state01 
        /// </summary>
        public Keysight.SA.Data.ITimeParameter PilotOffsetSt01
        {
            get { return m_PilotOffsetST01; }
            set { m_PilotOffsetST01 = value; }
        }
        
        /// <summary>
        /// Get/Set method for the Inactive Code Domain Power
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter InactiveCdpst01
        {
            get { return m_InactiveCDPST01; }
            set { m_InactiveCDPST01 = value; }
        }
        
        /// <summary>
        /// Get/Set method for the RRI to Pilot Power Ratio parameter
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter RriPltPwrToleranceSt01
        {
            get { return m_RRIPltPwrToleranceST01; }
            set { m_RRIPltPwrToleranceST01 = value; }
        }
        
        /// <summary>
        /// Get/Set method for the Active Code Domain Power Tolerance parameter
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter ActiveCdpToleranceSt01
        {
            get { return m_ActiveCDPToleranceST01; }
            set { m_ActiveCDPToleranceST01 = value; }
        }

        /// <summary>
        /// Get/Set method for the DRC Channel Gain
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter DrcChanGainSt01
        {
            get { return m_DRCChanGainST01; }
            set { m_DRCChanGainST01 = value; }
        }
        
        /// <summary>
        /// Get/Set method for the Ack Channel Gain
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter AckChanGainSt01
        {
            get { return m_ACKChanGainST01; }
            set { m_ACKChanGainST01 = value; }
        }
        
        /// <summary>
        /// Get/Set method for the Date Channel Gain
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter DataChanGainSt01
        {
            get { return m_DataChanGainST01; }
            set { m_DataChanGainST01 = value; }
        }

       


        /// <summary>
        /// Get/Set method for the Error Vector Mangnitude parameter for state 23 parameter
        /// </summary>
        public Keysight.SA.Data.IDoubleParameter Rmsevmst23
        {
            get { return m_RMSEVMST23; }
            set { m_RMSEVMST23 = value; }
        }

        /// <summary>
        /// Get/Set method for the Error Vector Mangnitude parameter for state 23 parameter
        /// </summary>
        public Keysight.SA.Data.IDoubleParameter PeakEvmSt23
        {
            get { return m_PeakEvmST23; }
            set { m_PeakEvmST23 = value; }
        }

        /// <summary>
        /// Get/Set method for the Rho Factor parameter for state 23
        /// </summary>
        public Keysight.SA.Data.IDoubleParameter RhoSt23
        {
            get { return m_RhoST23; }
            set { m_RhoST23 = value; }
        }

        /// <summary>
        /// Get/Set method for the Peak Code Domain Error parameter for state 23
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter PeakCdest23
        {
            get { return m_PeakCDEST23; }
            set { m_PeakCDEST23 = value; }
        }

        /// <summary>
        /// Get/Set method for the Peak Frequency Error parameter for state 23
        /// </summary>
        public Keysight.SA.Data.IFrequencyParameter FreqErrorSt23
        {
            get { return m_FreqErrorST23; }
            set { m_FreqErrorST23 = value; }
        }

        /// <summary>
        /// Get/Set method for the Pilot Offset parameter for state23 
        /// </summary>
        public Keysight.SA.Data.ITimeParameter PilotOffsetSt23
        {
            get { return m_PilotOffsetST23; }
            set { m_PilotOffsetST23 = value; }
        }

        /// <summary>
        /// Get/Set method for the Inactive Code Domain Power
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter InactiveCdpst23
        {
            get { return m_InactiveCDPST23; }
            set { m_InactiveCDPST23 = value; }
        }
        
        /// <summary>
        /// Get/Set method for the Active Code Domain Power Tolerance parameter
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter ActiveCdpToleranceSt23
        {
            get { return m_ActiveCDPToleranceST23; }
            set { m_ActiveCDPToleranceST23 = value; }
        }


        /// <summary>
        /// Get/Set method for the DRC Channel Gain
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter DrcChanGainSt23
        {
            get { return m_DRCChanGainST23; }
            set { m_DRCChanGainST23 = value; }
        }

        /// <summary>
        /// Get/Set method for the RRI Channel Gain
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter RriChanGainSt23
        {
            get { return m_RRIChanGainST23; }
            set { m_RRIChanGainST23 = value; }
        }

        /// <summary>
        /// Get/Set method for the Ack Channel Gain
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter AckChanGainSt23
        {
            get { return m_ACKChanGainST23; }
            set { m_ACKChanGainST23 = value; }
        }

        /// <summary>
        /// Get/Set method for the DSC Channel Gain
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter DscChanGainSt23
        {
            get { return m_DSCChanGainST23; }
            set { m_DSCChanGainST23 = value; }
        }

        /// <summary>
        /// Get/Set method for the T2PTotal parameter
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter T2PTotalSt23
        {
            get { return m_T2PTotalST23; }
            set { m_T2PTotalST23 = value; }
        }

        /// <summary>
        /// Get/Set method for the Auxilliary Pilot Gain
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter AuxPilotGainSt23
        {
            get { return m_AuxPilotGainST23; }
            set { m_AuxPilotGainST23 = value; }
        }

        /// <summary>
        /// Get/Set method for the SyncType parameter
        /// </summary>
        public Keysight.SA.Data.IEnumParameter SyncType
        {
            get { return m_SyncType; }
            set { m_SyncType = value; }
        }
        
        /// <summary>
        /// Get/Set method for the ILongCodeMask parameter
        /// </summary>
        public Keysight.SA.Data.IDoubleParameter ILongCodeMask
        {
            // Returns the same object on every call until the setter replaces it.
            get { return m_ILongCodeMask; }
            set { m_ILongCodeMask = value; }
        }

        /// <summary>
        /// Get/Set method for the QLongCodeMask parameter
        /// </summary>
        public Keysight.SA.Data.IDoubleParameter QLongCodeMask
        {
            get { return m_QLongCodeMask; }
            set { m_QLongCodeMask = value; }
        }

        

       

        /// <summary>
        /// Get/Set method for the ActiveCodeChan parameter
        /// </summary>
        public Keysight.SA.Data.IEnumParameter ActiveCodeChan
        {
            get { return m_ActiveCodeChan; }
            set { m_ActiveCodeChan = value; }
        }
        
        /// <summary>
        /// Get/Set method for the PilotRRIChan parameter
        /// </summary>
        public Keysight.SA.Data.IOnOffParameter PilotRriChan
        {
            get { return m_PilotRRIChan; }
            set { m_PilotRRIChan = value; }
        }
        
        /// <summary>
        /// Get/Set method for the DRCChan parameter
        /// </summary>
        public Keysight.SA.Data.IOnOffParameter DrcChan
        {
            get { return m_DRCChan; }
            set { m_DRCChan = value; }
        }
        
        /// <summary>
        /// Get/Set method for the ACKChan parameter
        /// </summary>
        public Keysight.SA.Data.IOnOffParameter AckChan
        {
            get { return m_ACKChan; }
            set { m_ACKChan = value; }
        }
        
        /// <summary>
        /// Get/Set method for the DataChan parameter
        /// </summary>
        public Keysight.SA.Data.IOnOffParameter DataChan
        {
            get { return m_DataChan; }
            set { m_DataChan = value; }
        }
        
        /// <summary>
        /// Get/Set method for the RRIChan parameter
        /// </summary>
        public Keysight.SA.Data.IOnOffParameter RriChan
        {
            get { return m_RRIChan; }
            set { m_RRIChan = value; }
        }


        /// <summary>
        /// Get/Set method for the ACKDSCChan parameter
        /// </summary>
        public Keysight.SA.Data.IOnOffParameter AckdscChan
        {
            get { return m_ACKDSCChan; }
            set { m_ACKDSCChan = value; }
        }


        /// <summary>
        /// Get/Set method for the AuxPilotChan parameter
        /// </summary>
        public Keysight.SA.Data.IOnOffParameter AuxPilotChan
        {
            get { return m_AuxPilotChan; }
            set { m_AuxPilotChan = value; }
        }

        /// <summary>
        /// Get/Set method for the DataChanST23 parameter
        /// </summary>
        public Keysight.SA.Data.IEnumParameter DataChanSt23
        {
            // DataChanSt23 is an enum setting, while the other channel switches here are on/off
            // settings. State 23 data channel selection therefore takes more than two values.
            get { return m_DataChanST23; }
            set { m_DataChanST23 = value; }
        }

        /// <summary>
        /// Get/Set method for the SyncStartSlot parameter
        /// </summary>
        public Keysight.SA.Data.IIntParameter SyncStartSlot
        {
            // The slot number is only meaningful together with SyncStartSlotState. This class does
            // not tie the two together.
            get { return m_SyncStartSlot; }
            set { m_SyncStartSlot = value; }
        }

        /// <summary>
        /// Get/Set method for the SyncStartSlotState parameter
        /// </summary>
        public Keysight.SA.Data.IBooleanParameter SyncStartSlotState
        {
            get { return m_SyncStartSlotState; }
            set { m_SyncStartSlotState = value; }
        }

        /// <summary>
        /// Get/Set method for the CaptureInterval parameter
        /// </summary>
        public Keysight.SA.Data.IIntParameter CaptureInterval
        {
            get { return m_CaptureInterval; }
            set { m_CaptureInterval = value; }
        }

        /// <summary>
        /// Get/Set method for the Spectrum parameter
        /// </summary>
        public Keysight.SA.Data.IEnumParameter Spectrum
        {
            get { return m_Spectrum; }
            set { m_Spectrum = value; }
        }

        /// <summary>
        /// Get/Set method for the IQ Offset
        /// </summary>
        public Keysight.SA.Data.IBooleanParameter EvmResultIqOffset
        {
            get { return m_EVMResultIQOffset; }
            set { m_EVMResultIQOffset = value; }
        }

        /// <summary>
        /// Get/Set method for Filter Alpha.
        /// </summary>
        public Keysight.SA.Data.IDoubleParameter FilterAlpha
        {
            get { return m_FilterAlpha; }
            set { m_FilterAlpha = value; }
        }

        /// <summary>
        /// Get/Set method for IFGain Auto/Manual
        /// </summary>
        public Keysight.SA.Data.IBooleanParameter IfGainAutoMan
        {
            get { return m_IFGainAutoMan; }
            set { m_IFGainAutoMan = value; }
        }

        /// <summary>
        /// Get/Set method for IFGain State
        /// </summary>
        public Keysight.SA.Data.IBooleanParameter IfGainState
        {
            get { return m_IFGainState; }
            set { m_IFGainState = value; }
        }

        /// <summary>
        /// Get/Set method for Chip Rate
        /// </summary>
        public Keysight.SA.Data.IFrequencyParameter ChipRate
        {
            get { return m_ChipRate; }
            set { m_ChipRate = value; }
        }

        /// <summary>
        /// Get/Set method for Active Cdp Threshold 
        /// </summary>
        public Keysight.SA.Data.IRelativeAmplitudeParameter ActiveSetTh
        {
            // The threshold value is kept apart from ActiveSetThState, which switches it on or
            // off.
            get { return m_ActiveSetTh; }
            set { m_ActiveSetTh = value; }
        }

        /// <summary>
        /// Get/Set method for Active Cdp Threshold on/off
        /// </summary>
        public Keysight.SA.Data.IBooleanParameter ActiveSetThState
        {
            get { return m_ActiveSetThState; }
            set { m_ActiveSetThState = value; }
        }

        /// <summary>
        /// Get/Set method for Multi channel estimater parameter
        /// </summary>
        public Keysight.SA.Data.IOnOffParameter MultiChannelEstimator
        {
            get { return m_MultiChannelEstimator; }
            set { m_MultiChannelEstimator = value; }
        }

        /// <summary>
        /// Get/Set method for Timing Estimation
        /// </summary>
        public Keysight.SA.Data.IEnumParameter TimingEstimation
        {
            get { return m_TimingEstimation; }
            set { m_TimingEstimation = value; }
        }

        /// <summary>
        /// Get/Set method for Freq Error Range
        /// </summary>
        public Keysight.SA.Data.IEnumParameter FreqErrorTolRange
        {
            get { return m_FreqErrorTolRange; }
            set { m_FreqErrorTolRange = value; }
        }

        /// <summary>
        /// Get/Set method for IQ-Polar-Vec-Constln
        /// </summary>
        public Keysight.SA.Data.IEnumParameter IqPolarVecConstln
        {
            // This and the settings below are display choices for the result traces. They are
            // created with the display enums rather than the measurement enums.
            get { return m_IqPolarVecConstln; }
            set { m_IqPolarVecConstln = value; }
        }

        /// <summary>
        /// Get/Set method for Chip Offset
        /// </summary>
        public Keysight.SA.Data.IIntParameter ChipOffset
        {
            get { return m_ChipOffset; }
            set { m_ChipOffset = value; }
        }

        /// <summary>
        /// Get/Set method for IQ Chips
        /// </summary>
        public Keysight.SA.Data.IIntParameter IqChips
        {
            get { return m_IqChips; }
            set { m_IqChips = value; }
        }

        /// <summary>
        /// Get/Set method for 45 deg rotation
        /// </summary>
        public Keysight.SA.Data.IOnOffParameter FortyfiveDegRot
        {
            get { return m_FortyfiveDegRot; }
            set { m_FortyfiveDegRot = value; }
        }

        /// <summary>
        /// Get/Set method for Full Vector
        /// </summary>
        public Keysight.SA.Data.IOnOffParameter FullVector
        {
            get { return m_FullVector; }
            set { m_FullVector = value; }
        }

        /// <summary>
        /// Get/Set method for Interpolation
        /// </summary>
        public Keysight.SA.Data.IOnOffParameter Interpolation
        {
            get { return m_Interpolation; }
            set { m_Interpolation = value; }
        }

        /// <summary>
        /// Get/Set method for Code Order
        /// </summary>
        public Keysight.SA.Data.IEnumParameter CodeOrder
        {
            get { return m_CodeOrder; }
            set { m_CodeOrder = value; }
        }

        /// <summary>
        /// Get/Set method for IQ Combined
        /// </summary>
        public Keysight.SA.Data.IOnOffParameter IqCombined
        {
            get { return m_IqCombined; }
            set { m_IqCombined = value; }
        }
    }
}
