/*
 * Builds the peak table state: table size, on/off, sort and readout choices, three parallel result
 * lists for time/frequency, amplitude and text, and the display line, excursion and threshold
 * settings. Each constructor stores the data dictionary, configures the parameters in
 * InitializeDataObjects, then attaches SCPI command paths built from a measurement name, which
 * defaults to EVM. All three result lists are sized from the same table size value during
 * construction, so their lengths match.
 */
namespace BriroDor.Measurements
{
    using System.ComponentModel;
    using System;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.Application;

    using Keysight.SA.Data;

    using Keysight.Ccl.Api.UI;
    using BriroDor.Application.ResourceCatalog;

    [System.ComponentModel.DesignerCategory("")]

    public class PeakTableStateFactory : BriroDor.Application.StateFactoryBase
    {
        private IDataDictionary m_data;

        // Data Objects

        private IIntParameter m_PeakTableSize = new IntParameter();
        private IBooleanParameter m_peakTableOn = new BooleanParameter();
        /// <summary>
        /// Sort choices are passed as three triplets of member name, display name resource and
        /// command token; InitializeDataObjects sets the default to Amptd.
        /// </summary>
        private PeakSortEnumParam m_peakSort =
            new PeakSortEnumParam(
            "Time", BriroDor.Application.ResourceCatalog.EnumDisplayNames.Methods.Time, "TIME",
            "Amptd", BriroDor.Application.ResourceCatalog.EnumDisplayNames.Methods.CommonAmptd, "AMPLitude",
            "Delta", BriroDor.Application.ResourceCatalog.EnumDisplayNames.Methods.MarkerDelta, "DELTa"
            );
        private PeakReadoutEnumParam m_peakReadout = new PeakReadoutEnumParam();
        private ITimeFreqParameterArray m_peakListX = new TimeFreqParameterArray();
        private IRelativeAmplitudeParameterArray m_peakListY = new RelativeAmplitudeParameterArray();

        private IStringParameterArray m_peakListT = new StringParameterArray();

        private IBooleanParameter m_peakArrayChanged = new BooleanParameter();
        private IRelativeAmplitudeParameter m_displayLineVal = new RelativeAmplitudeParameter();
        private IBooleanParameter m_displayLineState = new BooleanParameter();
        private IRelativeAmplitudeParameter m_excursion = new RelativeAmplitudeParameter();
        private IBooleanParameter m_excursionOn = new BooleanParameter();
        private IRelativeAmplitudeParameter m_threshold = new RelativeAmplitudeParameter();
        private IBooleanParameter m_thresholdOn = new BooleanParameter();
        private IBooleanParameter m_thresholdLineState = new BooleanParameter();

        /// <summary>
        /// Uses the EVM command prefix through the parameterless SetScpis.
        /// </summary>
        public PeakTableStateFactory(IDataDictionary data)
            : base("PeakTable")
        {
            m_data = data;

            InitializeDataObjects();
            SetScpis();
        }

        /// <summary>
        /// measName becomes the second segment of every SCPI path, so the same table setup can sit
        /// under another measurement's command tree; InitializeDataObjects runs first so keys and
        /// defaults are in place before commands attach.
        /// </summary>
        public PeakTableStateFactory(IDataDictionary data, string measName)
            : base("PeakTable")
        {
            m_data = data;

            InitializeDataObjects();
            SetScpis(measName);
        }


