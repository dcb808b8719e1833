/*
 * Builds the noise figure view and display parameters. Each one gets a key, a display name, a
 * default and current value, a save/recall type and, for some, a SCPI command. InitializeComponent
 * creates and fills every field except the seven show flags. ConfigureComponent then overwrites
 * part of that setup, so where both set a property the later value wins. The trace show flags are
 * built only when NoiseFigureFunctions.IsWpfPresentation() is true; otherwise those fields stay
 * null.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    #region SOURCE_STATE_FACTORY
    [System.ComponentModel.DesignerCategory("")]
    public class NoiseFigureViewDisplayParamStateFactory : StateFactoryBase
    {
        public NoiseFigureViewDisplayParamStateFactory()
            : base("NoiseFigureViewDisplayParamStateFactory")
        {
            // ConfigureComponent must run second, because it dereferences fields created here and
            // replaces keys, ranges and SCPI commands set here.
            InitializeComponent();
            ConfigureComponent();

            // Without WPF presentation the m_Show fields are never assigned, so any code reading
            // them must allow for null.
            if (NoiseFigureFunctions.IsWpfPresentation())
            {
                InitParametersForUxaDisplayPanel();
            }
        }

        #region WPF Only Part
        /// <summary>
        /// The setting corresponds to TraceCheckBox.  
        /// It has save/recall, affects lock and appears in hardkeys
        /// </summary>
        private void InitParametersForUxaDisplayPanel()
        {
            // Nfig and Gain start shown but disabled, since Enabled is copied from a
            // DefaultEnableState of false. The five flags below start hidden and leave Enabled at
            // the parameter's own default.
            m_ShowNfig = new BooleanParameter();
            m_ShowNfig.Key = NameStrings.ShowNfig;
            m_ShowNfig.CustomerVisible = true;
            m_ShowNfig.DefaultValue = true;
            m_ShowNfig.Value = true;
            m_ShowNfig.DefaultEnableState = false;
            m_ShowNfig.Enabled = m_ShowNfig.DefaultEnableState;
            m_ShowNfig.DisabledErrorMessage = "";
            m_ShowNfig.DisplayName = "Show Nfig";
            m_ShowNfig.SaveRecallType = SaveRecallTypes.PreferenceOnly;

            m_ShowGain = new BooleanParameter();
            m_ShowGain.Key = NameStrings.ShowGain;
            m_ShowGain.CustomerVisible = true;
            m_ShowGain.DefaultValue = true;
            m_ShowGain.Value = true;
            m_ShowGain.DefaultEnableState = false;
            m_ShowGain.Enabled = m_ShowGain.DefaultEnableState;
            m_ShowGain.DisabledErrorMessage = "";
            m_ShowGain.DisplayName = "Show Gain";
            m_ShowGain.SaveRecallType = SaveRecallTypes.PreferenceOnly;

            m_ShowNfac = new BooleanParameter();
            m_ShowNfac.Key = NameStrings.ShowNFac;
            m_ShowNfac.CustomerVisible = true;       // Custom UI knob
            m_ShowNfac.DefaultValue = false;
            m_ShowNfac.Value = false;
            m_ShowNfac.DisabledErrorMessage = "";
            m_ShowNfac.DisplayName = "Show Nfac";
            m_ShowNfac.SaveRecallType = SaveRecallTypes.PreferenceOnly;

            m_ShowTeff = new BooleanParameter();
            m_ShowTeff.Key = NameStrings.ShowTeff;
            m_ShowTeff.CustomerVisible = true;       // Custom UI knob
            m_ShowTeff.DefaultValue = false;
            m_ShowTeff.Value = false;
            m_ShowTeff.DisabledErrorMessage = "";
            m_ShowTeff.DisplayName = "Show Teff";
            m_ShowTeff.SaveRecallType = SaveRecallTypes.PreferenceOnly;

            m_ShowYFac = new BooleanParameter();
            m_ShowYFac.Key = NameStrings.ShowYFac;
            m_ShowYFac.CustomerVisible = true;       // Custom UI knob
            m_ShowYFac.DefaultValue = false;
            m_ShowYFac.Value = false;
            m_ShowYFac.DisabledErrorMessage = "";
            m_ShowYFac.DisplayName = "Show YFac";
            m_ShowYFac.SaveRecallType = SaveRecallTypes.PreferenceOnly;

            m_ShowPHot = new BooleanParameter();
            m_ShowPHot.Key = NameStrings.ShowPHot;
            m_ShowPHot.CustomerVisible = true;       // Custom UI knob
            m_ShowPHot.DefaultValue = false;
            m_ShowPHot.Value = false;
            m_ShowPHot.DisabledErrorMessage = "";
            m_ShowPHot.DisplayName = "Show PHot";
            m_ShowPHot.SaveRecallType = SaveRecallTypes.PreferenceOnly;

            m_ShowPCold = new BooleanParameter();
            m_ShowPCold.Key = NameStrings.ShowPCold;
            m_ShowPCold.CustomerVisible = true;       // Custom UI knob
            m_ShowPCold.DefaultValue = false;
            m_ShowPCold.Value = false;
            m_ShowPCold.DisabledErrorMessage = "";
            m_ShowPCold.DisplayName = "Show PCold";
            m_ShowPCold.SaveRecallType = SaveRecallTypes.PreferenceOnly;
        }
        #endregion WPF Only Part

        #region member variables
        // display table
        private IIntParameter m_TablePosition;

        // display window
        private IIntParameter m_DisplayTablePosition;
        /// <summary>
        /// Layout and m_ViewType both default to Graph; Layout gets its SCPI command only in
        /// ConfigureComponent.
        /// </summary>
        private IEnumParameter m_Layout;
        private IBooleanParameter m_LayoutAuto;
        /// <summary>
        /// m_BwccOverlayedTraces mirrors this knob: it copies its save/recall type and, until
        /// ConfigureComponent, shares its key.
        /// </summary>
        private IOnOffParameter m_OverlayedTraces;
        private IEnumParameter m_BwccOverlayedTraces;
        private IBooleanParameter m_GraticuleState;

        // noise figure internal table editors
        private IBooleanParameter m_EnrTableEditorState;
        /// <summary>
        /// The three editor-state flags default to false and get no display name, visibility or
        /// save/recall type here.
        /// </summary>
        private IBooleanParameter m_FreqTableEditorState;
        private IBooleanParameter m_LossTableEditorState;

        // noise figure internal tables
        private IEnumParameter m_CurrentEnrTable;
        /// <summary>
        /// Both internal-table selections are hidden from the customer and kept as preferences; the
        /// ENR table defaults to Cal and loss compensation to Before.
        /// </summary>
        private IEnumParameter m_CurrentLossCompType;

        // noise figure table space
        private IEnumParameter m_BwccZoom;

        /// <summary>
        /// Both flags start false; RefTraceValid uses LocalAndPreset, while ResultsReady is
        /// PreferenceOnly.
        /// </summary>
        private IBooleanParameter m_RefTraceValid;
        private IBooleanParameter m_ResultsReady;

        // data display
        private IEnumParameter m_DataDisplay;

        // UXA Related
        private IBooleanParameter m_ShowNfig;
        private IBooleanParameter m_ShowGain;
        private IBooleanParameter m_ShowNfac;
        private IBooleanParameter m_ShowTeff;
        private IBooleanParameter m_ShowYFac;
        private IBooleanParameter m_ShowPHot;
        private IBooleanParameter m_ShowPCold;

        // Layout Related
        private IEnumParameter m_ViewType;

        #endregion

        #region methods
        /// <summary>
        /// Initialize the components
        /// </summary>
        private void InitializeComponent()
        {
            // set layout knobs
            m_Layout = new EnumParameter<NoiseFigureEnums.Layout>(true, null);
            m_LayoutAuto = new BooleanParameter();
            m_GraticuleState = new BooleanParameter();
            m_TablePosition = new IntParameter();
            m_DisplayTablePosition = new IntParameter();
            m_OverlayedTraces = new OnOffParameter();
            m_BwccOverlayedTraces = new EnumParameter<NoiseFigureEnums.BWCCOverlayedTraces>(true, null);   
            m_ViewType = new EnumParameter<NoiseFigureEnums.ViewType>(true, null);

            m_GraticuleState.CustomerVisible = true;
            m_GraticuleState.DefaultValue = true;
            m_GraticuleState.Value = true;
            m_GraticuleState.DisabledErrorMessage = "";
            m_GraticuleState.DisplayName = "Graticule State";
            m_GraticuleState.Key = "m_graticuleState";
            m_GraticuleState.SaveRecallType = SaveRecallTypes.PreferenceOnly;
            _scpiExtender.SetScpiAlias(m_GraticuleState, ":DISPlay[:NFIGure]:GRATicule[:STATe]", true, true);

            m_LayoutAuto.CustomerVisible = true;
            m_LayoutAuto.DefaultValue = true;
            m_LayoutAuto.Value = true;
            m_LayoutAuto.DisabledErrorMessage = "";
            m_LayoutAuto.DisplayName = "Layout Auto";
            m_LayoutAuto.Key = NameStrings.LayoutAuto;
            m_LayoutAuto.SaveRecallType = SaveRecallTypes.PreferenceOnly;
            SetScpiCommand(m_LayoutAuto, ":DISPlay[:NFIGure]:FORMat:AUTO", true, true);

            m_Layout.CustomerVisible = true;
            m_Layout.DefaultValue = NoiseFigureEnums.Layout.Graph;
            m_Layout.Value = NoiseFigureEnums.Layout.Graph;
            m_Layout.DisabledErrorMessage = "";
            m_Layout.DisplayName = NameStrings.Layout;
            m_Layout.FormattedValue = "Graph";
            m_Layout.Key = NameStrings.Layout;
            m_Layout.SaveRecallType = SaveRecallTypes.PreferenceOnly;
            _scpiExtender.SetScpiCommand(m_Layout, null);
            _scpiExtender.SetScpiQuery(m_Layout, null);

            // set display table knobs
            m_TablePosition.CustomerVisible = true;
            m_TablePosition.DefaultValue = 1;
            m_TablePosition.Value = 1;
            m_TablePosition.DisabledErrorMessage = "";
            m_TablePosition.DisplayName = NoiseFigureResources.TablePosition;
            m_TablePosition.DynamicMax = null;
            m_TablePosition.DynamicMin = null;
            m_TablePosition.EntryQuantizer = null;
            m_TablePosition.FormattedValue = "1";
            m_TablePosition.Key = NameStrings.TablePosition;
            m_TablePosition.MaxValue = 501;
            m_TablePosition.MinValue = 0;
            m_TablePosition.SaveRecallType = SaveRecallTypes.LocalAndNoPreset;
            _scpiExtender.SetScpiCommand(m_TablePosition, null);
            _scpiExtender.SetScpiQuery(m_TablePosition, null);

            // set display table knobs
            m_DisplayTablePosition.CustomerVisible = true;
            m_DisplayTablePosition.DefaultValue = 1;
            m_DisplayTablePosition.Value = 1;
            m_DisplayTablePosition.DisabledErrorMessage = "";
            m_DisplayTablePosition.DisplayName = NoiseFigureResources.TablePosition;
            m_DisplayTablePosition.DynamicMax = null;
            m_DisplayTablePosition.DynamicMin = null;
            m_DisplayTablePosition.EntryQuantizer = null;
            m_DisplayTablePosition.FormattedValue = "1";
            m_DisplayTablePosition.Key = NameStrings.DisplayTablePosition;
            m_DisplayTablePosition.MaxValue = 501; 
            m_DisplayTablePosition.MinValue = 1;
            m_DisplayTablePosition.SaveRecallType = SaveRecallTypes.NoSaveRecall;
            _scpiExtender.SetScpiCommand(m_DisplayTablePosition, null);
            _scpiExtender.SetScpiQuery(m_DisplayTablePosition, null);


            // set overlaid traces knobs
            m_OverlayedTraces.CustomerVisible = true;
            m_OverlayedTraces.DefaultValue = OnOffValue.OnOff_On;
            m_OverlayedTraces.Value = OnOffValue.OnOff_On;
            m_OverlayedTraces.DisabledErrorMessage = "";
            m_OverlayedTraces.DisplayName = NameStrings.OverlayedTraces;
            m_OverlayedTraces.Key = NameStrings.OverlayedTraces;
            m_OverlayedTraces.SaveRecallType = SaveRecallTypes.PreferenceOnly;
            _scpiExtender.SetScpiCommand(m_OverlayedTraces, null);
            _scpiExtender.SetScpiQuery(m_OverlayedTraces, null);

            // set Bwcc Overlaid Traces knobs
            m_BwccOverlayedTraces.CustomerVisible = true;
            m_BwccOverlayedTraces.DefaultValue = NoiseFigureEnums.BWCCOverlayedTraces.Split;
            m_BwccOverlayedTraces.Value = m_BwccOverlayedTraces.DefaultValue;
            m_BwccOverlayedTraces.DisabledErrorMessage = "";
            // The name above is apparently quite important to Presets else they don't update    
            // because this knob Key is the same than OverlayedTraces but has a different name, the creation procedure catches the OverlayedTraces parameter's name!!
            m_BwccOverlayedTraces.DisplayName = NameStrings.BWCC_overlayedTraces;
            m_BwccOverlayedTraces.Key = NameStrings.OverlayedTraces;
            m_BwccOverlayedTraces.SaveRecallType = m_OverlayedTraces.SaveRecallType;         // Overlaid traces is preferences
            _scpiExtender.SetScpiCommand(m_BwccOverlayedTraces, null);
            _scpiExtender.SetScpiQuery(m_BwccOverlayedTraces, null);

            // set noise figure table editor knobs
            m_EnrTableEditorState = new BooleanParameter();
            m_EnrTableEditorState.Key = NameStrings.NFEnrTableEditorState;
            m_EnrTableEditorState.DefaultValue = false;
            m_EnrTableEditorState.Value = false;

            m_FreqTableEditorState = new BooleanParameter();
            m_FreqTableEditorState.Key = NameStrings.NFFreqTableEditorState;
            m_FreqTableEditorState.DefaultValue = false;
            m_FreqTableEditorState.Value = false;

            m_LossTableEditorState = new BooleanParameter();
            m_LossTableEditorState.Key = NameStrings.NFLossTableEditorState;
            m_LossTableEditorState.DefaultValue = false;
            m_LossTableEditorState.Value = false;

            // set internal tables knobs
            m_CurrentEnrTable = new EnumParameter<NoiseFigureEnums.ENRTables>(true, null);
            m_CurrentEnrTable.CustomerVisible = false;
            m_CurrentEnrTable.DefaultValue = NoiseFigureEnums.ENRTables.Cal;
            m_CurrentEnrTable.DisabledErrorMessage = "";
            m_CurrentEnrTable.Enabled = true;
            m_CurrentEnrTable.Key = "CurrentENRTable";
            m_CurrentEnrTable.SaveRecallType = SaveRecallTypes.PreferenceOnly; ;
            m_CurrentEnrTable.Value = m_CurrentEnrTable.DefaultValue;

            m_CurrentLossCompType = new EnumParameter<NoiseFigureEnums.LossCompType>(true, null);
            m_CurrentLossCompType.CustomerVisible = false;
            m_CurrentLossCompType.DefaultValue = NoiseFigureEnums.LossCompType.Before;
            m_CurrentLossCompType.DisabledErrorMessage = "";
            m_CurrentLossCompType.Enabled = true;
            m_CurrentLossCompType.Key = "CurrentLossCompType";
            m_CurrentLossCompType.SaveRecallType = SaveRecallTypes.PreferenceOnly;
            m_CurrentLossCompType.Value = m_CurrentLossCompType.DefaultValue;

            // set bwcc table space knobs
            m_BwccZoom = new EnumParameter<NoiseFigureEnums.BWCCZoomEnum>(true, null);
            m_BwccZoom.CustomerVisible = true;
            m_BwccZoom.DefaultValue = NoiseFigureEnums.BWCCZoomEnum.OFF;
            m_BwccZoom.DisabledErrorMessage = "";
            m_BwccZoom.DisplayName = "Zoom";
            m_BwccZoom.Enabled = true;
            m_BwccZoom.Key = NameStrings.BWCC_Zoom;
            m_BwccZoom.SaveRecallType = SaveRecallTypes.PreferenceOnly;
            m_BwccZoom.Value = NoiseFigureEnums.BWCCZoomEnum.OFF;
            SetScpiCommand(m_BwccZoom, ":DISPlay[:NFIGure]:ZOOM:WINDow", true, true);

            // set ref trace valid knobs
            m_RefTraceValid = new BooleanParameter();
            m_RefTraceValid.CustomerVisible = true;
            m_RefTraceValid.DefaultValue = false;
            m_RefTraceValid.Value = false;
            m_RefTraceValid.DisabledErrorMessage = "";
            m_RefTraceValid.Key = NameStrings.RefTraceValid;
            m_RefTraceValid.SaveRecallType = SaveRecallTypes.LocalAndPreset;

            // set results ready knobs
            m_ResultsReady = new BooleanParameter();
            m_ResultsReady.CustomerVisible = true;
            m_ResultsReady.DefaultValue = false;
            m_ResultsReady.Value = false;
            m_ResultsReady.DisabledErrorMessage = "";
            m_ResultsReady.Key = NameStrings.ResultsReady;
            m_ResultsReady.SaveRecallType = SaveRecallTypes.PreferenceOnly;

            // set data display knobs
            m_DataDisplay = new EnumParameter<NoiseFigureEnums.DataDisplay>(true, null);
            m_DataDisplay.CustomerVisible = true;
            m_DataDisplay.DefaultValue = NoiseFigureEnums.DataDisplay.Trace;
            m_DataDisplay.Value = NoiseFigureEnums.DataDisplay.Trace;
            m_DataDisplay.DisabledErrorMessage = "";
            m_DataDisplay.DisplayName = "Data Display";
            m_DataDisplay.Key = NameStrings.DataDisplay;
            m_DataDisplay.SaveRecallType = SaveRecallTypes.NoSaveRecall;
            m_DataDisplay.Members[NoiseFigureEnums.DataDisplay.Memory].DefaultEnableState = false;
            m_DataDisplay.Members[NoiseFigureEnums.DataDisplay.TraceMemory].DefaultEnableState = false;
            m_DataDisplay.Members[NoiseFigureEnums.DataDisplay.Memory].Enabled = false;
            m_DataDisplay.Members[NoiseFigureEnums.DataDisplay.TraceMemory].Enabled = false;
            m_DataDisplay.Members[NoiseFigureEnums.DataDisplay.Memory].DisabledErrorMessage = SoftpanelResources.UnavailableUnlessTraceToMemClicked;
            m_DataDisplay.Members[NoiseFigureEnums.DataDisplay.TraceMemory].DisabledErrorMessage = SoftpanelResources.UnavailableUnlessTraceToMemClicked;

            m_ViewType.CustomerVisible = true;
            m_ViewType.DefaultValue = NoiseFigureEnums.ViewType.Graph;
            m_ViewType.Value = NoiseFigureEnums.ViewType.Graph;
            m_ViewType.DisabledErrorMessage = "";
            m_ViewType.FormattedValue = "Graph";
            m_ViewType.Key = "ViewType";
            m_ViewType.SaveRecallType = SaveRecallTypes.PreferenceOnly;
        }

        /// <summary>
        /// Configures components
        /// </summary>
        private void ConfigureComponent()
        {
            // Replaces the key "m_graticuleState" given in InitializeComponent; the SCPI alias was
            // registered before this rename.
            m_GraticuleState.Key = "GraticuleState";
            m_GraticuleState.SaveRecallType = SaveRecallTypes.PreferenceOnly;
            
            m_Layout.Key = NameStrings.Layout;
            m_Layout.DisplayName = NameStrings.Layout;
            m_Layout.SaveRecallType = SaveRecallTypes.PreferenceOnly;
            // InitializeComponent set Layout's SCPI command and query to null; this registers
            // ":DISPlay[:NFIGure]:FORMat" in their place.
            SetScpiCommand(m_Layout, ":DISPlay[:NFIGure]:FORMat", true, true);

            m_TablePosition.Key = NameStrings.TablePosition;
            // Narrows the range set earlier from 0..501 to 1..11. The default and value of 1 fit
            // both ranges, but any value above 11 would now fall outside.
            m_TablePosition.MinValue = 1;
            m_TablePosition.MaxValue = 11;

            m_TablePosition.SaveRecallType = SaveRecallTypes.LocalAndNoPreset; 

            m_TablePosition.RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1e-05);

            m_OverlayedTraces.Key = NameStrings.OverlayedTraces;
            // Overrides the NameStrings.OverlayedTraces display name set in InitializeComponent.
            m_OverlayedTraces.DisplayName = "Overlaid Traces";
            m_OverlayedTraces.SaveRecallType = SaveRecallTypes.PreferenceOnly;

            // Replaces the null SCPI command and query registered for this knob in
            // InitializeComponent.
            SetScpiCommand(m_OverlayedTraces, ":DISPlay[:NFIGure]:TRACe:COMBined[:STATe]", true, true);

            // Until here this knob shares NameStrings.OverlayedTraces as its key with
            // m_OverlayedTraces. It now gets its own key, which also matches its display name.
            m_BwccOverlayedTraces.Key = NameStrings.BWCC_overlayedTraces;
            m_BwccOverlayedTraces.DisplayName = NameStrings.BWCC_overlayedTraces;
        }
        #endregion
    }
    #endregion
}
