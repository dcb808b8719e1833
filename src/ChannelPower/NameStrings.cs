/*
 * Defines a static class that holds only const strings, used as fixed lookup names; it has no
 * state, methods or call order. Because each member is const, the C# compiler copies the value
 * into every caller at build time, so a changed value reaches other assemblies only after they are
 * rebuilt. The values follow no single pattern: some repeat the member name, some are spaced
 * phrases, and one starts with an underscore. Code should therefore reference the constant and
 * never retype its text.
 */
using System;

namespace BriroDor.Measurements.ChannelPower
{
	/// <summary>
	/// list of common name strings.
	/// </summary>
	public static class NameStrings
	{
		/// <summary>
		/// MeasMode's value equals its name, but SweepTimeRule's value is "Auto Sweep Time Rules".
		/// Comparing against the member name instead of the value would miss such keys.
		/// </summary>
		public const String MeasMode = "MeasMode";
        public const string YAmplitudeUnit = "YAmplitudeUnit";
        public const string AutoScalingOnOff = "AutoScalingOnOff";
		public const String SweepTimeRule = "Auto Sweep Time Rules";
		public const String BarGraphOnOff = "BarGraphOnOff";
		public const String RRCFilterOnOff = "RRC Filter State";
		public const String RRCFilterBW = "RRC Filter BW";
		public const String RRCFilterAlpha = "RRC Filter Alpha";
	    
		/// <summary>
		/// The sweep gate keys all use the member name as the value, so renaming one of these
		/// members only stays harmless if its value is left unchanged.
		/// </summary>
		public const string SweepGateOnOff = "SweepGateOnOff";
		public const string SweepGateViewOnOff = "SweepGateViewOnOff";
		public const string SweepGateControl = "SweepGateControl";
		public const string SweepGatePolarity = "SweepGatePolarity";
		public const string SweepGateDelay = "SweepGateDelay";
		public const string SweepGateLength = "SweepGateLength";
		public const string SweepGateMethod = "SweepGateMethod";
        public const string SweepGateSource = "SweepGateSource";
        
        /// <summary>
        /// The limit values differ from their names. For example, PowerLimitOnOff is "Power Limit
        /// State", and PowerLimitFail is "Power Limit Fail".
        /// </summary>
        public const String PowerLimit = "Power Limit";
		public const string PSDLimit = "PSD Limit";
		public const string PowerLimitOnOff = "Power Limit State";
		public const string PSDLimitOnOff = "PSD Limit State";
		public const string PSDLimitFail = "PSD Limit Fail";
		public const string PowerLimitFail = "Power Limit Fail";
        // data arrays
        public const string CarrierResult = "CarrierResult";

        /// <summary>
        /// MsrView and McView share their identifiers with enums in this namespace. Inside this
        /// class the bare name resolves to the string constant, so the enum type needs qualifying
        /// here.
        /// </summary>
        public const string MsrView = "MsrView";
        public const string MsrViewNsel = "MsrViewNsel";
        public const string MsrCarrierInfo = "MsrCarrierInfo";
        public const string McView = "McView";
        public const string McViewNsel = "McViewNsel";
        public const string McCarrierInfo = "McCarrierInfo";

        //Wlan enforcing auto RF atten to use to 16005: Using "_" to avoid conflict
        public const string EnforceAutoAtten = "_EnforceAutoAtten";
	
		/// <summary>
		/// The value "Max Hold" drops the OnOff suffix found in the member name.
		/// </summary>
		public const String MaxHoldOnOff = "Max Hold";

		public const string OBWPercentPwr = "OBW Percent Pwr";
		public const string xDB = "x DB";
	    public const string PowerRefType = "Power Ref Type";
		
		/// <summary>
		/// OBWLimit is just "Limit" and ActivatePassFail is "Limit State". These differ from "Power
		/// Limit State" only by the leading word, so matching must be exact, not by substring.
		/// </summary>
		public const String OBWLimit = "Limit";
        public const string ObwLimitBWAutoMan = "ObwLimitBWAutoMan";
        public const String ActivatePassFail = "Limit State";

        public const String BlackPassFail = "Black PassFail";

