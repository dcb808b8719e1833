namespace BriroDor.Measurements.LtePvT
{
    using System;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using BriroDor.Dsp;
    using GpsaEngine = BriroDor.GpsaEngine;
    using BriroDor.Application;
    using BriroDor.Application.ResourceCatalog;
    using BriroDor.InstInterfaces;
    using BriroDor.MAC.MiscEnums;
    using BriroDor.MAC.PhysicsEnums;
    using BriroDor.Utils;
    using System.Drawing.Printing;
    using Keysight.SA.Data;
    using System.Linq;
    using Keysight.SA.Hooks;
    using Keysight.Ccl.Api.UI;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Builds the IF-path parameters for the LTE power-versus-time measurement from the active IF
    /// database and the shared data dictionary. The constructor does the work in a fixed order: it
    /// reads the database tables first, then sets up the information bandwidth, which may be a
    /// shared common parameter or a new one. It then creates the filter-type, IF gain, flatness and
    /// pre-ADC parameters, some with defaults derived from the bandwidth. Last, it binds SCPI
    /// commands through the base class.
    /// </summary>
    [DesignerCategory("")]
    public class StateFactoryIF : StateFactoryBase
    {
        /// <summary>
        /// Either the shared "IQCommon_InfoBw" parameter taken from the data dictionary, or a local
        /// one created when none is shared.
        /// </summary>
        private IFrequencyParameter m_InfoBw;
        private IEnumParameter m_IFFilterType;
        private IBooleanParameter m_IFGainAuto;
        private IBooleanParameter m_IFGain;
        private IEnumParameter m_IFFlatnessOnOff;        // for Wide BW.
        private IFrequencyParameter m_PreAdcFilterBw;     // for Narrow BW.
        private IBooleanParameter m_PreAdcFilterBwOnOff;  // for Narrow BW.
        /// <summary>
        /// Source of the hardware tables read by key from its PDB: RbwSetTenPercent,
        /// RbwFlattopTable and MaxIFBW. The constructor casts each entry directly to the expected
        /// type.
        /// </summary>
        private ActiveIFDatabase m_ActiveIFDB;
        private IFrequencyParameter m_FreqRpg;
        

        public StateFactoryIF(IDataDictionary data, LtePvTMeasurement theMeas)
            : base("StateFactoryIF")
        {
            // Must run before anything reads m_ActiveIFDB.PDB. Every table lookup and the maximum
            // bandwidth below depend on it.
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

            double iFDatabaseFreqMin = (double)m_ActiveIFDB.PDB["FreqMin"];
            double iFDatabaseFreqMax = (double)m_ActiveIFDB.PDB["FreqMax"];

            m_InfoBw = data.SafeGet<IFrequencyParameter>("IQCommon_InfoBw");
            
            // 10% RBW sequence extended to 6PPD
            double[] digitalIFBwTen = (double[])m_ActiveIFDB.PDB["RbwSetTenPercent"];
            // Each table is extended with InfoBwUtils to a six-points-per-decade sequence. It is
            // then wrapped as an explicit sequence, so stepping, the knob and typed entry only
            // land on listed values.
            digitalIFBwTen = InfoBwUtils.ExtendSequenceForBBIQ(digitalIFBwTen, m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            ExplicitSequenceProvider secListBW = new ExplicitSequenceProvider(new ExplicitSequence(digitalIFBwTen));

            // Flattop extended to 6PPD
            double[] flatSet = (double[])m_ActiveIFDB.PDB["RbwFlattopTable"];
            flatSet = InfoBwUtils.ExtendSequenceForBBIQ(flatSet, m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            ExplicitSequenceProvider secListFlattop = new ExplicitSequenceProvider(new ExplicitSequence(flatSet));

            // Create the parameter when no common one is available
            if (m_InfoBw == null)
            {
                // With no shared parameter, a local one is built. Its range runs from 10 Hz up to
                // the database's maximum, and its knob uses m_RpgRate ticks per turn.
                m_InfoBw = new FrequencyParameter();
                m_InfoBw.Key = NameStringIF.InfoBw;
                m_InfoBw.FormatString = "{0:A5}Hz";
                m_InfoBw.DisplayName = "Digital IF BW";
                m_InfoBw.FormattedValue = "1.0000 kHz";
                m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);
                m_InfoBw.MinValue = 10;
                // m_RpgRate is a static field with an initializer, so it already holds 24 when
                // this instance constructor runs.
                m_InfoBw.RpgTicksPerRevolution = m_RpgRate;
            }
            else
            {
                // With a shared parameter, only its key and display name change. Its range and
                // format stay as the common parameter set them.
                m_InfoBw.Key = NameStringIF.InfoBw;
                m_InfoBw.DisplayName = "Digital IF BW";
            }

            if (!IFPathStateHelpers.IsArbitrarySampleRateActive(data))
            {
                // When the arbitrary sample rate is off, an LteAdvPvTMeasurement (uplink) uses the
                // flattop table and any other measurement (downlink) uses the 10% RBW table. Both
                // start at 5 MHz.
                if (theMeas is LteAdvPvTMeasurement)      // UL
                {
                    m_InfoBw.Value = m_InfoBw.DefaultValue = 5 * 1e6; // default for uplink
                    m_InfoBw.StepProvider = secListFlattop;
                    m_InfoBw.RpgProvider = secListFlattop;
                    m_InfoBw.EntryQuantizer = secListFlattop;
                }
                else   // DL
                {
                    m_InfoBw.Value = m_InfoBw.DefaultValue = 5 * 1e6; // 6_PPD DefaultValue for downlink
                    m_InfoBw.StepProvider = (INumericStepProvider)secListBW;
                    m_InfoBw.RpgProvider = (INumericStepProvider)secListBW;
                    m_InfoBw.EntryQuantizer = secListBW;
                }
            }
            else
            {
                // When the arbitrary sample rate is on, the bandwidth default is 4.5 MHz. Stepping
                // uses a 6 PPD sequence and the knob a 24 PPD sequence. The entry quantizer is
                // null, so typed values are not snapped to a list.
                m_InfoBw.Value = m_InfoBw.DefaultValue = 4.5 * 1e6;
                m_InfoBw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                m_InfoBw.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                m_InfoBw.EntryQuantizer = null;
            }

            // Two members, Flattop at index 0 and Gaussian at index 1; Flattop is the default.
            // Like the gain, flatness and pre-ADC parameters below, it is left out of measurement
            // recall and setup.
            m_IFFilterType = new EnumParameter<RBWType>(false);
            m_IFFilterType.Key = NameStringIF.IFFilterShape;
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.FLATtop, Application.ResourceCatalog.SoftpanelResources.Flattop, "FLATtop", 0, true, true));
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.GAUSsian, Application.ResourceCatalog.SoftpanelResources.Gaussian, "GAUSsian", 1, true, true));
            m_IFFilterType.DefaultValue = RBWType.FLATtop;
            m_IFFilterType.Value = m_IFFilterType.DefaultValue;
            m_IFFilterType.SaveRecallType = SaveRecallType.OmitFromMeasurementRecall | SaveRecallType.OmitFromMeasurementSetup;

            // Both gain flags start false. They get SCPI commands only when
            // IoUtils.IFGainIsAvailable, as SetupScpiCommand shows.
            m_IFGainAuto = new BooleanParameter();
            m_IFGainAuto.Key = "IFGainAuto";
            m_IFGainAuto.DefaultValue = false;
            m_IFGainAuto.Value = m_IFGainAuto.DefaultValue;
            m_IFGainAuto.SaveRecallType = SaveRecallType.OmitFromMeasurementRecall | SaveRecallType.OmitFromMeasurementSetup;

            m_IFGain = new BooleanParameter();
            m_IFGain.Key = "IFGain";
            m_IFGain.DefaultValue = false;
            m_IFGain.Value = m_IFGain.DefaultValue;
            m_IFGain.SaveRecallType = SaveRecallType.OmitFromMeasurementRecall | SaveRecallType.OmitFromMeasurementSetup;

            // IF Flatness
            m_IFFlatnessOnOff = new EnumParameter<OnOff>(false);
            m_IFFlatnessOnOff.Key = NameStringIF.IFFlatnessOnOff;
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.Off, "Off", "OFF", 0, true, true));
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.On, "On", "ON", 1, true, true));
            m_IFFlatnessOnOff.DefaultValue = OnOff.On;
            m_IFFlatnessOnOff.Value = m_IFFlatnessOnOff.DefaultValue;
            m_IFFlatnessOnOff.SaveRecallType = SaveRecallType.OmitFromMeasurementRecall | SaveRecallType.OmitFromMeasurementSetup;

            // Pre ADC BW
            m_PreAdcFilterBw = new FrequencyParameter();
            m_PreAdcFilterBw.Key = NameStringIF.PreAdcFilterBw;
            m_PreAdcFilterBw.FormatString = "{0:A5}Hz";
            m_PreAdcFilterBw.FormattedValue = "1.875 MHz";
            // The upper limit comes from the database's MaxIFBW and the lower limit is 2500 Hz.
            m_PreAdcFilterBw.MaxValue = (double)m_ActiveIFDB.PDB["MaxIFBW"];
            m_PreAdcFilterBw.MinValue = 2500;
            // The default is 1.25 times the bandwidth default, capped at the maximum. For example,
            // a 5 MHz bandwidth gives 6.25 MHz, and 4.5 MHz gives 5.625 MHz, unless MaxIFBW is
            // lower.
            m_PreAdcFilterBw.DefaultValue = Math.Min(1.25 * m_InfoBw.DefaultValue, m_PreAdcFilterBw.MaxValue);
            m_PreAdcFilterBw.Value = m_PreAdcFilterBw.DefaultValue;
            m_PreAdcFilterBw.SaveRecallType = SaveRecallType.OmitFromMeasurementRecall | SaveRecallType.OmitFromMeasurementSetup;

            m_PreAdcFilterBwOnOff = new BooleanParameter();
            m_PreAdcFilterBwOnOff.Key = NameStringIF.PreAdcFilterBwOnOff;
            m_PreAdcFilterBwOnOff.DefaultValue = false;
            m_PreAdcFilterBwOnOff.Value = m_PreAdcFilterBwOnOff.DefaultValue;
            m_PreAdcFilterBwOnOff.SaveRecallType = SaveRecallType.OmitFromMeasurementRecall | SaveRecallType.OmitFromMeasurementSetup;

            // Shares the bandwidth's range. Its default is one twentieth of the bandwidth value,
            // for example 5 MHz / 20 = 250 kHz. It reads Value, which at this point equals the
            // DefaultValue set above.
            m_FreqRpg = new FrequencyParameter();
            m_FreqRpg.Key = NameStringIF.FreqRpg;
            m_FreqRpg.MaxValue = (m_InfoBw.MaxValue);
            m_FreqRpg.MinValue = (m_InfoBw.MinValue);
            m_FreqRpg.DefaultValue = m_InfoBw.Value / 20;

            // Runs last, so the SCPI bindings attach to the fully configured parameter objects.
            SetupScpiCommand(theMeas.ScpiName);
        }

        /// <summary>
        /// Builds every command under "[:SENSe]:" plus the measurement's SCPI node name. It
        /// registers the bandwidth as BANDwidth[:RESolution], with BWIDth[:RESolution] as an alias
        /// for the same parameter.
        /// </summary>
        protected void SetupScpiCommand(string measNode)
        {
            string scpiRoot = "[:SENSe]:" + measNode;
            SetScpiCommand(m_InfoBw, scpiRoot + ":BANDwidth[:RESolution]", true, true);
            SetScpiCommandAlias(m_InfoBw, scpiRoot + ":BWIDth[:RESolution]", true, true);

            // When IF gain is unavailable, these commands are never registered, but the two
            // parameters still exist with their false defaults.
            if (IoUtils.IFGainIsAvailable)
            {
                SetScpiCommand(m_IFGainAuto, scpiRoot + ":IF:GAIN:AUTO[:STATe]", true, true);
                SetScpiCommand(m_IFGain, scpiRoot + ":IF:GAIN[:STATe]", true, true);
            }
        }

        private static int m_RpgRate = 24;
    }
}
