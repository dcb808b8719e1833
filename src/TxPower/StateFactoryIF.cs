/*
 * Builds the IF-related settings of the Tx Power measurement as parameter objects: resolution
 * bandwidth, IF filter shape, IF gain and its auto flag, IF flatness and a frame length. Each gets
 * a key, a default and instrument-level save/recall. The constructor reads the bandwidth ceiling
 * from the "PlatformDatabase" table in the data dictionary and picks the bandwidth default from
 * the measurement's mode. It calls SetupScpiCommand last, because that method binds SCPI commands
 * and aliases to parameter fields that must already exist.
 */
using System;
using System.Collections;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using Keysight.SA.Data;
using BriroDor.Measurements.Common;
using BriroDor.Utils;
using static BriroDor.Utils.IoUtils;

namespace BriroDor.Measurements.TxPower
{
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryIF : StateFactoryBase
    {
        public StateFactoryIF(IDataDictionary data, TxPowerMeas theMeas) : base("StateFactoryIF")
        {
            // Keep a reference to the platform database.
            m_Platform = (Hashtable)data["PlatformDatabase"];

            // These casts unbox the table entries as double, so each key must hold a boxed double;
            // a missing key returns null and the unboxing throws.
            double minFreq = (double)m_Platform["FreqMin"];
            double maxFreq = (double)m_Platform["FreqMax"];

            m_InfoBw = new FrequencyParameter();
            m_InfoBw.Key = "TXP_InfoBw";
            m_InfoBw.FormatString = "{0:A5}Hz";
            m_InfoBw.DisplayNameGetMethod = () => { return SoftpanelResources.ResBw; };
            m_InfoBw.FormattedValue = "1.0000 kHz";
            bool includeMaxInfoBw = true;
            // The ceiling comes from the platform table; the flag passed through includeMaxInfoBw
            // is fixed at true here.
            m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(m_Platform, true, includeMaxInfoBw);
            // The floor is 1000 Hz, so the bandwidth range runs from 1 kHz up to the platform
            // ceiling.
            m_InfoBw.MinValue = 1000;

            // Set up info bw step quantizer.  Fractional divisions are defined in config file.
            InfoBwUtils.SetRpgStepQuantizer(m_InfoBw, data);
            // m_RpgRate is static, so every instance uses 24 knob ticks per revolution for the
            // bandwidth.
            m_InfoBw.RpgTicksPerRevolution = m_RpgRate;

            // The default depends on the mode: EGPRS falls through to the GSM case and gets 500000
            // Hz, TDSCDMA gets 1.3 MHz, and every other mode gets 3 MHz.
            switch (theMeas.m_MeasMode)
            {
                case MeasMode.GSM:
                case MeasMode.EGPRS:
                    // Default to factory preset to 500k or 1.3M , to match audits.
                    m_InfoBw.DefaultValue = 500000;
                    break;
                case MeasMode.TDSCDMA:
                    m_InfoBw.DefaultValue = 1300000;
                    break;
                default:
                    m_InfoBw.DefaultValue = 3000000;
                    break;
            }
            // Value is assigned only after the default is chosen, so the measurement starts at the
            // mode's default bandwidth.
            m_InfoBw.Value = m_InfoBw.DefaultValue;
            m_InfoBw.SaveRecallType = DataSaveRecall.Instrument;

            // IF filter selection
            m_IFFilterType = new EnumParameter<RBWType>();
            m_IFFilterType.Key = "TXP_IFFilterType";
            // The upper-case part of "GAUSsian" and "FLATtop" follows the SCPI convention of
            // marking the accepted short form; the trailing number is the member's position.
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.Gaussian, "Gaussian",
                        value => { return SoftpanelResources.Gaussian; }, "GAUSsian", 0));
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.Flattop, "Flattop",
                        value => { return SoftpanelResources.Flattop; }, "FLATtop", 1));
            m_IFFilterType.DefaultValue = RBWType.Gaussian;
            m_IFFilterType.Value = RBWType.Gaussian;
            m_IFFilterType.SaveRecallType = DataSaveRecall.Instrument;


            // IF Gain Boolean
            m_IFGain = new BooleanParameter();
            // Unlike the other keys in this constructor, the two IF gain keys carry no TXP_
            // prefix.
            m_IFGain.Key = "IFGain";

            // IF Gain Boolean
            m_IFGain.DefaultValue = true;
            m_IFGain.Value = m_IFGain.DefaultValue;
            m_IFGain.SaveRecallType = DataSaveRecall.Instrument;

            // IF Gain Auto Boolean
            m_IFGainAuto = new BooleanParameter();
            m_IFGainAuto.Key = "IFGainAuto";
            m_IFGainAuto.DefaultValue = true;
            m_IFGainAuto.Value = m_IFGainAuto.DefaultValue;
            m_IFGainAuto.SaveRecallType = DataSaveRecall.Instrument;


            // Set up parameters with options

            m_IFFlatnessOnOff = new EnumParameter<OnOff>();
            m_IFFlatnessOnOff.Key = "TXP_IFFlatnessOnOff";
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.Off, "Off",
                   value => { return EnumDisplayNames.CommonOff; }, "OFF", 0));
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.On, "On",
                   value => { return EnumDisplayNames.CommonOn; }, "ON", 1));
            m_IFFlatnessOnOff.DefaultValue = OnOff.On;
            m_IFFlatnessOnOff.Value = OnOff.On;
            m_IFFlatnessOnOff.SaveRecallType = DataSaveRecall.Instrument;

            // Set up the other scpi elements
            this.m_frameLength = new TimeParameter();
            this.m_frameLength.Key = "FrameLength";
            // The frame length defaults to 1e-3 s, which is 1 ms.
            this.m_frameLength.DefaultValue = 1e-3;
            this.m_frameLength.Value = this.m_frameLength.DefaultValue;
            this.m_frameLength.SaveRecallType = DataSaveRecall.Instrument;

            // This call comes after every field above is assigned, because SetupScpiCommand passes
            // those fields to the SCPI binding calls.
            this.SetupScpiCommand(theMeas.ScpiName);
        }

        // Standard SCPI Set up
        protected void SetupScpiCommand(string measNode)
        {
            // The bracketed SENSe node is optional in SCPI; with measNode "TXPower" the bandwidth
            // command is "[:SENSe]:TXPower:BANDwidth[:RESolution]".
            string bwRootCmd = "[:SENSe]:" + measNode;
            SetScpiCommand(m_InfoBw, bwRootCmd + ":BANDwidth[:RESolution]", true, true);
            SetScpiCommand(m_IFFilterType, bwRootCmd + ":BANDwidth:SHAPe", true, true);
            // The two gain parameters get SCPI commands only when IFGainIsAvailable is true;
            // otherwise they exist but cannot be reached over SCPI.
            if (IFGainIsAvailable)
            {
                SetScpiCommand(m_IFGain, bwRootCmd + ":IF:GAIN[:STATe]", true, true);
                SetScpiCommand(m_IFGainAuto, bwRootCmd + ":IF:GAIN:AUTO[:STATe]", true, true);
            }
            // These aliases let the BWIDth spelling reach the same parameters. The filter type
            // ends up reachable by four paths: BANDwidth:SHAPe, BWIDth:SHAPe,
            // BANDwidth[:RESolution]:TYPE and BWIDth[:RESolution]:TYPE.
            _scpiExtender.SetScpiAlias(m_InfoBw, bwRootCmd + ":BWIDth[:RESolution]", true, true);
            _scpiExtender.SetScpiAlias(m_IFFilterType, bwRootCmd + ":BWIDth:SHAPe", true, true);
            _scpiExtender.SetScpiAlias(m_IFFilterType, bwRootCmd + ":BANDwidth[:RESolution]:TYPE", true, true);
            _scpiExtender.SetScpiAlias(m_IFFilterType, bwRootCmd + ":BWIDth[:RESolution]:TYPE", true, true);
        }

        #region Private Members
        private static int m_RpgRate = 24;
        private IFrequencyParameter m_InfoBw;
        private IEnumParameter m_IFFilterType;
        private IBooleanParameter m_IFGain;
        private IBooleanParameter m_IFGainAuto;
        private IEnumParameter m_IFFlatnessOnOff;
        private ITimeParameter m_frameLength;

        private Hashtable m_Platform;

        #endregion


    }
}
