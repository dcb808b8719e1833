/*
 * Dependency objects for the PXI backplane trigger-out settings of the analyzer and the source.
 * The two mode objects check each new mode on first change and put back the previous value when
 * the mode is not in their own allowed set. The analyzer line object names the analyzer mode
 * object as its superior. On both first change and adjust, it moves the trigger-out line off the
 * PXI trigger-in line whenever the output is on and a trigger or gate path listens on PXI trigger
 * in. The polarity objects only bind their dictionary entries.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
	public class PxiAnaTrigOutDepInfo : global::Common.DR.DataObjDepInfo
	{
		private static System.Type[] m_sups = new System.Type[0];
		public PxiAnaTrigOutDepInfo(IDataDictionary dict)
			: base(dict["Pxi Analyzer Trigger Out"], dict, m_sups, null)
		{ }

		/// <summary>
		/// Allowed analyzer modes are off, ND, pause pulse, resume, res pulse, measurement-acquired
		/// status and measurement-complete status. Any other value, such as a source-side mode, is
		/// undone by restoring PreviousValue.
		/// </summary>
		public override void FirstChange()
		{
			TrigOutMode newValue = (TrigOutMode)_externalObj.Value;
			if (newValue !=TrigOutMode.OutputTriggerOff && newValue != TrigOutMode.AnalyzerND && 
				newValue != TrigOutMode.AnalyzerPausePulse && newValue != TrigOutMode.AnalyzerResume &&
				newValue != TrigOutMode.AnalyzerResPulse && newValue != TrigOutMode.AnalyzerMeasAqdStatus &&
				newValue != TrigOutMode.AnalyzerMeasCompleteStatus)
				_externalObj.Value = _externalObj.PreviousValue;
		}
	}

	public class PxiAnaTrigOutPolarityDepInfo : global::Common.DR.DataObjDepInfo
	{
		private static System.Type[] m_sups = new System.Type[0];
		public PxiAnaTrigOutPolarityDepInfo(IDataDictionary dict)
			: base(dict["Pxi Analyzer Trigger Out Polarity"], dict, m_sups, null)
		{ }
	}

	public class PxiAnaTrigOutLineDepInfo : global::Common.DR.DataObjDepInfo
	{
		/// <summary>
		/// Superior is the analyzer trigger-out mode object, whose value SetPxiTriggerOutLine
		/// tests.
		/// </summary>
		private static System.Type[] m_sups = new System.Type[] { typeof(PxiAnaTrigOutDepInfo) };
		IEnumParameter source;
		IEnumParameter gateSource;
		IBooleanParameter gateState;
		IEnumParameter timerSyncSource;
		IIntParameter pxiTrigInLine;
		IEnumParameter anaTrigOut;
		IIntParameter anaTrigOutLine;
		public PxiAnaTrigOutLineDepInfo(IDataDictionary dict)
			: base(dict["Pxi Analyzer Trigger Out Line"], dict, m_sups, null)
		{
			// These lookups can give null when the entry is absent, so IsPxiTriggerInOn tests each
			// one before reading it.
			source = dict.SafeGetIfExists<IEnumParameter>("TriggerSource");
			gateSource = dict.SafeGetIfExists<IEnumParameter>("GateSource");
			gateState = dict.SafeGetIfExists<IBooleanParameter>("GateState");
			timerSyncSource = dict.SafeGetIfExists<IEnumParameter>("Periodic Timer Sync Source");
			pxiTrigInLine = dict["Pxi Backplane Trigger Line"] as IIntParameter;
			// The analyzer trigger-out mode and line are read from the system data service, not
			// from the measurement dictionary. They stay unset if the service is not available.
			ISystemDataService osvc = InstrumentServiceProvider.GetService<ISystemDataService>();
			if (osvc != null)
			{
				anaTrigOut = osvc["Pxi Analyzer Trigger Out"] as IEnumParameter;
				anaTrigOutLine = osvc["Pxi Analyzer Trigger Out Line"] as IIntParameter;
			}
		}

		public override void FirstChange()
		{
			SetPxiTriggerOutLine();
		}
		public override void Adjust()
		{
			SetPxiTriggerOutLine();
		}

		private void SetPxiTriggerOutLine()
		{
			// A conflict needs all three: the output is not off, some path uses PXI trigger in,
			// and both use the same line number.
			if (((TrigOutMode)anaTrigOut.Value != TrigOutMode.OutputTriggerOff)
				&& IsPxiTriggerInOn() && (pxiTrigInLine.Value == anaTrigOutLine.Value))
			{
				if ((anaTrigOutLine.Value != anaTrigOutLine.PreviousValue)
					&& (pxiTrigInLine.Value == anaTrigOutLine.Value))
					anaTrigOutLine.Value = (int)anaTrigOutLine.PreviousValue;
				else if (pxiTrigInLine.Value < 3)
					anaTrigOutLine.Value = (int)pxiTrigInLine.Value + 1;
				else
					anaTrigOutLine.Value = (int)pxiTrigInLine.Value - 1;
				// The error is posted after each correction, and only when a message service is
				// present.
				IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
				if (ms != null)
				{
					ms.PostErrorMsg(unchecked((ScpiStatusNumber)(-221)), "Trigger Out port cannot be set to the same as trigger In port");
				}
			}
		}

		private bool IsPxiTriggerInOn()
		{
			// PXI trigger in counts as used if the trigger source is PXI trigger in, or the source
			// is periodic with its timer synced to PXI trigger in, or gating is on with PXI
			// trigger in as the gate source. A missing parameter counts as not used.
			return (((source != null) && ((TriggerSource)source.Value == TriggerSource.PxiTrigIn)) ||
					((source != null) && (timerSyncSource != null) &&
					((TriggerSource)source.Value == TriggerSource.Periodic) &&
					((PeriodTrigSyncSource)timerSyncSource.Value == PeriodTrigSyncSource.PxiTrigIn)) ||
					((gateSource != null) && (gateState != null) && (gateState.Value == true) &&
					((TriggerSource)gateSource.Value == TriggerSource.PxiTrigIn)));
		}
	}

	public class PxiSrcTrigOutDepInfo : global::Common.DR.DataObjDepInfo
	{
		private static System.Type[] m_sups = new System.Type[0];
		public PxiSrcTrigOutDepInfo(IDataDictionary dict)
			: base(dict["Pxi Source Trigger Out"], dict, m_sups, null)
		{ }

		public override void FirstChange()
		{
			TrigOutMode newValue = (TrigOutMode)_externalObj.Value;
			// Allowed source modes are off, N done, dwell, pause pulse and resume pulse. Any other
			// value reverts to PreviousValue.
			if (newValue != TrigOutMode.OutputTriggerOff && newValue != TrigOutMode.SourceNDone && 
				newValue != TrigOutMode.SourceDwell && newValue != TrigOutMode.SourcePausePulse && 
				newValue != TrigOutMode.SourceResumePulse)
				_externalObj.Value = _externalObj.PreviousValue;
		}
	}

	public class PxiSrcTrigOutPolarityDepInfo : global::Common.DR.DataObjDepInfo
	{
		private static System.Type[] m_sups = new System.Type[0];
		public PxiSrcTrigOutPolarityDepInfo(IDataDictionary dict)
			: base(dict["Pxi Source Trigger Out Polarity"], dict, m_sups, null)
		{ }
	}

	public class PxiSrcTrigOutLineDepInfo : global::Common.DR.DataObjDepInfo
	{
		/// <summary>
		/// Superior is the source trigger-out mode object.
		/// </summary>
		private static System.Type[] m_sups = new System.Type[] { typeof(PxiSrcTrigOutDepInfo) };
		public PxiSrcTrigOutLineDepInfo(IDataDictionary dict)
			: base(dict["Pxi Source Trigger Out Line"], dict, m_sups, null)
		{ }

		public override void FirstChange()
		{
		}
		public override void Adjust()
		{
		}
	}
}
