/*
 * Switches the six BTS offset settings between a Custom limit state, whose values the user owns,
 * and a standard state, whose values come from fixed tables. FirstChange reacts to a limit-state
 * change. Leaving Custom snapshots the current offset parameters into the private cache arrays and
 * then writes the tables through SetAutoSettings. Entering Custom writes the cache back through
 * StoreRecallUserSettings, and moving between two non-Custom states just rewrites the tables. The
 * caches are instance fields, so user values survive a round trip only within this object. All
 * loops run over six offsets, and the bound parameter arrays must hold at least that many.
 */
using Common.DR;
using Keysight.SA.Data;
using static BriroDor.MAC.Sem;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Sem
{
    internal class LimitStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Bound through SafeBind in the constructor; its Value is read as the new state and its
        /// PreviousValue as the state being left.
        /// </summary>
        IEnumParameter m_limitState;
        /// <summary>
        /// Typed radio-device parameter, fetched by dictionary key with an as-cast, so an entry of
        /// a different type yields null.
        /// </summary>
        readonly IEnumParameter<RadioDevice> m_radioDevice;
        /// <summary>
        /// Snapshot of the user's Custom settings, one slot per offset (six, matching
        /// m_numOfOffset). It is written only when leaving Custom and read only when entering it.
        /// Before the first snapshot the caches hold zero, false and default enum values, and those
        /// are what a recall writes.
        /// </summary>
        private double[] m_offsetStartFreqCache = new double[6];
        private double[] m_offsetStopFreqCache = new double[6];
        private bool[] m_offsetStateCache = new bool[6];
        private double[] m_offsetSweepTimeCache = new double[6];
        private bool[] m_offsetSweepTimeAutoCache = new bool[6];
        private double[] m_offsetResolutionBwCache = new double[6];
        private bool[] m_offsetResolutionBWAutoCache = new bool[6];
        private int[] m_offsetMeasBWCache = new int[6];
        private double[] m_offsetVideoBWCache = new double[6];
        private bool[] m_offsetVideoBWAutoCache = new bool[6];
        private double[] m_offsetVbwRbwRatioCache = new double[6];
        private bool[] m_offsetVbwRbwRatioAutoCache = new bool[6];
        private double[] m_offsetLimitAbsStartCache = new double[6];
        private double[] m_offsetLimitAbsStopCache = new double[6];
        private bool[] m_offsetLimitAbsStopAutoCache = new bool[6];
        private double[] m_offsetLimitRelStartCache = new double[6];
        private double[] m_offsetLimitRelStopCache = new double[6];
        private bool[] m_offsetLimitRelStopAutoCache = new bool[6];
        private FailMask[] m_offsetLimitFailMaskCache = new FailMask[6];

        /// <summary>
        /// Live BTS offset parameter arrays, one element per offset; the auto settings and the
        /// recall write through these, and the snapshot reads from them.
        /// </summary>
        private IFrequencyParameterArray m_offsetStartFreqArrayBts;
        private IFrequencyParameterArray m_offsetStopFreqArrayBts;
        private IBooleanParameterArray m_offsetStateArrayBts;
        private ITimeParameterArray m_offsetSweepTimeArrayBts;
        private IBooleanParameterArray m_offsetSweepTimeAutoArrayBts;
        private IFrequencyParameterArray m_offsetResolutionBwArrayBts;
        private IBooleanParameterArray m_offsetResolutionBwAutoArrayBts;
        private IIntParameterArray m_offsetMeasBwArrayBts;
        private IFrequencyParameterArray m_offsetVideoBwArrayBts;
        private IBooleanParameterArray m_offsetVideoBwAutoArrayBts;
        private IDoubleParameterArray m_offsetVbwRbwRatioArrayBts;
        private IBooleanParameterArray m_offsetVbwRbwRatioAutoArrayBts;
        private IAmplitudeParameterArray m_offsetLimitAbsStartArrayBts;
        private IAmplitudeParameterArray m_offsetLimitAbsStopArrayBts;
        private IBooleanParameterArray m_offsetLimitAbsStopAutoArrayBts;
        private IRelativeAmplitudeParameterArray m_offsetLimitRelStartArrayBts;
        private IRelativeAmplitudeParameterArray m_offsetLimitRelStopArrayBts;
        private IBooleanParameterArray m_offsetLimitRelStopAutoArrayBts;
        private IEnumParameterArray m_offsetLimitFailMaskArrayBts;
        /// <summary>
        /// Only element 0 of this array is read or written here.
        /// </summary>
        private IEnumParameterArray m_offsetFrequencyDefine;

        /// <summary>
        /// Cached value of element 0 of m_offsetFrequencyDefine, kept with the other snapshots.
        /// </summary>
        private OffsetFreqDefineType m_offsetFrequencyDefineCache;



        /// <summary>
        /// Loop bound for every cache and table access; every cache and table array here has
        /// exactly this many elements.
        /// </summary>
        private const int m_numOfOffset = 6;

		/// <summary>
		/// Fixed per-offset values written by SetAutoSettings, indexed by offset number. For offset
		/// 3, for example, the start is 2300E3 and the stop 4000E3, with resolution BW 50000, meas
		/// BW 20, video BW 500000 and relative limits of -47 at both ends.
		/// </summary>
		private readonly double[] m_tdStartFreq = {815E3, 1015E3, 1815E3, 2300E3, 2300E3, 2300E3};
		private readonly double[] m_tdStopFreq = {1015E3, 1815E3, 2300E3, 4000E3, 4000E3, 4000E3};
		/// <summary>
		/// The standard settings switch on only the first four offsets; offsets 4 and 5 are written
		/// as off.
		/// </summary>
		private readonly bool[] m_tdOffsetState = {true, true, true, true, false, false};
		private readonly double[] m_tdResBW ={30000, 30000, 30000, 50000, 50000, 50000 };
        private readonly bool[] m_tdResBWAuto = { false, false, false, false, false, false };
		private readonly int[] m_tdMeasBW = {1, 1, 1, 20, 20, 20 };
		private readonly double[] m_tdVideoBW ={300000, 300000, 300000, 500000, 500000, 500000 };
        private readonly bool[] m_tdVideoBWAuto = { false, false, false, false, false, false };
		private readonly double[] m_tdRelStartStd ={-54, -54, -62, -47, -47, -47 };
		private readonly double[] m_tdRelStopStd = {-54, -62, -62, -47, -47, -47 };

        /// <summary>
        /// The limit-state parameter is fetched with SafeGet and handed to the base, then bound
        /// again below through SafeBind; every other dependency is bound by its dictionary key.
        /// </summary>
        public LimitStateDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("LimitState"))
        {
            m_radioDevice = dict["Radio Device"] as IEnumParameter<RadioDevice>;
            m_limitState = BriroDor.Utils.DicUtil.SafeBind(dict, "LimitState", typeof(IEnumParameter)) as IEnumParameter;
            m_offsetStartFreqArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetStartFrequencyBTS", typeof(IFrequencyParameterArray)) as IFrequencyParameterArray;
            m_offsetStopFreqArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetStopFrequencyBTS", typeof(IFrequencyParameterArray)) as IFrequencyParameterArray;
            m_offsetStateArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetStateBTS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
            m_offsetSweepTimeArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetSweepTimeBTS", typeof(ITimeParameterArray)) as ITimeParameterArray;
            m_offsetSweepTimeAutoArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetSweepTimeAutoBTS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
            m_offsetResolutionBwArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetResolutionBWBTS", typeof(IFrequencyParameterArray)) as IFrequencyParameterArray;
            m_offsetResolutionBwAutoArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetResolutionBWAutoBTS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
            m_offsetMeasBwArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetMeasBWBTS", typeof(IIntParameterArray)) as IIntParameterArray;
            m_offsetVideoBwArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetVideoBWBTS", typeof(IFrequencyParameterArray)) as IFrequencyParameterArray;
            m_offsetVideoBwAutoArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetVideoBWAutoBTS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
            m_offsetVbwRbwRatioArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetVbwRbwRatioBTS", typeof(IDoubleParameterArray)) as IDoubleParameterArray;
            m_offsetVbwRbwRatioAutoArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetVbwRbwRatioAutoBTS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
            m_offsetLimitAbsStartArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetLimitAbsStartBTS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray;
            m_offsetLimitAbsStopArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetLimitAbsStopBTS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray;
            m_offsetLimitAbsStopAutoArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetLimitAbsStopAutoBTS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
            m_offsetLimitRelStartArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetLimitRelStartBTS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray;
            m_offsetLimitRelStopArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetLimitRelStopBTS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray;
            m_offsetLimitRelStopAutoArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetLimitRelStopAutoBTS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
            m_offsetLimitFailMaskArrayBts = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetLimitFailMaskBTS", typeof(IEnumParameterArray)) as IEnumParameterArray;
            m_offsetFrequencyDefine = BriroDor.Utils.DicUtil.SafeBind(dict, "OffsetFreqDefineArray", typeof(IEnumParameterArray)) as IEnumParameterArray;
        }


        /// <summary>
        /// Runs when the limit state changes and picks a path from the radio device, the previous
        /// state and the new state. With a BTS device: Custom to a standard state stores, then
        /// applies the tables; a standard state to Custom recalls; standard to standard applies the
        /// tables; Custom to Custom returns with no change.
        /// </summary>
        public override void FirstChange()
        {
            // A device other than BTS undoes the change by putting back the previous limit state,
            // and nothing is saved or loaded.
            if (m_radioDevice.Value != RadioDevice.BTS)
                m_limitState.Value = m_limitState.PreviousValue;
            else if ((LimitState)m_limitState.PreviousValue == LimitState.Custom)
            {
                // Custom to Custom leaves both the parameters and the snapshot untouched.
                if ((LimitState)m_limitState.Value == LimitState.Custom)
                    return;

                // The snapshot must be taken before SetAutoSettings, which overwrites the same
                // parameters; reversing these two calls would store the table values instead of
                // the user's.
                StoreRecallUserSettings(false);
                SetAutoSettings();
            }
            else
            {
                // Entering Custom restores the last snapshot; no snapshot is taken of the standard
                // values being left.
                if ((LimitState)m_limitState.Value == LimitState.Custom)
                    StoreRecallUserSettings(true);
                else 
                    SetAutoSettings();
            }
        }


        /// <summary>
        /// Writes the fixed tables into the live offset parameters. Absolute limit start and stop,
        /// the Vbw/Rbw ratio and its auto flag, the sweep time value and the fail mask are not
        /// written, so they keep their current values.
        /// </summary>
        private void SetAutoSettings()
        {
            if ((LimitState)m_limitState.Value == LimitState.Custom)
                return;

            for (int i = 0; i < m_numOfOffset; i++)
            {
                m_offsetStartFreqArrayBts[i].Value = m_tdStartFreq[i];
                m_offsetStopFreqArrayBts[i].Value = m_tdStopFreq[i];
                m_offsetStateArrayBts[i].Value = m_tdOffsetState[i];
                // Sweep time itself is set to auto for every offset rather than taken from a
                // table.
                m_offsetSweepTimeAutoArrayBts[i].Value = true;
                m_offsetResolutionBwArrayBts[i].Value = m_tdResBW[i];

                m_offsetResolutionBwAutoArrayBts[i].Value = m_tdResBWAuto[i];
                m_offsetMeasBwArrayBts[i].Value = m_tdMeasBW[i];
                m_offsetVideoBwArrayBts[i].Value = m_tdVideoBW[i];
                m_offsetVideoBwAutoArrayBts[i].Value = m_tdVideoBWAuto[i];

                // Both stop-limit auto flags are forced off for every offset; only the relative
                // limits then get table values.
                m_offsetLimitAbsStopAutoArrayBts[i].Value = false;
                m_offsetLimitRelStopAutoArrayBts[i].Value = false;
                m_offsetLimitRelStartArrayBts[i].Value = m_tdRelStartStd[i];
                m_offsetLimitRelStopArrayBts[i].Value = m_tdRelStopStd[i];
            }

            // Element 0 is set to CenterFreq, whatever was chosen before.
            m_offsetFrequencyDefine[0].Value = OffsetFreqDefineType.CenterFreq;
        }

        /// <summary>
        /// Moves the offset settings between the live parameters and the caches: true writes the
        /// caches back, and false takes a snapshot. Both branches cover the same 19 per-offset
        /// fields plus the frequency-define value, so a field added to one branch must be added to
        /// the other.
        /// </summary>
        private void StoreRecallUserSettings(bool restoreFlag)
        {
            if (restoreFlag)
            {
                // Recall order per offset: each value is written before its auto flag, and stop
                // limits are written before start limits.
                for (int i = 0; i < m_numOfOffset; i++)
                {
                    m_offsetStartFreqArrayBts[i].Value = m_offsetStartFreqCache[i];
                    m_offsetStopFreqArrayBts[i].Value = m_offsetStopFreqCache[i];
                    m_offsetStateArrayBts[i].Value = m_offsetStateCache[i];
                    m_offsetResolutionBwArrayBts[i].Value = m_offsetResolutionBwCache[i];

                    m_offsetResolutionBwAutoArrayBts[i].Value = m_offsetResolutionBWAutoCache[i];
                    m_offsetMeasBwArrayBts[i].Value = m_offsetMeasBWCache[i];
                    m_offsetVideoBwArrayBts[i].Value = m_offsetVideoBWCache[i];
                    m_offsetVideoBwAutoArrayBts[i].Value = m_offsetVideoBWAutoCache[i];
                    m_offsetVbwRbwRatioArrayBts[i].Value = m_offsetVbwRbwRatioCache[i];
                    m_offsetVbwRbwRatioAutoArrayBts[i].Value = m_offsetVbwRbwRatioAutoCache[i];
                    m_offsetSweepTimeArrayBts[i].Value = m_offsetSweepTimeCache[i];
                    m_offsetSweepTimeAutoArrayBts[i].Value = m_offsetSweepTimeAutoCache[i];

                    m_offsetLimitAbsStopArrayBts[i].Value = m_offsetLimitAbsStopCache[i];
                    m_offsetLimitAbsStopAutoArrayBts[i].Value = m_offsetLimitAbsStopAutoCache[i];
                    m_offsetLimitAbsStartArrayBts[i].Value = m_offsetLimitAbsStartCache[i];
                    m_offsetLimitRelStopArrayBts[i].Value = m_offsetLimitRelStopCache[i];
                    m_offsetLimitRelStopAutoArrayBts[i].Value = m_offsetLimitRelStopAutoCache[i];
                    m_offsetLimitRelStartArrayBts[i].Value = m_offsetLimitRelStartCache[i];

                    m_offsetLimitFailMaskArrayBts[i].Value = m_offsetLimitFailMaskCache[i];
                }

                m_offsetFrequencyDefine[0].Value = m_offsetFrequencyDefineCache;
            }
            else
            {
                for (int i = 0; i < m_numOfOffset; i++)
                {
                    m_offsetStartFreqCache[i] = m_offsetStartFreqArrayBts[i].Value;
                    m_offsetStopFreqCache[i] = m_offsetStopFreqArrayBts[i].Value;
                    m_offsetStateCache[i] = m_offsetStateArrayBts[i].Value;
                    m_offsetResolutionBwCache[i] = m_offsetResolutionBwArrayBts[i].Value;

                    m_offsetResolutionBWAutoCache[i] = m_offsetResolutionBwAutoArrayBts[i].Value;
                    m_offsetMeasBWCache[i] = m_offsetMeasBwArrayBts[i].Value;
                    m_offsetVideoBWCache[i] = m_offsetVideoBwArrayBts[i].Value;
                    m_offsetVideoBWAutoCache[i] = m_offsetVideoBwAutoArrayBts[i].Value;
                    m_offsetVbwRbwRatioCache[i] = m_offsetVbwRbwRatioArrayBts[i].Value;
                    m_offsetVbwRbwRatioAutoCache[i] = m_offsetVbwRbwRatioAutoArrayBts[i].Value;
                    m_offsetSweepTimeCache[i] = m_offsetSweepTimeArrayBts[i].Value;
                    m_offsetSweepTimeAutoCache[i] = m_offsetSweepTimeAutoArrayBts[i].Value;

                    m_offsetLimitAbsStartCache[i] = m_offsetLimitAbsStartArrayBts[i].Value;
                    m_offsetLimitAbsStopCache[i] = m_offsetLimitAbsStopArrayBts[i].Value;
                    m_offsetLimitAbsStopAutoCache[i] = m_offsetLimitAbsStopAutoArrayBts[i].Value;
                    m_offsetLimitRelStartCache[i] = m_offsetLimitRelStartArrayBts[i].Value;
                    m_offsetLimitRelStopCache[i] = m_offsetLimitRelStopArrayBts[i].Value;
                    m_offsetLimitRelStopAutoCache[i] = m_offsetLimitRelStopAutoArrayBts[i].Value;

                    // The enum value is cast to FailMask to fit the typed cache.
                    m_offsetLimitFailMaskCache[i] = (FailMask)m_offsetLimitFailMaskArrayBts[i].Value;
                }

                // Snapshot of element 0 only, matching the single element that the recall and
                // SetAutoSettings write.
                m_offsetFrequencyDefineCache = (OffsetFreqDefineType)m_offsetFrequencyDefine[0].Value;
            }
        }
    }
}
