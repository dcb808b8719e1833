/*
 * Sets up the amplitude settings for the NR5G EVM measurement: an on/off state for the internal
 * preamp and the preamp band. Both are saved and recalled as required measurement settings. Each
 * is tied to its SCPI command only when IoUtils reports the internal preamp hardware as available.
 */
using Keysight.SA.Data;
using BriroDor.Types;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.Measurements.NR5GEvm
{
   public class AmplitudeStateFactory : StateFactoryBase
   {      
      /// <summary>
      /// Internal preamp on/off setting, created in the constructor with Off as its starting value.
      /// </summary>
      private IBooleanParameter _internalPreampState;
      private IEnumParameter _internalPreampBand;
      public AmplitudeStateFactory()
         : base("AmplitudeStateFactory")
      {
         // Value false and FormattedValue "Off" are set together so the shown text matches the
         // starting state; the disabled error message comes from the shared resource catalog.
         _internalPreampState = new BooleanParameter
         {
            CustomerVisible = true,
            DisplayName = "",
            FormatProvider = null,
            FormattedValue = "Off",
            Value = false,
            WrapAround = true,
            Key = "Internal Preamp",
            DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.PreampDisabledError),
            SaveRecallType = SettingAttribute.SaveRecallType.MeasSettingRequired
         };

         // Without the preamp hardware, the parameter still exists but gets no SCPI command.
         if (IoUtils.InternalPreampAvailable) { this.SetScpiCommand(_internalPreampState, ScpiStrings.SensPowRfGainStat); }

          // Band selection starts at PreampBand.Full for both the default and the current value,
          // with "Full" as its display text.
          _internalPreampBand = new EnumParameter<PreampBand>(true)
         {
            CustomerVisible = true,
            DefaultValue = PreampBand.Full,
            DisabledErrorMessage = "",
            FormatProvider = null,
            FormattedValue = "Full",
            Key = "Internal Preamp Band",
            SaveRecallType = SettingAttribute.SaveRecallType.MeasSettingRequired,
            Value = PreampBand.Full,
            WrapAround = true
         };
         // only allow scpi commands under supported conditions (HW capability)
         if (IoUtils.InternalPreampAvailable) { this.SetScpiCommand(_internalPreampBand, ScpiStrings.SensPowRfGainBand); }
      }
   }


  

}
