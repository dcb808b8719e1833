/*
 * Sets up the WLAN DSSS/CCK/PBCC demodulation measurement on top of VsaDemodMeasurementBase. The
 * constructor hooks the dictionary's Presetted event so the standard parameter is preset
 * separately, and recalling state first removes that parameter from the measurement state.
 * Dependency setup registers auto/manual couplings for data modulation and result length, plus a
 * max-span rule driven by IF type and chip rate. DoAutoCouple drives both auto flags from the
 * couple mode. SoftMaxSpan is ten times the chip rate when that parameter exists.
 */
using System;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Vsa.Measurement;
using BriroDor.Measurements.VSA;
using Agilent.Physics;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.WlanDsss
{
   public class WlanDsssMeasurement : VsaDemodMeasurementBase
   {
      /// <summary>
      /// Passed to the base constructor as the measurement name.
      /// </summary>
      public static readonly string MeasName = "WlanDsss";

      #region Constructor
      public WlanDsssMeasurement(PhysicsRequestFactory phys, IApplication parentApp, IMessageService msgService, VsaBaseMeasConfig measConfig)
         : base(phys, parentApp, msgService, "WLAN DSSS/|CCK/PBCC", MeasName, "W11B", measConfig)
      {
          ((ISaveRecallable)DataDictionary).Presetted += new EventHandler(OnMeasPresetted);
          HelpContext = 44000;
      }
      #endregion

      #region Preset Handling
      // standard preset handled manually
      private void OnMeasPresetted(object sender, EventArgs e)
      {
          // Called on the dictionary's Presetted event; resets PresetToStandard through
          // ISetting.Preset.
          var std = DataDictionary[NameStringWlanDsss.PresetToStandard] as IEnumParameter;
          ((ISetting)std).Preset();
      }

      protected override void OnApplicationStateRecalling(object sender, EventArgs e)
      {
          // Takes PresetToStandard out of the state before the base recall handling runs, so that
          // entry is not part of the state being recalled.
          Measurement.State.Remove(NameStringWlanDsss.PresetToStandard);

          base.OnApplicationStateRecalling(sender, e);
      }
      #endregion

      #region State Factory
      protected override void CreateStateFactory(StateFactoryManager factoryManager)
      {
         base.CreateStateFactory(factoryManager);
         
         // Registers this measurement's state factory after the base factories have been added.
         factoryManager.Add(new WlanDsssStateFactory(this), true);

         var displayLayouts = DataDictionary[NameStringMeas.DisplayLayout] as IEnumParameter;
         // Changes only the default display layout, to a 2x2 grid, not the current value.
         displayLayouts.DefaultValue = DisplayLayoutType.Grid2x2;
      }
      #endregion

      #region Properties
      protected override System.Collections.ArrayList TouchRestart
      {
          get
          {
              // Adds PresetToStandard to the list from base.TouchRestart.
              var restartList = base.TouchRestart;

              restartList.Add(NameStringWlanDsss.PresetToStandard);

              return restartList;
          }
      }
      #endregion

      #region Dependencies
      protected override void ConnectRelatedDataObjects()
      {
         base.ConnectRelatedDataObjects();

         // Base connections are made first, then the auto/manual couplings.
         ConnectAutoMan();
      }

      private void ConnectAutoMan()
      {
         // Data modulation
         DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringWlanDsss.DataModAuto));
         // In each pair, the auto flag is registered as a pure superior and the format or length
         // depends on it.
         DependencyResolver.Add(new AutoManDepInfo(DataDictionary, NameStringWlanDsss.DataModFormat, NameStringWlanDsss.DataModAuto));

         // Result length
         DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringWlanDsss.ResultLenAuto));
         DependencyResolver.Add(new AutoManDepInfo(DataDictionary, NameStringWlanDsss.ResultLen, NameStringWlanDsss.ResultLenAuto));
      }

      protected override string SummaryTraceName(int index)
      {
         // Index 1 gets a custom trace name; every other index uses the base name.
         if (index == 1)
            return "Syms/Errs1";
         return base.SummaryTraceName(index);
      }


      #endregion

      #region AutoCoupling
      protected override void DoAutoCouple(bool coupleMode)
      {
         base.DoAutoCouple(coupleMode);

         var dict = DataDictionary;

         // Both auto flags take coupleMode: true switches data modulation and result length to
         // automatic.
         dict.SafeGet<IParameter>(NameStringWlanDsss.DataModAuto).Value = coupleMode;

         dict.SafeGet<IParameter>(NameStringWlanDsss.ResultLenAuto).Value = coupleMode;
      }
      #endregion

      #region IMeasLimits implementation
      // IMeasLimits implementation
      public override bool UWPathControlEnabled
      { get { return true; } }

      public override PhNoiseOptHwParmType PhNoiseOptDefault
      { get { return PhNoiseOptHwParmType.WideOffset; } }
      #endregion

      #region MaxSpan Overrides
      protected override void ConnectMaxSpan()
      {
        DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringWlanDsss.ChipRate));
        // Input span depends on IF type and chip rate; chip rate is registered as a superior on
        // the line before.
        DependencyResolver.Add(new MaxSpanDepInfo(DataDictionary, NameStringMeas.InputSpan, new string[] { NameStringIFPath.IFType, NameStringWlanDsss.ChipRate }));
      }

      protected override double? SoftMaxSpan 
      {
        get 
        {
            var chipRate = DataDictionary[NameStringWlanDsss.ChipRate] as IFrequencyParameter;
            // Falls back to the base value when chip rate is missing or is not a frequency
            // parameter. For example, a chip rate of 11e6 gives a soft max span of 110e6.
            if (chipRate != null)
                return chipRate.Value * 10;
            else
                return base.SoftMaxSpan;
        }
      }
      #endregion

      #region Resource Cleanup
      protected override void Dispose(bool disposing)
      {
          // The container is disposed only on an explicit dispose and only when
          // InitializeComponent has created it.
          if (disposing && (components != null))
          {
              components.Dispose();
          }
          base.Dispose(disposing);
      }

      private System.ComponentModel.IContainer components;

      private void InitializeComponent()
      {
          this.components = new System.ComponentModel.Container();
      }
      #endregion
   }
}
