/*
 * Configures the TD-SCDMA transmit power MAC measurement from data-dictionary parameters by
 * overriding the base SetupMac steps for IF filtering, timing and measurement method. The
 * constructor captures the measured-slot count and the analysis-slot parameter. The timing step
 * uses both with a per-slot duration table: the acquisition time is the summed duration of the
 * measured slots, starting at the analysis slot, plus a fixed margin, and the slot delay is the
 * sum of every slot before the analysis slot. The filter step chooses between root-raised-cosine
 * and Gaussian filtering, and the method step maps the measurement method enum onto the MAC's
 * TD-SCDMA method and threshold settings.
 */
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.MacBasis;
using BriroDor.Measurements.MeasurementOperation;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{
    using TxPower = BriroDor.MAC.TxPower;
    class TdscdmaSetupMac : SetupMac
    {
        /// <summary>
        /// Number of consecutive time slots to acquire. GetTotalSweepTime reads it on each call, so
        /// the value in force at setup time is the one used.
        /// </summary>
        private IIntParameter m_measuredTimeSlots;
        /// <summary>
        /// Selected analysis slot. Its boxed enum value is used as an integer index into
        /// TS_TOTAL_TIME, and SetupOtherParameters writes it back as 0 when it falls outside 0 to
        /// 8.
        /// </summary>
        private IEnumParameter m_analysisTimeSlot;

        /// <summary>
        /// Also read by TdscdmaTxPowerMeasurement and IfbwDepInfo. The RRC branch below and the
        /// 1.28E6 IF bandwidth default both require it to be true; otherwise 1300E3 is the default.
        /// </summary>
        public static readonly bool SWITCH_OF_RRC = false;
        /// <summary>
        /// Per-slot durations, 27 entries. GetTotalSweepTime reads entries from index to index +
        /// count - 1, and SetupOtherParameters reads entries 0 to slot - 1.
        /// </summary>
        private static double[] TS_TOTAL_TIME = { 0.000675, 0.00015, 0.000125, 0.000675, 0.000675, 0.000675, 0.000675, 0.000675, 0.000675, 0.000675, //10
                                               0.00015, 0.000125, 0.000675, 0.000675, 0.000675, 0.000675, 0.000675, 0.000675, 0.000675, 0.00015, //20
                                               0.000125, 0.000675, 0.000675, 0.000675, 0.000675, 0.000675, 0.000675 };                          //27
     
        /// <summary>
        /// At most one of the auto attenuator and power ranging operation objects is non-null,
        /// depending on which gain control the measurement created.
        /// </summary>
        public TdscdmaSetupMac(TxPower macMeas, IMacSyncEngine autoAttenEngine, AutoAttenuator autoAttenMop, AutoFeGain autoFeGainMop, IDataDictionary data, AutoPowerRanging autoPowerRangingMop)
            : base(macMeas, autoAttenEngine, autoAttenMop, autoFeGainMop, data, MeasMode.TDSCDMA, autoPowerRangingMop)
        {
            m_useExtGainBtsMs = true;

            m_measuredTimeSlots = data.SafeGet<IIntParameter>("TXP_MeasureTimeSlots");
            m_analysisTimeSlot = data.SafeGet<IEnumParameter>("Analysis TimeSlot");
        }

        /// <summary>
        /// Sums the durations of the measured slots, starting at the analysis slot. With analysis
        /// slot 0 and 2 measured slots the result is 0.000675 + 0.00015 = 0.000825. The analysis
        /// index plus the slot count must not exceed 27, or the table read throws
        /// IndexOutOfRangeException.
        /// </summary>
        private double GetTotalSweepTime()
        {
            int number = m_measuredTimeSlots.Value;
            int index = (int)(object)m_analysisTimeSlot.Value;
            double total = 0;
           for (int i = 0; i < number; i++)
            {
                total += TS_TOTAL_TIME[index + i];
            }
           return total;
        }
     
        protected override void SetupIfBwParameters()
        {
            // Both an active arbitrary sample rate and SWITCH_OF_RRC are needed; this branch sets
            // a root-raised-cosine channel filter in place of the Gaussian RBW shape.
            if (IFPathStateHelpers.IsArbitrarySampleRateActive(m_data) && SWITCH_OF_RRC)//Use RRC
            {
                m_MacMeas.ArbitrarySampleRate = true;
                m_MacMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(m_data, false, false);

                m_MacMeas.ChannelFilterShape = BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum.RootRaisedCosine;

                m_MacMeas.IFBW = m_InfoBw.Value;
                m_MacMeas.ChannelFilterAlpha = 0.22;
                m_MacMeas.ChannelFilterBandwidth = 0.8;
                m_MacMeas.RRCFilterIsUsed = true;
            }
            else //Don't use RRC
            {
                // Standard IF path with a Gaussian filter shape; ChannelFilterShape is not
                // assigned here, so it keeps its earlier value.
                m_MacMeas.ArbitrarySampleRate = false;
                m_MacMeas.IFTypeAuto = IFAutomationType.StandardIFmeas;

                m_MacMeas.IFBW = m_InfoBw.Value;
                m_MacMeas.FilterShape = BriroDor.MAC.PhysicsEnums.RBWType.Gaussian;
                m_MacMeas.RRCFilterIsUsed = false;
            }

            //VMX models have no RX LO, so RRC should not be used.
            if (!IoUtils.HwRxCFreqAndPwrRangeSettable())
            {
                // This runs after the choice above and overrides it, so the RRC channel-filter
                // settings apply whenever the Rx frequency and power range cannot be set, whatever
                // SWITCH_OF_RRC is.
                m_MacMeas.ArbitrarySampleRate = false;
                m_MacMeas.IFTypeAuto = IFAutomationType.StandardIFmeas;

                m_MacMeas.ChannelFilterShape = BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum.RootRaisedCosine;

                m_MacMeas.IFBW = m_InfoBw.Value;
                m_MacMeas.ChannelFilterAlpha = 0.22;
                m_MacMeas.ChannelFilterBandwidth = 0.8;
                m_MacMeas.RRCFilterIsUsed = true;

            } 

            // TimeCorrections follows the IF flatness on/off parameter in every branch.
            m_MacMeas.TimeCorrections = (MAC.MiscEnums.OnOff)(object)m_data.SafeGet<IEnumParameter>("TXP_IFFlatnessOnOff").Value;
            
        }

        /// <summary>
        /// Worked case: 2 measured slots from analysis slot 2 give 0.000125 + 0.000675 = 0.0008;
        /// adding the 0.0001 margin gives an acquisition time of 0.0009. The delay is the sum of
        /// slots 0 and 1, which is 0.000675 + 0.00015 = 0.000825.
        /// </summary>
        protected override void SetupOtherParameters()
        {
            m_MacMeas.CenterFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            double sweepTime = GetTotalSweepTime() + 0.0001;
            m_MacMeas.AcquisitionTime = sweepTime;

            double delay = 0;
            int analysisTimeSlot = (int)(object)m_analysisTimeSlot.Value;
            // An out-of-range slot is reset to 0 and written back to the parameter, so the
            // user-visible setting changes too. Slot 9, for example, becomes 0 with zero delay.
            if (analysisTimeSlot < 0 || analysisTimeSlot>8)
            {
                analysisTimeSlot = 0;
                m_analysisTimeSlot.Value = analysisTimeSlot;
            }
            for (int i = 0; i < analysisTimeSlot; i++)
            {
                delay += TS_TOTAL_TIME[i];
            }
            m_MacMeas.ConstantTimeSlotDelay = delay;
            m_MacMeas.AnalysisTimeSlotIndex = analysisTimeSlot;

            // IF gain is forced to 0, and the trigger delay state and value are copied from the
            // shared trigger parameters.
            m_MacMeas.IFGain = 0.0;
            IBooleanParameter curParam = m_data.SafeGet<IBooleanParameter>("Trigger Delay State");
          
            m_MacMeas.TriggerDelayStateUI = curParam.Value;

            IDoubleParameter curParam2 = m_data.SafeGet<IDoubleParameter>("Trigger Delay");
            m_MacMeas.TriggerDelayUI = curParam2.Value;

        }

        /// <summary>
        /// Burst-width and single-slot methods turn off above-threshold mode and pick their own
        /// TD-SCDMA method. Any other method value falls to the default above-threshold method.
        /// </summary>
        protected override void SetupMeasParameter()
        {
            m_MacMeas.MeasModeIsTDSCDMA = true;
            switch ((MeasMethod)(object)m_MeasMethod.Value)
            {
                case MeasMethod.MeasBwidth:
                    m_MacMeas.MeasMethodIsAboveThreshold = false;
                    // A manual burst width is passed only when auto is off; in auto,
                    // BurstWidthInput keeps whatever it held before.
                    if (!m_BurstWidthAutoMan.Value)
                    {
                        m_MacMeas.BurstWidthInput = m_BurstWidthUI.Value;
                    }

                    m_MacMeas.MeasMethodTdscdma = TxpMeasMethod.NSlotAlignmentMeasBurstWidth;

                    break;

                case MeasMethod.SingleTimeSlot:
                    m_MacMeas.MeasMethodIsAboveThreshold = false;
                    m_MacMeas.MeasMethodTdscdma = TxpMeasMethod.SlotTransitionFormat;

                    break;

                default:
                    m_MacMeas.MeasMethodIsAboveThreshold = true;
                    m_MacMeas.MeasMethodTdscdma = TxpMeasMethod.AboveThresholdInternal;

                    break;
            }
            // Threshold level, its absolute/relative type and the burst-width auto flag are set
            // for every method, not only for the methods that use them.
            m_MacMeas.ThresholdLevel = m_ThresholdLevel.Value;
            m_MacMeas.IsThresholdLevelAbs = ((eThresholdType)(object)m_ThresholdLevelType.Value == eThresholdType.Absolute);

            m_MacMeas.MeasuredBurstWidthAutoMan = m_BurstWidthAutoMan.Value;
        }
    }
}
