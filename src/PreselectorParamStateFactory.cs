/*
 * Adds preselector-related parameters to a state factory, each only when the given dictionary does
 * not already hold its key, so existing instances are left alone. Preselector Adjust is a saved
 * frequency offset limited to ±500 MHz; ImageProtect and ImageProtectState govern software
 * preselection and are enabled only when the measurement config supports it and the second RF
 * input check passes. IsBandZero, OnlyInHyraxBand and IsHyraxBand are unsaved flags. SCPI commands
 * are attached only when IoUtils.PreselScpiAvailable is set or software preselection is supported.
 */
using System;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Xsa.Measurement.Core;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// State factory for parameters related to the preselector.
    /// </summary>
    public class PreselectorParamStateFactory : StateFactoryBase
    {
        const int PreselAdjRpgRate = 160;
        public PreselectorParamStateFactory(IDataDictionary dictionary) : base("PreselectorParamStateFactory")
        {
            var supportsSwPreselection = dictionary.SafeGet<IMeasConfig>("MeasConfig").Support_SW_Preselection;
            // Support alone chooses the disabled message below: supported but failing the input
            // check gives FeatureLicensedForOneInput, unsupported gives FeatureNotLicensed.
            var isSwPreselectionEnabled = supportsSwPreselection
                                             && InputOutputUtility.IsRfInput2AvailableSupportedByMeas(dictionary);

            if (!dictionary.Contains("Preselector Adjust"))
            {
                // Starts at 0 Hz, meaning no offset, and moves in 500 kHz steps;
                // CommonPreselectorCenter writes its measured adjustment here.
                var preselAdj = new FrequencyParameter
                {
                    FormatString = "{0:A9}Hz",
                    Key = "Preselector Adjust",
                    DisplayNameGetMethod = () => BriroDor.Application.ResourceCatalog.SoftpanelResources.PreselAdjust,
                    MaxValue = 5e+8,
                    MinValue = -5e+8,
                    Accuracy = AccuracyFactory.Fixed(-5),
                    StepProvider = new LinearSequenceProvider(500000),
                    RpgProvider = new LinearSequenceProvider(500000),
                    RpgTicksPerRevolution = PreselAdjRpgRate,
                    DefaultValue = 0.0,
                    Value = 0,
                    SaveRecallType = SaveRecallType.Saved,
                    DisabledErrorMessage = ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.NotAvailableInCurrentMode),
                };
                Add(preselAdj); 

                // SCPI commands
                if (IoUtils.PreselScpiAvailable)
                {
                    // One primary SCPI form plus two aliases all reach the same parameter.
                    SetScpiCommand(preselAdj, "[:SENSe]:POWer[:RF]:PADJust");
                    SetScpiCommandAlias(preselAdj, "[:SENSe]:POWer[:RF]:MW:PADJust");
                    SetScpiCommandAlias(preselAdj, "[:SENSe]:POWer[:RF]:MMW:PADJust");
                }
            }

            // Not saved, so a recall leaves it at its current value; it starts true.
            if (!dictionary.Contains("IsBandZero"))
            {
                var bandIsZero = new BooleanParameter
                {
                    Key = "IsBandZero",
                    DefaultValue = true,
                    Value = true,
                    SaveRecallType = SaveRecallType.NotSaved
                };
                Add(bandIsZero);
            }

            //keep this parameter before the ImageProtect parameter in the step generation
            //so this parameter will be executed before the ImageProtect command 
            //for preset and recall reset, SWP reset scpi is sent after the ImageProtect command
            SkipDataCollect = true;          
            // Both software-preselection parameters are created only when ImageProtect is absent,
            // so a dictionary already holding ImageProtect gets neither.
            if (!dictionary.Contains("ImageProtect"))
            {
                var swpreselect = new EnumParameter<SWPreselectionEnum>(true, null)
                {
                    Key = "ImageProtect",
                    DefaultValue = SWPreselectionEnum.Off,
                    Value = SWPreselectionEnum.Off,
                    Enabled = isSwPreselectionEnabled,
                    DefaultEnableState = isSwPreselectionEnabled,
                    DisabledErrorMessage = supportsSwPreselection
                                            ? ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.FeatureLicensedForOneInput)
                                            : ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.FeatureNotLicensed),
                };
                Add(swpreselect);
                
                // Its default equals the enable flag, so it starts true wherever software
                // preselection is available, while ImageProtect starts Off.
                var swpreselectState = new BooleanParameter
                {
                    Key = "ImageProtectState",
                    DefaultValue = isSwPreselectionEnabled,
                    Value = isSwPreselectionEnabled,
                    Enabled = isSwPreselectionEnabled,
                    DefaultEnableState = isSwPreselectionEnabled,
                    DisabledErrorMessage = supportsSwPreselection
                                            ? ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.FeatureLicensedForOneInput)
                                            : ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.FeatureNotLicensed),
                };
                Add(swpreselectState);

                // SCPI commands
                if (supportsSwPreselection)
                {
                    // SCPI is registered whenever the feature is supported, even when the input
                    // check disabled the parameters and they report the licensed-for-one-input
                    // message.
                    SetScpiCommand(swpreselect, ScpiStrings.SensPowRfSwPr, true, true);
                    SetScpiCommand(swpreselectState, ScpiStrings.SensPowRfSwPrState, true, true);
                } 
            }

            //a flag to indicate whether to only perform HYRAX preselector centering for this application.
            if (!dictionary.Contains("OnlyInHyraxBand"))
            {
                // Defaults to false, so centering is not restricted to the Hyrax band unless an
                // application sets it.
                var onlyInHyraxBand = new BooleanParameter
                {
                    Key = "OnlyInHyraxBand",
                    DefaultValue = false,
                    Value = false,
                    SaveRecallType = SaveRecallType.NotSaved
                };
                Add(onlyInHyraxBand);
            }

            //an internal flag, indicating if current MW frequency band is in HYRAX.
            //note, this indicator is valid only when "OnlyInHyraxBand" is true and in evaluation mode of Vector Signal and Analog demod
            if (!dictionary.Contains("IsHyraxBand"))
            {
                var isHyraxBand = new BooleanParameter
                {
                    Key = "IsHyraxBand",
                    DefaultValue = false,
                    Value = false,
                    SaveRecallType = SaveRecallType.NotSaved
                };
                Add(isHyraxBand);
            }
        }
    }
}
