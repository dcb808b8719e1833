/*
 * Keeps the Iden power measurement's settings consistent by recomputing each one from the others
 * in the measurement's DataDictionary. Each class is built with the measurement's dictionary and a
 * list of superior keys or types. When one of those superiors changes, its Adjust writes a new
 * value into the target (_externalObj) or one of its array elements. Most values come from
 * IdenPowerHelper queries on the whole dictionary, so each class reads the current dictionary
 * state rather than one changed value. Several targets (span, frequency points) are only driven
 * while the ACP or OBW test is on.
 */
using System;
using System.Drawing;
using BriroDor.Measurements.VSA;
using Common.DR;
using Keysight.SA.Data;
using Xsa.Measurement.Core;


namespace BriroDor.Measurements.IdenPower
{
	#region Meas specific Dep infos Referenced in MeasInfoDictionary
	/// <summary>
	/// AcpRefBwDepInfo
	/// </summary>
	public class AcpRefBwDepInfo : DataObjDepInfo
	{
		private IdenPowerMeasurement _meas;
		public AcpRefBwDepInfo(IdenPowerMeasurement meas, IParameter targetVal, string[] dependsOn)
			: base(targetVal,
			meas.DataDictionary,
			dependsOn,
			targetVal.Key)
		{
			_meas = meas;

		}
		public override void Adjust()
		{
			// The reference bandwidth is derived from the whole dictionary, not just the superiors
			// listed in dependsOn.
			_externalObj.Value = IdenPowerHelper.GetRefBW(_data);
		}
		
	}
	public class AcpOffsetDepInfo : ParameterArrayDepInfo
	{
		private IdenPowerMeasurement _meas;
		private IFrequencyParameterArray _acpOffset;
		public AcpOffsetDepInfo(IdenPowerMeasurement meas, 
			string targetValKeyName, 
			string[] dependsOn)
			: base(meas.DataDictionary,
			targetValKeyName,
			dependsOn,
			targetValKeyName )
		{
			_meas = meas;

			// The target named by targetValKeyName must be a frequency parameter array; Adjust
			// indexes it through this cast reference.
			_acpOffset = _externalObj as IFrequencyParameterArray;
		}
		public override void Adjust()
		{
			// The helper takes 1-based offset numbers, so array element 0 receives offset 1,
			// element 1 receives offset 2, and so on for Size elements.
			for(int i=0; i< _acpOffset.Size; i++)
				_acpOffset[i].Value = IdenPowerHelper.GetAdjOffset(_data,i+1);

		}

	}


	public class AcpAdjBwDepInfo : ParameterArrayDepInfo
	{
		private IdenPowerMeasurement _meas;
		private IFrequencyParameterArray _acpBW;
		public AcpAdjBwDepInfo(IdenPowerMeasurement meas, 
			string targetValKeyName, 
			string[] dependsOn)
			: base(meas.DataDictionary,
			targetValKeyName,
			dependsOn,
			targetValKeyName )
		{
			_meas = meas;

			_acpBW = _externalObj as IFrequencyParameterArray;
		}
		public override void Adjust()
		{
			// Same 1-based mapping as the offsets: element i holds the bandwidth of adjacent
			// channel i+1.
			for (int i=0; i<_acpBW.Size; i++)
				_acpBW[i].Value = IdenPowerHelper.GetAdjBW(_data,i+1);

		}

	}

	public class AcpAdjOnDepInfo : ParameterArrayDepInfo
	{
		private IdenPowerMeasurement _meas;
		private IBooleanParameterArray _acpOn;
		public AcpAdjOnDepInfo(IdenPowerMeasurement meas, 
			string targetValKeyName, 
			string[] dependsOn)
			: base(meas.DataDictionary,
			targetValKeyName,
			dependsOn,
			targetValKeyName )
		{
			_meas = meas;

			_acpOn = _externalObj as IBooleanParameterArray;
		}
		public override void Adjust()
		{
			// Element i records whether adjacent channel i+1 is on, using the same numbering as
			// the offset and bandwidth arrays.
			for (int i=0; i<_acpOn.Size; i++)
				_acpOn[i].Value =IdenPowerHelper.AdjOn(_data,i+1);

		}

	}

