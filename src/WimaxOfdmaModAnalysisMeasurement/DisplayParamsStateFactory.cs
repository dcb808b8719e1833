/*
 * Defines the display settings of the modulation-analysis measurement as the state group
 * "DisplayParams". These are the selected view, held both as an enum and as a number, how inactive
 * subchannels are treated, and an OBW line flag on a trace. Each parameter is keyed, takes its
 * starting value from its default, and is bound to a :DISPlay:EVM SCPI command in a single pass.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	[System.ComponentModel.DesignerCategory("")]
	public class DisplayParamsStateFactory : StateFactoryBase
	{
		public DisplayParamsStateFactory(IDataDictionary data) : base("DisplayParams")
		{
			InitializeDataObjects();
		}

		public DisplayParamsStateFactory() : base("DisplayParams")
		{
			InitializeDataObjects();
		}

		/// <summary>
		/// Each Value is copied from its DefaultValue right after the default is set, so changing a
		/// default also changes the starting value.
		/// </summary>
		private void InitializeDataObjects()
		{
			(m_ViewType as ISetting).Key = "DispViewType";
			m_ViewType.DefaultValue = ViewType.Polar;
			m_ViewType.Value = m_ViewType.DefaultValue;
			(m_ViewType as ISetting).SaveRecallType = SaveRecallType.All;
			SetScpiCommand(m_ViewType, ":DISPlay:EVM:VIEW1[:SELect]");
			(m_InactiveSubchan as ISetting).Key = "DispInactiveSubchan";
			m_InactiveSubchan.DefaultValue = InactiveSubchan.Exclude;
			m_InactiveSubchan.Value = m_InactiveSubchan.DefaultValue;
			(m_InactiveSubchan as ISetting).SaveRecallType = SaveRecallType.All;
			SetScpiCommand(m_InactiveSubchan, ":DISPlay:EVM:SUBChannel:INACtive");
			(m_ObwLine as ISetting).Key = "DsipObwLine";
			(m_ObwLine as IParameter<bool>).DefaultValue = false;
			(m_ObwLine as IParameter<bool>).Value = (m_ObwLine as IParameter<bool>).DefaultValue;
			(m_ObwLine as ISetting).SaveRecallType = SaveRecallType.All;
			SetScpiCommand(m_ObwLine, ":DISPlay:EVM:VIEW4:WINDow2:TRACe:OBW");
			(m_ViewTypeNum as ISetting).Key = "DispViewTypeNum";
			(m_ViewTypeNum as INumericParameter<int>).MinValue = 1;
			(m_ViewTypeNum as INumericParameter<int>).MaxValue = 7;
			(m_ViewTypeNum as IParameter<int>).DefaultValue = 1;
			(m_ViewTypeNum as IParameter<int>).Value = 1;
			// The view number is limited to 1..7. Unlike the three parameters above, it is not
			// given SaveRecallType.All here.
			SetScpiCommand(m_ViewTypeNum, ":DISPlay:EVM:VIEW1:NSELect");
			
		}

		#region Fields
		private IEnumParameter m_ViewType = new EnumParameter<ViewType>(true, null);
		private IEnumParameter m_InactiveSubchan = new EnumParameter<InactiveSubchan>(true, null);
		private IBooleanParameter m_ObwLine = new BooleanParameter();
		private IIntParameter m_ViewTypeNum = new IntParameter();
		#endregion
	}
}
