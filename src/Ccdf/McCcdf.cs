/*
 * McCcdf extends CcdfMeasurement. After the base data setup, it binds the trigger level parameters
 * to the constant resolver. It registers trigger dependencies with video trigger, trigger holdoff
 * type, Ext3 and Ext4 enabled. Its information-bandwidth default is the platform maximum reported
 * by InfoBwUtils. LteAdvCcdf and TddLteAdvCcdf build on it.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Types;
using BriroDor.Application;
using Xsa.Measurement.Core;
using BriroDor.Utils;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using TM = Agilent.TMFramework.Utils;
using Agilent.Physics;
using BriroDor.Graph.DrawEngine;
using BriroDor.Measurements.Misc;
using BriroDor.InstInterfaces;
using Misc = Agilent.Common.Misc;

namespace BriroDor.Measurements.Ccdf
{
   //McCcdf also derives from Ccdf
   public class McCcdf : CcdfMeasurement
   {
      #region CCDF Common methods overrides
      public McCcdf(IApplication parent, MeasConfig measConfig, MeasMode measMode)
         : base(parent, measConfig, measMode)
      {
      }

      protected override void InitializeDataObjects(StateFactoryManager factoryManager)
      {
         base.InitializeDataObjects(factoryManager);

         // add trigger level params into the const resolver
         BindTriggerLevelsToConstants();
      }

      protected override void AddTriggerDependencyInfo()
      {
         TriggerDepFactory.AddDeps(_dependencyResolver, _dataDictionary, useVideoTrig: true,
                                    supportTriggerHoldoffType: true, useExt3: true,
                                    useExt4: true);
      }
      protected override double GetInfoBwDefault(System.Collections.Hashtable platformDB)
      {
         // The two flags are passed as given to GetMaxInfoBW, and the derived LTE-Advanced classes
         // replace this default with a fixed 6 MHz.
         return InfoBwUtils.GetMaxInfoBW(platformDB, true, false);
      }
      #endregion
   }
}
