/*
 * Builds the display settings of the IF monitor spectrum measurement and gives SCPI commands to
 * some of them. The settings are view choice, meter and graph toggles, start and stop frequency,
 * scale type and a view menu. The constructor keeps the data dictionary, then
 * InitializeDataObjects creates every parameter at its default, then SetSCPIs attaches command
 * strings. That order matters because SetSCPIs reads the fields the first step fills. Only the
 * view list is placed in the dictionary here; the other parameters live in fields.
 */
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BriroDor.Types;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    [DesignerCategory("")]  //stop the designer from wanting to draw this
    public class DisplayStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Shared data dictionary supplied by the caller; here it only receives the view list
        /// entry.
        /// </summary>
        IDataDictionary m_data;
        
        /// <summary>
        /// Boolean flags collected for the view list; nothing shown adds to it, so it starts and
        /// stays empty here.
        /// </summary>
        List<IBooleanParameter> m_viewList;
        IEnumParameter m_viewType;

        IBooleanParameter m_expandMeters;
        IBooleanParameter m_freqScanGraphOn;
        IBooleanParameter m_metersRBWLine;
        IBooleanParameter m_detecterBarVisible;
        IBooleanParameter m_IFSpecViewOn;
        IBooleanParameter m_IFSpecFSViewOn;

        private IFrequencyParameter m_startFreq;   
        private IFrequencyParameter m_stopFreq; 
        private IEnumParameter m_scaleType;
        IEnumParameter _viewMenu;
        

        public DisplayStateFactory(IDataDictionary data)
            : base("DisplayParams")
        {
            m_data = data;
            InitializeDataObjects();
            SetSCPIs();
        }
        private void InitializeDataObjects()
		{
            //create the list Item
            m_viewList = new List<IBooleanParameter>();
            // The list is stored while empty. Because List is a reference type, items added to
            // m_viewList later are also seen through this dictionary entry.
            m_data["ViewList"] = m_viewList;


            // Enumerated view type
            m_viewType = new EnumParameter<ViewType>(true, null);
            m_viewType.Key = "ViewType";
            m_viewType.DefaultValue = ViewType.SpectrumView;
            // Copying DefaultValue into Value makes each parameter start at its default. Every
            // parameter below repeats this step.
            m_viewType.Value = m_viewType.DefaultValue;

            m_expandMeters = new BooleanParameter();
            m_expandMeters.Key = NameStrings.ExpandMetersFlag;
            m_expandMeters.DefaultValue = false;
            m_expandMeters.Value = m_expandMeters.DefaultValue;
            // Only this flag, the frequency scan graph flag, the meter RBW line flag and the view
            // menu set SaveRecallType; the detector bar and IF spectrum view flags leave it unset.
            m_expandMeters.SaveRecallType = 22;

            m_freqScanGraphOn = new BooleanParameter();
            m_freqScanGraphOn.Key = NameStrings.FreqScanGraphOn;
            m_freqScanGraphOn.DefaultValue = false;
            m_freqScanGraphOn.Value = m_freqScanGraphOn.DefaultValue;
            m_freqScanGraphOn.SaveRecallType = 22;

            m_metersRBWLine = new BooleanParameter();
            m_metersRBWLine.Key = NameStrings.MetersRBWLine;
            m_metersRBWLine.DefaultValue = false;
            m_metersRBWLine.Value = m_metersRBWLine.DefaultValue;
            m_metersRBWLine.SaveRecallType = 22;

            m_detecterBarVisible = new BooleanParameter();
            m_detecterBarVisible.Key = NameStrings.DetecteorBarVisible;
            // The detector bar flag and IFSpecFSViewOn default to true; the other boolean flags
            // default to false.
            m_detecterBarVisible.DefaultValue = true;
            m_detecterBarVisible.Value = m_detecterBarVisible.DefaultValue;

            m_IFSpecViewOn = new BooleanParameter();
            m_IFSpecViewOn.Key = NameStrings.IFSpectrumViewOn;
            m_IFSpecViewOn.DefaultValue = false;
            m_IFSpecViewOn.Value = m_IFSpecViewOn.DefaultValue;

            m_IFSpecFSViewOn = new BooleanParameter();
            m_IFSpecFSViewOn.Key = NameStrings.IFSpecFSViewOn;
            m_IFSpecFSViewOn.DefaultValue = true;
            m_IFSpecFSViewOn.Value = m_IFSpecFSViewOn.DefaultValue;

            // Start and stop frequency
            m_startFreq = new FrequencyParameter();
            m_startFreq.FormatString = "{0:A13}Hz";
            m_startFreq.Key = "Start Frequency";
            m_startFreq.DisplayName = "Start Freq";
            m_startFreq.Accuracy = (Accuracy)AccuracyFactory.Complex(12, 0);
            // With these defaults the span runs from 30 MHz (30e6) to 1 GHz (1e9). Both frequency
            // parameters share the same format string and accuracy.
            m_startFreq.DefaultValue = 30e6;
            m_startFreq.Value = m_startFreq.DefaultValue;

            m_stopFreq = new FrequencyParameter();
            m_stopFreq.FormatString = "{0:A13}Hz";
            m_stopFreq.Key = "Stop Frequency";
            m_stopFreq.DisplayName = "Stop Freq";
            m_stopFreq.Accuracy = (Accuracy)AccuracyFactory.Complex(12, 0);
            m_stopFreq.DefaultValue = 1e9;
            m_stopFreq.Value = m_stopFreq.DefaultValue;

            m_scaleType = new EnumParameter<ScaleTypeEnum>(true, null);
            m_scaleType.Key = EMINameStrings.ScaleType;
            m_scaleType.DefaultValue = ScaleTypeEnum.Log;
            m_scaleType.Value = m_scaleType.DefaultValue;

            _viewMenu = new EnumParameter<MonitorSpectrumViewMenu>(true, null);
            _viewMenu.Key = "ViewMenu";
            // default() yields the enum member whose value is zero, so the view menu starts at
            // that member.
            _viewMenu.DefaultValue = default(MonitorSpectrumViewMenu);
            _viewMenu.Value = _viewMenu.DefaultValue;
            _viewMenu.DefaultEnableState = true;
            // Enabled is seeded from DefaultEnableState the same way Value is seeded from
            // DefaultValue.
            _viewMenu.Enabled = _viewMenu.DefaultEnableState;
            _viewMenu.SaveRecallType = 22;
		}

        private void SetSCPIs()
        {
            // In SCPI notation the bracketed [:STATe] and [:SELect] parts are optional, so the
            // short and long forms reach the same parameter.
            SetScpiCommand((IParameter)m_expandMeters, ":DISPlay:MONitor:VIEW:EXPand:METer[:STATe]");
            SetScpiCommand((IParameter)m_freqScanGraphOn, ":DISPlay:MONitor:VIEW:FSCan[:STATe]");
            SetScpiCommand((IParameter)m_metersRBWLine, ":DISPlay:MONitor:RBWLines[:STATe]");
            SetScpiCommand((IParameter)_viewMenu, "DISPlay:MONitor:VIEW[:SELect]");
        }
    }
}
