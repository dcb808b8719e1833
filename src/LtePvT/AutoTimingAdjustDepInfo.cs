/*
 * Ties the "PvT_AutoTimingAdjust" boolean to the trigger source. Whenever either one settles, it
 * posts an advisory if the trigger source is FreeRun while auto timing adjustment is off. The
 * check only posts a message and leaves the parameter value as it was set. A direct change to the
 * flag also aborts and restarts the measurement once the check has run.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
    public class AutoTimingAdjustDepInfo : DataObjDepInfo
    {
        #region Constructors

        public AutoTimingAdjustDepInfo(IDataDictionary data, MeasurementBase aMeasurement) :
            base(data.SafeGet<IBooleanParameter>("PvT_AutoTimingAdjust"), data,m_superiors)
        {
            m_theMeasurement = aMeasurement;
        }

        public override void FirstChange()
        {
            AdjustAction();
            m_theMeasurement.AbortAndRestart();
        }

        public override void Adjust()
        {
            base.Adjust();
            AdjustAction();
        }

        /// <summary>
        /// makes sure that when trigger source is free run, you cannot turn off
        /// auto timing adjust (ATA).
        /// </summary>
        private void AdjustAction()
        {
            IEnumParameter triggerSource = _data.SafeGet<IEnumParameter>("TriggerSource");
            bool ataIsOn = (bool)_externalObj.Value;

            if (((TriggerSource)(triggerSource.Value) == TriggerSource.FreeRun) && ataIsOn == false)
            {
                var ms = InstrumentServiceProvider.GetService<IMessageService>();
                ms.PostAdvisoryMsg("Trigger needed if Auto Timing Adjustment is off.");
            }
        }

        /// <summary>
        /// Listing TriggerSourceDepInfo as the only superior is what lets a trigger source change
        /// run the check through Adjust.
        /// </summary>
        private static Type[] m_superiors = { typeof(TriggerSourceDepInfo) };
        #endregion
        #region Private Variables
        readonly MeasurementBase m_theMeasurement;
        #endregion
    }
}