	public class ObwTestLimitDepInfo : DataObjDepInfo
	{
		private IdenPowerMeasurement _meas;
		public ObwTestLimitDepInfo(IdenPowerMeasurement meas,
			IParameter targetVal,
			string[] dependsOn)
			: base(targetVal,
			meas.DataDictionary,
			dependsOn,
			targetVal.Key)
		{
			_meas = meas;
		}
		public override void Adjust()
		{
			// The OBW limit is recomputed from the dictionary each time a superior changes.
			_externalObj.Value = IdenPowerHelper.GetObwLimit(_data);
		}
	}
	public class SpanDepInfo : DataObjDepInfo
	{
		private IdenPowerMeasurement _meas;
		public SpanDepInfo(IdenPowerMeasurement meas,
			IParameter targetVal,
			string[] dependsOn)
			: base(targetVal,
			dependsOn)
		{
			_meas = meas;
			// This base constructor receives no dictionary, so _data is assigned here before
			// Adjust or FirstChange can read it.
			_data = meas.DataDictionary;
		}
		private int AcpTrc
		{
			get{ return IdenPowerHelper.AcpTrc; }
		}

		public override void Adjust()
		{
			// With neither ACP nor OBW testing on, the span is left exactly as the user set it.
			if (!IdenPowerHelper.AcpTestOn(_data) && !IdenPowerHelper.ObwTestOn(_data))
					return;

			// default is min allowed
			_externalObj.DefaultValue = MinSpan;
			// While either test is on, any superior change resets both the default and the current
			// span to the minimum, discarding a wider user span.
			_externalObj.Value = _externalObj.DefaultValue;
	
		}
		public override void FirstChange()
		{
			// A user span below the minimum is raised to it, and a larger one is kept; e.g. with a
			// 100 kHz minimum, 50 kHz becomes 100 kHz and 200 kHz stays.
			double userSpan = (double)_externalObj.Value;
			double minSpan = MinSpan;
			if (userSpan < minSpan)
				_externalObj.Value = minSpan;
		}

		private double MinSpan
		{
			get{ return  IdenPowerHelper.GetMinSpan(_data); }
		}
	}

	public class IdenFreqPointsDepInfo : DataObjDepInfo
	{
		private IdenPowerMeasurement _meas;
		/// <summary>
		/// The single superior is given as a Type rather than a dictionary key.
		/// </summary>
		public IdenFreqPointsDepInfo(IdenPowerMeasurement meas,
			IParameter targetVal,
			Type superior)
			: base(targetVal, meas.DataDictionary, new Type[] { superior })
		{
			_meas = meas;
			_data = meas.DataDictionary;
		}
		public override void Adjust()
		{
			if (!IdenPowerHelper.AcpTestOn(_data) && !IdenPowerHelper.ObwTestOn(_data))
			{
				// default is inactive = use base class adjust
				base.Adjust();
				return;
			}

			// result length = 0.78125 * 2^ceil(log2(meas*span*1.28)) + 1
			double inputSpan = (double)(_data[NameStringMeas.InputSpan] as IFrequencyParameter).Value;
			// Worked example: if measurement time times input span times 1.28 is 1000, log2 gives
			// about 9.97, ceiling gives 10, 2^10 = 1024, times 0.78125 gives 800, plus 1 gives 801
			// points.
			double numPtsTemp = IdenPowerHelper.GetMeasTime(_data) * inputSpan * 1.28;
			// Rounding up to a power of two keeps the point count at or above 0.78125 of the
			// scaled product, plus one endpoint.
			int numPts = (int)(0.78125 * Math.Pow(2, 
				Math.Ceiling(Math.Log(numPtsTemp, 2))) + ((double)1));

			_externalObj.Value = numPts;
		}
	}


	public class CenterFrequencyDepInfo : DataObjDepInfo
	{
		private IdenPowerMeasurement _meas;
		public CenterFrequencyDepInfo(IdenPowerMeasurement meas,
			IParameter targetVal,
			string[] dependsOn)
			: base(targetVal,
			meas.DataDictionary,
			dependsOn,
			targetVal.Key)
		{
			// The resolver identifies this entry by this fixed name rather than by the target key.
			_name = "IdenPowerCenterFrequencyDepInfo";
			_meas = meas;

		}
		public override void Adjust()
		{
			// The center frequency is recomputed only when the resolver reports an instigating
			// change; with no instigator, the current value is kept.
			if (_dependencyResolver.Instigator != null)
				_externalObj.Value = BriroDor.Measurements.VSA.IdenHelper.GetCenterFrequency(_data);
		}
	}

