using System;

using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.InstInterfaces;

using BriroDor.Utils;
using System.ComponentModel;
using Common.DR;

namespace BriroDor.Measurements.MonitorSpectrum
{
	/// <summary>
	/// Syncs the view enum from the view number; non-2 numbers map to ResultTrace.
	/// </summary>
	class McViewSwitchDepInfo : DataObjDepInfo
	{
		public McViewSwitchDepInfo(IDataDictionary dic)
			: base((IParameter)dic.SafeGet<IEnumParameter>("McMonitorSpecViewSelection"),
			dic, new Type[] { typeof(McViewSwitchNselDepInfo) })
		{
		}

		public override void Adjust()
		{
			IEnumParameter viewSelection = _data.SafeGet<IEnumParameter>("McMonitorSpecViewSelection");
			IIntParameter viewNumSelection = _data.SafeGet<IIntParameter>("McMonitorSpecViewNumSelection");
			int selectedView = viewNumSelection.Value;

			// The ViewSelection parameter has more views than ViewNum selectable options, but it is possible
			// to specifiy an unintended (Browsable false) view using SCPI. This code ensures that those views
			// are set to the closest acceptable view. Currently this means that all views except CarrierIinfo
			// will be set to ResultTrace.
			switch (selectedView)
			{
				case 1:
					// ViewNum = 1 means ResultTrace
					viewSelection.Value = McViewSelection.ResultTrace;
					break;
				case 2:
					// ViewNum = 2 means CarrierInfomration
					viewSelection.Value = McViewSelection.CarrierInformation;
					break;
				// Any other value falls back to the closest accessible View.
				default:
					viewSelection.Value = McViewSelection.ResultTrace;
					break;
			}
		}
	}

	class McViewSwitchNselDepInfo : DataObjDepInfo
	{
		public McViewSwitchNselDepInfo(IDataDictionary dic)
			: base((IParameter)dic.SafeGet<IIntParameter>("McMonitorSpecViewNumSelection"),
			dic, new Type[] { typeof(McViewSwitchDepInfo) })
		{
		}

		public override void Adjust()
		{
			IEnumParameter viewSelection = _data.SafeGet<IEnumParameter>("McMonitorSpecViewSelection");
			IIntParameter viewNumSelection = _data.SafeGet<IIntParameter>("McMonitorSpecViewNumSelection");

			// The enum values 1 and 2 are the view numbers 1..2, so the raw cast gives the matching
			// view number.
			viewNumSelection.Value = (int)viewSelection.Value;
		}
	}

	[DesignerCategory("")] // Prevents VS Designer from changing 'viewSelection.SaveRecallType'
	class McMonitorSpecStateFactory : StateFactoryBase
	{
		public McMonitorSpecStateFactory()
			: base("McMonitorSpecStateFactory")
		{
			_viewSelection = new EnumParameter<McViewSelection>();
			_viewSelection.Key = "McMonitorSpecViewSelection";

			_viewSelection.DefaultValue = McViewSelection.ResultTrace;
			_viewSelection.SaveRecallType = SaveRecallType.NonInstrSetup;
			// Enum and numeric view are two SCPI paths to one view; the two dependencies keep them
			// linked.
			SetScpiCommand(_viewSelection, ":DISPlay:MONitor:VIEW1[:SELect]");

            //View Number Selection
            _viewNumSelection = new IntParameter();
            _viewNumSelection.Key = "McMonitorSpecViewNumSelection";
            // main screen is 1
            _viewNumSelection.MinValue = 1;
            // while CarrierInfo is 2
            _viewNumSelection.MaxValue = 2;
            // Limits 1..2 match the view switch cases.
            _viewNumSelection.DefaultValue = 1; // main screen
            _viewNumSelection.SaveRecallType = SaveRecallType.NonInstrSetup;

            SetScpiCommand(_viewNumSelection, ":DISPlay:MONitor:VIEW1:NSELect");

			//Carrier Attribute
			_carrierAttribute = new BooleanParameter();
			_carrierAttribute.Key = "McMonitorSpecCarrierAttribute";

			_carrierAttribute.DefaultValue = true;
			_carrierAttribute.SaveRecallType = SaveRecallType.NonInstrSetup;
			SetScpiCommand(_carrierAttribute, ":DISPlay:MONitor:VIEW1:WINDow1:CATTribute");

			//Carrier Freq Type
			_carrierFreqType = new EnumParameter<McCarrierFreqType>();
			_carrierFreqType.Key = "CarrierFreqType";

			_carrierFreqType.DefaultValue = McCarrierFreqType.Offset;
			_carrierFreqType.SaveRecallType = SaveRecallType.NonInstrSetup;
			SetScpiCommand(_carrierFreqType, ":DISPlay:MONitor:VIEW1:WINDow1:CINFormation:FREQuency");

			//Sub Block Attribute
			_subBlockAttribute = new BooleanParameter();
			_subBlockAttribute.Key = "McMonitorSpecSubBlockAttribute";

			_subBlockAttribute.DefaultValue = false;
			_subBlockAttribute.SaveRecallType = SaveRecallType.NonInstrSetup;
			SetScpiCommand(_subBlockAttribute, ":DISPlay:MONitor:VIEW1:WINDow1:SATTribute[:STATe]");
		}

		IEnumParameter _viewSelection;
        IIntParameter _viewNumSelection;
		IBooleanParameter _carrierAttribute;
		IEnumParameter _carrierFreqType;
		IBooleanParameter _subBlockAttribute;
	}
}
