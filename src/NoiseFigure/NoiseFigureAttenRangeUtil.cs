/*
 * Supplies the range, display format, defaults and step size for an attenuation-range setting. It
 * picks between two value sets by IoUtils.RFInputPowerRangingAvailable: with power ranging it uses
 * absolute dBm values (-100 to 100, default -28), and without it relative dB values (0 to 40,
 * default 0).
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Utils;

namespace BriroDor.Measurements.NoiseFigure
{
	/// <summary>
	/// NoiseFigureAttenRangeUtil.
	/// </summary>
	public static class NoiseFigureAttenRangeUtil
	{
		#region Public Methods
		
		public static IDoubleParameter CreateAttenRangeParam()
		{
			if (IoUtils.RFInputPowerRangingAvailable)
			{
				// An absolute amplitude type matches the dBm format in GetFormatString; the
				// relative type below matches dB.
				IAmplitudeParameter ampParam = new AmplitudeParameter();
				return ampParam;
			}

			IRelativeAmplitudeParameter relAmpParam = new RelativeAmplitudeParameter();
			return relAmpParam;			
		}

		public static string GetFormatString()
		{
			if (IoUtils.RFInputPowerRangingAvailable)
			{
				// F0 rounds to whole units, so -28.4 formats as "-28dBm".
				return ("{0:F0}" + "dBm");
			}
			
			return ("{0:F0}" + "dB");
		}

		public static int GetMinValue()
		{
			if (IoUtils.RFInputPowerRangingAvailable)
			{
				return -100;
			}

			return 0;
		}

		public static int GetMaxValue()
		{
			if (IoUtils.RFInputPowerRangingAvailable)
			{
				return 100;
			}

			return 40;
		}

		public static int GetDefaultValue()
		{
			if (IoUtils.RFInputPowerRangingAvailable)
			{
				return -28;
			}

			return 0;
		}

		public static int GetUserCalMinDefaultValue()
		{
			if (IoUtils.RFInputPowerRangingAvailable)
			{
				return -28;
			}

			return 0;
		}

		public static int GetUserCalMaxDefaultValue(IDataDictionary dic)
		{
			if (IoUtils.RFInputPowerRangingAvailable)
			{
				return -20;
			}

			// The cast throws if this entry is not an IIntParameter.
			int stepSize =
			((IIntParameter) dic["Mechanical Atten Step Size"]).Value;
		   
			// A step size of 4 gives 8; any other value gives 10.
			if (stepSize == 4) return 8;

			return 10;
		}

		public static int GetDefaultStepSize(IDataDictionary data)
		{
			if (IoUtils.RFInputPowerRangingAvailable)
			{
				return 4;
			}
			
			var dd = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
			// The Hashtable indexer returns null for a missing key, which leads to the 10 below.
			object val = dd["MechAttenStepSize"];
			if (val == null)
			{
				return 10;  //default PXA step size
			}

			if (InputOutputUtility.IsSingleLimitedAttenuator(data))
			{
				return 10;
			}

			// This matches only a boxed double equal to 2.0; a boxed int 2 is not equal and falls
			// through to 10.
			if (2.0.Equals(val))
			{
				return 4;
			}

			return 10;//default PXA step size
		}
		#endregion
	}
}
