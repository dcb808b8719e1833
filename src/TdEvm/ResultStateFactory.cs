/*
 * Creates and labels the parameter objects that hold one measurement's results: scalar parameters,
 * a result array with one list per ResultFetchIndexEnum slot, named fields that refer to elements
 * of that array, some standalone list parameters, and a second array of NaN-filled lists for
 * results that are not valid. The constructor allocates everything, points the named fields at the
 * array slots and fills the invalid array. It then calls Initialize, which gives each object its
 * Key and SaveRecallType.None and, for a few, a starting value. Initialize depends on that
 * allocation having already happened.
 */
using System;
using System.Collections.Generic;

using BriroDor.Application;
using Keysight.SA.Data;
using System.Diagnostics;
using System.Collections;

namespace BriroDor.Measurements.TdEvm
{
    /// <summary>
    /// The scalar fields are declared in the same order as ScalarResultIndexEnum. Many list fields
    /// are references into m_Results rather than separate objects, so the enum order and the alias
    /// assignments in the constructor must be kept in step.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ResultStateFactory : StateFactoryBase
    {
        #region variables

        /// <summary>
        /// Avg/Max pairs of scalar results; each is created in the constructor without a Key and
        /// only gets one in Initialize.
        /// </summary>
        private IDoubleParameter m_RhoAvg;
        private IDoubleParameter m_RhoMax;
        private IDoubleParameter m_RmsEvmAvg;
        private IDoubleParameter m_RmsEvmMax;
        private IDoubleParameter m_PeakEvmAvg;
        private IDoubleParameter m_PeakEvmMax;
        private IDoubleParameter m_MagErrorAvg;
        private IDoubleParameter m_MagErrorMax;
        private IDoubleParameter m_PeakMagErrorAvg;
        private IDoubleParameter m_PeakMagErrorMax;

        private IDoubleParameter m_PhaseErrorAvg;
        private IDoubleParameter m_PhaseErrorMax;
        private IDoubleParameter m_PeakPhaseErrorAvg;
        private IDoubleParameter m_PeakPhaseErrorMax;

        private IDoubleParameter m_PeakCdeAvg;
        private IDoubleParameter m_PeakCdeMax;
        private IDoubleParameter m_PeakActiveCdeAvg;
        private IDoubleParameter m_PeakActiveCdeMax;
        /// <summary>
        /// The frequency error pair and the I/Q offset pair below it are declared with their own
        /// parameter interfaces rather than IDoubleParameter.
        /// </summary>
        private IFrequencyParameter m_FreqErrorAvg;
        private IFrequencyParameter m_FreqErrorMax;
        private IRelativeAmplitudeParameter m_IQOffsetAvg;
        private IRelativeAmplitudeParameter m_IQOffsetMax;
        private IDoubleParameter m_QuadErrorAvg;
        private IDoubleParameter m_QuadErrorMax;
        private IDoubleParameter m_GainImbalanceAvg;
        private IDoubleParameter m_GainImbalanceMax;
        private IDoubleParameter m_TimeOffsetAvg;
        private IDoubleParameter m_TimeOffsetMax;
        /// <summary>
        /// Position, count and length results are integers (IIntParameter), unlike the
        /// double-valued results around them.
        /// </summary>
        private IIntParameter m_PeakCdePosCodeLength;
        private IIntParameter m_PeakCdePosCodeIndex;
        private IIntParameter m_PeakActiveCdePosCodeLength;
        private IIntParameter m_PeakActiveCdePosCodeIndex;
        private IIntParameter m_NumberOfActiveChannels;
        private IDoubleParameter m_TotalDataPower;
        private IDoubleParameter m_CdpInDbm;
        private IDoubleParameter m_CdpInDb;
        private IDoubleParameter m_CdeInDbm;
        private IDoubleParameter m_CdeInDb;
        private IDoubleParameter m_PeakActiveCde;
        private IIntParameter m_LengthPeakActiveCde;
        private IIntParameter m_NoPeakActiveCde;
        private IDoubleParameter m_PeakCde;
        private IIntParameter m_LengthPeakCde;
        private IIntParameter m_NoPeakCde;
        /// <summary>
        /// The last scalar, matching SCALAR_RESULT_NO_USER (45), the final position before
        /// SCALAR_RESULT_BUTT.
        /// </summary>
        private IIntParameter m_NoUser;

        /// <summary>
        /// One list per ResultFetchIndexEnum slot, 26 in all (FETCH_ID_BUTT). The vector fields
        /// from m_ScalarResults to m_PhastShiftVector, plus m_DisplayCDPVector, m_CapturedRF,
        /// m_IPolarVector and m_QPolarVector, refer to its elements.
        /// </summary>
        private SAListParameterArray<double> m_Results;
        /// <summary>
        /// A float trace list kept apart from m_Results; the FETCH_ID_IQ slot (0) of m_Results is a
        /// separate double list that no field here names.
        /// </summary>
        private SAListParameter<float> m_IqTraceVector;
        /// <summary>
        /// Refers to m_Results slot 1 (FETCH_ID_SCALAR_RESULTS); the aliases that follow, through
        /// m_PhastShiftVector, take slots 2 to 20 in enum order.
        /// </summary>
        private SAListParameter<double> m_ScalarResults;
        private SAListParameter<double> m_FilterdSubframeVector;
        private SAListParameter<double> m_UnnormalizedIQPolarVector;
        private SAListParameter<double> m_NormalizedIQPolarVector;
        private SAListParameter<double> m_MagErrorVector;
        private SAListParameter<double> m_PhaseErrorVector;
        private SAListParameter<double> m_EvmVector;
        private SAListParameter<double> m_CodeLengthVector;
        private SAListParameter<double> m_ChannelActiveFlagVector;
        private SAListParameter<double> m_UnnormalizedCDPVector;
        private SAListParameter<double> m_NormalizedCDPVector;
        private SAListParameter<double> m_NormalizedCDEVector;
        private SAListParameter<double> m_TotalPowerVector;
        private SAListParameter<double> m_MidamblePowerVector;
        private SAListParameter<double> m_DataPower1Vector;
        private SAListParameter<double> m_DataPower2Vector;
        private SAListParameter<double> m_TimeOffsetVector;
        private SAListParameter<double> m_PassFailVector;
        private SAListParameter<double> m_TimeSlotActiveFlagVector;
        /// <summary>
        /// Name as spelled; refers to slot FETCH_ID_PHASE_SHIFT (20), not to
        /// m_PhaseShiftForChannel, which is a standalone list.
        /// </summary>
        private SAListParameter<double> m_PhastShiftVector;
        /// <summary>
        /// The pass/fail flag and the four acquisition values below are the only parameters
        /// Initialize gives a starting value: false, 0 and 0d.
        /// </summary>
        private IBooleanParameter m_PassFail;
        private IIntParameter m_ActuralAcqPoints;
        private IDoubleParameter m_ActuralAcqTime;
        private IDoubleParameter m_ActuralSampleInterval;
        private IDoubleParameter m_ActuralIFBW;
        /// <summary>
        /// Slot FETCH_ID_DISPLAY_CDP (22), which lies past FETCH_ID_NUMBER and so has no entry in
        /// m_InvalidResults.
        /// </summary>
        private SAListParameter<double> m_DisplayCDPVector;
        /// <summary>
        /// From here to m_CdpMidambleShiftVector the lists are standalone objects created in the
        /// constructor, not elements of m_Results, and the constructor gives them no initial Value.
        /// </summary>
        private SAListParameter<double> m_DisplayCDActiveFlagVector;
        private SAListParameter<double> m_DisplayCDPBarWidthVector;
        private SAListParameter<double> m_ChannelListCodeLevelVector;
        private SAListParameter<double> m_ChannelListCodeIndexVector;
        private SAListParameter<double> m_ChannelListCdpInDbmVector;
        private SAListParameter<double> m_ChannelListCdpInDbVector;
        private SAListParameter<double> m_ChannelListCdeInDbVector;
        private SAListParameter<double> m_CdpMidambleShiftVector;
        private SAListParameter<double> m_IPolarVector;
        private SAListParameter<double> m_QPolarVector;
        private SAListParameter<double> m_IFullPolarVector;
        private SAListParameter<double> m_QFullPolarVector;
        /// <summary>
        /// Slot FETCH_ID_CAP_RF (23) of m_Results, declared after the standalone lists but still an
        /// alias.
        /// </summary>
        private SAListParameter<double> m_CapturedRF;
        private SAListParameter<double> m_PhaseShiftForChannel;


        #region Invalid Results

        /// <summary>
        /// Placeholder results with FETCH_ID_NUMBER (21) slots, one for each of slots 0 to 20 of
        /// m_Results; the constructor gives every slot a list of NaNs.
        /// </summary>
        private SAListParameterArray<double> m_InvalidResults;

        #endregion

        /// <summary>
        /// The platform table passed to the constructor, stored as given.
        /// </summary>
        private Hashtable m_Platform;

        #endregion

        #region enum

        /// <summary>
        /// Values run from 0 with no gaps, so each member is an index into m_Results:
        /// FETCH_ID_PHASE_SHIFT is 20, FETCH_ID_NUMBER 21, FETCH_ID_Q_POLAR 25 and FETCH_ID_BUTT
        /// 26. Adding or moving a member shifts every later index and changes both array sizes.
        /// </summary>
        public enum ResultFetchIndexEnum
        {
            // results array (order must match that for read/fetch/initiate in VTDPhysics.cs
            FETCH_ID_IQ = 0,
            FETCH_ID_SCALAR_RESULTS,
            FETCH_ID_FILTERED_SUBFRAME_DATA_TRACE,
            FETCH_ID_UNNORMALIZED_IQ_POLAR_DATA_TRACE,
            FETCH_ID_NORMALIZED_IQ_POLAR_DATA_TRACE,
            FETCH_ID_MAG_ERROR,
            FETCH_ID_PHASE_ERROR,
            FETCH_ID_EVM,
            FETCH_ID_CODE_LENGTH,
            FETCH_ID_CHANNEL_ACTIVE_FLAG,
            FETCH_ID_UNNORMALIZED_CDP,
            FETCH_ID_NORMALIZED_CDP,
            FETCH_ID_NORMALIZED_CDE,
            FETCH_ID_TOTAL_POWER,
            FETCH_ID_MIDAMBLE_POWER,
            FETCH_ID_DATA1_POWER,
            FETCH_ID_DATA2_POWER,
            FETCH_ID_TIME_OFFSET,
            FETCH_ID_PASS_FAIL,
            FETCH_ID_TIME_SLOT_ACTIVE,
            FETCH_ID_PHASE_SHIFT,
            /// <summary>
            /// Value 21, used both as a slot of m_Results and as the size of m_InvalidResults, so
            /// members placed after it get no invalid placeholder.
            /// </summary>
            FETCH_ID_NUMBER,

            /// <summary>
            /// Slots 22 to 25 exist only in m_Results; the constructor aliases each of them to a
            /// named field.
            /// </summary>
            FETCH_ID_DISPLAY_CDP,
            FETCH_ID_CAP_RF,
            FETCH_ID_I_POLAR,
            FETCH_ID_Q_POLAR,

            /// <summary>
            /// Member count (26), used as the size of m_Results; it must stay last.
            /// </summary>
            FETCH_ID_BUTT
        };

        /// <summary>
        /// Positions run from 0 to 45, with SCALAR_RESULT_BUTT = 46 as the count. The scalar fields
        /// above follow this order one for one, except SCALAR_RESULT_FETCH_ID (34), which has no
        /// field.
        /// </summary>
        public enum ScalarResultIndexEnum   // order must match that for scalar items defined in IVtdPhysics Interface
        {
            SCALAR_RESULT_RHO_AVG = 0,
            SCALAR_RESULT_RHO_MAX,
            SCALAR_RESULT_RMS_EVM_AVG, // RMS EVM
            SCALAR_RESULT_RMS_EVM_MAX,
            SCALAR_RESULT_PEAK_EVM_AVG,
            SCALAR_RESULT_PEAK_EVM_MAX,
            SCALAR_RESULT_RMS_MAG_ERROR_AVG,
            SCALAR_RESULT_RMS_MAG_ERROR_MAX,
            SCALAR_RESULT_PEAK_MAG_ERROR_AVG,
            SCALAR_RESULT_PEAK_MAG_ERROR_MAX,
            SCALAR_RESULT_RMS_PHS_ERROR_AVG,
            SCALAR_RESULT_RMS_PHS_ERROR_MAX,
            SCALAR_RESULT_PEAK_PHS_ERROR_AVG,
            SCALAR_RESULT_PEAK_PHS_ERROR_MAX,

            SCALAR_RESULT_PEAK_CDE_AVG,
            SCALAR_RESULT_PEAK_CDE_MAX,
            SCALAR_RESULT_PEAK_ACT_CDE_AVG,
            SCALAR_RESULT_PEAK_ACT_CDE_MAX,
            SCALAR_RESULT_FREQ_ERROR_AVG,
            SCALAR_RESULT_FREQ_ERROR_MAX,
            SCALAR_RESULT_IQ_OFFSET_AVG,
            SCALAR_RESULT_IQ_OFFSET_MAX,
            SCALAR_RESULT_QUAD_ERROR_AVG,
            SCALAR_RESULT_QUAD_ERROR_MAX,
            SCALAR_RESULT_GAIN_IMB_AVG,
            SCALAR_RESULT_GAIN_IMB_MAX,
            SCALAR_RESULT_TIME_OFFSET_AVG,
            SCALAR_RESULT_TIME_OFFSET_MAX,
            SCALAR_RESULT_PEAK_CDE_POS_CODE_LENGTH,
            SCALAR_RESULT_PEAK_CDE_POS_CODE_INDEX,
            SCALAR_RESULT_PEAK_ACT_CDE_POS_CODE_LENGTH,
            SCALAR_RESULT_PEAK_ACT_CDE_POS_CODE_INDEX,
            /// <summary>
            /// Name as spelled; position 32, matched by m_NumberOfActiveChannels.
            /// </summary>
            SCALAR_RESULT_MUMBER_OF_ACT_CHANNELS,
            SCALAR_RESULT_TOTAL_DATA_POWER,
            /// <summary>
            /// Position 34; no scalar field corresponds to it, and the CDP/CDE entries after it
            /// start at 35.
            /// </summary>
            SCALAR_RESULT_FETCH_ID,

            SCALAR_RESULT_CDP_IN_DBM,
            SCALAR_RESULT_CDP_IN_DB,
            SCALAR_RESULT_CDE_IN_DBM,
            SCALAR_RESULT_CDE_IN_DB,
            SCALAR_RESULT_PEAK_ACTIVE_CDE,
            SCALAR_RESULT_LENGTH_PEAK_ACTIVE_CDE,
            SCALAR_RESULT_NO_PEAK_ACTIVE_CDE,
            SCALAR_RESULT_PEAK_CDE,
            SCALAR_RESULT_LENGTH_PEAK_CDE,
            SCALAR_RESULT_NO_PEAK_CDE,

            /// <summary>
            /// Position 45, matched by m_NoUser.
            /// </summary>
            SCALAR_RESULT_NO_USER,

            SCALAR_RESULT_BUTT
        }

        #endregion
        /// <summary>
        /// Passes its class name to the base constructor, stores the platform table and then builds
        /// every parameter object. The Key and SaveRecallType settings for the individual
        /// parameters are left to Initialize at the end.
        /// </summary>
        public ResultStateFactory(Hashtable platform): base("ResultStateFactory")
        {
            m_Platform = platform;

            // measurement scalars

            m_RhoAvg = new DoubleParameter();
            // Like m_RhoAvg above, every scalar gets a fresh parameter object here. Initialize
            // dereferences each one, so leaving any out would make it throw a
            // NullReferenceException.
            m_RhoMax = new DoubleParameter();
            m_RmsEvmAvg = new DoubleParameter();
            m_RmsEvmMax = new DoubleParameter();
            m_PeakEvmAvg = new DoubleParameter();
            m_PeakEvmMax = new DoubleParameter();
            m_MagErrorAvg = new DoubleParameter();
            m_MagErrorMax = new DoubleParameter();
            m_PeakMagErrorAvg = new DoubleParameter();
            m_PeakMagErrorMax = new DoubleParameter();
            m_PhaseErrorAvg = new DoubleParameter();
            m_PhaseErrorMax = new DoubleParameter();
            m_PeakPhaseErrorAvg = new DoubleParameter();
            m_PeakPhaseErrorMax = new DoubleParameter();
            m_PeakCdeAvg = new DoubleParameter();
            m_PeakCdeMax = new DoubleParameter();
            m_PeakActiveCdeAvg = new DoubleParameter();
            m_PeakActiveCdeMax = new DoubleParameter();
            // The concrete types match the declared interfaces: FrequencyParameter for the
            // frequency error pair and RelativeAmplitudeParameter for the I/Q offset pair.
            m_FreqErrorAvg = new FrequencyParameter();
            m_FreqErrorMax = new FrequencyParameter();
            m_IQOffsetAvg = new RelativeAmplitudeParameter();
            m_IQOffsetMax = new RelativeAmplitudeParameter();
            m_QuadErrorAvg = new DoubleParameter();
            m_QuadErrorMax = new DoubleParameter();
            m_GainImbalanceAvg = new DoubleParameter();
            m_GainImbalanceMax = new DoubleParameter();
            m_TimeOffsetAvg = new DoubleParameter();
            m_TimeOffsetMax = new DoubleParameter();
            // IntParameter for the position, count and length results.
            m_PeakCdePosCodeLength = new IntParameter();
            m_PeakCdePosCodeIndex = new IntParameter();
            m_PeakActiveCdePosCodeLength = new IntParameter();
            m_PeakActiveCdePosCodeIndex = new IntParameter();
            m_NumberOfActiveChannels = new IntParameter();
            m_TotalDataPower = new DoubleParameter();
            m_CdpInDbm = new DoubleParameter();
            m_CdpInDb = new DoubleParameter();
            m_CdeInDbm = new DoubleParameter();
            m_CdeInDb = new DoubleParameter();
            m_PeakActiveCde = new DoubleParameter();
            m_LengthPeakActiveCde = new IntParameter();
            m_NoPeakActiveCde = new IntParameter();
            m_PeakCde = new DoubleParameter();
            m_LengthPeakCde = new IntParameter();
            m_NoPeakCde = new IntParameter();

            // m_NoUser is created apart from the others but is set up the same way in Initialize.
            m_NoUser = new IntParameter();

            // results

            m_Results = new SAListParameterArray<double>();
            // The Key and save/recall type for the array are set here directly, because Initialize
            // handles only the individual parameters and not this array.
            m_Results.Key = "MEAS/READ/FETC Results";
            // The size is FETCH_ID_BUTT, 26, which gives slots 0 to 25 matching
            // ResultFetchIndexEnum.
            m_Results.Size = (int)ResultFetchIndexEnum.FETCH_ID_BUTT;
            m_Results.SaveRecallType = SaveRecallType.None;
            // Every slot starts with an empty double list, including FETCH_ID_IQ and
            // FETCH_ID_NUMBER, which no field aliases. A read before any result arrives therefore
            // sees zero elements.
            for (int i = 0; i < m_Results.Size; i++)
            {
                m_Results[i].Value = new SAListValue<double>(new double[0]);
            }

            // results vectors
            m_IqTraceVector = new SAListParameter<float>();
            // The float trace starts as an empty list, like the m_Results slots.
            m_IqTraceVector.Value = new SAListValue<float>(new float[0]);

            // These fields refer to m_Results elements. The loop above assigns .Value on indexer
            // results, which the language only allows for reference types, so setting Key or Value
            // through a field changes the object that slot returns. This must come before
            // Initialize, which sets Keys through these fields.
            m_ScalarResults = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_SCALAR_RESULTS];
            m_FilterdSubframeVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_FILTERED_SUBFRAME_DATA_TRACE];
            m_UnnormalizedIQPolarVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_UNNORMALIZED_IQ_POLAR_DATA_TRACE];
            m_NormalizedIQPolarVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_NORMALIZED_IQ_POLAR_DATA_TRACE];
            m_MagErrorVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_MAG_ERROR];
            m_PhaseErrorVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_PHASE_ERROR];
            m_EvmVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_EVM];
            m_CodeLengthVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_CODE_LENGTH];
            m_ChannelActiveFlagVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_CHANNEL_ACTIVE_FLAG];
            m_UnnormalizedCDPVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_UNNORMALIZED_CDP];
            m_NormalizedCDPVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_NORMALIZED_CDP];
            m_NormalizedCDEVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_NORMALIZED_CDE];
            m_TotalPowerVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_TOTAL_POWER];
            m_MidamblePowerVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_MIDAMBLE_POWER];
            m_DataPower1Vector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_DATA1_POWER];
            m_DataPower2Vector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_DATA2_POWER];
            m_TimeOffsetVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_TIME_OFFSET];
            m_PassFailVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_PASS_FAIL];
            m_TimeSlotActiveFlagVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_TIME_SLOT_ACTIVE];
            m_PhastShiftVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_PHASE_SHIFT];
            // Slots 22 to 25 follow FETCH_ID_NUMBER; slot 21 itself gets no field.
            m_DisplayCDPVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_DISPLAY_CDP];
            m_CapturedRF = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_CAP_RF];
            m_IPolarVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_I_POLAR];
            m_QPolarVector = m_Results[(int)ResultFetchIndexEnum.FETCH_ID_Q_POLAR];


            // user configured items

            m_PassFail = new BooleanParameter();

            // Acquisition values; Initialize sets them to 0 or 0d.
            m_ActuralAcqPoints = new IntParameter();

            m_ActuralAcqTime = new DoubleParameter();

            m_ActuralSampleInterval = new DoubleParameter();

            m_ActuralIFBW = new DoubleParameter();

            // Standalone lists with no initial Value; unlike the m_Results slots, they are not
            // given an empty list here.
            m_DisplayCDActiveFlagVector = new SAListParameter<double>();
             m_DisplayCDPBarWidthVector = new SAListParameter<double>();
            m_ChannelListCodeLevelVector = new SAListParameter<double>();
            m_ChannelListCodeIndexVector = new SAListParameter<double>();
            m_ChannelListCdpInDbmVector = new SAListParameter<double>();
            m_ChannelListCdpInDbVector = new SAListParameter<double>();
            m_ChannelListCdeInDbVector = new SAListParameter<double>();
            m_CdpMidambleShiftVector = new SAListParameter<double>();

            // The full polar lists and the per-channel phase shift list are also standalone,
            // separate from slots 24, 25 and 20.
            m_IFullPolarVector = new SAListParameter<double>();
            m_QFullPolarVector = new SAListParameter<double>();
            m_PhaseShiftForChannel = new SAListParameter<double>();

            #region Invalid Result
            // Built like m_Results but with only FETCH_ID_NUMBER (21) slots, so it covers slots 0
            // to 20 and nothing from FETCH_ID_DISPLAY_CDP on.
            m_InvalidResults = new SAListParameterArray<double>();
            m_InvalidResults.Key = "MEAS/READ/FETC Invalid Results";
            m_InvalidResults.Size = (int)ResultFetchIndexEnum.FETCH_ID_NUMBER;
            m_InvalidResults.SaveRecallType = SaveRecallType.None;

            // Three NaN lists of different lengths: one entry, nine entries and sixteen entries.
            // Each slot below gets one of them according to its group.
            SAListValue<double> iqValue = new SAListValue<double>(new double[] { Double.NaN });
            SAListValue<double> symbolValue = new SAListValue<double>(new double[] { Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN });
            SAListValue<double> codeValue = new SAListValue<double>(new double[] { Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN });

            // Slots 0 to 7, including the scalar-results slot, get the single-NaN list.
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_IQ].Value = iqValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_SCALAR_RESULTS].Value = iqValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_FILTERED_SUBFRAME_DATA_TRACE].Value = iqValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_UNNORMALIZED_IQ_POLAR_DATA_TRACE].Value = iqValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_NORMALIZED_IQ_POLAR_DATA_TRACE].Value = iqValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_MAG_ERROR].Value = iqValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_PHASE_ERROR].Value = iqValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_EVM].Value = iqValue;
            // Slots 8 to 12 get the sixteen-entry list.
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_CODE_LENGTH].Value = codeValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_CHANNEL_ACTIVE_FLAG].Value = codeValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_UNNORMALIZED_CDP].Value = codeValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_NORMALIZED_CDP].Value = codeValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_NORMALIZED_CDE].Value = codeValue;
            // Slots 13 to 17 and slot 19 get the nine-entry list, while slots 18 and 20 get the
            // single-NaN list, so all 21 slots are filled.
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_TOTAL_POWER].Value = symbolValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_MIDAMBLE_POWER].Value = symbolValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_DATA1_POWER].Value = symbolValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_DATA2_POWER].Value = symbolValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_TIME_OFFSET].Value = symbolValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_PASS_FAIL].Value = iqValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_TIME_SLOT_ACTIVE].Value = symbolValue;
            m_InvalidResults[(int)ResultFetchIndexEnum.FETCH_ID_PHASE_SHIFT].Value = iqValue;
            #endregion
            // Runs last because it sets Key and SaveRecallType on every field, including the
            // aliases made above; calling it earlier would hit null fields.
            Initialize();
        }


        #region initialize all objects

        /// <summary>
        /// Labels every parameter with a Key string and SaveRecallType.None, the same setting the
        /// constructor gives both arrays. Only m_PassFail and the acquisition group also get a
        /// starting Value. It is called once from the constructor and assumes all fields are
        /// already assigned.
        /// </summary>
        private void Initialize()
        {
            #region measurement scalars

            // Scalar keys follow the field names; the scalar values are left as their constructors
            // made them.
            m_RhoAvg.Key = "Rho Avg";
            m_RhoAvg.SaveRecallType = SaveRecallType.None;

            m_RhoMax.Key = "Rho Max";
            m_RhoMax.SaveRecallType = SaveRecallType.None;

            m_RmsEvmAvg.Key = "RMS EVM Avg";
            m_RmsEvmAvg.SaveRecallType = SaveRecallType.None;

            m_RmsEvmMax.Key = "RMS EVM Max";
            m_RmsEvmMax.SaveRecallType = SaveRecallType.None;

            m_PeakEvmAvg.Key = "Peak EVM Avg";
            m_PeakEvmAvg.SaveRecallType = SaveRecallType.None;

            m_PeakEvmMax.Key = "Peak EVM Max";
            m_PeakEvmMax.SaveRecallType = SaveRecallType.None;

            m_MagErrorAvg.Key = "Mag Error Avg";
            m_MagErrorAvg.SaveRecallType = SaveRecallType.None;

            m_MagErrorMax.Key = "Mag Error Max";
            m_MagErrorMax.SaveRecallType = SaveRecallType.None;

            m_PeakMagErrorAvg.Key = "Peak Mag Error Avg";
            m_PeakMagErrorAvg.SaveRecallType = SaveRecallType.None;

            m_PeakMagErrorMax.Key = "Peak Mag Error Max";
            m_PeakMagErrorMax.SaveRecallType = SaveRecallType.None;

            m_PhaseErrorAvg.Key = "Phase Error Avg";
            m_PhaseErrorAvg.SaveRecallType = SaveRecallType.None;

            m_PhaseErrorMax.Key = "Phase Error Max";
            m_PhaseErrorMax.SaveRecallType = SaveRecallType.None;

            m_PeakPhaseErrorAvg.Key = "Peak Phase Error Avg";
            m_PeakPhaseErrorAvg.SaveRecallType = SaveRecallType.None;

            m_PeakPhaseErrorMax.Key = "Peak Phase Error Max";
            m_PeakPhaseErrorMax.SaveRecallType = SaveRecallType.None;

            m_PeakCdeAvg.Key = "Peak Cde Avg";
            m_PeakCdeAvg.SaveRecallType = SaveRecallType.None;

            m_PeakCdeMax.Key = "Peak Cde Max";
            m_PeakCdeMax.SaveRecallType = SaveRecallType.None;

            m_PeakActiveCdeAvg.Key = "Peak Active Cde Avg";
            m_PeakActiveCdeAvg.SaveRecallType = SaveRecallType.None;

            m_PeakActiveCdeMax.Key = "Peak Active Cde Max";
            m_PeakActiveCdeMax.SaveRecallType = SaveRecallType.None;

            // The frequency error and I/Q offset pairs follow the same Key and SaveRecallType
            // pattern even though their parameter types differ.
            m_FreqErrorAvg.Key = "Frequency Error Avg";
            m_FreqErrorAvg.SaveRecallType = SaveRecallType.None;

            m_FreqErrorMax.Key = "Frequency Error Max";
            m_FreqErrorMax.SaveRecallType = SaveRecallType.None;

            m_IQOffsetAvg.Key = "I/Q Offset Avg";
            m_IQOffsetAvg.SaveRecallType = SaveRecallType.None;

            m_IQOffsetMax.Key = "I/Q Offset Max";
            m_IQOffsetMax.SaveRecallType = SaveRecallType.None;

            m_QuadErrorAvg.Key = "Quad Error Avg";
            m_QuadErrorAvg.SaveRecallType = SaveRecallType.None;

            m_QuadErrorMax.Key = "Quad Error Max";
            m_QuadErrorMax.SaveRecallType = SaveRecallType.None;

            m_GainImbalanceAvg.Key = "Gain Imbalance Avg";
            m_GainImbalanceAvg.SaveRecallType = SaveRecallType.None;

            m_GainImbalanceMax.Key = "Gain Imbalance Max";
            m_GainImbalanceMax.SaveRecallType = SaveRecallType.None;

            m_TimeOffsetAvg.Key = "Time Offset Avg";
            m_TimeOffsetAvg.SaveRecallType = SaveRecallType.None;

            m_TimeOffsetMax.Key = "Time Offset Max";
            m_TimeOffsetMax.SaveRecallType = SaveRecallType.None;

            m_PeakCdePosCodeLength.Key = "Peak Cde Pos Code Length";
            m_PeakCdePosCodeLength.SaveRecallType = SaveRecallType.None;

            m_PeakCdePosCodeIndex.Key = "Peak Cde Pos Code Index";
            m_PeakCdePosCodeIndex.SaveRecallType = SaveRecallType.None;

            m_PeakActiveCdePosCodeLength.Key = "Peak Active Cde Pos Code Length";
            m_PeakActiveCdePosCodeLength.SaveRecallType = SaveRecallType.None;

            m_PeakActiveCdePosCodeIndex.Key = "Peak Active Cde Pos Code Index";
            m_PeakActiveCdePosCodeIndex.SaveRecallType = SaveRecallType.None;

            m_NumberOfActiveChannels.Key = "Number Of Active Channels";
            m_NumberOfActiveChannels.SaveRecallType = SaveRecallType.None;

            m_TotalDataPower.Key = "Total Data Power";
            m_TotalDataPower.SaveRecallType = SaveRecallType.None;

            m_CdpInDbm.Key = "Cdp In Dbm";
            m_CdpInDbm.SaveRecallType = SaveRecallType.None;

            m_CdpInDb.Key = "Cdp In Db";
            m_CdpInDb.SaveRecallType = SaveRecallType.None;

            m_CdeInDbm.Key = "Cde In Dbm";
            m_CdeInDbm.SaveRecallType = SaveRecallType.None;

            m_CdeInDb.Key = "Cde In Db";
            m_CdeInDb.SaveRecallType = SaveRecallType.None;

            m_PeakActiveCde.Key = "Peak Active Cde";
            m_PeakActiveCde.SaveRecallType = SaveRecallType.None;

            m_LengthPeakActiveCde.Key = "Length Peak Active Cde";
            m_LengthPeakActiveCde.SaveRecallType = SaveRecallType.None;

            m_NoPeakActiveCde.Key = "No Peak Active Cde";
            m_NoPeakActiveCde.SaveRecallType = SaveRecallType.None;

            m_PeakCde.Key = "Peak Cde";
            m_PeakCde.SaveRecallType = SaveRecallType.None;

            m_LengthPeakCde.Key = "Length Peak Cde";
            m_LengthPeakCde.SaveRecallType = SaveRecallType.None;

            m_NoPeakCde.Key = "No Peak Cde";
            m_NoPeakCde.SaveRecallType = SaveRecallType.None;

            // Last scalar; from here on the keys go to the list parameters.
            m_NoUser.Key = "No User";
            m_NoUser.SaveRecallType = SaveRecallType.None;

            #endregion

            #region results vectors

            // This is the standalone float list, not m_Results slot FETCH_ID_IQ, which is given no
            // Key in this class.
            m_IqTraceVector.Key = "IQ Trace Vector";
            m_IqTraceVector.SaveRecallType = SaveRecallType.None;

            // From here through m_PhastShiftVector the keys land on m_Results slots 1 to 20
            // through their alias fields.
            m_ScalarResults.Key = "Scalar Results";
            m_ScalarResults.SaveRecallType = SaveRecallType.None;

            m_FilterdSubframeVector.Key = "Filterd Subframe Vector";
            m_FilterdSubframeVector.SaveRecallType = SaveRecallType.None;

            m_UnnormalizedIQPolarVector.Key = "Unnormalized IQ Polar Vector";
            m_UnnormalizedIQPolarVector.SaveRecallType = SaveRecallType.None;

            m_NormalizedIQPolarVector.Key = "Normalized IQ Polar Vector";
            m_NormalizedIQPolarVector.SaveRecallType = SaveRecallType.None;

            m_MagErrorVector.Key = "Mag Error Vector";
            m_MagErrorVector.SaveRecallType = SaveRecallType.None;

            m_PhaseErrorVector.Key = "Phase Error Vector";
            m_PhaseErrorVector.SaveRecallType = SaveRecallType.None;

            m_EvmVector.Key = "EVM Vector";
            m_EvmVector.SaveRecallType = SaveRecallType.None;

            m_CodeLengthVector.Key = "Code Length Vector";
            m_CodeLengthVector.SaveRecallType = SaveRecallType.None;

            m_ChannelActiveFlagVector.Key = "Channel Active Flag Vector";
            m_ChannelActiveFlagVector.SaveRecallType = SaveRecallType.None;

            m_UnnormalizedCDPVector.Key = "Unnormalized CDP Vector";
            m_UnnormalizedCDPVector.SaveRecallType = SaveRecallType.None;

            m_NormalizedCDPVector.Key = "Normalized CDP Vector";
            m_NormalizedCDPVector.SaveRecallType = SaveRecallType.None;

            m_NormalizedCDEVector.Key = "Normalized CDE Vector";
            m_NormalizedCDEVector.SaveRecallType = SaveRecallType.None;

            m_TotalPowerVector.Key = "Total Power Vector";
            m_TotalPowerVector.SaveRecallType = SaveRecallType.None;

            m_MidamblePowerVector.Key = "Midamble Power Vector";
            m_MidamblePowerVector.SaveRecallType = SaveRecallType.None;

            m_DataPower1Vector.Key = "Data Power1 Vector";
            m_DataPower1Vector.SaveRecallType = SaveRecallType.None;

            m_DataPower2Vector.Key = "Data Power2 Vector";
            m_DataPower2Vector.SaveRecallType = SaveRecallType.None;

            m_TimeOffsetVector.Key = "Time Offset Vector";
            m_TimeOffsetVector.SaveRecallType = SaveRecallType.None;

            m_PassFailVector.Key = "Pass/Fail Vector";
            m_PassFailVector.SaveRecallType = SaveRecallType.None;

            m_TimeSlotActiveFlagVector.Key = "Time Slot Active Flag Vector";
            m_TimeSlotActiveFlagVector.SaveRecallType = SaveRecallType.None;

            // The Key reads "Phase Shift Vector" although the field name is spelled
            // m_PhastShiftVector.
            m_PhastShiftVector.Key = "Phase Shift Vector";
            m_PhastShiftVector.SaveRecallType = SaveRecallType.None;

            // These starting values make a fresh object report false and zeros before any
            // measurement sets them.
            m_PassFail.Key = "Pass/Fail Result";
            m_PassFail.SaveRecallType = SaveRecallType.None;
            m_PassFail.Value = false;

            m_ActuralAcqPoints.Key = "Actural Acq Points";
            m_ActuralAcqPoints.SaveRecallType = SaveRecallType.None;
            m_ActuralAcqPoints.Value = 0;

            m_ActuralAcqTime.Key = "Actural Acq Time";
            m_ActuralAcqTime.SaveRecallType = SaveRecallType.None;
            m_ActuralAcqTime.Value = 0d;

            m_ActuralSampleInterval.Key = "Actural Sample Interval";
            m_ActuralSampleInterval.SaveRecallType = SaveRecallType.None;
            m_ActuralSampleInterval.Value = 0d;

            m_ActuralIFBW.Key = "Actural IFBW";
            m_ActuralIFBW.SaveRecallType = SaveRecallType.None;
            m_ActuralIFBW.Value = 0d;

            // Alias of m_Results slot 22; the next eight keys go to standalone lists.
            m_DisplayCDPVector.Key = "Display CDP Vector";
            m_DisplayCDPVector.SaveRecallType = SaveRecallType.None;

            m_DisplayCDActiveFlagVector.Key = "Display CD Active Flag Vector";
            m_DisplayCDActiveFlagVector.SaveRecallType = SaveRecallType.None;

            m_DisplayCDPBarWidthVector.Key = "Display CDP Bar Width Vector";
            m_DisplayCDPBarWidthVector.SaveRecallType = SaveRecallType.None;

            m_ChannelListCodeLevelVector.Key = "Channel List Code Level Vector";
            m_ChannelListCodeLevelVector.SaveRecallType =  SaveRecallType.None;

            m_ChannelListCodeIndexVector.Key = "Channel List Code Index Vector";
            m_ChannelListCodeIndexVector.SaveRecallType = SaveRecallType.None;

            m_ChannelListCdpInDbmVector.Key = "Channel List Cdp In Dbm Vector";
            m_ChannelListCdpInDbmVector.SaveRecallType = SaveRecallType.None;

            m_ChannelListCdpInDbVector.Key = "Channel List Cdp In Db Vector";
            m_ChannelListCdpInDbVector.SaveRecallType = SaveRecallType.None;

            m_ChannelListCdeInDbVector.Key = "Channel List Cde In Db Vector";
            m_ChannelListCdeInDbVector.SaveRecallType = SaveRecallType.None;

            m_CdpMidambleShiftVector.Key = "Cdp Midamble Shift Vector";
            m_CdpMidambleShiftVector.SaveRecallType = SaveRecallType.None;

            m_IPolarVector.Key = "I Polar Trace";
            m_IPolarVector.SaveRecallType = SaveRecallType.None;

            m_QPolarVector.Key = "Q Polar Trace";
            m_QPolarVector.SaveRecallType = SaveRecallType.None;

            // These two keys go to the standalone full polar lists, not to the slots keyed just
            // above.
            m_IFullPolarVector.Key = "I Full Polar Vector";
            m_IFullPolarVector.SaveRecallType = SaveRecallType.None;

            m_QFullPolarVector.Key = "Q Polar Vector";
            m_QFullPolarVector.SaveRecallType = SaveRecallType.None;

            // Alias of m_Results slot 23.
            m_CapturedRF.Key = "Captured RF";
            m_CapturedRF.SaveRecallType = SaveRecallType.None;

            // Standalone list, separate from the slot-20 alias keyed "Phase Shift Vector".
            m_PhaseShiftForChannel.Key = "PhaseShiftForChannel";
            m_PhaseShiftForChannel.SaveRecallType = SaveRecallType.None;

            #endregion
        }

        #endregion
    }
}
