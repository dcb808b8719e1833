/*
 * Derives the pre-ADC filter bandwidth from an on/off switch, the filter shape and InfoBw.
 * PreAdcFilterOnOffDepInfo only wraps the switch, so this resolver and RestartDepInfo can name it
 * as a superior. PreAdcFilterBwDepInfo also lists InfoBWDepInfo, whose own Adjust can change
 * InfoBw.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.BluetoothEnums;
using Keysight.SA.Data;
using BriroDor.MAC;
using Common.DR;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.IbemMeasurement
{
   public class PreAdcFilterOnOffDepInfo : DataObjDepInfo
   {
      public PreAdcFilterOnOffDepInfo(IDataDictionary data)
         : base(data.SafeGet<IBooleanParameter>("PreAdcFilterBwOnOff"), data)
      {
      }
   }

   public class PreAdcFilterBwDepInfo : DataObjDepInfo
   {
      static Type[] m_superiors = new Type[] { typeof(InfoBWDepInfo), typeof(PreAdcFilterOnOffDepInfo), typeof(RbwFilterShapeDepInfo) };

      private IFrequencyParameter   m_IFBW;
      private IEnumParameter       m_IFBWType;
      private IFrequencyParameter   m_PreAdcFilterBw;
      private IBooleanParameter    m_PreAdcFilterBwOnOff;
      private Hashtable            m_Platform;

      public PreAdcFilterBwDepInfo(IDataDictionary data)
         : base(data.SafeGet<IFrequencyParameter>("PreAdcFilterBw"), data, m_superiors)
      {
         m_IFBW           = data.SafeGet<IFrequencyParameter>("InfoBw");
         m_IFBWType       = data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
         m_PreAdcFilterBw = data.SafeGet<IFrequencyParameter>("PreAdcFilterBw");
         m_PreAdcFilterBwOnOff = data.SafeGet<IBooleanParameter>("PreAdcFilterBwOnOff");
         m_Platform       = data.SafeGet<Hashtable>("PlatformDatabase");
      }

      public override void Adjust()
      {
         // When off, the bandwidth is pinned to a fixed 10000000, and neither the shape nor InfoBw
         // is read.
         if (m_PreAdcFilterBwOnOff.Value == false)
         {
            m_PreAdcFilterBw.Value = 10000000;
            return;
         }
         // Gaussian uses 2.5 times InfoBw and any other shape 1.25 times. For InfoBw 1,000,000
         // that gives 2,500,000 or 1,250,000.
         if ((PhysicsEnums.RBWType)m_IFBWType.Value == PhysicsEnums.RBWType.Gausian)
         {
            m_PreAdcFilterBw.Value = 2.5 * m_IFBW.Value;
         }
         else
         {
            m_PreAdcFilterBw.Value = 1.25 * m_IFBW.Value;
         }
      }
   }
}
