/*
 * Auto-sets the spectrum Y reference level from the value under "SPEC_MaxCurrentFftPwr". It runs
 * when "SPEC_DoYAutoScale_Spec" is set or YAutoScalingDepInfo is the instigator, and only while
 * "SPEC_YAutoScale" is on. The result is the 10-unit grid line above the maximum plus one more
 * step.
 */
using Common.DR;
using System;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class YScaleRefLevelDepInfo : DataObjDepInfo
	{
		private IDoubleParameter _YScaleRefLevel;
		private IEnumParameter _YScaleRefPos;
		private IDoubleParameter _YScaleDiv;
		private IBooleanParameter _YAutoScaling;
		private IAmplitudeParameter _MaxCurPwr;
		private IBooleanParameter _DoYAutoScale;

		private static Type[] _superiors = new Type[]
		{
			typeof(YScaleRefPosDepInfo),
			typeof(YAutoScalingDepInfo),
			typeof(DoYAutoScaleDepInfo)
		};

		public YScaleRefLevelDepInfo(IDataDictionary data)
			: base(data.SafeGet<IDoubleParameter>("YRefValue"), data, _superiors)
		{
			this._YScaleRefLevel = data.SafeGet<IDoubleParameter>("YRefValue");
			this._YScaleDiv = data.SafeGet<IDoubleParameter>("YScalePerDiv");
			this._YScaleRefPos = data.SafeGet<IEnumParameter>("YRefPosition");
			this._YAutoScaling = data.SafeGet<IBooleanParameter>("SPEC_YAutoScale");
			this._DoYAutoScale = data.SafeGet<IBooleanParameter>("SPEC_DoYAutoScale_Spec");
			this._MaxCurPwr = data.SafeGet<IAmplitudeParameter>("SPEC_MaxCurrentFftPwr");
		}

		public override void Adjust()
		{
			base.Adjust();

			//check Instigator
			bool shouldAdjust = false;
			if (this._DoYAutoScale.Value)
			{
				shouldAdjust = true;
			}
			if (!shouldAdjust)
			{
				if (this._dependencyResolver.Instigator == null)
					return;
				string instigator = this._dependencyResolver.Instigator.Name;
				if (instigator == typeof(YAutoScalingDepInfo).Name)
				{
					shouldAdjust = true;
				}
			}

			if(shouldAdjust == true && this._YAutoScaling.Value)
			{
				double refLevel = 500.0;
				bool flag = false;
				double ma = this._MaxCurPwr.Value;
				// Magnitudes of 500 or more lie outside the searched grid, so the default level is
				// used instead.
				if(Math.Abs(ma) >= 500.0)
				{
					this._YScaleRefLevel.Value = this._YScaleRefLevel.DefaultValue;
					return;
				}

				// Walks down from 500 in steps of 10 until ma falls in [refLevel - 10, refLevel):
				// ma = -23.4 stops at -20, and ma = 20 stops at 30 because the upper bound is
				// exclusive.
				while(!flag)
				{
					double limit = refLevel - 10.0;
					
					if(ma < refLevel && ma >= limit)
					{
						flag = true;
					}
					else
					{
						refLevel -= 10.0;
					}
				}
				// One extra step of headroom: -23.4 ends at -10 and 20 ends at 40.
				refLevel += 10.0;				
				this._YScaleRefLevel.Value = refLevel;
			}
		}
	}
}
