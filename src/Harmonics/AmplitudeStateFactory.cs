using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.Harmonics
{
    /// <summary>
    /// Amplitude state for the harmonics measurement; adds the internal preamp and software
    /// preselection (image protect) parameters on top of the generated base.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class AmplitudeStateFactory : AmplitudeStateAuto
    {
        private IBooleanParameter _internalPreampState;
        private IEnumParameter _internalPreampBand;

        public AmplitudeStateFactory(IDataDictionary state)
            : base(state)
        {
            _internalPreampState = new BooleanParameter();
            _internalPreampState.Key = "Internal Preamp";
            SetScpiCommand(_internalPreampState, "[:SENSe]:POWer[:RF]:GAIN[:STATe]");

            _internalPreampBand = new EnumParameter<PreampBand>(true, null);
            _internalPreampBand.Key = "Internal Preamp Band";
            _internalPreampBand.Value = _internalPreampBand.DefaultValue = PreampBand.Low;
            SetScpiCommand(_internalPreampBand, "[:SENSe]:POWer[:RF]:GAIN:BAND");

            // Both image protect parameters are disabled and their SCPI commands left unregistered
            // when the configuration lacks software preselection support.
            bool isSwPreselectionSupported = state.SafeGet<IMeasConfig>("MeasConfig").Support_SW_Preselection;
            // The on/off state defaults to true only when preselection is supported and RF Input 2
            // is available to this measurement.
            bool imageProtectForRFInput2 = isSwPreselectionSupported && (InputOutputUtility.IsRfInput2AvailableSupportedByMeas(state));
            EnumParameter imageProtectParameter = new EnumParameter<SWPreselectionEnum>(true, null);
            imageProtectParameter.Key = "ImageProtect";
            imageProtectParameter.DefaultValue = SWPreselectionEnum.Off;
            imageProtectParameter.Value = imageProtectParameter.DefaultValue;
            imageProtectParameter.Enabled = isSwPreselectionSupported;
            imageProtectParameter.DefaultEnableState = isSwPreselectionSupported;
            imageProtectParameter.DisabledErrorMessage = Application.ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.sw_preselection_unsupported_due_to_hw);
            Add(imageProtectParameter);
            BooleanParameter imageProtectState = new BooleanParameter();
            imageProtectState.Key = "ImageProtectState";
            imageProtectState.DefaultValue = imageProtectForRFInput2;
            imageProtectState.Value = imageProtectForRFInput2;
            imageProtectState.Enabled = isSwPreselectionSupported;
            imageProtectState.DefaultEnableState = isSwPreselectionSupported;
            imageProtectState.DisabledErrorMessage = Application.ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.sw_preselection_unsupported_due_to_hw_state);
            Add(imageProtectState);
            //
            // ImageProtectState is temporarily saved and recalled by IO part for supporting RF Input 2
            //
            if (isSwPreselectionSupported)
            {
                // Registered only inside this branch, so the preselection commands exist only when
                // the hardware supports them.
                SetScpiCommand(imageProtectParameter, ScpiStrings.SensPowRfSwPr, true, true);
                SetScpiCommand(imageProtectState, ScpiStrings.SensPowRfSwPrState, true, true);
            }
        }
    }
}
