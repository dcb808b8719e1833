/*
 * While X auto scaling is on, sets the X scale per division so the sweep time fills the display.
 * It reruns when auto scaling or the used capture time changes.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class XScaleDivDepInfo : DataObjDepInfo
	{
		private readonly IDoubleParameter _xScaleDiv;
		private readonly IBooleanParameter _xAutoScaling;
		private readonly IDoubleParameter _CaptureTime;

		private static Type[] _superiors = new Type[]
		{
			typeof(XAutoScalingDepInfo),
			typeof(UsedCaptureTimeDepInfo)
		};

		public XScaleDivDepInfo(IDataDictionary data)
			: base(data.SafeGet<IDoubleParameter>("SPEC_XScalePerDivIQ"), data, _superiors)
		{
			this._xScaleDiv = data.SafeGet<IDoubleParameter>("SPEC_XScalePerDivIQ");
			this._xAutoScaling = data.SafeGet<IBooleanParameter>("SPEC_XAutoScaleIQ");
			this._CaptureTime = data.SafeGet<IDoubleParameter>("SPEC_SweepTime");
		}

		public override void Adjust()
		{
			if(this._xAutoScaling.Value)
			{
				double start = 0.0;
				double stop = this._CaptureTime.Value;
				// Ten divisions from 0 to the sweep time: a 2 ms sweep gives 0.2 ms per division.
				// With auto scaling off the user's value stays.
				this._xScaleDiv.Value = (stop - start) / 10.0;
			}
		}
	}
}
