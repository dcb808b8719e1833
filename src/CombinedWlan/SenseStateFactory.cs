/*
 * Builds the settings for the combined WLAN sense subsystem. The constructor passes a name to the
 * base class and then calls Initialize once with the root path "[:SENSe]:CWLan". Initialize
 * creates each typed parameter and gives it a key, a display name, limits, a default and a current
 * value copied from that default. It marks most parameters for instrument save/recall and binds
 * most of them to a SCPI path made by appending a suffix to the root. Burst-indexed arrays are
 * sized by Constants.MAX_NUM_OF_BURSTS, while the two EVM limit arrays have a fixed size of 36.
 * The nested enums pair each member with the SCPI token it is written as.
 */
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using System;
using System.ComponentModel;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.Measurements.CombinedWlan
{
    /// <summary>
    /// An empty designer category stops Visual Studio from opening this class in the component
    /// designer when the file is double-clicked.
    /// </summary>
    [DesignerCategory("")]
    public class SenseStateFactory : StateFactoryBase
    {
        #region Private member variable

        /// <summary>
        /// Held in hertz; Initialize gives it a range of 100 Hz to 25 MHz and a default of 100 kHz.
        /// </summary>
        private IFrequencyParameter m_ResolutionBandwodth; // Resolution Bandwodth
        private IFrequencyParameter m_RefChannelBandwodth; // Ref Channel Bandwodth
        private IBooleanParameter m_TxPowerConfig;// Tx Power
        private IBooleanParameter m_TxPowerAverageState;// Tx Power Average Enable[:SENSe]:CWLan:TXPower:AVERage[:STATe]           
        private IIntParameter m_TxStartBurst;// [:SENSe]:CWLan:TXPower:BURSt:STARt            
        private IIntParameter m_TxStopBurst;// [:SENSe]:CWLan:TXPower:BURSt:STOP            
        /// <summary>
        /// One on/off flag per burst, with zero-based indices over MAX_NUM_OF_BURSTS elements;
        /// Initialize turns on only element 0.
        /// </summary>
        private IBooleanParameterArray m_TxPowerBurstStateArray;// Define Tx Power Burst Limit             
        private IIntParameter m_TxOutputStartBurst;// [:SENSe]:CWLan:TOSPectrum:BURSt:STARt         
        private IIntParameter m_TxOutputStopBurst;// [:SENSe]:CWLan:TOSPectrum:BURSt:STOP         
        private IBooleanParameter m_fartherOffsetEnable;// [:SENSe]:CWLan:TOSPectrum:FOFFset         
        private IBooleanParameterArray m_TXOutputStateArray;// Define Tx Output Spectrum Limit           
        private IBooleanParameterArray m_TxOutputOffsetCStateArray;// Tx Output Spectrum Offset C Limit           
        private IBooleanParameterArray m_TxOutputOffsetDStateArray;// Tx Output Spectrum Offset D Limit           
        /// <summary>
        /// Holds one start index per burst, worked out in Initialize so that each group of three
        /// consecutive bursts shares a value.
        /// </summary>
        private IIntParameterArray m_TxOutputSegStartIndexArray;// Spectrum Segment Start Index          
        private IBooleanParameter m_internalPreamp;  // Internal Preamp
        private IEnumParameter m_internalPreampBand;  // internal Preamp Band
        private IBooleanParameter m_ifGainAuto;     // IF Gain Auto         [:SENSe]:CWLan:IF:GAIN:AUTO[:STATe]         
        private IBooleanParameter m_ifGainState;  // IF Gain On/Off        [:SENSe]:CWLan:IF:GAIN[:STATe]          
        private IIntParameter m_EvmStartBurst; // EVM Start Burst [:SENSe]:CWLan:EVM:BURSt:STARt          
        private IIntParameter m_EvmStopBurst; // EVM Stop Burst [:SENSe]:CWLan:EVM:BURSt:STOP          
        private IIntParameter m_MeasInterval; // EVM Meas --Measurement Starting Index[:SENSe]:CWLan:EVM:TIMe:INTerval         
        private IIntParameter m_MeasOffset; // Meas Offset[:SENSe]:CWLan:EVM:TIMe:OFFSet         
        private IIntParameter m_MaxResultLength; // Max Result Length [:SENSe]:CWLan:EVM:TIMe:RESult:MAX         
        private IIntParameter m_ResultLengthIn; // Result Length [:SENSe]:CWLan:EVM:TIMe:RESult:LENGth         
        private IBooleanParameter m_TrkPhase; // Phase Track [:SENSe]:CWLan:EVM:TRACk:PHASe
        private IBooleanParameter m_ResultLengthInAuto; // Result Length Auto [:SENSe]:CWLan:EVM:TIMe:RESult[:STATe]:AUTO         
        private IEnumParameter m_MirrorFreq; // Mirror Spectrum Mode [:SENSe]:CWLan:EVM:SPECtrum         
        private IEnumParameter m_ModFormat; // Modulation Format [:SENSe]:CWLan:EVM:DEMod         
        private IEnumParameter m_SubCarrierSel; // SubCarrier Select [:SENSe]:CWLan:EVM:SUBCarrier:SELect        
        private IIntParameter m_SubCarrierNum; // SubCarrier Num [:SENSe]:CWLan:EVM:SUBCarrier:NUMBer         
        private IEnumParameter m_GuardInterval; // Guard Interval ratio[:SENSe]:CWLan:EVM:GINTerval:RATio         
        private IDoubleParameter m_SymbolTimeAdjust; // Symbol Time Adjust [:SENSe]:CWLan:EVM:TADJust         
        private IBooleanParameter m_TrkAmplitude; // Amplitude Track [:SENSe]:CWLan:EVM:TRACk:AMP         
        private IBooleanParameter m_TrkTiming; // Timing Track [:SENSe]:CWLan:EVM:TRACk:TIMing        
        private IEnumParameter m_EqTraining; // Equalizer Train [:SENSe]:CWLan:EVM:EQUalizer:TRAining         
        private IIntParameter m_FFTLength; // FFT Length [:SENSe]:CWLan:EVM:NFFT        
        private IFrequencyParameter m_ChipRate; // Chip Rate[:SENSe]:CWLan:EVM:CHPRate         
        private IDoubleParameter m_ClockAdjust; // Clock Adjust[:SENSe]:CWLan:EVM:CLKadj         
        private IEnumParameter m_Descrambel; // Descrambel select [:SENSe]:CWLan:EVM:PREamble         
        private IBooleanParameter m_EqFilter; // Equalizer Filter On/Off Enable[:SENSe]:CWLan:EVM:EQUalizer[:STATe]         
        private IIntParameter m_EqFiltLen; // Equalizer Len[:SENSe]:CWLan:EVM:EQUalizer:LENGth        
        private IDoubleParameter m_EqFiltAlpha; // Equalizer Filter Rec[:SENSe]:CWLan:EVM:FILTer:ALPHa         
        private IEnumParameter m_MeasFilter; // Meas Filter Type[:SENSe]:CWLan:EVM:FILTer:MEASurement         
        private IEnumParameter m_RefFilter; // Ref Filter Type[:SENSe]:CWLan:EVM:FILTer:REFerence         
        private IBooleanParameterArray m_EvmBurstStateArray; // Define EVM Burst Limit       
        /// <summary>
        /// Sized 36 in Initialize, which does not depend on MAX_NUM_OF_BURSTS like the burst-state
        /// arrays do.
        /// </summary>
        private IAmplitudeParameterArray m_EvmUpperLimitArray; // Define EVM Upper Limit     
        private IAmplitudeParameterArray m_EvmLowerLimitArray; // Define EVM Lower Limit                       
        #endregion

        #region Construction / Destruction

        //--------------------------------------------------------------
        /// <summary>
        /// SenseStateFactory Constructor
        /// </summary>
        /// <param name="data">IDataDictionary</param>
        //--------------------------------------------------------------
        public SenseStateFactory(IDataDictionary data)
            : base("SenseStateFactory")
        {
            // Base node of the scpi commands
            string baseName = "[:SENSe]:CWLan";

            // Initialize
            this.Initialize(baseName);
        }

        #endregion
        #region methods
        /// <summary>
        /// Runs once from the constructor and fills every field before any of them can be read.
        /// node is the root path, and each bound command is node plus a suffix, so "[:SENSe]:CWLan"
        /// + ":EVM:NFFT" gives "[:SENSe]:CWLan:EVM:NFFT". In each block the limits are assigned
        /// before Value, so the default is applied against the final range. Blocks that copy Value
        /// from DefaultValue keep reset state and current state equal at start-up.
        /// </summary>
        private void Initialize(string node)
        {
            // Resolution Bandwodth m_ResolutionBandwodth
            m_ResolutionBandwodth = new FrequencyParameter();
            m_ResolutionBandwodth.Key = "ResolutionBandwodth";
            m_ResolutionBandwodth.DisplayName = "ResolutionBandwodth";
            // Legal values for the state property, (legal ranges initially)
            m_ResolutionBandwodth.MaxValue = 25e6;
            // The range is 100 Hz to 25e6 Hz (25 MHz), and the default 100e3 is 100 kHz, inside
            // it.
            m_ResolutionBandwodth.MinValue = 100;    // Hz
            m_ResolutionBandwodth.DefaultValue = 100e3;
            // Current value of the state property
            m_ResolutionBandwodth.Value = m_ResolutionBandwodth.DefaultValue;

            // Ref Channel Bandwodth m_RefChannelBandwodth
            m_RefChannelBandwodth = new FrequencyParameter();
            m_RefChannelBandwodth.Key = "RefChannelBandwodth";
            m_RefChannelBandwodth.DisplayName = "RefChannelBandwodth";
            // Legal values for the state property, (legal ranges initially)
            m_RefChannelBandwodth.MaxValue = 25e6;
            m_RefChannelBandwodth.MinValue = 100;    // Hz
            // Shares the 100 Hz to 25 MHz range above, but its default is 18e6 Hz, which is 18
            // MHz.
            m_RefChannelBandwodth.DefaultValue = 18e6;
            // Current value of the state property
            m_RefChannelBandwodth.Value = m_RefChannelBandwodth.DefaultValue;

            //internal preamp
            m_internalPreamp = new BooleanParameter();
            m_internalPreamp.Key = "Internal Preamp";
            // The text shown when this parameter is disabled comes from the resource catalog entry
            // for the option requirement, not from a literal string.
            m_internalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.InstrumentRequiresOption008);
            m_internalPreamp.DefaultValue = false;
            m_internalPreamp.Value = m_internalPreamp.DefaultValue;
            // SaveRecallType is stored as an int, so the RegistrySaveRecallType value is cast.
            // Every parameter that sets this property in Initialize uses Instrument.
            m_internalPreamp.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            // The SCPI binding is made only when the hardware reports an internal preamp. It uses
            // a shared command constant rather than a path built from node. When the preamp is
            // absent, the parameter still exists with its key and default but has no command
            // string.
            if (IoUtils.InternalPreampAvailable)                                     //only in q9038- intpre
                this.SetScpiCommand(m_internalPreamp, ScpiStrings.SensPowRfGainStat);

            //internal preamp band
            m_internalPreampBand = new EnumParameter<PreampBand>();
            m_internalPreampBand.Key = "Internal Preamp Band";
            // Starts at None, so no preamp band is selected until one is set.
            m_internalPreampBand.DefaultValue = PreampBand.None;
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;
            m_internalPreampBand.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            // Uses the same availability check as the preamp state above, so the state and band
            // are either both bound to SCPI or both left unbound.
            if (IoUtils.InternalPreampAvailable)                                                  //only in q9038- intpre
                this.SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);

            //IF GAIN auto
            //m_ifGainAuto Auto[:SENSe]:CWLan:IF:GAIN:AUTO[:STATe]         
            m_ifGainAuto = new BooleanParameter();
            m_ifGainAuto.Key = "IFGainAuto";
            m_ifGainAuto.DefaultValue = false;
            m_ifGainAuto.DisplayName = "IF Gain Auto";
            m_ifGainAuto.Value = false;
            m_ifGainAuto.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            // Resolves to "[:SENSe]:CWLan:IF:GAIN:AUTO[:STATe]". In SCPI the bracketed nodes are
            // optional and the uppercase letters form the short form, so ":CWL:IF:GAIN:AUTO" names
            // the same setting.
            this.SetScpiCommand(m_ifGainAuto, node + ":IF:GAIN:AUTO[:STATe]");

            //m_ifGainState 
            // IF Gain select [:SENSe]:CWLan:IF:GAIN[:STATe] 
            m_ifGainState = new BooleanParameter();
            m_ifGainState.Key = "IFGain";
            m_ifGainState.DefaultValue = false;
            m_ifGainState.DisplayName = "IF Gain State";
            m_ifGainState.Value = false;
            m_ifGainState.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            // This on/off state is a separate parameter from the auto flag above, and both start
            // false.
            this.SetScpiCommand(m_ifGainState, node + ":IF:GAIN[:STATe]");

            // m_TxPowerConfig  Tx Power Enable
            m_TxPowerConfig = new BooleanParameter();
            // Defaults to true, unlike most of the other boolean flags in this file.
            m_TxPowerConfig.DefaultValue = true;
            m_TxPowerConfig.DisplayName = "Tx Power";
            m_TxPowerConfig.Key = "TXpowerEnable";
            m_TxPowerConfig.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            m_TxPowerConfig.Value = m_TxPowerConfig.DefaultValue;

            //m_TxPowerAverageState Tx Power Average Enable[:SENSe]:CWLan:TXPower:AVERage[:STATe]           
            m_TxPowerAverageState = new BooleanParameter();
            m_TxPowerAverageState.Key = "TxPowerAverageState";
            m_TxPowerAverageState.DefaultValue = false;
            m_TxPowerAverageState.DisplayName = "Tx Power Average State";
            m_TxPowerAverageState.Value = m_TxPowerAverageState.DefaultValue;
            m_TxPowerAverageState.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            // Tx power averaging starts off and is bound under the ":TXPower" branch of the root.
            this.SetScpiCommand(m_TxPowerAverageState, node + ":TXPower:AVERage[:STATe]");

            //m_TxStartBurst Tx Power Start Burst            [:SENSe]:CWLan:TXPower:BURSt:STARt            
            m_TxStartBurst = new IntParameter();
            m_TxStartBurst.Key = "TxPowerStartBurst";
            m_TxStartBurst.DisplayName = "Tx Power Start Burst";
            // The burst numbers are 1-based here, from 1 to MAX_NUM_OF_BURSTS. The state arrays
            // below use zero-based indices over the same count.
            m_TxStartBurst.MaxValue = Constants.MAX_NUM_OF_BURSTS;
            m_TxStartBurst.MinValue = 1;
            m_TxStartBurst.DefaultValue = 1;
            m_TxStartBurst.Value = m_TxStartBurst.DefaultValue;
            m_TxStartBurst.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_TxStartBurst, node + ":TXPower:BURSt:STARt");

            //m_TxStopBurst Tx Power Stop Burst            [:SENSe]:CWLan:TXPower:BURSt:STOP            
            m_TxStopBurst = new IntParameter();
            m_TxStopBurst.Key = "TxPowerStopBurst";
            m_TxStopBurst.DisplayName = "Tx Power Stop Burst";
            m_TxStopBurst.MaxValue = Constants.MAX_NUM_OF_BURSTS;
            m_TxStopBurst.MinValue = 1;
            // Start and stop both default to 1, so the first range covers burst 1 through burst 1.
            m_TxStopBurst.DefaultValue = 1;
            m_TxStopBurst.Value = m_TxStopBurst.DefaultValue;
            m_TxStopBurst.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_TxStopBurst, node + ":TXPower:BURSt:STOP");


            // Define Tx Power Burst Limit             
            m_TxPowerBurstStateArray = new BooleanParameterArray();
            m_TxPowerBurstStateArray.Key = "TxPowerBurstStateArray";
            m_TxPowerBurstStateArray.Size = Constants.MAX_NUM_OF_BURSTS;
            m_TxPowerBurstStateArray.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            // Clears every element first; element 0 is set true only after this loop, because
            // running the loop afterwards would overwrite it back to false.
            for (int Index = 0; Index < Constants.MAX_NUM_OF_BURSTS; Index++)
            {
                m_TxPowerBurstStateArray[Index].DefaultValue = false;
                m_TxPowerBurstStateArray[Index].Value = m_TxPowerBurstStateArray[Index].DefaultValue;
            }
            // Both DefaultValue and Value are set, so a reset and the current state agree that
            // only the first burst is on.
            m_TxPowerBurstStateArray[0].DefaultValue = true;
            m_TxPowerBurstStateArray[0].Value = m_TxPowerBurstStateArray[0].DefaultValue;

            //m_TxOutputStartBurst         [:SENSe]:CWLan:TOSPectrum:BURSt:STARt         
            m_TxOutputStartBurst = new IntParameter();
            m_TxOutputStartBurst.Key = "TxOutputStartBurst";
            m_TxOutputStartBurst.DisplayName = "Tx Output Spectrum Start Burst";
            // Tx output spectrum bursts use the same 1 to MAX_NUM_OF_BURSTS range and default of 1
            // as the Tx power bursts.
            m_TxOutputStartBurst.MaxValue = Constants.MAX_NUM_OF_BURSTS;
            m_TxOutputStartBurst.MinValue = 1;
            m_TxOutputStartBurst.DefaultValue = 1;
            m_TxOutputStartBurst.Value = m_TxOutputStartBurst.DefaultValue;
            m_TxOutputStartBurst.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_TxOutputStartBurst, node + ":TOSPectrum:BURSt:STARt");

            //m_TxOutputStopBurst         [:SENSe]:CWLan:TOSPectrum:BURSt:STOP         
            m_TxOutputStopBurst = new IntParameter();
            m_TxOutputStopBurst.Key = "TxOutputToBurst";
            m_TxOutputStopBurst.DisplayName = "Tx Output Spectrum Stop Burst";
            m_TxOutputStopBurst.MaxValue = Constants.MAX_NUM_OF_BURSTS;
            m_TxOutputStopBurst.MinValue = 1;
            m_TxOutputStopBurst.DefaultValue = 1;
            m_TxOutputStopBurst.Value = m_TxOutputStopBurst.DefaultValue;
            m_TxOutputStopBurst.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_TxOutputStopBurst, node + ":TOSPectrum:BURSt:STOP");

            // Define Tx Output Spectrum Limit           
            m_TXOutputStateArray = new BooleanParameterArray();
            m_TXOutputStateArray.Key = "TxOutputBurstStateArray";
            m_TXOutputStateArray.Size = Constants.MAX_NUM_OF_BURSTS;
            // The array-level default is false, the loop sets each element's default to false, and
            // then element 0's default is raised to true.
            m_TXOutputStateArray.DefaultValue = false;
            m_TXOutputStateArray.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            for (int Index = 0; Index < Constants.MAX_NUM_OF_BURSTS; Index++)
            {
                m_TXOutputStateArray[Index].DefaultValue = false;
            }
            m_TXOutputStateArray[0].DefaultValue = true;

            // Tx Output Spectrum Offset C Limit           
            m_TxOutputOffsetCStateArray = new BooleanParameterArray();
            m_TxOutputOffsetCStateArray.Key = "TxOutputOffsetCStateArray";
            m_TxOutputOffsetCStateArray.Size = Constants.MAX_NUM_OF_BURSTS;
            m_TxOutputOffsetCStateArray.DefaultValue = false;
            m_TxOutputOffsetCStateArray.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            // Clears the current Value of every element before any per-element default is assigned
            // below.
            for (int Index = 0; Index < Constants.MAX_NUM_OF_BURSTS; Index++)
            {
                m_TxOutputOffsetCStateArray[Index].Value = false;
            }
            // Indices 0, 3, 6 and 9 are the first element of each group of three used in the
            // segment start index calculation. Of these, only element 0 has a default of true.
            m_TxOutputOffsetCStateArray[0].DefaultValue = true;
            m_TxOutputOffsetCStateArray[3].DefaultValue = false;
            m_TxOutputOffsetCStateArray[6].DefaultValue = false;
            m_TxOutputOffsetCStateArray[9].DefaultValue = false;

            // Tx Output Spectrum Offset D Limit           
            m_TxOutputOffsetDStateArray = new BooleanParameterArray();
            m_TxOutputOffsetDStateArray.Key = "TxOutputOffsetDStateArray";
            m_TxOutputOffsetDStateArray.Size = Constants.MAX_NUM_OF_BURSTS;
            m_TxOutputOffsetDStateArray.DefaultValue = false;
            m_TxOutputOffsetDStateArray.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            for (int Index = 0; Index < Constants.MAX_NUM_OF_BURSTS; Index++)
            {
                // For Offset D, only the current values are cleared; the only default is the false
                // set on the array.
                m_TxOutputOffsetDStateArray[Index].Value = false;
            }

            // Spectrum Segment Start Index
            m_TxOutputSegStartIndexArray = new IntParameterArray();
            m_TxOutputSegStartIndexArray.Key = "TxOutputSegStartIndexArray";
            m_TxOutputSegStartIndexArray.Size = Constants.MAX_NUM_OF_BURSTS;
            m_TxOutputSegStartIndexArray.DefaultValue = 0;
            m_TxOutputSegStartIndexArray.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            for (int Index = 0; Index < Constants.MAX_NUM_OF_BURSTS; Index++)
            {
                // Integer division runs before the multiplication, so indices 0, 1 and 2 give 0,
                // indices 3, 4 and 5 give 1 × TOSP_BLOCK_LENGTH, and indices 6, 7 and 8 give 2 ×
                // TOSP_BLOCK_LENGTH. Each block of three bursts therefore shares one start index.
                m_TxOutputSegStartIndexArray[Index].Value = Index / 3 * Constants.TOSP_BLOCK_LENGTH;  
            }

            // m_fartherOffsetEnable          [:SENSe]:CWLan:TOSPectrum:FOFFset         
            m_fartherOffsetEnable = new BooleanParameter();
            m_fartherOffsetEnable.Key = "FartherOffsetEnable";
            m_fartherOffsetEnable.DisplayName = "TOSP Farther Offset";
            m_fartherOffsetEnable.DefaultValue = false;
            m_fartherOffsetEnable.Value = false;
            m_fartherOffsetEnable.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            // The bound path ends in the optional "[:STATe]" node, so both ":TOSPectrum:FOFFset"
            // and ":TOSPectrum:FOFFset:STATe" name this flag.
            this.SetScpiCommand(m_fartherOffsetEnable, node + ":TOSPectrum:FOFFset[:STATe]");

            //m_MeasInterval   EVM Meas --Measurement Starting Index         [:SENSe]:CWLan:EVM:TIMe:INTerval         
            m_MeasInterval = new IntParameter();
            m_MeasInterval.Key = "MeasInterval";
            m_MeasInterval.DisplayName = "Mod Accuracy Meas Interval";
            // The range is 0 to 1397 symbols with a default of 60. The "symbols" suffix is added
            // to the formatted display.
            m_MeasInterval.MinValue = 0;
            m_MeasInterval.DefaultValue = 60;      //mod for lte
            m_MeasInterval.MaxValue = 1397;
            m_MeasInterval.Value = m_MeasInterval.DefaultValue;
            m_MeasInterval.FormattedValueSuffix = "symbols";
            m_MeasInterval.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_MeasInterval, node + ":EVM:TIMe:INTerval");

            //m_EvmStartBurst  Evm Start Burst           [:SENSe]:CWLan:EVM:BURSt:STARt          
            m_EvmStartBurst = new IntParameter();
            m_EvmStartBurst.Key = "EvmStartBurst";
            m_EvmStartBurst.DisplayName = "Mod Accuracy Start Burst";
            // EVM bursts follow the same 1-based numbering as the Tx power and output spectrum
            // bursts.
            m_EvmStartBurst.MinValue = 1;
            m_EvmStartBurst.DefaultValue = 1;
            m_EvmStartBurst.MaxValue = Constants.MAX_NUM_OF_BURSTS;
            m_EvmStartBurst.Value = m_EvmStartBurst.DefaultValue;
            m_EvmStartBurst.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_EvmStartBurst, node + ":EVM:BURSt:STARt");

            //m_EvmStopBurst   Evm Stop Burst         [:SENSe]:CWLan:EVM:BURSt:STOP          
            m_EvmStopBurst = new IntParameter();
            m_EvmStopBurst.Key = "EvmStopBurst";
            m_EvmStopBurst.DisplayName = "Mod Accuracy Stop Burst";
            m_EvmStopBurst.MinValue = 1;
            m_EvmStopBurst.MaxValue = Constants.MAX_NUM_OF_BURSTS;
            m_EvmStopBurst.DefaultValue = 1;
            m_EvmStopBurst.Value = m_EvmStopBurst.DefaultValue;
            m_EvmStopBurst.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_EvmStopBurst, node + ":EVM:BURSt:STOP");

            //m_MeasOffset   Meas Offset         [:SENSe]:CWLan:EVM:TIMe:OFFSet         
            m_MeasOffset = new IntParameter();
            m_MeasOffset.Key = "MeasOffset";
            m_MeasOffset.DisplayName = "Mod Accuracy Meas Offset";
            m_MeasOffset.MinValue = 0;
            m_MeasOffset.DefaultValue = 0;
            // The offset shares the 0 to 1397 symbol range of the interval and starts at 0.
            m_MeasOffset.MaxValue = 1397;
            m_MeasOffset.Value = m_MeasOffset.DefaultValue;
            m_MeasOffset.FormattedValueSuffix = "symbols";
            m_MeasOffset.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_MeasOffset, node + ":EVM:TIMe:OFFSet");

            //m_MaxResultLength   Max Result Length           [:SENSe]:CWLan:EVM:TIMe:RESult:MAX         
            m_MaxResultLength = new IntParameter();
            m_MaxResultLength.Key = "MaxResultLength";
            m_MaxResultLength.DisplayName = "Mod Accuracy Max Result Length";
            m_MaxResultLength.MaxValue = 1397;
            // The minimum is 1 rather than 0, so the maximum result length cannot be set to zero
            // the way the offset can.
            m_MaxResultLength.MinValue = 1;
            m_MaxResultLength.DefaultValue = 60;   //mod for lte
            m_MaxResultLength.Value = m_MaxResultLength.DefaultValue;
            m_MaxResultLength.FormattedValueSuffix = "symbols";
            m_MaxResultLength.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_MaxResultLength, node + ":EVM:TIMe:RESult:MAX");

            //m_ResultLengthInAuto   Result Length Auto         [:SENSe]:CWLan:EVM:TIMe:RESult[:STATe]:AUTO 
            m_ResultLengthInAuto = new BooleanParameter();
            m_ResultLengthInAuto.Key = "ResultLengthInAuto";
            m_ResultLengthInAuto.DisplayName = "Mod Accuracy ResultLength Auto";
            // Defaults to true; the manual result length below is given the same default of 60 as
            // the maximum.
            m_ResultLengthInAuto.DefaultValue = true;
            m_ResultLengthInAuto.Value = m_ResultLengthInAuto.DefaultValue;
            m_ResultLengthInAuto.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_ResultLengthInAuto, node + ":EVM:TIMe:RESult[:STATe]:AUTO");

            //m_ResultLengthIn            Result Length         [:SENSe]:CWLan:EVM:TIMe:RESult:LENGth         
            m_ResultLengthIn = new IntParameter();
            m_ResultLengthIn.Key = "ResultLengthIn";
            m_ResultLengthIn.DisplayName = "Mod Accuracy Result Length";
            m_ResultLengthIn.MaxValue = 1397;
            m_ResultLengthIn.MinValue = 1;
            m_ResultLengthIn.DefaultValue = 60;   //mod for lte
            m_ResultLengthIn.Value = m_ResultLengthIn.DefaultValue;
            m_ResultLengthIn.FormattedValueSuffix = "symbols";
            m_ResultLengthIn.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_ResultLengthIn, node + ":EVM:TIMe:RESult:LENGth");


            //m_SubCarrierSel            SubCarrier Select         [:SENSe]:CWLan:EVM:SUBCarrier:SELect         
            m_SubCarrierSel = new EnumParameter<SubCarrier>();
            m_SubCarrierSel.DisplayName = "Mod Accuracy SubCarrier Select";
            m_SubCarrierSel.Key = "SubCarrierSel";
            // Starts with all subcarriers selected, which is written over SCPI as "ALL".
            m_SubCarrierSel.DefaultValue = SubCarrier.ALL;
            m_SubCarrierSel.Value = m_SubCarrierSel.DefaultValue;
            m_SubCarrierSel.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_SubCarrierSel, node + ":EVM:SUBCarrier:SELect");

            //m_SubCarrierNum   SubCarrier Number         [:SENSe]:CWLan:EVM:SUBCarrier:NUMBer         
            m_SubCarrierNum = new IntParameter();
            m_SubCarrierNum.Key = "SubCarrierNum";
            m_SubCarrierNum.DisplayName = "Mod Accuracy SubCarrier Number";
            // "{0:D}" shows the integer with no decimals. The range is 1 to 117.
            m_SubCarrierNum.FormatString = "{0:D}";
            m_SubCarrierNum.MaxValue = 117;
            m_SubCarrierNum.MinValue = 1;
            m_SubCarrierNum.DefaultValue = 1;
            m_SubCarrierNum.Value = m_SubCarrierNum.DefaultValue;
            m_SubCarrierNum.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_SubCarrierNum, node + ":EVM:SUBCarrier:NUMBer");

            //m_MirrorFreq            Mirror Spectrum Mode         [:SENSe]:CWLan:EVM:SPECtrum         
            m_MirrorFreq = new EnumParameter<SpectrumType>();
            m_MirrorFreq.DisplayName = "Mod Accuracy Mirror Spectrum";
            m_MirrorFreq.Key = "MirrorFreq";
            // NORMAL is the default and is written as "NORMal".
            m_MirrorFreq.DefaultValue = SpectrumType.NORMAL;
            m_MirrorFreq.Value = m_MirrorFreq.DefaultValue;
            m_MirrorFreq.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_MirrorFreq, node + ":EVM:SPECtrum");

            //m_ModFormat            Modulation Format         [:SENSe]:CWLan:EVM:DEMod         
            m_ModFormat = new EnumParameter<ModFormatType>();
            m_ModFormat.DisplayName = "Mod Accuracy Mod Format";
            m_ModFormat.Key = "ModFormat";
            // Starts in AUTO, so no fixed format is selected at first.
            m_ModFormat.DefaultValue = ModFormatType.AUTO;
            m_ModFormat.Value = m_ModFormat.DefaultValue;
            m_ModFormat.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_ModFormat, node + ":EVM:DEMod");

            //m_GuardInterval           Guard Interval[:SENSe]:CWLan:EVM:GINTerval:RATio         
            m_GuardInterval = new EnumParameter<GuardIntervalType>();
            m_GuardInterval.Key = "GuardInterval";
            m_GuardInterval.DisplayName = "Mod Accuracy Guard Interval";
            // The guard interval starts at the R1BY4 member.
            m_GuardInterval.DefaultValue = GuardIntervalType.R1BY4;
            m_GuardInterval.Value = m_GuardInterval.DefaultValue;
            m_GuardInterval.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_GuardInterval, node + ":EVM:GINTerval:RATio");

            //m_SymbolTimeAdjust           Symbol Time Adjust         [:SENSe]:CWLan:EVM:TADJust             
            m_SymbolTimeAdjust = new DoubleParameter();
            m_SymbolTimeAdjust.Key = "SymbolTimeAdjust";
            m_SymbolTimeAdjust.DisplayName = "Mod Accuracy Symbol Time Adjust";
            // Because the range runs from -25 to 0, the maximum is 0. The default of -3.125 lies
            // inside it, and "{0:F3}" with the "%" suffix displays it as -3.125 with the percent
            // sign.
            m_SymbolTimeAdjust.MaxValue = 0; // 0 to -25  for 11af
            m_SymbolTimeAdjust.MinValue = -25;
            m_SymbolTimeAdjust.DefaultValue = -3.125;
            m_SymbolTimeAdjust.FormatString = "{0:F3}";
            m_SymbolTimeAdjust.Value = m_SymbolTimeAdjust.DefaultValue;
            m_SymbolTimeAdjust.FormattedValueSuffix = "%";
            m_SymbolTimeAdjust.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_SymbolTimeAdjust, node + ":EVM:TADJust");

            //m_FFTLength    FFt Point        [:SENSe]:CWLan:EVM:NFFT            
            m_FFTLength = new IntParameter();
            m_FFTLength.Key = "FFTLength";
            m_FFTLength.DisplayName = "Mod Accuracy FFT Length";
            // Only values from 64 to 128 are accepted, starting at 64.
            m_FFTLength.MaxValue = 128;
            m_FFTLength.MinValue = 64;
            m_FFTLength.DefaultValue = 64;
            m_FFTLength.Value = m_FFTLength.DefaultValue;
            m_FFTLength.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_FFTLength, node + ":EVM:NFFT");

            //m_TrkAmplitude         Amplitude Track         [:SENSe]:CWLan:EVM:TRACk:AMP         
            m_TrkAmplitude = new BooleanParameter();
            m_TrkAmplitude.Key = "TrkAmplitude";
            m_TrkAmplitude.DisplayName = "Mod Accuracy Tracking Amplitude";
            m_TrkAmplitude.DefaultValue = false;
            m_TrkAmplitude.Value = m_TrkAmplitude.DefaultValue;
            m_TrkAmplitude.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_TrkAmplitude, node + ":EVM:TRACk:AMP");

            // m_TrkPhase          Phase Track           [:SENSe]:CWLan:EVM:TRACk:PHASe             
            m_TrkPhase = new BooleanParameter();
            m_TrkPhase.Key = "TrkPhase";
            m_TrkPhase.DisplayName = "Mod Accuracy Tracking Phase";
            // Of the three tracking flags, only phase tracking defaults to true; amplitude and
            // timing start false.
            m_TrkPhase.DefaultValue = true;
            m_TrkPhase.Value = m_TrkPhase.DefaultValue;
            m_TrkPhase.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_TrkPhase, node + ":EVM:TRACk:PHASe");

            //m_TrkTiming         Timing Track         [:SENSe]:CWLan:EVM:TRACk:TIMing        
            m_TrkTiming = new BooleanParameter();
            m_TrkTiming.Key = "TrkTiming";
            m_TrkTiming.DisplayName = "Mod Accuracy Tracking Timing";
            m_TrkTiming.DefaultValue = false;
            m_TrkTiming.Value = m_TrkTiming.DefaultValue;
            m_TrkTiming.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_TrkTiming, node + ":EVM:TRACk:TIMing");

            //m_EqTraining            Equalizer Train         [:SENSe]:CWLan:EVM:EQUalizer:TRAining             
            m_EqTraining = new EnumParameter<EqTraininType>();
            m_EqTraining.Key = "EqTraining";
            m_EqTraining.DisplayName = "Mod Accuracy Equalizer Training";
            m_EqTraining.DefaultValue = EqTraininType.CHAN_EST;
            m_EqTraining.Value = m_EqTraining.DefaultValue;
            m_EqTraining.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_EqTraining, node + ":EVM:EQUalizer:TRAining");

            //m_ChipRate        Chip Rate         [:SENSe]:CWLan:EVM:CHPRate             
            m_ChipRate = new FrequencyParameter();
            m_ChipRate.Key = "ChipRate";
            m_ChipRate.DisplayName = "Mod Accuracy Chip Rate";
            m_ChipRate.MaxValue = 25e6;
            // The range is 1 MHz to 25 MHz, and the default 11e6 is 11 MHz.
            m_ChipRate.MinValue = 1e6;    // Hz
            m_ChipRate.DefaultValue = 11e6;
            m_ChipRate.Value = m_ChipRate.DefaultValue;
            m_ChipRate.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_ChipRate, node + ":EVM:CHPRate");

            //m_ClockAdjust        Clock Adjust         [:SENSe]:CWLan:EVM:CLKadj             
            m_ClockAdjust = new DoubleParameter();
            m_ClockAdjust.Key = "ClockAdjust";
            m_ClockAdjust.DisplayName = "Mod Accuracy Clock Adjust";
            m_ClockAdjust.MaxValue = 0.5;
            m_ClockAdjust.MinValue = -0.5;
            m_ClockAdjust.DefaultValue = 0.0;
            ((INumericParameter)m_ClockAdjust).StepProvider = new ConstantStepProvider(0.01);
            m_ClockAdjust.FormatString = "{0:F3}";
            m_ClockAdjust.Value = m_ClockAdjust.DefaultValue;
            m_ClockAdjust.FormattedValueSuffix = "chips";
            m_ClockAdjust.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_ClockAdjust, node + ":EVM:CLKadj");

            //m_Descrambel        Descrambel Select         [:SENSe]:CWLan:EVM:PREamble             
            m_Descrambel = new EnumParameter<DescrType>();
            m_Descrambel.DisplayName = "Mod Accuracy Descrambel Select";
            m_Descrambel.Key = "Descramble";
            // The default ON is written over SCPI as "ALL", not as "ON".
            m_Descrambel.DefaultValue = DescrType.ON;
            m_Descrambel.Value = m_Descrambel.DefaultValue;
            m_Descrambel.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_Descrambel, node + ":EVM:PREamble");

            //m_EqFilter       Equalizer Filter On/Off Enable         [:SENSe]:CWLan:EVM:EQUalizer[:STATe]         
            m_EqFilter = new BooleanParameter();
            m_EqFilter.Key = "EqFilter";
            m_EqFilter.DisplayName = "Mod Accuracy EqFilter On/Off";
            m_EqFilter.DefaultValue = false;
            m_EqFilter.Value = m_EqFilter.DefaultValue;
            m_EqFilter.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_EqFilter, node + ":EVM:EQUalizer[:STATe]");

            //m_EqFiltLen       Equalizer Len         [:SENSe]:CWLan:EVM:EQUalizer:LENGth            
            m_EqFiltLen = new IntParameter();
            m_EqFiltLen.Key = "EqFiltLen";
            m_EqFiltLen.DisplayName = "Mod Accuracy Equalizer Length";
            m_EqFiltLen.FormatString = "{0:D}";
            m_EqFiltLen.MaxValue = 99;
            m_EqFiltLen.MinValue = 3;
            // The minimum 3, maximum 99 and default 21 are all odd. With the step of 2 set below,
            // the value stays odd: 21, 23, 25 and so on up to 99, or down to 3.
            m_EqFiltLen.DefaultValue = 21;
            m_EqFiltLen.Value = m_EqFiltLen.DefaultValue;
            m_EqFiltLen.FormattedValueSuffix = "chips";
            ((INumericParameter)m_EqFiltLen).StepProvider = new ConstantStepProvider(2);
            ((INumericParameter)m_EqFiltLen).RpgProvider = new ConstantStepProvider(2);
            m_EqFiltLen.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_EqFiltLen, node + ":EVM:EQUalizer:LENGth");

            //m_EqFiltAlpha       Equalizer Filter Rec         [:SENSe]:CWLan:EVM:FILTer:ALPHa             
            m_EqFiltAlpha = new DoubleParameter();
            m_EqFiltAlpha.Key = "EqFilterAlpha";
            m_EqFiltAlpha.DisplayName = "Mod Accuracy Alpha/BT";
            m_EqFiltAlpha.MaxValue = 100;
            // The range is 0.05 to 100 with a default of 0.5. The step of 0.01 below and the
            // three-decimal format match that resolution.
            m_EqFiltAlpha.MinValue = 0.05;
            m_EqFiltAlpha.DefaultValue = 0.5;
            ((INumericParameter)m_EqFiltAlpha).StepProvider = new ConstantStepProvider(0.01);
            m_EqFiltAlpha.FormatString = "{0:F3}";
            m_EqFiltAlpha.Value = m_EqFiltAlpha.DefaultValue;
            m_EqFiltAlpha.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_EqFiltAlpha, node + ":EVM:FILTer:ALPHa");

            //m_MeasFilter             Meas Filter Type         [:SENSe]:CWLan:EVM:FILTer:MEASurement             
            m_MeasFilter = new EnumParameter<MeasFilterType>();
            m_MeasFilter.DisplayName = "Mod Accuracy Meas Filter";
            m_MeasFilter.Key = "MeasFilterType";
            // The measurement filter starts with no filter; the other choice is RRC.
            m_MeasFilter.DefaultValue = MeasFilterType.NONE;
            m_MeasFilter.Value = m_MeasFilter.DefaultValue;
            m_MeasFilter.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_MeasFilter, node + ":EVM:FILTer:MEASurement");

            //m_RefFilter             Ref Filter Type         [:SENSe]:CWLan:EVM:FILTer:REFerence             
            m_RefFilter = new EnumParameter<RefFilterType>();
            m_RefFilter.DisplayName = "Mod Accuracy Ref Filter";
            m_RefFilter.Key = "RefFilterType";
            // The reference filter starts as RECTANGLE, written over SCPI as "RECTangle".
            m_RefFilter.DefaultValue = RefFilterType.RECTANGLE;
            m_RefFilter.Value = m_RefFilter.DefaultValue;
            m_RefFilter.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            this.SetScpiCommand(m_RefFilter, node + ":EVM:FILTer:REFerence");

            // Define Evm Burst Limit       
            m_EvmBurstStateArray = new BooleanParameterArray();
            m_EvmBurstStateArray.Key = "EvmBurstStateArray";
            m_EvmBurstStateArray.Size = Constants.MAX_NUM_OF_BURSTS;
            m_EvmBurstStateArray.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            // Follows the Tx power pattern: clear all MAX_NUM_OF_BURSTS flags, then turn on only
            // element 0.
            for (int Index = 0; Index < Constants.MAX_NUM_OF_BURSTS; Index++)
            {
                m_EvmBurstStateArray[Index].DefaultValue = false;
                m_EvmBurstStateArray[Index].Value = m_EvmBurstStateArray[Index].DefaultValue;
            }
            m_EvmBurstStateArray[0].DefaultValue = true;
            m_EvmBurstStateArray[0].Value = m_EvmBurstStateArray[0].DefaultValue;

            // Define Evm Upper Limit     
            m_EvmUpperLimitArray = new AmplitudeParameterArray();
            m_EvmUpperLimitArray.Key = "EvmUpperLimitArray";
            // The size is a fixed 36, and the loop below also uses a literal 36. The two must
            // change together, or elements will be missed or indexed past the end.
            m_EvmUpperLimitArray.Size = 36;
            m_EvmUpperLimitArray.DefaultValue = 0;
            m_EvmUpperLimitArray.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            for (int Index = 0; Index < 36; Index++)
            {
                ((INumericParameter)m_EvmUpperLimitArray[Index]).StepProvider = new ConstantStepProvider(20);
                ((INumericParameter)m_EvmUpperLimitArray[Index]).RpgProvider = new ConstantStepProvider(20);
                ((IFloatingPointParameter<double>)m_EvmUpperLimitArray[Index]).Accuracy = AccuracyFactory.Fixed(2);
                // Each element's default of 30 replaces the array-level default of 0 that was set
                // before the loop.
                m_EvmUpperLimitArray[Index].DefaultValue = 30;
                m_EvmUpperLimitArray[Index].Value = 30;
                m_EvmUpperLimitArray[Index].MaxValue = 999;
                // The upper limit runs from -998 to 999, and the lower limit below runs from -999
                // to 998, so each range is the other's mirror image.
                m_EvmUpperLimitArray[Index].MinValue = -998;
                // With this format, a value of 30 renders as "30.00dBm", with two decimals and no
                // space before the unit.
                m_EvmUpperLimitArray[Index].FormatString = "{0:F2}dBm";
                m_EvmUpperLimitArray[Index].FormattedValue = "30.000 dBm";
            }
            // Define Evm Lower Limit            
            m_EvmLowerLimitArray = new AmplitudeParameterArray();
            m_EvmLowerLimitArray.Key = "EvmLowerLimitArray";
            m_EvmLowerLimitArray.Size = 36;
            // The array-level default of -20 is set first, and then the loop gives each element
            // -100.
            m_EvmLowerLimitArray.DefaultValue = -20;
            m_EvmLowerLimitArray.SaveRecallType = (int)RegistrySaveRecallType.Instrument;
            for (int Index = 0; Index < 36; Index++)
            {
                ((INumericParameter)m_EvmLowerLimitArray[Index]).StepProvider = new ConstantStepProvider(20);
                ((INumericParameter)m_EvmLowerLimitArray[Index]).RpgProvider = new ConstantStepProvider(20);
                ((IFloatingPointParameter<double>)m_EvmLowerLimitArray[Index]).Accuracy = AccuracyFactory.Fixed(2);
                // Every one of the 36 lower limits starts at -100, which is 130 below the default
                // upper limit of 30.
                m_EvmLowerLimitArray[Index].DefaultValue = -100;
                m_EvmLowerLimitArray[Index].Value = -100;
                m_EvmLowerLimitArray[Index].MaxValue = 998;
                // The minimum -999 is one below the upper-limit floor of -998, and the maximum 998
                // is one below the upper-limit ceiling of 999.
                m_EvmLowerLimitArray[Index].MinValue = -999;
                m_EvmLowerLimitArray[Index].FormatString = "{0:F2}dBm";
            }

        }
        #endregion
        #region enums

        //m_MirrorFreq  // Mirror Spectrum Mode [:SENSe]:CWLan:EVM:SPECtrum 
        public enum SpectrumType
        {
            /// <summary>
            /// Each ScpiName token follows the SCPI case rule: the uppercase letters are the short
            /// form, so "INVert" accepts INV or INVERT.
            /// </summary>
            [ScpiName("INVert")] INVERT,
            [ScpiName("NORMal")] NORMAL,
        };

        //m_ModFormat  // Modulation Format [:SENSe]:CWLan:EVM:DEMod 
        public enum ModFormatType
        {
            /// <summary>
            /// AUTO is the default used by the modulation format parameter.
            /// </summary>
            [ScpiName("AUTO")] AUTO,
            [ScpiName("BPSK")] BPSK,
            [ScpiName("QPSK")] QPSK,
            [ScpiName("QAM16")] QAM16,
            [ScpiName("QAM64")] QAM64,
            /// <summary>
            /// The member names differ from the tokens written over SCPI: BAKER1 is sent as "DSSS1"
            /// and BAKER2 as "DSSS2".
            /// </summary>
            [ScpiName("DSSS1")] BAKER1,
            [ScpiName("DSSS2")] BAKER2,
            /// <summary>
            /// C# identifiers cannot contain a dot, so the member is named CCK5_5 while its token
            /// is "CCK55"; PBCC5_5 follows the same rule.
            /// </summary>
            [ScpiName("CCK55")] CCK5_5,
            [ScpiName("CCK11")] CCK11,
            [ScpiName("PBCC55")] PBCC5_5,
            [ScpiName("PBCC11")] PBCC11,
            [ScpiName("PBCC22")] PBCC22,
            [ScpiName("PBCC33")] PBCC33,
        };
        //m_SubCarrierSel  SubCarrier Select [:SENSe]:CWLan:EVM:SUBCarrier:SELect  
        public enum SubCarrier
        {
            /// <summary>
            /// ALL is the default subcarrier selection.
            /// </summary>
            [ScpiName("ALL")] ALL,
            [ScpiName("SINGle")] SINGLE,
            [ScpiName("PILot")] PILOT,
        };

        //m_GuardInterval   Guard Interval ratio [:SENSe]:CWLan:EVM:GINTerval:RATio 
        public enum GuardIntervalType
        {
            /// <summary>
            /// R1BY4 is the default guard interval.
            /// </summary>
            [ScpiName("R1BY4")] R1BY4,
            [ScpiName("R1BY8")] R1BY8,
            [ScpiName("HTS")] HTS,
        };
        //m_EqTraining, // Equalizer Train [:SENSe]:CWLan:EVM:EQUalizer:TRAining 
        public enum EqTraininType
        {
            /// <summary>
            /// The default CHAN_EST is written as "SEQ", and CHAN_DATA_EST as "SDATa".
            /// </summary>
            [ScpiName("SEQ")] CHAN_EST,
            [ScpiName("SDATa")] CHAN_DATA_EST,
        };

        //m_Descrambel  Descrambel Select [:SENSe]:CWLan:EVM:PREamble 
        public enum DescrType
        {
            /// <summary>
            /// OFF is written as "NONE", PRE as "PONLy", PRE_HDR as "PHONly" and the default ON as
            /// "ALL".
            /// </summary>
            [ScpiName("NONE")] OFF,
            [ScpiName("PONLy")] PRE,
            [ScpiName("PHONly")] PRE_HDR,
            [ScpiName("ALL")] ON,
        };

        //m_MeasFilter  // Meas Filter Type [:SENSe]:CWLan:EVM:FILTer:MEASurement 
        public enum MeasFilterType
        {
            /// <summary>
            /// NONE is the default measurement filter.
            /// </summary>
            [ScpiName("NONE")] NONE,
            /// <summary>
            /// RRC is written as "RRCosine", whose short form is "RRC".
            /// </summary>
            [ScpiName("RRCosine")] RRC,
        };

        //m_RefFilter   // Ref Filter Type [:SENSe]:CWLan:EVM:FILTer:REFerence 
        public enum RefFilterType
        {
            /// <summary>
            /// GAUSSIAN is written as "GAUSsian", whose short form is "GAUS".
            /// </summary>
            [ScpiName("GAUSsian")] GAUSSIAN,
            [ScpiName("RECTangle")] RECTANGLE,
            /// <summary>
            /// RAISED_COS is written as "RCOSine"; RECTANGLE, written as "RECTangle", is the
            /// default.
            /// </summary>
            [ScpiName("RCOSine")] RAISED_COS,
        };
        #endregion
    }

}
