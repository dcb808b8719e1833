/*
 * Applies the same Y-axis auto-scale rules to the FFT view, bound to the YRefValue, YScalePerDiv,
 * YRefPosition, YAutoScale_FFT and DoYAutoScale_FFT parameters. The reference-level object pads
 * the peak-power reading with headroom and snaps it to a 10 dB grid, and the scale-per-division
 * object sets 10 per division. Both act only when auto-scale is on and the update came from
 * DoYAutoScale_FFT or from the auto-scale object. Edits made by the reference-level or
 * scale-per-division object turn auto-scale off through the auto-scale object.
 */
using System;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Physics;

using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement
{
	/// <summary>
	/// This class checks YRefValue parameter.
	/// If YAutoScale is set to On, this class updates YRefValue parameter by evaluating DetectedPeakPowerLevelRFBurstRel parameter.
	/// </summary>
	internal class YScaleRefLevelRfFFTDepInfo : global::Common.DR.DataObjDepInfo
	{
		private IDoubleParameter m_YScaleRefLevel;
		private IEnumParameter m_YScaleRefPos;
		private IRelativeAmplitudeParameter m_YScaleDiv;
		private IBooleanParameter m_YAutoScaling;
		private IDoubleParameter m_MaxCurPwr;
		private IBooleanParameter m_DoYAutoScale;

		/// <summary>
		/// These types are passed to the base as superiors; only the auto-scale type is matched by
		/// name in Adjust.
		/// </summary>
		static private Type[] m_superiors = new Type[] { typeof(YScaleRefPosRfFFTDepInfo), typeof(YAutoScalingRfFFTDepInfo), typeof(DoYAutoScaleRfFFTDepInfo) };

		public YScaleRefLevelRfFFTDepInfo(IDataDictionary data) : base(data.SafeGet<IDoubleParameter>("YRefValue"), data, m_superiors)
		{
			m_YScaleRefLevel = data.SafeGet<IDoubleParameter>("YRefValue");
			m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
			m_YScaleRefPos = data.SafeGet<IEnumParameter>("YRefPosition");
			m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_FFT");
			m_DoYAutoScale = data.SafeGet<IBooleanParameter>("DoYAutoScale_FFT");
			m_MaxCurPwr = data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
		}

		public override void Adjust()
		{
			base.Adjust();
			// Proceeds when DoYAutoScale_FFT is set; otherwise the auto-scale object must be the
			// instigator, and with no instigator Adjust returns without changing anything.
			bool isUserSettingYAutoScale = false;
			if (m_DoYAutoScale.Value) isUserSettingYAutoScale = true;
			if (!isUserSettingYAutoScale)
			{
				if (this._dependencyResolver.Instigator == null)
					return;
				string name = this._dependencyResolver.Instigator.Name;
				if (name == typeof(YAutoScalingRfFFTDepInfo).Name)
					isUserSettingYAutoScale = true;
			}
			if (isUserSettingYAutoScale && m_YAutoScaling.Value)
			{
				double maxPwrLevel = 50.0;
				bool increasePwr = false;
				// With the headroom, a measured peak of -23 becomes -13, which the loop below
				// turns into a reference level of 0.
				double power = m_MaxCurPwr.Value + 10.0; // adding 10db headroom

				// The limit is checked after the headroom is added, so measured peaks above 490 or
				// below -510 fall back to the parameter's default.
				if (Math.Abs(power) > 500.0) //Set default ref level if error occurs in power measurement
				{
					m_YScaleRefLevel.Value = m_YScaleRefLevel.DefaultValue;
					return;
				}

				// Descends from 50 in 10 dB steps until the padded power is no more than 10 below
				// the level. Adding 10 afterwards puts the reference one more step above, so any
				// padded power of 40 or more gives 60.
				while (increasePwr == false) //Loop for updating the Y Ref Value for AutoScaling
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
	public class YScaleDivRfFFTDepInfo : global::Common.DR.DataObjDepInfo
	{
		static private Type[] m_superiors = new Type[] { typeof(YAutoScalingRfFFTDepInfo), typeof(DoYAutoScaleRfFFTDepInfo) };
		IRelativeAmplitudeParameter m_YScaleDiv;
		IBooleanParameter m_YAutoScaling;
		IBooleanParameter m_DoYAutoScale;
		public YScaleDivRfFFTDepInfo(IDataDictionary data) : base(data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv"), data, m_superiors)
		{
			m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
			m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_FFT");
			m_DoYAutoScale = data.SafeGet<IBooleanParameter>("DoYAutoScale_FFT");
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
				if (name == typeof(YAutoScalingRfFFTDepInfo).Name)
					isUserSettingYAutoScale = true;
			}
			if (isUserSettingYAutoScale && m_YAutoScaling.Value)
			{
				// Auto-scale always uses a fixed 10 per division, independent of the peak power.
				m_YScaleDiv.Value = 10.0;
			}
		}
	}
	public class YScaleRefPosRfFFTDepInfo : global::Common.DR.DataObjDepInfo
	{
		public YScaleRefPosRfFFTDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("YRefPosition"), data)
		{
		}
	}
	public class YAutoScalingRfFFTDepInfo : global::Common.DR.DataObjDepInfo
	{
		IBooleanParameter m_YAutoScaleRfFFT;
		static private Type[] m_superiors = new Type[] { typeof(YScaleDivRfFFTDepInfo), typeof(YScaleRefLevelRfFFTDepInfo) };
		public YAutoScalingRfFFTDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("YAutoScale_FFT"), data, m_superiors)
		{
			m_YAutoScaleRfFFT = data.SafeGet<IBooleanParameter>("YAutoScale_FFT");
		}
		public override void Adjust()
		{
			base.Adjust();
			// A missing instigator leaves the flag as it is.
			if (this._dependencyResolver.Instigator == null)
				return;
			string name = this._dependencyResolver.Instigator.Name;
			// Only edits from the scale-per-division or reference-level objects clear
			// YAutoScale_FFT, so changing either by hand ends auto-scaling.
			if (name == typeof(YScaleDivRfFFTDepInfo).Name || name == typeof(YScaleRefLevelRfFFTDepInfo).Name)
				m_YAutoScaleRfFFT.Value = false;
		}
	}
	public class DoYAutoScaleRfFFTDepInfo : global::Common.DR.DataObjDepInfo
	{
		public DoYAutoScaleRfFFTDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("DoYAutoScale_FFT"), data)
		{
		}
	}
}
