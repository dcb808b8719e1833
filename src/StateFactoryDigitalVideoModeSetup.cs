/*
 * Sets up the radio-standard choices for a digital video measurement mode: DVB-T, DVB-H or DVB-T2,
 * the channel bandwidth, and the DVB-T2 version, transmission mode and auto-detect flag. Each enum
 * parameter follows the same sequence: create it, give it a key, register its members, set the
 * default and copy it into Value, then bind it to a SCPI command. All of this happens in the
 * constructor.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryDigitalVideoModeSetup : StateFactoryBase
    {
        #region Enums

        /// <summary>
        /// The underlying values 0, 1 and 2 match the index passed for each member in the
        /// constructor.
        /// </summary>
        public enum enumRadioStd
        {
            DVBT = 0,
            DVBH,
            DVBT2
        }

        /// <summary>
        /// The values are channel bandwidths in hertz, e.g. BW_8 = 8000000 Hz, shown as "8 MHz".
        /// They are not consecutive, so an enum value cannot serve as a list index.
        /// </summary>
        public enum enumRadioBW
        {
            BW_10 = 10000000,
            BW_8 = 8000000,
            BW_7 = 7000000,
            BW_6 = 6000000,
            BW_5 = 5000000,
            BW_1_7 = 1700000
        }

        /// <summary>
        /// The implicit values 0, 1 and 2 follow the same order as the display strings V1.1.1,
        /// V1.2.1 and V1.3.1.
        /// </summary>
        public enum enumT2Version
        {
            Version111,
            Version121, 
            Version131
        }

        public enum enumT2TransMode
        {
            SISO,
            MISO
        }

        #endregion

        #region Variables

        private IEnumParameter m_RadioStd;
        private IEnumParameter m_RadioBW;

        private IEnumParameter m_T2Version;
        private IEnumParameter m_T2TransMode;
        private IBooleanParameter m_T2AutoTuneFlag;

        private IRelativeAmplitudeParameter m_peakToMeanRatio;
        #endregion

        #region Constructors

        public StateFactoryDigitalVideoModeSetup(IDataDictionary data)
            : base("StateFactoryDigitalVideoModeSetup")
        {
            // Each EnumMemberInfo pairs an enum value with display text, a display-name lambda, a
            // short token and an index. DVBT2 uses "TTWO", which is the same node that heads the
            // T2-only SCPI paths below.
            m_RadioStd = new EnumParameter<enumRadioStd>(false);
            m_RadioStd.Key = "Radio Std";
            m_RadioStd.Members.Add(new EnumMemberInfo(enumRadioStd.DVBT, "DVBT", (value => EnumDisplayNames.RadioStdDVBT), "DVBT", 0, true, true));
            m_RadioStd.Members.Add(new EnumMemberInfo(enumRadioStd.DVBH, "DVBH", (value => EnumDisplayNames.RadioStdDVBH), "DVBH", 1, true, true));
            m_RadioStd.Members.Add(new EnumMemberInfo(enumRadioStd.DVBT2, "DVBT2", (value => EnumDisplayNames.RadioStdDVBT2), "TTWO", 2, true, true));

            // Value is copied from DefaultValue on the next line, so the default must be assigned
            // first.
            m_RadioStd.DefaultValue = enumRadioStd.DVBT;
            m_RadioStd.Value = m_RadioStd.DefaultValue;
            m_RadioStd.SaveRecallType = SaveRecallType.Instrument;

            // In SCPI the bracketed [:SENSe] is optional, so :RADio:STANdard alone also reaches
            // this parameter.
            SetScpiCommand(m_RadioStd, "[:SENSe]:RADio:STANdard", true, true);

            m_T2Version = new EnumParameter<enumT2Version>(false);
            m_T2Version.Key = "Version";
            // No display-name lambda is given for the version members, unlike the standard and
            // transmission-mode members, so only the literal text such as "V1.2.1" is supplied.
            m_T2Version.Members.Add(new EnumMemberInfo(enumT2Version.Version111, "V1.1.1", null, "V111", 0, true, true));
            m_T2Version.Members.Add(new EnumMemberInfo(enumT2Version.Version121, "V1.2.1", null, "V121", 1, true, true));
            m_T2Version.Members.Add(new EnumMemberInfo(enumT2Version.Version131, "V1.3.1", null, "V131", 2, true, true));

            // We want to default to 1.2.1 even though this is maybe arbitary since we are looking to very the latest standard in 1.3.1
            m_T2Version.DefaultValue = enumT2Version.Version121;
            m_T2Version.Value = m_T2Version.DefaultValue;
            m_T2Version.SaveRecallType = SaveRecallType.Instrument;

            SetScpiCommand(m_T2Version, "[:SENSe]:RADio:STANdard:TTWO:VERSion", true, true);

            m_T2TransMode = new EnumParameter<enumT2TransMode>(false);
            m_T2TransMode.Key = "Transmission Mode";
            m_T2TransMode.Members.Add(new EnumMemberInfo(enumT2TransMode.SISO, "SISO", (value => EnumDisplayNames.CommonSISO), "SISO", 0, true, true));
            m_T2TransMode.Members.Add(new EnumMemberInfo(enumT2TransMode.MISO, "MISO", (value => EnumDisplayNames.CommonMISO), "MISO", 1, true, true));

            m_T2TransMode.DefaultValue = enumT2TransMode.SISO;
            m_T2TransMode.Value = m_T2TransMode.DefaultValue;
            m_T2TransMode.SaveRecallType = SaveRecallType.Instrument;

            SetScpiCommand(m_T2TransMode, "[:SENSe]:RADio:STANdard:TTWO:TMODe", true, true);

            // Unlike the enum parameters, this one gets an explicit DisplayName and no
            // SaveRecallType assignment.
            m_T2AutoTuneFlag = new BooleanParameter();
            m_T2AutoTuneFlag.Key = "DVB-T2 Auto Tune Flag";
            m_T2AutoTuneFlag.DisplayName = "AutoTuneFlag";
            m_T2AutoTuneFlag.DefaultValue = true;
            m_T2AutoTuneFlag.Value = m_T2AutoTuneFlag.DefaultValue;
            
            SetScpiCommand(m_T2AutoTuneFlag, "[:SENSe]:EVMTtwo:DETect:STATe", true, true);

            m_RadioBW = new EnumParameter<enumRadioBW>(false);
            m_RadioBW.Key = "Radio BW";
            // Indices 0 to 4 list the bandwidths in ascending order from 5 MHz to 10 MHz. 1.7 MHz
            // is appended last at index 5 instead of being sorted first.
            m_RadioBW.Members.Add(new EnumMemberInfo(enumRadioBW.BW_5, "5 MHz", null, "B5M", 0, true, true));
            m_RadioBW.Members.Add(new EnumMemberInfo(enumRadioBW.BW_6, "6 MHz", null, "B6M", 1, true, true));
            m_RadioBW.Members.Add(new EnumMemberInfo(enumRadioBW.BW_7, "7 MHz", null, "B7M", 2, true, true));
            m_RadioBW.Members.Add(new EnumMemberInfo(enumRadioBW.BW_8, "8 MHz", null, "B8M", 3, true, true));
            m_RadioBW.Members.Add(new EnumMemberInfo(enumRadioBW.BW_10, "10 MHz", null, "B10M", 4, true, true));
            m_RadioBW.Members.Add(new EnumMemberInfo(enumRadioBW.BW_1_7, "1.7 MHz", null, "B1M7", 5, true, true));

            // The default is 8 MHz, which is underlying enum value 8000000.
            m_RadioBW.DefaultValue = enumRadioBW.BW_8;
            m_RadioBW.Value = m_RadioBW.DefaultValue;
            m_RadioBW.SaveRecallType = SaveRecallType.Instrument;

            SetScpiCommand(m_RadioBW, "[:SENSe]:RADio:STANdard:BANDwidth", true, true);

            // This parameter is created through AttenParamFactory with the inherited
            // _scpiExtender, rather than by the create, key and SetScpiCommand sequence used
            // above.
            m_peakToMeanRatio = AttenParamFactory.CreatePeakToAverageRatio(_scpiExtender, 0.0, false);
        }
        #endregion

    }
}
