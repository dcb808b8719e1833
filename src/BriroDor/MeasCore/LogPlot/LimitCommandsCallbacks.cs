/*
 * Implements the ILimitParamFactory callbacks for log-plot limit lines. It reads and writes the
 * per-limit parameter arrays in the data dictionary and takes pass/fail state from the limits
 * handler. Limit numbers arrive one-based, and each method subtracts one to index the arrays and
 * the handler.
 */
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LogPlot;
using BriroDor.Measurements.StateFactories;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;

namespace BriroDor.MeasCore.LogPlot
{
	/// <summary>
	/// Glue code for LimitParamStateFactory functionality to work with UNIVERSAL limit lines 
	/// SCPI implementation What to do when a limit matches a trace for SEM/SPECFlat measurements?
	/// </summary>
	public class LimitCommandsCallbacks : ILimitParamFactory
	{
		private readonly IDataDictionary _data;
		private readonly ILogPlotLimitsHandler _limitsHandler;

		public LimitCommandsCallbacks(IDataDictionary data, ILogPlotLimitsHandler limitsHandler)
		{
			_data = data;
			_limitsHandler = limitsHandler;
		}

		#region ILimitParamFactory Members

		public bool LimitFail(int limitNum)
		{
			return (_limitsHandler[limitNum - 1].PassFail != LimitPassEnum.LimitPass);
		}

		public void UpperDataAction(int limitNum, ListValue lv)
		{
			var limitUpperArray = _data.SafeGet<IListParameterArray>("LimitUpper");
			// The cast requires the list to hold doubles; any other element type throws
			// InvalidCastException.
			var d = (double[])lv.ToArray();
			limitUpperArray[limitNum - 1].Value = new ListValue(d);
		}

		public ListValue UpperDataQuery(int limitNum)
		{
			var limitUpperArray = _data.SafeGet<IListParameterArray>("LimitUpper");
			var values = (double[])limitUpperArray[limitNum - 1].Value.ToArray();

			// An empty upper list is reported as a single NaN, so the query still returns a value.
			if (values.Length == 0)
			{
				return new ListValue(new[] { double.NaN });
			}

			return new ListValue(values);
		}

		public int XPointsQuery(int limitNum)
		{
			var limitXArray = _data.SafeGet<IListParameterArray>("LimitX");
			return limitXArray[limitNum - 1].Value.Length;
		}

		public int UpperPointsQuery(int limitNum)
		{
			var limitXUpper = _data.SafeGet<IListParameterArray>("LimitUpper");
			return limitXUpper[limitNum - 1].Value.Length;
		}

		public bool TraceFailQuery(int traceNum)
		{
			var limitTraceArray = _data.SafeGet<IIntParameterArray>("LimitTrace");
			bool bRetVal = false;

			// Only limit indices 0 to 2 are checked; the trace fails if any of them is assigned to
			// traceNum and its PassFail is not zero.
			for (int i = 0; i <= 2; i++)
			{
				if ((limitTraceArray[i].Value == traceNum) && (_limitsHandler[i].PassFail != 0))
				{
					bRetVal = true;
					break;
				}
			}
			return bRetVal;
		}

		public void DeleteLimit(int limitNum)
		{
			var limitXArray = _data.SafeGet<IListParameterArray>("LimitX");
			var limitUpperArray = _data.SafeGet<IListParameterArray>("LimitUpper");
			var limitYOffsetArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("LimitYOffset");
			var limitDisplayArray = _data.SafeGet<IBooleanParameterArray>("LimitDisplay");

			// Resets the X, upper, Y offset and display values of that limit to their defaults,
			// writing only the values that differ.
			int index = limitNum - 1;
			var objs = new IDataObject[] { limitXArray[index], limitUpperArray[index], limitYOffsetArray[index], limitDisplayArray[index] };
			foreach (var o in objs)
			{
				if (o.Value != o.DefaultValue)
				{
					o.Value = o.DefaultValue;
				}
			}
		}

		public void DeleteAllLimits()
		{
			var limitXArray = _data.SafeGet<IListParameterArray>("LimitX");
			// Runs from 1 to Size because DeleteLimit expects one-based numbers; for example, Size
			// 3 deletes limits 1, 2 and 3.
			for (int i = 1; i <= limitXArray.Size; i++)
			{
				DeleteLimit(i);
			}
		}

		public void ApplyLimitYOffset(int limitNum)
		{
			var limitYOffsetArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("LimitYOffset");
			var limitUpperArray = _data.SafeGet<IListParameterArray>("LimitUpper");
			var doubleParameter = limitYOffsetArray[limitNum - 1];
			// The offset is folded into the upper data and then cleared, so a second call finds
			// zero and does not shift the data again; for example, an offset of 3 is applied once
			// and then reads 0.
			if (doubleParameter.Value != 0)
			{
				LimitUiFunctionality.ApplyOffset(limitUpperArray[limitNum - 1], doubleParameter.Value);
				doubleParameter.Value = 0;
			}
		}

		#endregion ILimitParamFactory Members
	}
}
