/*
 * Links the OBW Span parameter to the measured span result. LteAdvObwSpanDepInfo wraps Span: a
 * direct user change turns span-auto off and restarts the measurement. A resolver-driven adjust
 * copies ObwActualSpan into Span while auto is on, then re-places CarrierRefFreq.
 * LteAdvObwActualSpanDepInfo wraps ObwActualSpan and hooks its touched event.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.OccupiedBW
{
	public class LteAdvObwSpanDepInfo : DataObjDepInfo
	{
		private IMeasurement _theMeas;

		internal LteAdvObwSpanDepInfo(IMeasurement meas, IDataDictionary dic)
			: base(dic.SafeGet<IFrequencyParameter>("Span"), dic, typeof(LteAdvObwActualSpanDepInfo))
		{
			_theMeas = meas;
		}

		public override void FirstChange()
		{
			// Any direct change to Span ends auto mode, so later measured spans no longer
			// overwrite the value the user set.
			IBooleanParameter _obwSpanAutoManModeParam = _data.SafeGet<IBooleanParameter>("ObwSpanAutoMan");
			_obwSpanAutoManModeParam.Value = false;	// span becomes MANUAL mode
			_theMeas.AbortAndRestart();
		}

		public override void Adjust()
		{
			// Nothing happens unless the resolver has an instigator, and the work is skipped if
			// any of the four looked-up objects is missing.
			if (_dependencyResolver.Instigator != null)
			{
				IFrequencyParameter span = _externalObj as IFrequencyParameter;
				IFrequencyParameter obwActualCenterFrequencyParam = _data.SafeGet<IFrequencyParameter>("ObwActualCenterFrequency");
				IFrequencyParameter refFreqParam = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
				System.Collections.Hashtable inst = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

				if (span != null && obwActualCenterFrequencyParam != null && refFreqParam != null && inst != null)
				{
					IBooleanParameter _obwSpanAutoManModeParam = _data.SafeGet<IBooleanParameter>("ObwSpanAutoMan");
					if (_obwSpanAutoManModeParam.Value ) // AUTO mode
					{
						IFrequencyParameter actualSpan = _data.SafeGet<IFrequencyParameter>("ObwActualSpan");
						// When span-auto mode is selected, then Span = ObwActualSpan.
						span.Value = actualSpan.Value;
					}
					FreqAdjUtilitiesMc.AdjustCarrierRefFreq(refFreqParam, obwActualCenterFrequencyParam.Value, span, inst);
				}
			}
		}
	}

	public class LteAdvObwActualSpanDepInfo : DataObjDepInfo
	{
		internal LteAdvObwActualSpanDepInfo(IDataDictionary dic)
			: base(dic.SafeGet<IFrequencyParameter>("ObwActualSpan"))
		{
			this.ConnectDataTouchedEvent();
		}
	}
}
