using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Dependency info for the RF burst trigger delay; the touch event lets FirstChange run on
	/// touch gestures as well as edits.
	/// </summary>
	public class RfBurstTriggerDelayDepInfo : DataObjDepInfo
	{
		public RfBurstTriggerDelayDepInfo(IDataDictionary dict) :
			base(dict["RFBurst Trigger Delay"], dict, m_sups, null)
		{
			ConnectDataTouchedEvent();
		}
		static System.Type[] m_sups = new System.Type[] { };

		// Called when the dialog that contains this value is activated and "touched"
		//  Such as when the dialog is in focus and an axis key is pressed.
		//  This is a way to implement a "first changed" behavior in cases where there are
		//   explicit Reset buttons or other "touch change" gestures
		public override void FirstChange()
		{
			base.FirstChange();
			IBooleanParameter state =_data.SafeGet<IBooleanParameter>("RFBurst Trigger Delay State");
			// Editing the delay switches the delay on, so the new value takes effect at once.
			state.Value = true;
			// Runs after the state is set, so the negative delay check sees the delay as enabled.
			TriggerDelayDepInfo.CheckNegDelay(_data, _externalObj);
		}
	}
}