        private void InitializeDataObjects()
        {
            m_PeakTableSize.Key = NameStringPeak.PeakTableSize;
            // Sets DefaultValue and then Value to 10 in one chain; the three list sizes below read
            // this Value, so changing it resizes all of them.
            m_PeakTableSize.Value = m_PeakTableSize.DefaultValue = 10;
            m_peakTableOn.Key = "PeakTableOn";
            m_peakTableOn.DefaultValue = true;
            m_peakTableOn.Value = m_peakTableOn.DefaultValue;
            m_peakSort.Key = "PeakSort";
            m_peakSort.DefaultValue = PkSortType.Amptd;
            m_peakReadout.Key = "PeakReadout";
            m_peakReadout.DefaultValue = PkTblReadoutType.All;

            //Setup defaults for the array of data values
            m_peakListX.Size = m_PeakTableSize.Value;
            m_peakListX.Key = "PeakListX";

            for (int i = 0; i < m_PeakTableSize.Value; i++)
            {
                m_peakListX[i].InternalUnit = TimeFrequencyUnit.Hertz;
                m_peakListX[i].Key = "PeakListX" + i.ToString();
                m_peakListX[i].NanAllowed = true;
                m_peakListX[i].FormatString = "{0:A12}s";
                m_peakListX[i].DefaultValue = Double.NaN;
            }


            m_peakListY.Size = m_PeakTableSize.Value;
            m_peakListY.Key = "PeakListY";

            for (int i = 0; i < m_PeakTableSize.Value; i++)
            {
                // Amplitude slots are unbounded in both directions, so no finite amplitude falls
                // outside the range.
                m_peakListY[i].MinValue = Double.NegativeInfinity;
                m_peakListY[i].MaxValue = Double.PositiveInfinity;
                m_peakListY[i].NanAllowed = true;
                m_peakListY[i].DefaultValue = Double.NaN;
                m_peakListY[i].Key = "PeakListY" + i.ToString();
                m_peakListY[i].FormatString = "{0:F4} dB";
            }
#pragma warning disable 618
            m_peakListT.Size = m_PeakTableSize.Value;
            m_peakListT.Key = NameStringPeak.PeakListT;

            for (int i = 0; i < m_PeakTableSize.Value; i++)
            {
                // Text slots use the NameStringPeak.PeakListT key as a prefix and default to an
                // empty string.
                m_peakListT[i].Key = NameStringPeak.PeakListT + i.ToString();
                m_peakListT[i].DefaultValue = "";
            }
#pragma warning restore 618

            m_peakArrayChanged.Key = "PeakListChanged";
            m_displayLineVal.Key = "DisplayLineValue";
            m_displayLineVal.DisplayName = "Peak Limit";
            // Peak Limit spans -1000 to 500 dB with default -35; step keys move 1 dB and the knob
            // 0.1 dB per tick at 160 ticks per revolution, shown to two decimals.
            m_displayLineVal.MinValue = -1000;
            m_displayLineVal.MaxValue = 500;
            m_displayLineVal.DefaultValue = -35;
            m_displayLineVal.Value = m_displayLineVal.DefaultValue;
            m_displayLineVal.FormatString = "{0:F2} dB";
            m_displayLineVal.StepProvider = new ConstantStepProvider(1.0);
            m_displayLineVal.RpgProvider = new ConstantStepProvider(0.1);
            m_displayLineVal.RpgTicksPerRevolution = 160;
            m_displayLineVal.Accuracy = AccuracyFactory.Fixed(2);
            m_displayLineState.Key = "DisplayLineState";
            m_displayLineState.DefaultValue = true;
            m_displayLineState.Value = m_displayLineState.DefaultValue;

            // Excursion spans 0 to 100 dB, default 6, moving in steps of 1 by key and knob; its on
            // flag defaults true.
            m_excursion.Key = "PeakExcursion";
            m_excursion.DisplayName = "Peak Excursion";
            m_excursion.FormatString = "{0:F2} dB";
            m_excursion.MaxValue = 100;
            m_excursion.MinValue = 0;
            m_excursion.StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);
            m_excursion.RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);
            m_excursion.RpgTicksPerRevolution = 48;
            m_excursion.DefaultValue = 6;
            m_excursionOn.Key = "PeakExcursionOn";
            m_excursionOn.DefaultValue = true;

            // Threshold spans -200 to 0 dB with default -90; the threshold itself defaults on
            // while its line state defaults off.
            m_threshold.Key = "PeakThreshold";
            m_threshold.DisplayName = "Peak Threshold";
            m_threshold.FormatString = "{0:F2} dB";
            m_threshold.MaxValue = 0;
            m_threshold.MinValue = -200;
            m_threshold.StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);
            m_threshold.RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);
            m_threshold.RpgTicksPerRevolution = 48;
            m_threshold.DefaultValue = -90;
            m_thresholdOn.Key = "PeakThresholdOn";
            m_thresholdOn.DefaultValue = true;
            m_thresholdLineState.Key = "PeakThreshLineState";
            m_thresholdLineState.DefaultValue = false;
        }

        /// <summary>
        /// Parameterless form called by the single-argument constructor; fixes the measurement name
        /// to EVM.
        /// </summary>
        private void SetScpis()
        {
            SetScpis("EVM");
        }

        /// <summary>
        /// Concatenates measName into each path, so "EVM" yields
        /// "CALCulate:EVM:MARKer&lt;&gt;:PEAK:SORT" for the sort; only these eight parameters get
        /// commands, and the table size, readout, result lists, change flag and threshold line
        /// state get none here.
        /// </summary>
        private void SetScpis(string measName)
        {
            // Attach SCPI commands to the parameters
            SetScpiCommand(m_peakTableOn, "CALCulate:" + measName + ":MARKer<>:PEAK:TABLe:STATe");
            SetScpiCommand(m_peakSort, "CALCulate:" + measName + ":MARKer<>:PEAK:SORT");
            SetScpiCommand(m_displayLineVal, "CALCulate:" + measName + ":MARKer<>:PEAK:LIMit");
            SetScpiCommand(m_displayLineState, "CALCulate:" + measName + ":MARKer<>:PEAK:LIMit:STATe");
            SetScpiCommand(m_excursion, "CALCulate:" + measName + ":MARKer<>:PEAK:EXCursion");
            SetScpiCommand(m_excursionOn, "CALCulate:" + measName + ":MARKer<>:PEAK:EXCursion:STATe");
            SetScpiCommand(m_threshold, "CALCulate:" + measName + ":MARKer<>:PEAK:THReshold");
            SetScpiCommand(m_thresholdOn, "CALCulate:" + measName + ":MARKer<>:PEAK:THReshold:STATe");
        }
    }
}
