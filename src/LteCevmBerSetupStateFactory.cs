/*
 * Builds the uplink bit-error-rate setup parameters for a measurement and binds each one to a SCPI
 * command path under a root the caller supplies. The constructor reads the uncoded and coded BER
 * enable flags from the data dictionary and ORs them into one enable state. Most parameters start
 * enabled or disabled with that state. The coded flag also sets the decoder default, and having
 * only the uncoded flag changes the resync length default. The size of the result selection array
 * comes from the optional result helper, and the base class supplies the SCPI extender that this
 * class exposes.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;
using BriroDor.Application;
using BriroDor.MAC;

using LocalizedStrings = BriroDor.Measurements.VSA.NameStringApp;

using static BriroDor.Measurements.LteCevmSetupStateFactory;

namespace BriroDor.Measurements
{
    /// <summary>
    /// An empty designer category keeps the Visual Studio designer from opening this component
    /// class in design view.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    internal class LteCevmBerSetupStateFactory: StateFactoryBase
    {
        private IBooleanParameter _enableBer;
        private IEnumParameter _berOperation;
        private IIntParameter _berOpLength;
        private IBooleanParameter _berInitialSyncAuto;
        private IIntParameter _lteManualSyncIndex;
        private IFrequencyParameter _lteManualSyncFreqOffset;
        private IEnumParameter _berPNData;
        private IBooleanParameter _berPNSyncAuto;
        private IIntParameter _berPNSyncInitState;
        private IBooleanParameter _berDecoderEnable;
        private IEnumParameter _berDecoderConfig;
        private IIntParameter _berDecoderIter;
        private IIntParameter _lteResamplingRate;
        private IStringParameter _berFilePath;
        private IStringParameter _berFilename;
        private IStringParameter _berFilenameQ;
        private IBooleanParameter _berFileIQSeparated;
        private IEnumParameter _berFileFormat;
        private IBooleanParameter _sammBerCategory;
        private IBooleanParameterArray _berResultSelectionArray;

        /// <summary>
        /// The backing field is inherited from the base class, so the SCPI bindings made in the
        /// constructor are reached through this property.
        /// </summary>
        public ScpiExtender ScpiExtender { get { return _scpiExtender; } }

        public LteCevmBerSetupStateFactory(
            IDataDictionary data,
            String scpiRoot,
            LteAdvEvmCommon.ResultHelper resultHelper = null)
            :base("LteCevmBerSetupStateFactory")
        {
            // The bracketed SENSe node is optional under SCPI syntax. Every path below extends
            // this prefix, so a root of "X" gives "[:SENSe]:X:ULINk:BERate:RESYnc:MODE" for the
            // resync mode.
            string scpiCommand = "[:SENSe]:" + scpiRoot;

            // The oversampling and file settings hang off this shorter BERate node. Resync, sync,
            // decoder and PRBS settings sit under the ULINk branch.
            string berScpiRoot = scpiCommand + ":BERate";
            string ulBerScpiRoot = scpiCommand + ":ULINk:BERate";
            string resyncScpiRoot = ulBerScpiRoot + ":RESYnc";
            string syncScpiRoot = ulBerScpiRoot + ":SYNC";
            string decoderScpiRoot = ulBerScpiRoot + ":DECoder";
            string prbsScpiRoot = ulBerScpiRoot + ":PRBS";
            string prbsSyncScpiRoot = prbsScpiRoot + ":SYNC";

            // Only the two flag values are read, and only once, so later changes to these
            // dictionary entries do not update the enable states set here.
            bool uncodedEnable = data.SafeGet<IBooleanParameter>(LocalizedStrings.CevmUlUncodedBerEnable).Value;
            bool codedEnable = data.SafeGet<IBooleanParameter>(LocalizedStrings.CevmUlCodedBerEnable).Value;
            bool berEnable = uncodedEnable || codedEnable;

            // The test enable defaults to off. Its enabled state, like most of the parameters
            // below, follows the combined flag.
            _enableBer = CreateBooleanParam("EnableBer", "Uplink BER Test Enable", false, berEnable);
            SetScpiCommand(_enableBer, ulBerScpiRoot + "[:STATe]");

            _berOperation = CreateEnumParam("BerOperation", "Uplink BER Resync Mode", LteCevmMac.BerOperationType.Resync, berEnable);
            SetScpiCommand(_berOperation, resyncScpiRoot + ":MODE");

            // With uncoded only, the length is 14400. With coded only or with both flags, it stays
            // 9912. With neither flag it is also 9912, but the parameter starts disabled.
            int resyncLength = 9912;
            if (uncodedEnable && !codedEnable)
            {
                resyncLength = 14400;
            }
            // The allowed range is 100 to 10,000,000.
            _berOpLength = CreateIntParam("BerOpLength", "Uplink BER Resync Length",
                           100, 10000000, resyncLength, berEnable);
            SetScpiCommand(_berOpLength, resyncScpiRoot + ":LENGth");
                        
            _berInitialSyncAuto = CreateBooleanParam("BerInitialSyncAuto", "Uplink BER Initial Sync Auto", true, berEnable);
            SetScpiCommand(_berInitialSyncAuto, syncScpiRoot + ":AUTO"); 

            // The sync location accepts 0 to 614400 and defaults to 0.
            _lteManualSyncIndex = CreateIntParam("LteManualSyncIndex", "UL BER Initial Sync Location",
                                                  0, 614400, 0, berEnable);
            SetScpiCommand(_lteManualSyncIndex, syncScpiRoot + ":LOCation");

            // This helper takes no enable argument, so the default and current enable states are
            // set by hand to match the other parameters. The allowed range is plus or minus 10 kHz
            // around 0.
            _lteManualSyncFreqOffset = CreateDoubleParam<FrequencyParameter>("LteManualSyncFreqOffset", "Manual Freq Offset",
                                                   -10e3, 10e3, 0.0);
            _lteManualSyncFreqOffset.DefaultEnableState = berEnable;
            _lteManualSyncFreqOffset.Enabled = berEnable;
            _lteManualSyncFreqOffset.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(7, 3);
            _lteManualSyncFreqOffset.FormatString = "{0:A5}Hz";
            SetScpiCommand(_lteManualSyncFreqOffset, syncScpiRoot + ":FOFFset");
            
            _berPNData = CreateEnumParam("BerPNData", "Uplink BER PRBS Type", LteCevmMac.BerPNDataType.Prbs23, berEnable);
            SetScpiCommand(_berPNData, prbsScpiRoot + "[:TYPE]");

            _berPNSyncAuto = CreateBooleanParam("BerPNSyncAuto", "Uplink BER PRBS Sync Auto", true, berEnable); 
            SetScpiCommand(_berPNSyncAuto, prbsSyncScpiRoot + ":AUTO"); 
            
            // The PRBS initial state is limited to 1 through 0x7fff (32767) and defaults to 511.
            _berPNSyncInitState = CreateIntParam("BerPNSyncInitState", "UL BER PRBS Sync Initial State", 
                                                  1, 0x7fff, 511, berEnable); 
            SetScpiCommand(_berPNSyncInitState, prbsSyncScpiRoot + ":INITial");
            
            // The decoder default follows the coded flag alone. For example, uncoded only gives a
            // default of false even though the parameter is enabled.
            _berDecoderEnable = CreateBooleanParam("BerDecoderEnable", "UL BER Turbo Decoder Enable", codedEnable, berEnable);
            SetScpiCommand(_berDecoderEnable, decoderScpiRoot + "[:STATe]");

            _berDecoderConfig = CreateEnumParam("BerDecoderConfig", "UL BER Turbo Decoder Conf",
                           BerUlDecoderConfig.FRCA2_3, berEnable);

            SetScpiCommand(_berDecoderConfig, decoderScpiRoot+ ":CONFigure");
            
            // The iteration count ranges from 2 to 32 and defaults to 5.
            _berDecoderIter = CreateIntParam("BerDecoderIter", "UL BER Turbo Decoder Iteration",
                                               2, 32, 5, berEnable);
            SetScpiCommand(_berDecoderIter, decoderScpiRoot + ":ITERation");
                                   
            // The oversampling ratio is limited to 1 or 2 and defaults to 2.
            _lteResamplingRate = CreateIntParam("LteResamplingRate", "BER Oversampling Ratio",
                                                  1, 2, 2, berEnable);
            SetScpiCommand(_lteResamplingRate, berScpiRoot + ":OSRatio");

            // String parameters are built without a helper, so each one sets its own key, name,
            // default, starting value, enable states and save type. The value is copied from the
            // default so that it starts there.
            _berFilePath = new StringParameter();
            _berFilePath.Key = "BerFilePath";
            _berFilePath.DisplayName = "BER File Path";
            _berFilePath.DefaultValue = "C:\\temp";
            _berFilePath.Value = _berFilePath.DefaultValue;
            _berFilePath.Enabled = berEnable;
            _berFilePath.DefaultEnableState = berEnable;
            // The file settings are saved with the configuration file save type, unlike the
            // category flag below.
            _berFilePath.SaveRecallType = BriroDor.FrameworkCore.Persist.SaveRecallType.ConfigurationFile;
            SetScpiCommand(_berFilePath, berScpiRoot + ":FILE:PATH");

            _berFilename = new StringParameter();
            _berFilename.Key = "BerFilename";
            _berFilename.DisplayName = "BER Filename";
            _berFilename.DefaultValue = "iqSequence.txt";
            _berFilename.Value = _berFilename.DefaultValue;
            _berFilename.Enabled = berEnable;
            _berFilename.DefaultEnableState = berEnable;
            _berFilename.SaveRecallType = BriroDor.FrameworkCore.Persist.SaveRecallType.ConfigurationFile;
            SetScpiCommand(_berFilename, berScpiRoot + ":FILE:NAME");

            _berFilenameQ = new StringParameter();
            _berFilenameQ.Key = "BerFilenameQ";
            _berFilenameQ.DisplayName = "BER Filename for Q Sequence";
            _berFilenameQ.DefaultValue = "qSequence.txt";
            _berFilenameQ.Value = _berFilenameQ.DefaultValue;
            _berFilenameQ.Enabled = berEnable;
            _berFilenameQ.DefaultEnableState = berEnable;
            _berFilenameQ.SaveRecallType = BriroDor.FrameworkCore.Persist.SaveRecallType.ConfigurationFile;
            // The Q filename has its own node under FILE, next to the single filename and the
            // separated flag.
            SetScpiCommand(_berFilenameQ, berScpiRoot + ":FILE:Q:NAME");

            _berFileIQSeparated = CreateBooleanParam("BerFileIQSeparated", "BER Filename IQ Separated",
                                                        false, berEnable);
            SetScpiCommand(_berFileIQSeparated, berScpiRoot + ":FILE:SEParated");

            _berFileFormat = CreateEnumParam("BerFileFormat", "BER File Format", LteCevmMac.BerFileFormatType.Bit, berEnable);
            SetScpiCommand(_berFileFormat, berScpiRoot + ":FILE:FORMat");

            // This flag gets no display name, no SCPI command and no enable setting. It uses the
            // Persistence save type.
            _sammBerCategory = new BooleanParameter();
            _sammBerCategory.Key = "SammBerCategory";
            _sammBerCategory.DefaultValue = false;
            _sammBerCategory.Value = _sammBerCategory.DefaultValue;
            _sammBerCategory.SaveRecallType = BriroDor.FrameworkCore.Persist.SaveRecallType.Persistence;

            // Without a result helper, the array holds 10 entries.
            int resultCount = 10;
            if (resultHelper != null)
            {
                resultCount = resultHelper.BerResultCount;
            }
            // The last argument makes every entry start true.
            _berResultSelectionArray = CreateBoolParamArray("BerResultSelectionArray",
                                                   "BER Result Output Selection",
                                                   resultCount, true);
            // Entries 8 and 9 are cleared in both value and default, so a reset to defaults keeps
            // them off while the rest stay selected.
            _berResultSelectionArray[8].Value = false;
            _berResultSelectionArray[8].DefaultValue = false;
            _berResultSelectionArray[9].Value = false;
            _berResultSelectionArray[9].DefaultValue = false;
        }
    }
}