		/// <summary>
		/// This value contains spaces and a mixed-case "dB". Any exact, case-sensitive comparison
		/// has to use this text unchanged.
		/// </summary>
		public const string xDbBoundaries = "x dB Boundaries";

		public const string ObwView = "OBW View";
		public const string ObwViewNsel = "OBW View Nselect";
        public const string BoundaryFrequency = "Boundary Frequency";

        public const string MaskTrace = "MaskTrace";
        public const string GateViewTrace = "GateViewTrace";
        public const string GateSyncTrace = "GateSyncTrace";

        /// <summary>
        /// ResultDataReady and PassFailStatus are grouped apart from the numeric result keys that
        /// follow.
        /// </summary>
        public const string ResultDataReady = "ResultDataReady";
		public const string PassFailStatus = "PassFailStatus";

		public const string ChannelPowerResult = "ChannelPowerResult";
		public const string PowerSpecralDensityResult = "PowerSpecralDensityResult";
		public const string OccupiedBWResult = "OccupiedBWResult";
		public const string TotalPowerResult = "TotalPowerResult";
		public const string TransmitFrequencyErrorResult = "TransmitFrequencyErrorResult";
		public const string XdbBandwidthResult = "XdbBandwidthResult";

        /// <summary>
        /// The OBW and x dB keys come in matching lower and upper sets. The x dB sets have no
        /// RelPower entry, unlike the OBW sets.
        /// </summary>
        public const string CenterOfOBWRange = "CenterOfOBWRange";
        public const string CenterOfXdBRange = "CenterOfXdBRange";
        public const string MaxPower = "MaxPower";
        public const string XdBReferencePowerOffsetFrequency = "XdBReferencePowerOffsetFrequency";
        public const string XdBReferencePowerAbsFrequency = "XdBReferencePowerAbsFrequency";
		
		public const string LowerObwOffsetFrequency = "LowerObwOffsetFrequency";
		public const string LowerObwAbsFrequency = "LowerObwAbsFrequency";
        public const string LowerObwAbsPower = "LowerObwAbsPower";
		public const string LowerObwRelPower = "LowerObwRelPower";

		public const string UpperObwOffsetFrequency = "UpperObwOffsetFrequency";
		public const string UpperObwAbsFrequency = "UpperObwAbsFrequency";
		public const string UpperObwAbsPower = "UpperObwAbsPower";
		public const string UpperObwRelPower = "UpperObwRelPower";
		
		public const string LowerXdBOffsetFrequency = "LowerXdBOffsetFrequency";
		public const string LowerXdBAbsFrequency = "LowerXdBAbsFrequency";
		public const string LowerXdBAbsPower = "LowerXdBAbsPower";
		
		public const string UpperXdBOffsetFrequency = "UpperXdBOffsetFrequency";
		public const string UpperXdBAbsFrequency = "UpperXdBAbsFrequency";
		public const string UpperXdBAbsPower = "UpperXdBAbsPower";
        /// <summary>
        /// TraceLength is the last key in the result-related group before the OBW span settings.
        /// </summary>
        public const string TraceLength = "TraceLength";
        
        public const string ObwSpanAutoMan = "ObwSpanAutoMan";
        public const string ObwActualSpan = "ObwActualSpan";
        public const string ObwActualCenterFrequency = "ObwActualCenterFrequency";
        public const string ActiveCarriers = "ActiveCarriers";
        public const string RFBW = "RFBW";

        /// <summary>
        /// The four Wlan value keys cover first and second channel, each with power and PSD.
        /// </summary>
        public const string WlanFirstChannelPower = "WlanFirstChannelPower";
        public const string WlanFirstChannelPsd = "WlanFirstChannelPsd";
        public const string WlanSecondChannelPower = "WlanSecondChannelPower";
        public const string WlanSecondChannelPsd = "WlanSecondChannelPsd";

        /// <summary>
        /// The fail keys repeat the four Wlan value keys one for one, adding the suffix Fail.
        /// </summary>
        public const string WlanFirstPowerFail = "WlanFirstPowerFail";
        public const string WlanFirstPsdFail = "WlanFirstPsdFail";
        public const string WlanSecondPowerFail = "WlanSecondPowerFail";
        public const string WlanSecondPsdFail = "WlanSecondPsdFail";
	}
}
