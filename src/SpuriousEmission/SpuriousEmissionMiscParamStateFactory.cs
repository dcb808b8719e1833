/*
 * Creates and configures the miscellaneous parameters of a spurious emission measurement: the spur
 * count, the execution flag, the range numbers, the span, per-range trace and limit arrays, merged
 * lists, the view selection and gate-view settings. The constructor calls InitializeComponent and
 * then ConfigureComponent. InitializeComponent builds six scalar parameters with placeholder keys
 * and Instrument recall. ConfigureComponent replaces those keys and recall types, creates the
 * remaining parameters, and picks the span default for the measurement mode. FreqMin and FreqMax
 * from the data dictionary's platform database set the span limit and some mode defaults.
 */
using System;
using System.Collections;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// SpuriousEmissionMiscParamStateFactory handles Parameter Array and Scalar
    /// defines.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SpuriousEmissionMiscParamStateFactory : BriroDor.Application.StateFactoryBase
    {
        #region Fields
        private IIntParameter m_numberOfSpur;
        private IBooleanParameter m_inExecute;
        /// <summary>
        /// Bounded to 1 through 20 in InitializeComponent, matching the 20-element size of the
        /// per-range arrays.
        /// </summary>
        private IIntParameter m_executingRangeNumber;
        private IIntParameter m_displayRangeNumber;
        /// <summary>
        /// Its minimum is 0 and its maximum is the platform frequency range. Its default and value
        /// come from the mode-specific ConfigureDataObjects methods.
        /// </summary>
        private IFrequencyParameter m_span;
        /// <summary>
        /// Holds one float list per range, sized to 20 in ConfigureComponent. The same holds for
        /// the second trace array and the limit line array.
        /// </summary>
        private SAListParameterArray<float> m_resultTrace1Array;
        private SAListParameterArray<float> m_resultTrace2Array;
        private SAListParameterArray<float> m_limitLineArray;
        /// <summary>
        /// Holds one valid-point count per range, each bounded to 0 through 20001.
        /// </summary>
        private IIntParameterArray m_rangeNumberOfValidPointsArray;
        private SAListParameter<float> m_mergedTrace;
        private SAListParameter<float> m_mergedLimitLine;
        /// <summary>
        /// Has two or three members, depending on a license check in ConfigureComponent.
        /// </summary>
        private IEnumParameter m_viewSelection;
        private IIntParameter m_rangeTableSelection;
        /// <summary>
        /// This field and the two after it are created only in ConfigureComponent, with a value, a
        /// key and a recall type but no bounds.
        /// </summary>
        private IIntParameter m_gateViewSweepPoints;
        private IFrequencyParameter m_gateViewRbw;
        private IEnumParameter m_gateViewRbwFilterType;
        #endregion // Fields

        #region Constructors
        /// <summary>
        /// Contstructor for SpuriousEmissionMiscParamStateFactory
        /// </summary>
        public SpuriousEmissionMiscParamStateFactory(BriroDor.InstInterfaces.IDataDictionary data, BriroDor.Measurements.MeasMode measMode)
            : base("SpuriousEmissionMiscParamStateFactory")
        {
            // This order is required because ConfigureComponent sets keys and limits on objects
            // that InitializeComponent creates. In the reverse order those fields would still be
            // null.
            InitializeComponent();
            ConfigureComponent(data, measMode);
        }
        #endregion // Constructors

        #region Initialize
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // ---------------------- Initialize Parameters ----------------------
            m_numberOfSpur = new IntParameter();
            m_inExecute = new BooleanParameter();
            m_executingRangeNumber = new IntParameter();
            m_displayRangeNumber = new IntParameter();
            m_span = new FrequencyParameter();
            m_rangeTableSelection = new IntParameter();

            // ---------------------- configure NumberOfSpur ----------------------
            m_numberOfSpur.CustomerVisible = true;
            m_numberOfSpur.DefaultEnableState = true;
            m_numberOfSpur.DisabledErrorMessage = "";
            m_numberOfSpur.DisplayName = "";
            m_numberOfSpur.EntryQuantizer = null;
            m_numberOfSpur.FormatString = "{0:D}";
            m_numberOfSpur.FormattedValue = "0";
            m_numberOfSpur.Key = "m_numberOfSpur";
            m_numberOfSpur.SaveRecallType = RecallOptions.Instrument;
            _scpiExtender.SetScpiCommand(m_numberOfSpur, null);
            _scpiExtender.SetScpiQuery(m_numberOfSpur, null);
            // ---------------------- configure InExecute ----------------------
            m_inExecute.CustomerVisible = true;
            m_inExecute.DefaultEnableState = true;
            m_inExecute.DisabledErrorMessage = "";
            m_inExecute.DisplayName = "";
            m_inExecute.FormattedValue = "Off";
            m_inExecute.Key = "m_inExecute";
            m_inExecute.SaveRecallType = RecallOptions.Instrument;
            _scpiExtender.SetScpiCommand(m_inExecute, null);
            _scpiExtender.SetScpiQuery(m_inExecute, null);
            m_inExecute.Value = false;
            m_inExecute.WrapAround = true;
            // -------------- configure ExecutingRangeNumber ---------------------
            m_executingRangeNumber.CustomerVisible = true;
            m_executingRangeNumber.DefaultEnableState = true;
            m_executingRangeNumber.DefaultValue = 1;
            m_executingRangeNumber.DisabledErrorMessage = "";
            m_executingRangeNumber.DisplayName = "";
            m_executingRangeNumber.EntryQuantizer = null;
            m_executingRangeNumber.FormatString = "{0:D}";
            m_executingRangeNumber.FormattedValue = "1";
            m_executingRangeNumber.Key = "m_executingRangeNumber";
            m_executingRangeNumber.MaxValue = 20;
            m_executingRangeNumber.MinValue = 1;
            m_executingRangeNumber.SaveRecallType = RecallOptions.Instrument;
            _scpiExtender.SetScpiCommand(m_executingRangeNumber, null);
            _scpiExtender.SetScpiQuery(m_executingRangeNumber, null);
            m_executingRangeNumber.Value = 1;
            // -------------- configure DisplayRangeNumber -----------------------
            m_displayRangeNumber.CustomerVisible = true;
            m_displayRangeNumber.DefaultEnableState = true;
            m_displayRangeNumber.DefaultValue = 1;
            m_displayRangeNumber.DisabledErrorMessage = "";
            m_displayRangeNumber.DisplayName = "";
            m_displayRangeNumber.EntryQuantizer = null;
            m_displayRangeNumber.FormatString = "{0:D}";
            m_displayRangeNumber.FormattedValue = "1";
            m_displayRangeNumber.Key = "m_displayRangeNumber";
            m_displayRangeNumber.MaxValue = 20;
            m_displayRangeNumber.MinValue = 1;
            m_displayRangeNumber.SaveRecallType = RecallOptions.Instrument;
            _scpiExtender.SetScpiCommand(m_displayRangeNumber, null);
            _scpiExtender.SetScpiQuery(m_displayRangeNumber, null);
            m_displayRangeNumber.Value = 1;
            // ----------------------new range parameters config------------------------
            m_span.CustomerVisible = true;
            m_span.DefaultEnableState = true;
            m_span.DisabledErrorMessage = "";
            m_span.DisplayName = "";
            m_span.DynamicMax = null;
            m_span.DynamicMin = null;
            m_span.EntryQuantizer = null;
            m_span.FormatString = "{0:A5}Hz";
            m_span.FormattedValue = "0.0000 Hz";
            m_span.Key = "m_span";
            m_span.MinValue = 0;
            m_span.NanAllowed = false;
            m_span.SaveRecallType = RecallOptions.Instrument;
            _scpiExtender.SetScpiCommand(m_span, null);
            _scpiExtender.SetScpiQuery(m_span, null);
            // ----------------------new table parameter config------------------------
            m_rangeTableSelection.CustomerVisible = true;
            m_rangeTableSelection.DefaultEnableState = true;
            m_rangeTableSelection.DefaultValue = 1;
            m_rangeTableSelection.DisabledErrorMessage = "";
            m_rangeTableSelection.DisplayName = "";
            m_rangeTableSelection.EntryQuantizer = null;
            m_rangeTableSelection.FormatString = "{0:D}";
            m_rangeTableSelection.FormattedValue = "1";
            m_rangeTableSelection.Key = "m_rangeTableSelection";
            m_rangeTableSelection.MaxValue = 3;
            m_rangeTableSelection.MinValue = 1;
            m_rangeTableSelection.SaveRecallType = RecallOptions.Instrument;
            _scpiExtender.SetScpiCommand(m_rangeTableSelection, null);
            _scpiExtender.SetScpiQuery(m_rangeTableSelection, null);
            m_rangeTableSelection.Value = 1;
        }
        #endregion // Initialize

        #region ConfigureComponent
        /// <summary>
        /// Configure the component using the data stored in the given Data Dictionary
        /// </summary>
        /// <param name="data"></param>
        /// <param name="measMode"></param>
        private void ConfigureComponent(BriroDor.InstInterfaces.IDataDictionary data, BriroDor.Measurements.MeasMode measMode)
        {
            // The casts below unbox the FreqMin and FreqMax entries, so each must be stored as a
            // double. A boxed int or float throws InvalidCastException, and unboxing a missing
            // entry (a null) throws NullReferenceException.
            Hashtable platformDatabase = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            double platformFreqMin = (double)platformDatabase["FreqMin"];
            double platformFreqMax = (double)platformDatabase["FreqMax"];

            // ---------------------- configure NumberOfSpur ----------------------
            m_numberOfSpur.Key = SpuriousEmissionNameStrings.NumberOfSpur;
            // This replaces the Instrument recall type and placeholder key set in
            // InitializeComponent. The blocks that follow do the same for each scalar parameter.
            m_numberOfSpur.SaveRecallType = RecallOptions.Settings;

            // ---------------------- configure InExecute ----------------------
            m_inExecute.Key = SpuriousEmissionNameStrings.InExecute;
            m_inExecute.SaveRecallType = RecallOptions.Settings;

            // -------------- configure ExecutingRangeNumber ---------------------
            m_executingRangeNumber.Key = SpuriousEmissionNameStrings.ExecutingRangeNumber;
            m_executingRangeNumber.SaveRecallType = RecallOptions.Settings;

            // -------------- configure DisplayRangeNumber -----------------------
            m_displayRangeNumber.Key = SpuriousEmissionNameStrings.DisplayRangeNumber;
            // The display range uses Screen recall, while the executing range and the other
            // scalars use Settings.
            m_displayRangeNumber.SaveRecallType = RecallOptions.Screen;

            // ----------------------new range parameters config------------------------
            m_span.Key = SpuriousEmissionNameStrings.Span;
            // The span limit is the whole platform range. For example, FreqMin 9 kHz and FreqMax
            // 3.6 GHz give a maximum of 3.599991 GHz.
            m_span.MaxValue = platformFreqMax - platformFreqMin;
            m_span.SaveRecallType = RecallOptions.Settings;

            // ---------------------- configure ResultTrace1Array ----------------------
            m_resultTrace1Array = new SAListParameterArray<float>();
            m_resultTrace1Array.CustomerVisible = true;
            m_resultTrace1Array.DefaultValue = null;
            m_resultTrace1Array.DisabledErrorMessage = "";
            m_resultTrace1Array.Key = SpuriousEmissionNameStrings.ResultTrace1Array;
            m_resultTrace1Array.SaveRecallType = RecallOptions.Settings;
            // Size 20 matches the range-number limit. The loop below indexes these arrays up to
            // c_NumberOfRanges, which must not exceed 20 to stay within them.
            m_resultTrace1Array.Size = 20;

            // ---------------------- configure ResultTrace2Array ----------------------
            m_resultTrace2Array = new SAListParameterArray<float>();
            m_resultTrace2Array.CustomerVisible = true;
            m_resultTrace2Array.DefaultValue = null;
            m_resultTrace2Array.DisabledErrorMessage = "";
            m_resultTrace2Array.Key = SpuriousEmissionNameStrings.ResultTrace2Array;
            m_resultTrace2Array.SaveRecallType = RecallOptions.Settings;
            m_resultTrace2Array.Size = 20;

            // ---------------------- configure LimitLineArray ----------------------
            m_limitLineArray = new SAListParameterArray<float>();
            m_limitLineArray.CustomerVisible = true;
            m_limitLineArray.DefaultValue = null;
            m_limitLineArray.DisabledErrorMessage = "";
            m_limitLineArray.Key = SpuriousEmissionNameStrings.LimitLineArray;
            m_limitLineArray.SaveRecallType = RecallOptions.Settings;
            m_limitLineArray.Size = 20;

            // ----------------Range number of valid points array------------------
            m_rangeNumberOfValidPointsArray = new IntParameterArray();
            m_rangeNumberOfValidPointsArray.CustomerVisible = true;
            m_rangeNumberOfValidPointsArray.DefaultValue = 0;
            m_rangeNumberOfValidPointsArray.DisabledErrorMessage = "";
            m_rangeNumberOfValidPointsArray.Key = SpuriousEmissionNameStrings.RangeNumberOfValidPointsArray;
            // This array-level bound matches the bound of 20001 that the loop sets on each
            // element.
            m_rangeNumberOfValidPointsArray.MaximumValue = 20001;
            m_rangeNumberOfValidPointsArray.MinimumValue = 0;
            m_rangeNumberOfValidPointsArray.SaveRecallType = RecallOptions.Settings;
            m_rangeNumberOfValidPointsArray.Size = 20;

            // ---------------------- configure MergedTrace ----------------------
            m_mergedTrace = new SAListParameter<float>();
            m_mergedTrace.CustomerVisible = true;
            m_mergedTrace.DisabledErrorMessage = "";
            m_mergedTrace.Key = SpuriousEmissionNameStrings.MergedTrace;
            m_mergedTrace.SaveRecallType = RecallOptions.Settings;

            // ---------------------- configure MergedLimitLine ----------------------
            m_mergedLimitLine = new SAListParameter<float>();
            m_mergedLimitLine.CustomerVisible = true;
            m_mergedLimitLine.DisabledErrorMessage = "";
            m_mergedLimitLine.Key = SpuriousEmissionNameStrings.MergedLimitLine;
            m_mergedLimitLine.SaveRecallType = RecallOptions.Settings;

            // ---------------------- configure ViewSelection ----------------------
            m_viewSelection = new EnumParameter<ViewSelection>(false, null);
            // ResultMetrics and RangeTable always exist, with the SCPI tokens RESult and RANGe at
            // indices 0 and 1.
            m_viewSelection.Members.Add(new EnumMemberInfo(ViewSelection.ResultMetrics, "", null, "RESult", 0, true, true));
            m_viewSelection.Members.Add(new EnumMemberInfo(ViewSelection.RangeTable, "", null, "RANGe", 1, true, true));
            // The third view, ALL at index 2, is offered only when this license feature is
            // present. Without it the view accepts just the two members above.
            if(BriroDor.Utils.LicenseUtil.IsFeatureLicensed("LicenseZeroSpanDelayComp"))
            {
                m_viewSelection.Members.Add(new EnumMemberInfo(ViewSelection.AllRanges, "", null, "ALL", 2, true, true));
            }
            // The default and initial value is ResultMetrics, which is present whatever the
            // license result, so a reset cannot land on an absent member.
            m_viewSelection.DefaultValue = ViewSelection.ResultMetrics;
            m_viewSelection.Key = SpuriousEmissionNameStrings.ViewSelection;
            m_viewSelection.SaveRecallType = RecallOptions.Screen;
            m_viewSelection.Value = ViewSelection.ResultMetrics;
            // This view selection is SCPI-settable. The other parameters in this class have null
            // SCPI commands and queries.
            base.SetScpiCommand(m_viewSelection, ":DISPlay:SPURious:VIEW1[:SELect]");

            // These repeat the default, bounds and value from InitializeComponent, and they add a
            // fixed step of 1 for both the knob and step keys.
            m_rangeTableSelection.DefaultValue = 1;
            m_rangeTableSelection.Key = SpuriousEmissionNameStrings.RangeTableSelection;
            m_rangeTableSelection.MaxValue = 3;
            m_rangeTableSelection.MinValue = 1;
            m_rangeTableSelection.RpgProvider = BriroDor.Measurements.StepFactory.Fixed(1);
            m_rangeTableSelection.SaveRecallType = RecallOptions.Settings;
            m_rangeTableSelection.StepProvider = BriroDor.Measurements.StepFactory.Fixed(1);
            m_rangeTableSelection.Value = 1;
            // This second recall assignment overrides the Settings value set three lines earlier,
            // so the table selection is saved with the screen.
            m_rangeTableSelection.SaveRecallType = RecallOptions.Screen;
            base.SetScpiCommand(m_rangeTableSelection, ":DISPlay:SPURious:VIEW1:RANGe:TABLe");

            // The gate view starts at 2001 sweep points.
            m_gateViewSweepPoints = new IntParameter();
            m_gateViewSweepPoints.Value = 2001;
            m_gateViewSweepPoints.SaveRecallType = RecallOptions.Settings;
            m_gateViewSweepPoints.Key = SpuriousEmissionNameStrings.GateViewSweepPoints;

            m_gateViewRbw = new FrequencyParameter();
            // The gate-view resolution bandwidth starts at 1 MHz.
            m_gateViewRbw.Value = 1e+6;
            m_gateViewRbw.SaveRecallType = RecallOptions.Settings;
            // This key is a literal string rather than a SpuriousEmissionNameStrings entry, as is
            // the filter-type key below.
            m_gateViewRbw.Key = "Resolution Band Width";
            
            // ----------------Range gate view RBW filter type------------------
            m_gateViewRbwFilterType = new EnumParameter<FilterType>(true, null);
            m_gateViewRbwFilterType.Value = FilterType.Gaussian;
            m_gateViewRbwFilterType.SaveRecallType = RecallOptions.Settings;
            m_gateViewRbwFilterType.Key = "Resolution Bandwidth Shape";

            int index;
            // Each element of the four per-range arrays gets an empty key and display name. Each
            // valid-point count is bounded to 0 through 20001 and reset to 0, so no range reports
            // stale points before a measurement.
            for (index = 0; index < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; index++)
            {
                m_resultTrace1Array[index].CustomerVisible = true;
                m_resultTrace1Array[index].DisabledErrorMessage = "";
                m_resultTrace1Array[index].DisplayName = "";
                m_resultTrace1Array[index].FormatProvider = null;
                m_resultTrace1Array[index].FormattedValue = "ListValue";
                m_resultTrace1Array[index].Key = "";
                m_resultTrace1Array[index].MaxLength = 0;
                m_resultTrace1Array[index].MaxLengthErrorMessage = "";
                m_resultTrace2Array[index].CustomerVisible = true;
                m_resultTrace2Array[index].DisabledErrorMessage = "";
                m_resultTrace2Array[index].DisplayName = "";
                m_resultTrace2Array[index].FormatProvider = null;
                m_resultTrace2Array[index].FormattedValue = "ListValue";
                m_resultTrace2Array[index].Key = "";
                m_resultTrace2Array[index].MaxLength = 0;
                m_resultTrace2Array[index].MaxLengthErrorMessage = "";
                m_limitLineArray[index].CustomerVisible = true;
                m_limitLineArray[index].DisabledErrorMessage = "";
                m_limitLineArray[index].DisplayName = "";
                m_limitLineArray[index].FormatProvider = null;
                m_limitLineArray[index].FormattedValue = "ListValue";
                m_limitLineArray[index].Key = "";
                m_limitLineArray[index].MaxLength = 0;
                m_limitLineArray[index].MaxLengthErrorMessage = "";
                m_rangeNumberOfValidPointsArray[index].CustomerVisible = true;
                m_rangeNumberOfValidPointsArray[index].DefaultValue = 0;
                m_rangeNumberOfValidPointsArray[index].DisabledErrorMessage = "";
                m_rangeNumberOfValidPointsArray[index].Key = "";
                m_rangeNumberOfValidPointsArray[index].MaxValue = 20001;
                m_rangeNumberOfValidPointsArray[index].MinValue = 0;
                m_rangeNumberOfValidPointsArray[index].Value = 0;
            }

            // Only the span default and value depend on the mode. WCDMA, TDSCDMA and DigitalVideo
            // derive the span from the platform FreqMax, and every other listed mode uses a fixed
            // 1.38 GHz.
            switch (measMode)
            {
                case MeasMode.WCDMA: ConfigureDataObjectsWCDMA(platformDatabase); break;
                case MeasMode.SAMS: ConfigureDataObjectsSAMS(); break;
                case MeasMode.WiMAXOFDMA: ConfigureDataObjectsWiMAXOFDMA(); break;
                case MeasMode.TDSCDMA: ConfigureDataObjectsTDSCDMA(platformDatabase); break;
                case MeasMode.CDMA2K: ConfigureDataObjectsCDMA2K(); break;
                case MeasMode.CDMA1XEVDO: ConfigureDataObjectsCDMA1xEVDO(); break;
                case MeasMode.DigitalVideo: ConfigureDataObjectsDigitalVideo(platformDatabase); break;
                // MSR and Vma fall through to the FDDLTEADV case and share the SAMS span setup.
                case MeasMode.MSR:
                case MeasMode.Vma:
                case MeasMode.FDDLTEADV: ConfigureDataObjectsSAMS(); break;
                case MeasMode.TDDLTEADV: ConfigureDataObjectsSAMS(); break;
                case MeasMode.WLAN: ConfigureDataObjectsSAMS(); break;
                default:
                    // For an unlisted mode the code only raises a debug assertion. The span then
                    // has neither a default nor a value from this class, and the other parameters
                    // stay as configured above.
                    BriroDor.Utils.AssertUtil.DebugAssert("SpuriousEmissionMiscParamStateFactory", false, "Unknown measurement mode", "Unsupported measurement mode: " + measMode.ToString(), null);
                    break;
            }
        }

        private void ConfigureDataObjectsSAMS()
        {
            // The default and the current value are both set, so the first use and a preset start
            // from the same span.
            m_span.DefaultValue = 1380000000; // 1.38 GHz
            m_span.Value = 1380000000; // 1.38 GHz
        }

        private void ConfigureDataObjectsWCDMA(Hashtable platformDatabase)
        {
            // FreqMax is read again from the hashtable rather than passed in. The same cast rules
            // apply.
            double platformFreqMax = (double)platformDatabase["FreqMax"];
            // The span is FreqMax minus 9 kHz, capped at 12.75 GHz minus 9 kHz. For example,
            // FreqMax 8.4 GHz gives 8.399991 GHz, and FreqMax 26.5 GHz gives 12.749991 GHz.
            if (platformFreqMax < 1.275e+10)
            {
                m_span.DefaultValue = platformFreqMax - 9000;
                m_span.Value = platformFreqMax - 9000;
            }
            else
            {
                m_span.DefaultValue = 12749991000; // This is (12.75GHz - 9kHz)
                m_span.Value = 12749991000; // This is (12.75GHz - 9kHz)
            }
        }

        /// <summary>
        /// CDMA2K uses the same fixed 1.38 GHz span as SAMS.
        /// </summary>
        private void ConfigureDataObjectsCDMA2K()
        {
            m_span.DefaultValue = 1380000000; // 1.38 GHz
            m_span.Value = 1380000000; // 1.38 GHz
        }

        /// <summary>
        /// 1xEV-DO also uses the fixed 1.38 GHz span.
        /// </summary>
        private void ConfigureDataObjectsCDMA1xEVDO()
        {
            m_span.DefaultValue = 1380000000; // 1.38 GHz
            m_span.Value = 1380000000; // 1.38 GHz
        }

        private void ConfigureDataObjectsDigitalVideo(Hashtable platformDatabase)
        {
            double platformFreqMax = (double)platformDatabase["FreqMax"];
            // The span is FreqMax minus 9 kHz, capped at 4.5 GHz minus 9 kHz. For example, FreqMax
            // 3.6 GHz gives 3.599991 GHz, and FreqMax 13.6 GHz gives 4.499991 GHz.
            if (platformFreqMax < 4.5e+09)
            {
                m_span.DefaultValue = platformFreqMax - 9000;
                m_span.Value = platformFreqMax - 9000;
            }
            else
            {
                m_span.DefaultValue = 4499991000; // This is (4.5GHz - 9kHz)
                m_span.Value = 4499991000; // This is (4.5GHz - 9kHz)
            }
        }

        /// <summary>
        /// WiMAX OFDMA uses the same fixed 1.38 GHz span as SAMS.
        /// </summary>
        private void ConfigureDataObjectsWiMAXOFDMA()
        {
            m_span.DefaultValue = 1380000000; // 1.38 GHz
            m_span.Value = 1380000000; // 1.38 GHz
        }

        private void ConfigureDataObjectsTDSCDMA(Hashtable platformDatabase)
        {
            double platformFreqMax = (double)platformDatabase["FreqMax"];
            // TDSCDMA uses the same 12.75 GHz cap as WCDMA. For example, FreqMax 7 GHz gives a
            // span of 6.999991 GHz.
            if (platformFreqMax < 1.275e+10)
            {
                m_span.DefaultValue = platformFreqMax - 9000;
                m_span.Value = platformFreqMax - 9000;
            }
            else
            {
                // When FreqMax reaches 12.75 GHz this branch gives 12.75 GHz minus 9 kHz, as the
                // WCDMA branch does. Just below that frequency the span is FreqMax
                // minus 9 kHz instead.
                m_span.DefaultValue = 12749991000; // This is (12.75GHz - 9kHz)
                m_span.Value = 12749991000; // This is (12.75GHz - 9kHz)
            }
        }
        #endregion
    }
}
