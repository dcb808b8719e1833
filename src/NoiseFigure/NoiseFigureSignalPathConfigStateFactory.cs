/*
 * Builds the parameter set that describes a noise figure signal path setup: the path choice, the
 * expected DUT figures, USB preamp and noise source models, four-entry attenuation and uncertainty
 * result lists, a four-entry on/off array, and a group of user-defined overrides. All of the work
 * happens in the constructor. It keeps the data dictionary it is given and reads the attenuation
 * step size from it to set up the user-defined attenuation. Every parameter except the DUT
 * bandwidth and the two result lists is marked customer-visible, and all of them are saved and
 * recalled as part of the state.
 */
using System;

using BriroDor.Application;
using BriroDor.Data;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using NoiseFigureEnums;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
   /// <summary>
   /// Summary description for NoiseFigureSignalPathConfigStateFactory.
   /// </summary>
   public class NoiseFigureSignalPathConfigStateFactory : StateFactoryBase
   {
      #region private fields
      IEnumParameter _signalPathConfig;
      IRelativeAmplitudeParameter _expectedDutNF;
      IRelativeAmplitudeParameter _expectedDutGain;
      IFrequencyParameter _dutBw;
      IDoubleParameter _dutInputMatch;
      IDoubleParameter _dutOutputMatch;
      IEnumParameter _usbPreampType;
      IEnumParameter _noiseSourceType;
      IBooleanParameterArray _signalPathOnOffList;
      IListParameter _attenResultList;
      IListParameter _uncertaintyResultList;
      IBooleanParameter _userDefinedSelected;
      IBooleanParameter _userDefinedUsbPa;
      IBooleanParameter _userDefinedIntPa;
      IRelativeAmplitudeParameter _userDefinedAtten;
      IDoubleParameter _userDefinedUncertainty;
      IBooleanParameter _canUseUsbPreamp;
      /// <summary>
      /// Kept from the constructor argument; its one use here is the attenuation step size lookup
      /// near the end of the constructor.
      /// </summary>
      IDataDictionary _data;
      #endregion
    
      #region constructor
      public NoiseFigureSignalPathConfigStateFactory(IDataDictionary data)
         : base("NoiseFigureSignalPathConfigStateFactory")
      {
         // Must be assigned before the attenuation step size lookup further down, which passes
         // this field rather than the argument.
         _data = data;
         #region Signal Path Config
         _signalPathConfig = new EnumParameter<NoiseFigureEnums.NfigSignalPath>(true, null);
         _signalPathConfig.CustomerVisible = true;
         _signalPathConfig.DisabledErrorMessage = "";
         _signalPathConfig.DisplayName = "Signal Path Config";
         _signalPathConfig.SaveRecallType = SaveRecallType.State;
         _signalPathConfig.Key = NameStrings.SignalPathConfig;
         // The path choice starts as Disable both by default and as its live value.
         _signalPathConfig.DefaultValue = NoiseFigureEnums.NfigSignalPath.Disable;
         _signalPathConfig.Value = NoiseFigureEnums.NfigSignalPath.Disable;
         #endregion

         #region Expected DUT NF
         _expectedDutNF = new RelativeAmplitudeParameter();
         _expectedDutNF.Accuracy = AccuracyFactory.Fixed(2);
         _expectedDutNF.Key = NameStrings.SignalPathConfigExpDutNF;
         _expectedDutNF.DisplayName = "Expected DUT NF";
         _expectedDutNF.CustomerVisible = true;
         _expectedDutNF.DisabledErrorMessage = "";
         // NaN is the default, and NanAllowed below permits it, so "no expectation entered" can be
         // stored. Any real value must stay within 0 to 100.
         _expectedDutNF.DefaultValue = double.NaN;
         _expectedDutNF.SaveRecallType = SaveRecallType.State;
         _expectedDutNF.NanAllowed = true;
         _expectedDutNF.MinValue = 0;
         _expectedDutNF.MaxValue = 100;
         _expectedDutNF.Value = _expectedDutNF.DefaultValue;
         // The formatted text is set on its own as "3.00", separate from the NaN value.
         _expectedDutNF.FormattedValue = (3.0).ToString("F2");
         // The knob moves in 0.01 steps and the step keys in 0.1 steps, so the knob gives the
         // finer adjustment.
         _expectedDutNF.RpgProvider = new LinearSequenceProvider(0.01);
         _expectedDutNF.StepProvider = new LinearSequenceProvider(0.1);
         #endregion

         #region Expected DUT Gain
         _expectedDutGain = new RelativeAmplitudeParameter();
         _expectedDutGain.Accuracy = AccuracyFactory.Fixed(2);
         _expectedDutGain.Key = NameStrings.SignalPathConfigExpDutGain;
         _expectedDutGain.DisplayName = "Expected DUT Gain";
         _expectedDutGain.CustomerVisible = true;
         _expectedDutGain.DisabledErrorMessage = "";
         _expectedDutGain.DefaultValue = double.NaN;
         _expectedDutGain.SaveRecallType = SaveRecallType.State;
         _expectedDutGain.NanAllowed = true;
         // Unlike the noise figure, gain may be negative, so the range is symmetric at -100 to
         // 100.
         _expectedDutGain.MinValue = -100;
         _expectedDutGain.MaxValue = 100;
         _expectedDutGain.Value = _expectedDutGain.DefaultValue;
         _expectedDutGain.FormattedValue = (3.0).ToString("F2");
         _expectedDutGain.RpgProvider = new LinearSequenceProvider(0.01);
         _expectedDutGain.StepProvider = new LinearSequenceProvider(0.1);
         #endregion

         #region DUT BW
         _dutBw = new FrequencyParameter();
         _dutBw.Key = NameStrings.SignalPathConfigDutBw;
         _dutBw.DefaultValue = double.NaN;
         _dutBw.DisplayName = "DUT BW";
         // The display pattern appends "Hz" to the formatted frequency, so the stored value is in
         // hertz.
         _dutBw.FormatString = "{0:A6}Hz";
         _dutBw.FormattedValue = "4.0000 MHz";
         _dutBw.NanAllowed = true;
         // The allowed range runs from 1 Hz up to 3.25E+11 Hz, and NaN is also accepted as an
         // unset bandwidth.
         _dutBw.MinValue = 1;
         _dutBw.MaxValue = 3.25E+11;
         _dutBw.Value = double.NaN;
         // Stepping and knob changes use the noise-figure span providers, not the fixed linear
         // steps used by the other numeric parameters.
         _dutBw.StepProvider = new NoiseFigureSpanStepProvider();
         _dutBw.RpgProvider = new NoiseFigureSpanRpgProvider();
         _dutBw.SaveRecallType = SaveRecallType.State;
         #endregion

         #region DUT Input Match
         _dutInputMatch = new DoubleParameter();
         _dutInputMatch.Accuracy = AccuracyFactory.Fixed(3);
         _dutInputMatch.Key = NameStrings.SignalPathConfigDutInMatch;
         _dutInputMatch.DisplayName = "DUT Input Match";
         _dutInputMatch.CustomerVisible = true;
         _dutInputMatch.DisabledErrorMessage = "";
         // Like the DUT NF and gain, the input match defaults to NaN and accepts values from -100
         // to 100, shown with three decimals.
         _dutInputMatch.DefaultValue = double.NaN;
         _dutInputMatch.SaveRecallType = SaveRecallType.State;
         _dutInputMatch.NanAllowed = true;
         _dutInputMatch.MinValue = -100;
         _dutInputMatch.MaxValue = 100;
         _dutInputMatch.Value = _dutInputMatch.DefaultValue;
         _dutInputMatch.FormatString = "{0:F3}";
         _dutInputMatch.FormattedValue = 1.500.ToString("F5");
         _dutInputMatch.RpgProvider = new LinearSequenceProvider(0.01);
         _dutInputMatch.StepProvider = new LinearSequenceProvider(0.1);
         #endregion

         #region DUT Out Match
         // This is set up exactly like the input match: NaN default, range -100 to 100,
         // three-decimal accuracy and the same step sizes.
         _dutOutputMatch = new DoubleParameter();
         _dutOutputMatch.Accuracy = AccuracyFactory.Fixed(3);
         _dutOutputMatch.Key = NameStrings.SignalPathConfigDutOutMatch;
         _dutOutputMatch.DisplayName = "DUT Output Match";
         _dutOutputMatch.CustomerVisible = true;
         _dutOutputMatch.DisabledErrorMessage = "";
         _dutOutputMatch.DefaultValue = double.NaN;
         _dutOutputMatch.SaveRecallType = SaveRecallType.State;
         _dutOutputMatch.NanAllowed = true;
         _dutOutputMatch.MinValue = -100;
         _dutOutputMatch.MaxValue = 100;
         _dutOutputMatch.Value = _dutOutputMatch.DefaultValue;
         _dutOutputMatch.FormatString = "{0:F3}";
         _dutOutputMatch.FormattedValue = 1.500.ToString("F5");
         _dutOutputMatch.RpgProvider = new LinearSequenceProvider(0.01);
         _dutOutputMatch.StepProvider = new LinearSequenceProvider(0.1);
         #endregion

         #region USB Preamp Type
         _usbPreampType = new EnumParameter<UsbPreampType>(true, null);
         _usbPreampType.CustomerVisible = true;
         _usbPreampType.DisabledErrorMessage = "";
         _usbPreampType.DisplayName = "Usb Preamp Type";
         _usbPreampType.SaveRecallType = SaveRecallType.State;
         _usbPreampType.Key = NameStrings.SignalPathConfigUsbPreamp;
         // Both the default and the starting value are the U7227C member of the preamp enum.
         _usbPreampType.DefaultValue = NoiseFigureEnums.UsbPreampType.U7227C;
         _usbPreampType.Value = NoiseFigureEnums.UsbPreampType.U7227C;
         #endregion

         #region Noise Source Type
         _noiseSourceType = new EnumParameter<NoiseSourceModel>(true, null);
         _noiseSourceType.CustomerVisible = true;
         _noiseSourceType.DisabledErrorMessage = "";
         _noiseSourceType.DisplayName = "Usb Preamp Type";
         _noiseSourceType.SaveRecallType = SaveRecallType.State;
         _noiseSourceType.Key = NameStrings.SignalPathConfigNoiseSource;
         // Both the default and the starting value are the Agilent_346A noise source model.
         _noiseSourceType.DefaultValue = NoiseSourceModel.Agilent_346A;
         _noiseSourceType.Value = NoiseSourceModel.Agilent_346A;
         #endregion

         //Setup element for the list parameters
         RelativeAmplitudeParameter relAmpElement = new RelativeAmplitudeParameter();
         // This one element definition is shared as the ElementType of both result lists below.
         // Entries default to 0 dB, are limited to 0 to 40 dB, do not allow NaN, and display as
         // whole decibels.
         relAmpElement.DefaultValue = 0.0;
         relAmpElement.FormatString = "{0:F0}dB";
         relAmpElement.FormattedValue = 0.ToString("F0") + " dB";
         relAmpElement.MaxValue = 40.0;
         relAmpElement.MinValue = 0.0;
         relAmpElement.NanAllowed = false;

         #region Atten Result List
         _attenResultList = new ListParameter();
         _attenResultList.Key = NameStrings.SignalPathConfigAttenResults;
         _attenResultList.ElementType = relAmpElement;
         // A new double[4] holds four zeros, so the list starts with four 0 dB entries, which fall
         // inside the element's 0 to 40 range.
         _attenResultList.DefaultValue = new ListValue(new double[4]);
         _attenResultList.Value = _attenResultList.DefaultValue;
         _attenResultList.SaveRecallType = SaveRecallType.State;
         #endregion

         #region Uncertainty Result List
         _uncertaintyResultList = new ListParameter();
         _uncertaintyResultList.Key = NameStrings.SignalPathConfigUncertaintyResults;
         _uncertaintyResultList.ElementType = relAmpElement;
         // The uncertainty list gets its own four-zero array, so its default does not share
         // storage with the attenuation list's default.
         _uncertaintyResultList.DefaultValue = new ListValue(new double[4]);
         _uncertaintyResultList.Value = _uncertaintyResultList.DefaultValue;
         _uncertaintyResultList.SaveRecallType = SaveRecallType.State;
         #endregion

         #region OnOffList
         _signalPathOnOffList = new BooleanParameterArray();
         _signalPathOnOffList.Key = NameStrings.SingalPathConfigOnOffList;
         _signalPathOnOffList.SaveRecallType = SaveRecallType.State;
         _signalPathOnOffList.DefaultValue = false;
         // Size is set before the loop, which then walks the array's entries and leaves each one
         // false and disabled, both now and by default.
         _signalPathOnOffList.Size = 4;
         foreach (IBooleanParameter signalPathOn in _signalPathOnOffList)
         {
            signalPathOn.DefaultEnableState = false;
            signalPathOn.DefaultValue = false;
            signalPathOn.Value = false;
            signalPathOn.Enabled = false;
         }
         #endregion

         #region User Defined Options
         // The user-defined switch starts off and disabled. Its default enable state is also
         // false, so it stays disabled until other code enables it.
         _userDefinedSelected = new BooleanParameter();
         _userDefinedSelected.CustomerVisible = true;
         _userDefinedSelected.DefaultValue = false;
         _userDefinedSelected.Key = NameStrings.UserDefinedOnOff;
         _userDefinedSelected.SaveRecallType = SaveRecallType.State;
         _userDefinedSelected.Value = false;
         _userDefinedSelected.DefaultEnableState = false;
         _userDefinedSelected.Enabled = false;

         _userDefinedUsbPa = new BooleanParameter();
         _userDefinedUsbPa.CustomerVisible = true;
         // The two user-defined preamp flags default to true but start disabled, like the
         // user-defined switch.
         _userDefinedUsbPa.DefaultValue = true;
         _userDefinedUsbPa.Key = NameStrings.UserDefinedUsbPA;
         _userDefinedUsbPa.SaveRecallType = SaveRecallType.State;
         _userDefinedUsbPa.Value = true;
         _userDefinedUsbPa.DefaultEnableState = false;
         _userDefinedUsbPa.Enabled = false;

         _userDefinedIntPa = new BooleanParameter();
         _userDefinedIntPa.CustomerVisible = true;
         _userDefinedIntPa.DefaultValue = true;
         _userDefinedIntPa.Key = NameStrings.UserDefinedIntPA;
         _userDefinedIntPa.SaveRecallType = SaveRecallType.State;
         _userDefinedIntPa.Value = true;
         _userDefinedIntPa.DefaultEnableState = false;
         _userDefinedIntPa.Enabled = false;

         // The returned step is used below as the knob increment, the step-key increment and the
         // entry quantizer for the user-defined attenuation, so typed values are snapped to the
         // same grid the knob and keys move on.
         double attenStepSize = NoiseFigureFunctions.GetAttenuationStepSize(_data);

         _userDefinedAtten = new RelativeAmplitudeParameter();
         _userDefinedAtten.CustomerVisible = true;
         // The default is set before the self-assignment on the next line, so the value pushed
         // through the setter is whatever the new parameter already holds, with the 0 dB default
         // in place.
         _userDefinedAtten.DefaultValue = 0.0;
         _userDefinedAtten.Value = _userDefinedAtten.Value; //value will be validated
         _userDefinedAtten.DisabledErrorMessage = "";
         _userDefinedAtten.DisplayName = "UserDefinedAtten";
         // Clearing the dynamic limits leaves only the fixed 0 to 40 dB bounds set below.
         _userDefinedAtten.DynamicMax = null;
         _userDefinedAtten.DynamicMin = null;
         _userDefinedAtten.Enabled = false;
         _userDefinedAtten.DefaultEnableState = false;
         _userDefinedAtten.EntryQuantizer = null;
         _userDefinedAtten.FormatString = "{0:F0}dB";
         _userDefinedAtten.FormattedValue =( 0.0 ).ToString("F0") + " dB";
         _userDefinedAtten.Key = NameStrings.UserDefinedAtten;
         _userDefinedAtten.RpgProvider = new LinearSequenceProvider(attenStepSize);
         _userDefinedAtten.StepProvider = new LinearSequenceProvider(attenStepSize);
         _userDefinedAtten.EntryQuantizer = new LinearSequenceProvider(attenStepSize);
         // These bounds and NanAllowed = false match the result list element. A user-defined
         // attenuation therefore covers the same 0 to 40 dB span as an entry in the attenuation
         // result list.
         _userDefinedAtten.MaxValue = 40.0;
         _userDefinedAtten.MinValue = 0.0;
         _userDefinedAtten.NanAllowed = false;

         _userDefinedUncertainty = new DoubleParameter();
         _userDefinedUncertainty.Accuracy = AccuracyFactory.Fixed(3);
         _userDefinedUncertainty.Key = NameStrings.UserDefinedUncert;
         _userDefinedUncertainty.DisplayName = "User Defined Signal Path Uncertainty";
         _userDefinedUncertainty.CustomerVisible = true;
         _userDefinedUncertainty.DisabledErrorMessage = "";
         _userDefinedUncertainty.DefaultValue = 0.0;
         _userDefinedUncertainty.SaveRecallType = SaveRecallType.State;
         // NaN is accepted even though the default is 0.0. With MaxValue at double.MaxValue there
         // is in effect no upper limit, so only negative values fall outside the range.
         _userDefinedUncertainty.NanAllowed = true;
         _userDefinedUncertainty.MinValue = 0.0;
         _userDefinedUncertainty.MaxValue = double.MaxValue;
         _userDefinedUncertainty.Value = _userDefinedUncertainty.DefaultValue;
         _userDefinedUncertainty.FormatString = "{0:F3}";
         // The displayed text starts as "0.200" with a "dB" suffix, while the stored value is 0.0.
         _userDefinedUncertainty.FormattedValue = 0.2.ToString("F3");
         _userDefinedUncertainty.FormattedValueSuffix = "dB";
         #endregion

         #region CanUseUsbPreamps
         _canUseUsbPreamp = new BooleanParameter();
         _canUseUsbPreamp.CustomerVisible = true;
         _canUseUsbPreamp.DefaultValue = false;
         _canUseUsbPreamp.Key = NameStrings.CanUseUsbPreamp;
         _canUseUsbPreamp.SaveRecallType = SaveRecallType.State;
         // The live value starts as true and enabled, while DefaultValue is false. Anything that
         // resets this parameter to its default value will therefore switch it to false.
         _canUseUsbPreamp.Value = true;
         _canUseUsbPreamp.DefaultEnableState = true;
         _canUseUsbPreamp.Enabled = true;
         #endregion
      }
      #endregion
   }
}
