/*
 * Builds the two Boolean parameters behind the ACP bar-graph view. InitializeComponent creates
 * them with default settings. ConfigureComponent then gives them their final keys, save/recall
 * types and SCPI command paths.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;

using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Dedicated StateFactory class to associate the parameters of the Bar Graph, which are
    /// associated with the rest of Acpr, with the general state.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class AcprViewDetectorParamStateFactory : global::BriroDor.Application.StateFactoryBase
    {

        /// <summary>
        /// Bar-graph parameter keyed AcpBarGraph, driven by the display SCPI commands.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_barGraph;

        /// <summary>
        /// Companion flag keyed AcpStoredBarGraphState; it has no SCPI command.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_storedBarGraphState;

        public AcprViewDetectorParamStateFactory() : 
                base("AcprViewDetectorParamStateFactory")
        {
            InitializeComponent();

            // This must follow InitializeComponent, because it overwrites the keys and save/recall
            // types set there.
            ConfigureComponent();
        }
		
        private void InitializeComponent()
        {
            this.m_barGraph = new Keysight.SA.Data.BooleanParameter();
            this.m_storedBarGraphState = new Keysight.SA.Data.BooleanParameter();
            // 
            // m_barGraph
            // 
            this.m_barGraph.CustomerVisible = true;
            this.m_barGraph.DefaultValue = true;
            this.m_barGraph.DisabledErrorMessage = "";
            this.m_barGraph.DisplayName = "";
            this.m_barGraph.FormatProvider = null;
            this.m_barGraph.FormattedValue = "On";
            this.m_barGraph.Key = "m_barGraph";
            this.m_barGraph.SaveRecallType = Keysight.SA.Data.ParameterSaveRecallType.PresetState;
            this._scpiExtender.SetScpiCommand(this.m_barGraph, null);
            this._scpiExtender.SetScpiQuery(this.m_barGraph, null);
            this.m_barGraph.Value = true;
            this.m_barGraph.WrapAround = true;
            // 
            // m_storedBarGraphState
            // 
            this.m_storedBarGraphState.CustomerVisible = true;
            this.m_storedBarGraphState.DefaultValue = true;
            this.m_storedBarGraphState.DisabledErrorMessage = "";
            this.m_storedBarGraphState.DisplayName = "";
            this.m_storedBarGraphState.FormatProvider = null;
            this.m_storedBarGraphState.FormattedValue = "On";
            this.m_storedBarGraphState.Key = "m_displayBarGraph";
            this.m_storedBarGraphState.SaveRecallType = Keysight.SA.Data.ParameterSaveRecallType.True;
            this._scpiExtender.SetScpiCommand(this.m_storedBarGraphState, null);
            this._scpiExtender.SetScpiQuery(this.m_storedBarGraphState, null);
            this.m_storedBarGraphState.Value = true;
            this.m_storedBarGraphState.WrapAround = true;
        }

        private void ConfigureComponent()
        {
            m_barGraph.Key = "AcpBarGraph";
            m_barGraph.SaveRecallType = ParameterSaveRecallType.PresetState;
            // The same parameter is given two SCPI command paths in turn, one with VIEW1 and one
            // without.
            SetScpiCommand(m_barGraph, ":DISPlay:ACPower:VIEW1:WINDow:BGRaph");
            SetScpiCommand(m_barGraph, ":DISPlay:ACPower:WINDow:BGRaph");
            m_storedBarGraphState.Key = "AcpStoredBarGraphState";
            m_storedBarGraphState.SaveRecallType = ParameterSaveRecallType.True;
        }
    }
}
