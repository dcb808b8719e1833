/*
 * Defines the key and display strings for the mode's parameters, and builds those parameters.
 * StateFactory_CDMA1XEVDO_Mode creates the ACP measurement method, the reset flag, the
 * interval/offset and the physical layer subtype parameters in its constructor. Each one's Key
 * comes from NameStrings_CDMA1XEVDO_Mode, so the dependency nodes can fetch it with SafeGet using
 * the same constant.
 */
using System.ComponentModel;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Application.CDMA1XEVDO
{
	#region NameStrings_CDMA1XEVDO_Mode
	/// <summary>
	/// Key strings double as lookup names: the dependency nodes fetch parameters with these
	/// constants, so renaming one changes which parameter they find.
	/// </summary>
	public class NameStrings_CDMA1XEVDO_Mode
	{
		public const string CDMA1XEVDO_Mode_Device = "CDMA1XEVDO_Mode_Device";
		public const string CDMA1XEVDO_Mode_PreDefinedIntervalOffset = "CDMA1XEVDO_Mode_Pre-Defined Interval/Offset";
		public const string CDMA1XEVDO_Mode_QPSKEVMMeasOffset = "CDMA1XEVDO_Mode_Meas Offset";
		public const string CDMA1XEVDO_Mode_QPSKEVMMeasInterval = "CDMA1XEVDO_Mode_Meas Interval";
		public const string CDMA1XEVDO_Mode_PhysicalLayerSubType = "CDMA1XEVDO_Mode_Physical Layer SubType";
		public const string CDMA1XEVDO_Mode_ACP_Meas_Method = "CDMA1XEVDO_Mode_Acp Measurement Method";
		public const string CDMA1XEVDO_Mode_Reset_PreDefinedIO = "CDMA1XEVDO_Mode_Reset PreDefinedIO";
		
		// Display Strings
		public const string CDMA1XEVDO_Mode_Device_Display = "Device";
		public const string CDMA1XEVDO_Mode_PreDefinedIntervalOffset_Display = "Pre-Defined Interval/Offset";
		public const string CDMA1XEVDO_Mode_QPSKEVMMeasOffset_Display = "Meas Offset";
		public const string CDMA1XEVDO_Mode_QPSKEVMMeasInterval_Display = "Meas Interval";
		public const string CDMA1XEVDO_Mode_PhysicalLayerSubType_Display = "Physical Layer SubType";
	}
	#endregion
	
	#region StateFactories
	/// <summary>
	/// An empty DesignerCategory keeps Visual Studio from opening the class in the component
	/// designer.
	/// </summary>
	[DesignerCategory("")]
	public class StateFactory_CDMA1XEVDO_Mode : StateFactoryBase
	{
		// Construction
		public StateFactory_CDMA1XEVDO_Mode(IDataDictionary data)
		{
			m_data = data;
			// The parameter fields stay null until DoInitialization runs, so it has to finish
			// before anything reads them.
			DoInitialization();
		}
		
     	/// <summary>
     	/// Each parameter's Value is assigned only after its DefaultValue, so every parameter
     	/// starts at its default.
     	/// </summary>
     	private void DoInitialization()
		{	
			// Setting_3026
			m_ACPMeasMethod = new EnumParameter<Enum_CDMA1XEVDO_Mode_ACP_MeasurementMethod>(false);
			m_ACPMeasMethod.CustomerVisible = true;
			m_ACPMeasMethod.DefaultValue = Enum_CDMA1XEVDO_Mode_ACP_MeasurementMethod.IbwSpeed;
			m_ACPMeasMethod.Value = m_ACPMeasMethod.DefaultValue;
			m_ACPMeasMethod.DisabledErrorMessage = "";
			m_ACPMeasMethod.FormatProvider = null;
			m_ACPMeasMethod.Key = NameStrings_CDMA1XEVDO_Mode.CDMA1XEVDO_Mode_ACP_Meas_Method;
			// Members are added with ordinals 1 to 4; each pairs an enum value with two strings, a
			// resource-backed display name delegate and a third string.
			m_ACPMeasMethod.Members.Add(new EnumMemberInfo(Enum_CDMA1XEVDO_Mode_ACP_MeasurementMethod.IbwSpeed,
			                                               "IBW",
			                                               value => BriroDor.Application.ResourceCatalog.EnumDisplayNames.AcpMeasMethodIBW,
			                                               "IBW",
			                                               1,
			                                               true,
			                                               true));
			m_ACPMeasMethod.Members.Add(new EnumMemberInfo(Enum_CDMA1XEVDO_Mode_ACP_MeasurementMethod.IbwRange,
			                                               "Filtered IBW",
			                                               value => BriroDor.Application.ResourceCatalog.EnumDisplayNames.AcpMeasMethodFilteredIBW,
			                                               "IBWRange",
			                                               2,
			                                               true,
			                                               true));
			m_ACPMeasMethod.Members.Add(new EnumMemberInfo(Enum_CDMA1XEVDO_Mode_ACP_MeasurementMethod.RBW,
			                                               "RBW",
			                                               value => BriroDor.Application.ResourceCatalog.EnumDisplayNames.AcpMeasMethodRBW,
			                                               "RBW",
			                                               3,
			                                               true,
			                                               true));
			m_ACPMeasMethod.Members.Add(new EnumMemberInfo(Enum_CDMA1XEVDO_Mode_ACP_MeasurementMethod.FAST,
			                                               "FAST",
			                                               value => BriroDor.Application.ResourceCatalog.EnumDisplayNames.AcpMeasMethodFast,
			                                               "FAST",
			                                               4,
			                                               true,
			                                               true));
            // Binds the ACP method to its command; in SCPI notation the bracketed SENSe node is
            // optional.
            SetScpiCommand(m_ACPMeasMethod, 
			               "[:SENSe]:MEAS:METH:ACP");

			// CDMA1XEVDO_Mode_Reset PreDefinedIO
			m_resetPredefinedOI = new BooleanParameter();
			m_resetPredefinedOI.Key = NameStrings_CDMA1XEVDO_Mode.CDMA1XEVDO_Mode_Reset_PreDefinedIO;
			m_resetPredefinedOI.DefaultValue = false;
			m_resetPredefinedOI.Value = m_resetPredefinedOI.DefaultValue;
			m_resetPredefinedOI.DisabledErrorMessage = "";
			m_resetPredefinedOI.FormatProvider = null;
			m_resetPredefinedOI.WrapAround = true;
			m_resetPredefinedOI.SaveRecallType = SaveRecallFactoryStates.Both;

			// CDMA1XEVDO_Mode_Pre-Defined Interval/Offset
			m_preDefinedIntervalOffset = new EnumParameter<Enum_CDMA1XEVDO_Mode_PreDefinedIntervalOffset>(true);
			m_preDefinedIntervalOffset.DefaultValue = Enum_CDMA1XEVDO_Mode_PreDefinedIntervalOffset.IdleSlot1;
			m_preDefinedIntervalOffset.DisabledErrorMessage = "";
			m_preDefinedIntervalOffset.DisplayName = NameStrings_CDMA1XEVDO_Mode.CDMA1XEVDO_Mode_PreDefinedIntervalOffset_Display;
			m_preDefinedIntervalOffset.Key = NameStrings_CDMA1XEVDO_Mode.CDMA1XEVDO_Mode_PreDefinedIntervalOffset;
			m_preDefinedIntervalOffset.SaveRecallType = SaveRecallFactoryStates.Both;
			m_preDefinedIntervalOffset.Value = m_preDefinedIntervalOffset.DefaultValue;		
			m_preDefinedIntervalOffset.WrapAround = true;

			// CDMA1XEVDO_Mode_Physical Layer SubType
			m_physicalLayerSubType = new EnumParameter<Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType>(true);
			// The subtype is the only parameter here that sets AllowReentrantCalls, and it sets it
			// to false.
			m_physicalLayerSubType.AllowReentrantCalls = false;
			m_physicalLayerSubType.CustomerVisible = true;
			m_physicalLayerSubType.DefaultValue = Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01;
			m_physicalLayerSubType.DisabledErrorMessage = "";
			m_physicalLayerSubType.DisplayName = NameStrings_CDMA1XEVDO_Mode.CDMA1XEVDO_Mode_PhysicalLayerSubType_Display;
			m_physicalLayerSubType.Key = NameStrings_CDMA1XEVDO_Mode.CDMA1XEVDO_Mode_PhysicalLayerSubType;
			m_physicalLayerSubType.SaveRecallType = SaveRecallFactoryStates.Both;
			m_physicalLayerSubType.Value = m_physicalLayerSubType.DefaultValue;
			m_physicalLayerSubType.WrapAround = true;
			
			SetScpiCommand(m_physicalLayerSubType, "[:SENSe]:RADio:PLSubtype",true,true);
		}
		
		// Data
		private IDataDictionary m_data;
		private IEnumParameter m_preDefinedIntervalOffset;
		private IEnumParameter m_physicalLayerSubType;
		private IBooleanParameter m_resetPredefinedOI;
		private IEnumParameter m_ACPMeasMethod;
	}
	#endregion
}
