/*
 * Builds the IF-section parameters of the transmit analysis measurement: info bandwidth, IF filter
 * shape, IF gain and its auto switch, IF flatness, and a FreqRpg frequency parameter whose limits
 * come from the info bandwidth. The constructor reads tables from the platform database and the
 * active IF database in the data dictionary and turns them into explicit sequences for knob and
 * step movement. It reuses a shared info-bandwidth parameter when one exists, and registers SCPI
 * commands last through SetupScpiCommand, which needs the fields already created. NameStringIF
 * holds the internal key strings for these parameters.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;


namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryIF : StateFactoryBase
    {
        // ---------------
        // IF Section
        // ---------------
        IFrequencyParameter m_InfoBw;
        IEnumParameter m_IFFilterType;
        IBooleanParameter m_IFGainAuto;
        IBooleanParameter m_IFGain;
        IEnumParameter m_IFFlatnessOnOff;
        ActiveIFDatabase m_ActiveIFDB;
        IFrequencyParameter m_FreqRpg;

        /// <summary>
        /// The data dictionary must hold a "PlatformDatabase" Hashtable and an "ActiveIFDB" entry.
        /// With the as-cast, a missing or wrongly typed PlatformDatabase yields null, and the next
        /// index throws NullReferenceException.
        /// </summary>
        public StateFactoryIF(BriroDor.InstInterfaces.IDataDictionary data, TransmitAnalysisMeasurement theMeas)
            : base("StateFactoryIF")
        {
            Hashtable platformDataBase = data["PlatformDatabase"] as Hashtable;
            double[] InfobwGenerateSequence = (double[]) platformDataBase["RbwSetTenPercent"];

            Double[] newSequenceCollection = InfoBwUtils.ExtendSequenceForBBIQ((double[]) platformDataBase["RbwFlattopTable"], platformDataBase, 
                                                    CommonPPDSequence.sixPPD);
            // This sequence, built from the flat-top table, becomes both the knob and the step
            // provider of Info BW below.
            ExplicitSequence<Double> InfoBWsequence = new ExplicitSequence(newSequenceCollection);
            ExplicitSequenceProvider provider = new ExplicitSequenceProvider(InfoBWsequence);
            
            // find IF DB values
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            // The unboxing casts need each stored value to be a boxed double; a boxed int or float
            // throws InvalidCastException.
            double minBw = (double)m_ActiveIFDB.PDB["FreqMin"];
            double maxBw = (double)m_ActiveIFDB.PDB["FreqMax"];

            // InfoBw Info
            m_InfoBw = data["IQCommon_InfoBw"] as IFrequencyParameter;
            Double[] infoBWCollection = InfoBwUtils.ExtendSequenceForBBIQ(
                (double[])m_ActiveIFDB.PDB["RbwSetTenPercent"], m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            ExplicitSequence<Double> tempSequence = new ExplicitSequence(infoBWCollection);
            ExplicitSequenceProvider tempSequenceProvider = new ExplicitSequenceProvider(tempSequence);

            // When the IQCommon parameter exists it is reused: its key and display name change on
            // that shared object, and every setting below applies to it too. Otherwise a fresh
            // parameter is made, whose formatted value is replaced when Value is set further down.
            if(m_InfoBw == null)
            {
                m_InfoBw = new FrequencyParameter();
                m_InfoBw.Key = NameStringIF.InfoBw;
                m_InfoBw.FormatString = "{0:A5}Hz";
                m_InfoBw.DisplayName = "Info BW";
                m_InfoBw.FormattedValue = "1.0000 kHz";
            }
            else
            {
                m_InfoBw.Key = NameStringIF.InfoBw;
                m_InfoBw.DisplayName = "Info BW";
            }
            

            m_InfoBw.RpgProvider = provider;                                    // Rpg provider
            m_InfoBw.RpgTicksPerRevolution = 24;                                // Rpg ticks per Rev
            m_InfoBw.StepProvider = provider;

            m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);
            m_InfoBw.MinValue = 1.3e6; //1.3 MHz

            m_InfoBw.SaveRecallType = SaveRecallTypes.Grouped;
            // The chained assignment stores 4e6 in DefaultValue and also 4e6 in Value, since an
            // assignment expression yields the value assigned.
            m_InfoBw.Value = m_InfoBw.DefaultValue = 4e6;


            // IF Filter Info
            m_IFFilterType = new EnumParameter<RBWType>(false, null);
            m_IFFilterType.Key = NameStringIF.IFFilterShape;

            // Members are indexed 0 and 1 with SCPI tokens FLATtop and GAUSsian. The upper-case
            // part is the short form a command may use.
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.FlatTop,
                BriroDor.Application.ResourceCatalog.SoftpanelResources.Flattop, "FLATtop", 0, true, true));
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.Gaussian,
                BriroDor.Application.ResourceCatalog.SoftpanelResources.Gaussian, "GAUSsian", 1, true, true));

            m_IFFilterType.DefaultValue = RBWType.FlatTop;
            m_IFFilterType.Value = m_IFFilterType.DefaultValue;
            m_IFFilterType.SaveRecallType = SaveRecallTypes.Grouped;


            // IF Gain Auto
            m_IFGainAuto = new BooleanParameter();
            // The gain keys are literals, not NameStringIF entries.
            m_IFGainAuto.Key = "IFGainAuto";
            m_IFGainAuto.DefaultValue = false;
            m_IFGainAuto.Value = m_IFGainAuto.DefaultValue;
            m_IFGainAuto.SaveRecallType = SaveRecallTypes.Grouped;


            // IF Gain
            m_IFGain = new BooleanParameter();
            m_IFGain.Key = "IFGain";
            m_IFGain.DefaultValue = false;
            m_IFGain.Value = m_IFGain.DefaultValue;
            m_IFGain.SaveRecallType = SaveRecallTypes.Grouped;


            // IF Flatness On Off 
            m_IFFlatnessOnOff = new EnumParameter<OnOff>(false, null);
            m_IFFlatnessOnOff.Key = NameStringIF.IFFlatnessOnOff;

            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.Off, "Off", "OFF", 0x00, true, true));
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.On, "On", "ON", 0x01, true, true));

            m_IFFlatnessOnOff.DefaultValue = OnOff.On;
            m_IFFlatnessOnOff.Value = m_IFFlatnessOnOff.DefaultValue;
            m_IFFlatnessOnOff.SaveRecallType = SaveRecallTypes.Grouped;
            
         
            // FreqRpg
            m_FreqRpg = new FrequencyParameter();
            m_FreqRpg.Key = NameStringIF.FreqRpg;
            // The limits are derived once as numbers from the Info BW limits. Later changes to Info BW
            // limits do not reach FreqRpg.
            m_FreqRpg.MaxValue = m_InfoBw.MaxValue;     //use minBW and maxBW given by m_InfoBw
            // For example, with Info BW min 1.3e6 and value 4e6, FreqRpg gets a min of 65 kHz and
            // a default of 200 kHz, while its max equals the Info BW max undivided.
            m_FreqRpg.MinValue = m_InfoBw.MinValue / 20;
            m_FreqRpg.DefaultValue = m_InfoBw.Value / 20;

            // setup scpi command archive
            SetupScpiCommand(theMeas.ScpiName);
        }

        // Private function-----------------------------------------------------------------------------------------------------------
        protected void SetupScpiCommand(string measNode)
        {
            // For example, a node "BT" gives "[:SENSe]:BT:IF:BW", where the bracketed SENSe part
            // is optional in SCPI.
            string measSENode = "[:SENSe]:" + measNode;

            // Gain commands are registered only when IoUtils.IFGainIsAvailable is true, though the
            // gain parameters exist either way. Filter type, flatness and FreqRpg get no command
            // here.
            if (IoUtils.IFGainIsAvailable)
            {
                SetScpiCommand(m_IFGainAuto, measSENode + ":IF:GAIN:AUTO[:STATe]", true, true);
                SetScpiCommand(m_IFGain, measSENode + ":IF:GAIN[:STATe]", true, true);
            }

            SetScpiCommand(m_InfoBw, measSENode + ":IF:BW", true, true);
        }
    }

    // These are the names to be used only internally by the Measurement APIs

    [System.ComponentModel.DesignerCategory("")]
    public class NameStringIF
    {
        public const string InfoBw = "InfoBw";
        /// <summary>
        /// Values differ from identifiers here: IFFilterShape holds "IFFilterType" and
        /// IFGainForScpi holds "FGainForScpi".
        /// </summary>
        public const string IFFilterShape = "IFFilterType";
        public const string IFGainForScpi = "FGainForScpi";
        public const string IFFlatnessOnOff = "IFFlatnessOnOff";
        public const string PreAdcFilterBw = "PreAdcFilterBw";
        public const string PreAdcFilterBwOnOff = "PreAdcFilterBwOnOff";

        // Rpg
        public const string FreqRpg = "FreqRpg";
    }

}
