/*
 * Builds the result state for a WLAN EVM measurement as a set of typed parameter objects, each
 * kept in a private field. The constructor passes a fixed name to StateFactoryBase and then runs
 * DefineDataObjects. That method creates every parameter and gives it a lookup key, a display
 * format, a default value, a save/recall kind and, for most floating-point values, permission to
 * hold NaN. Values mostly come in Max/Avg pairs grouped by signal family: OFDM EVM and
 * impairments, 802.11ac/ax-keyed items, DSSS modulation errors, carrier suppression and TX
 * beamforming. Each parameter starts out holding its own default.
 */
namespace BriroDor.Measurements.WlanEvm
{
    using System;
    using System.ComponentModel;
    using BriroDor.Application;
    using Keysight.SA.Data;

    /// <summary>
    /// Defines class <see cref="ResultStateFactory"/> for State objects.
    /// </summary>
    [DesignerCategory("")]
    public class ResultStateFactory : StateFactoryBase
    {
        #region MEMBER VARIABLES

        /// <summary>
        /// These doubles come in Max/Avg pairs that DefineDataObjects builds with one recipe: F2
        /// format, default 0.0, SaveRecall and NanAllowed. Within a pair only the NameStrings key
        /// differs, so when a block is copied to add a value, the key is the one line that must
        /// change.
        /// </summary>
        private IDoubleParameter m_RmsEvmMax;
        private IDoubleParameter m_RmsEvmAvg;
        private IDoubleParameter m_PeakEvmMax;
        private IDoubleParameter m_PeakEvmAvg;

        private IDoubleParameter m_PilotEvmMax;
        private IDoubleParameter m_PilotEvmAvg;
        private IDoubleParameter m_DataEvmMax;
        private IDoubleParameter m_DataEvmAvg;

        /// <summary>
        /// Integer index that sits beside the peak EVM pair. It defaults to -999 rather than 0, so
        /// a freshly built state cannot be read as index 0.
        /// </summary>
        private IIntParameter m_MaxPeakEvmIndex;

        /// <summary>
        /// Frequency error is held twice: in hertz as FrequencyParameter and in ppm as
        /// DoubleParameter. The Hz pair puts its unit inside the format string. The ppm pair
        /// formats with F2 and adds its unit through FormattedValueSuffix.
        /// </summary>
        private IFrequencyParameter m_FreqErrorMaxHz;
        private IFrequencyParameter m_FreqErrorAvgHz;
        private IDoubleParameter m_FreqErrorMaxPpm;
        private IDoubleParameter m_FreqErrorAvgPpm;

        /// <summary>
        /// Clock error and every impairment pair down to the peak-to-average ratio use the shared
        /// double recipe. The peak-to-average pair is the exception: it shows one decimal instead
        /// of two.
        /// </summary>
        private IDoubleParameter m_ClockErrorMax;
        private IDoubleParameter m_ClockErrorAvg;

        private IDoubleParameter m_IQOffsetMax;
        private IDoubleParameter m_IQOffsetAvg;
        /// <summary>
        /// TimeOffset has no Max/Avg partner. It is a plain DoubleParameter with an F2 format and
        /// no unit, not a TimeParameter like the I/Q skew fields below.
        /// </summary>
        private IDoubleParameter m_TimeOffset;

        private IDoubleParameter m_GainImbalanceMax;
        private IDoubleParameter m_GainImbalanceAvg;

        private IDoubleParameter m_QuadrErrorMax;
        private IDoubleParameter m_QuadrErrorAvg;

        /// <summary>
        /// Burst power pairs default to 0.0 like the EVM values. A new state therefore shows 0.00
        /// for power until a result is written.
        /// </summary>
        private IDoubleParameter m_AvgBurstPowerMax;
        private IDoubleParameter m_AvgBurstPowerAvg;

        private IDoubleParameter m_PeakBurstPowerMax;
        private IDoubleParameter m_PeakBurstPowerAvg;

        /// <summary>
        /// Formatted with F1 in DefineDataObjects, so these two fields show one decimal place where
        /// their neighbours show two.
        /// </summary>
        private IDoubleParameter m_PeakToAvgRatioMax;
        private IDoubleParameter m_PeakToAvgRatioAvg;

        /// <summary>
        /// Percent variants of the EVM pairs above. They have their own NameStrings keys but the
        /// same format, default and flags, and nothing in this class derives one set from the
        /// other.
        /// </summary>
        private IDoubleParameter m_RmsEvmMaxByPercent;
        private IDoubleParameter m_RmsEvmAvgByPercent;
        private IDoubleParameter m_PeakEvmMaxByPercent;
        private IDoubleParameter m_PeakEvmAvgByPercent;

        private IDoubleParameter m_PilotEvmMaxByPercent;
        private IDoubleParameter m_PilotEvmAvgByPercent;
        private IDoubleParameter m_DataEvmMaxByPercent;
        private IDoubleParameter m_DataEvmAvgByPercent;

        /// <summary>
        /// TimeParameter fields whose format string ends in a literal s. They default to 0.0 and
        /// allow NaN.
        /// </summary>
        private ITimeParameter m_IqTimingSkewMax;
        private ITimeParameter m_IqTimingSkewAvg;

        // 802.11ac
        private IEnumParameter m_Ofdm11acStdMode;

        /// <summary>
        /// The 802.11ac/ax-keyed values below take string-literal keys instead of NameStrings
        /// constants. The integer indexes default to -9999, not the -999 used by the other index
        /// fields, and the doubles default to -999.00 instead of 0.0.
        /// </summary>
        private IIntParameter m_MaxInBandEmissionRuIdx;
        private IIntParameter m_MaxInBandEmissionSymbolIdx;
        private IDoubleParameter m_MaxInBandEmissionMax;
        private IDoubleParameter m_MaxInBandEmissionAvg;
        private IDoubleParameter m_AvgInBandEmissionMax;
        private IDoubleParameter m_AvgInBandEmissionAvg;
        private IIntParameter m_ActiveRuIndex;
        /// <summary>
        /// Two plain and two degree-keyed common pilot error values. Unlike the in-band emission
        /// doubles just above, all four set NanAllowed.
        /// </summary>
        private IDoubleParameter m_CommonPilotErrorAvg;
        private IDoubleParameter m_CommonPilotErrorMax;
        private IDoubleParameter m_CommonPilotErrorAvg_Deg;
        private IDoubleParameter m_CommonPilotErrorMax_Deg;
        /// <summary>
        /// Its key is the literal PacketExtentionDuration written in DefineDataObjects. Any rename
        /// has to be made there, since NameStrings does not hold it.
        /// </summary>
        private IDoubleParameter m_PEDuration;

