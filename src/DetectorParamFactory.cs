using System;
using System.Collections.Generic;
using System.ComponentModel;
using Keysight.SA.Data;

using ScpiRecallParamList = System.Collections.Generic.List<System.String>;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Class to add dependencies for both the Auto and Function parameters of a measurement's detector
    /// and setting the measurement locals to the correct SCPI path.  Results in code simplification for
    /// each measurement using these detectors.
    /// </summary>
    [DesignerCategory("")]
    public class DetectorParamFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// The SCPI paths are bound once under measNode and again under measNodeAlias when one is
        /// given, so both nodes reach the same two parameters.
        /// </summary>
        public DetectorParamFactory(string measNode, string measNodeAlias = null)
            : base("DetectorParamFactory")
        {
            // Initialize all data objects.
            InitializeComponent();

            // Configure these new data objects.
            ConfigureComponent();


            // Tell each data object where to look for measurement state
            SetLocalMarkerScpiCommands(measNode);

            // A null alias skips the second registration. An empty string is not null, so it would
            // still register a path with an empty node.
            if (measNodeAlias != null)
            {
                SetLocalMarkerScpiCommands(measNodeAlias);
            }
        }

        //
        // Required method for Designer support
        //
        private void InitializeComponent()
        {
            this.m_detectorAutoState = new Keysight.SA.Data.BooleanParameter();
            //
            // detectorAutoState
            //
            ((Keysight.SA.Data.IScpiFactoryObject)(m_detectorAutoState)).CustomerVisible = true;
            ((Keysight.SA.Data.IParameter<bool>)(m_detectorAutoState)).DefaultValue = true;
            ((Keysight.SA.Data.IScpiFactoryObject)(m_detectorAutoState)).DisabledErrorMessage = "";
            ((Keysight.SA.Data.IDataObject)(m_detectorAutoState)).DisplayName = "";
            ((Keysight.SA.Data.IDataObject)(m_detectorAutoState)).FormatProvider = null;
            ((Keysight.SA.Data.IParameter)(m_detectorAutoState)).FormattedValue = "On";
            ((Keysight.SA.Data.ISetting)(m_detectorAutoState)).Key = "m_detectorAutoState";
            ((Keysight.SA.Data.ISetting)(m_detectorAutoState)).SaveRecallType = Keysight.SA.Data.SaveRecallType_FlagsEx.Setup;
            _scpiExtender.SetScpiCommand(m_detectorAutoState, null);
            _scpiExtender.SetScpiQuery(m_detectorAutoState, null);
            ((Keysight.SA.Data.IParameter<bool>)(m_detectorAutoState)).Value = true;
            ((Keysight.SA.Data.IWrapAround)(m_detectorAutoState)).WrapAround = true;
        }

        private Keysight.SA.Data.IBooleanParameter m_detectorAutoState;

        /// <summary>
        /// This must run after InitializeComponent, because it re-keys m_detectorAutoState and
        /// creates m_detectorSelection. SetLocalMarkerScpiCommands depends on both.
        /// </summary>
        private void ConfigureComponent()
        {
            // 
            // m_detectorAutoState: programmatically set the friendly name so that users can add this object by name with the function:
            // this.AddDataObjects("Detector Auto");
            // 
            ((Keysight.SA.Data.ISetting)(m_detectorAutoState)).Key = "Detector Auto";
            ((Keysight.SA.Data.ISetting)(m_detectorAutoState)).SaveRecallType = SaveRecallType_FlagsEx.Setup;


            //
            // m_detectorSelection            
            //
            m_detectorSelection = new EnumParameter<BriroDor.Types.Detector>(true);
            ((Keysight.SA.Data.IScpiFactoryObject)(m_detectorSelection)).CustomerVisible = true;
            ((Keysight.SA.Data.IDataObject)(m_detectorSelection)).DefaultValue = BriroDor.Types.Detector.RmsVideo;
            ((Keysight.SA.Data.IScpiFactoryObject)(m_detectorSelection)).DisabledErrorMessage = "";
            ((Keysight.SA.Data.IDataObject)(m_detectorSelection)).FormatProvider = null;
            ((Keysight.SA.Data.ISetting)(m_detectorSelection)).Key = "Detector";
            ((Keysight.SA.Data.ISetting)(m_detectorSelection)).SaveRecallType = Keysight.SA.Data.SaveRecallType_FlagsEx.Setup;
            ((Keysight.SA.Data.IDataObject)(m_detectorSelection)).Value = BriroDor.Types.Detector.RmsVideo;
        }

        private Keysight.SA.Data.IEnumParameter m_detectorSelection;

        /// <summary>
        /// Set the Scpi path for the current measurement at runtime
        /// </summary>
        /// <param name="scpiNode"></param>
        private void SetLocalMarkerScpiCommands(string scpiNode)
        {
            // For a node such as "ACP", this gives "[:SENSe]:ACP:DETector:AUTO" and
            // "[:SENSe]:ACP:DETector[:FUNCtion]".
            SetScpiCommand(m_detectorAutoState, "[:SENSe]:" + scpiNode + ":DETector:AUTO");
            SetScpiCommand(m_detectorSelection, "[:SENSe]:" + scpiNode + ":DETector[:FUNCtion]");
        }
    }
}
