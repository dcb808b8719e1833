/*
 * Turns the "SPEC_YAutoScale" flag off when the spectrum Y scale per division or Y reference level
 * is edited directly. Both are its superiors, so their changes reach Adjust as instigator and are
 * matched by type name.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class YAutoScalingDepInfo : DataObjDepInfo
	{
		private IBooleanParameter _YAutoScale;

		private static Type[] _superiors = new Type[]
		{
			typeof(YScaleDivDepInfo),
			typeof(YScaleRefLevelDepInfo)
		};

		public YAutoScalingDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("SPEC_YAutoScale"), data, _superiors)
		{
			this._YAutoScale = data.SafeGet<IBooleanParameter>("SPEC_YAutoScale");
		}

		public override void Adjust()
		{
			base.Adjust();

			//check Instigator
			if (this._dependencyResolver.Instigator == null)
				return;

			string instigator = this._dependencyResolver.Instigator.Name;
			// Only these two instigators clear the flag; other changes leave it as it is.
			if (instigator == typeof(YScaleDivDepInfo).Name
				|| instigator == typeof(YScaleRefLevelDepInfo).Name)
			{
				this._YAutoScale.Value = false;
			}
		}
	}
}
