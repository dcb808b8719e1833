/*
 * Builds the IF-path parameters used by the ACP measurement: resolution bandwidth, resolution
 * filter shape, IF gain and its auto flag, IF flatness, pre-ADC filter bandwidth with its on/off
 * switch, and an RPG step value. The constructor first reads the active IF database and either
 * reuses a shared resolution-bandwidth parameter from the data dictionary or creates one. It then
 * chooses that parameter's stepping according to whether an arbitrary sample rate is active.
 * Defaults for the pre-ADC filter and RPG step are derived from the bandwidth, so the bandwidth
 * has to be set first. Finally, the two IF gain parameters get SCPI commands under the
 * measurement's node.
 */
using System;
using System.Threading;
using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.ResourceCatalog;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements.AcpMeasurement
{
    /// <summary>
    /// An empty DesignerCategory keeps Visual Studio from opening this class in a designer view.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryIF : StateFactoryBase
    {
        private IFrequencyParameter m_InfoBw;
        private IEnumParameter m_IFFilterType;
        private IBooleanParameter m_IFGainAuto;
        private IBooleanParameter m_IFGain;
        private IEnumParameter m_IFFlatnessOnOff;
        private IFrequencyParameter m_PreAdcFilterBw;
        private IBooleanParameter m_PreAdcFilterBwOnOff;
        /// <summary>
        /// Source of the hardware limits and the RBW table that the constructor reads through PDB.
        /// </summary>
        private ActiveIFDatabase m_ActiveIFDB;
        private IFrequencyParameter m_FreqRpg;

        // setup info bandwidth parameters
        public StateFactoryIF(IDataDictionary data, AcpMeasurement theMeas) : base("StateFactoryIF") 
        {
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            double fMin = (double)m_ActiveIFDB.PDB["FreqMin"];
            double fMax = (double)m_ActiveIFDB.PDB["FreqMax"];
            // `as` yields null when the key is missing or holds another parameter type, and that
            // null sends the code into the creation branch below.
            m_InfoBw = data["IQCommon_InfoBw"] as IFrequencyParameter;

            //Create frequency step provider for data objects
            double[] STepProviderValues = InfoBwUtils.ExtendSequenceForBBIQ((double[])m_ActiveIFDB.PDB["RbwSetTenPercent"], m_ActiveIFDB, 
                                                                            m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            ExplicitSequenceProvider siTemp = new ExplicitSequenceProvider(new ExplicitSequence(STepProviderValues));

            if (m_InfoBw == null)
            {
                // A newly created parameter gets a 10 Hz floor, a ceiling from the IF database,
                // and m_RpgRate (24) ticks per revolution.
                m_InfoBw = new FrequencyParameter();
                m_InfoBw.Key = "InfoBw";
                m_InfoBw.FormatString = "{0:A5}Hz";
                m_InfoBw.DisplayName = "Res BW";
                m_InfoBw.FormattedValue = "1.0000 kHz";
                m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);
                m_InfoBw.MinValue = 10.0;
                m_InfoBw.RpgTicksPerRevolution = m_RpgRate;
            }
            else
            {
                // A reused shared parameter keeps its own limits and format; only the key and
                // display name are overwritten.
                m_InfoBw.Key = "InfoBw";
                m_InfoBw.DisplayName = "Res Bw";
            }
            // Both branches end at 3 MHz. The pre-ADC filter default and the FreqRpg default below
            // are computed from this value.
            m_InfoBw.Value = m_InfoBw.DefaultValue = 3e6;

            //SA mode not set arbitrary sample clock
            if (!IFPathStateHelpers.IsArbitrarySampleRateActive(data))
            {
                m_InfoBw.StepProvider = siTemp;
                m_InfoBw.RpgProvider = siTemp;
                m_InfoBw.EntryQuantizer = siTemp;
            }
            else
            {
                // With an arbitrary sample rate, generic per-decade sequences replace the RBW
                // table and no entry quantizer is set, so siTemp goes unused.
                m_InfoBw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                m_InfoBw.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                m_InfoBw.EntryQuantizer = null; 
            }
            
            //Resolution Filter Type:
              //soft key for FlatTop/Gaussian
            m_IFFilterType = new EnumParameter<RBWType>(false, null);
            m_IFFilterType.Key = "Resolution Bandwidth Shape";
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.RBWTypeFlatTopWin, Application.ResourceCatalog.SoftpanelResources.Flattop, "FLATtop", 0, true, true));
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.RBWTypeGaussWin, Application.ResourceCatalog.SoftpanelResources.Gaussian, "GAUSsian", 1, true, true));
            m_IFFilterType.DefaultValue = RBWType.RBWTypeGaussWin;
            m_IFFilterType.Value = m_IFFilterType.DefaultValue;
            m_IFFilterType.SaveRecallType = SaveRecallPolicy.SavedWithMeasurement;

            m_IFGainAuto = new BooleanParameter();
            m_IFGainAuto.Key = "IFGainAuto";
            m_IFGainAuto.DefaultValue = false;
            m_IFGainAuto.Value = m_IFGainAuto.DefaultValue;
            m_IFGainAuto.SaveRecallType = SaveRecallPolicy.SavedWithMeasurement;

            m_IFGain = new BooleanParameter();
            m_IFGain.Key = "IFGain";
            m_IFGain.DefaultValue = false;
            m_IFGain.Value = m_IFGain.DefaultValue;
            m_IFGain.SaveRecallType = SaveRecallPolicy.SavedWithMeasurement;

            m_IFFlatnessOnOff = new EnumParameter<OnOff>(false, null);
            m_IFFlatnessOnOff.Key = "IFFlatnessOnOff";
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.OnOff_OFF,"Off", "OFF", 0, true, true));
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.OnOff_ON, "On", "ON", 1, true, true));
            m_IFFlatnessOnOff.DefaultValue = OnOff.OnOff_ON;
            m_IFFlatnessOnOff.Value = m_IFFlatnessOnOff.DefaultValue;
            m_IFFlatnessOnOff.SaveRecallType = SaveRecallPolicy.SavedWithMeasurement;

            //prefilter setting
            m_PreAdcFilterBw = new FrequencyParameter();

            m_PreAdcFilterBw.Key = "PreAdcFilterBw";
            m_PreAdcFilterBw.FormatString = "{0:A5}Hz";
            m_PreAdcFilterBw.FormattedValue = "1.875 MHz";
            m_PreAdcFilterBw.MaxValue = (double)m_ActiveIFDB.PDB["MaxIFBW"];
            m_PreAdcFilterBw.MinValue = 2500.0;
            // Example: with the 3 MHz bandwidth default the result is 1.25 × 3e6 = 3.75 MHz,
            // unless MaxIFBW is smaller, in which case MaxIFBW is used, so the default never
            // exceeds MaxValue.
            m_PreAdcFilterBw.DefaultValue = Math.Min(1.25 * m_InfoBw.DefaultValue, m_PreAdcFilterBw.MaxValue);
            m_PreAdcFilterBw.Value = m_PreAdcFilterBw.DefaultValue;
            m_PreAdcFilterBw.SaveRecallType = SaveRecallPolicy.SavedWithMeasurement;

            m_PreAdcFilterBwOnOff = new BooleanParameter();
            m_PreAdcFilterBwOnOff.Key = "PreAdcFilterBwOnOff";
            m_PreAdcFilterBwOnOff.DefaultValue = false;
            m_PreAdcFilterBwOnOff.Value = m_PreAdcFilterBwOnOff.DefaultValue;
            m_PreAdcFilterBwOnOff.SaveRecallType = SaveRecallPolicy.SavedWithMeasurement;

            m_FreqRpg = new FrequencyParameter();
            m_FreqRpg.Key = "FreqRpg";     // no UI, just a state variable for number of ticks per full RPG revolution
            m_FreqRpg.MaxValue = m_InfoBw.MaxValue;
            m_FreqRpg.MinValue = m_InfoBw.MinValue;
            // Its limits are copied from m_InfoBw, and its default is one twentieth of the current
            // bandwidth: 3e6 / 20 = 150 kHz.
            m_FreqRpg.DefaultValue = m_InfoBw.Value / 20.0;
            // This call must come after m_IFGainAuto and m_IFGain are created, because
            // SetupScpiCommand registers both of them.
            SetupScpiCommand(theMeas.ScpiName);
        }

        //for ACP, these scpi commands are not needed, but used for ABP and Monitor Spectrum, so left the code here
        protected void SetupScpiCommand(string measNode)
        {
            // With a node such as ACP this builds "[:SENSe]:ACP", where bracketed parts are
            // optional in SCPI syntax.
            String rootNode = "[:SENSe]:" + measNode;
            // Only the two IF gain parameters receive commands here, and only when the instrument
            // reports IF gain as available; otherwise nothing is registered.
            if (IoUtils.IFGainIsAvailable)
            {
                this.SetScpiCommand(m_IFGainAuto, rootNode + ":IF:GAIN:AUTO[:STATe]", true, true);
                this.SetScpiCommand(m_IFGain, rootNode + ":IF:GAIN[:STATe]", true, true);
            }
        }

        /// <summary>
        /// Static, so every instance shares this value. The static initializer runs before any
        /// constructor reads it.
        /// </summary>
        private static int m_RpgRate = 24;
    }

    /// <summary>
    /// Key strings for the IF parameters. InfoBw, IFFlatnessOnOff, PreAdcFilterBw,
    /// PreAdcFilterBwOnOff and FreqRpg equal the Key values that StateFactoryIF assigns.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringIF
    {
        public const String InfoBw = "InfoBw";
        public const String IFGainForScpi = "FGainForScpi";
        public const String IFFlatnessOnOff = "IFFlatnessOnOff";    
        public const String PreAdcFilterBw = "PreAdcFilterBw";
        public const String PreAdcFilterBwOnOff = "PreAdcFilterBwOnOff";
        public const String FreqRpg = "FreqRpg";
    }
}
