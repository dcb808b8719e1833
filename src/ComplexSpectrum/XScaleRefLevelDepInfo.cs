/*
 * Maintains the X reference level. A used capture time change resizes the level's step to a tenth
 * of the sweep time, and while X auto scaling is on the level goes to 0, half or all of the sweep
 * time, following the reference position. Its superiors are the reference position, auto scaling
 * and used capture time nodes.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class XScaleRefLevelDepInfo : DataObjDepInfo
	{
		private readonly IDoubleParameter _xScaleRefLevel;
		private readonly IEnumParameter _xScaleRefPos;
		private readonly IBooleanParameter _xAutoScaling;
		private readonly IDoubleParameter _CaptureTime;

		private static Type[] _superiors = new Type[]
		{
			typeof(XScaleRefPosDepInfo),
			typeof(XAutoScalingDepInfo),
			typeof(UsedCaptureTimeDepInfo)
		};

		public XScaleRefLevelDepInfo(IDataDictionary data)
			: base(data.SafeGet<IDoubleParameter>("SPEC_XRefLevelIQ"), data, _superiors)
		{
			this._xScaleRefLevel = data.SafeGet<IDoubleParameter>("SPEC_XRefLevelIQ");
			this._xScaleRefPos = data.SafeGet<IEnumParameter>("SPEC_XRefPositionIQ");
			this._xAutoScaling = data.SafeGet<IBooleanParameter>("SPEC_XAutoScaleIQ");
			this._CaptureTime = data.SafeGet<IDoubleParameter>("SPEC_SweepTime");

		}

		public override void Adjust()
		{
			// Without an instigator neither the step nor the auto value is updated.
			if (this._dependencyResolver.Instigator == null)
				return;

			string instigator = this._dependencyResolver.Instigator.Name;
			if (instigator == typeof(UsedCaptureTimeDepInfo).Name)
			{
				// One step per division: a 1 ms sweep gives a 0.1 ms step.
				double step = this._CaptureTime.Value / 10.0;
				this._xScaleRefLevel.StepProvider = new ConstantStepProvider(step);	
			}

			if(this._xAutoScaling.Value)
			{
				double PositionLeft = 0.0;

				// For a 1 ms sweep, Center gives 0.5 ms and Right 1 ms.
				double PositionCenter = this._CaptureTime.Value / 2.0;
				double PositionRight = this._CaptureTime.Value;

				int pos = (int)this._xScaleRefPos.Value;
				double autoRefLevel = 0.0;
				switch((XRefPositionEnum)this._xScaleRefPos.Value)
				{
					case XRefPositionEnum.Center:
						autoRefLevel = PositionCenter;
						break;
					case XRefPositionEnum.Right:
						autoRefLevel = PositionRight;
						break;
					// Any position other than Center or Right falls through to Left, giving 0.
					default:
					case XRefPositionEnum.Left:
						autoRefLevel = PositionLeft;
						break;
				}
				this._xScaleRefLevel.Value = autoRefLevel;
			}
		}
	}	
}
