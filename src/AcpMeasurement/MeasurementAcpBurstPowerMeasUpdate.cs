/*
 * Keeps the RF envelope Y-axis settings consistent through dependency objects, each bound to one
 * parameter from the data dictionary. Auto-scaling runs only when auto-scale is on and the update
 * came either from the DoYAutoScale_RF flag or from a change made by the auto-scale object. It
 * snaps the reference level to a 10 dB grid above the detected peak power and forces the scale per
 * division to 10. When the reference-level or scale-per-division object makes a change, the
 * auto-scale flag is switched off, so a manual axis edit cancels auto-scaling.
 */
using System;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Physics;

using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement
{
	public class YScaleRefLevelRfEnvDepInfo : global::Common.DR.DataObjDepInfo
	{
		IDoubleParameter m_YScaleRefLevel;
		IEnumParameter m_YScaleRefPos;
		IRelativeAmplitudeParameter m_YScaleDiv;
		IBooleanParameter m_YAutoScaling;
		IDoubleParameter m_MaxCurPwr;
		IBooleanParameter m_DoYAutoScale;
		/// <summary>
		/// These types are passed to the base as superiors; Adjust checks the instigator's name
		/// only against the auto-scale type.
		/// </summary>
		static private Type[] m_superiors = new Type[] { typeof(YScaleRefPosRfEnvDepInfo), typeof(YAutoScalingRfEnvDepInfo), typeof(DoYAutoScaleDepInfo) };
		public YScaleRefLevelRfEnvDepInfo(IDataDictionary data) : base(data.SafeGet<IDoubleParameter>("ReferenceLevel_RF"), data, m_superiors)
		{
			m_YScaleRefLevel = data.SafeGet<IDoubleParameter>("ReferenceLevel_RF");
			m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF");
			m_YScaleRefPos = data.SafeGet<IEnumParameter>("YRefPosition_RF");
			m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_RF");
			m_DoYAutoScale = data.SafeGet<IBooleanParameter>("DoYAutoScale_RF");
			m_MaxCurPwr = data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
		}
		public override void Adjust()
		{
			base.Adjust();
			// Proceeds when DoYAutoScale_RF is set; otherwise it proceeds only if the auto-scale
			// object instigated the change, and a missing instigator returns early.
			bool isUserSettingYAutoScale = false;
			if (m_DoYAutoScale.Value) isUserSettingYAutoScale = true;
			if (!isUserSettingYAutoScale)
			{
				if (this._dependencyResolver.Instigator == null)
					return;
				string name = this._dependencyResolver.Instigator.Name;
				if (name == typeof(YAutoScalingRfEnvDepInfo).Name)
					isUserSettingYAutoScale = true;
			}
			if (isUserSettingYAutoScale && m_YAutoScaling.Value)
			{
				double maxPwrLevel = 50.0;
				bool increasePwr = false;
				double power = m_MaxCurPwr.Value;

				// Magnitudes above 500 are treated as a failed measurement, and the bound also
				// limits the loop below to at most 55 passes.
				if (Math.Abs(power) > 500.0) //Set default ref level if error occurs in power measurement
				{
					m_YScaleRefLevel.Value = m_YScaleRefLevel.DefaultValue;
					return;
				}
				// Steps a level down from 50 by 10 dB until the peak is no more than 10 below it,
				// then adds 10. A peak of -23 stops at -20 and gives a reference of -10, and any
				// peak of 40 or more gives 60.
				while (increasePwr == false) // Loop for updating the Y Ref Value for AutoScaling
				{
					double minDisplayValue = maxPwrLevel - 10.0;
					if (power >= minDisplayValue)
						increasePwr = true;
					else
						maxPwrLevel = maxPwrLevel - 10.0;
				}
				maxPwrLevel = maxPwrLevel + 10.0;
				m_YScaleRefLevel.Value = maxPwrLevel;
			}
		}
	}
	public class YScaleDivRfEnvDepInfo : global::Common.DR.DataObjDepInfo
	{
		static private Type[] m_superiors = new Type[] { typeof(YAutoScalingRfEnvDepInfo), typeof(DoYAutoScaleDepInfo) };

		IRelativeAmplitudeParameter m_YScaleDiv;
		IBooleanParameter m_YAutoScaling;
		IBooleanParameter m_DoYAutoScale;
		public YScaleDivRfEnvDepInfo(IDataDictionary data) : base(data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF"), data, m_superiors)
		{
			m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF");
			m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_RF");
			m_DoYAutoScale = data.SafeGet<IBooleanParameter>("DoYAutoScale_RF");
		}
		public override void Adjust()
		{
			base.Adjust();
			bool isUserSettingYAutoScale = false;
			if (m_DoYAutoScale.Value) isUserSettingYAutoScale = true;
			if (!isUserSettingYAutoScale)
			{
				if (this._dependencyResolver.Instigator == null)
					return;
				string name = this._dependencyResolver.Instigator.Name;
				if (name == typeof(YAutoScalingRfEnvDepInfo).Name)
					isUserSettingYAutoScale = true;
			}
			if (isUserSettingYAutoScale && m_YAutoScaling.Value)
			{
				// Auto-scale uses a fixed 10 per division, whatever the measured power.
				m_YScaleDiv.Value = 10.0; 
			}
		}
	}
	public class YScaleRefPosRfEnvDepInfo : global::Common.DR.DataObjDepInfo
	{
		public YScaleRefPosRfEnvDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("YRefPosition_RF"), data)
		{

		}
	}
	public class YAutoScalingRfEnvDepInfo : global::Common.DR.DataObjDepInfo
	{
		IBooleanParameter m_YAutoScaleRfEnv;
		static private Type[] m_superiors = new Type[] { typeof(YScaleDivRfEnvDepInfo), typeof(YScaleRefLevelRfEnvDepInfo) };
		public YAutoScalingRfEnvDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("YAutoScale_RF"), data, m_superiors)
		{
			m_YAutoScaleRfEnv = data.SafeGet<IBooleanParameter>("YAutoScale_RF");
		}
		public override void Adjust()
		{
			base.Adjust();
			// Only a change made by the scale-per-division or reference-level object clears
			// auto-scale, so a manual axis edit turns auto-scaling off.
			if (this._dependencyResolver.Instigator == null)
				return;
			string name = this._dependencyResolver.Instigator.Name;
			if (name == typeof(YScaleDivRfEnvDepInfo).Name || name == typeof(YScaleRefLevelRfEnvDepInfo).Name)
				m_YAutoScaleRfEnv.Value = false;
		}
	}
	public class DoYAutoScaleDepInfo : global::Common.DR.DataObjDepInfo
	{
		public DoYAutoScaleDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("DoYAutoScale_RF"), data)
		{

		}
	}
}
