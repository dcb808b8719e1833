/*
 * Switches X auto scaling for the RF envelope. A manual change to the reference level or scale per
 * division turns it off, and a change in the used capture time turns it back on.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
	public class XAutoScalingRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
		IBooleanParameter m_XAutoScaleRfEnv;
		ITimeParameter m_UsedCaptureTime;

		public XAutoScalingRfEnvDepInfo( IDataDictionary data )
			: base( data.SafeGet<IBooleanParameter>( "LPS_XAutoScale_RfEnv" ), data, m_superiors )
        {
			m_XAutoScaleRfEnv = data.SafeGet<IBooleanParameter>( "LPS_XAutoScale_RfEnv" );
			m_UsedCaptureTime = (ITimeParameter)this._data["LPS_Used_CaptureTime"];
        }

        public override void Adjust()
        {
            // The base adjustment runs first, including when there is no instigator.
            base.Adjust();

            if ( _dependencyResolver.Instigator == null )
                return;

            string instigatorName = _dependencyResolver.Instigator.Name;

			// Instigators are matched by the type name of each dependency class. Any other
			// instigator leaves the flag unchanged.
			if ( (instigatorName == typeof(XScaleRefLevelRfEnvDepInfo).Name) ||
				 (instigatorName == typeof(XScaleDivRfEnvDepInfo).Name) )
            {
				m_XAutoScaleRfEnv.Value = false;
            }

			if ( instigatorName == typeof(UsedCaptureTimeDepInfo).Name )
				m_XAutoScaleRfEnv.Value = true;
        }

		private static Type[] m_superiors = new Type[] { typeof(XScaleDivRfEnvDepInfo), typeof(XScaleRefLevelRfEnvDepInfo), typeof(UsedCaptureTimeDepInfo) };
	}
}
