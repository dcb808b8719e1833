/*
 * Turns the "SPEC_XAutoScaleIQ" flag off when the X scale per division or X reference level is
 * edited directly. Both nodes are its superiors, so their changes reach Adjust as instigator and
 * are matched by type name.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class XAutoScalingDepInfo : DataObjDepInfo
	{
		private IBooleanParameter _XAutoScaleIQ;

		private static Type[] _superiors = new Type[]
		{
			typeof(XScaleDivDepInfo),
			typeof(XScaleRefLevelDepInfo)
		};

		public XAutoScalingDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("SPEC_XAutoScaleIQ"), data, _superiors)
		{
			this._XAutoScaleIQ = data.SafeGet<IBooleanParameter>("SPEC_XAutoScaleIQ");
		}

		public override void Adjust()
		{
			base.Adjust();

			//check Instigator
			if (this._dependencyResolver.Instigator == null)
				return;

			string instigator = this._dependencyResolver.Instigator.Name;
			// Only these two instigators switch auto scaling off; any other change leaves the flag
			// untouched.
			if (instigator == typeof(XScaleRefLevelDepInfo).Name
				|| instigator == typeof(XScaleDivDepInfo).Name)
			{
				this._XAutoScaleIQ.Value = false;
			}
		}
	}
}
