/*
 * Configures the spectrum and transmit-power measurements for several WLAN modes in a
 * flexible-capture flow. Each of the seven mode classes adds four measurement objects: Tx power,
 * spectrum, EVM and SEM. Each object wraps the matching sub-interface of the mode interface, and
 * also keeps the mode interface itself. When SetupToMac runs, it reads the mode interface's Name
 * and picks per-standard analyzer settings by substring match. The Tx power measurement also
 * copies limit values from the DataDictionary it was given through UpdateMeasurement, so that call
 * has to come before SetupToMac.
 */
using System;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.Data;
using BriroDor.MAC.Sequencer;
using BriroDor.Types;
using BriroDor.MAC;
using static Keysight.SA.Data.FlexCap.Cellular.BlockKeys;
using static Keysight.SA.Data.FlexCap.Cellular.BlockKeys;
using Keysight.SA.Data.FlexCap.Cellular;
using static Keysight.SA.Data.FlexCap.Cellular.Result;
using Keysight.Ccl.Api.UI.Scpi.WWCellAnalysis;
using Keysight.Measurement;
using Keysight.Instrument;
using Keysight.Dac;
using BriroDor.GpsaEngine;
using Keysight.SA.Data.FlexCap.Settings;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    #region Leased measurement Base
    /// <summary>
    /// Base class that implements a particular type of leased measurement such as Tx Power, EVM etc.
    /// </summary>
    abstract class FlexCapLeasedMeasurementBase
    {
        /// <summary>
        /// Fixed at construction; the subclasses here pass "SPECTRUM" or "TXP".
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Parameter dictionary set by UpdateMeasurement. FlexCapTxPowerMeasurement reads its limit
        /// keys from it in SetupToMac, so it must be assigned before that call.
        /// </summary>
        protected DataDictionary m_Dict;
        public DataDictionary DataDictionary { get { return m_Dict; } }
        protected FlexCapLeasedModeBase m_ParentMode;
        /// <summary>
        /// The measurement-specific interface that SetupToMac writes settings into. Subclasses cast
        /// it back to their concrete type (SpectrumInterface or TxPowerInterface) with as.
        /// </summary>
        protected MeasInterfaceBase m_MacInterface;
        /// <summary>
        /// Stores only the name and the interface. Initialize is not invoked here, and m_Dict stays
        /// unset until UpdateMeasurement runs.
        /// </summary>
        public FlexCapLeasedMeasurementBase(string measName, MeasInterfaceBase macInterface)
        {
            Name = measName;
            m_MacInterface = macInterface;
        }

        /// <summary>
        /// Replaces the dictionary reference read by the next SetupToMac call. Calling it again
        /// with another dictionary changes the limits picked up on the following setup.
        /// </summary>
        public void UpdateMeasurement(FlexCapLeasedModeBase parentMode, DataDictionary dic)
        {
            m_Dict = dic;
        }

        /// <summary>
        /// Per-measurement setup hook; both overrides in this file leave it empty.
        /// </summary>
        protected abstract void Initialize();

        /// <summary>
        /// Pushes this measurement's analyzer settings onto m_MacInterface. The overrides choose
        /// the values from the Name of the mode interface they were built with.
        /// </summary>
        public abstract void SetupToMac();
    
    }
    #endregion

    #region Leased Modes

    /// <summary>
    /// Mode whose interface exposes TxPower, Spectrum, WLANEVM and SEM sub-interfaces. All seven
    /// mode classes below follow this same pattern and differ only in the interface type they
    /// accept.
    /// </summary>
    class FlexCapWLAN11AG : FlexCapLeasedModeBase
    {
        /// <summary>
        /// Registers under "wlan", the same name every mode class here passes to the base.
        /// </summary>
        public FlexCapWLAN11AG(WLAN11AGInterface WLAN11AGInterface) : base("wlan", WLAN11AGInterface) { }

        /// <summary>
        /// modeInterface is expected to be a WLAN11AGInterface. The as cast yields null for any
        /// other type, and the first property access would then throw NullReferenceException.
        /// </summary>
        protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
        {
            WLAN11AGInterface flexcapInterface = modeInterface as WLAN11AGInterface;
            // Each measurement gets its own sub-interface as the MAC interface plus the whole mode
            // interface. The mode interface's Name later drives the per-mode settings in
            // SetupToMac.
            AddMeas(new FlexCapTxPowerMeasurement(flexcapInterface.TxPower, flexcapInterface));
            AddMeas(new FlexCapSpectrumMeasurment(flexcapInterface.Spectrum, flexcapInterface));
            AddMeas(new FlexCapWLANEVMMeasurement(flexcapInterface.WLANEVM, flexcapInterface));
            AddMeas(new FlexCapWLANSEMMeasurement(flexcapInterface.SEM, flexcapInterface));
        }
    }

    /// <summary>
    /// Same four measurements as the other modes. In SetupToMac a name containing WLAN11BG is the
    /// only case given a 22 MHz span, and it takes limit index 1.
    /// </summary>
    class FlexCapWLAN11BG : FlexCapLeasedModeBase
    {
        public FlexCapWLAN11BG(WLAN11BGInterface WLAN11BGInterface) : base("wlan", WLAN11BGInterface) { }

        protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
        {
            WLAN11BGInterface flexcapInterface = modeInterface as WLAN11BGInterface;
            AddMeas(new FlexCapTxPowerMeasurement(flexcapInterface.TxPower, flexcapInterface));
            AddMeas(new FlexCapSpectrumMeasurment(flexcapInterface.Spectrum, flexcapInterface));
            AddMeas(new FlexCapWLANEVMMeasurement(flexcapInterface.WLANEVM, flexcapInterface));
            AddMeas(new FlexCapWLANSEMMeasurement(flexcapInterface.SEM, flexcapInterface));
        }
    }

    /// <summary>
    /// A mode interface whose Name contains WLANDSSSOFDM gets the 20 MHz settings and Tx power
    /// limit index 2.
    /// </summary>
    class FlexCapWLANDSSSOFDM : FlexCapLeasedModeBase
    {
        public FlexCapWLANDSSSOFDM(WLANDSSSOFDMInterface WLANDSSSOFDMInterface) : base("wlan", WLANDSSSOFDMInterface) { }

        protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
        {
            WLANDSSSOFDMInterface flexcapInterface = modeInterface as WLANDSSSOFDMInterface;
            AddMeas(new FlexCapTxPowerMeasurement(flexcapInterface.TxPower, flexcapInterface));
            AddMeas(new FlexCapSpectrumMeasurment(flexcapInterface.Spectrum, flexcapInterface));
            AddMeas(new FlexCapWLANEVMMeasurement(flexcapInterface.WLANEVM, flexcapInterface));
            AddMeas(new FlexCapWLANSEMMeasurement(flexcapInterface.SEM, flexcapInterface));
        }
    }

    /// <summary>
    /// A Name containing WLAN11N20M selects the 20 MHz settings and Tx power limit index 3.
    /// </summary>
    class FlexCapWLAN11N20M : FlexCapLeasedModeBase
    {
        public FlexCapWLAN11N20M(WLAN11N20MInterface WLAN11N20MInterface) : base("wlan", WLAN11N20MInterface) { }

        protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
        {
            WLAN11N20MInterface flexcapInterface = modeInterface as WLAN11N20MInterface;
            AddMeas(new FlexCapTxPowerMeasurement(flexcapInterface.TxPower, flexcapInterface));
            AddMeas(new FlexCapSpectrumMeasurment(flexcapInterface.Spectrum, flexcapInterface));
            AddMeas(new FlexCapWLANEVMMeasurement(flexcapInterface.WLANEVM, flexcapInterface));
            AddMeas(new FlexCapWLANSEMMeasurement(flexcapInterface.SEM, flexcapInterface));
        }
    }

    /// <summary>
    /// A Name containing WLAN11N40M selects the 40 MHz span and integration bandwidth and Tx power
    /// limit index 5.
    /// </summary>
    class FlexCapWLAN11N40M : FlexCapLeasedModeBase
    {
        public FlexCapWLAN11N40M(WLAN11N40MInterface WLAN11N40MInterface) : base("wlan", WLAN11N40MInterface) { }

        protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
        {                                                     
            WLAN11N40MInterface flexcapInterface = modeInterface as WLAN11N40MInterface;
            AddMeas(new FlexCapTxPowerMeasurement(flexcapInterface.TxPower, flexcapInterface));
            AddMeas(new FlexCapSpectrumMeasurment(flexcapInterface.Spectrum, flexcapInterface));
            AddMeas(new FlexCapWLANEVMMeasurement(flexcapInterface.WLANEVM, flexcapInterface));
            AddMeas(new FlexCapWLANSEMMeasurement(flexcapInterface.SEM, flexcapInterface));
        }
    }

        /// <summary>
        /// A Name containing WLAN11AC20M selects the 20 MHz settings and Tx power limit index 4.
        /// </summary>
        class FlexCapWLAN11AC20M : FlexCapLeasedModeBase
        {
            public FlexCapWLAN11AC20M(WLAN11AC20MInterface WLAN11AC20MInterface) : base("wlan", WLAN11AC20MInterface) { }

            protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
            {
                WLAN11AC20MInterface flexcapInterface = modeInterface as WLAN11AC20MInterface;
                AddMeas(new FlexCapTxPowerMeasurement(flexcapInterface.TxPower, flexcapInterface));
                AddMeas(new FlexCapSpectrumMeasurment(flexcapInterface.Spectrum, flexcapInterface));
                AddMeas(new FlexCapWLANEVMMeasurement(flexcapInterface.WLANEVM, flexcapInterface));
                AddMeas(new FlexCapWLANSEMMeasurement(flexcapInterface.SEM, flexcapInterface));
            }
        }

        /// <summary>
        /// A Name containing WLAN11AC40M selects the 40 MHz settings and Tx power limit index 6.
        /// </summary>
        class FlexCapWLAN11AC40M : FlexCapLeasedModeBase
        {
            /// <summary>
            /// Unlike the other modes, this one takes the interface type nested in
            /// ListSequencerMac; its cast in AddLeasedMeasurements uses that same type.
            /// </summary>
            public FlexCapWLAN11AC40M(ListSequencerMac.WLAN11AC40MInterface WLAN11AC40MInterface) : base("wlan", WLAN11AC40MInterface) { }

            protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
            {
                ListSequencerMac.WLAN11AC40MInterface flexcapInterface = modeInterface as ListSequencerMac.WLAN11AC40MInterface;
                AddMeas(new FlexCapTxPowerMeasurement(flexcapInterface.TxPower, flexcapInterface));
                AddMeas(new FlexCapSpectrumMeasurment(flexcapInterface.Spectrum, flexcapInterface));
                AddMeas(new FlexCapWLANEVMMeasurement(flexcapInterface.WLANEVM, flexcapInterface));
                AddMeas(new FlexCapWLANSEMMeasurement(flexcapInterface.SEM, flexcapInterface));
            }
        }

    #endregion

    #region Spectrum Measurement

    /// <summary>
    /// Spectrum measurement: sets detector, filter and bandwidths on a SpectrumInterface according
    /// to the active WLAN mode.
    /// </summary>
    class FlexCapSpectrumMeasurment : FlexCapLeasedMeasurementBase
    {
        /// <summary>
        /// Kept only so SetupToMac can read its Name, which selects the settings below.
        /// </summary>
        ModeInterfaceBase m_modeInterface;
        public FlexCapSpectrumMeasurment(SpectrumInterface spectrumInterface,ModeInterfaceBase modeInterface) : base("SPECTRUM", spectrumInterface)
        {
            m_modeInterface = modeInterface;
        }

        protected override void Initialize()
        {
        }

        /// <summary>
        /// Writes a fixed group of settings for whichever mode tokens the Name contains. It takes
        /// no input from m_Dict.
        /// </summary>
        public override void SetupToMac()
        {
            // The explicit cast throws InvalidCastException if the mode interface is not a
            // MacMeasVariablesBase.
            string modeName = ((MacMeasVariablesBase)m_modeInterface).Name;
            SpectrumInterface spectrumInterface = m_MacInterface as SpectrumInterface;

            // The checks are separate if statements, not else-if. A name that contains several
            // tokens gets each matching block applied in turn, so the last match wins. A name that
            // contains none leaves the interface's earlier values in place.
            if (modeName.Contains("WLAN11AG"))
            {
                // Settings shared by every block: RMS detector, Gaussian filter, noise bandwidth
                // ratio 1.0559, 30 kHz video bandwidth and 100 kHz resolution bandwidth. Only Span
                // differs between blocks.
                spectrumInterface.DetectorMode = Detector.DetectorTypeRms;
                spectrumInterface.ResolutionBWType = "Gaussian";
                spectrumInterface.Span = 20e6;
                spectrumInterface.NoiseBwRatio = 1.0559;
                spectrumInterface.VideoBW = 3e4;
                spectrumInterface.ResolutionBW = 1e5;
            }
            if (modeName.Contains("WLANDSSSOFDM"))
            {
                spectrumInterface.DetectorMode = Detector.DetectorTypeRms;
                spectrumInterface.ResolutionBWType = "Gaussian";
                spectrumInterface.Span = 20e6;
                spectrumInterface.NoiseBwRatio = 1.0559;
                spectrumInterface.VideoBW = 3e4;
                spectrumInterface.ResolutionBW = 1e5;
            }
            if (modeName.Contains("WLAN11N20M"))
            {
                spectrumInterface.DetectorMode = Detector.DetectorTypeRms;
                spectrumInterface.ResolutionBWType = "Gaussian";
                spectrumInterface.Span = 20e6;
                spectrumInterface.NoiseBwRatio = 1.0559;
                spectrumInterface.VideoBW = 3e4;
                spectrumInterface.ResolutionBW = 1e5;
            }
            if (modeName.Contains("WLAN11AC20M"))
            {
                spectrumInterface.DetectorMode = Detector.DetectorTypeRms;
                spectrumInterface.ResolutionBWType = "Gaussian";
                spectrumInterface.Span = 20e6;
                spectrumInterface.NoiseBwRatio = 1.0559;
                spectrumInterface.VideoBW = 3e4;
                spectrumInterface.ResolutionBW = 1e5;
            }
            // The 40 MHz variants double the span to 40e6; every other setting matches the 20 MHz
            // blocks.
            if (modeName.Contains("WLAN11N40M"))
            {
                spectrumInterface.DetectorMode = Detector.DetectorTypeRms;
                spectrumInterface.ResolutionBWType = "Gaussian";
                spectrumInterface.Span = 40e6;
                spectrumInterface.NoiseBwRatio = 1.0559;
                spectrumInterface.VideoBW = 3e4;
                spectrumInterface.ResolutionBW = 1e5;
            }
            if (modeName.Contains("WLAN11AC40M"))
            {
                spectrumInterface.DetectorMode = Detector.DetectorTypeRms;
                spectrumInterface.ResolutionBWType = "Gaussian";
                spectrumInterface.Span = 40e6;
                spectrumInterface.NoiseBwRatio = 1.0559;
                spectrumInterface.VideoBW = 3e4;
                spectrumInterface.ResolutionBW = 1e5;
            }
            // 22e6 span for this mode, between the 20 MHz and 40 MHz groups.
            if (modeName.Contains("WLAN11BG"))
            {
                spectrumInterface.DetectorMode = Detector.DetectorTypeRms;
                spectrumInterface.ResolutionBWType = "Gaussian";
                spectrumInterface.Span = 22e6;
                spectrumInterface.NoiseBwRatio = 1.0559;
                spectrumInterface.VideoBW = 3e4;
                spectrumInterface.ResolutionBW = 1e5;
            }
        }
    }


    #endregion

    #region TxPower Measurement

    /// <summary>
    /// Tx power measurement: sets the same analyzer settings as the spectrum measurement and adds
    /// an integration bandwidth and pass/fail limits taken from the dictionary.
    /// </summary>
    class FlexCapTxPowerMeasurement : FlexCapLeasedMeasurementBase
    {
        /// <summary>
        /// Read only for its Name, which selects both the bandwidth settings and the limit-array
        /// slot.
        /// </summary>
        ModeInterfaceBase m_modeInterface;
        public FlexCapTxPowerMeasurement(TxPowerInterface TxPowerInterface, ModeInterfaceBase modeInterface) : base("TXP", TxPowerInterface)
        {
            m_modeInterface = modeInterface;
        }

        protected override void Initialize()
        {
        }

        /// <summary>
        /// Looks up the limit parameters once, then applies the block for each mode token found in
        /// the Name. As in the spectrum setup, later matches overwrite earlier ones.
        /// </summary>
        public override void SetupToMac()
        {
            string modeName   = ((MacMeasVariablesBase)m_modeInterface).Name;
            TxPowerInterface txPowerInterface = m_MacInterface as TxPowerInterface;
            // These reads run before any mode check, so they happen even when no mode matches. The
            // two arrays are indexed by mode: WLAN11AG 0, WLAN11BG 1, WLANDSSSOFDM 2, WLAN11N20M
            // 3, WLAN11AC20M 4, WLAN11N40M 5, WLAN11AC40M 6. To cover every mode, each array needs
            // at least seven entries.
            IBooleanParameter limitedOn = m_Dict.SafeGet<IBooleanParameter>("TxPower Limit Test State");
            IAmplitudeParameterArray pwrLimitArr = m_Dict.SafeGet<IAmplitudeParameterArray>("TxPower Total Power Limit");
            IDoubleParameterArray psdLimitArr = m_Dict.SafeGet<IDoubleParameterArray>("TxPower PSD Limit");

                // Each block sets the common RMS, Gaussian, 1.0559, 30 kHz and 100 kHz values and
                // an IntegrationBW equal to its span. It also enables peak density per MHz and
                // copies the power and PSD limits from this mode's array slot.
                if (modeName.Contains("WLAN11AG"))
                {
                    txPowerInterface.DetectorMode = Detector.DetectorTypeRms;
                    txPowerInterface.ResolutionBWType = "Gaussian";
                    txPowerInterface.Span = 20e6;
                    txPowerInterface.NoiseBwRatio = 1.0559;
                    txPowerInterface.VideoBW = 3e4;
                    txPowerInterface.ResolutionBW = 1e5;
                    txPowerInterface.IntegrationBW = 20e6;
                    txPowerInterface.WLANTxpEnablePeakDensityPerMHz = true;
                    // Slot 0 of both arrays belongs to this mode; the limit on/off state is a
                    // single value shared by all modes.
                    txPowerInterface.PwrLimit = pwrLimitArr[0].Value;
                    txPowerInterface.PSDLimit = psdLimitArr[0].Value;
                    txPowerInterface.LimitOn = limitedOn.Value;
                }

                if (modeName.Contains("WLANDSSSOFDM"))
                {
                    txPowerInterface.DetectorMode = Detector.DetectorTypeRms;
                    txPowerInterface.ResolutionBWType = "Gaussian";
                    txPowerInterface.Span = 20e6;
                    txPowerInterface.NoiseBwRatio = 1.0559;
                    txPowerInterface.VideoBW = 3e4;
                    txPowerInterface.ResolutionBW = 1e5;
                    txPowerInterface.IntegrationBW = 20e6;
                    txPowerInterface.WLANTxpEnablePeakDensityPerMHz = true;
                    // Slot 2, not 1: slot 1 belongs to WLAN11BG, handled in the last block.
                    txPowerInterface.PwrLimit = pwrLimitArr[2].Value;
                    txPowerInterface.PSDLimit = psdLimitArr[2].Value;
                    txPowerInterface.LimitOn = limitedOn.Value;
                }

                if (modeName.Contains("WLAN11N20M"))
                {
                    txPowerInterface.DetectorMode = Detector.DetectorTypeRms;
                    txPowerInterface.ResolutionBWType = "Gaussian";
                    txPowerInterface.Span = 20e6;
                    txPowerInterface.NoiseBwRatio = 1.0559;
                    txPowerInterface.VideoBW = 3e4;
                    txPowerInterface.ResolutionBW = 1e5;
                    txPowerInterface.IntegrationBW = 20e6;
                    txPowerInterface.WLANTxpEnablePeakDensityPerMHz = true;
                    txPowerInterface.PwrLimit = pwrLimitArr[3].Value;
                    txPowerInterface.PSDLimit = psdLimitArr[3].Value;
                    txPowerInterface.LimitOn = limitedOn.Value;
                }
                if (modeName.Contains("WLAN11AC20M"))
                {
                    txPowerInterface.DetectorMode = Detector.DetectorTypeRms;
                    txPowerInterface.ResolutionBWType = "Gaussian";
                    txPowerInterface.Span = 20e6;
                    txPowerInterface.NoiseBwRatio = 1.0559;
                    txPowerInterface.VideoBW = 3e4;
                    txPowerInterface.ResolutionBW = 1e5;
                    txPowerInterface.IntegrationBW = 20e6;
                    txPowerInterface.WLANTxpEnablePeakDensityPerMHz = true;
                    txPowerInterface.PwrLimit = pwrLimitArr[4].Value;
                    txPowerInterface.PSDLimit = psdLimitArr[4].Value;
                    txPowerInterface.LimitOn = limitedOn.Value;
                }
                // Example: a name containing WLAN11N40M gets span and integration bandwidth 40e6,
                // and takes power and PSD limits from slot 5.
                if (modeName.Contains("WLAN11N40M"))
                {
                    txPowerInterface.DetectorMode = Detector.DetectorTypeRms;
                    txPowerInterface.ResolutionBWType = "Gaussian";
                    txPowerInterface.Span = 40e6;
                    txPowerInterface.NoiseBwRatio = 1.0559;
                    txPowerInterface.VideoBW = 3e4;
                    txPowerInterface.ResolutionBW = 1e5;
                    // Integration bandwidth follows the span in every block: 20e6, 40e6 or 22e6.
                    txPowerInterface.IntegrationBW = 40e6;
                    txPowerInterface.WLANTxpEnablePeakDensityPerMHz = true;
                    txPowerInterface.PwrLimit = pwrLimitArr[5].Value;
                    txPowerInterface.PSDLimit = psdLimitArr[5].Value;
                    txPowerInterface.LimitOn = limitedOn.Value;

                }
                if (modeName.Contains("WLAN11AC40M"))
                {
                    txPowerInterface.DetectorMode = Detector.DetectorTypeRms;
                    txPowerInterface.ResolutionBWType = "Gaussian";
                    txPowerInterface.Span = 40e6;
                    txPowerInterface.NoiseBwRatio = 1.0559;
                    txPowerInterface.VideoBW = 3e4;
                    txPowerInterface.ResolutionBW = 1e5;
                    txPowerInterface.IntegrationBW = 40e6;
                    txPowerInterface.WLANTxpEnablePeakDensityPerMHz = true;
                    txPowerInterface.PwrLimit = pwrLimitArr[6].Value;
                    txPowerInterface.PSDLimit = psdLimitArr[6].Value;
                    txPowerInterface.LimitOn = limitedOn.Value;

                }

                // Checked last, but this mode uses slot 1. The slot order in the arrays does not
                // follow the order of these checks.
                if (modeName.Contains("WLAN11BG"))
                {
                    txPowerInterface.DetectorMode = Detector.DetectorTypeRms;
                    txPowerInterface.ResolutionBWType = "Gaussian";
                    txPowerInterface.Span = 22e6;
                    txPowerInterface.NoiseBwRatio = 1.0559;
                    txPowerInterface.VideoBW = 3e4;
                    txPowerInterface.ResolutionBW = 1e5;
                    // Integration bandwidth of 22e6 matches this mode's span, as the 20 and 40 MHz
                    // blocks also do.
                    txPowerInterface.IntegrationBW = 22e6;
                    txPowerInterface.WLANTxpEnablePeakDensityPerMHz = true;
                    txPowerInterface.PwrLimit = pwrLimitArr[1].Value;
                    txPowerInterface.PSDLimit = psdLimitArr[1].Value;
                    txPowerInterface.LimitOn = limitedOn.Value;

                }

        }
    }
    #endregion
}
