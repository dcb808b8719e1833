using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class YScaleDivIQDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Number of vertical divisions the computed span is spread over.
		/// </summary>
		private const int NU_Y_DIVISION = 10;

		private IAmplitudeParameter _YScaleDiv;
		private IBooleanParameter _YAutoScaling;
		private IBooleanParameter _DoYAutoScale;
		private NativeSingleListParameter _ITrace;
		private NativeSingleListParameter _QTrace;

		private static Type[] _superiors = new Type[]
		{
			typeof(YAutoScalingIQDepInfo),
			typeof(DoYAutoScaleIQDepInfo)
		};

		public YScaleDivIQDepInfo(IDataDictionary data)
			: base(data.SafeGet<IDoubleParameter>("SPEC_YScalePerDivIQ"), data, _superiors)
		{
			this._YScaleDiv = data.SafeGet<IAmplitudeParameter>("SPEC_YScalePerDivIQ");
			this._YAutoScaling = data.SafeGet<IBooleanParameter>("SPEC_YAutoScaleIQ");
			this._DoYAutoScale = data.SafeGet<IBooleanParameter>("SPEC_DoYAutoScale_IQ");
			this._ITrace = this._data.SafeGet<NativeSingleListParameter>("SPEC_ITrace");
			this._QTrace = this._data.SafeGet<NativeSingleListParameter>("SPEC_QTrace");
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
				// With no request and no instigator there is nothing to react to.
				if (this._dependencyResolver.Instigator == null)
					return;
				string instigator = this._dependencyResolver.Instigator.Name;
				if (instigator == typeof(YAutoScalingIQDepInfo).Name)
				{
					shouldAdjust = true;
				}
			}

			if (shouldAdjust == true && this._YAutoScaling.Value)
			{
				double iMax = EdgeEvm.ArrayUtil.AbsMax(this._ITrace.Value);
				double qMax = EdgeEvm.ArrayUtil.AbsMax(this._QTrace.Value);
				// Taking the larger of the two peaks keeps both traces inside the same scale.
				double max = iMax > qMax ? iMax : qMax;

				// A peak at or below double.Epsilon, as for all-zero traces, would give a zero
				// scale, so the parameter's default is used.
				if (max <= double.Epsilon)
				{
					this._YScaleDiv.Value = this._YScaleDiv.DefaultValue;
					return;
				}

				// The 2·max span is spread over ten divisions and widened by 1/0.9 to fill 90% of
				// them: max 0.45 gives 0.9 / 10 / 0.9 = 0.1 per division.
				this._YScaleDiv.Value = (max * 2) / NU_Y_DIVISION / 0.9;
			}
		}
	}
}
