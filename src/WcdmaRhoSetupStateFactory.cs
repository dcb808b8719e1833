/*
 * Builds the WCDMA rho setup parameters and binds each one to a SCPI command path under a root
 * name supplied by the caller. The constructor first runs CreateDataObjects, which creates every
 * parameter with its key, range and default. Some parameters also get step, RPG or entry-quantizer
 * providers. Each parameter is stored in a private field typed by its interface. The constructor
 * then runs CreateScpiNodes, which hands each of those fields with its path to the base class's
 * SetScpiCommand, so the order of the two calls matters. A shared downlink symbol-rate table
 * supplies the allowed values for the two symbol-rate parameters.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.UI;
using BriroDor.Common;
using BriroDor.Instrument.Shared;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using System.ComponentModel;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	#region WcdmaRhoSetupStateFactory
	/// <summary>
	/// Summary description for WcdmaRhoSetupStateFactory.
	/// </summary>
    [DesignerCategory("")]
    public class WcdmaRhoSetupStateFactory : StateFactoryBase
	{
        /// <summary>
        /// Eight rates from 7500 to 960000, each one double the one before. CreateDataObjects wraps
        /// them in a single provider that both symbol-rate parameters use. They use it as their
        /// step, RPG and entry-quantizer provider.
        /// </summary>
        public static readonly double[] symbolRateTableDownlink =
        {
			7500.0, 15000.0, 30000.0, 60000.0, 120000.0, 240000.0, 480000.0, 960000.0
        };

		#region Constructor
		/// <summary>
		/// Constructor for WcdmaRhoSetupStateFactory.
		/// </summary>
        public WcdmaRhoSetupStateFactory(IDataDictionary data, string scpiRoot)
			: base("WcdmaRhoSetupStateFactory")
		{ 
			// This call must come first, because CreateScpiNodes passes every m_ field to
			// SetScpiCommand, and those fields stay null until this call assigns them.
			CreateDataObjects();
			// scpiRoot is joined to each path by plain string concatenation with no separator
			// added, since every suffix starts with its own colon.
			CreateScpiNodes(scpiRoot);
		}
		#endregion

        /// <summary>
        /// Returns _scpiExtender unchanged; the getter creates nothing.
        /// </summary>
        public ScpiExtender ScpiExtender
        {
            get { return _scpiExtender; }
        }

		#region Create Data Objects
		/// <summary>
		/// Every parameter starts with Value equal to DefaultValue, so a newly built factory holds
		/// the default setup. Only five parameters set SaveRecallType to SaveInShelfSave: HSDPA
		/// enable, HSPA Plus enable, RRC filter, fineTimingFlag and EVM minimization by IQ
		/// imbalance.
		/// </summary>
		private void CreateDataObjects()
		{
			// section used for multiple settings
			ExplicitSequence<double> symbolRateDownlinkExplicitSequence = new ExplicitSequence(symbolRateTableDownlink);

			// A single provider instance wraps the table. m_SyncSymbolRateBts and
			// m_SccpchSyncSymbolRate both take their step, RPG and entry-quantizer behaviour from
			// it rather than from a constant step.
			var symbolRateDownlinkProvider = new ExplicitSequenceProvider(symbolRateDownlinkExplicitSequence);
			// One constant step of 1.0 is shared as both step and RPG provider by seven integer
			// parameters: the start slot, scramble offset, MS scramble code, BTS sync code number,
			// PICH, MICH and S-CCPCH code numbers.
			INumericStepProvider step1StepProvider = new ConstantStepProvider(1.0);

			m_hsdpaEnable = new BooleanParameter
			{
				Key = "Hsdpa Enable",                   
				DefaultValue = true,                    
				Value = true,                            
                SaveRecallType = SaveRecallEnums.SaveInShelfSave,
			};

            m_hspaPlusEnable = new BooleanParameter
            {
                Key = "Hspa Plus Enable",
                DefaultValue = true,
                Value = true,
                SaveRecallType = SaveRecallEnums.SaveInShelfSave,
            };

			// IF gain and its auto flag are separate parameters, both off by default, and they map
			// to sibling :IF:GAIN nodes.
			m_IfGain = new BooleanParameter
			{
				Key = "IFGain",                         
				DefaultValue = false,                    
				Value = false,                           
			};
			
			m_IfGainAuto = new BooleanParameter
			{
                Key = "IFGainAuto",                      
                DefaultValue = false,                    
				Value = false,                           
			};
			
			m_rrcFilter = new BooleanParameter
			{
				Key = "RRC Filter",                     
				DefaultValue = true,                     
				Value = true,                           
                SaveRecallType = SaveRecallEnums.SaveInShelfSave,
			};
			
			// Its SCPI node sits under the RRC filter node. The range is 0.01 to 0.5 in 0.01 steps
			// on both step and RPG, shown with two decimals, with a default of 0.22.
			m_Alpha = new DoubleParameter
			{
                Key = "Alpha",                           
                DisplayName = "Alpha",                   
				MaxValue = 0.5,                         
				MinValue = 0.01,                        
				DefaultValue = 0.22,                     
				Value = 0.22,                            
				FormatString = "{0:F2}",                 
				Accuracy = AccuracyFactory.Fixed(2),    
				StepProvider = new ConstantStepProvider(0.01),
                RpgProvider = new ConstantStepProvider(0.01),

			};
			
			// Chip rate in hertz, from 3.456E6 to 4.224E6 in 1000 Hz steps. That span is 768 steps
			// wide, and the default of 3.84E6 lies 384 steps above the minimum, exactly midway.
			m_ChipRate = new FrequencyParameter	
			{
                Key = "Chip Rate",     
				MaxValue = 4.224E6,                     
				MinValue = 3.456E6,                     
				DefaultValue = 3.84E6,                  
				Value = 3.84E6,                          
				FormatString = "{0:A5}Hz",                     
				Accuracy = AccuracyFactory.Fixed(0),    
				StepProvider = new ConstantStepProvider(1000.0),
				RpgProvider = new ConstantStepProvider(1000.0)

			};

			// The range is 67E-3 to 1000E-3, and the default of 1 equals the maximum. Stepping and
			// typed entry go through the frame-capture-interval sequence provider and quantizer
			// instead of a constant step.
			m_FrameCaptureInterval = new DoubleParameter
			{
                Key = "Frame Capture Interval",           
                DisplayName = "Frame Capture Interval",   	
				MaxValue = 1000E-3,                     
				MinValue = 67E-3,                       
				DefaultValue = 1,                       
				Value = 1,                     
				StepProvider = new FrameCaptureIntervalSequenceProvider(), 
				EntryQuantizer = new FrameCaptureIntervalQuantizer()
			};

			// Slots 0 to 14, fifteen values, stepping by one. It is paired with
			// m_SyncStartSlotState, which starts false and maps to the sibling :SSLot[:STATe]
			// node.
			m_SyncStartSlot = new IntParameter
			{
				Key = "Sync Start Slot",                 
				MaxValue = 14,                          
				MinValue = 0,                           
				DefaultValue = 0,                       
				Value = 0,                              
				FormatString = "{0:D}",                 
				StepProvider = step1StepProvider,	
				RpgProvider = step1StepProvider		
			};

			m_SyncStartSlotState = new BooleanParameter
			{
				Key = "Sync Start Slot State",           
				DefaultValue = false,                    
				Value = false,         
			};

			// The BTS sync type defaults to CPICH, while the MS counterpart below defaults to
			// DPCCH.
			m_SyncTypeBts = new EnumParameter<WcdmaEnums.DemodSyncTypeBs>
			{
				Key = "Sync Type for BTS",              
				DefaultValue = WcdmaEnums.DemodSyncTypeBs.CPICH, 
				Value = WcdmaEnums.DemodSyncTypeBs.CPICH,              
			};

			// Range 0 to 511, default 0. m_PrimaryScrambleCodeAuto, off by default, maps to the
			// :AUTO child of the same SCPI node.
			m_PrimaryScrambleCode = new IntParameter
			{
				Key = "Primary Scramble Code",           
				MaxValue = 511,                         
				MinValue = 0,                           
				DefaultValue = 0,                       
				Value = 0,                       
				FormatString = "{0:D}",                 
			};

			m_PrimaryScrambleCodeAuto = new BooleanParameter
			{
                Key = "Primary Scramble Code Auto",   
				DefaultValue = false,                    
				Value = false,                           
			};

			// The offset runs from 0 to 15 in steps of one and maps to the :OFFSet child of the
			// primary scramble code node.
			m_ScrambleCodeOffset = new IntParameter
			{
				Key = "Scramble Code Offset",           
				DefaultValue = 0,                       
				Value = 0,                          
				MaxValue = 15,                          
				MinValue = 0,                           
				FormatString = "{0:D}",                   
				StepProvider = step1StepProvider,	
				RpgProvider = step1StepProvider		
			};

			m_ScrambleCodeType = new EnumParameter<WcdmaEnums.AlternativeScrambleCodeType>
			{
				Key = "Scramble Code Type",             
				DefaultValue = WcdmaEnums.AlternativeScrambleCodeType.STANDARD, 
				Value = WcdmaEnums.AlternativeScrambleCodeType.STANDARD,                
			};

			m_SyncTypeMs = new EnumParameter<WcdmaEnums.DemodSyncTypeMs>
			{
				Key = "Sync Type for MS",                
				DefaultValue = WcdmaEnums.DemodSyncTypeMs.DPCCH, 
				Value = WcdmaEnums.DemodSyncTypeMs.DPCCH,              
			};

			// The upper bound 16777215 is 2^24 − 1, the largest value that fits in 24 bits, so any
			// 24-bit code can be entered.
			m_ScrambleCodeMs = new IntParameter
			{
				Key = "Scramble Code",                  
				MaxValue = 16777215,                    
				MinValue = 0,                           
				DefaultValue = 0,                      
				Value = 0,                              
				FormatString = "{0:D}",                 
				StepProvider = step1StepProvider,	
				RpgProvider = step1StepProvider		
			};

			// The integer range 7500 to 960000 matches the first and last table entries, and the
			// default is the lowest rate. Every table value is a whole number, so the double table
			// fits this int parameter without losing a fraction.
			m_SyncSymbolRateBts = new IntParameter
			{
				Key = "Synchronization Symbol Rate",    
				MaxValue = 960000,                      
				MinValue = 7500,                        
				DefaultValue = 7500,                    
				Value = 7500,                            
				FormatString = "{0:A4}",                 
				FormattedValueSuffix = "sps",
				StepProvider = symbolRateDownlinkProvider,	
				RpgProvider = symbolRateDownlinkProvider,
				EntryQuantizer = symbolRateDownlinkProvider
			};

			// Range 0 to 511, the same span as the primary scramble code, but the default is 1
			// rather than 0.
			m_SyncCodeNumberBts = new IntParameter
			{
                Key = "Synchronization Code Number",                          
				MaxValue = 511,                         
				MinValue = 0,                           
				DefaultValue = 1,                    
				Value = 1,                          
				FormatString = "{0:D}",                   
				StepProvider = step1StepProvider,	
				RpgProvider = step1StepProvider		
			};

			m_SlotFormat = new EnumParameter<WcdmaEnums.SlotFormatType>
			{
				Key = "Slot Format",                    
				DefaultValue = WcdmaEnums.SlotFormatType.SLOT_FORMAT0, 
				Value = WcdmaEnums.SlotFormatType.SLOT_FORMAT0
			};

			// Signatures 0 to 15. The paired auto flag below starts true, unlike the other auto
			// flags in this method, which start false.
			m_PreambleSignature = new IntParameter
			{
				Key = "Preamble Signature",              
				MaxValue = 15,                          
				MinValue = 0,                           
				DefaultValue = 0,                       
				Value = 0,                              
				FormatString = "{0:D}",                 
			};

			m_PreambleSignatureAuto = new BooleanParameter
			{
				Key = "Preamble Signature Auto",        
				DefaultValue = true,                     
				Value = true,                            
			};

			// The default is Include. The parameter maps under :SWEep:TIME:TRANsient, not under
			// the SYNC nodes.
			m_TransientPeriodExclude = new EnumParameter<WcdmaEnums.TransientType>
			{
                Key = "Transient Period Exclude",        
				DefaultValue = WcdmaEnums.TransientType.Include,   
				Value = WcdmaEnums.TransientType.Include,                     
			};

			// Range 0 to 255, with a default of 16 rather than the minimum.
			m_PichCodeNumber = new IntParameter
			{
                Key = "PICH Code Number",                 
                MaxValue = 255,
				MinValue = 0,
				DefaultValue = 16,
				Value = 16,
				FormatString = "{0:D}",
				StepProvider = step1StepProvider,	
				RpgProvider = step1StepProvider		
			};

			// Timing estimation defaults to GLOBAL. Its node is a child of the multi-channel
			// estimator node, whose flag below starts off.
			m_TimingEstimation = new EnumParameter<WcdmaEnums.TimingEstimationType>
			{
                Key = "Timing Estimation",     
				DefaultValue = WcdmaEnums.TimingEstimationType.GLOBAL, 
				Value = WcdmaEnums.TimingEstimationType.GLOBAL,        
			};

			m_MultiChannelEstimator = new BooleanParameter
			{
				Key = "Multi Channel Estimator",         
				DefaultValue = false,                    
				Value = false,                           
			};

			m_FrequencyErrorTolerance = new EnumParameter<WcdmaEnums.FrequencyToleranceRangeType>
			{
				Key = "Frequency Error Tolerance Range", 
				DefaultValue = WcdmaEnums.FrequencyToleranceRangeType.NORMAL, 
				Value = WcdmaEnums.FrequencyToleranceRangeType.NORMAL,           
			};

			// The lower-case key is used verbatim. The parameter maps to :SYNC:CPICh:ESTimator and
			// is saved in shelf save.
			m_fineTimingFlag = new BooleanParameter
			{
				Key = "fineTimingFlag",                  
				DefaultValue = false,                    
				Value = false,                           
				SaveRecallType = SaveRecallEnums.SaveInShelfSave,
			};

			// Unlike the other code numbers, the minimum is 2, and the default equals that
			// minimum. Its on/off state is the separate m_MichCodeNumberState, which starts false.
			m_MichCodeNumber = new IntParameter
			{
				Key = "MICH Code Number",                
				MaxValue = 255,                         
				MinValue = 2,                           
				DefaultValue = 2,                    
				Value = 2,                              
				FormatString = "{0:D}",                 
				StepProvider = step1StepProvider,	
				RpgProvider = step1StepProvider		
			};

			m_MichCodeNumberState = new BooleanParameter
			{
				Key = "MICH Code Number State",          
				DefaultValue = false,                    
				Value = false,                           
			};

			// The range 15000 to 960000 covers seven of the eight table rates; only 7500 lies
			// below it. The default is the lowest rate in range.
			m_SccpchSyncSymbolRate = new IntParameter
			{
				Key = "S-CCPCH Sync Symbol Rate",        
				MaxValue = 960000,                      
				MinValue = 15000,                       
				DefaultValue = 15000,                    
				Value = 15000,                              
				FormatString = "{0:A4}",                 
				FormattedValueSuffix = "sps",
				StepProvider = symbolRateDownlinkProvider,	
				RpgProvider = symbolRateDownlinkProvider,
				EntryQuantizer = symbolRateDownlinkProvider
			};

			// Range 0 to 255, default 3, stepping by one through the shared step provider.
			m_SccpchSyncCodeNumber = new IntParameter
			{
                Key = "S-CCPCH Sync Code Number",         
				MaxValue = 255,                         
				MinValue = 0,                           
				DefaultValue = 3,                       
				Value = 3,                              
				FormatString = "{0:D}",                 
				StepProvider = step1StepProvider,	
				RpgProvider = step1StepProvider		
			};

            // Off by default and saved in shelf save, like the four other parameters that set
            // SaveInShelfSave.
            m_EvmMinByIQImbalance = new BooleanParameter()
            {
                Key = "EVM Min by IQ Imbalance",        
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallEnums.SaveInShelfSave,
            };
		}
		#endregion

		#region Create Scpi Nodes
		/// <summary>
		/// Each call pairs one parameter field with scpiName plus a fixed suffix. Under SCPI
		/// notation, bracketed nodes are optional and the upper-case letters form the short
		/// keyword, so :CONFigure:HSDPa[:STATe] also matches :CONF:HSDP. If scpiName is null, C#
		/// concatenation treats it as empty and leaves the bare suffix.
		/// </summary>
		private void CreateScpiNodes(string scpiName)
		{
			SetScpiCommand(m_hsdpaEnable, scpiName + ":CONFigure:HSDPa[:STATe]");
            SetScpiCommand(m_hspaPlusEnable, scpiName + ":CONFigure:EHSPa[:STATe]");
			SetScpiCommand(m_IfGain, scpiName + ":IF:GAIN[:STATe]");
			SetScpiCommand(m_IfGainAuto, scpiName + ":IF:GAIN:AUTO[:STATe]");
			SetScpiCommand(m_rrcFilter, scpiName + ":FILTer[:RRC][:STATe]");
			SetScpiCommand(m_Alpha, scpiName + ":FILTer[:RRC]:ALPHa");
			SetScpiCommand(m_ChipRate, scpiName + ":CRATe");
			SetScpiCommand(m_FrameCaptureInterval, scpiName + ":CAPTure:TIME[:FRAMe]");
			SetScpiCommand(m_SyncStartSlot, scpiName + ":SSLot:NUMBer");
			SetScpiCommand(m_SyncStartSlotState, scpiName + ":SSLot[:STATe]");
			// The BTS sync nodes make [:BTS] optional, while the MS nodes below require an
			// explicit :MS.
			SetScpiCommand(m_SyncTypeBts, scpiName + ":SYNC[:BTS]");
			// The primary scramble code, its auto flag, offset and type share the
			// :SYNC:SCRamble[:BTS] stem and differ only in the child node.
			SetScpiCommand(m_PrimaryScrambleCode, scpiName + ":SYNC:SCRamble[:BTS]");
			SetScpiCommand(m_PrimaryScrambleCodeAuto, scpiName + ":SYNC:SCRamble[:BTS]:AUTO");
			SetScpiCommand(m_ScrambleCodeOffset, scpiName + ":SYNC:SCRamble[:BTS]:OFFSet");
			SetScpiCommand(m_ScrambleCodeType, scpiName + ":SYNC:SCRamble[:BTS]:TYPE");
			SetScpiCommand(m_SyncTypeMs, scpiName + ":SYNC:MS");
			SetScpiCommand(m_ScrambleCodeMs, scpiName + ":SYNC:SCRamble:MS");
			// The BTS symbol rate and code number share the :SYNC:SYMBol stem, with :SRATe for the
			// rate and :SPRead for the code number.
			SetScpiCommand(m_SyncSymbolRateBts, scpiName + ":SYNC:SYMBol:SRATe");
			SetScpiCommand(m_SyncCodeNumberBts, scpiName + ":SYNC:SYMBol:SPRead");
			SetScpiCommand(m_SlotFormat, scpiName + ":SFORmat:MS");
			SetScpiCommand(m_PreambleSignature, scpiName + ":PRACh:SIGNature");
			SetScpiCommand(m_PreambleSignatureAuto, scpiName + ":PRACh:SIGNature:AUTO");
			SetScpiCommand(m_TransientPeriodExclude, scpiName + ":SWEep:TIME:TRANsient");
			SetScpiCommand(m_PichCodeNumber, scpiName + ":PICH:SPRead");
			// The timing estimation node is a child of :MCEStimator, which the next line binds to
			// the multi-channel estimator flag.
			SetScpiCommand(m_TimingEstimation, scpiName + ":MCEStimator:TIMing");
			SetScpiCommand(m_MultiChannelEstimator, scpiName + ":MCEStimator");
			SetScpiCommand(m_FrequencyErrorTolerance, scpiName + ":FERRor:TRANge");
			SetScpiCommand(m_fineTimingFlag, scpiName + ":SYNC:CPICh:ESTimator");
			SetScpiCommand(m_MichCodeNumber, scpiName + ":MICH:SPRead");
			SetScpiCommand(m_MichCodeNumberState, scpiName + ":MICH:STATe");
			// The S-CCPCH rate and code number use the same :SRATe and :SPRead leaf names as the
			// BTS sync pair, under a different stem.
			SetScpiCommand(m_SccpchSyncSymbolRate, scpiName + ":SCCPch:SRATe");
            SetScpiCommand(m_SccpchSyncCodeNumber, scpiName + ":SCCPch:SPRead");
			SetScpiCommand(m_EvmMinByIQImbalance, scpiName + ":EVMMinimize:IQIMbalance");
		}
		#endregion

        #region Declare WCDMA Specific Controls
		// WCDMA Parameters
		private IBooleanParameter m_hsdpaEnable;  
        /// <summary>
        /// Each field is assigned once in CreateDataObjects and bound in CreateScpiNodes. The enum
        /// parameters are stored through the non-generic IEnumParameter, so their specific
        /// WcdmaEnums type appears only where they are created.
        /// </summary>
        private IBooleanParameter m_hspaPlusEnable;  
		private IBooleanParameter m_IfGain;  
		private IBooleanParameter m_IfGainAuto;
		private IBooleanParameter m_rrcFilter;
		private IDoubleParameter m_Alpha;
		private IFrequencyParameter m_ChipRate;
		private IDoubleParameter m_FrameCaptureInterval;
		private IIntParameter m_SyncStartSlot;
		private IBooleanParameter m_SyncStartSlotState;
		private IEnumParameter m_SyncTypeBts;
		private IIntParameter m_PrimaryScrambleCode;
		private IBooleanParameter m_PrimaryScrambleCodeAuto;
		private IIntParameter m_ScrambleCodeOffset;
		private IEnumParameter m_ScrambleCodeType;
		private IEnumParameter m_SyncTypeMs;
		private IIntParameter m_ScrambleCodeMs;
		private IIntParameter m_SyncSymbolRateBts;
		private IIntParameter m_SyncCodeNumberBts;
		private IEnumParameter m_SlotFormat;
		private IIntParameter m_PreambleSignature;
		private IBooleanParameter m_PreambleSignatureAuto;
		private IEnumParameter m_TransientPeriodExclude;
		private IIntParameter m_PichCodeNumber;
		private IEnumParameter m_TimingEstimation;
		private IBooleanParameter m_MultiChannelEstimator;
		private IEnumParameter m_FrequencyErrorTolerance;
		private IBooleanParameter m_fineTimingFlag;
		private IIntParameter m_MichCodeNumber;
		private IBooleanParameter m_MichCodeNumberState;
		private IIntParameter m_SccpchSyncSymbolRate;
        private IIntParameter m_SccpchSyncCodeNumber;
        private IBooleanParameter m_EvmMinByIQImbalance;
		#endregion
	}
	#endregion
}