	public class AcpObwMarkerDepInfo : DataObjDepInfo
	{
		private IdenPowerMeasurement _meas;
		public AcpObwMarkerDepInfo(IdenPowerMeasurement meas,
			IParameter targetVal,
			string superior)
			: base(targetVal,
			meas.DataDictionary,
			new string[] { superior },
			targetVal.Key)
		{
			_meas = meas;

		}
		public override void Adjust()
		{
			// SuperiorList[0] is the single superior key passed to the constructor.
			IParameter superPar = _data[SuperiorList[0]] as IParameter;
			// If that key is missing or is not an IParameter, the marker value is left unchanged.
			if (superPar != null)
			{
				// The target is enabled only for the duration of the write, and its earlier
				// enabled state is put back afterwards.
				bool saveState = _externalObj.Enabled;
				_externalObj.Enabled = true;
				_externalObj.Value = superPar.Value;
				_externalObj.Enabled = saveState;
			}

		}
	}
	#endregion

	#region identical to WlanGenPowerDeps
	/// <summary>
	/// Dependency info for the slot format, with no superiors.
	/// </summary>
	public class SlotFmtDepInfo : DataObjDepInfo
	{
		private IdenPowerMeasurement _meas;

		/// <summary>
		/// With an empty superior list and no Adjust override, no other setting drives the slot
		/// format through this entry.
		/// </summary>
		public SlotFmtDepInfo(IdenPowerMeasurement meas, IParameter targetVal)
			: base( targetVal,
			meas.DataDictionary,
			new string[] { },
			targetVal.Key)
		{
			_meas = meas;
		}
	}
	#endregion

	#region Identical in WlanGenPower

	public class PowerFromDepInfo : DataObjDepInfo
	{
		private IdenPowerMeasurement _meas;
		/// <summary>
		/// Construct a DependencyInfo object used to determine the dependencies
		/// of the various data objects for measurement input source.
		/// The default is set based on slot format.
		/// </summary>
		public PowerFromDepInfo(IdenPowerMeasurement meas,
			IParameter targetVal,
			string superior)
			: base(targetVal,
			meas.DataDictionary,
			new string[] { superior},
			targetVal.Key)
		{
			_meas = meas;
		}
		/// <summary>
		/// updates the desired value on the dependent object
		/// and ensures that the dependent object is in the correct
		/// state.
		/// </summary>
		public override void Adjust()
		{
			IEnumParameter parSlotFormat = _data[NameStringSharedIden.SlotFormat] as IEnumParameter;
			IdenSlotFormat format = 
				(IdenSlotFormat)((IDataObject)parSlotFormat).Value;

			// Auto, BpskI and BpskQ default to measuring the full signal; every other slot format
			// defaults to the modulation.
			if (format == IdenSlotFormat.Auto
				|| format == IdenSlotFormat.BpskI || format == IdenSlotFormat.BpskQ)
			{
				// Only DefaultValue is set here; the current value is not changed.
				_externalObj.DefaultValue = PowerFrom.FullSignal;
			}
			else
			{
				_externalObj.DefaultValue = PowerFrom.Modulation;
			}
		}
	}

	#endregion Identical in WlanGenPower

	public class IdenPowerTriggerTypeDepInfo : DataObjDepInfo
	{
		IdenPowerMeasurement _meas;
		IEnumParameter _trigType;

		public IdenPowerTriggerTypeDepInfo(IdenPowerMeasurement meas,
			IParameter targetVal,
			string[] superior)
			: base(targetVal,
			meas.DataDictionary,
			superior,
			"IdenPowerTriggerTypeDepInfo")
		{
			_meas = meas;

			_trigType = targetVal as IEnumParameter;

		}
		public override void Adjust()
		{	
			// only affect playback	
			IBooleanParameter playbackOn = _data[NameStringRecord.PlaybackOn] as IBooleanParameter;
			// This entry acts only when playback is off; IdenPowerRecTriggerTypeDepInfo covers the
			// playback-on case.
			if (!playbackOn.Value)
			{
				// what ought it to be?
				TriggerStyle newVal = IdenPowerHelper.GetUnRecordingTriggerType(_data);

				// if it's different than current, adjust it
				if ((TriggerStyle)_trigType.Value != newVal)
					_trigType.Value = newVal;
			}
		}
	}
	public class IdenPowerRecTriggerTypeDepInfo : DataObjDepInfo
	{
		IdenPowerMeasurement _meas;
		IEnumParameter _trigType;

