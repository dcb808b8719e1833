/*
 * Keeps related measurement parameters consistent with one another. Each class is bound to one
 * target parameter (_externalObj / ExternalObject) and to a list of superior keys (SuperiorList),
 * which it looks up in the shared data dictionary _data. Adjust recomputes the target, or its
 * limits, from those superiors. FirstChange pushes the target's current value back onto the
 * superiors or onto related settings. Most handlers read superiors by position, so the order of
 * keys passed to each constructor is part of that class's contract.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.VSA
{
	/// <summary>
	/// Target is one band edge, SuperiorList[0] is the band center and SuperiorList[1] is the band
	/// span. Example: center 10 and span 4 give a left edge of 8 and a right edge of 12.
	/// </summary>
	internal class BandPowerDepInfo : MarkerDepInfoBase
	{
		private IDoubleParameter _otherLimit = new DoubleParameter();
		private IDoubleParameter _myLimit = new DoubleParameter();
		public BandPowerDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn)
		{
		}

		public override void Adjust()
		{
			IDoubleParameter setting = _externalObj as IDoubleParameter;
			IDoubleParameter dParam = _data[SuperiorList[0]] as IDoubleParameter;
			IDoubleParameter span = _data[SuperiorList[1]] as IDoubleParameter;
			// If either superior is NaN, the target is left untouched.
			if (double.IsNaN(dParam.Value) || double.IsNaN(span.Value))
				return;
			double val;
			// Keys starting with MarkerBandLeft get the lower edge; every other key gets the upper
			// edge.
			if (setting.Key.StartsWith(NameStringMarker.MarkerBandLeft))
				val = dParam.Value - span.Value / 2;
			else
				val = dParam.Value + span.Value / 2;
			setting.Value = val;
		}

		public override void FirstChange()
		{
			IDoubleParameter setting = _externalObj as IDoubleParameter;
			IDoubleParameter dParam = _data[SuperiorList[0]] as IDoubleParameter;
			IDoubleParameter bpSpan = _data[SuperiorList[1]] as IDoubleParameter;
			if (double.IsNaN(dParam.Value) || double.IsNaN(bpSpan.Value))
				return;
			// The edge that was not edited stays fixed. Example: center 10 and span 4 (8..12) with
			// the left edge set to 9 give span 12-9=3, then center 12-1.5=10.5.
			double left, right;
			left = dParam.Value - bpSpan.Value / 2;
			right = dParam.Value + bpSpan.Value / 2;
			SetLimit(_otherLimit, setting.Value);
			if (setting.Key.StartsWith(NameStringMarker.MarkerBandLeft))
			{
				// Span must be written before center, because the center is computed from the new
				// span.
				bpSpan.Value = right - setting.Value;
				dParam.Value = right - bpSpan.Value / 2;
			}
			else
			{
				bpSpan.Value = setting.Value - left;
				dParam.Value = left + bpSpan.Value / 2;
			}
		}

		/// <summary>
		/// Gets the marker number from the target key and reads that marker's trace-number
		/// parameter. That parameter is 1-based, so 1 is subtracted to index Measurement.Traces.
		/// </summary>
		private ITraceView MkrTrc
		{
			get
			{
				IDoubleParameter setting = _externalObj as IDoubleParameter;
				int marker = MeasUtil.KeyTrace(setting.Key);
				int trcnum = ((IIntParameter)MkrKey(NameStringMarker.MarkerTraceNum, marker)).Value - 1;
				return Measurement.Traces[trcnum];
			}
		}

		private void SetLimit(IDoubleParameter limit, double newval)
		{
		}
	}

	/// <summary>
	/// Caps the target by setting its MaxValue, not its Value, to the smallest current value among
	/// its superiors. Example: superiors at 500 and 300 give a MaxValue of 300.
	/// </summary>
	public class MaxParamDepInfo : VsaDepInfoBase
	{
		public MaxParamDepInfo(IDataDictionary dict, string targetKey, string dependsOn)
			: base(dict, targetKey, new string[] { dependsOn })
		{
		}

		public MaxParamDepInfo(IDataDictionary dict, string targetKey, string[] dependsOnArr)
			: base(dict, targetKey, dependsOnArr)
		{
		}
		// Sets the value of the Max To Minimum of other Numeric Parameters (e.g. start/stop, center/span)
		public override void Adjust()
		{
			IParameter target = _externalObj;
			// Only superiors of the same numeric kind as the target count; a superior of any other
			// type is skipped.
			if (target is IIntParameter)
			{
				int maximum = Int32.MaxValue;
				foreach (string key in SuperiorList)
				{
					IIntParameter iParam = _data[key] as IIntParameter;
					if (iParam != null)
					{
						if (iParam.Value < maximum)
							maximum = iParam.Value;
					}
				}
				// If no superior matched, or all held Int32.MaxValue, the existing limit is kept.
				if (maximum != Int32.MaxValue)
					(target as IIntParameter).MaxValue = maximum;
			}
			else if (target is IDoubleParameter)
			{
				double maximum = double.MaxValue;
				foreach (string key in SuperiorList)
				{
					IDoubleParameter dParam = _data[key] as IDoubleParameter;
					if (dParam != null)
					{
						if (dParam.Value < maximum)
							maximum = dParam.Value;
					}
				}
				// Same rule as the integer branch; double.MaxValue is the marker for no usable
				// superior.
				if (maximum != double.MaxValue)
					(target as IDoubleParameter).MaxValue = maximum;
			}
		}
	}

	/// <summary>
	/// Expects SuperiorList as [0] exponential flag, [1] hardware-average flag, [2] average mode,
	/// [3] average type. It maps these onto one AverageStyle.
	/// </summary>
	public class GlacierAvgTypeDepInfo : VsaDepInfoBase
	{
		public GlacierAvgTypeDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn)
		{
		}

		public override void Adjust()
		{
			IEnumParameter setting = _externalObj as IEnumParameter;
			bool hardAvg = _data.SafeGet<IBooleanParameter>(SuperiorList[1]).Value;
			if (hardAvg)
			{
				IEnumParameter avgModeParam = _data[SuperiorList[2]] as IEnumParameter;
				AvgMode avgMode = (AvgMode)(avgModeParam.Value);
				IEnumParameter avgTypeParam = _data[SuperiorList[3]] as IEnumParameter;
				AvgType avgType = (AvgType)avgTypeParam.Value;
				bool haveExp = _data.SafeGet<IBooleanParameter>(SuperiorList[0].ToString()).Value;
				if (avgType == AvgType.RMS)
				{
					// For each type, the exponential variant is chosen only when the flag in [0]
					// is set and the mode is not Repeat. Any type other than RMS or Time maps to
					// PeakHold or StablePeakHold.
					if (haveExp && avgMode != AvgMode.Repeat)
						setting.Value = AverageStyle.RmsExp;
					else
						setting.Value = AverageStyle.Rms;
				}
				else if (avgType == AvgType.Time)
				{
					if (haveExp && avgMode != AvgMode.Repeat)
						setting.Value = AverageStyle.TimeExp;
					else
						setting.Value = AverageStyle.Time;
				}
				else
				{
					if (haveExp && avgMode != AvgMode.Repeat)
						setting.Value = AverageStyle.PeakHold;
					else
						setting.Value = AverageStyle.StablePeakHold;
				}
			}
			else
			{
				setting.Value = AverageStyle.Off;
			}
		}
	}

	/// <summary>
	/// Same key order as GlacierAvgTypeDepInfo. The target is forced true while the flag in [1] is
	/// set; otherwise it mirrors the flag in [0].
	/// </summary>
	public class GlacierContDepInfo : VsaDepInfoBase
	{
		public GlacierContDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn)
		{
		}

		public override void Adjust()
		{
			IBooleanParameter setting = _externalObj as IBooleanParameter;
			bool hardAvg = _data.SafeGet<IBooleanParameter>(SuperiorList[1]).Value;
			if (hardAvg)
			{
				setting.Value = true;
			}
			else
			{
				bool haveExp = _data.SafeGet<IBooleanParameter>(SuperiorList[0].ToString()).Value;
				setting.Value = haveExp;
			}
		}
	}

	/// <summary>
	/// Same key order as GlacierAvgTypeDepInfo. While [1] is set, the target is true only for
	/// Repeat mode with [0] set. While [1] is clear, the target keeps its value.
	/// </summary>
	public class GlacierRepeatDepInfo : VsaDepInfoBase
	{
		public GlacierRepeatDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn)
		{
		}

		public override void Adjust()
		{
			IBooleanParameter setting = _externalObj as IBooleanParameter;
			bool hardAvg = _data.SafeGet<IBooleanParameter>(SuperiorList[1]).Value;
			if (hardAvg)
			{
				bool haveExp = _data.SafeGet<IBooleanParameter>(SuperiorList[0].ToString()).Value;
				IEnumParameter avgModeParam = _data[SuperiorList[2]] as IEnumParameter;
				AvgMode avgMode = (AvgMode)(avgModeParam.Value);
				setting.Value = avgMode == AvgMode.Repeat && haveExp;
			}
		}
	}

	/// <summary>
	/// Has no superiors; it only refuses the Time average type on the target itself.
	/// </summary>
	public class AvgTypeNoTimeDepInfo : global::Common.DR.DataObjDepInfo
	{
		private IEnumParameter _avgType;
		public AvgTypeNoTimeDepInfo(IParameter targetVal)
			: base(targetVal, new string[] { }, "AvgTypeNoTimeDepInfo")
		{
			_avgType = targetVal as IEnumParameter;
		}

		public override void FirstChange()
		{
			// Base handling runs first. A Time value is then reverted to PreviousValue, so the
			// parameter is left on whatever it held before.
			base.FirstChange();
			AvgType avgType = (AvgType)_avgType.Value;
			if (avgType == AvgType.Time)
			{
				_avgType.Value = _avgType.PreviousValue;
			}
		}
	}

	/// <summary>
	/// Target is SuperiorList[0] scaled by 100. Example: 0.99 shows as 99, and entering 95 stores
	/// 0.95.
	/// </summary>
	internal class ObwScaleDepInfo : VsaDepInfoBase
	{
		public ObwScaleDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn)
		{
		}

		public override void Adjust()
		{
			IDoubleParameter percentParam = _data[SuperiorList[0]] as IDoubleParameter;
			double percentValue = percentParam.Value * 100;
			_externalObj.Value = percentValue;
		}

		public override void FirstChange()
		{
			double percentValue = (double)_externalObj.Value / 100;
			IDoubleParameter percentParam = _data[SuperiorList[0]] as IDoubleParameter;
			percentParam.Value = percentValue;
		}
	}

	/// <summary>
	/// Snaps the target to the nearest power of two between 16 and 0.00390625.
	/// </summary>
	internal class ApertureDepInfo : VsaDepInfoBase
	{
		public ApertureDepInfo(IDataDictionary dict, string targetKey)
			: base(dict, targetKey)
		{
		}

		public override void FirstChange()
		{
			IDoubleParameter setting = _externalObj as IDoubleParameter;
			setting.Value = ApertureNearest(setting.Value);
		}

		/// <summary>
		/// Walks down from 16, halving each time, until pct exceeds apt. It then picks apt or the
		/// previous step (last), whichever is closer. Ties go to the lower step. Example: 7 lies
		/// between 4 and 8 and 8-7 &lt; 7-4, so it returns 8; 6 returns 4. Any value above 16
		/// returns 16, and any value at or below 0.00390625 returns 0.00390625.
		/// </summary>
		private double ApertureNearest(double pct)
		{
			double apt = 16;
			double last = apt;
			while (apt >= 0.00390625)
			{
				if (pct > apt)
				{
					if (last - pct < pct - apt)
						apt = last;
					return apt;
				}
				last = apt;
				apt /= 2;
			}
			return 0.00390625;
		}
	}

	public class ResBwDepInfo : VsaDepInfoBase
	{
		public ResBwDepInfo(IDataDictionary dict, string targetKey, string dependsOn)
			: base(dict, targetKey, new string[] { dependsOn })
		{
		}

		/// <summary>
		/// Only acts when the RBW type is Span, and does nothing while booting, presetting or
		/// recalling. Example: a span of 1e6 with a ratio of 0.01 gives a ResBW of 1e4.
		/// </summary>
		public override void Adjust()
		{
			if (IsBooting)
				return;
			if (Measurement.IsPresetting || Measurement.IsRecalling)
				return;
			VsaMeasurementBase meas = Measurement as VsaMeasurementBase;

			IFrequencyParameter span = _data[NameStringMeas.InputSpan] as IFrequencyParameter;
			IFrequencyParameter resbw = _data[NameStringMeas.ResBW] as IFrequencyParameter;
			IEnumParameter rbwType = _data[NameStringMeas.RbwType] as IEnumParameter;
			IDoubleParameter ratio = _data[NameStringMeas.RbwSpanRatio] as IDoubleParameter;

			if ((RBWType)(rbwType.Value) == RBWType.Span)
			{
				if (meas != null)
					meas.SetChange(span);  //trick dependency system into doing this job last
				resbw.Value = span.Value * ratio.Value;
			}
		}

		/// <summary>
		/// Editing the target while the RBW type is Min switches the type to Span, unless the
		/// system is booting or updating.
		/// </summary>
		public override void FirstChange()
		{
			if (IsBooting)
				return;

			if (Measurement.Measurement.IsUpdating)
				return;

			IEnumParameter rbwType = _data[NameStringMeas.RbwType] as IEnumParameter;
			if (rbwType.Value.Equals(RBWType.Min))
				rbwType.Value = RBWType.Span;
		}
	}

	public class RbwSpanRatioDepInfo : VsaDepInfoBase
	{
		public RbwSpanRatioDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn)
		{
		}

		/// <summary>
		/// Recomputes the stored ratio as ResBW / span. A span of zero or less leaves the old ratio
		/// in place, which avoids dividing by zero.
		/// </summary>
		public override void Adjust()
		{
			IFrequencyParameter span = _data[NameStringMeas.InputSpan] as IFrequencyParameter;
			IFrequencyParameter resbw = _data[NameStringMeas.ResBW] as IFrequencyParameter;
			IDoubleParameter ratio = ExternalObject as IDoubleParameter;

			if (span.Value > 0)
				ratio.Value = resbw.Value / span.Value;
		}
	}

	public class ResBwTypeDepInfo : VsaDepInfoBase
	{
		public ResBwTypeDepInfo(IDataDictionary dict, string targetKey, string dependsOn)
			: base(dict, targetKey, new string[] { dependsOn })
		{
		}

		/// <summary>
		/// While the flag in SuperiorList[0] is set, the Min member of the RBW-type enum is
		/// disabled. A current Min value is moved to Span first, so the parameter never rests on a
		/// disabled member. Clearing the flag enables Min again.
		/// </summary>
		public override void Adjust()
		{
			IBooleanParameter enable = _data[SuperiorList[0]] as IBooleanParameter;
			IEnumParameter rbwType = ExternalObject as IEnumParameter;

			var members = rbwType.Members.GetEnumMemberInfo();

			// Only the first member equal to Min is handled; the loop stops there.
			foreach (EnumMemberInfo member in members)
			{
				if (member.EnumValue.Equals(RBWType.Min))
				{
					if (enable.Value && rbwType.Value.Equals(RBWType.Min))
						rbwType.Value = RBWType.Span;

					member.Enabled = !enable.Value;
					break;
				}
			}
		}
	}

	public class GateEnableDepInfo : VsaDepInfoBase
	{
		public GateEnableDepInfo(IDataDictionary dict, string targetKey)
			: base(dict, targetKey)
		{
		}

		/// <summary>
		/// Turning the target on forces the RBW type to Fixed. Turning it off changes nothing, and
		/// booting or updating skips the switch.
		/// </summary>
		public override void FirstChange()
		{
			bool enable = (bool)_externalObj.Value;
			if (enable)
			{
				if (IsBooting)
					return;

				if (Measurement.Measurement.IsUpdating)
					return;

				IEnumParameter rbwType = _data[NameStringMeas.RbwType] as IEnumParameter;
				if ((RBWType)(rbwType.Value) != RBWType.Fixed)
					rbwType.Value = RBWType.Fixed;
			}
		}
	}

	public class TimeLenDepInfo : VsaDepInfoBase
	{
		public TimeLenDepInfo(IDataDictionary dict, string targetKey)
			: base(dict, targetKey)
		{
		}

		/// <summary>
		/// Any edit of the target forces the RBW type to Fixed, except while booting or updating.
		/// </summary>
		public override void FirstChange()
		{
			if (IsBooting)
				return;

			if (Measurement.Measurement.IsUpdating)
				return;

			IEnumParameter rbwType = _data[NameStringMeas.RbwType] as IEnumParameter;
			if ((RBWType)(rbwType.Value) != RBWType.Fixed)
				rbwType.Value = RBWType.Fixed;
		}
	}

	/// <summary>
	/// Target equals SuperiorList[0] times _scaleBy in both directions. Example: a factor of 1000
	/// shows 2 as 2000, and entering 500 stores 0.5.
	/// </summary>
	public class ScaledPairDepInfo : VsaDepInfoBase
	{
		private double _scaleBy;
		public ScaledPairDepInfo(IDataDictionary dict, string targetKey, string dependsOn, double scaleBy)
			: base(dict, targetKey, new string[] { dependsOn })
		{
			_scaleBy = scaleBy;
			// A zero factor is replaced by 1, so FirstChange never divides by zero.
			if (_scaleBy == 0)
				_scaleBy = 1;
		}

		public override void Adjust()
		{
			IDoubleParameter myParam = _externalObj as IDoubleParameter;
			IDoubleParameter dependsOnParam = _data[SuperiorList[0]] as IDoubleParameter;
			myParam.Value = dependsOnParam.Value * _scaleBy;
		}

		public override void FirstChange()
		{
			IDoubleParameter myParam = _externalObj as IDoubleParameter;
			IDoubleParameter dependsOnParam = _data[SuperiorList[0]] as IDoubleParameter;
			dependsOnParam.Value = myParam.Value / _scaleBy;
		}
	}
	public class CenterFreqDepInfo : VsaDepInfoBase
	{
		public CenterFreqDepInfo(IDataDictionary dict, string targetKey)
			: base(dict, targetKey)
		{
		}

		/// <summary>
		/// When the measurement state reports EnableChanged, editing the target turns SigTrk off if
		/// it was on.
		/// </summary>
		public override void FirstChange()
		{
			if (Measurement.Measurement.State.EnableChanged == false)
				return;

			IBooleanParameter sigTrk = _data[NameStringMeas.SigTrk] as IBooleanParameter;
			if (sigTrk.Value)
				sigTrk.Value = false;
		}
	}
	public class CfSpanDepInfo : VsaDepInfoBase
	{
		public CfSpanDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn)
		{
		}

		/// <summary>
		/// Derives start and stop from center and span through fixed keys rather than SuperiorList.
		/// Example: center 100 and span 20 give 90..110.
		/// </summary>
		public override void Adjust()
		{
			IFrequencyParameter start = _data[NameStringNewMeas.StartFrequency] as IFrequencyParameter;
			IFrequencyParameter stop = _data[NameStringNewMeas.StopFrequency] as IFrequencyParameter;
			IFrequencyParameter center = _data[NameStringMeas.InputCenter] as IFrequencyParameter;
			IFrequencyParameter span = _data[NameStringMeas.InputSpan] as IFrequencyParameter;

			start.Value = center.Value - span.Value / 2;
			stop.Value = center.Value + span.Value / 2;
		}
		/// <summary>
		/// Editing start or stop turns SigTrk off. The span is then kept within the InputSpan
		/// limits, and center and span are rewritten from the edges.
		/// </summary>
		public override void FirstChange()
		{
			IBooleanParameter sigTrk = _data[NameStringMeas.SigTrk] as IBooleanParameter;
			if (sigTrk.Value)
				sigTrk.Value = false;

			IFrequencyParameter start = _data[NameStringNewMeas.StartFrequency] as IFrequencyParameter;
			IFrequencyParameter stop = _data[NameStringNewMeas.StopFrequency] as IFrequencyParameter;
			IFrequencyParameter center = _data[NameStringMeas.InputCenter] as IFrequencyParameter;
			IFrequencyParameter span = _data[NameStringMeas.InputSpan] as IFrequencyParameter;

			double maxSpan = _data.SafeGet<IFrequencyParameter>(NameStringMeas.InputSpan).MaxValue;
			double minSpan = _data.SafeGet<IFrequencyParameter>(NameStringMeas.InputSpan).MinValue;
			double newSpan = stop.Value - start.Value;
			// A span out of range is repaired by moving the edge that was not edited. Example: max
			// 10 with start 0 and stop 15, where start was edited, sets stop to 10.
			if (newSpan > maxSpan)
			{
				if (_externalObj.Key == NameStringNewMeas.StartFrequency)
					stop.Value = start.Value + maxSpan;
				else
					start.Value = stop.Value - maxSpan;
			}
			else if (newSpan < minSpan)
			{
				if (_externalObj.Key == NameStringNewMeas.StartFrequency)
					stop.Value = start.Value + minSpan;
				else
					start.Value = stop.Value - minSpan;
			}

			// When Measurement is not a VsaMeasurementBase, center and span are not updated from
			// the edges.
			VsaMeasurementBase meas = Measurement as VsaMeasurementBase;
			if (meas != null)
			{
				// Center and span are written inside one change group, which is disposed at the
				// end of the using block.
				using (meas.NewChangeGroup())
				{
					center.Value = (start.Value + stop.Value) / 2;
					span.Value = stop.Value - start.Value;
				}
			}
		}
	}
	public class FreqStepAutoDepInfo : VsaDepInfoBase
	{
		public FreqStepAutoDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn)
		{
		}

		/// <summary>
		/// While auto is on, the step is a tenth of the span. Example: a span of 20e6 gives a step
		/// of 2e6.
		/// </summary>
		public override void Adjust()
		{
			IBooleanParameter stepAuto = _data[SuperiorList[0]] as IBooleanParameter;
			if (stepAuto.Value)
			{
				IFrequencyParameter span = _data[SuperiorList[1]] as IFrequencyParameter;
				IFrequencyParameter step = ExternalObject as IFrequencyParameter;
				step.Value = span.Value / 10;
			}
		}
		/// <summary>
		/// Any edit of the step turns auto off. It is read by name rather than through
		/// SuperiorList[0].
		/// </summary>
		public override void FirstChange()
		{
			IBooleanParameter stepAuto = _data[NameStringMeas.InputCenterStepAuto] as IBooleanParameter;
			stepAuto.Value = false;
		}
	}
	internal class XEyeDepInfo : VsaDepInfoBase
	{
		public XEyeDepInfo(IDataDictionary dict, string targetKey)
			: base(dict, targetKey)
		{
		}

		/// <summary>
		/// Rounds to whole numbers above 1 and to one decimal otherwise: 2.6 becomes 3 and 0.46
		/// becomes 0.5. Math.Round's default rounds midpoints to even, so 2.5 becomes 2.
		/// </summary>
		public override void FirstChange()
		{
			IDoubleParameter xValParam = _externalObj as IDoubleParameter;
			double xValue = xValParam.Value;
			int digits = (xValue > 1) ? 0 : 1;
			xValue = Math.Round(xValue, digits);
			_externalObj.Value = xValue;
		}
	}
	internal class TriggerExtLevelDepInfo : VsaDepInfoBase
	{
		public TriggerExtLevelDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn)
		{
		}

		/// <summary>
		/// Only the External1 trigger style uses SuperiorList[1]; every other style leaves the
		/// target unchanged.
		/// </summary>
		public override void Adjust()
		{
			IEnumParameter setting = (_data[SuperiorList[0]] as IEnumParameter);
			TriggerStyle triggerType = (TriggerStyle)setting.Value;

			IAmplitudeParameter changethis;
			switch (triggerType)
			{
				case TriggerStyle.External1:
					changethis = _data[SuperiorList[1]] as IAmplitudeParameter;
					break;

				default:
					return;
			}
			// switch values
			IAmplitudeParameter exttrigger = ExternalObject as IAmplitudeParameter;
			// Copies the stored level into the target, then writes the target's resulting value
			// back, so both end up holding the same value.
			exttrigger.Value = changethis.Value;
			changethis.Value = exttrigger.Value;
		}
	}
	internal class TriggerEnumDepInfo : VsaDepInfoBase
	{
		public TriggerEnumDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn)
		{
		}

		public override void Adjust()
		{
			IEnumParameter setting = (_data[SuperiorList[0]] as IEnumParameter);
			TriggerStyle triggerType = (TriggerStyle)setting.Value;
			// When the resolver's instigator is the trigger-type parameter, the setting is
			// registered with SetChange on the measurement.
			if (_dependencyResolver.Instigator != null && _dependencyResolver.Instigator.Name == NameStringMeas.TriggerType)
			{
				VsaMeasurementBase meas = Measurement as VsaMeasurementBase;
				if (meas != null)
					meas.SetChange(setting);
			}
			IParameter changethis;
			IParameter toModify;
			// Free does nothing, Magnitude pairs with SuperiorList[1], and every other style pairs
			// with SuperiorList[2]. Values are then exchanged the same way as in
			// TriggerExtLevelDepInfo.
			switch (triggerType)
			{
				case TriggerStyle.Free:
					return;
				case TriggerStyle.Magnitude:
					changethis = _data[SuperiorList[1]] as IParameter;
					break;

				default:
					changethis = _data[SuperiorList[2]] as IParameter;
					break;
			}
			toModify = ExternalObject as IParameter;

			toModify.Value = changethis.Value;
			changethis.Value = toModify.Value;
		}
	}
	internal class TriggerTimeDepInfo : VsaDepInfoBase
	{
		public TriggerTimeDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn)
		{
		}

		/// <summary>
		/// Expects SuperiorList as [0] trigger style, then a delay and flag pair per style: [1]/[2]
		/// Magnitude, [3]/[4] default, [5]/[6] ProtocolEvt, [7]/[8] ProtChanDet, [9]/[10]
		/// ProtFrameAligned.
		/// </summary>
		public override void Adjust()
		{
			IEnumParameter setting = (_data[SuperiorList[0]] as IEnumParameter);
			TriggerStyle triggerType = (TriggerStyle)setting.Value;

			ITimeParameter changethis;
			IBooleanParameter isCurrent;
			switch (triggerType)
			{
				case TriggerStyle.Free:
					return;
				case TriggerStyle.Magnitude:
					changethis = _data[SuperiorList[1]] as ITimeParameter;
					isCurrent = _data[SuperiorList[2]] as IBooleanParameter;
					break;
				case TriggerStyle.ProtocolEvt:
					// A list too short to hold a style's pair falls back to the default pair at
					// [3]/[4].
					if (SuperiorList.Count < 7)
					{
						goto default;
					}
					changethis = _data[SuperiorList[5]] as ITimeParameter;
					isCurrent = _data[SuperiorList[6]] as IBooleanParameter;
					break;
				case TriggerStyle.ProtChanDet:
					if (SuperiorList.Count < 9)
					{
						goto default;
					}
					changethis = _data[SuperiorList[7]] as ITimeParameter;
					isCurrent = _data[SuperiorList[8]] as IBooleanParameter;
					break;
				case TriggerStyle.ProtFrameAligned:
					if (SuperiorList.Count < 11)
					{
						goto default;
					}
					changethis = _data[SuperiorList[9]] as ITimeParameter;
					isCurrent = _data[SuperiorList[10]] as IBooleanParameter;
					break;
				default:
					changethis = _data[SuperiorList[3]] as ITimeParameter;
					isCurrent = _data[SuperiorList[4]] as IBooleanParameter;
					break;
			}
			ITimeParameter triggerdelay = ExternalObject as ITimeParameter;
			// When the pair's flag is set, the delay is synchronized with its stored value;
			// otherwise the target delay is forced to 0.
			if (isCurrent.Value)
			{
				triggerdelay.Value = changethis.Value;
				changethis.Value = triggerdelay.Value;
			}
			else
			{
				triggerdelay.Value = 0;
			}
		}
	}
}
