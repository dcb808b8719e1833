/*
 * Builds the four averaging parameters behind the timing buffer, reusing any that the parent
 * dictionary already holds under the same key and creating the rest. The constructor finds or
 * creates each parameter. Initialize then overwrites their ranges, defaults and current values,
 * and SetupScpiCommand binds three of them to SCPI paths under the measurement node. SetupMac
 * later reads Average State as the MAC buffer on/off setting.
 */
using BriroDor.Application;
using BriroDor.Hooks;
using BriroDor.Instrument;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using System;
using System.ComponentModel;

namespace BriroDor.Measurements.EtcTiming.StateFactories
{
	[DesignerCategory("")]
	public class StateFactoryBuffer : StateFactoryBase
	{
		protected IIntParameter _AverageCounter;
		protected IExpRepeatParameter _AverageMode;
		protected IIntParameter _AverageNumber;
		protected IBooleanParameter _AverageState;

		public StateFactoryBuffer(IDataDictionary parent, string measNode) : base("BufferStateFactory")
		{
			if (!parent.Contains("Average Counter"))
			{
				_AverageCounter = new IntParameter();
				_AverageCounter.Key = "Average Counter";
			}
			else
				_AverageCounter = (parent["Average Counter"] as IIntParameter);

			if (!parent.Contains("Average Number"))
			{
				_AverageNumber = new IntParameter();
				_AverageNumber.Key = "Average Number";
			}
			else
				_AverageNumber = (parent["Average Number"] as IIntParameter);

			if (!parent.Contains("Average Mode"))
			{
				_AverageMode = new ExpRepeatParameter();
				_AverageMode.Key = "Average Mode";
			}
			else
				_AverageMode = (parent["Average Mode"] as IExpRepeatParameter);

			if (!parent.Contains("Average State"))
			{
				_AverageState = new BooleanParameter();
				_AverageState.Key = "Average State";
			}
			else
				_AverageState = (parent["Average State"] as IBooleanParameter);

			Initialize();
			SetupScpiCommand(measNode);
		}

		/// <summary>
		/// This also runs on reused parameters, so their values are reset to these defaults each
		/// time a factory is built.
		/// </summary>
		private void Initialize()
		{
			_AverageCounter.FormatString = "{0:A4}";
			_AverageCounter.FormattedValue = "1";
			// The counter ranges from 0 to 100000 and starts at 1. It is volatile and is given no
			// SCPI command.
			_AverageCounter.MaxValue = 100000;
			_AverageCounter.MinValue = 0;
			_AverageCounter.DefaultValue = 1;
			_AverageCounter.Value = 1;
			_AverageCounter.SaveRecallType = SaveRecallType.Volatile;

			_AverageNumber.FormatString = "{0:G}";
			// Buffer depth ranges from 1 to 160, with a default of 10.
			_AverageNumber.MaxValue = 160;
			_AverageNumber.MinValue = 1;
			_AverageNumber.DefaultValue = 10;
			_AverageNumber.Value = 10;
			_AverageNumber.SaveRecallType = SaveRecallType.Volatile;
			_AverageNumber.DisplayName = "Buffer Depth";

			_AverageState.FormatProvider = null;
			_AverageState.FormatString = null;
			_AverageState.FormattedValue = "On";
			_AverageState.WrapAround = true;
			_AverageState.DefaultValue = true;
			_AverageState.Value = true;
			_AverageState.SaveRecallType = SaveRecallType.Volatile;

			_AverageMode.FormatProvider = null;
			_AverageMode.FormatString = "";
			_AverageMode.FormattedValue = "Repeat"; // Default
			_AverageMode.WrapAround = true;
			_AverageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
			_AverageMode.Value = ExpRepeatParameter.ExpRepeat.Repeat;
			_AverageMode.SaveRecallType = SaveRecallType.Volatile;
		}

		protected void SetupScpiCommand(string node)
		{
			// With node TIMing, the count command becomes [:SENSe]:TIMing:BUFFer:COUNt; the
			// bracketed parts are optional SCPI nodes.
			string n = "[:SENSe]:" + node;
			SetScpiCommand(_AverageMode, n + ":BUFFer:TCONtrol");
			SetScpiCommand(_AverageState, n + ":BUFFer[:STATe]");
			SetScpiCommand(_AverageNumber, n + ":BUFFer:COUNt");
		}
	}
}
