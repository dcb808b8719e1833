/*
 * Turns the "SPEC_YAutoScaleIQ" flag off when the IQ Y scale per division or IQ Y reference level
 * is edited directly. Both are its superiors, so their changes reach Adjust as instigator and are
 * matched by type name.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class YAutoScalingIQDepInfo : DataObjDepInfo
	{
		private IBooleanParameter _YAutoScaleIQ;

		private static Type[] _superiors = new Type[]
		{
			typeof(YScaleDivIQDepInfo),
			typeof(YScaleRefLevelIQDepInfo)
		};

		public YAutoScalingIQDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("SPEC_YAutoScaleIQ"), data, _superiors)
		{
			this._YAutoScaleIQ = data.SafeGet<IBooleanParameter>("SPEC_YAutoScaleIQ");
		}

		public override void Adjust()
		{
			base.Adjust();

			//check Instigator
			if (this._dependencyResolver.Instigator == null)
				return;

			string instigator = this._dependencyResolver.Instigator.Name;
			// Only these two instigators clear the flag; other changes leave it as it is.
			if (instigator == typeof(YScaleDivIQDepInfo).Name
				|| instigator == typeof(YScaleRefLevelIQDepInfo).Name)
			{
				this._YAutoScaleIQ.Value = false;
			}
		}
	}
}
