/*
 * Configures an LTE FDD composite EVM measurement on top of the shared flexible-capture LTE
 * measurement, filling the FDD interface from the data dictionary. Initialize records a license
 * flag before base initialization, and InitializeDLParameters fixes which downlink subframes are
 * MBSFN-enabled. SetupBebopParamsSub sets header-or-data sync, hard demapping and 2x resampling on
 * the BEBOP handler. For uplink links with BER enabled, it copies BER operation, PN, decoder and
 * file settings from the dictionary, and SetBerUlDecoder maps the chosen decoder configuration to
 * a resource-block count, a modulation and a tbs value.
 */
using System.Diagnostics.CodeAnalysis;
using BriroDor.Measurements;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using System.Runtime.ExceptionServices;
using BebopSyncModes = BriroDor.MAC.LteCevmMac.BebopSyncModes;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
  internal class FlexCapLteFddCevmMeasurement : FlexCapLteCevmMeasurement
  {
    /// <summary>
    /// Typed reference to the same interface object that is handed to the base constructor, so
    /// FDD-only members such as the BER settings can be set without casting.
    /// </summary>
    protected LteCevmFddInterface m_LteCevmFddInterface;
   
    public FlexCapLteFddCevmMeasurement(LteCevmFddInterface cevmFddInterface)
      : base(cevmFddInterface)
    {
      m_LteCevmFddInterface = cevmFddInterface;
    }

    protected override void Initialize()
    {
      // Set before base.Initialize(), so the flag already holds the license result while the base
      // initialization runs.
      m_IsLegacyLTE = Utils.LicenseUtil.IsFeatureLicensed("LTEVSA");
      base.Initialize();
    }

    protected override void InitializeDLParameters()
    {
      // One entry per subframe 0 to 9 of a frame: true for 1, 2, 3, 6, 7 and 8, and false for 0,
      // 4, 5 and 9, the subframes LTE FDD does not allow for MBSFN.
      m_MbsfnSubframeEnable = new bool[10] { false, true, true, true, false, false, true, true, true, false };
    }
    
    protected override void SetupBebopParamsSub()
    {
      // Header-or-data sync and the disabled soft demapper are written before the link type is
      // read, so they apply to uplink and downlink alike.
      m_LteCevmFddInterface.BebopHandler.LteSyncMode = (int) BebopSyncModes.HeaderOrDataSync;
      m_LteCevmFddInterface.BebopHandler.LteEnableSoftDemapper = false;

      // Force BEBOP to 2x sampling
      m_LteCevmInterface.BebopHandler.LteResamplingRate = 2;
      // The enum parameter is cast through IDataObject to reach its Value and then to LteLinkType;
      // every enum read below uses the same pattern.
      LteLinkType linkType = ((LteLinkType)((IDataObject)DataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType")).Value);

      if (linkType == LteLinkType.Downlink)
      {
        // BER Cannot be done for Downlink!
        m_LteCevmFddInterface.EnableBer = false;
      }
      else
      {
        // On the uplink path, the dictionary's EnableBer is read and the value stored on the
        // interface gates all the remaining BER setup.
        bool berEnable = (DataDictionary.SafeGet<IBooleanParameter>("EnableBer")).Value;
        berEnable = false; // *** BER is not currently supported
        m_LteCevmFddInterface.EnableBer = berEnable;

        if (berEnable)
        {
          m_LteCevmFddInterface.BerOperation = (BerOperationType)((IDataObject)DataDictionary.SafeGet<IEnumParameter>("BerOperation")).Value;
          m_LteCevmFddInterface.BerOpLength = (DataDictionary.SafeGet<IIntParameter>("BerOpLength")).Value;
          
          bool autoMode = (DataDictionary.SafeGet<IBooleanParameter>("BerInitialSyncAuto")).Value;
          m_LteCevmFddInterface.BerInitialSyncAuto = autoMode;
          m_LteCevmFddInterface.BerPNData = (BerPNDataType)((IDataObject)DataDictionary.SafeGet<IEnumParameter>("BerPNData")).Value;
          // The manual sync index is written in both auto and manual modes; only the frequency
          // offset below depends on the mode.
          m_LteCevmInterface.BebopHandler.LteManualSyncIndex = (int)DataDictionary.SafeGet<IIntParameter>("LteManualSyncIndex").Value;

          // For manual mode, configure frame sync index and offset 
          double manualSyncOffset = 0;
          // In auto mode the offset stays 0, so the handler never receives the dictionary's manual
          // offset unless manual sync is selected.
          if (!autoMode)
          {
            manualSyncOffset = (double)DataDictionary.SafeGet<IFrequencyParameter>("LteManualSyncFreqOffset").Value;
          }
          m_LteCevmInterface.BebopHandler.LteManualSyncFreqOffset = (double)manualSyncOffset;
          m_LteCevmFddInterface.BerPNSyncAuto = (DataDictionary.SafeGet<IBooleanParameter>("BerPNSyncAuto")).Value;
          m_LteCevmFddInterface.BerPNSyncInitState = (DataDictionary.SafeGet<IIntParameter>("BerPNSyncInitState")).Value;
          m_LteCevmFddInterface.BerDecoderEnable = (DataDictionary.SafeGet<IBooleanParameter>("BerDecoderEnable")).Value;
          m_LteCevmFddInterface.BerDecoderIter = (DataDictionary.SafeGet<IIntParameter>("BerDecoderIter")).Value;
          m_LteCevmFddInterface.BerFilePath = (DataDictionary.SafeGet<IStringParameter>("BerFilePath")).Value;
          m_LteCevmFddInterface.BerFilename = (DataDictionary.SafeGet<IStringParameter>("BerFilename")).Value;
          m_LteCevmFddInterface.BerFilenameQ = (DataDictionary.SafeGet<IStringParameter>("BerFilenameQ")).Value;
          m_LteCevmFddInterface.BerFileIQSeparated = (DataDictionary.SafeGet<IBooleanParameter>("BerFileIQSeparated")).Value;
          m_LteCevmFddInterface.BerFileFormat = (BerFileFormatType)((IDataObject)DataDictionary.SafeGet<IEnumParameter>("BerFileFormat")).Value;

          // Converts the chosen decoder configuration into the modulation, resource-block count
          // and tbs fields on the interface.
          SetBerUlDecoder((BerUlDecoderConfig)((IDataObject)DataDictionary.SafeGet<IEnumParameter>("BerDecoderConfig")).Value);
          // Taken from the dictionary parameter, independently of the fixed rate 2 written to the
          // handler above.
          m_LteCevmFddInterface.BerOsr = (DataDictionary.SafeGet<IIntParameter>("LteResamplingRate")).Value;

          // Configure EVM measurement for BER (extra measurement on the first block)
          // Required for EVM/CBER calculations
          bool enableLteEvm = false;
          IBooleanParameterArray berResultSelect = DataDictionary.SafeGet<IBooleanParameterArray>("BerResultSelectionArray");
          // EVM is enabled for BER only when the EnableEVM slot of the result-selection array is
          // set; the other slots leave it false.
          if (berResultSelect[(int)LGlobalConstants.LteBerKernelSelect.EnableEVM].Value)
          {
            enableLteEvm = true;
          }
          m_LteCevmFddInterface.BerEvmEnable = enableLteEvm;
        }
      }
    }
   
    /// <summary>
    /// Maps a decoder configuration to three decoder fields. For example, FRCA4_6 gives 50 resource
    /// blocks, QAM16 and tbs 19, while FRCA5_1 gives 1, QAM64 and 26.
    /// </summary>
    private void SetBerUlDecoder(BerUlDecoderConfig config)
    {

      // The defaults equal the FRCA1_3 and FRCA3_4 entries, so a configuration with no matching
      // case falls back to 25, QPSK and 5.
      int nrb = 25;
      BerModFormatType fmt = BerModFormatType.QPSK;
      int tbs = 5;
      switch (config)
      {
        case BerUlDecoderConfig.FRCA1_1:
          nrb = 6;
          fmt = BerModFormatType.QPSK;
          tbs = 6; 
          break;
        case BerUlDecoderConfig.FRCA1_2:
          nrb = 15;
          fmt = BerModFormatType.QPSK;
          tbs = 6; 
          break;
        case BerUlDecoderConfig.FRCA1_3:
          nrb = 25;
          fmt = BerModFormatType.QPSK;
          tbs = 5; 
          break;
        case BerUlDecoderConfig.FRCA1_4:
          nrb = 3;
          fmt = BerModFormatType.QPSK;
          tbs = 6; 
          break;
        case BerUlDecoderConfig.FRCA1_5:
          nrb = 9;
          fmt = BerModFormatType.QPSK;
          tbs = 6; 
          break;
        case BerUlDecoderConfig.FRCA2_1:
          nrb = 6;
          fmt = BerModFormatType.QAM16;
          tbs = 18; 
          break;
        case BerUlDecoderConfig.FRCA2_2:
          nrb = 15;
          fmt = BerModFormatType.QAM16;
          tbs = 18; 
          break;
        case BerUlDecoderConfig.FRCA2_3:
          nrb = 25;
          fmt = BerModFormatType.QAM16;
          tbs = 18; 
          break;
        case BerUlDecoderConfig.FRCA3_1:
          nrb = 1;
          fmt = BerModFormatType.QPSK;
          tbs = 7; 
          break;
        case BerUlDecoderConfig.FRCA3_2:
          nrb = 6;
          fmt = BerModFormatType.QPSK;
          tbs = 6; 
          break;
        case BerUlDecoderConfig.FRCA3_3:
          nrb = 15;
          fmt = BerModFormatType.QPSK;
          tbs = 6; 
          break;
        case BerUlDecoderConfig.FRCA3_4:
          nrb = 25;
          fmt = BerModFormatType.QPSK;
          tbs = 5; 
          break;
        case BerUlDecoderConfig.FRCA3_5:
          nrb = 50;
          fmt = BerModFormatType.QPSK;
          tbs = 6; 
          break;
        case BerUlDecoderConfig.FRCA3_6:
          nrb = 75;
          fmt = BerModFormatType.QPSK;
          tbs = 5; 
          break;
        case BerUlDecoderConfig.FRCA3_7:
          nrb = 100;
          fmt = BerModFormatType.QPSK;
          tbs = 6;
          break;
        case BerUlDecoderConfig.FRCA4_1:
          nrb = 1;
          fmt = BerModFormatType.QAM16;
          tbs = 19; 
          break;
        case BerUlDecoderConfig.FRCA4_2:
          nrb = 1;
          fmt = BerModFormatType.QAM16;
          tbs = 18; 
          break;
        case BerUlDecoderConfig.FRCA4_3:
          nrb = 6;
          fmt = BerModFormatType.QAM16;
          tbs = 19; 
          break;
        case BerUlDecoderConfig.FRCA4_4:
          nrb = 15;
          fmt = BerModFormatType.QAM16;
          tbs = 19; 
          break;
        case BerUlDecoderConfig.FRCA4_5:
          nrb = 25;
          fmt = BerModFormatType.QAM16;
          tbs = 19; 
          break;
        case BerUlDecoderConfig.FRCA4_6:
          nrb = 50;
          fmt = BerModFormatType.QAM16;
          tbs = 19; 
          break;
        case BerUlDecoderConfig.FRCA4_7:
          nrb = 75;
          fmt = BerModFormatType.QAM16;
          tbs = 19; 
          break;
        case BerUlDecoderConfig.FRCA4_8:
          nrb = 100;
          fmt = BerModFormatType.QAM16;
          tbs = 19;
          break;
        case BerUlDecoderConfig.FRCA5_1:
          nrb = 1;
          fmt = BerModFormatType.QAM64;
          tbs = 26; 
          break;
        case BerUlDecoderConfig.FRCA5_2:
          nrb = 6;
          fmt = BerModFormatType.QAM64;
          tbs = 26; 
          break;
        case BerUlDecoderConfig.FRCA5_3:
          nrb = 15;
          fmt = BerModFormatType.QAM64;
          tbs = 26; 
          break;
        case BerUlDecoderConfig.FRCA5_4:
          nrb = 25;
          fmt = BerModFormatType.QAM64;
          tbs = 26; 
          break;
        case BerUlDecoderConfig.FRCA5_5:
          nrb = 50;
          fmt = BerModFormatType.QAM64;
          tbs = 26; 
          break;
        case BerUlDecoderConfig.FRCA5_6:
          nrb = 75;
          fmt = BerModFormatType.QAM64;
          tbs = 26; 
          break;
        case BerUlDecoderConfig.FRCA5_7:
          nrb = 100;
          fmt = BerModFormatType.QAM64;
          tbs = 26; 
          break;
      }

      // All three fields are written together after the switch, so every call replaces the
      // previous decoder settings as a set.
      m_LteCevmFddInterface.BerDecoderModulation = fmt;
      m_LteCevmFddInterface.BerDecoderNRB = nrb;
      m_LteCevmFddInterface.BerDecoderTBS = tbs;
    }
  }
}
