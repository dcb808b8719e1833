/*
 * Builds the measurement's IF-path settings as parameter objects: resolution bandwidth, filter
 * shape, IF gain and its auto flag, IF flatness, the pre-ADC filter bandwidth and its on/off flag,
 * and FreqRpg. The constructor reads limits and bandwidth tables from the ActiveIFDB entry of the
 * data dictionary. It reuses an existing IQCommon_InfoBw parameter when one is found and then
 * derives the pre-ADC filter and FreqRpg values from it. It finishes by calling SetupScpiCommand,
 * which binds remote commands to the two IF gain parameters.
 */
using System;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Utils;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Math = System.Math;

namespace BriroDor.Measurements.IbspMeasurement
{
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
        private ActiveIFDatabase m_ActiveIFDB;
        private IFrequencyParameter m_FreqRpg;
        /// <summary>
        /// Static, so it is shared by all instances; it is applied only as the ticks per revolution
        /// of a newly created InfoBw parameter.
        /// </summary>
        private static int m_RpgRate = 24;

        /// <summary>
        /// Order matters here: ActiveIFDB must be fetched first because every limit and table comes
        /// from its PDB, and m_InfoBw must be settled before the pre-ADC and FreqRpg parameters,
        /// which copy its default, value and range.
        /// </summary>
        public StateFactoryIF(IDataDictionary data, IbspMeasurement theMeas)
            : base("StateFactoryIF")
        {
            //--gather ActiveIFDB and shortcuts
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>(
                "ActiveIFDB");

            // The cast unboxes, so each PDB entry must hold a boxed double; an int stored there
            // would make it throw InvalidCastException.
            double fmin = (double)m_ActiveIFDB.PDB["FreqMin"];
            double fmax = (double)m_ActiveIFDB.PDB["FreqMax"];

            // The as cast yields null when the stored entry is not an IFrequencyParameter, which
            // sends control to the branch that builds a new one with a 10 Hz minimum and the IF
            // database maximum.
            m_InfoBw = data["IQCommon_InfoBw"] as IFrequencyParameter;
            double[] infoBwSetExtended = InfoBwUtils.ExtendSequenceForBBIQ(
                (double[])m_ActiveIFDB.PDB["RbwSetTenPercent"], m_ActiveIFDB,
                m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            var infoBwSequenceProvider = new ExplicitSequenceProvider(new ExplicitSequence(infoBwSetExtended));
            
            if (m_InfoBw == null)
            {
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
                m_InfoBw.Key = "InfoBw";
                m_InfoBw.DisplayName = "Res BW";
            }
            // Both branches end at 3 MHz, which overwrites any value a reused parameter already
            // held.
            m_InfoBw.Value = m_InfoBw.DefaultValue = 3.0e6;
            // Without an arbitrary sample rate, one provider built from the extended bandwidth
            // table handles stepping, RPG and entry. With one, generic PPD step sources are used
            // and no entry quantizer is set.
            if (!IFPathStateHelpers.IsArbitrarySampleRateActive(data)) // set the step source if not arb
            {
            m_InfoBw.StepProvider = infoBwSequenceProvider;
            m_InfoBw.RpgProvider = infoBwSequenceProvider;
                m_InfoBw.EntryQuantizer = infoBwSequenceProvider;
            }
            else //if arb is active, use generic PPD for step sizes
            {
                m_InfoBw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                m_InfoBw.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                m_InfoBw.EntryQuantizer = null;
            }
   
            //
            // IF Filter Type
            //
            m_IFFilterType = new EnumParameter<RBWType>();
            m_IFFilterType.Key = "Resolution Bandwidth Shape";
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.Flattop, Application.ResourceCatalog.SoftpanelResources.Flattop, "FLATtop", 0, true, true));
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.GaussianRBW, Application.ResourceCatalog.SoftpanelResources.Gaussian, "GAUSsian", 1, true, true));
            m_IFFilterType.DefaultValue = RBWType.GaussianRBW;
            m_IFFilterType.Value = m_IFFilterType.DefaultValue;
            m_IFFilterType.SaveRecallType = (int)SaveRecallTypes.Restorable;

            //
            // IF Gain
            //
            m_IFGainAuto = new BooleanParameter();
            m_IFGainAuto.Key = "IFGainAuto";
            m_IFGainAuto.DefaultValue = false;
            m_IFGainAuto.Value = m_IFGainAuto.DefaultValue;
            m_IFGainAuto.SaveRecallType = (int)SaveRecallTypes.Restorable;

            m_IFGain = new BooleanParameter();
            m_IFGain.Key = "IFGain";
            m_IFGain.DefaultValue = false;
            m_IFGain.Value = m_IFGain.DefaultValue;
            m_IFGain.SaveRecallType = (int)SaveRecallTypes.Restorable;

            //
            // IF Flatness
            //
            m_IFFlatnessOnOff = new EnumParameter<OnOff>();
            m_IFFlatnessOnOff.Key = "IFFlatnessOnOff";
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.Off, "Off", "OFF", 0, true, true));
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.On, "On", "ON", 1, true, true));
            m_IFFlatnessOnOff.DefaultValue = OnOff.On;
            m_IFFlatnessOnOff.Value = m_IFFlatnessOnOff.DefaultValue;
            m_IFFlatnessOnOff.SaveRecallType = (int)SaveRecallTypes.Restorable;
            
            //PreAdcFilterBw
            m_PreAdcFilterBw = new FrequencyParameter();
            m_PreAdcFilterBw.Key = "PreAdcFilterBw";
            m_PreAdcFilterBw.FormatString = "{0:A5}Hz";
            m_PreAdcFilterBw.FormattedValue = "1.875 MHz";
            m_PreAdcFilterBw.MaxValue = (double)m_ActiveIFDB.PDB["MaxIFBW"]; 

            m_PreAdcFilterBw.MinValue = 2500.0;
            // The default is 1.25 times the 3 MHz bandwidth default, capped at MaxIFBW. For
            // example, it is 3.75 MHz when MaxIFBW is 10 MHz and 2 MHz when MaxIFBW is 2 MHz.
            m_PreAdcFilterBw.DefaultValue = Math.Min(1.25 * m_InfoBw.DefaultValue, m_PreAdcFilterBw.MaxValue);
            m_PreAdcFilterBw.Value = m_PreAdcFilterBw.DefaultValue;
            m_PreAdcFilterBw.SaveRecallType = (int) SaveRecallTypes.Restorable;

            m_PreAdcFilterBwOnOff = new BooleanParameter();
            m_PreAdcFilterBwOnOff.Key = "PreAdcFilterBwOnOff";
            m_PreAdcFilterBwOnOff.DefaultValue = false;
            m_PreAdcFilterBwOnOff.Value = m_PreAdcFilterBwOnOff.DefaultValue;
            m_PreAdcFilterBwOnOff.SaveRecallType = (int) SaveRecallTypes.Restorable;

            // FreqRpg
            m_FreqRpg = new FrequencyParameter();
            m_FreqRpg.Key = "FreqRpg";
            m_FreqRpg.MaxValue = m_InfoBw.MaxValue;
            m_FreqRpg.MinValue = m_InfoBw.MinValue;
            // Uses the InfoBw value set above, so the default is 3e6 / 20 = 150 kHz.
            m_FreqRpg.DefaultValue = m_InfoBw.Value / 20.0; 

            SetupScpiCommand(theMeas.ScpiName);
            
        }
        //--------------------------------------------------
        protected void SetupScpiCommand(string measNode)
        {
            // For a hypothetical node MEAS this gives "[:SENSe]:MEAS", where the bracketed SENSe
            // keyword is optional in SCPI.
            string sensePrefix = "[:SENSe]:" + measNode;

            //
            // IF Gain
            //
            if (IoUtils.IFGainIsAvailable)
            {                
                // When IF gain is unavailable neither gain parameter gets a command, and the other
                // parameters built in the constructor get none here in either case.
                SetScpiCommand(m_IFGainAuto, sensePrefix + ":IF:GAIN:AUTO[:STATe]", true, true);
                SetScpiCommand(m_IFGain, sensePrefix + ":IF:GAIN[:STATe]", true, true);
            }
        }
    
    }
}
