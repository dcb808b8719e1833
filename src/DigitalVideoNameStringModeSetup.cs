namespace BriroDor.Measurements
{
    /// <summary>
    /// Digital video agent name and mode name, it includes analog catv mode and mobile mode.
    /// </summary>
    public class DigitalVideoNameStringModeSetup
    {
        /// <summary>
        /// Digital video agent name
        /// </summary>
        public const string DigitalVideo = "DigitalVideo";

        /// <summary>
        /// Digital video standard.
        /// </summary>
        public const string RadioStd = "Radio Std";

        /// <summary>
        /// Specific for DVB-T2 measurement. Please refer to www.dvb.org for detail.
        /// </summary>
        public const string T2Version = "Version";

        /// <summary>
        /// Specific for DVB-T2 measurement. Please refer to www.dvb.org for detail.
        /// </summary>
        public const string T2TransMode = "Transmission Mode";

        /// <summary>
        /// Specific for DVB-T2 measurement. Please refer to www.dvb.org for detail.
        /// </summary>
        public const string T2AutoTuneFlag = "DVB-T2 Auto Tune Flag";

        /// <summary>
        /// ISDB Tss or in the view configure panel it will be replaced by "Symbol Rate"
        /// </summary>
        public const string RadioBW = "Radio BW";

        /// <summary>
        /// According to the digital video standard this is used to control the layout of view configure panel.
        /// </summary>
        public const string ViewDisplayPanelShowStatus = "ViewDisplayPanelShowStatus";

        /// <summary>
        /// For radio standard ISDB-Tss, The label of Radio BW  will be replaced by Symbol Rate.
        /// This this status will control when Symbol rate step key should be disabled. 
        /// </summary>
        public const string RadioBWPanelShowStatus = "RadioBWPanelShowStatus";
    }
}