		public IdenPowerRecTriggerTypeDepInfo(IdenPowerMeasurement meas,
			IParameter targetVal,
			string[] superior)
			: base(targetVal,
			meas.DataDictionary,
			superior,
			"IdenPowerRecTriggerTypeDepInfo")
		{
			_meas = meas;

			_trigType = targetVal as IEnumParameter;

		}
		public override void Adjust()
		{
			// playback boolean parm
			IBooleanParameter playbackOn = _data[NameStringRecord.PlaybackOn] as IBooleanParameter;
			// slot format
			IEnumParameter parSlotFormat = _data[NameStringSharedIden.SlotFormat] as IEnumParameter;
			IdenSlotFormat format =
				(IdenSlotFormat)((IDataObject)parSlotFormat).Value;

			// Adjust recording triggertype setting
			if (playbackOn.Value)
			{
				// what ought it to be?
				TriggerStyle newVal = IdenPowerHelper.GetRecordingTriggerType(_data);

				// if it's different than current, adjust it
				if ((TriggerStyle)_trigType.Value != newVal)
					_trigType.Value = newVal;
			}
		}
	}
	public class IdenPowerFFTWindowTypeDepInfo : DataObjDepInfo
	{
		IdenPowerMeasurement _meas;
		IEnumParameter _fftWindowType;

		public IdenPowerFFTWindowTypeDepInfo(IdenPowerMeasurement meas,
			IParameter targetVal,
			string[] superior)
			: base(targetVal,
			meas.DataDictionary,
			superior,
			"IdenPowerFFTWindowTypeDepInfo")
		{
			_meas = meas;

			_fftWindowType = targetVal as IEnumParameter;

		}
		public override void Adjust()
		{
			// The window is uniform or Gaussian, as chosen by the helper; no other window type is
			// set here.
			if (IdenPowerHelper.UseUniformWindow(_data))
				_fftWindowType.Value = FftWindowType.Uniform;
			else
				_fftWindowType.Value = FftWindowType.Gaussian;
		}
	}
	public class IdenPowerGateEnableDepInfo : DataObjDepInfo
	{
		IdenPowerMeasurement _meas;
		IBooleanParameter _gateEnable;

		public IdenPowerGateEnableDepInfo(IdenPowerMeasurement meas,
			IParameter targetVal,
			string[] superior)
			: base(targetVal,
			meas.DataDictionary,
			superior,
			"IdenPowerGateEnableDepInfo")
		{
			_meas = meas;

			_gateEnable = targetVal as IBooleanParameter;

		}
		public override void Adjust()
		{
			// The gate is switched on or off on each Adjust to match the helper's verdict.
			if (IdenPowerHelper.UseGate(_data))
				_gateEnable.Value = true;
			else
				_gateEnable.Value = false;
		}
	}

	public class IdenPowerResBWDepInfo : DataObjDepInfo
	{
		IdenPowerMeasurement _meas;
		IFrequencyParameter _resBW;

		public IdenPowerResBWDepInfo(IdenPowerMeasurement meas,
			IParameter targetVal,
			string[] superior)
			: base(targetVal,
			meas.DataDictionary,
			superior,
			"IdenPowerResBWDepInfo")
		{
			_meas = meas;

			_resBW = targetVal as IFrequencyParameter;

		}
		public override void Adjust()
		{
			IEnumParameter parSlotFormat = _data[NameStringSharedIden.SlotFormat] as IEnumParameter;
			IdenSlotFormat format =
				(IdenSlotFormat)((IDataObject)parSlotFormat).Value;

			double newVal = IdenPowerHelper.GetResBW(_data);

			// The value is written only when it changes, so an unchanged result causes no new
			// write to the bandwidth parameter.
			if (_resBW.Value != newVal)
			{
				_resBW.Value = newVal;
			}
		}
	}

}
