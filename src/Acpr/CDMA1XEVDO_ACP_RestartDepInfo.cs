/*
 * Aborts and restarts the ACP measurement whenever the dependency resolver adjusts this node,
 * which is registered with four CDMA1xEVDO dependency types as its superiors. It tracks the parent
 * application's preset events in a flag, so that settings changed during a preset don't trigger
 * restarts.
 */
namespace BriroDor.Measurements.Acpr
{
    using System;

    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;

    public class CDMA1XEVDO_ACP_RestartDepInfo : DependencyInfo
    {
        private readonly MeasurementBase m_theMeasurement;

        private bool m_IsPresettingFlag;

        private static Type[] m_superiors = new Type[]
            {
                typeof(CDMA1xEVDO_AcpRbwMeasMeathodDepInfo),
                typeof(CDMA1xEVDO_Mode_AcpRbwMeasMeathodDepInfo),
                typeof(CDMA1xEVDO_OffsetGateDelayDepInfo),
                typeof(CDMA1xEVDO_Mode_AcpResetMeasMeathodDepInfo)
            };

        public CDMA1XEVDO_ACP_RestartDepInfo(IDataDictionary data, MeasurementBase aMeasurement)
            : base(m_superiors)
        {
            this.m_theMeasurement = aMeasurement;
            this.m_theMeasurement.ParentApplication.Presetting +=
                this.app_Presetting;
            this.m_theMeasurement.ParentApplication.Presetted +=
                this.app_Presetted;
        }

        /// <summary>
        /// Both guards return without a restart. The first applies while Presetting has fired but
        /// Presetted has not yet fired. The second applies when the resolver reports no instigator
        /// for the current pass.
        /// </summary>
        public override void Adjust()
        {
            if (this.m_IsPresettingFlag)
            {
                return;
            }

            if (this._dependencyResolver.Instigator == null)
            {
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
    }
}
