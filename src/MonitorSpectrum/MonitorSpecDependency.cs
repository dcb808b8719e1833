/*
 * Supplies monitor-spectrum dependency nodes. Three gate nodes reuse the shared gate logic but
 * force the normal swept RBW filter type. Two nodes recompute center-frequency and span limits
 * from the platform and active databases, and the defaults from the selected input path. The RF2,
 * mmWave and UIR inputs each override those values in turn.
 */
using System;
using System.Collections;

using Keysight.SA.Data;
using Agilent.Physics;
using Common.DR;

using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Application;
using RBWType = BriroDor.MAC.PhysicsEnums.RBWType;

namespace BriroDor.Measurements.MonitorSpectrum
{
	#region Gate Dependency Classes

	public class MonitorSpecGateReferenceDepInfo : GateReferenceDepInfo
	{
		public MonitorSpecGateReferenceDepInfo(BriroDor.InstInterfaces.IDataDictionary dataDictionary,
			System.Type[] superiors)
			: base(dataDictionary, superiors)
		{
			// _name holds the base class's type name, not this subclass's.
			_name = typeof(BriroDor.Measurements.GateReferenceDepInfo).Name;
		}

		/// <summary>
		/// All three gate nodes make the same override: the filter type is always RBWType.Normal,
		/// whatever the base would choose.
		/// </summary>
		protected override void SetFilterType()
		{
			// Monitor spectrum in WLAN/cellular/flexray revers to normal swept settings
			this.SOAppsGateUtilObj.SetFilterType(RBWType.Normal);
		}
	}

	public class MonitorSpecCompensatedGateDelayDepInfo : BriroDor.Measurements.CompensatedGateDelayDepInfo
	{
		public MonitorSpecCompensatedGateDelayDepInfo(IDataDictionary dict, Type[] superiors)
			: base(dict, superiors)
		{
			_name = typeof(CompensatedGateDelayDepInfo).Name;
		}

		protected override void SetFilterType()
		{
			// Monitor spectrum in WLAN/cellular/flexray revers to normal swept settings
			this.SOAppsGateUtilObj.SetFilterType(RBWType.Normal);
		}
	}

	public class MonitorSpecCompensatedGateLengthDepInfo : BriroDor.Measurements.CompensatedGateLengthDepInfo
	{
		public MonitorSpecCompensatedGateLengthDepInfo(IMeasurement measurement, Type[] superiors)
			: base(measurement, superiors)
		{
			_name = typeof(CompensatedGateLengthDepInfo).Name;
		}

		protected override void SetFilterType()
		{
			// Monitor spectrum in WLAN/cellular/flexray revers to normal swept settings
			this.SOAppsGateUtilObj.SetFilterType(RBWType.Normal);
		}
	}

	#endregion Gate Dependency Classes

	public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
	{
		public CurrentCFMinMaxDepInfo(IDataDictionary dic) : base(dic)
		{ }

		/// <summary>
		/// Starts from a default CF of 1e9 and the platform span limit, overrides both for RF input
		/// 2 (with mmWave overriding further), and overrides them again for UIR. It then applies
		/// the span limits and a CF range narrowed by 5 on each side.
		/// </summary>
		protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
		{
			var cfParam = _dic.SafeGet<InputFreqSetParameter>("Center Frequency");
			var spanParam = _dic.SafeGet<IFrequencyParameter>("Span");
			var inputPortParam = _dic.SafeGet<IEnumParameter>("Input Port");
			var rfInputPortParam = _dic.SafeGet<IEnumParameter>("RF Input Port");
			var activedb = _dic.SafeGet<ActiveDatabase>("ActiveDB");
			var platDb = _dic.SafeGet<Hashtable>("PlatformDatabase");

			double freqMax = 1e9;
			double spanFreqMaxVal = (double)platDb["FreqMax"];
			if (IoUtils.RF2Selected)
			{
				freqMax = (double)platDb["RFPreselPort2CFDef"];
				spanFreqMaxVal = (double)platDb["RFPreselFreqRangePort2"];
				// MMWave external input settings supercedes the RF external input settings  
				if (IoUtils.RFInput2mmWaveAvailable)
				{
					freqMax = (double)platDb["RF2InputmmWaveCFDefault"];
					spanFreqMaxVal = (double)platDb["RF2InputmmWaveSpanMax"];
				}
				//Make sure span does not exceed range of RF preselected
				if (spanParam.Value > clipMax)
					spanParam.Value = clipMax;

				if ((cfParam.Value) > (clipMax - spanParam.Value / 2))
					cfParam.Value = (clipMax - spanParam.Value / 2);
			}

			// UIR
			if (inputPortParam.Value.Equals(SignalInput.UIR))
			{
				double hwMin = (double)activedb["ExmCfHwMin"];
				double hwMax = (double)activedb["ExmCfHwMax"];
				freqMax = (hwMin + hwMax) / 2;
				spanFreqMaxVal = hwMax - hwMin;
			}

			// span is always spanFreqMaxVal, always starting from 10 Hz
			FreqAdjUtilities.SafeSetMinMaxValue(spanParam, 10, spanFreqMaxVal);

			// CF
			// shrink frequency range by 5 on each side
			clipMax -= 5;
			clipMin += 5;
			cfParam.Refresh();
			FreqAdjUtilities.SafeSetMinMaxValue(cfParam, clipMin, clipMax);
			// The default is set after the limits, so it is freqMax from whichever input branch
			// applied last.
			cfParam.DefaultValue = freqMax;
		}
	}

	public class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo
	{
		public EXMCFMinMaxDepInfo(IDataDictionary dic)
			: base(dic)
		{ }

		/// <summary>
		/// Sets limits only on the UIR sub-parameter of the center frequency, using the same inward
		/// shrink of 5. Its default is the midpoint of the hardware range, and its value is reset
		/// to that default only when the caller asks for it.
		/// </summary>
		protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue)
		{
			var cfParam = _dic.SafeGet<InputFreqSetParameter>("Center Frequency");
			var activedb = _dic.SafeGet<ActiveDatabase>("ActiveDB");

			// UIR
			double hwMin = (double)activedb["ExmCfHwMin"];
			double hwMax = (double)activedb["ExmCfHwMax"];
			double freqMax = (hwMin + hwMax) / 2;
			// CF
			// shrink frequency range by 5 on each side
			clipMax -= 5;
			clipMin += 5;
			cfParam.Refresh();

			IFrequencyParameter UIRCenterFrequency = (IFrequencyParameter)cfParam.GetParameter(SignalInput.UIR);
			FreqAdjUtilities.SafeSetMinMaxValue(UIRCenterFrequency, clipMin, clipMax);
			UIRCenterFrequency.DefaultValue = freqMax;
			if (isNeedToUpdateCfValue)
			{
				UIRCenterFrequency.Value = UIRCenterFrequency.DefaultValue;
			}
		}
	}
}
