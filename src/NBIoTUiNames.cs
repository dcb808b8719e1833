/*
 * Pairs the NB-IoT dialog parameter names with an enum that selects one or two transmit antenna
 * ports.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// This is used for the measurement GUI dialog parameter names
    /// </summary>
    static public class NBIoTUiNames
    {
        /// <summary>
        /// Every value here matches its identifier except NTxAntenna, whose value is
        /// "NBIoTTxAntenna". Code that looks that entry up by text must use the value, not the
        /// identifier.
        /// </summary>
        public const string RUTones = "RUTones";
        public const string ULNBIoTUserChSumTable = "ULNBIoTUserChSumTable";
        public const string UlNBIoTEffectiveUserCount = "UlNBIoTEffectiveUserCount";
        public const string DLNBIoTUserChSumTable = "DLNBIoTUserChSumTable";
        public const string DlNBIoTEffectiveUserCount = "DlNBIoTEffectiveUserCount";
        public const string SubframeChannelType = "SubframeChannelType";
        public const string SubframeChannelTypeConfigTable1 = "SubframeChannelTypeConfigTable1";
        public const string SubframeChannelTypeConfigTable2 = "SubframeChannelTypeConfigTable2";
        public const string ControlChannelsConfigTable = "ControlChannelsConfigTable";
        public const string ControlChannelsInclude = "ControlChannelsInclude";
        public const string NTxAntenna = "NBIoTTxAntenna";
        
        public const string EutraParameters = "EutraParameters";
        public const string NPrachConfigTable = "NPrachConfigTable";
    }

	/// <summary>
	/// The values 1 and 2 equal the port counts. These members use GuiName rather than the
	/// EnumGuiName seen on the NB-IoT enums.
	/// </summary>
	public enum NBIoTNumTxAntenna
	{	
		[ScpiName("ANT1")]
        [GuiName("1 Port")]
		One = 1,

		[ScpiName("ANT2")]
        [GuiName("2 Ports")]
		Two = 2
    };
}
