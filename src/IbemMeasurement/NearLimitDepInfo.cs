/*
 * Enables either the 2M near limit or the 4M and 5M near limits by the LE PHY setting each time
 * the resolver adjusts, after the base adjust has run.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Common.DR;

namespace BriroDor.Measurements.IbemMeasurement
{
   public class NearLimitDepInfo : SADepInfo
   {
      static Type[] sups = new Type[] { typeof(LEPhyDepInfo), typeof(BTPresetEventDepInfo) };
      private IEnumParameter _lePhy;
      private IParameter _nearLimit2M;
      private IParameter _nearLimit4M;
      private IParameter _nearLimit5M;

      public NearLimitDepInfo(IDataDictionary dd)
         : base(sups)
      {
         _lePhy = dd.SafeGet<IEnumParameter>("LEPhy");
         _nearLimit2M = dd.SafeGet<IParameter>("NearLimit");
         _nearLimit4M = dd.SafeGet<IParameter>("NearLimit4M");
         _nearLimit5M = dd.SafeGet<IParameter>("NearLimit5M");
      }

      public override void Adjust()
      {
         base.Adjust();

         // Under LE2M only the 4M and 5M limits are editable; every other PHY value leaves only
         // "NearLimit" enabled.
         if ((BtModeStateFactory.LEPhyEnum)_lePhy.Value == BtModeStateFactory.LEPhyEnum.LE2M)
         {
            _nearLimit2M.Enabled = false;
            _nearLimit4M.Enabled = true;
            _nearLimit5M.Enabled = true;
         }
         else
         {
            _nearLimit2M.Enabled = true;
            _nearLimit4M.Enabled = false;
            _nearLimit5M.Enabled = false;
         }
      }
   }
}
