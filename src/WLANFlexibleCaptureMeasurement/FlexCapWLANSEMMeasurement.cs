/*
 * Configures a spectrum emission mask measurement for one WLAN mode before it runs. SetupToMac
 * reads the limit-test switch, the platform database and a list of per-mode transmit level tables
 * from m_Dict. It then chooses a configuration by testing the mode name for fixed substrings and
 * writes channel settings plus a twelve-slot offset table onto the WLANSemInterface taken from
 * m_MacInterface. GetNbwRatio reads noise bandwidth tables from m_platformDatabase, so it only
 * works after SetupToMac has stored that field. The relative limit of each offset comes from the
 * chosen mode's level table, so edits to those levels flow straight into the mask.
 */
using System;
using BriroDor.MAC;
using static BriroDor.MAC.Sem;
using BriroDor.MAC.Sequencer;
using Agilent.Vsa.Measurement.Interop;
using Keysight.Ccl.Api.UI;
using System.Collections;
using Keysight.SA.Data;
using SemFilterType = BriroDor.MAC.Sem.FilterType;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    /// <summary>
    /// Leased flexible-capture measurement registered with the base under the name "SEM". Its work
    /// happens in SetupToMac, which pushes every setting to the MAC interface; it computes no
    /// results itself.
    /// </summary>
    internal class FlexCapWLANSEMMeasurement : FlexCapLeasedMeasurementBase
    {
        /// <summary>
        /// Mode whose Name selects the configuration branch in SetupToMac. It is cast to
        /// MacMeasVariablesBase there, so it must be that type at run time or the cast throws
        /// InvalidCastException.
        /// </summary>
        private ModeInterfaceBase m_modeInterface;
        /// <summary>
        /// Platform database fetched from m_Dict in SetupToMac. It holds the noise bandwidth tables
        /// that GetNbwRatio reads, keyed by resolution bandwidth. It stays null until SetupToMac
        /// has run.
        /// </summary>
        private Hashtable m_platformDatabase;
        /// <summary>
        /// Typed view of m_MacInterface, set at the start of SetupToMac. Every channel and offset
        /// setting is written through it.
        /// </summary>
        private WLANSemInterface m_SemMacInterface;
        /// <summary>
        /// List of transmit level tables. SetupToMac reads its entries 0 to 6 by position into
        /// seven local arrays, so it must hold at least seven entries.
        /// </summary>
        private IListParameterArray m_TXOutputLevel;

        /// <summary>
        /// The SEM interface is handed to the base along with the name "SEM". SetupToMac later
        /// reads the interface back from m_MacInterface. The mode interface is kept so its Name can
        /// pick the configuration when setup runs.
        /// </summary>
        public FlexCapWLANSEMMeasurement(WLANSemInterface WLANSEMInterface, ModeInterfaceBase modeInterface)
            : base("SEM", WLANSEMInterface)
        {
            this.m_modeInterface = modeInterface;
        }

        /// <summary>
        /// Nothing is prepared here. Every field other than m_modeInterface is filled in SetupToMac
        /// instead.
        /// </summary>
        protected override void Initialize()
        {
        }

        /// <summary>
        /// Returns the noise bandwidth ratio for a resolution bandwidth, looked up in the platform
        /// database table chosen by filter type. Any filter type other than Flattop reads the
        /// Gaussian table. If the table has no entry for rbw, it returns 1.06. For example,
        /// GetNbwRatio(FilterType.Gaussian, 100000) returns the value stored under 100000.0 in
        /// "RbwGaussianNoiseBwFactor", or 1.06 if that key is absent. The database must contain the
        /// chosen table, because a missing entry leaves filterBwTab null.
        /// </summary>
        private double GetNbwRatio(FilterType filterType, double rbw)
        {
            Hashtable filterBwTab;
            switch (filterType)
            {
                case FilterType.Gaussian:
                    filterBwTab = (Hashtable)m_platformDatabase["RbwGaussianNoiseBwFactor"];
                    break;
                case FilterType.Flattop:
                    filterBwTab = (Hashtable)m_platformDatabase["RbwFlattopNoiseBwRatio"];
                    break;
                default:
                    filterBwTab = (Hashtable)m_platformDatabase["RbwGaussianNoiseBwFactor"];
                    break;
            }
            // rbw is boxed as a double, and Hashtable compares keys with Equals. A stored key
            // therefore matches only if it is a double of exactly equal value; a key stored as an
            // int 100000 would not match.
            if (filterBwTab.Contains(rbw))
            {
                // The stored value is unboxed directly to double, so table values must be boxed
                // doubles or the cast throws.
                return (double)filterBwTab[rbw];
            }
            else
            {
                // Fallback ratio used whenever the exact rbw is not a key in the selected table.
                return (double)1.06;
            }
        }

        /// <summary>
        /// Reads the user settings from m_Dict and fills the SEM interface for the current mode.
        /// The order matters. m_SemMacInterface and m_platformDatabase are set before any branch
        /// uses them, and all seven level tables are read before the branch is chosen. If the mode
        /// name matches none of the substrings, only WLANSEMLimitOn and the fields are updated.
        /// </summary>
        public override void SetupToMac()
        {
            // The mode's Name is the only input that decides which of the configuration blocks
            // below run.
            string modeName = ((MacMeasVariablesBase)this.m_modeInterface).Name;
            // The as-cast yields null if the base's interface is not a WLANSemInterface, and the
            // property writes that follow would then fail.
            this.m_SemMacInterface = this.m_MacInterface as WLANSemInterface;
            // Copies the user's limit-test switch onto the interface. This happens for every mode,
            // including one that matches no branch.
            bool WLANSEMLimitOn = this.m_Dict.SafeGet<IBooleanParameter>("TxOutput Limit Test State").Value;

            this.m_SemMacInterface.WLANSEMLimitOn = WLANSEMLimitOn;

            // Must be stored before the first GetNbwRatio call in the branches below, because that
            // method reads this field.
            m_platformDatabase = m_Dict.SafeGet<Hashtable>("PlatformDatabase");
            this.m_TXOutputLevel = this.m_Dict.SafeGet<IListParameterArray>("TXOutput Level");

            // Each entry is read by position into its own array, and the cast to double[] requires
            // the list value's array to really be a double[] at run time. All seven are read
            // whatever the mode, so a short list fails here even for a mode that uses only one of
            // them. The branches index their array up to position 3 (up to 2 for 11BG), so each
            // used table needs that many values.
            double[] txLevels11ag = (double[])(object)((IParameter<ListValue>)m_TXOutputLevel[0]).Value.ToArray();
            double[] txLevels11bg = (double[])(object)((IParameter<ListValue>)m_TXOutputLevel[1]).Value.ToArray();
            double[] txLevelsDsssOfdm = (double[])(object)((IParameter<ListValue>)m_TXOutputLevel[2]).Value.ToArray();
            double[] txLevels11n20 = (double[])(object)((IParameter<ListValue>)m_TXOutputLevel[3]).Value.ToArray();
            double[] txLevels11n40 = (double[])(object)((IParameter<ListValue>)m_TXOutputLevel[4]).Value.ToArray();
            double[] txLevels11ac20 = (double[])(object)((IParameter<ListValue>)m_TXOutputLevel[5]).Value.ToArray();
            double[] txLevels11ac40 = (double[])(object)((IParameter<ListValue>)m_TXOutputLevel[6]).Value.ToArray();

            // Twelve entries, one per offset slot. Every branch assigns these same arrays as the
            // minimum margin settings, so all modes share a margin of 5 and a margin frequency of
            // 1000000.
            double[] minMarginStart = { 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 };
            double[] minMarginLevelStart = { 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 };
            double[] minMarginFrequencyStart = { 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000 };

            // OffsetOn enables the first three offset slots and OffsetOnE the first two; every
            // other slot stays off. Only the 11BG branch uses OffsetOnE.
            bool[] OffsetOn = { true, true, true, false, false, false, false, false, false, false, false, false };
            bool[] OffsetOnE = { true, true, false, false, false, false, false, false, false, false, false, false };
            // Every slot measures the upper side only, in all modes.
            OffsetSide[] OffsetSideParm = { OffsetSide.Upper, OffsetSide.Upper, OffsetSide.Upper, OffsetSide.Upper, OffsetSide.Upper, OffsetSide.Upper, OffsetSide.Upper, OffsetSide.Upper, OffsetSide.Upper, OffsetSide.Upper, OffsetSide.Upper, OffsetSide.Upper };

            // offSet and ppTable are the same array, so writes through ppTable[i] are visible when
            // offSet[i] is read in the same loop. The edits land in the array the property
            // returned.
            OffsetParameters[] offSet = m_SemMacInterface.SemOffsetParametersTable;
            OffsetParameters[] ppTable = offSet;

            // The mode tests are separate ifs, not else-if. A name that contained more than one of
            // the substrings would run each matching block in turn, and the last one would win.
            if (modeName.Contains("WLAN11AG"))
            {
                // Offset slots here cover 9–11, 11–20 and 20–30 MHz. Slots 3 to 11 sit at 30–30
                // MHz with zero width and are turned off by OffsetOn. The limit of slot k runs
                // from level k to level k+1. For example, slot 0 runs from txLevels11ag[0] to
                // txLevels11ag[1], and slot 2 from txLevels11ag[2] to txLevels11ag[3]. The unused
                // slots repeat slot 2's limits.
                double[] OffStartArray = { 9000000, 11000000, 20000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000 };
                double[] OffStopArray = { 11000000, 20000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000 };
                double[] limitRelStartArray = { txLevels11ag[0], txLevels11ag[1], txLevels11ag[2], txLevels11ag[2], txLevels11ag[2], txLevels11ag[2], txLevels11ag[2], txLevels11ag[2], txLevels11ag[2], txLevels11ag[2], txLevels11ag[2], txLevels11ag[2] };
                double[] limitRelStopArray = { txLevels11ag[1], txLevels11ag[2], txLevels11ag[3], txLevels11ag[3], txLevels11ag[3], txLevels11ag[3], txLevels11ag[3], txLevels11ag[3], txLevels11ag[3], txLevels11ag[3], txLevels11ag[3], txLevels11ag[3] };

                m_SemMacInterface.SemOffsetMinMargin = minMarginStart;
                m_SemMacInterface.SemOffsetMinMarginLevel = minMarginLevelStart;
                m_SemMacInterface.SemOffsetMinMarginFrequency = minMarginFrequencyStart;
                m_SemMacInterface.SemMeasType = RefType.Pwr;
                // The channel is integrated over 18 MHz with a span of the same width. The channel
                // filter is Gaussian at a 100 kHz resolution bandwidth with a 30 kHz video
                // bandwidth.
                m_SemMacInterface.SemChanIntegBw = 18000000;
                m_SemMacInterface.SemChanSpan = 18000000;
                m_SemMacInterface.SemChanSweepTime = 0.00641;
                m_SemMacInterface.SemChanResBw = 100000;
                m_SemMacInterface.SemChanVideoBw = 30000;
                // All three channel references are set to -200, and the power reference state is
                // turned on just below.
                m_SemMacInterface.SemChanPwrRef = -200;
                m_SemMacInterface.SemChanPsdRef = -200;
                m_SemMacInterface.SemChanPeakRef = -200;
                m_SemMacInterface.SemChanPwrRefState = true;
                m_SemMacInterface.SemChanFilterType = SemFilterType.Gaussian;
                // The ratio is looked up for the same filter type and 100 kHz resolution bandwidth
                // that the two lines above set on the channel.
                m_SemMacInterface.SemChanNoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 100000);

                // The loop runs over the interface's table length but indexes twelve-entry local
                // arrays. The table must therefore hold no more than twelve slots, or the local
                // arrays run out of range.
                for (int i = 0; i < (offSet.Length); i++)
                {
                    bool offsetOn = OffsetOn[i];

                    // Each slot is fully rewritten, so nothing left over from an earlier mode
                    // survives in the slots the loop covers.
                    ppTable[i].OffsetSide = OffsetSideParm[i];
                    ppTable[i].State = offsetOn;
                    ppTable[i].StartFreq = OffStartArray[i];
                    ppTable[i].StopFreq = OffStopArray[i];
                    // Reads back the start and stop just written through ppTable, because both
                    // names refer to one array. For slot 0: 11000000 − 9000000 = 2000000. For the
                    // disabled slots: 30000000 − 30000000 = 0.
                    ppTable[i].Span = offSet[i].StopFreq - offSet[i].StartFreq;
                    ppTable[i].NegFreqDelta = 0;
                    ppTable[i].RelAtten = 0;
                    ppTable[i].SweepTime = 0.00641;
                    ppTable[i].SweepTimeState = true;
                    // Every slot uses the same 100 kHz Gaussian filter as the channel, so its
                    // noise bandwidth ratio matches the channel's.
                    ppTable[i].ResBw = 100000;
                    ppTable[i].RbwFilterType = SemFilterType.Gaussian;
                    ppTable[i].NoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 100000);
                    ppTable[i].VideoBw = 30000;
                    ppTable[i].MeasBw = 1;
                    // The absolute limits are fixed at 100 for all slots. The fail mask set below
                    // selects RelMask, so pass or fail follows the relative limits drawn from the
                    // level table.
                    ppTable[i].LimitAbsStart = 100;
                    ppTable[i].LimitAbsStop = 100;
                    // The relative limits are taken positionally from the arrays built at the top
                    // of this branch, one start and one stop per slot.
                    ppTable[i].LimitRelStart = limitRelStartArray[i];
                    ppTable[i].LimitRelStop = limitRelStopArray[i];
                    ppTable[i].FailMask = FailMask.RelMask;
                }
            }

            // 11BG uses wider segments than the OFDM modes: 11–22 MHz and 22–33 MHz. Slots 2 to 11
            // sit at a zero-width 33–33 MHz.
            if (modeName.Contains("WLAN11BG"))
            {
                double[] OffStartArray = { 11000000, 22000000, 33000000, 33000000, 33000000, 33000000, 33000000, 33000000, 33000000, 33000000, 33000000, 33000000 };
                double[] OffStopArray = { 22000000, 33000000, 33000000, 33000000, 33000000, 33000000, 33000000, 33000000, 33000000, 33000000, 33000000, 33000000 };
                // Slot 0 uses txLevels11bg[0], slot 1 uses txLevels11bg[1], and every later slot
                // uses txLevels11bg[2], so only the first three levels of this table are read.
                double[] limitRelStartArray = { txLevels11bg[0], txLevels11bg[1], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2] };
                // The stop limit of each slot equals its start limit, so each slot's limit is
                // flat. For example, slot 1 runs from txLevels11bg[1] to txLevels11bg[1].
                double[] limitRelStopArray = { txLevels11bg[0], txLevels11bg[1], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2], txLevels11bg[2] };

                m_SemMacInterface.SemOffsetMinMargin = minMarginStart;
                m_SemMacInterface.SemOffsetMinMarginLevel = minMarginLevelStart;
                m_SemMacInterface.SemOffsetMinMarginFrequency = minMarginFrequencyStart;
                m_SemMacInterface.SemMeasType = RefType.Pwr;
                // The channel integration width and span are both 22 MHz here, against 18 MHz for
                // the OFDM-style modes.
                m_SemMacInterface.SemChanIntegBw = 22000000;
                m_SemMacInterface.SemChanSpan = 22000000;
                m_SemMacInterface.SemChanSweepTime = 0.00641;
                m_SemMacInterface.SemChanResBw = 100000;
                m_SemMacInterface.SemChanVideoBw = 30000;
                m_SemMacInterface.SemChanPwrRef = -200;
                m_SemMacInterface.SemChanPsdRef = -200;
                m_SemMacInterface.SemChanPeakRef = -200;
                m_SemMacInterface.SemChanPwrRefState = true;
                m_SemMacInterface.SemChanFilterType = SemFilterType.Gaussian;
                m_SemMacInterface.SemChanNoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 100000);

                for (int i = 0; i < (offSet.Length); i++)
                {
                    // Uses OffsetOnE, so only the 11–22 MHz and 22–33 MHz slots are measured.
                    bool offsetOn = OffsetOnE[i];
                    ppTable[i].OffsetSide = OffsetSideParm[i];
                    ppTable[i].State = offsetOn;
                    ppTable[i].StartFreq = OffStartArray[i];
                    ppTable[i].StopFreq = OffStopArray[i];
                    // For slot 0 this gives 22000000 − 11000000 = 11000000. Each disabled slot
                    // gets 0.
                    ppTable[i].Span = offSet[i].StopFreq - offSet[i].StartFreq;
                    ppTable[i].NegFreqDelta = 0;
                    ppTable[i].RelAtten = 0;
                    ppTable[i].SweepTime = 0.00641;
                    ppTable[i].SweepTimeState = true;
                    ppTable[i].ResBw = 100000;
                    ppTable[i].RbwFilterType = SemFilterType.Gaussian;
                    ppTable[i].NoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 100000);
                    ppTable[i].VideoBw = 30000;
                    ppTable[i].MeasBw = 1;
                    ppTable[i].LimitAbsStart = 100;
                    ppTable[i].LimitAbsStop = 100;
                    ppTable[i].LimitRelStart = limitRelStartArray[i];
                    ppTable[i].LimitRelStop = limitRelStopArray[i];
                    ppTable[i].FailMask = FailMask.RelMask;
                }
            }

            // Uses the same offsets, channel settings and slot layout as the 11AG branch. The only
            // difference is that the limits come from the DSSS-OFDM level table, read at positions
            // 0 to 3.
            if (modeName.Contains("WLANDSSSOFDM"))
            {
                double[] OffStartArray = { 9000000, 11000000, 20000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000 };
                double[] OffStopArray = { 11000000, 20000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000 };
                double[] limitRelStartArray = { txLevelsDsssOfdm[0], txLevelsDsssOfdm[1], txLevelsDsssOfdm[2], txLevelsDsssOfdm[2], txLevelsDsssOfdm[2], txLevelsDsssOfdm[2], txLevelsDsssOfdm[2], txLevelsDsssOfdm[2], txLevelsDsssOfdm[2], txLevelsDsssOfdm[2], txLevelsDsssOfdm[2], txLevelsDsssOfdm[2] };
                double[] limitRelStopArray = { txLevelsDsssOfdm[1], txLevelsDsssOfdm[2], txLevelsDsssOfdm[3], txLevelsDsssOfdm[3], txLevelsDsssOfdm[3], txLevelsDsssOfdm[3], txLevelsDsssOfdm[3], txLevelsDsssOfdm[3], txLevelsDsssOfdm[3], txLevelsDsssOfdm[3], txLevelsDsssOfdm[3], txLevelsDsssOfdm[3] };

                m_SemMacInterface.SemOffsetMinMargin = minMarginStart;
                m_SemMacInterface.SemOffsetMinMarginLevel = minMarginLevelStart;
                m_SemMacInterface.SemOffsetMinMarginFrequency = minMarginFrequencyStart;
                m_SemMacInterface.SemMeasType = RefType.Pwr;
                m_SemMacInterface.SemChanIntegBw = 18000000;
                // The channel span matches the 18 MHz integration bandwidth set on the line
                // above.
                m_SemMacInterface.SemChanSpan = 18000000;
                // The channel sweep time of 0.00641 matches the sweep time given to every offset
                // slot in this branch.
                m_SemMacInterface.SemChanSweepTime = 0.00641;
                m_SemMacInterface.SemChanResBw = 100000;
                m_SemMacInterface.SemChanVideoBw = 30000;
                m_SemMacInterface.SemChanPwrRef = -200;
                m_SemMacInterface.SemChanPsdRef = -200;
                m_SemMacInterface.SemChanPeakRef = -200;
                m_SemMacInterface.SemChanPwrRefState = true;
                m_SemMacInterface.SemChanFilterType = SemFilterType.Gaussian;
                m_SemMacInterface.SemChanNoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 100000);

                for (int i = 0; i < (offSet.Length); i++)
                {
                    // Slots 0 to 2 are enabled. Their limits run level 0→1, level 1→2 and level
                    // 2→3 of txLevelsDsssOfdm.
                    bool offsetOn = OffsetOn[i];
                    ppTable[i].OffsetSide = OffsetSideParm[i];
                    ppTable[i].State = offsetOn;
                    ppTable[i].StartFreq = OffStartArray[i];
                    ppTable[i].StopFreq = OffStopArray[i];
                    ppTable[i].Span = offSet[i].StopFreq - offSet[i].StartFreq;
                    ppTable[i].NegFreqDelta = 0;
                    ppTable[i].RelAtten = 0;
                    ppTable[i].SweepTime = 0.00641;
                    ppTable[i].SweepTimeState = true;
                    ppTable[i].ResBw = 100000;
                    ppTable[i].RbwFilterType = SemFilterType.Gaussian;
                    ppTable[i].NoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 100000);
                    ppTable[i].VideoBw = 30000;
                    ppTable[i].MeasBw = 1;
                    ppTable[i].LimitAbsStart = 100;
                    ppTable[i].LimitAbsStop = 100;
                    ppTable[i].LimitRelStart = limitRelStartArray[i];
                    ppTable[i].LimitRelStop = limitRelStopArray[i];
                    ppTable[i].FailMask = FailMask.RelMask;
                }
            }

            // The 20 MHz 11n layout matches 11AG: offsets 9–11, 11–20 and 20–30 MHz, with an 18
            // MHz channel. Limits are drawn from txLevels11n20.
            if (modeName.Contains("WLAN11N20M"))
            {
                double[] OffStartArray = { 9000000, 11000000, 20000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000 };
                double[] OffStopArray = { 11000000, 20000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000 };
                double[] limitRelStartArray = { txLevels11n20[0], txLevels11n20[1], txLevels11n20[2], txLevels11n20[2], txLevels11n20[2], txLevels11n20[2], txLevels11n20[2], txLevels11n20[2], txLevels11n20[2], txLevels11n20[2], txLevels11n20[2], txLevels11n20[2] };
                double[] limitRelStopArray = { txLevels11n20[1], txLevels11n20[2], txLevels11n20[3], txLevels11n20[3], txLevels11n20[3], txLevels11n20[3], txLevels11n20[3], txLevels11n20[3], txLevels11n20[3], txLevels11n20[3], txLevels11n20[3], txLevels11n20[3] };

                m_SemMacInterface.SemOffsetMinMargin = minMarginStart;
                m_SemMacInterface.SemOffsetMinMarginLevel = minMarginLevelStart;
                m_SemMacInterface.SemOffsetMinMarginFrequency = minMarginFrequencyStart;
                m_SemMacInterface.SemMeasType = RefType.Pwr;
                m_SemMacInterface.SemChanIntegBw = 18000000;
                m_SemMacInterface.SemChanSpan = 18000000;
                m_SemMacInterface.SemChanSweepTime = 0.00641;
                m_SemMacInterface.SemChanResBw = 100000;
                m_SemMacInterface.SemChanVideoBw = 30000;
                m_SemMacInterface.SemChanPwrRef = -200;
                m_SemMacInterface.SemChanPsdRef = -200;
                m_SemMacInterface.SemChanPeakRef = -200;
                m_SemMacInterface.SemChanPwrRefState = true;
                m_SemMacInterface.SemChanFilterType = SemFilterType.Gaussian;
                m_SemMacInterface.SemChanNoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 100000);

                for (int i = 0; i < (offSet.Length); i++)
                {
                    // As in the other OFDM-style branches, only slots 0 to 2 are enabled. Slots 3
                    // to 11 keep their zero-width 30–30 MHz range.
                    bool offsetOn = OffsetOn[i];
                    ppTable[i].OffsetSide = OffsetSideParm[i];
                    ppTable[i].State = offsetOn;
                    ppTable[i].StartFreq = OffStartArray[i];
                    ppTable[i].StopFreq = OffStopArray[i];
                    ppTable[i].Span = offSet[i].StopFreq - offSet[i].StartFreq;
                    ppTable[i].NegFreqDelta = 0;
                    ppTable[i].RelAtten = 0;
                    ppTable[i].SweepTime = 0.00641;
                    ppTable[i].SweepTimeState = true;
                    ppTable[i].ResBw = 100000;
                    ppTable[i].RbwFilterType = SemFilterType.Gaussian;
                    ppTable[i].NoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 100000);
                    ppTable[i].VideoBw = 30000;
                    ppTable[i].MeasBw = 1;
                    ppTable[i].LimitAbsStart = 100;
                    ppTable[i].LimitAbsStop = 100;
                    ppTable[i].LimitRelStart = limitRelStartArray[i];
                    ppTable[i].LimitRelStop = limitRelStopArray[i];
                    ppTable[i].FailMask = FailMask.RelMask;
                }
            }

            // The 20 MHz 11ac branch copies the 11n 20 MHz settings and reads its limits from
            // txLevels11ac20 instead.
            if (modeName.Contains("WLAN11AC20M"))
            {
                double[] OffStartArray = { 9000000, 11000000, 20000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000 };
                double[] OffStopArray = { 11000000, 20000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000, 30000000 };
                double[] limitRelStartArray = { txLevels11ac20[0], txLevels11ac20[1], txLevels11ac20[2], txLevels11ac20[2], txLevels11ac20[2], txLevels11ac20[2], txLevels11ac20[2], txLevels11ac20[2], txLevels11ac20[2], txLevels11ac20[2], txLevels11ac20[2], txLevels11ac20[2] };
                double[] limitRelStopArray = { txLevels11ac20[1], txLevels11ac20[2], txLevels11ac20[3], txLevels11ac20[3], txLevels11ac20[3], txLevels11ac20[3], txLevels11ac20[3], txLevels11ac20[3], txLevels11ac20[3], txLevels11ac20[3], txLevels11ac20[3], txLevels11ac20[3] };

                m_SemMacInterface.SemOffsetMinMargin = minMarginStart;
                m_SemMacInterface.SemOffsetMinMarginLevel = minMarginLevelStart;
                m_SemMacInterface.SemOffsetMinMarginFrequency = minMarginFrequencyStart;
                m_SemMacInterface.SemMeasType = RefType.Pwr;
                m_SemMacInterface.SemChanIntegBw = 18000000;
                m_SemMacInterface.SemChanSpan = 18000000;
                m_SemMacInterface.SemChanSweepTime = 0.00641;
                m_SemMacInterface.SemChanResBw = 100000;
                m_SemMacInterface.SemChanVideoBw = 30000;
                m_SemMacInterface.SemChanPwrRef = -200;
                m_SemMacInterface.SemChanPsdRef = -200;
                m_SemMacInterface.SemChanPeakRef = -200;
                m_SemMacInterface.SemChanPwrRefState = true;
                m_SemMacInterface.SemChanFilterType = SemFilterType.Gaussian;
                m_SemMacInterface.SemChanNoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 100000);

                for (int i = 0; i < (offSet.Length); i++)
                {
                    // Slot 1, for example, covers 11–20 MHz with its limit running from
                    // txLevels11ac20[1] to txLevels11ac20[2].
                    bool offsetOn = OffsetOn[i];
                    ppTable[i].OffsetSide = OffsetSideParm[i];
                    ppTable[i].State = offsetOn;
                    ppTable[i].StartFreq = OffStartArray[i];
                    ppTable[i].StopFreq = OffStopArray[i];
                    ppTable[i].Span = offSet[i].StopFreq - offSet[i].StartFreq;
                    ppTable[i].NegFreqDelta = 0;
                    ppTable[i].RelAtten = 0;
                    ppTable[i].SweepTime = 0.00641;
                    ppTable[i].SweepTimeState = true;
                    ppTable[i].ResBw = 100000;
                    ppTable[i].RbwFilterType = SemFilterType.Gaussian;
                    ppTable[i].NoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 100000);
                    ppTable[i].VideoBw = 30000;
                    ppTable[i].MeasBw = 1;
                    ppTable[i].LimitAbsStart = 100;
                    ppTable[i].LimitAbsStop = 100;
                    ppTable[i].LimitRelStart = limitRelStartArray[i];
                    ppTable[i].LimitRelStop = limitRelStopArray[i];
                    ppTable[i].FailMask = FailMask.RelMask;
                }
            }

            // The 40 MHz 11n layout doubles the 20 MHz offsets: 19–21, 21–40 and 40–60 MHz. Slots
            // 3 to 11 sit at 60–60 MHz.
            if (modeName.Contains("WLAN11N40M"))
            {
                double[] OffStartArray = { 19000000, 21000000, 40000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000 };
                double[] OffStopArray = { 21000000, 40000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000 };
                double[] limitRelStartArray = { txLevels11n40[0], txLevels11n40[1], txLevels11n40[2], txLevels11n40[2], txLevels11n40[2], txLevels11n40[2], txLevels11n40[2], txLevels11n40[2], txLevels11n40[2], txLevels11n40[2], txLevels11n40[2], txLevels11n40[2] };
                double[] limitRelStopArray = { txLevels11n40[1], txLevels11n40[2], txLevels11n40[3], txLevels11n40[3], txLevels11n40[3], txLevels11n40[3], txLevels11n40[3], txLevels11n40[3], txLevels11n40[3], txLevels11n40[3], txLevels11n40[3], txLevels11n40[3] };

                m_SemMacInterface.SemOffsetMinMargin = minMarginStart;
                m_SemMacInterface.SemOffsetMinMarginLevel = minMarginLevelStart;
                m_SemMacInterface.SemOffsetMinMarginFrequency = minMarginFrequencyStart;
                m_SemMacInterface.SemMeasType = RefType.Pwr;
                // The channel integration width and span are 38 MHz for the 40 MHz modes.
                m_SemMacInterface.SemChanIntegBw = 38000000;
                m_SemMacInterface.SemChanSpan = 38000000;
                // The channel sweep time rises to 0.0135, while the offset slots below use
                // 0.00712. The 40 MHz modes thus give the channel and the offsets different sweep
                // times.
                m_SemMacInterface.SemChanSweepTime = 0.0135;
                m_SemMacInterface.SemChanResBw = 100000;
                m_SemMacInterface.SemChanVideoBw = 30000;
                m_SemMacInterface.SemChanPwrRef = -200;
                m_SemMacInterface.SemChanPsdRef = -200;
                m_SemMacInterface.SemChanPeakRef = -200;
                m_SemMacInterface.SemChanPwrRefState = true;
                m_SemMacInterface.SemChanFilterType = SemFilterType.Gaussian;
                m_SemMacInterface.SemChanNoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 100000);

                for (int i = 0; i < (offSet.Length); i++)
                {
                    bool offsetOn = OffsetOn[i];
                    ppTable[i].OffsetSide = OffsetSideParm[i];
                    ppTable[i].State = offsetOn;
                    ppTable[i].StartFreq = OffStartArray[i];
                    ppTable[i].StopFreq = OffStopArray[i];
                    // For slot 1 this gives 40000000 − 21000000 = 19000000. For slot 2 it gives
                    // 60000000 − 40000000 = 20000000.
                    ppTable[i].Span = offSet[i].StopFreq - offSet[i].StartFreq;
                    ppTable[i].NegFreqDelta = 0;
                    ppTable[i].RelAtten = 0;
                    // Offset sweep time for the 40 MHz modes. The 20 MHz and 22 MHz branches use
                    // 0.00641 instead.
                    ppTable[i].SweepTime = 0.00712;
                    ppTable[i].SweepTimeState = true;
                    ppTable[i].ResBw = 100000;
                    ppTable[i].RbwFilterType = SemFilterType.Gaussian;
                    ppTable[i].NoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 100000);
                    ppTable[i].VideoBw = 30000;
                    ppTable[i].MeasBw = 1;
                    ppTable[i].LimitAbsStart = 100;
                    ppTable[i].LimitAbsStop = 100;
                    ppTable[i].LimitRelStart = limitRelStartArray[i];
                    ppTable[i].LimitRelStop = limitRelStopArray[i];
                    ppTable[i].FailMask = FailMask.RelMask;
                }
            }

            // The 40 MHz 11ac branch repeats the 11n 40 MHz settings exactly. Only the level table
            // changes, to txLevels11ac40.
            if (modeName.Contains("WLAN11AC40M"))
            {
                double[] OffStartArray = { 19000000, 21000000, 40000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000 };
                double[] OffStopArray = { 21000000, 40000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000, 60000000 };
                double[] limitRelStartArray = { txLevels11ac40[0], txLevels11ac40[1], txLevels11ac40[2], txLevels11ac40[2], txLevels11ac40[2], txLevels11ac40[2], txLevels11ac40[2], txLevels11ac40[2], txLevels11ac40[2], txLevels11ac40[2], txLevels11ac40[2], txLevels11ac40[2] };
                double[] limitRelStopArray = { txLevels11ac40[1], txLevels11ac40[2], txLevels11ac40[3], txLevels11ac40[3], txLevels11ac40[3], txLevels11ac40[3], txLevels11ac40[3], txLevels11ac40[3], txLevels11ac40[3], txLevels11ac40[3], txLevels11ac40[3], txLevels11ac40[3] };

                m_SemMacInterface.SemOffsetMinMargin = minMarginStart;
                m_SemMacInterface.SemOffsetMinMarginLevel = minMarginLevelStart;
                m_SemMacInterface.SemOffsetMinMarginFrequency = minMarginFrequencyStart;
                m_SemMacInterface.SemMeasType = RefType.Pwr;
                m_SemMacInterface.SemChanIntegBw = 38000000;
                m_SemMacInterface.SemChanSpan = 38000000;
                m_SemMacInterface.SemChanSweepTime = 0.0135;
                m_SemMacInterface.SemChanResBw = 100000;
                m_SemMacInterface.SemChanVideoBw = 30000;
                m_SemMacInterface.SemChanPwrRef = -200;
                m_SemMacInterface.SemChanPsdRef = -200;
                m_SemMacInterface.SemChanPeakRef = -200;
                m_SemMacInterface.SemChanPwrRefState = true;
                m_SemMacInterface.SemChanFilterType = SemFilterType.Gaussian;
                m_SemMacInterface.SemChanNoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 100000);

                for (int i = 0; i < (offSet.Length); i++)
                {
                    // Slots 0 to 2 are enabled. Their limits run txLevels11ac40 level 0→1, 1→2 and
                    // 2→3.
                    bool offsetOn = OffsetOn[i];
                    ppTable[i].OffsetSide = OffsetSideParm[i];
                    ppTable[i].State = offsetOn;
                    ppTable[i].StartFreq = OffStartArray[i];
                    ppTable[i].StopFreq = OffStopArray[i];
                    ppTable[i].Span = offSet[i].StopFreq - offSet[i].StartFreq;
                    ppTable[i].NegFreqDelta = 0;
                    ppTable[i].RelAtten = 0;
                    // Matches the 11n 40 MHz offset sweep time and differs from this branch's
                    // 0.0135 channel sweep.
                    ppTable[i].SweepTime = 0.00712;
                    ppTable[i].SweepTimeState = true;
                    ppTable[i].ResBw = 100000;
                    ppTable[i].RbwFilterType = SemFilterType.Gaussian;
                    ppTable[i].NoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 100000);
                    ppTable[i].VideoBw = 30000;
                    ppTable[i].MeasBw = 1;
                    ppTable[i].LimitAbsStart = 100;
                    ppTable[i].LimitAbsStop = 100;
                    ppTable[i].LimitRelStart = limitRelStartArray[i];
                    ppTable[i].LimitRelStop = limitRelStopArray[i];
                    // Every slot, enabled or not, gets the relative fail mask. The 100 absolute
                    // limits set above therefore stay fixed, while the pass or fail result follows
                    // the relative limits from txLevels11ac40.
                    ppTable[i].FailMask = FailMask.RelMask;
                }
            }
        }// SetupToMac()
    }// class FlexCapWLANSEMMeasurement
}// namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
