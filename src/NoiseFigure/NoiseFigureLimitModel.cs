/*
 * Works on the four noise-figure limit lines' parameter arrays, which it finds in the data
 * dictionary by key, through two helpers. NoiseFigureLimitScpiShim registers SCPI commands that
 * delete one limit line or all of them. Deleting resets each of that line's X, upper, lower, type,
 * display and trace entries to its default. NoiseFigureLimitEventShim mirrors the upper and lower
 * lists, so an edit to either one is copied to the other at the same index. Both constructors need
 * the keyed arrays to be in the dictionary already; the keys match those the limit state factory
 * assigns.
 */
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
	#region NoiseFigureLimitScpiShim Class
	public class NoiseFigureLimitScpiShim : BriroDor.Measurements.StateFactories.ILimitParamFactory
	{
		#region Member Variables
		IListParameterArray _x;
		IListParameterArray _upper;
		IListParameterArray _lower;
		IBooleanParameterArray _limitDisplay;
		IEnumParameterArray _limitType;
		IIntParameterArray _limitTrace;
		#endregion // Member Variables
		#region Constructor
		public NoiseFigureLimitScpiShim(IDataDictionary data)
		{
			_x = data.SafeGet<IListParameterArray>("LimitX");
			_lower = data.SafeGet<IListParameterArray>("LimitLower");
			_upper = data.SafeGet<IListParameterArray>("LimitUpper");
			_limitDisplay = data.SafeGet<IBooleanParameterArray>("LimitDisplay");
			_limitType = data.SafeGet<IEnumParameterArray>("LimitType");
			_limitTrace = data.SafeGet<IIntParameterArray>("LimitTrace");
		}
		#endregion // Constructor

		#region ConnectScpi

		public void ConnectScpi(Keysight.SA.AppCommon.ScpiExtender scpiExtender)
		{
			ImmediateAction deleteOne = new ImmediateAction();
			deleteOne.IsArray = true;
			deleteOne.CallbackDelegate = new NoiseFigureMeasurement.NumericSuffixDelegate(this.DeleteLimit);
			// The callback receives the command's numeric suffix, bounded by LIMIT_NUM, as the
			// limit number.
			scpiExtender.SetImmediateActionCommand(deleteOne, string.Format(":CALCulate[:NFIGure]:LLINe<{0}>:DELete", NoiseFigureLimitHandler.LIMIT_NUM));

			ImmediateAction deleteAll = new ImmediateAction();
			deleteAll.IsArray = false;
			deleteAll.CallbackDelegate = new Action(this.DeleteAllLimits);
			// The empty-suffix form takes no number and clears every limit line.
			scpiExtender.SetImmediateActionCommand(deleteAll, ":CALCulate[:NFIGure]:LLINe<>:ALL:DELete");
		}


		#endregion

		#region DeleteLimits

		public void DeleteAllLimits()
		{
			// Limit numbers are 1-based and match the four entries each array holds.
			for (int limitNum = 1; limitNum <= 4; limitNum++)
			{
				this.DeleteLimit(limitNum);
			}
		}

		public void DeleteLimit(int limitNum)
		{
			// SCPI limit 1 maps to array index 0.
			int index = limitNum - 1;
			IDataObject[] dataobjects = new IDataObject[]
         {
            _x[index],
            _upper[index],
            _lower[index],
            _limitType[index],
            _limitDisplay[index],
            _limitTrace[index]
         };

			foreach (IDataObject dataobject in dataobjects)
			{
				// Only entries that differ from their default are written.
				if (dataobject.Value != dataobject.DefaultValue)
				{
					dataobject.Value = dataobject.DefaultValue;
				}
			}
		}
		#endregion
	}
	#endregion // NoiseFigureLimitScpiShim Class

	#region NoiseFigureLimitEventShim Class
	public class NoiseFigureLimitEventShim
	{
		#region Member Variables
		IListParameterArray _upper;
		IListParameterArray _lower;
		#endregion // Member Variables
		#region Constructor
		public NoiseFigureLimitEventShim(IDataDictionary data)
		{
			_lower = data.SafeGet<IListParameterArray>("LimitLower");
			_upper = data.SafeGet<IListParameterArray>("LimitUpper");
		}
		#endregion // Constructor
		#region Event Handlers
		private void UpperLimitValueChanged(object sender, EventArgs e)
		{
			int index = _upper.FindIndex(sender);
			_lower[index].Value = _upper[index].Value;
		}

		private void LowerLimitValueChanged(object sender, EventArgs e)
		{
			int index = _lower.FindIndex(sender);
			_upper[index].Value = _lower[index].Value;
		}
		#endregion // Event Handlers
		#region ConnectEvents
		public void ConnectEvents()
		{
			// Each call adds another pair of handlers, so this should run once per shim.
			for (int n = 0; n < 4; ++n)
			{
				IListParameter up = _upper[n];
				IListParameter lw = _lower[n];
				up.ValueChanged += new EventHandler(this.UpperLimitValueChanged);
				lw.ValueChanged += new EventHandler(this.LowerLimitValueChanged);
			}
		}
		#endregion // ConnectEvents
	}
	#endregion // NoiseFigureLimitEventShim Class
}
