/*
 * Builds the measurement's display-view state: the constructor defines seven parameters and then
 * calls Initialize. The parameters are view selection, Y reference value, scale per division,
 * reference position, Y coupling flag, max hold and min hold. Each gets a key, default value and
 * ViewData save/recall type, and is bound through SetScpiCommand to a command path under one
 * shared display node. The reference value's knob and step providers read the data dictionary
 * under the scale-per-division key, so the reference value's stepping is tied to that parameter.
 */
using System.Collections.Generic;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog; 
using BriroDor.Types;
using System.ComponentModel;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    [DesignerCategory("")]
    class FlexCapDisplayStateFactory : StateFactoryBase
    {
        private IEnumParameter m_viewSelect;

        private IAmplitudeParameter m_refValue;

        private IRelativeAmplitudeParameter m_scaleDiv;

        private IEnumParameter m_refPosition;

        private IBooleanParameter m_autoScaling;

        /// <summary>
        /// Without an access modifier this field is private by C# default, like the fields above.
        /// </summary>
        IBooleanParameter m_MaxHoldState;

        IBooleanParameter m_MinHoldState;

        /// <summary>
        /// Fields must be created by DefineDataObjects before Initialize runs, since Initialize is
        /// the later step of construction.
        /// </summary>
        public FlexCapDisplayStateFactory(IDataDictionary data)
            : base("DisplayStateFactory")
        {
            DefineDataObjects(data);
            Initialize();
        }

        private void DefineDataObjects(IDataDictionary data)
        {
            // Every command below starts with this prefix plus ":VIEW1", so changing it moves all
            // seven parameters' SCPI paths together.
            string Node = ":DISPlay:LSEQuencer";


            m_viewSelect = new EnumParameter<FlexCapViewSelect>(true, null);           
            m_viewSelect.Key = "List Seq View Select";
            // Value is copied from DefaultValue on the next line, so the view starts at RESULT.
            m_viewSelect.DefaultValue = FlexCapViewSelect.RESULT;
            m_viewSelect.Value = m_viewSelect.DefaultValue;
            m_viewSelect.SaveRecallType = SaveRecallType.ViewData;
            // In SCPI notation the bracketed "[:SELect]" node is optional, so the command is
            // accepted with or without it.
            SetScpiCommand(m_viewSelect, Node + ":VIEW1" + "[:SELect]");  


            m_refValue = new AmplitudeParameter();
            m_refValue.CustomerVisible = true;
            m_refValue.DefaultValue = 10.0;
            m_refValue.DisabledErrorMessage = "";
            m_refValue.DisplayName = SoftpanelResources.RefValue;
            m_refValue.DynamicMax = null;
            m_refValue.DynamicMin = null;
            m_refValue.EntryQuantizer = null;
            // FormattedValue is hard-coded to match Value 10.0 at three decimals; if the default
            // changes, this text should be updated with it.
            m_refValue.FormatString = "{0:A5}dBm";
            m_refValue.FormattedValue = "10.000 dBm";
            m_refValue.InternalUnit = AntennaAmplitudeUnit.dBm;
            // The accepted range is -250 to 250 in the internal dBm unit, with NaN rejected.
            m_refValue.MaxValue = 250.0;
            m_refValue.MinValue = -250.0;
            m_refValue.NanAllowed = false;
            m_refValue.Value = 10.0;
            m_refValue.Accuracy = AccuracyFactory.Fixed(2);
            m_refValue.AmplitudeUnit = new AmplitudeUnitParameter(null);
            m_refValue.AmplitudeUnit.DefaultValue = AntennaAmplitudeUnit.dBm;
            m_refValue.AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
            m_refValue.Impedance = new ImpedanceParameter();
            m_refValue.Key = "YRefValue";
            // The "YScalePerDiv" string matches the key given to m_scaleDiv below, so the two must
            // change together for these providers to find it.
            m_refValue.RpgProvider = new RefValueRpgProvider(data, "YScalePerDiv");
            m_refValue.StepProvider = new RefValueStepProvider(data, "YScalePerDiv");
            m_refValue.SaveRecallType = SaveRecallType.ViewData;
            SetScpiCommand(m_refValue, Node + ":VIEW1" + ":WINDow" + ":TRACe" + ":Y" + "[:SCALe]" + ":RLEVel");


            m_scaleDiv = new RelativeAmplitudeParameter();
            m_scaleDiv.CustomerVisible = true;
            m_scaleDiv.DefaultValue = 10.0;
            m_scaleDiv.DisabledErrorMessage = "";
            m_scaleDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_scaleDiv.DynamicMax = null;
            m_scaleDiv.DynamicMin = null;
            m_scaleDiv.EntryQuantizer = null;
            m_scaleDiv.FormatString = "{0:A5}dB";
            m_scaleDiv.FormattedValue = "10.000 dB";
            // Scale per division accepts 0.1 to 20 dB and defaults to 10 dB, with one fixed
            // decimal of accuracy.
            m_scaleDiv.MaxValue = 20;
            m_scaleDiv.MinValue = 0.1;
            m_scaleDiv.NanAllowed = false;
            m_scaleDiv.Value = 10.0;
            m_scaleDiv.Accuracy = AccuracyFactory.Fixed(1);
            m_scaleDiv.Key = "YScalePerDiv";
            m_scaleDiv.RpgProvider = new LinearSequenceProvider(1);
            m_scaleDiv.StepProvider = new ThreePPDStepProvider();
            m_scaleDiv.SaveRecallType = SaveRecallType.ViewData;
            SetScpiCommand(m_scaleDiv, Node + ":VIEW1" + ":WINDow" + ":TRACe" + ":Y" + "[:SCALe]" + ":PDIVision");


            // Value is set directly to Top rather than copied from DefaultValue, so both lines
            // must agree if the default changes.
            m_refPosition = new EnumParameter<YRefPosition>(true, null);
            m_refPosition.CustomerVisible = true;
            m_refPosition.DefaultValue = YRefPosition.Top;
            m_refPosition.DisabledErrorMessage = "";
            m_refPosition.FormatProvider = null;
            m_refPosition.Key = "YRefPosition";
            m_refPosition.SaveRecallType = SaveRecallType.ViewData;
            m_refPosition.Value = YRefPosition.Top;
            // With WrapAround on, stepping past the last position returns to the first.
            m_refPosition.WrapAround = true;
            SetScpiCommand(m_refPosition, Node + ":VIEW1" + ":WINDow" + ":TRACe" + ":Y" + "[:SCALe]" + ":RPOSition");


            m_autoScaling = new BooleanParameter();
            m_autoScaling.CustomerVisible = true;
            m_autoScaling.DefaultValue = true;
            m_autoScaling.DisabledErrorMessage = "";
            m_autoScaling.DisplayName = "";
            m_autoScaling.FormatProvider = null;
            // "On" mirrors the default Value of true set on the next line.
            m_autoScaling.FormattedValue = "On";
            m_autoScaling.Value = true;
            m_autoScaling.WrapAround = true;
            m_autoScaling.Key = "RF Env YAutoScaling";
            m_autoScaling.SaveRecallType = SaveRecallType.ViewData;
            SetScpiCommand(m_autoScaling, Node + ":VIEW1" + ":WINDow" + ":TRACe" + ":Y" + "[:SCALe]" + ":COUPle");

            // Unlike the parameters above, CustomerVisible is not set here, and Value is copied
            // from DefaultValue only after the SCPI command is bound.
            m_MaxHoldState = new BooleanParameter();
            m_MaxHoldState.DefaultValue = false;
            m_MaxHoldState.DisplayName = "MaxHoldState";
            m_MaxHoldState.Key = "RF Env MaxHoldState";
            m_MaxHoldState.SaveRecallType = SaveRecallType.ViewData;
            SetScpiCommand(m_MaxHoldState, Node + ":VIEW1" + ":WINDow" + ":TRACe" + ":MAXHold" + "[:STATe]");
            m_MaxHoldState.Value = m_MaxHoldState.DefaultValue;

            // Mirrors the max hold parameter, with only the key, display name and ":MINHold" node
            // differing.
            m_MinHoldState = new BooleanParameter();
            m_MinHoldState.DefaultValue = false;
            m_MinHoldState.DisplayName = "MinHoldState";
            m_MinHoldState.Key = "RF Env MinHoldState";
            m_MinHoldState.SaveRecallType = SaveRecallType.ViewData;
            SetScpiCommand(m_MinHoldState, Node + ":VIEW1" + ":WINDow" + ":TRACe" + ":MINHold" + "[:STATe]");
            m_MinHoldState.Value = m_MinHoldState.DefaultValue;
        }
        /// <summary>
        /// Called by the constructor after every parameter is defined; its body is empty.
        /// </summary>
        private void Initialize()
        {
        }
        protected void SetupScpiCommand(string node)
        {
        }
    }
}
