/*
 * Resets the spectrum Y scale per division to 10 when Y auto scaling is on and a rescale is due.
 * It is due when "SPEC_DoYAutoScale_Spec" is set or the change came from YAutoScalingDepInfo.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class YScaleDivDepInfo : DataObjDepInfo
	{
		private IRelativeAmplitudeParameter _YScaleDiv;
		private IBooleanParameter _YAutoScaling;
		private IBooleanParameter _DoYAutoScale;

		private static Type[] _superiors = new Type[]
		{
			typeof(YAutoScalingDepInfo),
			typeof(DoYAutoScaleDepInfo)
		};

		public YScaleDivDepInfo(IDataDictionary data)
			: base(data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv"), data, _superiors)

		{
			this._YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
			this._YAutoScaling = data.SafeGet<IBooleanParameter>("SPEC_YAutoScale");
			this._DoYAutoScale = data.SafeGet<IBooleanParameter>("SPEC_DoYAutoScale_Spec");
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

			// Without the request flag, only an auto scaling change triggers; other instigators,
			// or none, keep the user's value.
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

			// Even when due, nothing changes unless auto scaling itself is on.
			if (shouldAdjust == true && this._YAutoScaling.Value)
			{
				this._YScaleDiv.Value = 10.0;
			}
		}
	}
}
