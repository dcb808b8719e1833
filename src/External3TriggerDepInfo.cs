/*
 * Applies an availability guard to the third external trigger input, keyed on the platform
 * database flag "External3 Trigger Available". The level, slope and delay-state classes only check
 * the flag on their first change. If the flag is false, they post NoExtTrigAvailable and write the
 * parameter's previous value back; otherwise they return with no action. The delay class first
 * calls the base FirstChange and then guards the same way. On success it switches "External3
 * Trigger Delay State" on and passes the delay to TriggerDelayDepInfo.CheckNegDelay.
 */
namespace BriroDor.Measurements {
   using System;
   using System.Collections;

   using Keysight.Ccl.Api;

   using BriroDor.Application;
   using BriroDor.Application.ResourceCatalog.files.Common;
   using BriroDor.InstInterfaces;
   using Keysight.SA.Data;
   using BriroDor.MAC;
   using BriroDor.Types;

   using global::Common.DR;

   public class External3TriggerLevelDepInfo : DataObjDepInfo {
      public External3TriggerLevelDepInfo(IDataDictionary dict) : base(dict["External3 Trigger Level"], dict, m_sups, null) {
         base.ConnectDataTouchedEvent();
      }
      public override void FirstChange() {
         Hashtable platdb = _data.SafeGet<Hashtable>("PlatformDatabase");
         // Casting straight to bool means the platform database must hold this key with a boolean
         // value, because a missing key unboxes null and throws.
         bool ext3ExtTrigAvail = (bool) platdb["External3 Trigger Available"];
         if (ext3ExtTrigAvail)
            return;
         IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
         messageService.PostErrorMsg(ScpiStatusNumber.NoExtTrigAvailable, CommonResources.NoExtTrigAvailable);
         // The edit is reverted rather than kept, so the stored level stays at its prior setting
         // after the error is posted.
         _externalObj.Value = _externalObj.PreviousValue;
      }
      /// <summary>
      /// An empty static type array is handed to the base constructor. Static initializers run
      /// before the first constructor call, so it is not null there.
      /// </summary>
      private static Type[] m_sups = new Type[] {};
   }
   public class External3TriggerSlopeDepInfo : DataObjDepInfo {
      public External3TriggerSlopeDepInfo(IDataDictionary dict) : base(dict["External3 Trigger Slope"], dict, m_sups, null) {
         base.ConnectDataTouchedEvent();
      }
      public override void FirstChange() {
         Hashtable platdb = _data.SafeGet<Hashtable>("PlatformDatabase");
         bool ext3ExtTrigAvail = (bool) platdb["External3 Trigger Available"];
         if (ext3ExtTrigAvail)
            return;
         IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
         messageService.PostErrorMsg(ScpiStatusNumber.NoExtTrigAvailable, CommonResources.NoExtTrigAvailable);
         // For example, a slope edit on an instrument whose flag is false ends with the slope back
         // at its earlier value and one NoExtTrigAvailable error posted.
         _externalObj.Value = _externalObj.PreviousValue;
      }
      private static Type[] m_sups = new Type[] {};
   }
   public class External3TriggerDelayDepInfo : DataObjDepInfo {
      public External3TriggerDelayDepInfo(IDataDictionary dict) : base(dict["External3 Trigger Delay"], dict, m_sups, null) {
         base.ConnectDataTouchedEvent();
      }
      public override void FirstChange() {
         base.FirstChange();
         Hashtable platdb = _data.SafeGet<Hashtable>("PlatformDatabase");
         bool ext3ExtTrigAvail = (bool) platdb["External3 Trigger Available"];
         // The error path returns early, so the delay state below is switched on only when the
         // input exists.
         if (!ext3ExtTrigAvail) {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostErrorMsg(ScpiStatusNumber.NoExtTrigAvailable, CommonResources.NoExtTrigAvailable);
            _externalObj.Value = _externalObj.PreviousValue;
            return;
         }
         IBooleanParameter state = _data.SafeGet<IBooleanParameter>("External3 Trigger Delay State");
         // Editing the delay implies using it, so the state is set true even if it was off.
         state.Value = true;
         // CheckNegDelay gets the whole dictionary and this parameter after the state write, so it
         // sees the state already true.
         TriggerDelayDepInfo.CheckNegDelay(_data, _externalObj);
      }
      private static Type[] m_sups = new Type[] {};
   }
   public class External3TriggerDelayStateDepInfo : DataObjDepInfo {
      public External3TriggerDelayStateDepInfo(IDataDictionary dict) : base(dict["External3 Trigger Delay State"], dict, m_sups, null) {
         base.ConnectDataTouchedEvent();
      }
      public override void FirstChange() {
         Hashtable platdb = _data.SafeGet<Hashtable>("PlatformDatabase");
         bool ext3ExtTrigAvail = (bool) platdb["External3 Trigger Available"];
         if (ext3ExtTrigAvail)
            return;
         IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
         messageService.PostErrorMsg(ScpiStatusNumber.NoExtTrigAvailable, CommonResources.NoExtTrigAvailable);
         _externalObj.Value = _externalObj.PreviousValue;
      }
      private static Type[] m_sups = new Type[] {};
   }
}
