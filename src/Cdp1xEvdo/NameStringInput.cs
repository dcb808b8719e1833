using System.ComponentModel;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// This file defines naming strings for graphs of Measurement.
    /// 
    /// Change the list of strings to match the needs of Measuremnt.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringInput
    {
        #region // Input String

        ///<summary>
        ///<p>
        /// Info BW<p>
        ///</summary::>
        public const string InfoBw = "InfoBw";

        ///<summary>
        ///<p>
        /// Meaurement type<p>
        ///</summary::>
        public const string MeasType = "MeasType";

        /// <summary>
        /// Meaurement type old<p>
        /// </summary>
        public const string OldMeasType = "OldMeasType";

        ///<summary>
        ///<p>
        /// Channel type<p>
        ///</summary::>
        public const string ChannelType = "ChannelType";

        ///<summary>
        ///<p>
        /// Code Number for RL<p>
        ///</summary::>
        public const string WalshCodeNum = "WalshCodeNum";

        ///<summary>
        ///<p>
        /// IQ Branch<p>
        ///</summary::>
        public const string IQBranch = "IQBranch";

        ///<summary>
        ///<p>
        /// MeasInterval<p>
        ///</summary::>
        public const string MeasInterval = "MeasInterval";

        ///<summary>
        ///<p>
        /// MeasOffset<p>
        ///</summary::>
        public const string MeasOffset = "MeasOffset";

        ///<summary>
        ///<p>
        /// PNOffset<p>
        ///</summary::>
        public const string PNOffset = "PNOffset";

        ///<summary>
        ///<p>
        /// SyncStartSlot<p>
        ///</summary::>
        public const string SyncStartSlot = "SyncStartSlot";

        ///<summary>
        ///<p>
        /// DataModScheme<p>
        ///</summary::>
        public const string DataModScheme = "DataModScheme";

        ///<summary>
        ///<p>
        /// PreambleLength<p>
        ///</summary::>
        public const string PreambleLength = "PreambleLength";

        ///<summary>
        ///<p>
        /// ActiveDataChannel<p>
        ///</summary::>
        public const string ActiveDataChannel = "ActiveDataChannel";

        ///<summary>
        ///<p>
        /// CaptureInterval<p>
        ///</summary::>
        public const string CaptureInterval = "CaptureInterval";

        ///<summary>
        ///<p>
        /// Demodulated Bits Tri-State<p>
        ///</summary::>
        public const string DemodBitsTriState = "DemodBitsTriState";

		///<summary>
		///<p>
		/// Spcetrum<p>
		///</summary::>
		public const string Spcetrum = "Spcetrum";

		///<summary>
		///<p>
		/// MeasPreset<p>
		///</summary::>
		public const string MeasPreset = "MeasPreset";

		#region for RL
		///<summary>
        ///<p>
        /// For RL, default=-78, Range:-120~-24dBm<p>
        ///</summary::>
        public const string ActiveSetThreshold = "ActiveSetThreshold";

        ///<summary>
        ///<p>
        /// For RL, default=0.5<p>
        ///</summary::>
        public const string FilterAlpha = "FilterAlpha";

		///<summary>
		///<p>
		/// ChipRate<p>
		///</summary::>
		public const string ChipRate = "ChipRate";

		#endregion
		#region for FL
		///<summary>
		///<p>
		/// For Fl, Mode selcet<p>
		///</summary::>
		public const string CodeDomainComposite = "CodeDomainComposite";

		///<summary>
		///<p>
		/// For Fl, Start flag<p>
		///</summary::>
		public const string SyncStartFlag = "SyncStartFlag";

		///<summary>
		///<p>
		/// For Fl, preamble set flag<p>
		///</summary::>
		public const string PreambleSetFlag = "PreambleSetFlag";

		///<summary>
		///<p>
		/// For Fl, Physical layer active slot set flag<p>
		///</summary::>
		public const string ActiveSetFlag = "ActiveSetFlag";

        ///<summary>
        /// SampleRate
        ///</summary::>
        public const string SampleRate = "SampleRate";
        #endregion

        ///<summary>
        /// Packed mode setting
        ///</summary::>
        public const string PackedMode = "PackedMode";

        ///<summary>
        /// Mac position setting
        ///</summary::>
        public const string MacPosition = "MacPosition";

        ///<summary>
        /// Evdo ADC dither state
        ///</summary>
        public const string AdcDitherState = "EVDO Cdp AdcDitherState";

        #endregion
    }
}
