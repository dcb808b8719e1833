/*
 * Holds the result parameters of the RLRho measurement as a StateFactoryBase registered under the
 * name "RLRhoResultStateFactory". Scalar results are individual typed parameters: double, int,
 * frequency, relative amplitude, string and boolean. Trace results are slots of one 28-slot list
 * parameter array keyed "MeasReadFetchResults". The two enums give ordinal ids for the scalar
 * results and for those trace slots. The constructor builds the array, seeds every slot with an
 * empty list, points named fields at chosen slots and only then calls Initialize, which gives each
 * parameter its key and a save/recall type of None. Because the named trace fields and the array
 * hold the same objects, a value written through either one is seen through both.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using BriroDor.Vsa.Interfaces;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// The empty DesignerCategory attribute is design-time metadata from System.ComponentModel. It
    /// does not change how the parameters below are created or keyed.
    /// </summary>
    [DesignerCategory("")]
    public class RLRhoResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Ids for the scalar results, numbered implicitly from 0 in declaration order, so
        /// inserting or removing a member shifts the value of every member after it. The blank
        /// lines split four runs: SRES_AVG_RMS_EVM to SRES_NUM_ACTIVES (0 to 22), the average and
        /// peak-hold values (23 to 66), SRES_AVERAGE alone (67) and the SRES_RLRHO_ values (68 to
        /// 113). That leaves SRES_LAST_ENUM at 114, the count of members before it.
        /// </summary>
        public enum RLRhoScalarResultId
        {
            SRES_AVG_RMS_EVM,
            SRES_PEAK_PEAK_EVM,
            SRES_AVG_RMS_MAG_ERR,
            SRES_AVG_RMS_PHASE_ERR,
            SRES_AVG_IQ_OFFSET,
            SRES_AVG_FREQ_ERR,
            SRES_AVG_RHO,
            SRES_PEAK_PEAK_CDE,
            SRES_PEAK_PEAK_CDE_CODE_INDEX_IQ,
            SRES_AVG_ACTIVE_CHANNELS,
            SRES_AVG_TIME_OFFSET,
            SRES_PEAK_MAX_INACTIVE_CHANNEL_CDP,
            SRES_AVG_RRI_REL_POWER,
            SRES_AVG_DRC_REL_POWER,
            SRES_AVG_ACK_REL_POWER,
            SRES_AVG_DATA_REL_POWER,
            /// <summary>
            /// The two reserved ids still take a position each, so removing them would renumber
            /// every id from SRES_AVG_AUX_PILOT_REL_POWER onward, for example moving it from 18 to
            /// 16.
            /// </summary>
            SRES_RESERVED_1,
            SRES_RESERVED_2,
            SRES_AVG_AUX_PILOT_REL_POWER,
            SRES_FIRST_SLOT_INDEX,
            SRES_AVG_TOTAL_POWER,
            SRES_AVG_DSC_REL_POWER,
            SRES_NUM_ACTIVES,

            /// <summary>
            /// Each id in this run is named SRES_AVG_ or SRES_PEAK_ plus a suffix, and Initialize
            /// keys the matching field as "AVG_" or "PkHold_" plus that same suffix.
            /// </summary>
            SRES_AVG_PEAK_EVM,
            SRES_AVG_PEAK_CDE,
            SRES_AVG_PEAK_CDE_CODE_INDEX_IQ,
            SRES_AVG_PEAK_CDE_CODE_LEVEL,
            SRES_AVG_PEAK_CDE_CODE_INDEX,
            SRES_AVG_PEAK_CDE_CODE_IQ,
            SRES_AVG_MAX_INACTIVE_CHANNEL_CDP,
            SRES_AVG_PILOT_POWER,
            SRES_AVG_RRI_POWER,
            SRES_AVG_DRC_POWER,
            SRES_AVG_ACK_POWER,
            SRES_AVG_DATA_POWER,
            SRES_AVG_AUX_PILOT_POWER,
            SRES_AVG_RRIPILOT_POWER,
            SRES_AVG_DSC_POWER,
            SRES_PEAK_RMS_EVM,
            SRES_PEAK_RMS_MAG_ERR,
            SRES_PEAK_RMS_PHASE_ERR,
            SRES_PEAK_IQ_OFFSET,
            SRES_PEAK_FREQ_ERR,
            SRES_PEAK_RHO,
            SRES_PEAK_PEAK_CDE_CODE_LEVEL,
            SRES_PEAK_PEAK_CDE_CODE_INDEX,
            SRES_PEAK_PEAK_CDE_CODE_IQ,
            SRES_PEAK_ACTIVE_CHANNELS,
            SRES_PEAK_TIME_OFFSET,
            SRES_PEAK_MAX_INACTIVE_CHANNEL_LEVEL,
            SRES_PEAK_MAX_INACTIVE_CHANNEL_INDEX,
            SRES_PEAK_MAX_INACTIVE_CHANNEL_IQ,
            SRES_PEAK_PILOT_POWER,
            SRES_PEAK_RRI_POWER,
            SRES_PEAK_RRI_REL_POWER,
            SRES_PEAK_DRC_POWER,
            SRES_PEAK_DRC_REL_POWER,
            SRES_PEAK_ACK_POWER,
            SRES_PEAK_ACK_REL_POWER,
            SRES_PEAK_DATA_POWER,
            SRES_PEAK_DATA_REL_POWER,
            SRES_PEAK_AUX_PILOT_POWER,
            SRES_PEAK_AUX_PILOT_REL_POWER,
            SRES_PEAK_TOTAL_POWER,
            SRES_PEAK_RRIPILOT_POWER,
            SRES_PEAK_DSC_POWER,
            SRES_PEAK_DSC_REL_POWER,

            SRES_AVERAGE,

            /// <summary>
            /// The SRES_RLRHO_ run starts at 68. Its first sixteen ids, TOTAL_POWER through
            /// Q_CHAN_MAX_INACTIVE_CODE_INDEX, are mirrored in the same order by the _DUMMY and
            /// _PEAKAVG ids at the end.
            /// </summary>
            SRES_RLRHO_TOTAL_POWER,
            SRES_RLRHO_TOTAL_ACTIVE_POWER,
            SRES_RLRHO_PILOT_POWER,
            SRES_RLRHO_ACTIVE_CHANNEL_NUMBER,
            SRES_RLRHO_MAX_ACTIVE_POWER,
            SRES_RLRHO_AVG_ACTIVE_POWER,
            SRES_RLRHO_MAX_INACTIVE_POWER,
            SRES_RLRHO_AVG_INACTIVE_POWER,
            SRES_RLRHO_I_CHAN_AVG_ACTIVE_POWER,
            SRES_RLRHO_I_CHAN_MAX_INACTIVE_POWER,
            SRES_RLRHO_I_CHAN_MAX_INACTIVE_CODE_LEVEL,
            SRES_RLRHO_I_CHAN_MAX_INACTIVE_CODE_INDEX,
            SRES_RLRHO_Q_CHAN_AVG_ACTIVE_POWER,
            SRES_RLRHO_Q_CHAN_MAX_INACTIVE_POWER,
            SRES_RLRHO_Q_CHAN_MAX_INACTIVE_CODE_LEVEL,
            SRES_RLRHO_Q_CHAN_MAX_INACTIVE_CODE_INDEX,
            /// <summary>
            /// These fourteen offset ids sit between the sixteen base ids and their mirrors, which
            /// is what puts each mirror exactly 30 after its base.
            /// </summary>
            SRES_RLRHO_TIME_OFFSET,
            SRES_RLRHO_MEAS_OFFSET_RHO,
            SRES_RLRHO_MEAS_OFFSET_RMS_EVM,
            SRES_RLRHO_MEAS_OFFSET_PEAK_EVM,
            SRES_RLRHO_MEAS_OFFSET_PEAK_CDE,
            SRES_RLRHO_MEAS_OFFSET_PEAK_CDE_LEVEL,
            SRES_RLRHO_MEAS_OFFSET_PEAK_CDE_INDEX,
            SRES_RLRHO_MEAS_OFFSET_PEAK_CDE_IQ,
            SRES_RLRHO_MEAS_OFFSET_RMS_MAG_ERR,
            SRES_RLRHO_MEAS_OFFSET_RMS_PHASE_ERR,
            SRES_RLRHO_MEAS_OFFSET_FREQ_ERR,
            SRES_RLRHO_MEAS_OFFSET_IQ_OFFSET,
            SRES_RLRHO_MEAS_OFFSET_ACTIVE_CHANNELS,
            SRES_RLRHO_MEAS_OFFSET_TIME_OFFSET,
            /// <summary>
            /// Mirror of SRES_RLRHO_TOTAL_POWER: 68 + 16 + 14 = 98, so the two are 30 apart. The
            /// same gap holds through SRES_RLRHO_Q_CHAN_MAX_INACTIVE_CODE_INDEX_PEAKAVG at 113, the
            /// mirror of 83.
            /// </summary>
            SRES_RLRHO_TOTAL_POWER_DUMMY,
            SRES_RLRHO_TOTAL_ACTIVE_POWER_DUMMY,
            SRES_RLRHO_PILOT_POWER_DUMMY,
            SRES_RLRHO_ACTIVE_CHANNEL_NUMBER_DUMMY,
            SRES_RLRHO_MAX_ACTIVE_POWER_DUMMY,
            SRES_RLRHO_AVG_ACTIVE_POWER_DUMMY,
            SRES_RLRHO_MAX_INACTIVE_POWER_DUMMY,
            SRES_RLRHO_AVG_INACTIVE_POWER_DUMMY,
            SRES_RLRHO_I_CHAN_AVG_ACTIVE_POWER_DUMMY,
            SRES_RLRHO_I_CHAN_MAX_INACTIVE_POWER_PEAKAVG,
            SRES_RLRHO_I_CHAN_MAX_INACTIVE_CODE_LEVEL_PEAKAVG,
            SRES_RLRHO_I_CHAN_MAX_INACTIVE_CODE_INDEX_PEAKAVG,
            SRES_RLRHO_Q_CHAN_AVG_ACTIVE_POWER_DUMMY,
            SRES_RLRHO_Q_CHAN_MAX_INACTIVE_POWER_PEAKAVG,
            SRES_RLRHO_Q_CHAN_MAX_INACTIVE_CODE_LEVEL_PEAKAVG,
            SRES_RLRHO_Q_CHAN_MAX_INACTIVE_CODE_INDEX_PEAKAVG,
            SRES_LAST_ENUM
        }

        /// <summary>
        /// Ids for trace results. Their ordinals equal the slot indices the constructor uses in
        /// m_Results. For example, RLRHO_VRES_CODE_POWERS is 8 and m_vresSingleSlotCdpVector is
        /// m_Results[8].
        /// </summary>
        public enum RLRhoVectorResultId
        {
            RLRHO_VRES_IQDATA,
            RLRHO_VRES_SCALAR,
            RLRHO_VRES_EVM,
            RLRHO_VRES_MAG_ERR,
            RLRHO_VRES_PHASE_ERR,
            RLRHO_VRES_CORRECTED_IQ,
            RLRHO_VRES_PASS_FAIL,
            RLRHO_VRES_ACTIVE_CHANNEL,
            RLRHO_VRES_CODE_POWERS,
            RLRHO_VRES_AVG_METRICS,
            RLRHO_VRES_PEAK_METRICS,
            RLRHO_VRES_MEAS_OFFSET_METRICS,
            RLRHO_VRES_NUM_ACTIVES,
            RLRHO_VRES_SYMBOL_WIDTH,
            RLRHO_VRES_SYMBOL_RATE,
            /// <summary>
            /// RLRHO_VERE_ACTIVE_STATES is 15, the slot aliased as m_vresSingleSlotActiveStates.
            /// </summary>
            RLRHO_VERE_ACTIVE_STATES,
            /// <summary>
            /// The four RHRHO_ ids, 16 to 19, are the slots behind m_IPolarVector, m_QPolarVector,
            /// m_IFullPolarVector and m_QFullPolarVector.
            /// </summary>
            RHRHO_VRES_I_POLAR,
            RHRHO_VRES_Q_POLAR,
            RHRHO_VRES_I_FULLPOLAR,
            RHRHO_VRES_Q_FULLPOLAR,
            RLRHO_VRES_PASS_FAIL_MEASOFFSET,
            RLRHO_VRES_CODE_ERRORS,
            RLRHO_VRES_CODE_RATE,
            RLRHO_VRES_CODE_RATE_SCPI,
            RLRHO_VRES_CODE_ACTIVE,
            RLRHO_VRES_CODE_COLOR,
            RLRHO_VRES_CODE_BAR_WIDTH,
            RLRHO_VRES_ACTIVE_CHANNEL_DISP,
            /// <summary>
            /// RLRHO_VRES_NUM_TRACES counts the ids before it, 28, rather than naming a trace. The
            /// literal m_Results.Size in the constructor has to follow it so every id keeps a slot.
            /// </summary>
            RLRHO_VRES_NUM_TRACES
        }

        /// <summary>
        /// Scalar results are created at field initialisation, so they exist before the constructor
        /// body runs; Initialize only sets their key and save/recall type. The declared interface
        /// decides how each result is held: frequency errors use FrequencyParameter, IQ offsets use
        /// RelativeAmplitudeParameter, and EVM, rho and powers are plain doubles.
        /// </summary>
        private IDoubleParameter m_sresAvgRmsEvm = new DoubleParameter();
        private IDoubleParameter m_sresPeakPeakEvm = new DoubleParameter();
        private IDoubleParameter m_sresAvgRmsMagError = new DoubleParameter();
        private IDoubleParameter m_sresAvgRmsPhaseError = new DoubleParameter();
        private IRelativeAmplitudeParameter m_sresAvgIqOffset = new RelativeAmplitudeParameter();

        private IFrequencyParameter m_sresAvgFrequencyError = new FrequencyParameter();

        private IDoubleParameter m_sresAvgRho = new DoubleParameter();
        private IDoubleParameter m_sresPeakPeakCde = new DoubleParameter();
        /// <summary>
        /// Code index, level and IQ results are integer parameters, unlike the double-valued error
        /// and power results beside them.
        /// </summary>
        private IIntParameter m_sresPeakPeakCdeCodeIndexIq = new IntParameter();
        private IIntParameter m_sresAvgActiveChannels = new IntParameter();
        private IDoubleParameter m_sresAvgTimeOffset = new DoubleParameter();
        private IDoubleParameter m_sresPeakMaxInactivePower = new DoubleParameter();
        private IDoubleParameter m_sresAvgRRIRelPower = new DoubleParameter();
        private IDoubleParameter m_sresAvgDRCRelPower = new DoubleParameter();
        private IDoubleParameter m_sresAvgACKRelPower = new DoubleParameter();
        private IDoubleParameter m_sresAvgDataRelPower = new DoubleParameter();
        private IDoubleParameter m_sresReserved_2 = new DoubleParameter();
        private IDoubleParameter m_sresAvgAuxPilotRelPower = new DoubleParameter();
        private IIntParameter m_sresFirstSlotIndex = new IntParameter();
        private IDoubleParameter m_sresAvgTotalPower = new DoubleParameter();
        private IDoubleParameter m_sresAvgDSCRelPower = new DoubleParameter();

        /// <summary>
        /// This RRI-pilot pair is declared apart from the other average and peak-hold fields.
        /// Initialize keys it right after the first group, as "AVG_RRIPILOT_POWER" and
        /// "PkHold_RRIPILOT_POWER".
        /// </summary>
        private IDoubleParameter m_sresAvgRRIPilotPower = new DoubleParameter();
        private IDoubleParameter m_sresPeakRRIPilotPower = new DoubleParameter();

        /// <summary>
        /// Average results whose peak-hold counterparts follow from m_sresPeakRmsEvm onward. In
        /// Initialize each pair shares a key suffix, such as "AVG_PEAK_CDE" and "PkHold_PEAK_CDE".
        /// </summary>
        private IDoubleParameter m_sresAvgPeakEvm = new DoubleParameter();
        private IDoubleParameter m_sresAvgPeakCde = new DoubleParameter();
        private IIntParameter m_sresAvgPeakCdeCodeIndexIq = new IntParameter();
        private IDoubleParameter m_sresAvgMaxInactivePower = new DoubleParameter();
        private IDoubleParameter m_sresAvgPilotPower = new DoubleParameter();
        private IDoubleParameter m_sresAvgRRIPower = new DoubleParameter();
        private IDoubleParameter m_sresAvgDRCPower = new DoubleParameter();
        private IDoubleParameter m_sresAvgACKPower = new DoubleParameter();
        private IDoubleParameter m_sresAvgDataPower = new DoubleParameter();
        private IDoubleParameter m_sresAvgAuxPilotPower = new DoubleParameter();
        private IDoubleParameter m_sresAvgDSCPower = new DoubleParameter();
        private IDoubleParameter m_sresPeakRmsEvm = new DoubleParameter();
        private IDoubleParameter m_sresPeakRmsMagError = new DoubleParameter();
        private IDoubleParameter m_sresPeakRmsPhaseError = new DoubleParameter();
        private IRelativeAmplitudeParameter m_sresPeakIqOffset = new RelativeAmplitudeParameter();
        private IFrequencyParameter m_sresPeakFrequencyError = new FrequencyParameter();
        private IDoubleParameter m_sresPeakRho = new DoubleParameter();
        private IIntParameter m_sresPeakPeakCdeCodeLevel = new IntParameter();
        private IIntParameter m_sresPeakPeakCdeCodeIndex = new IntParameter();
        private IIntParameter m_sresPeakPeakCdeCodeIq = new IntParameter();
        private IIntParameter m_sresPeakActiveChannels = new IntParameter();
        private IDoubleParameter m_sresPeakTimeOffset = new DoubleParameter();
        private IIntParameter m_sresPeakMaxInactiveCodeLevel = new IntParameter();
        private IIntParameter m_sresPeakMaxInactiveCodeIndex = new IntParameter();
        private IIntParameter m_sresPeakMaxInactiveCodeIq = new IntParameter();

        /// <summary>
        /// Peak-hold channel powers, mostly in absolute and relative pairs. Each pair is keyed
        /// "PkHold_" plus the suffix its average field uses, so m_sresAvgDRCPower is
        /// "AVG_DRC_POWER" and m_sresPeakDRCPower is "PkHold_DRC_POWER".
        /// </summary>
        private IDoubleParameter m_sresPeakPilotPower = new DoubleParameter();
        private IDoubleParameter m_sresPeakRRIPower = new DoubleParameter();
        private IDoubleParameter m_sresPeakRRIRelPower = new DoubleParameter();
        private IDoubleParameter m_sresPeakDRCPower = new DoubleParameter();
        private IDoubleParameter m_sresPeakDRCRelPower = new DoubleParameter();
        private IDoubleParameter m_sresPeakACKPower = new DoubleParameter();
        private IDoubleParameter m_sresPeakACKRelPower = new DoubleParameter();
        private IDoubleParameter m_sresPeakDataPower = new DoubleParameter();
        private IDoubleParameter m_sresPeakDataRelPower = new DoubleParameter();
        private IDoubleParameter m_sresPeakAuxPilotPower = new DoubleParameter();
        private IDoubleParameter m_sresPeakAuxPilotRelPower = new DoubleParameter();
        private IDoubleParameter m_sresPeakTotalPower = new DoubleParameter();
        private IDoubleParameter m_sresPeakDSCPower = new DoubleParameter();
        private IDoubleParameter m_sresPeakDSCRelPower = new DoubleParameter();

        /// <summary>
        /// Results for the measurement-offset set, all keyed with a "MEASOFFSET_" prefix.
        /// m_sresMeasOffsetPeakCde is a relative amplitude parameter, while the average and
        /// peak-hold CDE results are doubles.
        /// </summary>
        private IDoubleParameter m_sresMeasOffsetRho = new DoubleParameter();
        private IDoubleParameter m_sresMeasOffsetRmsEvm = new DoubleParameter();
        private IDoubleParameter m_sresMeasOffsetPeakEvm = new DoubleParameter();
        private IFrequencyParameter m_sresMeasOffsetFreqError = new FrequencyParameter();
        private IDoubleParameter m_sresMeasOffsetMagError = new DoubleParameter();
        private IDoubleParameter m_sresMeasOffsetPhaseError = new DoubleParameter();
        private IRelativeAmplitudeParameter m_sresMeasOffsetIqOffset = new RelativeAmplitudeParameter();
        private IDoubleParameter m_sresMeasOffsetTimeOffset = new DoubleParameter();
        private IIntParameter m_sresMeasOffsetNumOfActiveChannels = new IntParameter();
        private IRelativeAmplitudeParameter m_sresMeasOffsetPeakCde = new RelativeAmplitudeParameter();
        private IIntParameter m_sresMeasOffsetPeakCdeCodeLevel = new IntParameter();
        private IIntParameter m_sresMeasOffsetPeakCdeCodeIndex = new IntParameter();
        private IIntParameter m_sresMeasOffsetPeakCdeIqPart = new IntParameter();
        private IIntParameter m_sresMeasOffsetPeakCdeCodeIndexIq = new IntParameter();
        private IDoubleParameter m_sresMeasOffsetTotalPower = new DoubleParameter();

        /// <summary>
        /// The only string-valued result, keyed "DATA_INFO_STR".
        /// </summary>
        private IStringParameter m_sresDataInfoStr = new StringParameter();

        /// <summary>
        /// One array parameter holds all 28 trace slots. The m_vres and polar fields below are
        /// references into it, set in the constructor, not separate parameters.
        /// </summary>
        private SAListParameterArray<double> m_Results;

        /// <summary>
        /// These fields are null until the constructor points them at slots of m_Results.
        /// Initialize dereferences every one of them, so it cannot run before that aliasing.
        /// </summary>
        private SAListParameter<double> m_vresIqData;
        private SAListParameter<double> m_vresScalarTrace1;
        private SAListParameter<double> m_vresEvmTrace;
        private SAListParameter<double> m_vresMagErrTrace;
        private SAListParameter<double> m_vresPhaseErrTrace;
        private SAListParameter<double> m_vresIqTrace;
        private SAListParameter<double> m_vresPassFailTrace;
        private SAListParameter<double> m_vresActiveChannel;
        private SAListParameter<double> m_vresSingleSlotCdpVector;
        private SAListParameter<double> m_vresAvgMetrics;
        private SAListParameter<double> m_vresPeakMetrics;
        private SAListParameter<double> m_vresMeasOffsetMetrics;
        private SAListParameter<double> m_vresPassFailTraceMeasOffset;
        private SAListParameter<double> m_vresSingleSlotSymbolWidth;
        private SAListParameter<double> m_vresSingleSlotActiveStates;
        private SAListParameter<double> m_vresSingleSlotSymbolRate;
        private SAListParameter<double> m_vresActiveChannelDisp;
        private SAListParameter<double> m_IPolarVector;
        private SAListParameter<double> m_QPolarVector;
        private SAListParameter<double> m_IFullPolarVector;
        private SAListParameter<double> m_QFullPolarVector;

        /// <summary>
        /// Overall pass/fail flag. Unlike the scalars, it is created in the constructor, and
        /// Initialize sets it to false so it reads false until a result is written.
        /// </summary>
        private IBooleanParameter m_PassFail;

        /// <summary>
        /// Order in this body matters: build the array, seed each slot, alias the named fields,
        /// create m_PassFail, then call Initialize, which needs all of the previous steps to have
        /// run.
        /// </summary>
        public RLRhoResultStateFactory(Hashtable platform)
            : base("RLRhoResultStateFactory")
        {
            m_Results = new SAListParameterArray<double>();
            // This key names the whole array; each slot gets its own key later through its alias
            // field in Initialize.
            m_Results.Key = "MeasReadFetchResults";
            // 28 equals RLRHO_VRES_NUM_TRACES, so slots 0 to 27 cover every vector id.
            m_Results.Size = 28;
            m_Results.SaveRecallType = SaveRecallType.None;
            // Every slot is seeded, including the seven that get no named field, so each holds an
            // empty double list rather than an unset Value before any result is written.
            for (int i = 0; i < m_Results.Size; ++i)
            {
                // Assigning a member through the indexer compiles only because
                // SAListParameter<double> is a reference type. The same fact lets the alias fields
                // below share these objects with the array instead of copying them.
                m_Results[i].Value = new SAListValue<double>(new double[0]);
            }
            // Slots 0 to 11 are aliased in enum order, from RLRHO_VRES_IQDATA to
            // RLRHO_VRES_MEAS_OFFSET_METRICS.
            m_vresIqData = m_Results[0];
            m_vresScalarTrace1 = m_Results[1];
            m_vresEvmTrace = m_Results[2];
            m_vresMagErrTrace = m_Results[3];
            m_vresPhaseErrTrace = m_Results[4];
            m_vresIqTrace = m_Results[5];
            m_vresPassFailTrace = m_Results[6];
            m_vresActiveChannel = m_Results[7];
            m_vresSingleSlotCdpVector = m_Results[8];
            m_vresAvgMetrics = m_Results[9];
            m_vresPeakMetrics = m_Results[10];
            m_vresMeasOffsetMetrics = m_Results[11];
            // Slot 20 is RLRHO_VRES_PASS_FAIL_MEASOFFSET, assigned out of numeric order. Slot 12,
            // RLRHO_VRES_NUM_ACTIVES, gets no field and keeps only the empty list from the loop.
            m_vresPassFailTraceMeasOffset = m_Results[20];
            m_vresSingleSlotSymbolWidth = m_Results[13];
            // The order of these assignments is irrelevant; what counts is that each index matches
            // its id: active states are 15 and symbol rate is 14.
            m_vresSingleSlotActiveStates = m_Results[15];
            m_vresSingleSlotSymbolRate = m_Results[14];
            // Slot 27 is RLRHO_VRES_ACTIVE_CHANNEL_DISP. Slots 21 to 26, code errors through bar
            // width, get no field here, so nothing in this class sets their Key.
            m_vresActiveChannelDisp = m_Results[27];
            m_IPolarVector = m_Results[16];
            m_QPolarVector = m_Results[17];
            m_IFullPolarVector = m_Results[18];
            m_QFullPolarVector = m_Results[19];
            // m_PassFail must exist before Initialize runs, because Initialize writes its Key and
            // Value.
            m_PassFail = new BooleanParameter();
            // Initialize runs last because it writes Key on every alias field and on m_PassFail.
            // Calling it earlier would dereference fields that are still null.
            Initialize();
        }
        /// <summary>
        /// Gives each parameter a lookup key and sets SaveRecallType.None on it. It sets no result
        /// values apart from m_PassFail's starting false. A new result parameter needs both of its
        /// lines added here as well as its field.
        /// </summary>
        private void Initialize()
        {
            // Keys in this block and the two after it follow the scalar enum names with the SRES_
            // prefix dropped and PEAK_ written as "PkHold_". For example, SRES_AVG_RMS_EVM becomes
            // "AVG_RMS_EVM" and SRES_PEAK_MAX_INACTIVE_CHANNEL_CDP becomes
            // "PkHold_MAX_INACTIVE_CHANNEL_CDP".
            m_sresAvgRmsEvm.Key = "AVG_RMS_EVM";
            m_sresAvgRmsEvm.SaveRecallType = SaveRecallType.None;
            // "PkHold_PEAK_EVM" is the peak-hold twin of "AVG_PEAK_EVM", which Initialize gives to
            // m_sresAvgPeakEvm further down.
            m_sresPeakPeakEvm.Key = "PkHold_PEAK_EVM";
            m_sresPeakPeakEvm.SaveRecallType = SaveRecallType.None;
            m_sresAvgRmsMagError.Key = "AVG_RMS_MAG_ERR";
            m_sresAvgRmsMagError.SaveRecallType = SaveRecallType.None;
            m_sresAvgRmsPhaseError.Key = "AVG_RMS_PHASE_ERR";
            m_sresAvgRmsPhaseError.SaveRecallType = SaveRecallType.None;
            m_sresAvgIqOffset.Key = "AVG_IQ_OFFSET";
            m_sresAvgIqOffset.SaveRecallType = SaveRecallType.None;
            m_sresAvgFrequencyError.Key = "AVG_FREQ_ERR";
            m_sresAvgFrequencyError.SaveRecallType = SaveRecallType.None;
            m_sresAvgRho.Key = "AVG_RHO";
            m_sresAvgRho.SaveRecallType = SaveRecallType.None;
            m_sresPeakPeakCde.Key = "PkHold_PEAK_CDE";
            m_sresPeakPeakCde.SaveRecallType = SaveRecallType.None;
            m_sresPeakPeakCdeCodeIndexIq.Key = "PkHold_PEAK_CDE_CODE_INDEX_IQ";
            m_sresPeakPeakCdeCodeIndexIq.SaveRecallType = SaveRecallType.None;
            m_sresAvgActiveChannels.Key = "AVG_ACTIVE_CHANNELS";
            m_sresAvgActiveChannels.SaveRecallType = SaveRecallType.None;
            m_sresAvgTimeOffset.Key = "AVG_TIME_OFFSET";
            m_sresAvgTimeOffset.SaveRecallType = SaveRecallType.None;
            // This key follows the enum name ending in CHANNEL_CDP, not the field name ending in
            // Power. Likewise m_sresAvgMaxInactivePower is keyed "AVG_MAX_INACTIVE_CHANNEL_CDP".
            m_sresPeakMaxInactivePower.Key = "PkHold_MAX_INACTIVE_CHANNEL_CDP";
            m_sresPeakMaxInactivePower.SaveRecallType = SaveRecallType.None;
            m_sresAvgRRIRelPower.Key = "AVG_RRI_REL_POWER";
            m_sresAvgRRIRelPower.SaveRecallType = SaveRecallType.None;
            m_sresAvgDRCRelPower.Key = "AVG_DRC_REL_POWER";
            m_sresAvgDRCRelPower.SaveRecallType = SaveRecallType.None;
            m_sresAvgACKRelPower.Key = "AVG_ACK_REL_POWER";
            m_sresAvgACKRelPower.SaveRecallType = SaveRecallType.None;
            m_sresAvgDataRelPower.Key = "AVG_DATA_REL_POWER";
            m_sresAvgDataRelPower.SaveRecallType = SaveRecallType.None;
            m_sresReserved_2.SaveRecallType = SaveRecallType.None;
            m_sresAvgAuxPilotRelPower.Key = "AVG_AUX_PILOT_REL_POWER";
            m_sresAvgAuxPilotRelPower.SaveRecallType = SaveRecallType.None;
            m_sresFirstSlotIndex.Key = "FIRST_SLOT_INDEX";
            m_sresFirstSlotIndex.SaveRecallType = SaveRecallType.None;
            m_sresAvgTotalPower.Key = "AVG_TOTAL_POWER";
            m_sresAvgTotalPower.SaveRecallType = SaveRecallType.None;
            m_sresAvgDSCRelPower.Key = "AVG_DSC_REL_POWER";
            m_sresAvgDSCRelPower.SaveRecallType = SaveRecallType.None;

            m_sresAvgRRIPilotPower.Key = "AVG_RRIPILOT_POWER";
            m_sresAvgRRIPilotPower.SaveRecallType = SaveRecallType.None;
            m_sresPeakRRIPilotPower.Key = "PkHold_RRIPILOT_POWER";
            m_sresPeakRRIPilotPower.SaveRecallType = SaveRecallType.None;

            // Trace keys are set through the alias fields, so they land on the slots of m_Results:
            // "RLRHO_IQDATA" becomes the key of slot 0 and "RLRHO_CORRECTED_IQ" the key of slot 5.
            m_vresIqData.Key = "RLRHO_IQDATA";
            m_vresIqData.SaveRecallType = SaveRecallType.None;
            m_vresScalarTrace1.Key = "RLRHO_SCALAR1";
            m_vresScalarTrace1.SaveRecallType = SaveRecallType.None;
            m_vresEvmTrace.Key = "RLRHO_EVM";
            m_vresEvmTrace.SaveRecallType = SaveRecallType.None;
            m_vresMagErrTrace.Key = "RLRHO_MAG_ERR";
            m_vresMagErrTrace.SaveRecallType = SaveRecallType.None;
            m_vresPhaseErrTrace.Key = "RLRHO_PHASE_ERR";
            m_vresPhaseErrTrace.SaveRecallType = SaveRecallType.None;
            m_vresIqTrace.Key = "RLRHO_CORRECTED_IQ";
            m_vresIqTrace.SaveRecallType = SaveRecallType.None;
            m_vresPassFailTrace.Key = "RLRHO_PASS_FAIL";
            m_vresPassFailTrace.SaveRecallType = SaveRecallType.None;
            m_vresActiveChannel.Key = "RLRHO_ACTIVE_CHANNEL";
            m_vresActiveChannel.SaveRecallType = SaveRecallType.None;
            m_vresSingleSlotCdpVector.Key = "RLRHO_CODE_POWERS";
            m_vresSingleSlotCdpVector.SaveRecallType = SaveRecallType.None;
            m_vresAvgMetrics.Key = "RLRHO_AVG_METRICS";
            m_vresAvgMetrics.SaveRecallType = SaveRecallType.None;
            m_vresPeakMetrics.Key = "RLRHO_PEAK_METRICS";
            m_vresPeakMetrics.SaveRecallType = SaveRecallType.None;
            m_vresMeasOffsetMetrics.Key = "m_sresMeasOffsetFreqError";
            m_vresMeasOffsetMetrics.SaveRecallType = SaveRecallType.None;
            m_vresSingleSlotSymbolWidth.Key = "RLRHO_CODE_SYMBOL_WIDTH";
            m_vresSingleSlotSymbolWidth.SaveRecallType = SaveRecallType.None;
            m_vresSingleSlotSymbolRate.Key = "RLRHO_CODE_SYMBOL_RATE";
            m_vresSingleSlotSymbolRate.SaveRecallType = SaveRecallType.None;
            m_vresSingleSlotActiveStates.Key = "RLRHO_CODE_ACTIVE_STATES";
            m_vresSingleSlotActiveStates.SaveRecallType = SaveRecallType.None;
            m_vresActiveChannelDisp.Key = "RLRHO_ACTIVE_CHANNEL_DISP";
            m_vresActiveChannelDisp.SaveRecallType = SaveRecallType.None;
            // The four polar slots, 16 to 19, take keys with the RHRHO_ prefix rather than RLRHO_.
            m_IPolarVector.Key = "RHRHO_I_POLAR";
            m_IPolarVector.SaveRecallType = SaveRecallType.None;
            m_QPolarVector.Key = "RHRHO_Q_POLAR";
            m_QPolarVector.SaveRecallType = SaveRecallType.None;
            m_IFullPolarVector.Key = "RHRHO_I_FULL_POLAR";
            m_IFullPolarVector.SaveRecallType = SaveRecallType.None;
            m_QFullPolarVector.Key = "RHRHO_Q_FULL_POLAR";
            m_QFullPolarVector.SaveRecallType = SaveRecallType.None;
            // Slot 20 is keyed after the polar slots. Each line here writes a different slot, so
            // the order of these assignments has no effect.
            m_vresPassFailTraceMeasOffset.Key = "RLRHO_PASS_FAIL_MEASOFFSET";
            m_vresPassFailTraceMeasOffset.SaveRecallType = SaveRecallType.None;

            // Average-only results from the second enum run, keyed with "AVG_" plus the suffix of
            // their SRES_AVG_ id.
            m_sresAvgPeakEvm.Key = "AVG_PEAK_EVM";
            m_sresAvgPeakEvm.SaveRecallType = SaveRecallType.None;
            m_sresAvgPeakCde.Key = "AVG_PEAK_CDE";
            m_sresAvgPeakCde.SaveRecallType = SaveRecallType.None;
            m_sresAvgPeakCdeCodeIndexIq.Key = "AVG_PEAK_CDE_CODE_INDEX_IQ";
            m_sresAvgPeakCdeCodeIndexIq.SaveRecallType = SaveRecallType.None;
            m_sresAvgMaxInactivePower.Key = "AVG_MAX_INACTIVE_CHANNEL_CDP";
            m_sresAvgMaxInactivePower.SaveRecallType = SaveRecallType.None;
            m_sresAvgPilotPower.Key = "AVG_PILOT_POWER";
            m_sresAvgPilotPower.SaveRecallType = SaveRecallType.None;
            m_sresAvgRRIPower.Key = "AVG_RRI_POWER";
            m_sresAvgRRIPower.SaveRecallType = SaveRecallType.None;
            m_sresAvgDRCPower.Key = "AVG_DRC_POWER";
            m_sresAvgDRCPower.SaveRecallType = SaveRecallType.None;
            m_sresAvgACKPower.Key = "AVG_ACK_POWER";
            m_sresAvgACKPower.SaveRecallType = SaveRecallType.None;
            m_sresAvgDataPower.Key = "AVG_DATA_POWER";
            m_sresAvgDataPower.SaveRecallType = SaveRecallType.None;
            m_sresAvgAuxPilotPower.Key = "AVG_AUX_PILOT_POWER";
            m_sresAvgAuxPilotPower.SaveRecallType = SaveRecallType.None;
            m_sresAvgDSCPower.Key = "AVG_DSC_POWER";
            m_sresAvgDSCPower.SaveRecallType = SaveRecallType.None;
            // Peak-hold results, keyed "PkHold_" where the enum has SRES_PEAK_, for example
            // SRES_PEAK_RHO becoming "PkHold_RHO".
            m_sresPeakRmsEvm.Key = "PkHold_RMS_EVM";
            m_sresPeakRmsEvm.SaveRecallType = SaveRecallType.None;
            m_sresPeakRmsMagError.Key = "PkHold_RMS_MAG_ERR";
            m_sresPeakRmsMagError.SaveRecallType = SaveRecallType.None;
            m_sresPeakRmsPhaseError.Key = "PkHold_RMS_PHASE_ERR";
            m_sresPeakRmsPhaseError.SaveRecallType = SaveRecallType.None;
            m_sresPeakIqOffset.Key = "PkHold_IQ_OFFSET";
            m_sresPeakIqOffset.SaveRecallType = SaveRecallType.None;
            m_sresPeakFrequencyError.Key = "PkHold_FREQ_ERR";
            m_sresPeakFrequencyError.SaveRecallType = SaveRecallType.None;
            m_sresPeakRho.Key = "PkHold_RHO";
            m_sresPeakRho.SaveRecallType = SaveRecallType.None;
            m_sresPeakPeakCdeCodeLevel.Key = "PkHold_PEAK_CDE_CODE_LEVEL";
            m_sresPeakPeakCdeCodeLevel.SaveRecallType = SaveRecallType.None;
            m_sresPeakPeakCdeCodeIndex.Key = "PkHold_PEAK_CDE_CODE_INDEX";
            m_sresPeakPeakCdeCodeIndex.SaveRecallType = SaveRecallType.None;
            m_sresPeakPeakCdeCodeIq.Key = "PkHold_PEAK_CDE_CODE_IQ";
            m_sresPeakPeakCdeCodeIq.SaveRecallType = SaveRecallType.None;
            m_sresPeakActiveChannels.Key = "PkHold_ACTIVE_CHANNELS";
            m_sresPeakActiveChannels.SaveRecallType = SaveRecallType.None;
            m_sresPeakTimeOffset.Key = "PkHold_TIME_OFFSET";
            m_sresPeakTimeOffset.SaveRecallType = SaveRecallType.None;
            m_sresPeakMaxInactiveCodeLevel.Key = "PkHold_MAX_INACTIVE_CHANNEL_LEVEL";
            m_sresPeakMaxInactiveCodeLevel.SaveRecallType = SaveRecallType.None;
            m_sresPeakMaxInactiveCodeIndex.Key = "PkHold_MAX_INACTIVE_CHANNEL_INDEX";
            m_sresPeakMaxInactiveCodeIndex.SaveRecallType = SaveRecallType.None;
            m_sresPeakMaxInactiveCodeIq.Key = "PkHold_MAX_INACTIVE_CHANNEL_IQ";
            m_sresPeakMaxInactiveCodeIq.SaveRecallType = SaveRecallType.None;

            // Peak-hold channel powers. Each relative-power key differs from its absolute one only
            // by "REL_", as in "PkHold_ACK_POWER" and "PkHold_ACK_REL_POWER".
            m_sresPeakPilotPower.Key = "PkHold_PILOT_POWER";
            m_sresPeakPilotPower.SaveRecallType = SaveRecallType.None;
            m_sresPeakRRIPower.Key = "PkHold_RRI_POWER";
            m_sresPeakRRIPower.SaveRecallType = SaveRecallType.None;
            m_sresPeakRRIRelPower.Key = "PkHold_RRI_REL_POWER";
            m_sresPeakRRIRelPower.SaveRecallType = SaveRecallType.None;
            m_sresPeakDRCPower.Key = "PkHold_DRC_POWER";
            m_sresPeakDRCPower.SaveRecallType = SaveRecallType.None;
            m_sresPeakDRCRelPower.Key = "PkHold_DRC_REL_POWER";
            m_sresPeakDRCRelPower.SaveRecallType = SaveRecallType.None;
            m_sresPeakACKPower.Key = "PkHold_ACK_POWER";
            m_sresPeakACKPower.SaveRecallType = SaveRecallType.None;
            m_sresPeakACKRelPower.Key = "PkHold_ACK_REL_POWER";
            m_sresPeakACKRelPower.SaveRecallType = SaveRecallType.None;
            m_sresPeakDataPower.Key = "PkHold_DATA_POWER";
            m_sresPeakDataPower.SaveRecallType = SaveRecallType.None;
            m_sresPeakDataRelPower.Key = "PkHold_DATA_REL_POWER";
            m_sresPeakDataRelPower.SaveRecallType = SaveRecallType.None;
            m_sresPeakAuxPilotPower.Key = "PkHold_AUX_PILOT_POWER";
            m_sresPeakAuxPilotPower.SaveRecallType = SaveRecallType.None;
            m_sresPeakAuxPilotRelPower.Key = "PkHold_AUX_PILOT_REL_POWER";
            m_sresPeakAuxPilotRelPower.SaveRecallType = SaveRecallType.None;
            m_sresPeakTotalPower.Key = "PkHold_TOTAL_POWER";
            m_sresPeakTotalPower.SaveRecallType = SaveRecallType.None;
            m_sresPeakDSCPower.Key = "PkHold_DSC_POWER";
            m_sresPeakDSCPower.SaveRecallType = SaveRecallType.None;
            m_sresPeakDSCRelPower.Key = "PkHold_DSC_REL_POWER";
            m_sresPeakDSCRelPower.SaveRecallType = SaveRecallType.None;

            // Offset keys use the "MEASOFFSET_" prefix, but their suffixes are written out here
            // rather than copied from the enum: SRES_RLRHO_MEAS_OFFSET_RMS_EVM is keyed
            // "MEASOFFSET_RMSEVM". Look keys up in this block instead of deriving them from enum
            // names.
            m_sresMeasOffsetRho.Key = "MEASOFFSET_RHO";
            m_sresMeasOffsetRho.SaveRecallType = SaveRecallType.None;
            m_sresMeasOffsetRmsEvm.Key = "MEASOFFSET_RMSEVM";
            m_sresMeasOffsetRmsEvm.SaveRecallType = SaveRecallType.None;
            m_sresMeasOffsetPeakEvm.Key = "MEASOFFSET_PEAKEVM";
            m_sresMeasOffsetPeakEvm.SaveRecallType = SaveRecallType.None;
            m_sresMeasOffsetFreqError.Key = "MEASOFFSET_FREQ_ERROR";
            m_sresMeasOffsetFreqError.SaveRecallType = SaveRecallType.None;
            m_sresMeasOffsetMagError.Key = "MEASOFFSET_MAG_ERROR";
            m_sresMeasOffsetMagError.SaveRecallType = SaveRecallType.None;
            m_sresMeasOffsetPhaseError.Key = "MEASOFFSET_PHASE_ERROR";
            m_sresMeasOffsetPhaseError.SaveRecallType = SaveRecallType.None;
            m_sresMeasOffsetIqOffset.Key = "MEASOFFSET_IQ_OFFSET";
            m_sresMeasOffsetIqOffset.SaveRecallType = SaveRecallType.None;
            m_sresMeasOffsetTimeOffset.Key = "MEASOFFSET_TIME_OFFSET";
            m_sresMeasOffsetTimeOffset.SaveRecallType = SaveRecallType.None;
            m_sresMeasOffsetNumOfActiveChannels.Key = "MEASOFFSET_NUM_OF_ACTIVE_CHANNELS";
            m_sresMeasOffsetNumOfActiveChannels.SaveRecallType = SaveRecallType.None;
            m_sresMeasOffsetPeakCde.Key = "MEASOFFSET_PEAK_CDE";
            m_sresMeasOffsetPeakCde.SaveRecallType = SaveRecallType.None;
            m_sresMeasOffsetPeakCdeCodeLevel.Key = "MEASOFFSET_PEAK_CDE_CODE_LEVEL";
            m_sresMeasOffsetPeakCdeCodeLevel.SaveRecallType = SaveRecallType.None;
            m_sresMeasOffsetPeakCdeCodeIndex.Key = "MEASOFFSET_PEAK_CDE_CODE_INDEX";
            m_sresMeasOffsetPeakCdeCodeIndex.SaveRecallType = SaveRecallType.None;
            m_sresMeasOffsetPeakCdeIqPart.Key = "MEASOFFSET_PEAK_CDE_IQPART";
            m_sresMeasOffsetPeakCdeIqPart.SaveRecallType = SaveRecallType.None;
            // This key differs from "MEASOFFSET_PEAK_CDE_IQPART" two lines up only by "INDEX_",
            // and the two keys belong to separate integer fields.
            m_sresMeasOffsetPeakCdeCodeIndexIq.Key = "MEASOFFSET_PEAK_CDE_INDEX_IQPART";
            m_sresMeasOffsetPeakCdeCodeIndexIq.SaveRecallType = SaveRecallType.None;
            m_sresMeasOffsetTotalPower.Key = "MEASOFFSET_TOTAL_POWER";
            m_sresMeasOffsetTotalPower.SaveRecallType = SaveRecallType.None;

            // The string result is keyed like the scalars and is also excluded from save/recall.
            m_sresDataInfoStr.Key = "DATA_INFO_STR";
            m_sresDataInfoStr.SaveRecallType = SaveRecallType.None;


            // The pass/fail key is a phrase with spaces and a slash rather than an
            // underscore-separated name, so it must be matched exactly as written.
            m_PassFail.Key = "EVDO RL EVM Pass/Fail Result";
            m_PassFail.SaveRecallType = SaveRecallType.None;
            // False is the starting value, read until a measurement writes a result into this
            // flag.
            m_PassFail.Value = false;

        }
    }
}
