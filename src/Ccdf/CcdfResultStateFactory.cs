/*
 * Sets up the result parameters that a CCDF measurement fills: an array of trace lists, scalar
 * power statistics, and list data for an RF envelope and slot timing. Every scalar starts as NaN
 * with NaN allowed, so an unfilled result is told apart from a measured zero. The constructor only
 * takes the trace count and creates the parameters; nothing here computes values. The scalars use
 * AutoSaveRecall, except the slot-view sample time, which uses PhysicsOnly like the traces and
 * lists.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.GpsaTypes;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Ccdf
{
	[DesignerCategory("")]
	public class CcdfResultStateFactory : StateFactoryBase
	{	
		#region Fields
		/// <summary>
		/// Holds one list per trace; its length is the constructor's traceNum.
		/// </summary>
		private SAListParameterArray<double> _traceArray;	
		private IAmplitudeParameter  _avgPowDbmValue;
		private IDoubleParameter  _avgPowDbmPercent;
		private IDoubleParameter  _tenPerValue;
		private IDoubleParameter  _onePerValue;
		private IDoubleParameter  _oneTenthPerValue;
		private IDoubleParameter _oneHundredthPerValue;
		private IDoubleParameter _oneThousandthPerValue;
		private IDoubleParameter _tenThousandthPerValue;
		private IDoubleParameter _peakAbsValue;
		private IDoubleParameter _peakRelValue;
		private IListParameter _rfEnvelopeTrace;
		private IListParameter  _slotStartTime;
		private IListParameter _slotWidthTime;
		private IDoubleParameter _triggerDiffTime;
		private ITimeParameter _slotViewSampleTime;
	
		#endregion

		#region Constructor
		
		/// <summary>
		/// traceNum sets both the array size and how many entries get a list; with traceNum 0 the
		/// array is empty and the loop body never runs.
		/// </summary>
		public CcdfResultStateFactory(int traceNum) : base("CcdfResultStateFactory")
		{
			_traceArray = new SAListParameterArray<double>();
			_traceArray.Key = "ResultTraceArray";
			_traceArray.Size = traceNum;
			_traceArray.SaveRecallType = States.SaveRecallType.PhysicsOnly;

			for (var i = 0; i < traceNum; i++)
			{
				// Each entry starts as a zero-length list rather than null, so traceNum 3 yields
				// three empty traces that can be read before any data arrives.
				_traceArray[i].Value = new SAListValue<double>(new double[0]);
			}
			
			// Average power in dBm is an amplitude parameter, while its percentage and the other
			// statistics are plain doubles.
			_avgPowDbmValue = new AmplitudeParameter();
			_avgPowDbmValue.Key = NameStrings.AveragePowDbm;
			_avgPowDbmValue.NanAllowed = true;
			_avgPowDbmValue.DefaultValue = double.NaN;
			_avgPowDbmValue.SaveRecallType = States.SaveRecallType.AutoSaveRecall;

			_avgPowDbmPercent = new DoubleParameter();
			_avgPowDbmPercent.Key = NameStrings.AveragePowPercent;
			_avgPowDbmPercent.NanAllowed = true;
			_avgPowDbmPercent.DefaultValue = double.NaN;
			_avgPowDbmPercent.SaveRecallType = States.SaveRecallType.AutoSaveRecall;

			_oneHundredthPerValue = new DoubleParameter();
			_oneHundredthPerValue.Key = NameStrings.OneHundredthPerValue;
			_oneHundredthPerValue.NanAllowed = true;
			_oneHundredthPerValue.DefaultValue = double.NaN;
			_oneHundredthPerValue.SaveRecallType = States.SaveRecallType.AutoSaveRecall;

			_onePerValue = new DoubleParameter();
			_onePerValue.Key = NameStrings.OnePerValue;
			_onePerValue.NanAllowed = true;
			_onePerValue.DefaultValue = double.NaN;
			_onePerValue.SaveRecallType = States.SaveRecallType.AutoSaveRecall;

			_oneTenthPerValue = new DoubleParameter();
			_oneTenthPerValue.Key = NameStrings.OneTenthPerValue;
			_oneTenthPerValue.NanAllowed = true;
			_oneTenthPerValue.DefaultValue = double.NaN;
            _oneTenthPerValue.SaveRecallType = States.SaveRecallType.AutoSaveRecall;

			_tenThousandthPerValue = new DoubleParameter();
			_tenThousandthPerValue.Key = NameStrings.TenThousandthPerValue;
			_tenThousandthPerValue.NanAllowed = true;
			_tenThousandthPerValue.DefaultValue = double.NaN;
			_tenThousandthPerValue.SaveRecallType = States.SaveRecallType.AutoSaveRecall;

			_oneThousandthPerValue = new DoubleParameter();
			_oneThousandthPerValue.Key = NameStrings.OneThousandthPerValue;
			_oneThousandthPerValue.NanAllowed = true;
			_oneThousandthPerValue.DefaultValue = double.NaN;
			_oneThousandthPerValue.SaveRecallType = States.SaveRecallType.AutoSaveRecall;

			_peakAbsValue = new DoubleParameter();
			_peakAbsValue.Key = NameStrings.PeakAbsValue;
			_peakAbsValue.NanAllowed = true;
			_peakAbsValue.DefaultValue = double.NaN;
			_peakAbsValue.SaveRecallType = States.SaveRecallType.AutoSaveRecall;

			_peakRelValue = new DoubleParameter();
			_peakRelValue.Key = NameStrings.PeakRelValue;
			_peakRelValue.NanAllowed = true;
			_peakRelValue.DefaultValue = double.NaN;
			_peakRelValue.SaveRecallType = States.SaveRecallType.AutoSaveRecall;

			_tenPerValue = new DoubleParameter();
			_tenPerValue.Key = NameStrings.TenPerValue;
			_tenPerValue.NanAllowed = true;
			_tenPerValue.DefaultValue = double.NaN;
			_tenPerValue.SaveRecallType = States.SaveRecallType.AutoSaveRecall;

			// Declared as IListParameter but built as SAListParameter<float>, unlike the plain
			// ListParameter used for the slot lists; it has an empty display name and error
			// message and a null FormatProvider.
			_rfEnvelopeTrace = new SAListParameter<float>();
			_rfEnvelopeTrace.Key = NameStrings.RfEnvelopeTrace;
			_rfEnvelopeTrace.CustomerVisible = true;
			_rfEnvelopeTrace.DisabledErrorMessage = string.Empty;
			_rfEnvelopeTrace.DisplayName = string.Empty;
			_rfEnvelopeTrace.FormatProvider = null;
			_rfEnvelopeTrace.SaveRecallType = States.SaveRecallType.PhysicsOnly;

			_slotStartTime = new ListParameter();
			_slotStartTime.Key = NameStrings.SlotStartTime;
			_slotStartTime.CustomerVisible = true;
			_slotStartTime.DisabledErrorMessage = string.Empty;
			_slotStartTime.DisplayName = string.Empty;
			_slotStartTime.FormatProvider = null;
			_slotStartTime.SaveRecallType = States.SaveRecallType.PhysicsOnly;

			_slotWidthTime = new ListParameter();
			_slotWidthTime.Key = NameStrings.SlotWidthTime;
			_slotWidthTime.CustomerVisible = true;
			_slotWidthTime.DisabledErrorMessage = string.Empty;
			_slotWidthTime.DisplayName = string.Empty;
			_slotWidthTime.FormatProvider = null;
			_slotWidthTime.SaveRecallType = States.SaveRecallType.PhysicsOnly;

			// Trigger time difference is a plain double with a NaN default, saved like the other
			// scalar results.
			_triggerDiffTime = new DoubleParameter();
			_triggerDiffTime.Key = NameStrings.TriggerDiffTime;
			_triggerDiffTime.NanAllowed = true;
			_triggerDiffTime.DefaultValue = double.NaN;
            _triggerDiffTime.SaveRecallType = States.SaveRecallType.AutoSaveRecall;

			// A time parameter with a NaN default like the scalars above, but saved as
			// PhysicsOnly.
			_slotViewSampleTime = new TimeParameter();
			_slotViewSampleTime.Key = NameStrings.SlotViewSampleTime;
			_slotViewSampleTime.NanAllowed = true;
			_slotViewSampleTime.DefaultValue = double.NaN;
			_slotViewSampleTime.SaveRecallType = States.SaveRecallType.PhysicsOnly;
		}
		#endregion

	}
}
