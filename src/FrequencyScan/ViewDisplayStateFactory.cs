/*
 * Builds the frequency scan's view and display parameters: a view type enum, detector bar and
 * bargraph frequency line flags, a view mode, a display line value and state, and a next-range
 * outline flag. Several are bound to SCPI commands formed by inserting the measurement node into a
 * DISPlay path. It also stores a new, empty list under "ViewList" in the supplied data dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Used as a dictionary to store the various view and display settings of this measurement
    /// </summary>
    [DesignerCategory("")]
    public class ViewDisplayStateFactory : StateFactoryBase
    {
        private IEnumParameter m_viewType;
        private List<IBooleanParameter> m_viewList;
        private IBooleanParameter m_sweptMeasViewOn;
        // Detector Bar View
        private IBooleanParameter m_detecterBarOn;
        private IBooleanParameter m_detecterBarVisible;
        // Bargraph Freq Line View
        private IBooleanParameter m_bargraphFreqLineOn;

        // Display Line
        private IAmplitudeParameter m_displayLineValue;
        private IBooleanParameter m_displayLineState;

        // Custom View
        private IEnumParameter m_viewMode;

        // Next Range Outline
        private IBooleanParameter m_nextRangeOutlineOn;

        private string m_measNode;

        private IDataDictionary m_data;

        public ViewDisplayStateFactory(IDataDictionary data, string measNode)
            : base("MeasTypeStateFactory")
        {
            var pd = data.SafeGet<Hashtable>("PlatformDatabase");

            m_measNode = measNode;
            m_data = data;

            // m_measNode and m_data must be set before this call. InitializeComponent formats its
            // SCPI paths from the node, writes "ViewList" and reads the unit and impedance from
            // the dictionary. For example, node N gives "DISPlay:N:VIEW:METer[:STATe]".
            InitializeComponent();
        }

        /// <summary>
        /// The display line value has unbounded limits, a default of -25, two fixed decimals and an
        /// RPG step of 160 ticks per revolution.
        /// </summary>
        private void InitializeComponent()
        {
            // Measurement Type
            m_viewType = new EnumParameter<FreqScanViewType>
                {
                    Key = "ViewType",
                    DefaultValue = FreqScanViewType.SweptMeasView,
                    Value = FreqScanViewType.SweptMeasView,
                };
            m_viewType.Enabled = m_viewType.DefaultEnableState;

            m_viewList = new List<IBooleanParameter>();
            m_data["ViewList"] = m_viewList;

            m_sweptMeasViewOn = new BooleanParameter
                                    {
                                        Key = "SweptMeasViewOn",
                                        DefaultValue = true,
                                        Value = true,
                                    };

            // Barchart View
            m_detecterBarOn = new BooleanParameter
                                  {
                                      Key = NameStrings.DetecteorBarOn,
                                      DefaultValue = true,
                                      Value = true,
                                  };
            SetScpiCommand(m_detecterBarOn, string.Format("DISPlay:{0}:VIEW:METer[:STATe]", m_measNode));

            m_detecterBarVisible = new BooleanParameter
                                       {
                                           Key = NameStrings.DetecteorBarVisible,
                                           DefaultValue = true,
                                           Value = true,
                                       };

            // Bargraph Freq Line View
            m_bargraphFreqLineOn = new BooleanParameter
                                       {
                                           Key = NameStrings.BargraphFreqLineOn,
                                           DefaultValue = true,
                                           Value = true,
                                       };
            SetScpiCommand(m_bargraphFreqLineOn, string.Format("DISPlay:{0}:VIEW:METer:FLINe", m_measNode));

            m_viewMode = new EnumParameter<ViewMode>
            {
                Key = NameStrings.ViewMode,
                DefaultValue = default(ViewMode),
                Value = default(ViewMode),
                SaveRecallType = SaveRecallType.StateSetting
            };

            m_displayLineValue = new AmplitudeParameter
                {
                    AmplitudeUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
                    Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance"),
                    Key = "DisplayLineValue",
                    DisplayName = "Display Line",
                    MinValue = double.NegativeInfinity,
                    MaxValue = double.PositiveInfinity,
                    DefaultValue = -25d,
                    Value = -25d,
                    FormatString = "{0:F2} dBm",
                    StepProvider = new DisplayLineStepProvider(m_data),
                    RpgProvider = new DisplayLineRpgProvider(m_data),
                    RpgTicksPerRevolution = 160,
                    Accuracy = AccuracyFactory.Fixed(2)
                };

            SetScpiCommand(m_displayLineValue, string.Format("DISPlay:{0}:WINDow:TRACe:Y:DLINe", m_measNode));

            m_displayLineState = new BooleanParameter
                {
                    Key = "DisplayLineState",
                    DefaultValue = false,
                    Value = false,
                };

            SetScpiCommand(m_displayLineState, string.Format("DISPlay:{0}:WINDow:TRACe:Y:DLINe:STATe", m_measNode));

            m_nextRangeOutlineOn = new BooleanParameter
            {
                Key = NameStrings.NextRangeOutlineState,
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.StateSetting
            };
        }
    }
}