        //DSSS long

        private IDoubleParameter m_ChipPeakEvmMax;
        /// <summary>
        /// DSSS values follow the shared double recipe with NameStrings keys. The two peak error
        /// groups each carry an integer index that defaults to -999.
        /// </summary>
        private IDoubleParameter m_ChipPeakEvmAvg;

        private IDoubleParameter m_RmsMagErrorMax;
        private IDoubleParameter m_RmsMagErrorAvg;

        private IDoubleParameter m_PeakMagErrorMax;
        private IDoubleParameter m_PeakMagErrorAvg;
        /// <summary>
        /// Integer companion to the peak magnitude error pair, with the same -999 default and {0:D}
        /// format as the peak EVM index.
        /// </summary>
        private IIntParameter m_MaxPeakMagErrorIndex;

        private IDoubleParameter m_RmsPhaseErrorMax;
        private IDoubleParameter m_RmsPhaseErrorAvg;

        private IDoubleParameter m_PeakPhaseErrorMax;
        private IDoubleParameter m_PeakPhaseErrorAvg;
        /// <summary>
        /// Integer companion to the peak phase error pair, set up exactly like the other two peak
        /// index fields.
        /// </summary>
        private IIntParameter m_MaxPeakPhaseErrorIndex;

        // Carrier suppression
        private IDoubleParameter m_CarrSupprMin;
        /// <summary>
        /// Carrier suppression is kept as a Min/Avg pair rather than Max/Avg. Its default is
        /// written as 0 where the other doubles write 0.0.
        /// </summary>
        private IDoubleParameter m_CarrSupprAvg;

        // TX Beamform
        private IDoubleParameter m_txBFGain;
        /// <summary>
        /// Per-element beamforming lists of float. Each starts as a one-element list holding -999f
        /// rather than as an empty list.
        /// </summary>
        private SAListParameter<float> m_bfCalAngleV;
        private SAListParameter<float> m_bfCalMagV;

        #endregion MEMBER VARIABLES

        /// <summary>
        /// Passes the fixed name ResultStateFactory to StateFactoryBase, then builds the
        /// parameters. Every field declared above is assigned in DefineDataObjects, so none of them
        /// is null once this constructor returns.
        /// </summary>
        public ResultStateFactory() : base("ResultStateFactory")
        {
            // Runs after the base constructor has finished, so the parameters are created only
            // once the base part of the object is set up.
            this.DefineDataObjects();
        }

