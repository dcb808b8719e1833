/*
 * Sets the IQ Y reference level to 0 when IQ Y auto scaling is on and a rescale is due. It is due
 * when "SPEC_DoYAutoScale_IQ" is set or YAutoScalingIQDepInfo is the instigator; with neither, or
 * with no instigator, the level is left alone. Its superiors are the IQ reference position, IQ
 * auto scaling and IQ request flag nodes.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class YScaleRefLevelIQDepInfo : DataObjDepInfo
	{
		private IDoubleParameter _YScaleRefLevel;
		private IEnumParameter _YScaleRefPos;
		private IDoubleParameter _YScaleDiv;
		private IBooleanParameter _YAutoScaling;
		private IBooleanParameter _DoYAutoScale;

		private static Type[] _superiors = new Type[]
		{
			typeof(YScaleRefPosIQDepInfo),
			typeof(YAutoScalingIQDepInfo),
			typeof(DoYAutoScaleIQDepInfo)
		};

		public YScaleRefLevelIQDepInfo(IDataDictionary data)
			: base(data.SafeGet<IDoubleParameter>("SPEC_YRefLevelIQ"), data, _superiors)
		{
			this._YScaleRefLevel = data.SafeGet<IDoubleParameter>("SPEC_YRefLevelIQ");
			this._YScaleDiv = data.SafeGet<IDoubleParameter>("SPEC_YScalePerDivIQ");
			this._YScaleRefPos = data.SafeGet<IEnumParameter>("SPEC_YRefPositionIQ");
			this._YAutoScaling = data.SafeGet<IBooleanParameter>("SPEC_YAutoScaleIQ");
			this._DoYAutoScale = data.SafeGet<IBooleanParameter>("SPEC_DoYAutoScale_IQ");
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

			// Without the request flag, only an IQ auto scaling change triggers the reset.
			if (!shouldAdjust)
			{
				if (this._dependencyResolver.Instigator == null)
					return;
				string instigator = this._dependencyResolver.Instigator.Name;
				if (instigator == typeof(YAutoScalingIQDepInfo).Name)
				{
					shouldAdjust = true;
				}
			}

			// Even when due, the level is kept unless IQ auto scaling is on.
			if (shouldAdjust == true && this._YAutoScaling.Value)
			{
				this._YScaleRefLevel.Value = 0.0;
			}
		}
	}
}
