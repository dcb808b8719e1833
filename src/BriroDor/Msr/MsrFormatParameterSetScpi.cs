/*
 * Builds the remote-command tree for five radio formats (Wcdma, Gsm, Cdma2k, Evdo, Tdscdma), each
 * holding three parameter sets whose data dictionaries are looked up once in the constructor. Each
 * Create...CommandList method fills one sorted command list per format through AddCommands and
 * registers three per-set tables with the MsrSAMManager. AddScpi later adds those lists to a
 * ScpiTree along with hand-built nodes; it only walks what the lists hold when it runs, so the
 * create calls come first. The hand-built nodes answer WCDMA test-model channel queries through
 * each set's TestModelWcdma, and read or write TD-SCDMA per-code-channel settings. Those TD-SCDMA
 * handlers pick the parameter set from the command's 1-based numeric suffix and an array slot from
 * spread code length and code channel, then copy a written value into the single-value parameter
 * when it targets the currently selected channel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Msr;
using BriroDor.Measurements;
using BriroDor.Measurements.Msr;
using BriroDor.PlatformDatabase;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Measurements.TestModel;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.Msr
{
    /// <summary>
    /// SamManager and the AddCommands, AddNodes and GetScpiNode helpers come from
    /// ParameterSetScpiBase; the manager given to the constructor must be an MsrSAMManager, because
    /// every create method casts SamManager back to that type.
    /// </summary>
    public class MsrFormatParameterSetScpi : ParameterSetScpiBase
    {
        #region Fields
        /// <summary>
        /// Number of parameter sets per radio format; it sizes every per-set array in this class.
        /// The create methods register table indices 0, 1 and 2 by explicit key, so a different
        /// value also needs those registrations changed.
        /// </summary>
        public const int ParameterSetNumber = 3;

        /// <summary>
        /// Per-format command lists, keyed by string and sorted by key; each is filled by the
        /// matching Create...CommandList call and later handed to AddNodes by AddScpi.
        /// </summary>
        private SortedList<string, IScpiData> _wcdmaCommandList;
        private SortedList<string, IScpiData> _gsmCommandList;
        private SortedList<string, IScpiData> _cdma2kCommandList;
        private SortedList<string, IScpiData> _evdoCommandList;
        private SortedList<string, IScpiData> _tdscdmaCommandList;
        #endregion

        #region Constructor
        /// <summary>
        /// Resolves all per-set dictionaries up front, so the SCPI handlers below only index the
        /// arrays and never search appDictionary again.
        /// </summary>
        public MsrFormatParameterSetScpi(IDataDictionary appDictionary, MsrSAMManager manager)
        : base(manager, 1, ParameterSetNumber)
        {
            // One slot per parameter set; slot i belongs to parameter set i+1, which is why the
            // handlers subtract 1 from the numeric suffix.
            WcdmaDictionaries = new IDataDictionary[ParameterSetNumber];
            GsmDictionaries = new IDataDictionary[ParameterSetNumber];
            Cdma2kDictionaries = new IDataDictionary[ParameterSetNumber];
            EvdoDictionaries = new IDataDictionary[ParameterSetNumber];
            TdscdmaDictionaries = new IDataDictionary[ParameterSetNumber];

            // The key tables in MsrKeyStrings must provide an entry for each index from 0 to
            // ParameterSetNumber-1, one key per set and format.
            for (int i = 0; i < ParameterSetNumber; i++)
            {
                WcdmaDictionaries[i] = appDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.WcdmaParamSet[i]);
                GsmDictionaries[i] = appDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.GsmParamSet[i]);
                Cdma2kDictionaries[i] = appDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.Cdma2kParamSet[i]);
                EvdoDictionaries[i] = appDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.EvdoParamSet[i]);
                TdscdmaDictionaries[i] = appDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.TdscdmaParamSet[i]);
            }

            // The command lists start empty; only the create methods put commands into them.
            _wcdmaCommandList = new SortedList<string, IScpiData>();
            _gsmCommandList = new SortedList<string, IScpiData>();
            _cdma2kCommandList = new SortedList<string, IScpiData>();
            _evdoCommandList = new SortedList<string, IScpiData>();
            _tdscdmaCommandList = new SortedList<string, IScpiData>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Exposed per-format dictionary arrays, assigned once in the constructor and indexed by
        /// parameter-set number minus one.
        /// </summary>
        public IDataDictionary[] WcdmaDictionaries { get; private set; }
        public IDataDictionary[] GsmDictionaries { get; private set; }
        public IDataDictionary[] Cdma2kDictionaries { get; private set; }
        public IDataDictionary[] EvdoDictionaries { get; private set; }
        public IDataDictionary[] TdscdmaDictionaries { get; private set; }
        #endregion

        #region Command list
        /// <summary>
        /// Builds the Wcdma command list and three per-set tables in one AddCommands pass, then
        /// registers the tables with the manager.
        /// </summary>
        public void CreateWcdmaCommandList(params ScpiExtender[] scpiExtenders)
        {
            // One untyped SortedList per parameter set; AddCommands receives all three together
            // with the per-set dictionaries, so table i lines up with dictionary i.
            var parameterSetTables = new SortedList[ParameterSetNumber];
            for (int i = 0; i < ParameterSetNumber; i++)
            {
                parameterSetTables[i] = new SortedList();
            }

            AddCommands(_wcdmaCommandList, parameterSetTables, WcdmaDictionaries, scpiExtenders);

            // Cast is needed because ParameterSetTable belongs to MsrSAMManager, not to the base
            // manager type.
            MsrSAMManager manager = (MsrSAMManager)SamManager;
            // Keys WCDMA1 to WCDMA3 are paired with tables 0 to 2 in the same order as
            // WcdmaDictionaries, so WCDMA2 gets the table built from WcdmaDictionaries[1].
            manager.ParameterSetTable.Add(MsrRadioFormatAndPSet.WCDMA1, parameterSetTables[0]);
            manager.ParameterSetTable.Add(MsrRadioFormatAndPSet.WCDMA2, parameterSetTables[1]);
            manager.ParameterSetTable.Add(MsrRadioFormatAndPSet.WCDMA3, parameterSetTables[2]);
        }

        /// <summary>
        /// Same steps as CreateWcdmaCommandList, for the Gsm dictionaries and the GSM1 to GSM3
        /// table keys.
        /// </summary>
        public void CreateGsmCommandList(params ScpiExtender[] scpiExtenders)
        {
            var parameterSetTables = new SortedList[ParameterSetNumber];
            for (int i = 0; i < ParameterSetNumber; i++)
            {
                parameterSetTables[i] = new SortedList();
            }

            AddCommands(_gsmCommandList, parameterSetTables, GsmDictionaries, scpiExtenders);

            MsrSAMManager manager = (MsrSAMManager)SamManager;
            manager.ParameterSetTable.Add(MsrRadioFormatAndPSet.GSM1, parameterSetTables[0]);
            manager.ParameterSetTable.Add(MsrRadioFormatAndPSet.GSM2, parameterSetTables[1]);
            manager.ParameterSetTable.Add(MsrRadioFormatAndPSet.GSM3, parameterSetTables[2]);
        }

        /// <summary>
        /// Same steps as CreateWcdmaCommandList, for the Cdma2k dictionaries and the Cdma2k1 to
        /// Cdma2k3 table keys.
        /// </summary>
        public void CreateCdma2kCommandList(params ScpiExtender[] scpiExtenders)
        {
            var parameterSetTables = new SortedList[ParameterSetNumber];
            for (int i = 0; i < ParameterSetNumber; i++)
            {
                parameterSetTables[i] = new SortedList();
            }

            AddCommands(_cdma2kCommandList, parameterSetTables, Cdma2kDictionaries, scpiExtenders);

            MsrSAMManager manager = (MsrSAMManager)SamManager;
            manager.ParameterSetTable.Add(MsrRadioFormatAndPSet.Cdma2k1, parameterSetTables[0]);
            manager.ParameterSetTable.Add(MsrRadioFormatAndPSet.Cdma2k2, parameterSetTables[1]);
            manager.ParameterSetTable.Add(MsrRadioFormatAndPSet.Cdma2k3, parameterSetTables[2]);
        }

        /// <summary>
        /// Same steps as CreateWcdmaCommandList, for the Evdo dictionaries and the Evdo1 to Evdo3
        /// table keys.
        /// </summary>
        public void CreateEvdoCommandList(params ScpiExtender[] scpiExtenders)
        {
            var parameterSetTables = new SortedList[ParameterSetNumber];
            for (int i = 0; i < ParameterSetNumber; i++)
            {
                parameterSetTables[i] = new SortedList();
            }

            AddCommands(_evdoCommandList, parameterSetTables, EvdoDictionaries, scpiExtenders);

            MsrSAMManager manager = (MsrSAMManager)SamManager;
            manager.ParameterSetTable.Add(MsrRadioFormatAndPSet.Evdo1, parameterSetTables[0]);
            manager.ParameterSetTable.Add(MsrRadioFormatAndPSet.Evdo2, parameterSetTables[1]);
            manager.ParameterSetTable.Add(MsrRadioFormatAndPSet.Evdo3, parameterSetTables[2]);
        }

        /// <summary>
        /// Same steps as CreateWcdmaCommandList, for the Tdscdma dictionaries and the TDSCDMA1 to
        /// TDSCDMA3 table keys.
        /// </summary>
        public void CreateTdscdmaCommandList(params ScpiExtender[] scpiExtenders)
        {
            var parameterSetTables = new SortedList[ParameterSetNumber];
            for (int i = 0; i < ParameterSetNumber; i++)
            {
                parameterSetTables[i] = new SortedList();
            }

            AddCommands(_tdscdmaCommandList, parameterSetTables, TdscdmaDictionaries, scpiExtenders);

            MsrSAMManager manager = (MsrSAMManager)SamManager;
            manager.ParameterSetTable.Add(MsrRadioFormatAndPSet.TDSCDMA1, parameterSetTables[0]);
            manager.ParameterSetTable.Add(MsrRadioFormatAndPSet.TDSCDMA2, parameterSetTables[1]);
            manager.ParameterSetTable.Add(MsrRadioFormatAndPSet.TDSCDMA3, parameterSetTables[2]);
        }

        /// <summary>
        /// Adds the generated command lists first and the hand-built nodes afterwards; each list
        /// contributes only what its create method has already put into it.
        /// </summary>
        public void AddScpi(ScpiTree tree)
        {
            AddNodes(tree, _wcdmaCommandList);
            AddNodes(tree, _gsmCommandList);
            AddNodes(tree, _cdma2kCommandList);
            AddNodes(tree, _evdoCommandList);
            AddNodes(tree, _tdscdmaCommandList);

            // Both helpers read entries from the per-set dictionaries (TestModelWcdma and the
            // Tdscdma parameters), so those entries must exist when AddScpi runs.
            this.AddWcdmaTestModelNodes(tree);
            this.AddParamIndexedTdscdmaNodes(tree);
        }
        #endregion

        #region Testmodel nodes
        /// <summary>
        /// Adds CHANnel queries under the WCDMa BTS and MS boundary-list paths, each routed to the
        /// TestModelWcdma of the parameter set named by the numeric suffix.
        /// </summary>
        private void AddWcdmaTestModelNodes(ScpiTree tree)
        {
            // Receives the numeric-suffix data elements from GetScpiNode; index 0 is the WCDMa
            // suffix that later becomes the parameter-set number.
            var numericSuffixList = new List<NumericSuffixDataElement>();

            // One delegate per parameter set for each query kind; slot i is called for suffix i+1.
            WcdmaTestModelChannelQueryDelegate<TestModelEntryModSchemeType>[] execChannelBsDelegates = new WcdmaTestModelChannelQueryDelegate<TestModelEntryModSchemeType>[ParameterSetNumber];
            WcdmaTestModelChannelQueryDelegate<TestModelEntryIqPhaseType>[] execChannelMsDelegates = new WcdmaTestModelChannelQueryDelegate<TestModelEntryIqPhaseType>[ParameterSetNumber];
            for (int i = 0; i < ParameterSetNumber; i++)
            {
                // Each set's dictionary holds its own TestModelWcdma, so binding ExecChannelBs and
                // ExecChannelMs here ties each delegate to that set's test model.
                TestModelWcdma tm = WcdmaDictionaries[i].SafeGet<TestModelWcdma>("this.TestModelWcdma instance");
                execChannelBsDelegates[i] = tm.ExecChannelBs;
                execChannelMsDelegates[i] = tm.ExecChannelMs;
            }

            // The list is read at index 0 right after this call, so GetScpiNode must leave the
            // suffix element for WCDMa<3> in it.
            ScpiNode bsNode = GetScpiNode(tree.Root, "[:SENSe]:RADio:FORMat:WCDMa<3>:SBOundary:LIST[:BTS]", numericSuffixList);
            var execChannelBsQuery = new WcdmaTestModelChannelQuery<TestModelEntryModSchemeType>(execChannelBsDelegates);
            // QPSK is only the starting value of the result enum element; each query overwrites it
            // with the value from the selected test model.
            bsNode.AddChild(execChannelBsQuery.CreateScpiNode(numericSuffixList[0], TestModelEntryModSchemeType.QPSK));

            // No suffix list is passed for this path; the MS query reuses the suffix element
            // obtained from the BTS path.
            ScpiNode msNode = GetScpiNode(tree.Root, "[:SENSe]:RADio:FORMat:WCDMa<3>:SBOundary:LIST:MS", null);
            var execChannelMsQuery = new WcdmaTestModelChannelQuery<TestModelEntryIqPhaseType>(execChannelMsDelegates);
            msNode.AddChild(execChannelMsQuery.CreateScpiNode(numericSuffixList[0], TestModelEntryIqPhaseType.QPH));
        }

        /// <summary>
        /// Signature the UI action calls: it carries the leading paramSetIndex taken from the
        /// numeric suffix, which Query removes before calling the per-set delegate of the second
        /// signature.
        /// </summary>
        private delegate void MsrWcdmaTestModelChannelQueryDelegate<TModScheme>(int paramSetIndex, int entryIndex, out int symbolRate, out int codeNumber, out TModScheme modScheme);
        private delegate void WcdmaTestModelChannelQueryDelegate<TModScheme>(int entryIndex, out int symbolRate, out int codeNumber, out TModScheme modScheme);

        /// <summary>
        /// Holds one delegate per parameter set and turns them into a single CHANnel query node
        /// whose suffix chooses the delegate.
        /// </summary>
        private class WcdmaTestModelChannelQuery<TModScheme>
        {
            private readonly WcdmaTestModelChannelQueryDelegate<TModScheme>[] _delegates;

            public WcdmaTestModelChannelQuery(WcdmaTestModelChannelQueryDelegate<TModScheme>[] delegates)
            {
                _delegates = delegates;
            }

            /// <summary>
            /// The data elements handed to QueryUIAction follow Query's parameter order: suffix as
            /// paramSetIndex, symbolRateDE as entryIndex, then three elements that receive
            /// symbolRate, codeNumber and modScheme.
            /// </summary>
            public ScpiNode CreateScpiNode(NumericSuffixDataElement numericSuffixDataElement, Enum modSchemeDefault)
            {
                // Default 1 is the entry index used when the caller sends no argument value.
                var symbolRateDE = new IntDataElement(1);
                var symbolRateDE2 = new IntDataElement(0);
                var codeNumberDE2 = new IntDataElement(0);
                var modSchemeDE = new EnumDataElement(modSchemeDefault);
                var query = new QueryUIAction(new MsrWcdmaTestModelChannelQueryDelegate<TModScheme>(Query), null,
                                              numericSuffixDataElement, symbolRateDE, symbolRateDE2, codeNumberDE2, modSchemeDE);
                // The query takes one argument, bound to symbolRateDE, which is the entry index
                // Query receives.
                var symbolRateP = new DecimalNumericParameter<int>(symbolRateDE);
                var paramList = new ScpiParameter[] { symbolRateP };
                var codeNumberP = new DecimalNumericParameter<int>(symbolRateDE2);
                var codeNumberP2 = new DecimalNumericParameter<int>(codeNumberDE2);
                var modSchemeP = new EnumParameter(modSchemeDE);
                // Response fields come out in the order of Query's out parameters: symbolRate,
                // codeNumber, then the modulation enum.
                var resultList = new ScpiParameter[] { codeNumberP, codeNumberP2, modSchemeP };
                var queryCommand = new ScpiQuery(paramList, query, resultList);
                // Query-only node; no set command exists for CHANnel.
                return new ScpiNode("CHANnel", null, queryCommand);
            }

            /// <summary>
            /// The suffix is 1-based: suffix 2 calls _delegates[1], and a suffix of 0 or above the
            /// array length throws IndexOutOfRangeException.
            /// </summary>
            private void Query(int paramSetIndex, int entryIndex, out int symbolRate, out int codeNumber, out TModScheme modScheme)
            {
                _delegates[paramSetIndex - 1].Invoke(entryIndex, out symbolRate, out codeNumber, out modScheme);
            }
        }
        #endregion

        #region Param indexed TDSCDMA nodes

        /// <summary>
        /// Builds the TD-SCDMA TDEMod subtree whose per-channel commands all take spread code
        /// length and code channel as their first two arguments.
        /// </summary>
        private void AddParamIndexedTdscdmaNodes(ScpiTree tree)
        {
            // Only the first set's parameters are read, and only for their defaults; the handlers
            // later pick the actual set from the suffix.
            IDataDictionary firstTdscdmaDictionary = TdscdmaDictionaries[0];
            IIntParameter spreadCodeLengthParameter = firstTdscdmaDictionary.SafeGet<IIntParameter>("Spread Code Length");
            IIntParameter codeChannelParameter = firstTdscdmaDictionary.SafeGet<IIntParameter>("Code Channel");
            IBooleanParameter phaseShiftDetectionParameter = firstTdscdmaDictionary.SafeGet<IBooleanParameter>("Phase Shift Detection");

            // These data elements and the parameter objects below are shared by every per-channel
            // node, so the argument values a command receives land in the same elements whichever
            // node is parsed.
            IntDataElement spreadCodeLengthDataElement = new IntDataElement(spreadCodeLengthParameter.DefaultValue);
            IntDataElement codeChannelDataElement = new IntDataElement(codeChannelParameter.DefaultValue);
            BooleanDataElement phaseShiftDetectionDataElement = new BooleanDataElement(phaseShiftDetectionParameter.DefaultValue);

            DecimalNumericParameter<int> spreadCodeLength = new DecimalNumericParameter<int>(spreadCodeLengthDataElement);
            DecimalNumericParameter<int> codeChannel = new DecimalNumericParameter<int>(codeChannelDataElement);
            BoolParameter phaseShiftDetection = new BoolParameter(phaseShiftDetectionDataElement);

            // Marking them required means each command and query must supply both values instead
            // of falling back to the defaults.
            spreadCodeLength.IsOptional = false;
            codeChannel.IsOptional = false;
            phaseShiftDetection.IsOptional = false;

            var numericSuffixList = new List<NumericSuffixDataElement>();

            // The list is read at index 0 afterwards, so this call must leave the TDSCdma<3>
            // suffix element in it; every handler receives it as the parameter-set number.
            ScpiNode tdemodNode = GetScpiNode(tree.Root, "[:SENSe]:RADio:FORMat:TDSCdma<3>:TDEMod", numericSuffixList);
            this.AddTdscdmaModFormatNode(tdemodNode, numericSuffixList[0], spreadCodeLengthDataElement, codeChannelDataElement, spreadCodeLength, codeChannel);
            this.AddTdscdmaCodeChannelStatusNode(tdemodNode, numericSuffixList[0], spreadCodeLengthDataElement, codeChannelDataElement, spreadCodeLength, codeChannel);

            this.AddTdscdmaMidambleShiftNode(tdemodNode, numericSuffixList[0], spreadCodeLengthDataElement, codeChannelDataElement, spreadCodeLength, codeChannel);

            // The PHASe:SHIFt node is created here before the detection call, which finds it with
            // FindOrCreateScpiNode and hangs DETection:AUTO beneath it.
            this.AddTdscdmaPhaseShiftNode(tdemodNode, numericSuffixList[0], spreadCodeLengthDataElement, codeChannelDataElement, spreadCodeLength, codeChannel);
            this.AddTdscdmaPhaseShiftDetectionNode(tdemodNode, numericSuffixList[0], phaseShiftDetectionDataElement, phaseShiftDetection);
        }

        #region MODFormat

        /// <summary>
        /// Adds MODFormat with a set command routed to SetModFormat and a query routed to
        /// GetModFormat.
        /// </summary>
        private void AddTdscdmaModFormatNode(ScpiNode tdemodNode, NumericSuffixDataElement numericSuffixList, IntDataElement spreadCodeLengthDataElement, IntDataElement codeChannelDataElement, DecimalNumericParameter<int> spreadCodeLengthParameter, DecimalNumericParameter<int> codeChannelParameter)
        {
            var modFormatDataElement = new EnumDataElement(StateFactoryTdscdmaModeSetup.EnumModFormat.Auto);
            // Order matches SetModFormat's parameters: suffix as parameter-set number, spread code
            // length, code channel, then the new format.
            DataElement[] settingsList = new DataElement[] { numericSuffixList, spreadCodeLengthDataElement, codeChannelDataElement, modFormatDataElement };
            CommandUIAction modFormatCommand = new CommandUIAction(new Action<int, int, int, StateFactoryTdscdmaModeSetup.EnumModFormat>(this.SetModFormat), null, settingsList);

            EnumParameter modFormatParameter = new EnumParameter(modFormatDataElement);
            modFormatParameter.IsOptional = false;

            // SCPI argument order is spread code length, code channel, format; the set number
            // comes from the header suffix, not from the argument list.
            ScpiParameter[] modFormatCommandParameterList = new ScpiParameter[] { spreadCodeLengthParameter, codeChannelParameter, modFormatParameter };
            ScpiCommand modFormatScpiCommand = new ScpiCommand(modFormatCommandParameterList, modFormatCommand);

            //Query Action
            EnumParameter modFormatResultParameter = new EnumParameter(new EnumDataElement(StateFactoryTdscdmaModeSetup.EnumModFormat.Auto));
            // The query writes its result into the element owned by the result parameter, which is
            // where the response value is taken from.
            EnumDataElement modFormatResultDataElement = modFormatResultParameter.DataElement;

            // Query settings leave out the format element because the format is the result, not an
            // input.
            DataElement[] settingsListQuery = new DataElement[] { numericSuffixList, spreadCodeLengthDataElement, codeChannelDataElement };
            QueryUIAction modFormatQuery = new QueryUIAction(new Func<int, int, int, StateFactoryTdscdmaModeSetup.EnumModFormat>(this.GetModFormat), modFormatResultDataElement, settingsListQuery);

            ScpiParameter[] modFormatQueryParameterList = new ScpiParameter[] { spreadCodeLengthParameter, codeChannelParameter };
            ScpiParameter[] modFormatQueryResultParameterList = new ScpiParameter[] { modFormatResultParameter };

            ScpiQuery modFormatScpiQuery = new ScpiQuery(modFormatQueryParameterList, modFormatQuery, modFormatQueryResultParameterList);

            ScpiNode modFormatScpiNode = new ScpiNode("MODFormat", modFormatScpiCommand, modFormatScpiQuery);

            tdemodNode.AddChild(modFormatScpiNode);
        }
        #endregion

        #region CDCHannle:ACTive
        /// <summary>
        /// Adds CDCHannel:ACTive, built the same way as MODFormat but with a bool routed to
        /// SetChannelActive and GetChannelActive.
        /// </summary>
        private void AddTdscdmaCodeChannelStatusNode(ScpiNode tdemodNode, NumericSuffixDataElement numericSuffixList, IntDataElement spreadCodeLengthDataElement, IntDataElement codeChannelDataElement, DecimalNumericParameter<int> spreadCodeLengthParameter, DecimalNumericParameter<int> codeChannelParameter)
        {
            BooleanDataElement activeDataElement = new BooleanDataElement(false);
            DataElement[] settingsList = new DataElement[] { numericSuffixList, spreadCodeLengthDataElement, codeChannelDataElement, activeDataElement };
            CommandUIAction modFormatCommand = new CommandUIAction(new Action<int, int, int, bool>(this.SetChannelActive), null, settingsList);

            BoolParameter activeParameter = new BoolParameter(activeDataElement);
            activeParameter.IsOptional = false;

            ScpiParameter[] modFormatCommandParameterList = new ScpiParameter[] { spreadCodeLengthParameter, codeChannelParameter, activeParameter };
            ScpiCommand modFormatScpiCommand = new ScpiCommand(modFormatCommandParameterList, modFormatCommand);

            //Query Action
            BoolParameter activeResultParameter = new BoolParameter(new BooleanDataElement(false));
            BooleanDataElement modFormatResultDataElement = activeResultParameter.DataElement;

            DataElement[] settingsListQuery = new DataElement[] { numericSuffixList, spreadCodeLengthDataElement, codeChannelDataElement };
            QueryUIAction modFormatQuery = new QueryUIAction(new Func<int, int, int, bool>(this.GetChannelActive), modFormatResultDataElement, settingsListQuery);

            ScpiParameter[] modFormatQueryParameterList = new ScpiParameter[] { spreadCodeLengthParameter, codeChannelParameter };
            ScpiParameter[] modFormatQueryResultParameterList = new ScpiParameter[] { activeResultParameter };

            ScpiQuery modFormatScpiQuery = new ScpiQuery(modFormatQueryParameterList, modFormatQuery, modFormatQueryResultParameterList);

            // FindOrCreateScpiNode keeps a single CDCHannel node under TDEMod if one already
            // exists.
            ScpiNode cdchannelScpiNode = ApplicationBase.FindOrCreateScpiNode(tdemodNode, "CDCHannel");
            ScpiNode activeScpiNode = new ScpiNode("ACTive", modFormatScpiCommand, modFormatScpiQuery);

            cdchannelScpiNode.AddChild(activeScpiNode);
        }
        #endregion

        #region MSHift
        /// <summary>
        /// Adds MSHift, built the same way as MODFormat with an int routed to SetMidambleShift and
        /// GetMidambleShift.
        /// </summary>
        private void AddTdscdmaMidambleShiftNode(ScpiNode tdemodNode, NumericSuffixDataElement numericSuffixList, IntDataElement spreadCodeLengthDataElement, IntDataElement codeChannelDataElement, DecimalNumericParameter<int> spreadCodeLengthParameter, DecimalNumericParameter<int> codeChannelParameter)
        {
            var midambleShiftDataElement = new IntDataElement(0);
            DataElement[] settingsList = new DataElement[] { numericSuffixList, spreadCodeLengthDataElement, codeChannelDataElement, midambleShiftDataElement };
            CommandUIAction modFormatCommand = new CommandUIAction(new Action<int, int, int, int>(this.SetMidambleShift), null, settingsList);

            DecimalNumericParameter<int> midambleShiftParameter = new DecimalNumericParameter<int>(midambleShiftDataElement);
            midambleShiftParameter.IsOptional = false;

            ScpiParameter[] modFormatCommandParameterList = new ScpiParameter[] { spreadCodeLengthParameter, codeChannelParameter, midambleShiftParameter };
            ScpiCommand modFormatScpiCommand = new ScpiCommand(modFormatCommandParameterList, modFormatCommand);

            //Query Action
            DecimalNumericParameter<int> midambleShiftResultParameter = new DecimalNumericParameter<int>(new IntDataElement(0));
            // Result element comes from the parameter so the query's return value is what the
            // response formats.
            TypedDataElement<int> midambleShiftResultDataElement = midambleShiftResultParameter.DataElement;

            DataElement[] settingsListQuery = new DataElement[] { numericSuffixList, spreadCodeLengthDataElement, codeChannelDataElement };
            QueryUIAction modFormatQuery = new QueryUIAction(new Func<int, int, int, int>(this.GetMidambleShift), midambleShiftResultDataElement, settingsListQuery);

            ScpiParameter[] modFormatQueryParameterList = new ScpiParameter[] { spreadCodeLengthParameter, codeChannelParameter };
            ScpiParameter[] modFormatQueryResultParameterList = new ScpiParameter[] { midambleShiftResultParameter };

            ScpiQuery modFormatScpiQuery = new ScpiQuery(modFormatQueryParameterList, modFormatQuery, modFormatQueryResultParameterList);

            ScpiNode modFormatScpiNode = new ScpiNode("MSHift", modFormatScpiCommand, modFormatScpiQuery);

            tdemodNode.AddChild(modFormatScpiNode);
        }
        #endregion

        #region PHASEShift

        /// <summary>
        /// Adds PHASe:SHIFt with a double value routed to SetPhaseShift and GetPhaseShift.
        /// </summary>
        private void AddTdscdmaPhaseShiftNode(ScpiNode tdemodNode, NumericSuffixDataElement numericSuffixList, IntDataElement spreadCodeLengthDataElement, IntDataElement codeChannelDataElement, DecimalNumericParameter<int> spreadCodeLengthParameter, DecimalNumericParameter<int> codeChannelParameter)
        {
            // Input and result elements are built with the same accuracy setting,
            // AccuracyFactory.Fixed(1).
            var phaseShiftDataElement = new DoubleDataElement(0, AccuracyFactory.Fixed(1));
            DataElement[] settingsList = new DataElement[] { numericSuffixList, spreadCodeLengthDataElement, codeChannelDataElement, phaseShiftDataElement };
            CommandUIAction modFormatCommand = new CommandUIAction(new Action<int, int, int, double>(this.SetPhaseShift), null, settingsList);

            DecimalNumericParameter phaseShiftParameter = new DecimalNumericParameter(phaseShiftDataElement);
            phaseShiftParameter.IsOptional = false;

            ScpiParameter[] modFormatCommandParameterList = new ScpiParameter[] { spreadCodeLengthParameter, codeChannelParameter, phaseShiftParameter };
            ScpiCommand modFormatScpiCommand = new ScpiCommand(modFormatCommandParameterList, modFormatCommand);

            //Query Action
            DecimalNumericParameter phaseShiftResultParameter = new DecimalNumericParameter(new DoubleDataElement(0, AccuracyFactory.Fixed(1)));
            // Cast is needed because the parameter exposes its element through a more general
            // type, while QueryUIAction here is given the double element.
            DoubleDataElement phaseShitResultDataElement = (DoubleDataElement)phaseShiftResultParameter.DataElement;

            DataElement[] settingsListQuery = new DataElement[] { numericSuffixList, spreadCodeLengthDataElement, codeChannelDataElement };
            QueryUIAction modFormatQuery = new QueryUIAction(new Func<int, int, int, double>(this.GetPhaseShift), phaseShitResultDataElement, settingsListQuery);

            ScpiParameter[] modFormatQueryParameterList = new ScpiParameter[] { spreadCodeLengthParameter, codeChannelParameter };
            ScpiParameter[] modFormatQueryResultParameterList = new ScpiParameter[] { phaseShiftResultParameter };

            ScpiQuery modFormatScpiQuery = new ScpiQuery(modFormatQueryParameterList, modFormatQuery, modFormatQueryResultParameterList);

            // PHASe is found or created so the detection node added later can share it.
            ScpiNode phasijfScpiNode = ApplicationBase.FindOrCreateScpiNode(tdemodNode, "PHASe");
            ScpiNode shiftScpiNode = new ScpiNode("SHIFt", modFormatScpiCommand, modFormatScpiQuery);

            phasijfScpiNode.AddChild(shiftScpiNode);
        }
        #endregion


        #region PHASEShift Detection
        /// <summary>
        /// Adds PHASe:SHIFt:DETection:AUTO, a per-set switch with no spread code length or code
        /// channel arguments.
        /// </summary>
        private void AddTdscdmaPhaseShiftDetectionNode(ScpiNode tdemodNode, NumericSuffixDataElement numericSuffixList, BooleanDataElement phaseShiftDetectionDataElement, BoolParameter phaseShiftDetectionParameter)
        {
            DataElement[] settingsList = new DataElement[] { numericSuffixList, phaseShiftDetectionDataElement };

            CommandUIAction modFormatCommand = new CommandUIAction(new Action<int, bool>(this.SetPhaseShiftDetection), null, settingsList);

            // The command takes only the boolean; the set number again comes from the suffix.
            ScpiParameter[] modFormatCommandParameterList = new ScpiParameter[] { phaseShiftDetectionParameter };
            ScpiCommand modFormatScpiCommand = new ScpiCommand(modFormatCommandParameterList, modFormatCommand);

            //Query Action
            DataElement[] settingsListQuery = new DataElement[] { numericSuffixList };
            BooleanDataElement phaseShiftDetectionResultDataElement = new BooleanDataElement(false);
            BoolParameter phaseShiftDetectionResultParameter = new BoolParameter(phaseShiftDetectionResultDataElement);

            QueryUIAction modFormatQuery = new QueryUIAction(new Func<int, bool>(this.GetPhaseShiftDetection), phaseShiftDetectionResultDataElement, settingsListQuery);

            ScpiParameter[] modFormatQueryResultParameterList = new ScpiParameter[] { phaseShiftDetectionResultParameter };

            // A null argument list makes the query take no arguments; only the suffix picks the
            // set.
            ScpiQuery modFormatScpiQuery = new ScpiQuery(null, modFormatQuery, modFormatQueryResultParameterList);

            ScpiNode phasijfScpiNode = ApplicationBase.FindOrCreateScpiNode(tdemodNode, "PHASe");
            // SHIFt is looked up rather than created new so AUTO sits under the node added by
            // AddTdscdmaPhaseShiftNode.
            ScpiNode shiftScpiNode = ApplicationBase.FindOrCreateScpiNode(phasijfScpiNode, "SHIFt");
            ScpiNode detectionScpiNode = ApplicationBase.FindOrCreateScpiNode(shiftScpiNode, "DETection");
            ScpiNode autoScpiNode = new ScpiNode("AUTO", modFormatScpiCommand, modFormatScpiQuery);

            detectionScpiNode.AddChild(autoScpiNode);
        }
        #endregion


        #region Set/Get methods
        /// <summary>
        /// Stores the format in the per-channel array and copies it into the single "Mod Format"
        /// parameter only when that channel is the one currently selected.
        /// </summary>
        private void SetModFormat(int paramSetNumber, int spreadCodeLength, int codeChannel, StateFactoryTdscdmaModeSetup.EnumModFormat modFormat)
        {
            // paramSetNumber is the 1-based suffix; 1 maps to TdscdmaDictionaries[0], and a value
            // outside 1 to 3 throws IndexOutOfRangeException.
            IDataDictionary parameterSetDictionary = TdscdmaDictionaries[paramSetNumber - 1];

            int arrayIndex = this.GetArrayIndex(spreadCodeLength, codeChannel);

            // When "HSDPA/8PSK" is off, any requested format is replaced by Auto before it is
            // stored, so the query then reports Auto.
            IBooleanParameter highSymbolsParameter = parameterSetDictionary.SafeGet<IBooleanParameter>("HSDPA/8PSK");
            if (highSymbolsParameter.Value == false)
            {
                modFormat = StateFactoryTdscdmaModeSetup.EnumModFormat.Auto;
            }

            // The array entry is written first, so the stored value holds even when the channel is
            // not the selected one.
            IEnumParameterArray parameterSetDictionaryParameterArray = parameterSetDictionary.SafeGet<IEnumParameterArray>("Mod Format Array");
            parameterSetDictionaryParameterArray[arrayIndex].Value = modFormat;

            IIntParameter spreadCodeLengthParameter = parameterSetDictionary.SafeGet<IIntParameter>("Spread Code Length");
            IIntParameter codeChannelParameter = parameterSetDictionary.SafeGet<IIntParameter>("Code Channel");
            IEnumParameter modFormatParameter = parameterSetDictionary.SafeGet<IEnumParameter>("Mod Format");

            // Compares the arguments as received, not the clamped channel GetArrayIndex used;
            // spread 4 with channel 7 writes slot 35 but updates "Mod Format" only if Code Channel
            // is 7.
            if (spreadCodeLength == spreadCodeLengthParameter.Value && codeChannel == codeChannelParameter.Value)
            {
                modFormatParameter.Value = modFormat;
            }
        }

        /// <summary>
        /// Reads only the array slot; the "HSDPA/8PSK" override applies at write time, not here.
        /// </summary>
        private StateFactoryTdscdmaModeSetup.EnumModFormat GetModFormat(int paramSetNumber, int spreadCodeLength, int codeChannel)
        {
            IDataDictionary parameterSetDictionary = TdscdmaDictionaries[paramSetNumber - 1];

            int arrayIndex = this.GetArrayIndex(spreadCodeLength, codeChannel);

            IEnumParameterArray parameterSetDictionaryParameterArray = parameterSetDictionary.SafeGet<IEnumParameterArray>("Mod Format Array");

            return (StateFactoryTdscdmaModeSetup.EnumModFormat)parameterSetDictionaryParameterArray[arrayIndex].Value;
        }

        /// <summary>
        /// Same write-then-copy steps as SetModFormat, for the channel status array and the "Code
        /// Channel Status" parameter.
        /// </summary>
        private void SetChannelActive(int paramSetNumber, int spreadCodeLength, int codeChannel, bool channelActive)
        {
            IDataDictionary parameterSetDictionary = TdscdmaDictionaries[paramSetNumber - 1];

            int arrayIndex = this.GetArrayIndex(spreadCodeLength, codeChannel);

            IBooleanParameterArray parameterSetDictionaryParameter = parameterSetDictionary.SafeGet<IBooleanParameterArray>("Code Channel Status Array");
            parameterSetDictionaryParameter[arrayIndex].Value = channelActive;

            IIntParameter spreadCodeLengthParameter = parameterSetDictionary.SafeGet<IIntParameter>("Spread Code Length");
            IIntParameter codeChannelParameter = parameterSetDictionary.SafeGet<IIntParameter>("Code Channel");
            IBooleanParameter modFormatParameter = parameterSetDictionary.SafeGet<IBooleanParameter>("Code Channel Status");

            // The single-value parameter follows the array only for the selected spread code
            // length and code channel.
            if (spreadCodeLength == spreadCodeLengthParameter.Value && codeChannel == codeChannelParameter.Value)
            {
                modFormatParameter.Value = channelActive;
            }
        }

        /// <summary>
        /// Returns the stored status for the slot that GetArrayIndex computes, including its
        /// channel clamping.
        /// </summary>
        private bool GetChannelActive(int paramSetNumber, int spreadCodeLength, int codeChannel)
        {
            IDataDictionary parameterSetDictionary = TdscdmaDictionaries[paramSetNumber - 1];

            int arrayIndex = this.GetArrayIndex(spreadCodeLength, codeChannel);

            IBooleanParameterArray parameterSetDictionaryParameter = parameterSetDictionary.SafeGet<IBooleanParameterArray>("Code Channel Status Array");
            return parameterSetDictionaryParameter[arrayIndex].Value;
        }
        /// <summary>
        /// Same write-then-copy steps as SetModFormat, for the midamble shift array and the
        /// "Midamble Shift" parameter.
        /// </summary>
        private void SetMidambleShift(int paramSetNumber, int spreadCodeLength, int codeChannel, int midambleShift)
        {
            IDataDictionary parameterSetDictionary = TdscdmaDictionaries[paramSetNumber - 1];

            int arrayIndex = this.GetArrayIndex(spreadCodeLength, codeChannel);

            IIntParameterArray parameterSetDictionaryParameter = parameterSetDictionary.SafeGet<IIntParameterArray>("Midamble Shift Array");
            parameterSetDictionaryParameter[arrayIndex].Value = midambleShift;

            IIntParameter spreadCodeLengthParameter = parameterSetDictionary.SafeGet<IIntParameter>("Spread Code Length");
            IIntParameter codeChannelParameter = parameterSetDictionary.SafeGet<IIntParameter>("Code Channel");
            IIntParameter modFormatParameter = parameterSetDictionary.SafeGet<IIntParameter>("Midamble Shift");

            if (spreadCodeLength == spreadCodeLengthParameter.Value && codeChannel == codeChannelParameter.Value)
            {
                modFormatParameter.Value = midambleShift;
            }
        }

        /// <summary>
        /// Returns the midamble shift stored in the slot picked by GetArrayIndex.
        /// </summary>
        private int GetMidambleShift(int paramSetNumber, int spreadCodeLength, int codeChannel)
        {
            IDataDictionary parameterSetDictionary = TdscdmaDictionaries[paramSetNumber - 1];

            int arrayIndex = this.GetArrayIndex(spreadCodeLength, codeChannel);

            IIntParameterArray parameterSetDictionaryParameter = parameterSetDictionary.SafeGet<IIntParameterArray>("Midamble Shift Array");
            return parameterSetDictionaryParameter[arrayIndex].Value;
        }

        /// <summary>
        /// Same write-then-copy steps as SetModFormat, for the phase shift array and the "Phase
        /// Shift" parameter.
        /// </summary>
        private void SetPhaseShift(int paramSetNumber, int spreadCodeLength, int codeChannel, double phaseShift)
        {
            IDataDictionary parameterSetDictionary = TdscdmaDictionaries[paramSetNumber - 1];

            int arrayIndex = this.GetArrayIndex(spreadCodeLength, codeChannel);

            IDoubleParameterArray parameterSetDictionaryParameter = parameterSetDictionary.SafeGet<IDoubleParameterArray>("Phase Shift Array");
            parameterSetDictionaryParameter[arrayIndex].Value = phaseShift;

            IIntParameter spreadCodeLengthParameter = parameterSetDictionary.SafeGet<IIntParameter>("Spread Code Length");
            IIntParameter codeChannelParameter = parameterSetDictionary.SafeGet<IIntParameter>("Code Channel");
            IDoubleParameter modFormatParameter = parameterSetDictionary.SafeGet<IDoubleParameter>("Phase Shift");

            if (spreadCodeLength == spreadCodeLengthParameter.Value && codeChannel == codeChannelParameter.Value)
            {
                modFormatParameter.Value = phaseShift;
            }
        }

        /// <summary>
        /// Returns the phase shift stored in the slot picked by GetArrayIndex.
        /// </summary>
        private double GetPhaseShift(int paramSetNumber, int spreadCodeLength, int codeChannel)
        {
            IDataDictionary parameterSetDictionary = TdscdmaDictionaries[paramSetNumber - 1];

            int arrayIndex = this.GetArrayIndex(spreadCodeLength, codeChannel);

            IDoubleParameterArray parameterSetDictionaryParameter = parameterSetDictionary.SafeGet<IDoubleParameterArray>("Phase Shift Array");
            return parameterSetDictionaryParameter[arrayIndex].Value;
        }
        /// <summary>
        /// Phase shift detection is one boolean per parameter set, so there is no array slot and no
        /// selected-channel check.
        /// </summary>
        private void SetPhaseShiftDetection(int paramSetNumber, bool phaseShiftDetection)
        {
            IDataDictionary parameterSetDictionary = TdscdmaDictionaries[paramSetNumber - 1];

            IBooleanParameter parameterSetDictionaryParameter = parameterSetDictionary.SafeGet<IBooleanParameter>("Phase Shift Detection");
            parameterSetDictionaryParameter.Value = phaseShiftDetection;
        }

        /// <summary>
        /// Reads the per-set boolean directly from the dictionary chosen by the suffix.
        /// </summary>
        private bool GetPhaseShiftDetection(int paramSetNumber)
        {
            IDataDictionary parameterSetDictionary = TdscdmaDictionaries[paramSetNumber - 1];

            IBooleanParameter parameterSetDictionaryParameter = parameterSetDictionary.SafeGet<IBooleanParameter>("Phase Shift Detection");
            return parameterSetDictionaryParameter.Value;

        }

        #endregion

        /// <summary>
        /// Maps a spread code length and code channel to a flat slot: 16 slots per length group,
        /// with groups 0 to 4, so indices run from 0 to 79.
        /// </summary>
        private int GetArrayIndex(int spreadCodeLength, int codeChannel)
        {
            int newSpreadCodeLength = 0;
            // Only 2, 4, 8 and 16 get their own group (1 to 4); every other length falls into
            // group 0.
            switch (spreadCodeLength)
            {
                case 2:
                    newSpreadCodeLength = 1;
                    break;
                case 4:
                    newSpreadCodeLength = 2;
                    break;
                case 8:
                    newSpreadCodeLength = 3;
                    break;
                case 16:
                    newSpreadCodeLength = 4;
                    break;
                default:
                    newSpreadCodeLength = 0;
                    break;
            }

            if (newSpreadCodeLength == 0) // in case of auto mode the spreadcodelength is setted to 1
            {
                spreadCodeLength = 1;
            }

            // A channel at or beyond the spread code length is clamped to the last valid channel;
            // with length 4, channel 7 becomes 3, and in group 0 every channel above 0 becomes 0.
            if (codeChannel + 1 > spreadCodeLength)
            {
                codeChannel = spreadCodeLength - 1;
            }

            // Example: length 8 and channel 5 give 3 * 16 + 5 = 53; length 16 and channel 15 give
            // 79.
            int arrayIndex = newSpreadCodeLength * 16 + codeChannel;

            return arrayIndex;
        }

        #endregion


    }
}