        /// <summary>
        /// Define any measurement internal state parameters.
        /// </summary>
        private void DefineDataObjects()
        {
            #region Measured results

            // RMSEVM
            m_RmsEvmMax = new DoubleParameter();
            // The key comes from a NameStrings constant, so the text itself is defined there. Two
            // parameters given the same constant would carry the same key.
            m_RmsEvmMax.Key = NameStrings.RmsEvmMax;
            // {0:F2} is the standard .NET fixed-point specifier with two decimals: 3.14159 is
            // shown as 3.14 and the 0.0 default as 0.00.
            m_RmsEvmMax.FormatString = "{0:F2}";
            m_RmsEvmMax.DefaultValue = 0.0;
            // Value is copied from DefaultValue only after DefaultValue is set. This order makes a
            // new parameter hold 0.0, and every block in this method repeats it.
            m_RmsEvmMax.Value = m_RmsEvmMax.DefaultValue;
            // SaveRecall is the save/recall kind used by every parameter here except the enum,
            // which uses the by-name variant.
            m_RmsEvmMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            // Allows NaN as a value. Most doubles in this method set it; the four in-band emission
            // doubles and the beamforming gain do not.
            m_RmsEvmMax.NanAllowed = true;

            m_RmsEvmAvg = new DoubleParameter();
            m_RmsEvmAvg.Key = NameStrings.RmsEvmAvg;
            m_RmsEvmAvg.FormatString = "{0:F2}";
            m_RmsEvmAvg.DefaultValue = 0.0;
            m_RmsEvmAvg.Value = m_RmsEvmAvg.DefaultValue;
            m_RmsEvmAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_RmsEvmAvg.NanAllowed = true;

            // PeakEVM
            m_PeakEvmMax = new DoubleParameter();
            m_PeakEvmMax.Key = NameStrings.PeakEvmMax;
            m_PeakEvmMax.FormatString = "{0:F2}";
            m_PeakEvmMax.DefaultValue = 0.0;
            m_PeakEvmMax.Value = m_PeakEvmMax.DefaultValue;
            m_PeakEvmMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PeakEvmMax.NanAllowed = true;

            m_PeakEvmAvg = new DoubleParameter();
            m_PeakEvmAvg.Key = NameStrings.PeakEvmAvg;
            m_PeakEvmAvg.FormatString = "{0:F2}";
            m_PeakEvmAvg.DefaultValue = 0.0;
            m_PeakEvmAvg.Value = m_PeakEvmAvg.DefaultValue;
            m_PeakEvmAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PeakEvmAvg.NanAllowed = true;

            m_MaxPeakEvmIndex = new IntParameter();
            m_MaxPeakEvmIndex.Key = NameStrings.MaxPeakEvmIndex;
            // {0:D} is the standard .NET integer decimal specifier, so the -999 default is shown
            // as -999 with no padding.
            m_MaxPeakEvmIndex.FormatString = "{0:D}";
            // Negative sentinel default rather than 0, matching the magnitude and phase error
            // index fields further down.
            m_MaxPeakEvmIndex.DefaultValue = -999;
            m_MaxPeakEvmIndex.Value = m_MaxPeakEvmIndex.DefaultValue;
            m_MaxPeakEvmIndex.SaveRecallType = DataObjectSaveRecallType.SaveRecall;

            // Pilot EVM (old parameter)
            m_PilotEvmMax = new DoubleParameter();
            m_PilotEvmMax.Key = NameStrings.PilotEvmMax;
            m_PilotEvmMax.FormatString = "{0:F2}";
            m_PilotEvmMax.DefaultValue = 0.0;
            m_PilotEvmMax.Value = m_PilotEvmMax.DefaultValue;
            m_PilotEvmMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PilotEvmMax.NanAllowed = true;

            m_PilotEvmAvg = new DoubleParameter();
            m_PilotEvmAvg.Key = NameStrings.PilotEvmAvg;
            m_PilotEvmAvg.FormatString = "{0:F2}";
            m_PilotEvmAvg.DefaultValue = 0.0;
            m_PilotEvmAvg.Value = m_PilotEvmAvg.DefaultValue;
            m_PilotEvmAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PilotEvmAvg.NanAllowed = true;

            // Data EVM (old parameter)
            m_DataEvmMax = new DoubleParameter();
            m_DataEvmMax.Key = NameStrings.DataEvmMax;
            m_DataEvmMax.FormatString = "{0:F2}";
            m_DataEvmMax.DefaultValue = 0.0;
            m_DataEvmMax.Value = m_DataEvmMax.DefaultValue;
            m_DataEvmMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_DataEvmMax.NanAllowed = true;

            m_DataEvmAvg = new DoubleParameter();
            m_DataEvmAvg.Key = NameStrings.DataEvmAvg;
            m_DataEvmAvg.FormatString = "{0:F2}";
            m_DataEvmAvg.DefaultValue = 0.0;
            m_DataEvmAvg.Value = m_DataEvmAvg.DefaultValue;
            m_DataEvmAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_DataEvmAvg.NanAllowed = true;

            // FREQ ERROR
            m_FreqErrorMaxHz = new FrequencyParameter();
            m_FreqErrorMaxHz.Key = NameStrings.FreqErrorMaxHz;
            // A4 is not one of the standard .NET numeric format specifiers, so how it renders
            // depends on how FrequencyParameter applies FormatString. The trailing Hz is literal
            // text.
            m_FreqErrorMaxHz.FormatString = "{0:A4}Hz";
            // Display text is assigned directly, before the numeric default of 0.0 is set on the
            // following lines.
            m_FreqErrorMaxHz.FormattedValue = "1.000 kHz";
            m_FreqErrorMaxHz.DefaultValue = 0.0;
            m_FreqErrorMaxHz.Value = m_FreqErrorMaxHz.DefaultValue;
            m_FreqErrorMaxHz.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_FreqErrorMaxHz.NanAllowed = true;

            m_FreqErrorAvgHz = new FrequencyParameter();
            // Same setup as the Hz maximum, including the preset display text, differing only in
            // its key.
            m_FreqErrorAvgHz.Key = NameStrings.FreqErrorAvgHz;
            m_FreqErrorAvgHz.FormatString = "{0:A4}Hz";
            m_FreqErrorAvgHz.FormattedValue = "1.000 kHz";
            m_FreqErrorAvgHz.DefaultValue = 0.0;
            m_FreqErrorAvgHz.Value = m_FreqErrorAvgHz.DefaultValue;
            m_FreqErrorAvgHz.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_FreqErrorAvgHz.NanAllowed = true;

            m_FreqErrorMaxPpm = new DoubleParameter();
            m_FreqErrorMaxPpm.Key = NameStrings.FreqErrorMaxPpm;
            m_FreqErrorMaxPpm.FormatString = "{0:F2}";
            m_FreqErrorMaxPpm.DefaultValue = 0.0;
            m_FreqErrorMaxPpm.Value = m_FreqErrorMaxPpm.DefaultValue;
            m_FreqErrorMaxPpm.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_FreqErrorMaxPpm.NanAllowed = true;
            // The unit is added through the suffix property rather than written into the F2 format
            // string as the Hz pair does.
            m_FreqErrorMaxPpm.FormattedValueSuffix = "ppm";

            m_FreqErrorAvgPpm = new DoubleParameter();
            m_FreqErrorAvgPpm.Key = NameStrings.FreqErrorAvgPpm;
            m_FreqErrorAvgPpm.FormatString = "{0:F2}";
            m_FreqErrorAvgPpm.DefaultValue = 0.0;
            m_FreqErrorAvgPpm.Value = m_FreqErrorAvgPpm.DefaultValue;
            m_FreqErrorAvgPpm.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_FreqErrorAvgPpm.NanAllowed = true;
            // Matches the ppm maximum except for its key. A value such as 1.5 formats as 1.50,
            // with ppm added by the suffix.
            m_FreqErrorAvgPpm.FormattedValueSuffix = "ppm";

            // CLOCK ERROR
            m_ClockErrorMax = new DoubleParameter();
            // Clock error uses the shared double recipe with no unit in its format, as do the I/Q
            // offset, gain imbalance and quadrature error pairs that follow.
            m_ClockErrorMax.Key = NameStrings.ClockErrorMax;
            m_ClockErrorMax.FormatString = "{0:F2}";
            m_ClockErrorMax.DefaultValue = 0.0;
            m_ClockErrorMax.Value = m_ClockErrorMax.DefaultValue;
            m_ClockErrorMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_ClockErrorMax.NanAllowed = true;

            m_ClockErrorAvg = new DoubleParameter();
            m_ClockErrorAvg.Key = NameStrings.ClockErrorAvg;
            m_ClockErrorAvg.FormatString = "{0:F2}";
            m_ClockErrorAvg.DefaultValue = 0.0;
            m_ClockErrorAvg.Value = m_ClockErrorAvg.DefaultValue;
            m_ClockErrorAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_ClockErrorAvg.NanAllowed = true;

            // IQ-OFFSET
            m_IQOffsetMax = new DoubleParameter();
            m_IQOffsetMax.Key = NameStrings.IQOffsetMax;
            m_IQOffsetMax.FormatString = "{0:F2}";
            m_IQOffsetMax.DefaultValue = 0.0;
            m_IQOffsetMax.Value = m_IQOffsetMax.DefaultValue;
            m_IQOffsetMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_IQOffsetMax.NanAllowed = true;

            m_IQOffsetAvg = new DoubleParameter();
            m_IQOffsetAvg.Key = NameStrings.IQOffsetAvg;
            m_IQOffsetAvg.FormatString = "{0:F2}";
            m_IQOffsetAvg.DefaultValue = 0.0;
            m_IQOffsetAvg.Value = m_IQOffsetAvg.DefaultValue;
            m_IQOffsetAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_IQOffsetAvg.NanAllowed = true;

            // TIME OFFSET
            m_TimeOffset = new DoubleParameter();
            // A single value, not a pair, and a DoubleParameter despite describing time. No unit
            // appears in its F2 format.
            m_TimeOffset.Key = NameStrings.TimeOffset;
            m_TimeOffset.FormatString = "{0:F2}";
            m_TimeOffset.DefaultValue = 0.0;
            m_TimeOffset.Value = m_TimeOffset.DefaultValue;
            m_TimeOffset.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_TimeOffset.NanAllowed = true;

            // GAIN IMBALANCE
            m_GainImbalanceMax = new DoubleParameter();
            m_GainImbalanceMax.Key = NameStrings.GainImbalanceMax;
            m_GainImbalanceMax.FormatString = "{0:F2}";
            m_GainImbalanceMax.DefaultValue = 0.0;
            m_GainImbalanceMax.Value = m_GainImbalanceMax.DefaultValue;
            m_GainImbalanceMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_GainImbalanceMax.NanAllowed = true;

            m_GainImbalanceAvg = new DoubleParameter();
            m_GainImbalanceAvg.Key = NameStrings.GainImbalanceAvg;
            m_GainImbalanceAvg.FormatString = "{0:F2}";
            m_GainImbalanceAvg.DefaultValue = 0.0;
            m_GainImbalanceAvg.Value = m_GainImbalanceAvg.DefaultValue;
            m_GainImbalanceAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_GainImbalanceAvg.NanAllowed = true;

            // QUADRATURE ERROR
            m_QuadrErrorMax = new DoubleParameter();
            m_QuadrErrorMax.Key = NameStrings.QuadrErrorMax;
            m_QuadrErrorMax.FormatString = "{0:F2}";
            m_QuadrErrorMax.DefaultValue = 0.0;
            m_QuadrErrorMax.Value = m_QuadrErrorMax.DefaultValue;
            m_QuadrErrorMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_QuadrErrorMax.NanAllowed = true;

            m_QuadrErrorAvg = new DoubleParameter();
            m_QuadrErrorAvg.Key = NameStrings.QuadrErrorAvg;
            m_QuadrErrorAvg.FormatString = "{0:F2}";
            m_QuadrErrorAvg.DefaultValue = 0.0;
            m_QuadrErrorAvg.Value = m_QuadrErrorAvg.DefaultValue;
            m_QuadrErrorAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_QuadrErrorAvg.NanAllowed = true;

            // AVERAGE BURST POWER
            m_AvgBurstPowerMax = new DoubleParameter();
            // Power pairs keep the two-decimal format and 0.0 default. Unlike the ppm fields, none
            // sets a suffix.
            m_AvgBurstPowerMax.Key = NameStrings.AvgBurstPowerMax;
            m_AvgBurstPowerMax.FormatString = "{0:F2}";
            m_AvgBurstPowerMax.DefaultValue = 0.0;
            m_AvgBurstPowerMax.Value = m_AvgBurstPowerMax.DefaultValue;
            m_AvgBurstPowerMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_AvgBurstPowerMax.NanAllowed = true;

            m_AvgBurstPowerAvg = new DoubleParameter();
            m_AvgBurstPowerAvg.Key = NameStrings.AvgBurstPowerAvg;
            m_AvgBurstPowerAvg.FormatString = "{0:F2}";
            m_AvgBurstPowerAvg.DefaultValue = 0.0;
            m_AvgBurstPowerAvg.Value = m_AvgBurstPowerAvg.DefaultValue;
            m_AvgBurstPowerAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_AvgBurstPowerAvg.NanAllowed = true;

            // PEAK BURST POWER
            m_PeakBurstPowerMax = new DoubleParameter();
            m_PeakBurstPowerMax.Key = NameStrings.PeakBurstPowerMax;
            m_PeakBurstPowerMax.FormatString = "{0:F2}";
            m_PeakBurstPowerMax.DefaultValue = 0.0;
            m_PeakBurstPowerMax.Value = m_PeakBurstPowerMax.DefaultValue;
            m_PeakBurstPowerMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PeakBurstPowerMax.NanAllowed = true;

            m_PeakBurstPowerAvg = new DoubleParameter();
            m_PeakBurstPowerAvg.Key = NameStrings.PeakBurstPowerAvg;
            m_PeakBurstPowerAvg.FormatString = "{0:F2}";
            m_PeakBurstPowerAvg.DefaultValue = 0.0;
            m_PeakBurstPowerAvg.Value = m_PeakBurstPowerAvg.DefaultValue;
            m_PeakBurstPowerAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PeakBurstPowerAvg.NanAllowed = true;

            // PEAK TO AVERAGE RATIO
            m_PeakToAvgRatioMax = new DoubleParameter();
            m_PeakToAvgRatioMax.Key = NameStrings.PeakToAvgRatioMax;
            // F1 keeps one decimal, so 7.26 is shown as 7.3. Both peak-to-average fields use it,
            // and no other parameter in this method does.
            m_PeakToAvgRatioMax.FormatString = "{0:F1}";
            m_PeakToAvgRatioMax.DefaultValue = 0.0;
            m_PeakToAvgRatioMax.Value = m_PeakToAvgRatioMax.DefaultValue;
            m_PeakToAvgRatioMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PeakToAvgRatioMax.NanAllowed = true;

            m_PeakToAvgRatioAvg = new DoubleParameter();
            m_PeakToAvgRatioAvg.Key = NameStrings.PeakToAvgRatioAvg;
            m_PeakToAvgRatioAvg.FormatString = "{0:F1}";
            m_PeakToAvgRatioAvg.DefaultValue = 0.0;
            m_PeakToAvgRatioAvg.Value = m_PeakToAvgRatioAvg.DefaultValue;
            m_PeakToAvgRatioAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PeakToAvgRatioAvg.NanAllowed = true;

            // RMSEVM In Percent
            m_RmsEvmMaxByPercent = new DoubleParameter();
            // The percent-keyed EVM values copy the settings of the matching EVM pairs above and
            // differ only in their NameStrings keys.
            m_RmsEvmMaxByPercent.Key = NameStrings.RmsEvmMaxByPercent;
            m_RmsEvmMaxByPercent.FormatString = "{0:F2}";
            m_RmsEvmMaxByPercent.DefaultValue = 0.0;
            m_RmsEvmMaxByPercent.Value = m_RmsEvmMaxByPercent.DefaultValue;
            m_RmsEvmMaxByPercent.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_RmsEvmMaxByPercent.NanAllowed = true;

            m_RmsEvmAvgByPercent = new DoubleParameter();
            m_RmsEvmAvgByPercent.Key = NameStrings.RmsEvmAvgByPercent;
            m_RmsEvmAvgByPercent.FormatString = "{0:F2}";
            m_RmsEvmAvgByPercent.DefaultValue = 0.0;
            m_RmsEvmAvgByPercent.Value = m_RmsEvmAvgByPercent.DefaultValue;
            m_RmsEvmAvgByPercent.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_RmsEvmAvgByPercent.NanAllowed = true;

            // PeakEVM in Percent
            m_PeakEvmMaxByPercent = new DoubleParameter();
            m_PeakEvmMaxByPercent.Key = NameStrings.PeakEvmMaxByPercent;
            m_PeakEvmMaxByPercent.FormatString = "{0:F2}";
            m_PeakEvmMaxByPercent.DefaultValue = 0.0;
            m_PeakEvmMaxByPercent.Value = m_PeakEvmMaxByPercent.DefaultValue;
            m_PeakEvmMaxByPercent.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PeakEvmMaxByPercent.NanAllowed = true;

            m_PeakEvmAvgByPercent = new DoubleParameter();
            m_PeakEvmAvgByPercent.Key = NameStrings.PeakEvmAvgByPercent;
            m_PeakEvmAvgByPercent.FormatString = "{0:F2}";
            m_PeakEvmAvgByPercent.DefaultValue = 0.0;
            m_PeakEvmAvgByPercent.Value = m_PeakEvmAvgByPercent.DefaultValue;
            m_PeakEvmAvgByPercent.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PeakEvmAvgByPercent.NanAllowed = true;

            // Pilot EVM (old paramter) in Percent
            m_PilotEvmMaxByPercent = new DoubleParameter();
            // Pilot and data EVM percent variants, set up the same way as the non-percent pilot
            // and data pairs.
            m_PilotEvmMaxByPercent.Key = NameStrings.PilotEvmMaxByPercent;
            m_PilotEvmMaxByPercent.FormatString = "{0:F2}";
            m_PilotEvmMaxByPercent.DefaultValue = 0.0;
            m_PilotEvmMaxByPercent.Value = m_PilotEvmMaxByPercent.DefaultValue;
            m_PilotEvmMaxByPercent.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PilotEvmMaxByPercent.NanAllowed = true;

            m_PilotEvmAvgByPercent = new DoubleParameter();
            m_PilotEvmAvgByPercent.Key = NameStrings.PilotEvmAvgByPercent;
            m_PilotEvmAvgByPercent.FormatString = "{0:F2}";
            m_PilotEvmAvgByPercent.DefaultValue = 0.0;
            m_PilotEvmAvgByPercent.Value = m_PilotEvmAvgByPercent.DefaultValue;
            m_PilotEvmAvgByPercent.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PilotEvmAvgByPercent.NanAllowed = true;

            // Data EVM (old parameter)
            m_DataEvmMaxByPercent = new DoubleParameter();
            m_DataEvmMaxByPercent.Key = NameStrings.DataEvmMaxByPercent;
            m_DataEvmMaxByPercent.FormatString = "{0:F2}";
            m_DataEvmMaxByPercent.DefaultValue = 0.0;
            m_DataEvmMaxByPercent.Value = m_DataEvmMaxByPercent.DefaultValue;
            m_DataEvmMaxByPercent.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_DataEvmMaxByPercent.NanAllowed = true;

            m_DataEvmAvgByPercent = new DoubleParameter();
            m_DataEvmAvgByPercent.Key = NameStrings.DataEvmAvgByPercent;
            m_DataEvmAvgByPercent.FormatString = "{0:F2}";
            m_DataEvmAvgByPercent.DefaultValue = 0.0;
            m_DataEvmAvgByPercent.Value = m_DataEvmAvgByPercent.DefaultValue;
            m_DataEvmAvgByPercent.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_DataEvmAvgByPercent.NanAllowed = true;

            // I-Q Skew
            m_IqTimingSkewMax = new TimeParameter();
            m_IqTimingSkewMax.Key = NameStrings.IqTimingSkewMax;
            // A4 with a literal s, the time counterpart of the A4 Hz format used for frequency
            // error.
            m_IqTimingSkewMax.FormatString = "{0:A4}s";
            m_IqTimingSkewMax.DefaultValue = 0.0;
            m_IqTimingSkewMax.Value = m_IqTimingSkewMax.DefaultValue;
            m_IqTimingSkewMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_IqTimingSkewMax.NanAllowed = true;

            m_IqTimingSkewAvg = new TimeParameter();
            m_IqTimingSkewAvg.Key = NameStrings.IqTimingSkewAvg;
            m_IqTimingSkewAvg.FormatString = "{0:A4}s";
            m_IqTimingSkewAvg.DefaultValue = 0.0;
            m_IqTimingSkewAvg.Value = m_IqTimingSkewAvg.DefaultValue;
            m_IqTimingSkewAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_IqTimingSkewAvg.NanAllowed = true;

            // For 802.11ac
            m_Ofdm11acStdMode = new EnumParameter(typeof(StdModeEnum));
            // Literal key, not a NameStrings constant. The enum type StdModeEnum is fixed when the
            // EnumParameter is constructed.
            m_Ofdm11acStdMode.Key = "ofdm11acStdMode";
            // Starts at StdModeUnknown, so until a mode is written the state reports an unknown
            // standard mode rather than any particular one.
            m_Ofdm11acStdMode.DefaultValue = StdModeEnum.StdModeUnknown;
            m_Ofdm11acStdMode.Value = m_Ofdm11acStdMode.DefaultValue;
            // The only parameter here that uses the enum-by-name save/recall kind. All the others
            // use plain SaveRecall.
            m_Ofdm11acStdMode.SaveRecallType = DataObjectSaveRecallType.SaveRecallEnumByName;

            // Max InBand Emmission
            m_MaxInBandEmissionRuIdx = new IntParameter();
            // Index fields in this group default to -9999, one digit longer than the -999 used by
            // the EVM, magnitude and phase index fields.
            m_MaxInBandEmissionRuIdx.Key = "MaxInBandEmissionRuIdx";
            m_MaxInBandEmissionRuIdx.FormatString = "{0:D}";
            m_MaxInBandEmissionRuIdx.DefaultValue = -9999;
            m_MaxInBandEmissionRuIdx.Value = m_MaxInBandEmissionRuIdx.DefaultValue;
            m_MaxInBandEmissionRuIdx.SaveRecallType = DataObjectSaveRecallType.SaveRecall;

            m_MaxInBandEmissionSymbolIdx = new IntParameter();
            // Symbol index companion to the resource-unit index above, with the same -9999 default
            // and {0:D} format.
            m_MaxInBandEmissionSymbolIdx.Key = "MaxInBandEmissionSymbolIdx";
            m_MaxInBandEmissionSymbolIdx.FormatString = "{0:D}";
            m_MaxInBandEmissionSymbolIdx.DefaultValue = -9999;
            m_MaxInBandEmissionSymbolIdx.Value = m_MaxInBandEmissionSymbolIdx.DefaultValue;
            m_MaxInBandEmissionSymbolIdx.SaveRecallType = DataObjectSaveRecallType.SaveRecall;

            m_MaxInBandEmissionMax = new DoubleParameter();
            // The in-band emission doubles default to -999.00, which F2 shows as -999.00. None of
            // the four sets NanAllowed.
            m_MaxInBandEmissionMax.Key = "MaxInBandEmissionMax";
            m_MaxInBandEmissionMax.FormatString = "{0:F2}";
            m_MaxInBandEmissionMax.DefaultValue = -999.00;
            m_MaxInBandEmissionMax.Value = m_MaxInBandEmissionMax.DefaultValue;
            m_MaxInBandEmissionMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;

            m_MaxInBandEmissionAvg = new DoubleParameter();
            m_MaxInBandEmissionAvg.Key = "MaxInBandEmissionAvg";
            m_MaxInBandEmissionAvg.FormatString = "{0:F2}";
            m_MaxInBandEmissionAvg.DefaultValue = -999.00;
            m_MaxInBandEmissionAvg.Value = m_MaxInBandEmissionAvg.DefaultValue;
            m_MaxInBandEmissionAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;

            m_AvgInBandEmissionMax = new DoubleParameter();
            // Average in-band emission pair, built exactly like the maximum pair above apart from
            // its literal key.
            m_AvgInBandEmissionMax.Key = "AvgInBandEmissionMax";
            m_AvgInBandEmissionMax.FormatString = "{0:F2}";
            m_AvgInBandEmissionMax.DefaultValue = -999.00;
            m_AvgInBandEmissionMax.Value = m_AvgInBandEmissionMax.DefaultValue;
            m_AvgInBandEmissionMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;

            m_AvgInBandEmissionAvg = new DoubleParameter();
            m_AvgInBandEmissionAvg.Key = "AvgInBandEmissionAvg";
            m_AvgInBandEmissionAvg.FormatString = "{0:F2}";
            m_AvgInBandEmissionAvg.DefaultValue = -999.00;
            m_AvgInBandEmissionAvg.Value = m_AvgInBandEmissionAvg.DefaultValue;
            m_AvgInBandEmissionAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;

            // Common Pilot Error Avg
            m_CommonPilotErrorAvg = new DoubleParameter();
            // Defaults to -999.00 like the in-band emission values but, unlike them, allows NaN.
            m_CommonPilotErrorAvg.Key = "CommonPilotErrorAvg";
            m_CommonPilotErrorAvg.FormatString = "{0:F2}";
            m_CommonPilotErrorAvg.DefaultValue = -999.00;
            m_CommonPilotErrorAvg.Value = m_CommonPilotErrorAvg.DefaultValue;
            m_CommonPilotErrorAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_CommonPilotErrorAvg.NanAllowed = true;

            // Common Pilot Error Max
            m_CommonPilotErrorMax = new DoubleParameter();
            m_CommonPilotErrorMax.Key = "CommonPilotErrorMax";
            m_CommonPilotErrorMax.FormatString = "{0:F2}";
            m_CommonPilotErrorMax.DefaultValue = -999.00;
            m_CommonPilotErrorMax.Value = m_CommonPilotErrorMax.DefaultValue;
            m_CommonPilotErrorMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_CommonPilotErrorMax.NanAllowed = true;

            // Common Pilot Error Avg (degree)
            m_CommonPilotErrorAvg_Deg = new DoubleParameter();
            // The degree variants have keys ending in Degree. They share format, default and NaN
            // handling with the plain pilot error pair.
            m_CommonPilotErrorAvg_Deg.Key = "CommonPilotErrorAvgDegree";
            m_CommonPilotErrorAvg_Deg.FormatString = "{0:F2}";
            m_CommonPilotErrorAvg_Deg.DefaultValue = -999.00;
            m_CommonPilotErrorAvg_Deg.Value = m_CommonPilotErrorAvg_Deg.DefaultValue;
            m_CommonPilotErrorAvg_Deg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_CommonPilotErrorAvg_Deg.NanAllowed = true;

            // Common Pilot Error Max (degree)

            m_CommonPilotErrorMax_Deg = new DoubleParameter();
            m_CommonPilotErrorMax_Deg.Key = "CommonPilotErrorMaxDegree";
            m_CommonPilotErrorMax_Deg.FormatString = "{0:F2}";
            m_CommonPilotErrorMax_Deg.DefaultValue = -999.00;
            m_CommonPilotErrorMax_Deg.Value = m_CommonPilotErrorMax_Deg.DefaultValue;
            m_CommonPilotErrorMax_Deg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_CommonPilotErrorMax_Deg.NanAllowed = true;

            // Packet Extension Duation

            m_PEDuration = new DoubleParameter();
            // Key text is the literal PacketExtentionDuration. It uses the same -999.00 default
            // and NanAllowed setting as the common pilot error values.
            m_PEDuration.Key = "PacketExtentionDuration";
            m_PEDuration.FormatString = "{0:F2}";
            m_PEDuration.DefaultValue = -999.00;
            m_PEDuration.Value = m_PEDuration.DefaultValue;
            m_PEDuration.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PEDuration.NanAllowed = true;

            // Active RU Index

            m_ActiveRuIndex = new IntParameter();
            // The key names 11ax while the field name does not. The default of -9999 matches the
            // other index fields in this group.
            m_ActiveRuIndex.Key = "Ofdm11axActiveRuIndex";
            m_ActiveRuIndex.FormatString = "{0:D}";
            m_ActiveRuIndex.DefaultValue = -9999;
            m_ActiveRuIndex.Value = m_ActiveRuIndex.DefaultValue;
            m_ActiveRuIndex.SaveRecallType = DataObjectSaveRecallType.SaveRecall;

            // For DSSS long

            // ChipPeakEVM
            m_ChipPeakEvmMax = new DoubleParameter();
            // DSSS values go back to NameStrings keys and the 0.0 default, with F2 and NanAllowed
            // like the OFDM EVM pairs.
            m_ChipPeakEvmMax.Key = NameStrings.ChipPeakEvmMax;
            m_ChipPeakEvmMax.FormatString = "{0:F2}";
            m_ChipPeakEvmMax.DefaultValue = 0.0;
            m_ChipPeakEvmMax.Value = m_ChipPeakEvmMax.DefaultValue;
            m_ChipPeakEvmMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_ChipPeakEvmMax.NanAllowed = true;

            m_ChipPeakEvmAvg = new DoubleParameter();
            m_ChipPeakEvmAvg.Key = NameStrings.ChipPeakEvmAvg;
            m_ChipPeakEvmAvg.FormatString = "{0:F2}";
            m_ChipPeakEvmAvg.DefaultValue = 0.0;
            m_ChipPeakEvmAvg.Value = m_ChipPeakEvmAvg.DefaultValue;
            m_ChipPeakEvmAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_ChipPeakEvmAvg.NanAllowed = true;

            // RmsMagError
            m_RmsMagErrorMax = new DoubleParameter();
            // Magnitude error pairs use the shared double recipe. The peak magnitude pair gains an
            // index field below.
            m_RmsMagErrorMax.Key = NameStrings.RmsMagErrorMax;
            m_RmsMagErrorMax.FormatString = "{0:F2}";
            m_RmsMagErrorMax.DefaultValue = 0.0;
            m_RmsMagErrorMax.Value = m_RmsMagErrorMax.DefaultValue;
            m_RmsMagErrorMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_RmsMagErrorMax.NanAllowed = true;

            m_RmsMagErrorAvg = new DoubleParameter();
            m_RmsMagErrorAvg.Key = NameStrings.RmsMagErrorAvg;
            m_RmsMagErrorAvg.FormatString = "{0:F2}";
            m_RmsMagErrorAvg.DefaultValue = 0.0;
            m_RmsMagErrorAvg.Value = m_RmsMagErrorAvg.DefaultValue;
            m_RmsMagErrorAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_RmsMagErrorAvg.NanAllowed = true;

            // Peak Mag. Error
            m_PeakMagErrorMax = new DoubleParameter();
            m_PeakMagErrorMax.Key = NameStrings.PeakMagErrorMax;
            m_PeakMagErrorMax.FormatString = "{0:F2}";
            m_PeakMagErrorMax.DefaultValue = 0.0;
            m_PeakMagErrorMax.Value = m_PeakMagErrorMax.DefaultValue;
            m_PeakMagErrorMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PeakMagErrorMax.NanAllowed = true;

            m_PeakMagErrorAvg = new DoubleParameter();
            m_PeakMagErrorAvg.Key = NameStrings.PeakMagErrorAvg;
            m_PeakMagErrorAvg.FormatString = "{0:F2}";
            m_PeakMagErrorAvg.DefaultValue = 0.0;
            m_PeakMagErrorAvg.Value = m_PeakMagErrorAvg.DefaultValue;
            m_PeakMagErrorAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PeakMagErrorAvg.NanAllowed = true;

            m_MaxPeakMagErrorIndex = new IntParameter();
            // Same -999 default and {0:D} format as the peak EVM index, so all three peak index
            // fields start from one sentinel.
            m_MaxPeakMagErrorIndex.Key = NameStrings.MaxPeakMagErrorIndex;
            m_MaxPeakMagErrorIndex.FormatString = "{0:D}";
            m_MaxPeakMagErrorIndex.DefaultValue = -999;
            m_MaxPeakMagErrorIndex.Value = m_MaxPeakMagErrorIndex.DefaultValue;
            m_MaxPeakMagErrorIndex.SaveRecallType = DataObjectSaveRecallType.SaveRecall;

            // RmsPhaseError
            m_RmsPhaseErrorMax = new DoubleParameter();
            // Phase error pairs mirror the magnitude error pairs, including a peak index field
            // after the peak pair.
            m_RmsPhaseErrorMax.Key = NameStrings.RmsPhaseErrorMax;
            m_RmsPhaseErrorMax.FormatString = "{0:F2}";
            m_RmsPhaseErrorMax.DefaultValue = 0.0;
            m_RmsPhaseErrorMax.Value = m_RmsPhaseErrorMax.DefaultValue;
            m_RmsPhaseErrorMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_RmsPhaseErrorMax.NanAllowed = true;

            m_RmsPhaseErrorAvg = new DoubleParameter();
            m_RmsPhaseErrorAvg.Key = NameStrings.RmsPhaseErrorAvg;
            m_RmsPhaseErrorAvg.FormatString = "{0:F2}";
            m_RmsPhaseErrorAvg.DefaultValue = 0.0;
            m_RmsPhaseErrorAvg.Value = m_RmsPhaseErrorAvg.DefaultValue;
            m_RmsPhaseErrorAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_RmsPhaseErrorAvg.NanAllowed = true;

            // Peak Phase. Error
            m_PeakPhaseErrorMax = new DoubleParameter();
            m_PeakPhaseErrorMax.Key = NameStrings.PeakPhaseErrorMax;
            m_PeakPhaseErrorMax.FormatString = "{0:F2}";
            m_PeakPhaseErrorMax.DefaultValue = 0.0;
            m_PeakPhaseErrorMax.Value = m_PeakPhaseErrorMax.DefaultValue;
            m_PeakPhaseErrorMax.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PeakPhaseErrorMax.NanAllowed = true;

            m_PeakPhaseErrorAvg = new DoubleParameter();
            m_PeakPhaseErrorAvg.Key = NameStrings.PeakPhaseErrorAvg;
            m_PeakPhaseErrorAvg.FormatString = "{0:F2}";
            m_PeakPhaseErrorAvg.DefaultValue = 0.0;
            m_PeakPhaseErrorAvg.Value = m_PeakPhaseErrorAvg.DefaultValue;
            m_PeakPhaseErrorAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_PeakPhaseErrorAvg.NanAllowed = true;

            m_MaxPeakPhaseErrorIndex = new IntParameter();
            // The last of the three peak index fields. It keeps -999 as its default, not the -9999
            // used by the 802.11ac/ax group.
            m_MaxPeakPhaseErrorIndex.Key = NameStrings.MaxPeakPhaseErrorIndex;
            m_MaxPeakPhaseErrorIndex.FormatString = "{0:D}";
            m_MaxPeakPhaseErrorIndex.DefaultValue = -999;
            m_MaxPeakPhaseErrorIndex.Value = m_MaxPeakPhaseErrorIndex.DefaultValue;
            m_MaxPeakPhaseErrorIndex.SaveRecallType = DataObjectSaveRecallType.SaveRecall;

            // Carrier Supperession
            m_CarrSupprMin = new DoubleParameter();
            // The minimum rather than a maximum is kept here. The default is written as 0, where
            // most doubles in this method use 0.0.
            m_CarrSupprMin.Key = NameStrings.CarrSupprMin;
            m_CarrSupprMin.FormatString = "{0:F2}";
            m_CarrSupprMin.DefaultValue = 0;
            m_CarrSupprMin.Value = m_CarrSupprMin.DefaultValue;
            m_CarrSupprMin.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_CarrSupprMin.NanAllowed = true;

            m_CarrSupprAvg = new DoubleParameter();
            // Average carrier suppression, set up exactly like the minimum apart from its key.
            m_CarrSupprAvg.Key = NameStrings.CarrSupprAvg;
            m_CarrSupprAvg.FormatString = "{0:F2}";
            m_CarrSupprAvg.DefaultValue = 0;
            m_CarrSupprAvg.Value = m_CarrSupprAvg.DefaultValue;
            m_CarrSupprAvg.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            m_CarrSupprAvg.NanAllowed = true;

            // TX Beamform
            m_txBFGain = new DoubleParameter();
            // Literal key. Unlike the other doubles it sets no FormatString and no NanAllowed,
            // only a key, a default of 0 and the save/recall kind.
            m_txBFGain.Key = "ofdm11acTXBFGain";
            m_txBFGain.DefaultValue = 0;
            m_txBFGain.Value = m_txBFGain.DefaultValue;
            m_txBFGain.SaveRecallType = DataObjectSaveRecallType.SaveRecall;

            m_bfCalAngleV = new SAListParameter<float>();
            m_bfCalAngleV.Key = "ofdm11acTXBFCalAngleV";
            m_bfCalAngleV.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            // The default is a one-element list holding -999f, so a new parameter never holds an
            // empty list. SaveRecallType is set before the default here, the reverse of the scalar
            // blocks.
            m_bfCalAngleV.DefaultValue = new SAListValue<float>(new[] { -999f });
            // The value is assigned from the default list just built, so before any result is
            // written it reads as the single -999f element.
            m_bfCalAngleV.Value = m_bfCalAngleV.DefaultValue;

            m_bfCalMagV = new SAListParameter<float>();
            m_bfCalMagV.Key = "ofdm11acTXBFCalMagV";
            m_bfCalMagV.SaveRecallType = DataObjectSaveRecallType.SaveRecall;
            // Same one-element -999f default as the angle list, so both beamforming lists start
            // with matching lengths.
            m_bfCalMagV.DefaultValue = new SAListValue<float>(new[] { -999f });
            m_bfCalMagV.Value = m_bfCalMagV.DefaultValue;
            #endregion Measured results
        }
    }
}
