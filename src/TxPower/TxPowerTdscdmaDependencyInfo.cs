/*
 * Defines TD-SCDMA transmit power dependency infos that the measurement registers with its
 * dependency resolver. Four small classes each tie a dependency info to one parameter; three of
 * them appear among TdscdmaTxpRestartDepInfo's superiors. That info restarts the measurement when
 * the resolver adjusts it, except during an application preset or when no instigator is set.
 * IfbwDepInfo resets the IF bandwidth on its first change, and TdscdmaAverageStateDepInfo forces
 * averaging off whenever the radio device is MS.
 */
using System;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Measurements.Misc;
using Common.DR;
using BriroDor.Graph.DrawEngine;

using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{
    public class TxpTdscdmaMeasuredTimeSlotDepInfo : DataObjDepInfo
    {
        public TxpTdscdmaMeasuredTimeSlotDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TXP_MeasureTimeSlots"), data)
        {
        }
    }

    public class TxpTdscdmaExtGainPreampDbDepInfo : DataObjDepInfo
    {
        public TxpTdscdmaExtGainPreampDbDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb"), data)
        {
        }
    }
    public class TxpTdscdmaExtGainMsDbDepInfo : DataObjDepInfo
    {
        public TxpTdscdmaExtGainMsDbDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("ExtGainMsDb"), data)
        {
        }
    }
    
   public class TxpTdscdmaExtGainBtsDbDepInfo : DataObjDepInfo
    {
        public TxpTdscdmaExtGainBtsDbDepInfo(IDataDictionary data)
            :base(data.SafeGet<IRelativeAmplitudeParameter>("ExtGainBtsDb"), data)
        {
        }
    }


   public class TdscdmaTxpRestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// Superior types; the external gain entries are the TD-SCDMA wrapper classes defined above
        /// in this file.
        /// </summary>
        private static Type[] m_superiors = new Type[]{typeof(TdscdmaAnalysisTimeSlotDepInfo), typeof(TriggerSourceDepInfo),
            typeof(TxpTdscdmaExtGainPreampDbDepInfo),typeof(TxpTdscdmaExtGainMsDbDepInfo), typeof(TxpTdscdmaExtGainBtsDbDepInfo), typeof(MeasTimeDepInfo)};

        /// <summary>
        /// True between the application's Presetting and Presetted events; while it is set, Adjust
        /// does nothing.
        /// </summary>
        private bool m_IsPresettingFlag;
        private readonly MeasurementBase m_theMeasurement;


        public TdscdmaTxpRestartDepInfo(MeasurementBase aMeasurement) :
            base(m_superiors)
        {
            this.m_theMeasurement = aMeasurement;
            this.m_theMeasurement.ParentApplication.Presetting += new EventHandler(app_Presetting);
            this.m_theMeasurement.ParentApplication.Presetted += new EventHandler(app_Presetted);
        }

        /// <summary>
        /// Restarts the measurement only when the resolver reports an instigator; adjustments
        /// without one return without restarting.
        /// </summary>
        public override void Adjust()
        {
            if (m_IsPresettingFlag)
                return;

            if (this._dependencyResolver.Instigator == null)
            {
                // might ontrigger of InvalidateAll.
                return;
            }
            this.m_theMeasurement.AbortAndRestart();
        }

        protected void app_Presetting(object sender, EventArgs e)
        {
            this.m_IsPresettingFlag = true;
        }
        protected void app_Presetted(object sender, EventArgs e)
        {
            this.m_IsPresettingFlag = false;
        }
    }/*end of TdscdmaTxpRestartDepInfo class*/

   public class IfbwDepInfo : DataObjDepInfo
   {
       private static Type[] m_superiors = new Type[] { };

       // The IFBW parameter.
       private IFrequencyParameter m_ifbw;

       public IfbwDepInfo(IDataDictionary data)
           : base(data.SafeGet<IFrequencyParameter>("TXP_InfoBw"), data, m_superiors)
       {
           m_ifbw = data["TXP_InfoBw"] as IFrequencyParameter;
       }

       /// <summary>
       /// On the first change, IFBW is reset to 1.28E6 when an arbitrary sample rate is available
       /// and SWITCH_OF_RRC is true, and to 1300E3 otherwise. These are the same values
       /// InitializeOtherDataObjects uses as defaults.
       /// </summary>
       public override void FirstChange()
       {
           base.FirstChange();
           if (IFPathStateHelpers.IsArbitrarySampleRateAvailable && TdscdmaSetupMac.SWITCH_OF_RRC)
           {
               m_ifbw.Value = 1.28E6;
           }
           else
           {
               m_ifbw.Value = 1300E3;
           }
       }
   }//end of class IfbwDepInfo

   public class TdscdmaAverageStateDepInfo : DataObjDepInfo
   {
       /// <summary>
       /// Declaring TdscdmaRadioDeviceDepInfo as the superior ties averaging state to the radio
       /// device.
       /// </summary>
       private static Type[] m_superiors = new Type[] { typeof(TdscdmaRadioDeviceDepInfo) };

       private IEnumParameter<RadioDevice> m_radioDevice;
       private IBooleanParameter m_averageState;
       public TdscdmaAverageStateDepInfo(IDataDictionary data)
           : base(data.SafeGet<IBooleanParameter>("Average State"), data, m_superiors)
       {
           m_radioDevice = data["Radio Device"] as IEnumParameter<RadioDevice>;
           m_averageState = data["Average State"] as IBooleanParameter;
       }

       /// <summary>
       /// After the base adjustment, MS forces averaging off. Other devices keep the value the base
       /// left, so turning averaging on for BTS is done by the measurement's radio device change
       /// handler.
       /// </summary>
       public override void Adjust()
       {
           base.Adjust();
           if(m_radioDevice.Value == RadioDevice.MS)
           {
               m_averageState.Value = false;
           }
       }
   }
}//end of namespace BriroDor.Measurements.TxPower
