using System;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Application;
using Keysight.SA.AppCommon;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using static BriroDor.MAC.WcdmaTestModelEntry;
using static BriroDor.MAC.WcdmaDemodCommon;


namespace BriroDor.Measurements.TestModel
{
    /// <summary>
    /// Instances keep mutable state: the occupancy maps, the list parameters and two output buffers
    /// that every getter call reuses.
    /// </summary>
    public class TestModelWcdma
    {
        /// <summary>
        /// Upper limit of entries in either custom list. It also sizes the occupancy maps, where
        /// one slot stands for one code at spreading factor 512. The value doubles as that
        /// spreading factor for 7500 symbols per second in GetSpreadingFactorBySymbolRate.
        /// </summary>
        public const int MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST = 512;
        /// <summary>
        /// The accepted symbol-rate range per direction, enforced by IsValidEntry, is 7500 to
        /// 960000 for the base station and 15000 to 1920000 for the mobile station. These constants
        /// also serve as case labels in the three rate lookup switches further down.
        /// </summary>
        public const int MAX_SYMBOL_RATE_BS = 960000;
        public const int MAX_SYMBOL_RATE_MS = 1920000;
        public const int MIN_SYMBOL_RATE_BS =  7500;
        public const int MIN_SYMBOL_RATE_MS = 15000;
        public const int OVSF_VECTOR_SPACE_SIZE = 2048;

        /// <summary>
        /// Whether the home base station test models may be chosen. Initialize and AddScpiPresetBs
        /// both read it, so it must be set before either runs; the two constructors that take the
        /// flag do this.
        /// </summary>
        private bool m_isHomeBSEnable;
        /// <summary>
        /// Code occupancy for the base-station list. A code at spreading factor SF covers 512/SF
        /// consecutive slots starting at codeNumber × 512/SF, so two codes collide exactly when
        /// their slot ranges share a slot.
        /// </summary>
        private bool[] m_activeChannelMapDownlink = new bool[MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST];
        private bool[] m_activeChannelMapUplinkIPhase = new bool[MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST];
        private bool[] m_activeChannelMapUplinkQPhase = new bool[MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST];
        /// <summary>
        /// Shared output buffer returned by both active-flag getters. Each call clears and refills
        /// the same array, so a caller still holding an earlier result sees it overwritten by the
        /// next call.
        /// </summary>
        private float[] m_activeFlagUserEntryV = new float[OVSF_VECTOR_SPACE_SIZE];
        /// <summary>
        /// Shared output buffer for the mod-format getters. GetStandardModFormatUserEntry reads
        /// back whatever the most recent fill left here.
        /// </summary>
        private float[] m_modFormatUserEntryV = new float[OVSF_VECTOR_SPACE_SIZE];

        /// <summary>
        /// Stores three things: the measurement name used in SCPI paths, the extender used only by
        /// Initialize, and the data dictionary read for the HSDPA switches. It then clears all
        /// three occupancy maps; the parameters themselves do not exist until Initialize runs.
        /// </summary>
        public TestModelWcdma(string measName, ScpiExtender extender,IDataDictionary theData)
        {
            m_measName = measName;
            m_scpiExtender = extender;
            m_data = theData;

            ResetActiveChannelMap(true);
            ResetActiveChannelMap(false);
        }

        /// <summary>
        /// The chained constructor runs first, so the home base station flag is set after the maps
        /// are cleared. It only has to be in place before Initialize and AddScpi are called.
        /// </summary>
        public TestModelWcdma(string measName, ScpiExtender extender,IDataDictionary theData, bool isHomeBsEnable)
            :this(measName,extender, theData)
        {
            m_isHomeBSEnable = isHomeBsEnable;
        }

        /// <summary>
        /// Takes the name, extender and data dictionary from the measurement. Home base station
        /// models stay disabled because the flag keeps its default false.
        /// </summary>
        public TestModelWcdma(MeasurementBase theMeas)
            :this(theMeas.ScpiName, theMeas.ScpiExtender, theMeas.DataDictionary)
        {}

        /// <summary>
        /// Same as the measurement-based constructor but also stores the home base station flag,
        /// which Initialize and AddScpiPresetBs read later.
        /// </summary>
        public TestModelWcdma(MeasurementBase theMeas, bool isHomeBsEnable)
            :this(theMeas.ScpiName, theMeas.ScpiExtender, theMeas.DataDictionary)
        {
            m_isHomeBSEnable = isHomeBsEnable;
        }

        /// <summary>
        /// Creates and registers every parameter. It must run after construction and before any
        /// command handler or getter, because those dereference the parameters created here. It can
        /// only run once, since it clears the extender it registers through at the end.
        /// </summary>
        public void Initialize()
        {
            m_symbolBoundaryBs
                = new EnumParameter<TestModelWcdmaBsType>(true, null);
            m_symbolBoundaryBs.Key = "Symbol Boundary BTS";
            m_symbolBoundaryBs.DefaultValue = TestModelWcdmaBsType.Auto;
            m_symbolBoundaryBs.Value = TestModelWcdmaBsType.Auto;
            m_symbolBoundaryBs.SaveRecallType = SaveRecallFlag.State;
            // The base-station symbol boundary is both settable and queryable at
            // [:SENSe]:<meas>:SBOundary[:BTS], which makes the optional BTS node equivalent to its
            // absence.
            m_scpiExtender.SetScpiCommand(
                m_symbolBoundaryBs, "[:SENSe]:" + m_measName + ":SBOundary[:BTS]");
            m_scpiExtender.SetScpiQuery(
                m_symbolBoundaryBs, "[:SENSe]:" + m_measName + ":SBOundary[:BTS]");

            //Disable to select a home BS test model.
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            // The conflict text is attached as the disabled-member message of ten models. If no
            // message service is available, the messages are skipped, but the enable switches
            // below are still applied.
            if (messageService != null)
            {
                string errorMsg = messageService.GetMessageByStatusNumber(
                    ScpiStatusNumber.SettingsConflictError, System.Globalization.CultureInfo.CurrentUICulture);
                // The four HS-PDSCH models receive the message here, but this method never changes
                // whether they are enabled.
                m_symbolBoundaryBs
                    .GetEnumMemberInfo(TestModelWcdmaBsType.TM5Hspdsch2).DisabledErrorMessage = errorMsg;
                m_symbolBoundaryBs
                    .GetEnumMemberInfo(TestModelWcdmaBsType.TM5Hspdsch4).DisabledErrorMessage = errorMsg;
                m_symbolBoundaryBs
                    .GetEnumMemberInfo(TestModelWcdmaBsType.TM5Hspdsch8).DisabledErrorMessage = errorMsg;
                m_symbolBoundaryBs
                    .GetEnumMemberInfo(TestModelWcdmaBsType.TM6Hspdsch8).DisabledErrorMessage = errorMsg;
                m_symbolBoundaryBs
                    .GetEnumMemberInfo(TestModelWcdmaBsType.TM1w4DpchwSccpch).DisabledErrorMessage = errorMsg;
                m_symbolBoundaryBs
                    .GetEnumMemberInfo(TestModelWcdmaBsType.TM1w8DpchwSccpch).DisabledErrorMessage = errorMsg;
                m_symbolBoundaryBs
                    .GetEnumMemberInfo(TestModelWcdmaBsType.TM3w4DpchwSccpch).DisabledErrorMessage = errorMsg;
                m_symbolBoundaryBs
                    .GetEnumMemberInfo(TestModelWcdmaBsType.TM3w8DpchwSccpch).DisabledErrorMessage = errorMsg;
                m_symbolBoundaryBs
                    .GetEnumMemberInfo(TestModelWcdmaBsType.TM5Dpch4).DisabledErrorMessage = errorMsg;
                m_symbolBoundaryBs
                    .GetEnumMemberInfo(TestModelWcdmaBsType.TM6Dpch4).DisabledErrorMessage = errorMsg;
            }
            // Only the six home base station models follow m_isHomeBSEnable. They are the same six
            // that IsHomeBSTestModel recognises and that AddScpiPresetBs places in a disabled
            // group for PRESet.
            m_symbolBoundaryBs.
                GetEnumMemberInfo(TestModelWcdmaBsType.TM1w4DpchwSccpch).Enabled=m_isHomeBSEnable;
            m_symbolBoundaryBs.
                GetEnumMemberInfo(TestModelWcdmaBsType.TM1w8DpchwSccpch).Enabled=m_isHomeBSEnable;
            m_symbolBoundaryBs.
                GetEnumMemberInfo(TestModelWcdmaBsType.TM3w4DpchwSccpch).Enabled=m_isHomeBSEnable;
            m_symbolBoundaryBs.
                GetEnumMemberInfo(TestModelWcdmaBsType.TM3w8DpchwSccpch).Enabled=m_isHomeBSEnable;
            m_symbolBoundaryBs.
                GetEnumMemberInfo(TestModelWcdmaBsType.TM5Dpch4).Enabled=m_isHomeBSEnable;
            m_symbolBoundaryBs.
                GetEnumMemberInfo(TestModelWcdmaBsType.TM6Dpch4).Enabled=m_isHomeBSEnable;

            // Base-station symbol rates hold 512 entries limited to 0..960000. The first entry
            // starts at 15000 and the rest at 0. Readers only look at the first
            // m_numberOfCustomActiveChannelsBs entries, so values beyond the count are ignored.
            m_customActiveChListBsSymbolRate
                = new IntParameterArray();
            m_customActiveChListBsSymbolRate.Key = "Custom Active Ch List SymbolRate BTS";
            m_customActiveChListBsSymbolRate.Size = MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST;
            m_customActiveChListBsSymbolRate.MaximumValue = MAX_SYMBOL_RATE_BS;
            m_customActiveChListBsSymbolRate.MinimumValue = 0;
            m_customActiveChListBsSymbolRate.DefaultValue = 0;
            m_customActiveChListBsSymbolRate[0].DefaultValue = MIN_SYMBOL_RATE_MS;
            m_customActiveChListBsSymbolRate[0].Value = MIN_SYMBOL_RATE_MS;
            // Entries from the second onward are set to 0 explicitly so that every slot past the
            // first holds a defined value.
            for (int i = 1; i < MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST; i++)
            {
                m_customActiveChListBsSymbolRate[i].Value = 0;
            }
            m_customActiveChListBsSymbolRate.SaveRecallType = SaveRecallFlag.State;

            // The parameter limits code numbers to 0..511 only. The tighter per-rate limit,
            // spreading factor minus one, is enforced by IsValidEntry before any handler writes
            // here.
            m_customActiveChListBsCodeNumber
                = new IntParameterArray();
            m_customActiveChListBsCodeNumber.Key = "Custom Active Ch List CodeNumber BTS";
            m_customActiveChListBsCodeNumber.Size = MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST;
            m_customActiveChListBsCodeNumber.MaximumValue = 511;
            m_customActiveChListBsCodeNumber.MinimumValue = 0;
            m_customActiveChListBsCodeNumber.DefaultValue = 0;
            m_customActiveChListBsCodeNumber[0].DefaultValue = 0;
            m_customActiveChListBsCodeNumber[0].Value = 0;
            m_customActiveChListBsCodeNumber.SaveRecallType = SaveRecallFlag.State;

            // Modulation per entry, QPSK by default. The base-station IsValidEntry refuses
            // anything other than QPSK while HSDPA is off.
            m_customActiveChListBsModScheme
                = EnumParameterArray<TestModelEntryModSchemeType>.EasyCreateEnumParameterArray(
                    TestModelEntryModSchemeType.QPSK, true);
            m_customActiveChListBsModScheme.Key = "Custom Active Ch List ModScheme BTS";
            m_customActiveChListBsModScheme.Size = MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST;
            m_customActiveChListBsModScheme.DefaultValue = TestModelEntryModSchemeType.QPSK;
            m_customActiveChListBsModScheme[0].DefaultValue = TestModelEntryModSchemeType.QPSK;
            m_customActiveChListBsModScheme[0].Value = TestModelEntryModSchemeType.QPSK;
            m_customActiveChListBsModScheme.SaveRecallType = SaveRecallFlag.State;


            // Number of base-station entries in use, 1..512. It is bound only to a SCPI query
            // (NCHannels?), so within this class it changes only through INIT, APPend and PRESet.
            m_numberOfCustomActiveChannelsBs
                = new IntParameter();
            m_numberOfCustomActiveChannelsBs.Key = "Number Of Custom Active Channels BTS";
            m_numberOfCustomActiveChannelsBs.MaxValue = MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST;
            m_numberOfCustomActiveChannelsBs.MinValue = 1;
            m_numberOfCustomActiveChannelsBs.DefaultValue = 1;
            m_numberOfCustomActiveChannelsBs.Value = 1;
            m_scpiExtender.SetScpiQuery(m_numberOfCustomActiveChannelsBs, 
                                        "[:SENSe]:" + m_measName + ":SBOundary:LIST[:BTS]:NCHannels");

            // The mobile-station symbol boundary is settable and queryable at
            // [:SENSe]:<meas>:SBOundary:MS. GetSymbolBoundary does not consult it.
            m_symbolBoundaryMs
                = new EnumParameter<TestModelWcdmaMsType>(true, null);
            m_symbolBoundaryMs.Key = "Symbol Boundary MS";
            m_symbolBoundaryMs.DefaultValue = TestModelWcdmaMsType.Auto;
            m_symbolBoundaryMs.Value = TestModelWcdmaMsType.Auto;
            m_symbolBoundaryMs.SaveRecallType = SaveRecallFlag.State;
            m_scpiExtender.SetScpiCommand(
                m_symbolBoundaryMs, "[:SENSe]:" + m_measName + ":SBOundary:MS");
            m_scpiExtender.SetScpiQuery(
                m_symbolBoundaryMs, "[:SENSe]:" + m_measName + ":SBOundary:MS");

            // The mobile-station lists mirror the base-station ones. They allow rates up to
            // 1920000 and store an I/Q phase instead of a modulation.
            m_customActiveChListMsSymbolRate
                = new IntParameterArray();
            m_customActiveChListMsSymbolRate.Key = "Custom Active Ch List Symbol Rate MS";
            m_customActiveChListMsSymbolRate.Size = MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST ;
            m_customActiveChListMsSymbolRate.MaximumValue = MAX_SYMBOL_RATE_MS;
            m_customActiveChListMsSymbolRate.MinimumValue = 0;
            m_customActiveChListMsSymbolRate.DefaultValue = 0;
            m_customActiveChListMsSymbolRate[0].DefaultValue = MIN_SYMBOL_RATE_MS;
            m_customActiveChListMsSymbolRate[0].Value = MIN_SYMBOL_RATE_MS;
            for (int i = 1; i < MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST ; i++)
            {
                m_customActiveChListMsSymbolRate[i].Value = 0;
            }
            m_customActiveChListMsSymbolRate.SaveRecallType = SaveRecallFlag.State;

            // The same 0..511 bound as the base-station code numbers applies here; the real
            // per-rate limit comes from IsValidEntry.
            m_customActiveChListMsCodeNumber
                = new IntParameterArray();
            m_customActiveChListMsCodeNumber.Key = "Custom Active Ch List Code Number MS";
            m_customActiveChListMsCodeNumber.Size = MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST;
            m_customActiveChListMsCodeNumber.MaximumValue = 511;
            m_customActiveChListMsCodeNumber.MinimumValue = 0;
            m_customActiveChListMsCodeNumber.DefaultValue = 0;
            m_customActiveChListMsCodeNumber[0].DefaultValue = 0;
            m_customActiveChListMsCodeNumber[0].Value = 0;
            m_customActiveChListMsCodeNumber.SaveRecallType = SaveRecallFlag.State;

            // The phase of each entry selects which occupancy map the entry uses. In
            // GetCustomActiveFlagUserEntryV it also decides whether the entry lands on an even (I)
            // or odd (Q) vector slot.
            m_customActiveChListMsIqPhase
                = EnumParameterArray<TestModelEntryIqPhaseType>.EasyCreateEnumParameterArray(
                    TestModelEntryIqPhaseType.QPH, true);
            m_customActiveChListMsIqPhase.Key = "Custom Active Ch List IQ Phase MS";
            m_customActiveChListMsIqPhase.Size = MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST;
            m_customActiveChListMsIqPhase.DefaultValue = TestModelEntryIqPhaseType.QPH;
            m_customActiveChListMsIqPhase[0].DefaultValue = TestModelEntryIqPhaseType.QPH;
            m_customActiveChListMsIqPhase[0].Value = TestModelEntryIqPhaseType.QPH;
            m_customActiveChListMsIqPhase.SaveRecallType = SaveRecallFlag.State;

            // Number of mobile-station entries in use, 1..512. It is query-only over SCPI and is
            // changed by INIT and APPend.
            m_numberOfCustomActiveChannelsMs
                = new IntParameter();
            m_numberOfCustomActiveChannelsMs.Key = "Number Of Custom Active Channels Ms";
            m_numberOfCustomActiveChannelsMs.MaxValue = MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST;
            m_numberOfCustomActiveChannelsMs.MinValue = 1;
            m_numberOfCustomActiveChannelsMs.DefaultValue = 1;
            m_numberOfCustomActiveChannelsMs.Value = 1;
            m_scpiExtender.SetScpiQuery(m_numberOfCustomActiveChannelsMs, 
                                        "[:SENSe]:" + m_measName + ":SBOundary:LIST:MS:NCHannels");

            // Nothing later uses the extender. AddScpi builds its nodes directly on the tree it
            // receives.
            m_scpiExtender = null;
        }

        /// <summary>
        /// Registers the list commands under this object's own measurement name, with no second
        /// level.
        /// </summary>
        public void AddScpi(ScpiTree theTree)
        {
            AddScpi(m_measName, null, theTree);
        }

        /// <summary>
        /// Builds [SENSe]:&lt;first&gt;[:&lt;second&gt;]:SBOundary:LIST. Under it go a [BTS] branch
        /// with INIT, APPend, REPLace, CHANnel? and PRESet, and an MS branch with the same commands
        /// except PRESet. Each intermediate node goes through ApplicationBase.FindOrCreateScpiNode,
        /// so several calls can share [SENSe].
        /// </summary>
        public void AddScpi(string firstMeasName, string secondMeasName, ScpiTree theTree)
        {
            ScpiNode rootSenseNode = null;
            ScpiNode firstMeasNode = null;
            ScpiNode secondMeasNode = null;
            ScpiNode boundaryNode = null;
            ScpiNode boundaryListNode = null;

            //Add Scpi Nodes
            rootSenseNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "[SENSe]");
            firstMeasNode = ApplicationBase.FindOrCreateScpiNode(rootSenseNode,
                                                             firstMeasName);
            // A second name inserts one more level. For example, first "A" and second "B" give
            // [SENSe]:A:B:SBOundary instead of [SENSe]:A:SBOundary.
            if (secondMeasName != null)
            {
                secondMeasNode = ApplicationBase.FindOrCreateScpiNode(firstMeasNode,
                                                                  secondMeasName);
                boundaryNode = ApplicationBase.FindOrCreateScpiNode(secondMeasNode,
                                                                "SBOundary");
            }
            else
            {
                boundaryNode = ApplicationBase.FindOrCreateScpiNode(firstMeasNode,
                                                                "SBOundary");
            }
            boundaryListNode = ApplicationBase.FindOrCreateScpiNode(boundaryNode,
                                                                "LIST");

            // Under SCPI bracket notation [BTS] is optional, so LIST:INIT and LIST:BTS:INIT reach
            // the same base-station command.
            ScpiNode boundaryListBsNode = ApplicationBase.FindOrCreateScpiNode(boundaryListNode,
                                                                           "[BTS]");
            ScpiNode initBsCommandNode = AddScpiInitBs(boundaryListBsNode);
            ScpiNode appendBsCommandNode = AddScpiAppendBs(boundaryListBsNode);
            ScpiNode replaceBsCommandNode = AddScpiReplaceBs(boundaryListBsNode);
            ScpiNode channelBsQueryNode = AddScpiChannelBs(boundaryListBsNode);
            ScpiNode presetBsCommandNode = AddScpiPresetBs(boundaryListBsNode);

            ScpiNode boundaryListMsNode = ApplicationBase.FindOrCreateScpiNode(boundaryListNode,
                                                                           "MS");
            ScpiNode initMsCommandNode = AddScpiInitMs(boundaryListMsNode);
            ScpiNode appendMsCommandNode = AddScpiAppendMs(boundaryListMsNode);
            ScpiNode replaceMsCommandNode = AddScpiReplaceMs(boundaryListMsNode);
            ScpiNode channelMsQueryNode = AddScpiChannelMs(boundaryListMsNode);
        }

        /// <summary>
        /// Wires LIST[:BTS]:INIT &lt;rate&gt;,&lt;code&gt;,&lt;mod&gt; to ExecInitBs. Three data
        /// elements hold the parsed values and are listed in the same order as ExecInitBs's
        /// parameters. The same elements also back the SCPI parameters.
        /// </summary>
        private ScpiNode AddScpiInitBs(ScpiNode nodeBs)
        {
            IntDataElement entrySymbolRate = new IntDataElement(0);
            IntDataElement entryCodeNumber = new IntDataElement(0);
            EnumDataElement entryModScheme = new EnumDataElement(TestModelEntryModSchemeType.QPSK);

            // The step values are the base-station rates, each double the previous one, plus 0.
            // The entered rate itself is validated in ExecInitBs.
            entrySymbolRate.StepProvider
                = new PredefinedStepProvider(new double[] { 0, 7500, 15000, 30000, 60000, 120000, 240000, 480000, 960000 });

            CommandUIAction cmdExecutor
                = new CommandUIAction(new Action<int, int, TestModelEntryModSchemeType>(ExecInitBs), null,
                                      new IScpiSetting[] { entrySymbolRate, entryCodeNumber, entryModScheme });
            ScpiParameter initBsSymbolRate = new DecimalNumericParameter<int>(entrySymbolRate);
            ScpiParameter initBsCodeNumber = new DecimalNumericParameter<int>(entryCodeNumber);
            ScpiParameter initBsModScheme = new EnumParameter(entryModScheme);
            ScpiParameter[] initParameters = { initBsSymbolRate, initBsCodeNumber, initBsModScheme };
            ScpiCommand cmdInitBs = new ScpiCommand(initParameters, cmdExecutor);
            ScpiNode nodeInitCommandBs = new ScpiNode("INIT", cmdInitBs);
            nodeBs.AddChild(nodeInitCommandBs);
            return nodeInitCommandBs;
        }

        /// <summary>
        /// Wires LIST[:BTS]:APPend &lt;rate&gt;,&lt;code&gt;,&lt;mod&gt; to ExecAppendBs. It uses
        /// the same three-element layout as INIT.
        /// </summary>
        private ScpiNode AddScpiAppendBs(ScpiNode nodeBs)
        {
            IntDataElement entrySymbolRate = new IntDataElement(0);
            IntDataElement entryCodeNumber = new IntDataElement(0);
            EnumDataElement entryModScheme = new EnumDataElement(TestModelEntryModSchemeType.QPSK);

            entrySymbolRate.StepProvider
                = new PredefinedStepProvider(new double[] { 0, 7500, 15000, 30000, 60000, 120000, 240000, 480000, 960000 });

            CommandUIAction cmdExecutor
                = new CommandUIAction(new Action<int, int, TestModelEntryModSchemeType>(ExecAppendBs), null,
                                   new IScpiSetting[] { entrySymbolRate, entryCodeNumber, entryModScheme });
            ScpiParameter appendBsSymbolRate = new DecimalNumericParameter<int>(entrySymbolRate);
            ScpiParameter appendBsCodeNumber = new DecimalNumericParameter<int>(entryCodeNumber);
            ScpiParameter appendBsModScheme = new EnumParameter(entryModScheme);
            ScpiParameter[] appendParameters = { appendBsSymbolRate, appendBsCodeNumber, appendBsModScheme };
            ScpiCommand cmdAppendBs = new ScpiCommand(appendParameters, cmdExecutor);
            ScpiNode nodeAppendCommandBs = new ScpiNode("APPend", cmdAppendBs);
            nodeBs.AddChild(nodeAppendCommandBs);
            return nodeAppendCommandBs;
        }

        /// <summary>
        /// Wires LIST[:BTS]:REPLace &lt;index&gt;,&lt;rate&gt;,&lt;code&gt;,&lt;mod&gt; to
        /// ExecReplaceBs. The index is one-based and starts at 1, matching the 1..count range that
        /// IsValidEntryId accepts.
        /// </summary>
        private ScpiNode AddScpiReplaceBs(ScpiNode nodeBs)
        {
            IntDataElement entryIndex = new IntDataElement(1);
            IntDataElement entrySymbolRate = new IntDataElement(0);
            IntDataElement entryCodeNumber = new IntDataElement(0);
            EnumDataElement entryModScheme = new EnumDataElement(TestModelEntryModSchemeType.QPSK);

            entrySymbolRate.StepProvider
                = new PredefinedStepProvider(new double[] { 0, 7500, 15000, 30000, 60000, 120000, 240000, 480000, 960000 });

            CommandUIAction cmdExecutor
                = new CommandUIAction(new Action<int, int, int, TestModelEntryModSchemeType>(ExecReplaceBs), null,
                                   new IScpiSetting[] { entryIndex, entrySymbolRate, entryCodeNumber, entryModScheme });
            ScpiParameter replaceBsEntryIndex = new DecimalNumericParameter<int>(entryIndex);
            ScpiParameter replaceBsSymbolRate = new DecimalNumericParameter<int>(entrySymbolRate);
            ScpiParameter replaceBsCodeNumber = new DecimalNumericParameter<int>(entryCodeNumber);
            ScpiParameter replaceBsModScheme = new EnumParameter(entryModScheme);
            ScpiParameter[] replaceParameters =
                {
                    replaceBsEntryIndex, replaceBsSymbolRate, replaceBsCodeNumber, replaceBsModScheme
                };
            ScpiCommand cmdReplaceBs = new ScpiCommand(replaceParameters, cmdExecutor);
            ScpiNode nodeReplaceCommandBs = new ScpiNode("REPLace", cmdReplaceBs);
            nodeBs.AddChild(nodeReplaceCommandBs);
            return nodeReplaceCommandBs;
        }

        /// <summary>
        /// Adds the query LIST[:BTS]:CHANnel? &lt;index&gt;. The index element is the only input;
        /// the other three elements receive ExecChannelBs's out values and form the response in the
        /// order rate, code, modulation.
        /// </summary>
        private ScpiNode AddScpiChannelBs(ScpiNode nodeBs)
        {
            IntDataElement channelEntryIndex = new IntDataElement(1);
            IntDataElement outChannelSymbolRate = new IntDataElement(0);
            IntDataElement outChannelCodeNumber = new IntDataElement(0);
            EnumDataElement outChannelModScheme = new EnumDataElement(TestModelEntryModSchemeType.QPSK);

            QueryUIAction qryExecutor
                = new QueryUIAction(new QueryDelegateChannelBs(ExecChannelBs), null,
                                    new IScpiSetting[] { channelEntryIndex, outChannelSymbolRate,
                                    outChannelCodeNumber, outChannelModScheme });

            //Query
            ScpiParameter channelBsEntryIndex = new DecimalNumericParameter<int>(channelEntryIndex);
            ScpiParameter[] channelParameters = { channelBsEntryIndex };
            ScpiParameter outChannelBsSymbolRate = new DecimalNumericParameter<int>(outChannelSymbolRate);
            ScpiParameter outChannelBsCodeNumber = new DecimalNumericParameter<int>(outChannelCodeNumber);
            ScpiParameter outChannelBsModScheme = new EnumParameter(outChannelModScheme);
            ScpiParameter[] responseParameters
                = { outChannelBsSymbolRate, outChannelBsCodeNumber, outChannelBsModScheme };
            ScpiQuery qryChannelBs = new ScpiQuery(channelParameters, qryExecutor, responseParameters);
            // Passing null for the command makes this node query-only, so CHANnel cannot be set.
            ScpiNode nodeChannelQueryBs = new ScpiNode("CHANnel", null, qryChannelBs);
            nodeBs.AddChild(nodeChannelQueryBs);
            return nodeChannelQueryBs;
        }

        /// <summary>
        /// Wires LIST[:BTS]:PRESet &lt;model&gt; to ExecPresetBs. The model element defaults to
        /// TM1w16Dpch.
        /// </summary>
        private ScpiNode AddScpiPresetBs(ScpiNode nodeBs)
        {
            //<Preset Executor>
            EnumDataElement dataPresetTestModelId =
                new EnumDataElement(TestModelConfig3GPPType.TM1w16Dpch);

            // Without home base station support, the six home models are put into a disabled group
            // that carries the hardware-missing message. These are the same six models that
            // IsHomeBSTestModel lists.
            if (m_isHomeBSEnable == false)
            {
                DisableGroup homeBsDisableGroup = new DisableGroup(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.MSG_HARDWARE_MISSING_ERROR);
                homeBsDisableGroup.Add(dataPresetTestModelId.GetDisableGroupMember(TestModelConfig3GPPType.TM1w4DpchwSccpch));
                homeBsDisableGroup.Add(dataPresetTestModelId.GetDisableGroupMember(TestModelConfig3GPPType.TM1w8DpchwSccpch));
                homeBsDisableGroup.Add(dataPresetTestModelId.GetDisableGroupMember(TestModelConfig3GPPType.TM3w4DpchwSccpch));
                homeBsDisableGroup.Add(dataPresetTestModelId.GetDisableGroupMember(TestModelConfig3GPPType.TM3w8DpchwSccpch));
                homeBsDisableGroup.Add(dataPresetTestModelId.GetDisableGroupMember(TestModelConfig3GPPType.TM5Dpch4));
                homeBsDisableGroup.Add(dataPresetTestModelId.GetDisableGroupMember(TestModelConfig3GPPType.TM6Dpch4));
                homeBsDisableGroup.Disabled = true;
            }

            //CCLcommand Preset
            CommandUIAction cmdPreset = new CommandUIAction(
                                            new Action<TestModelConfig3GPPType>(ExecPresetBs), null,
                                            new IScpiSetting[] { dataPresetTestModelId });
            ScpiParameter paramPreset = new EnumParameter(dataPresetTestModelId);
            ScpiParameter[] parameterTuple = { paramPreset };
            ScpiCommand cmdGetPreset = new ScpiCommand(parameterTuple, cmdPreset);

            //ScpiNode
            ScpiNode nodePresetCommandBs = new ScpiNode("PRESet", cmdGetPreset);
            nodeBs.AddChild(nodePresetCommandBs);
            return nodePresetCommandBs;
        }

        /// <summary>
        /// Same shape as the base-station INIT, but the third argument is the I/Q phase, QPH by
        /// default. The step list runs from 15000 to 1920000.
        /// </summary>
        private ScpiNode AddScpiInitMs(ScpiNode nodeMs)
        {
            IntDataElement entrySymbolRate = new IntDataElement(0);
            IntDataElement entryCodeNumber = new IntDataElement(0);
            EnumDataElement entryIqPhase = new EnumDataElement(TestModelEntryIqPhaseType.QPH);

            entrySymbolRate.StepProvider
                = new PredefinedStepProvider(new double[] { 0, 15000, 30000, 60000, 120000, 240000, 480000, 960000, 1920000 });

            CommandUIAction cmdExecutor
                = new CommandUIAction(new Action<int, int, TestModelEntryIqPhaseType>(ExecInitMs), null,
                                      new IScpiSetting[] { entrySymbolRate, entryCodeNumber, entryIqPhase });

            ScpiParameter initMsSymbolRate = new DecimalNumericParameter<int>(entrySymbolRate);
            ScpiParameter initMsCodeNumber = new DecimalNumericParameter<int>(entryCodeNumber);
            ScpiParameter initMsIqPhase = new EnumParameter(entryIqPhase);
            ScpiParameter[] initParameters = { initMsSymbolRate, initMsCodeNumber, initMsIqPhase };
            ScpiCommand cmdInitMs = new ScpiCommand(initParameters, cmdExecutor);
            ScpiNode nodeInitCommandMs = new ScpiNode("INIT", cmdInitMs);
            nodeMs.AddChild(nodeInitCommandMs);
            return nodeInitCommandMs;
        }

        /// <summary>
        /// Wires LIST:MS:APPend &lt;rate&gt;,&lt;code&gt;,&lt;phase&gt; to ExecAppendMs.
        /// </summary>
        private ScpiNode AddScpiAppendMs(ScpiNode nodeMs)
        {
            IntDataElement entrySymbolRate = new IntDataElement(0);
            IntDataElement entryCodeNumber = new IntDataElement(0);
            EnumDataElement entryIqPhase = new EnumDataElement(TestModelEntryIqPhaseType.QPH);

            entrySymbolRate.StepProvider
                = new PredefinedStepProvider(new double[] { 0, 7500, 15000, 30000, 60000, 120000, 240000, 480000, 960000 });

            CommandUIAction cmdExecutor
                = new CommandUIAction(new Action<int, int, TestModelEntryIqPhaseType>(ExecAppendMs), null,
                                   new IScpiSetting[] { entrySymbolRate, entryCodeNumber, entryIqPhase });
            ScpiParameter appendMsSymbolRate = new DecimalNumericParameter<int>(entrySymbolRate);
            ScpiParameter appendMsCodeNumber = new DecimalNumericParameter<int>(entryCodeNumber);
            ScpiParameter appendMsIqPhase = new EnumParameter(entryIqPhase);
            ScpiParameter[] appendParameters = { appendMsSymbolRate, appendMsCodeNumber, appendMsIqPhase };
            ScpiCommand cmdAppend = new ScpiCommand(appendParameters, cmdExecutor);
            ScpiNode nodeAppendParamMs = new ScpiNode("APPend", cmdAppend);
            nodeMs.AddChild(nodeAppendParamMs);
            return nodeAppendParamMs;
        }

        /// <summary>
        /// Wires LIST:MS:REPLace &lt;index&gt;,&lt;rate&gt;,&lt;code&gt;,&lt;phase&gt; to
        /// ExecReplaceMs. The index is one-based and starts at 1.
        /// </summary>
        private ScpiNode AddScpiReplaceMs(ScpiNode nodeMs)
        {
            IntDataElement entryIndex = new IntDataElement(1);
            IntDataElement entrySymbolRate = new IntDataElement(0);
            IntDataElement entryCodeNumber = new IntDataElement(0);
            EnumDataElement entryIqPhase = new EnumDataElement(TestModelEntryIqPhaseType.QPH);

            entrySymbolRate.StepProvider
                = new PredefinedStepProvider(new double[] { 0, 7500, 15000, 30000, 60000, 120000, 240000, 480000, 960000 });

            CommandUIAction cmdExecutor
                = new CommandUIAction(new Action<int, int, int, TestModelEntryIqPhaseType>(ExecReplaceMs), null,
                                   new IScpiSetting[] { entryIndex, entrySymbolRate, entryCodeNumber, entryIqPhase });
            ScpiParameter replaceMsEntryIndex = new DecimalNumericParameter<int>(entryIndex);
            ScpiParameter replaceMsSymbolRate = new DecimalNumericParameter<int>(entrySymbolRate);
            ScpiParameter replaceMsCodeNumber = new DecimalNumericParameter<int>(entryCodeNumber);
            ScpiParameter replaceMsIqPhase = new EnumParameter(entryIqPhase);
            ScpiParameter[] replaceParameters =
                {
                    replaceMsEntryIndex, replaceMsSymbolRate, replaceMsCodeNumber, replaceMsIqPhase
                };
            ScpiCommand cmdReplaceMs = new ScpiCommand(replaceParameters, cmdExecutor);
            ScpiNode nodeReplaceCommandMs = new ScpiNode("REPLace", cmdReplaceMs);
            nodeMs.AddChild(nodeReplaceCommandMs);
            return nodeReplaceCommandMs;
        }

        /// <summary>
        /// Adds the query LIST:MS:CHANnel? &lt;index&gt;, which responds with rate, code and phase
        /// taken from ExecChannelMs's out values.
        /// </summary>
        private ScpiNode AddScpiChannelMs(ScpiNode nodeMs)
        {
            IntDataElement channelEntryIndex = new IntDataElement(1);
            IntDataElement outChannelSymbolRate = new IntDataElement(0);
            IntDataElement outChannelCodeNumber = new IntDataElement(0);
            EnumDataElement outChannelIqPhase = new EnumDataElement(TestModelEntryIqPhaseType.QPH);

            QueryUIAction qryExecutor
                = new QueryUIAction(new QueryDelegateChannelMs(ExecChannelMs), null,
                                    new IScpiSetting[] { channelEntryIndex, outChannelSymbolRate,
                                    outChannelCodeNumber, outChannelIqPhase });
            ScpiParameter channelMsEntryIndex = new DecimalNumericParameter<int>(channelEntryIndex);
            ScpiParameter[] channelParameters = { channelMsEntryIndex };

            ScpiParameter outChannelMsSymbolRate = new DecimalNumericParameter<int>(outChannelSymbolRate);
            ScpiParameter outChannelMsCodeNumber = new DecimalNumericParameter<int>(outChannelCodeNumber);
            ScpiParameter outChannelMsIqPhase = new EnumParameter(outChannelIqPhase);
            ScpiParameter[] responseParameters
                = { outChannelMsSymbolRate, outChannelMsCodeNumber, outChannelMsIqPhase };

            ScpiQuery qryChannelMs = new ScpiQuery(channelParameters, qryExecutor, responseParameters);
            ScpiNode nodeChannelQueryMs = new ScpiNode("CHANnel", null, qryChannelMs);
            nodeMs.AddChild(nodeChannelQueryMs);
            return nodeChannelQueryMs;
        }

        /// <summary>
        /// Each event is raised after a successful edit, once the lists and the count already hold
        /// the new values. No event fires when a check refuses the edit. There is no mobile-station
        /// preset event because MS has no PRESet command.
        /// </summary>
        public event EventHandler CustomActiveChListBsInitEvent;

        public event EventHandler CustomActiveChListBsAppendEvent;

        public event EventHandler CustomActiveChListBsReplaceEvent;

        public event EventHandler CustomActiveChListBsPresetEvent;

        public event EventHandler CustomActiveChListMsInitEvent;

        public event EventHandler CustomActiveChListMsAppendEvent;

        public event EventHandler CustomActiveChListMsReplaceEvent;

        /// <summary>
        /// Replaces the whole base-station list with one entry. The map is cleared and the entry
        /// marked without an overlap check, since nothing else remains to collide with.
        /// </summary>
        private void ExecInitBs(int symbolRate, int codeNumber, TestModelEntryModSchemeType modScheme)
        {
            if (!IsValidEntry(symbolRate, codeNumber, true, modScheme))
            {
                return;
            }

            // The map is cleared before marking so that the codes of discarded entries no longer
            // block later appends.
            ResetActiveChannelMap(true);
            SetActiveChannelMap(symbolRate, codeNumber, true, TestModelEntryIqPhaseType.QPH, true);

            //Applies specified parameters to ch entry and changes channel count to 1
            m_numberOfCustomActiveChannelsBs.Value = 1;
            m_customActiveChListBsSymbolRate[0].Value = symbolRate;
            m_customActiveChListBsCodeNumber[0].Value = codeNumber;
            m_customActiveChListBsModScheme[0].Value = modScheme;

            //Signals change in symbolrate, codenumber, modscheme, channel count list
            if (CustomActiveChListBsInitEvent != null)
            {
                CustomActiveChListBsInitEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adds an entry at the end of the list. The checks run in this order: list full, then
        /// rate/code/modulation, then code overlap. Only the overlap check changes state, and
        /// nothing after it can fail, so the map and the lists stay in step.
        /// </summary>
        private void ExecAppendBs(int symbolRate, int codeNumber, TestModelEntryModSchemeType modScheme)
        {
            // Example: with 3 entries in use, numberOfCh becomes 4 and the new entry goes to array
            // index 3. With 512 entries in use, the append is refused with an out-of-range error
            // before anything else is checked.
            int numberOfCh = m_numberOfCustomActiveChannelsBs.Value + 1;
            if (numberOfCh > MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST)
            {
                ShowErrorMessage(ScpiStatusNumber.ScpiDataOutOfRangeError, "");
                return;
            }

            if (!IsValidEntry(symbolRate, codeNumber, true, modScheme))
            {
                return;
            }

            if (!CheckAndSetActiveChannelMap(symbolRate, codeNumber, true, TestModelEntryIqPhaseType.QPH))
            {
                return;
            }

            //Applies specified parameters to ch entry and changes channel count to numberOfCh
            m_customActiveChListBsSymbolRate[numberOfCh - 1].Value = symbolRate;
            m_customActiveChListBsCodeNumber[numberOfCh - 1].Value = codeNumber;
            m_customActiveChListBsModScheme[numberOfCh - 1].Value = modScheme;
            // The count is raised only after the entry is written, so readers that stop at the
            // count never see an unfilled entry.
            m_numberOfCustomActiveChannelsBs.Value = numberOfCh;

            //Signals change in symbolrate, codenumber, modscheme, channel count lists
            if (CustomActiveChListBsAppendEvent != null)
            {
                CustomActiveChListBsAppendEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Overwrites one entry at a one-based index; the count does not change. The index is
        /// checked before the values, so a bad index is reported even when the values are also
        /// wrong.
        /// </summary>
        private void ExecReplaceBs(int entryIndex, int symbolRate, int codeNumber,
                                   TestModelEntryModSchemeType modScheme)
        {
            if (!IsValidEntryId(entryIndex, true))
            {
                return;
            }

            if (!IsValidEntry(symbolRate, codeNumber, true, modScheme))
            {
                return;
            }

            // The old entry's codes are released before the new codes are checked, and marked
            // again if the new codes are refused.
            int oldSymbolRate = m_customActiveChListBsSymbolRate[entryIndex - 1].Value;
            int oldCodeNumber = m_customActiveChListBsCodeNumber[entryIndex - 1].Value;
            SetActiveChannelMap(oldSymbolRate, oldCodeNumber, true, TestModelEntryIqPhaseType.QPH, false);
            if (!CheckAndSetActiveChannelMap(symbolRate, codeNumber, true, TestModelEntryIqPhaseType.QPH))
            {
                SetActiveChannelMap(oldSymbolRate, oldCodeNumber, true, TestModelEntryIqPhaseType.QPH, true);
                return;
            }

            //Applies specified parameters to ch entry
            m_customActiveChListBsSymbolRate[entryIndex - 1].Value = symbolRate;
            m_customActiveChListBsCodeNumber[entryIndex - 1].Value = codeNumber;
            m_customActiveChListBsModScheme[entryIndex - 1].Value = modScheme;

            //Signals change in symbolrate, codenumber, modscheme, channel count lists
            if (CustomActiveChListBsReplaceEvent != null)
            {
                CustomActiveChListBsReplaceEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Backs the CHANnel? query. An index outside 1..count posts an out-of-range error and
        /// still returns 0, 0 and QPSK, because every out parameter must be assigned.
        /// </summary>
        public void ExecChannelBs(int entryIndex, out int symbolRate, out int codeNumber,
                                  out TestModelEntryModSchemeType modScheme)
        {
            if (!IsValidEntryId(entryIndex, true))
            {
                symbolRate = 0;
                codeNumber = 0;
                modScheme = TestModelEntryModSchemeType.QPSK;
                return;
            }

            symbolRate = m_customActiveChListBsSymbolRate[entryIndex - 1].Value;
            codeNumber = m_customActiveChListBsCodeNumber[entryIndex - 1].Value;
            modScheme = (TestModelEntryModSchemeType)m_customActiveChListBsModScheme[entryIndex - 1].Value;
        }

        /// <summary>
        /// Loads a standard test model's channel table into the base-station list. Entries are
        /// marked with SetActiveChannelMap rather than checked, so the table is taken as it is.
        /// Entries past the new count keep their old values but are no longer read.
        /// </summary>
        private void ExecPresetBs(TestModelConfig3GPPType presetTestModelId)
        {
            int numberOfCh;
            OvsfCodeStruct3gppDownlink[] symbolRcList;
            // Home base station models are looked up in a separate table from the other standard
            // models.
            if (IsHomeBSTestModel(presetTestModelId) == false)
            {
                symbolRcList = TestModelStandardData3gpp.ReferTestModelDownlink(presetTestModelId, out numberOfCh);
            }
            else
            {
                symbolRcList = TestModelStandardData3gpp.ReferTestModelDownlinkHomeBS(presetTestModelId, out numberOfCh);
            }

            //Applies specified parameters to ch entry and changes channel count
            m_numberOfCustomActiveChannelsBs.Value = numberOfCh;
            // The map must be cleared before marking; otherwise slots from the previous list would
            // stay set and block later appends and replaces.
            ResetActiveChannelMap(true);
            for (int entryIndex = 0; entryIndex < numberOfCh; entryIndex++)
            {
                SetActiveChannelMap(symbolRcList[entryIndex].symbolRate, symbolRcList[entryIndex].codeNumber,
                                    true, TestModelEntryIqPhaseType.QPH, true);
                m_customActiveChListBsSymbolRate[entryIndex].Value = symbolRcList[entryIndex].symbolRate;
                m_customActiveChListBsCodeNumber[entryIndex].Value = symbolRcList[entryIndex].codeNumber;
                m_customActiveChListBsModScheme[entryIndex].Value = symbolRcList[entryIndex].modScheme;
            }

            //Signals change in symbolrate, codenumber, modscheme, channel count lists
            if (CustomActiveChListBsPresetEvent != null)
            {
                CustomActiveChListBsPresetEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Mobile-station INIT. It has no modulation check, clears the maps of both phases, and
        /// marks the single entry in the map of its own phase.
        /// </summary>
        private void ExecInitMs(int symbolRate, int codeNumber, TestModelEntryIqPhaseType iqPhase)
        {
            if (!IsValidEntry(symbolRate, codeNumber, false))
            {
                return;
            }

            ResetActiveChannelMap(false);
            SetActiveChannelMap(symbolRate, codeNumber, false, iqPhase, true);

            //Applies specified parameters to ch entry and changes channel count to 1
            m_numberOfCustomActiveChannelsMs.Value = 1;
            m_customActiveChListMsSymbolRate[0].Value = symbolRate;
            m_customActiveChListMsCodeNumber[0].Value = codeNumber;
            m_customActiveChListMsIqPhase[0].Value = iqPhase;

            //Signals change in symbolrate, codenumber, modscheme, channel count lists
            if (CustomActiveChListMsInitEvent != null)
            {
                CustomActiveChListMsInitEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Appends to the mobile-station list with the same order of checks as ExecAppendBs, but
        /// the overlap check looks only at the map of the given phase.
        /// </summary>
        private void ExecAppendMs(int symbolRate, int codeNumber, TestModelEntryIqPhaseType iqPhase)
        {
            int numberOfCh = m_numberOfCustomActiveChannelsMs.Value + 1;
            if (numberOfCh > MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST)
            {
                ShowErrorMessage(ScpiStatusNumber.ScpiDataOutOfRangeError, "");
                return;
            }

            if (!IsValidEntry(symbolRate, codeNumber, false))
            {
                return;
            }

            // A Q-phase entry can reuse a code already taken on I, because each phase has its own
            // map.
            if (!CheckAndSetActiveChannelMap(symbolRate, codeNumber, false, iqPhase))
            {
                return;
            }

            //Applies specified parameters to ch entry and changes channel count to numberOfCh
            m_customActiveChListMsSymbolRate[numberOfCh - 1].Value = symbolRate;
            m_customActiveChListMsCodeNumber[numberOfCh - 1].Value = codeNumber;
            m_customActiveChListMsIqPhase[numberOfCh - 1].Value = iqPhase;
            m_numberOfCustomActiveChannelsMs.Value = numberOfCh;

            //Signals change in symbolrate, codenumber, modscheme, channel count lists
            if (CustomActiveChListMsAppendEvent != null)
            {
                CustomActiveChListMsAppendEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Overwrites one mobile-station entry at a one-based index. The old entry's codes are
        /// released in the map before the new codes are checked.
        /// </summary>
        private void ExecReplaceMs(int entryIndex, int symbolRate, int codeNumber,
                                   TestModelEntryIqPhaseType iqPhase)
        {
            if (!IsValidEntryId(entryIndex, false))
            {
                return;
            }

            if (!IsValidEntry(symbolRate, codeNumber, false))
            {
                return;
            }

            int oldSymbolRate = m_customActiveChListMsSymbolRate[entryIndex - 1].Value;
            int oldCodeNumber = m_customActiveChListMsCodeNumber[entryIndex - 1].Value;
            TestModelEntryIqPhaseType oldIqPhase
                = (TestModelEntryIqPhaseType)m_customActiveChListMsIqPhase[entryIndex - 1].Value;
            SetActiveChannelMap(oldSymbolRate, oldCodeNumber, false, oldIqPhase, false);
            if (!CheckAndSetActiveChannelMap(symbolRate, codeNumber, false, iqPhase))
            {
                SetActiveChannelMap(oldSymbolRate, oldCodeNumber, false, oldIqPhase, true);
                return;
            }

            //Applies specified parameters to ch entry
            m_customActiveChListMsSymbolRate[entryIndex - 1].Value = symbolRate;
            m_customActiveChListMsCodeNumber[entryIndex - 1].Value = codeNumber;
            m_customActiveChListMsIqPhase[entryIndex - 1].Value = iqPhase;

            //Signals change in symbolrate, codenumber, modscheme, channel count lists
            if (CustomActiveChListMsReplaceEvent != null)
            {
                CustomActiveChListMsReplaceEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A dedicated delegate type is needed for the CHANnel? query because the generic Action
        /// types cannot declare out parameters.
        /// </summary>
        private delegate void QueryDelegateChannelBs(int entryIndex, out int symbolRate,
                                                     out int codeNumber,
                                                     out TestModelEntryModSchemeType modScheme);

        /// <summary>
        /// Backs the mobile-station CHANnel? query. An invalid index posts an out-of-range error
        /// and returns 0, 0 and QPH.
        /// </summary>
        public void ExecChannelMs(int entryIndex, out int symbolRate, out int codeNumber,
                                  out TestModelEntryIqPhaseType iqPhase)
        {
            if (!IsValidEntryId(entryIndex, false))
            {
                symbolRate = 0;
                codeNumber = 0;
                iqPhase = TestModelEntryIqPhaseType.QPH;
                return;
            }

            symbolRate = m_customActiveChListMsSymbolRate[entryIndex - 1].Value;
            codeNumber = m_customActiveChListMsCodeNumber[entryIndex - 1].Value;
            iqPhase = (TestModelEntryIqPhaseType)m_customActiveChListMsIqPhase[entryIndex - 1].Value;
        }

        private delegate void QueryDelegateChannelMs(int entryIndex, out int symbolRate,
                                                     out int codeNumber,
                                                     out TestModelEntryIqPhaseType modScheme);

        //BS
        public TestModelIdOf3gpp GetSymbolBoundary(bool isBase)
        {
            TestModelIdOf3gpp testModelIdIndex;
            // The setting is read before the isBase test, so Initialize must already have run even
            // when the caller asks about the mobile station.
            TestModelWcdmaBsType symbolBoundaryBtsType = (TestModelWcdmaBsType)m_symbolBoundaryBs.Value;
            if (isBase == false)
            {
                return TestModelIdOf3gpp.APPLICATIONTM11;
            }
            if ((symbolBoundaryBtsType == TestModelWcdmaBsType.Auto) ||
                (symbolBoundaryBtsType == TestModelWcdmaBsType.Custom))
            {
                testModelIdIndex = TestModelIdOf3gpp.APPLICATIONTM11;
            }
            else if ((symbolBoundaryBtsType == TestModelWcdmaBsType.TM1w16Dpch)
                    || (symbolBoundaryBtsType == TestModelWcdmaBsType.TM1w16DpchwSccpch))
            {
                testModelIdIndex = TestModelIdOf3gpp.TM1w16Dpch;
            }
            else if ((symbolBoundaryBtsType == TestModelWcdmaBsType.TM1w32Dpch)
                    || (symbolBoundaryBtsType == TestModelWcdmaBsType.TM1w32DpchwSccpch))
            {
                testModelIdIndex = TestModelIdOf3gpp.TM1w32Dpch;
            }
            else if ((symbolBoundaryBtsType == TestModelWcdmaBsType.TM1w64Dpch)
                    || (symbolBoundaryBtsType == TestModelWcdmaBsType.TM1w64DpchwSccpch))
            {
                testModelIdIndex = TestModelIdOf3gpp.TM1w64Dpch;
            }
            else if ((symbolBoundaryBtsType == TestModelWcdmaBsType.TM2)
                    || (symbolBoundaryBtsType == TestModelWcdmaBsType.TM2wSccpch))
            {
                testModelIdIndex = TestModelIdOf3gpp.TM2;
            }                
            else if ((symbolBoundaryBtsType == TestModelWcdmaBsType.TM3w16Dpch)
                    || (symbolBoundaryBtsType == TestModelWcdmaBsType.TM3w16DpchwSccpch))
            {
                testModelIdIndex = TestModelIdOf3gpp.TM3w16Dpch;
            }
            else if ((symbolBoundaryBtsType == TestModelWcdmaBsType.TM3w32Dpch)
                    || (symbolBoundaryBtsType == TestModelWcdmaBsType.TM3w32DpchwSccpch))
            {
                testModelIdIndex = TestModelIdOf3gpp.TM3w32Dpch;
            }
            else if (symbolBoundaryBtsType == TestModelWcdmaBsType.TM4)
            {
                testModelIdIndex = TestModelIdOf3gpp.TM4;
            }
            else if (symbolBoundaryBtsType == TestModelWcdmaBsType.TM4wCpich)
            {
                testModelIdIndex = TestModelIdOf3gpp.TM4wCpich;
            }
            else if (symbolBoundaryBtsType == TestModelWcdmaBsType.TM5Hspdsch2)
            {
                testModelIdIndex = TestModelIdOf3gpp.TM5Hspdsch2;
            }
            else if (symbolBoundaryBtsType == TestModelWcdmaBsType.TM5Hspdsch4)
            {
                testModelIdIndex = TestModelIdOf3gpp.TM5Hspdsch4;
            }
            else if (symbolBoundaryBtsType == TestModelWcdmaBsType.TM5Hspdsch8)
            {
                testModelIdIndex = TestModelIdOf3gpp.TM5Hspdsch8;
            }
            else if (symbolBoundaryBtsType == TestModelWcdmaBsType.TM6Hspdsch8)
            {
                testModelIdIndex = TestModelIdOf3gpp.TM6Hspdsch8;
            }
            else if (symbolBoundaryBtsType == TestModelWcdmaBsType.TM1w4DpchwSccpch)
            {
                testModelIdIndex = TestModelIdOf3gpp.TM1w4DpchwSccpch;
            }
            else if (symbolBoundaryBtsType == TestModelWcdmaBsType.TM1w8DpchwSccpch)
            {
                testModelIdIndex = TestModelIdOf3gpp.TM1w8DpchwSccpch;
            }
            else if (symbolBoundaryBtsType == TestModelWcdmaBsType.TM3w4DpchwSccpch)
            {
                testModelIdIndex = TestModelIdOf3gpp.TM3w4DpchwSccpch;
            }
            else if (symbolBoundaryBtsType == TestModelWcdmaBsType.TM3w8DpchwSccpch)
            {
                testModelIdIndex = TestModelIdOf3gpp.TM3w8DpchwSccpch;
            }
            else if (symbolBoundaryBtsType == TestModelWcdmaBsType.TM5Dpch4)
            {
                testModelIdIndex = TestModelIdOf3gpp.TM5Dpch4;
            }
            else if (symbolBoundaryBtsType == TestModelWcdmaBsType.TM6Dpch4)
            {
                testModelIdIndex = TestModelIdOf3gpp.TM6Dpch4;
            }
            else
            {
                testModelIdIndex = TestModelIdOf3gpp.APPLICATIONTM11;
            }
            
            return testModelIdIndex;
        }

        /// <summary>
        /// Returns the shared vector with 1 at the slot of every channel in a standard base-station
        /// model and 0 elsewhere. The slot is GetLevelOffset(rate, minCodeLevel) + code. Auto and
        /// Custom have no standard table and return the cleared vector.
        /// </summary>
        public float[] GetStandardActiveFlagUserEntryV(TestModelWcdmaBsType symbolBoundary,
                                                        int minCodeLevel)
        {
            //Reset arrays
            for (int codeSlotId = 0; codeSlotId < OVSF_VECTOR_SPACE_SIZE; codeSlotId++)
            {
                m_activeFlagUserEntryV[codeSlotId] = 0;
            }
            if (symbolBoundary == TestModelWcdmaBsType.Auto ||
                symbolBoundary == TestModelWcdmaBsType.Custom)
            {
                return m_activeFlagUserEntryV;
            }

            int channelCount;
            OvsfCodeStruct3gppDownlink[] symbolRcList;
            // The boundary is converted to the preset enum so that the same channel tables as
            // PRESet are used.
            TestModelConfig3GPPType testModelId = GetStandardTestModelId(symbolBoundary);

            if (IsHomeBSTestModel(testModelId) == false)
            {
                symbolRcList = TestModelStandardData3gpp.ReferTestModelDownlink(
                testModelId, out channelCount);
            }
            else
            {
                symbolRcList = TestModelStandardData3gpp.ReferTestModelDownlinkHomeBS(
                testModelId, out channelCount);
            }

            // Example with minCodeLevel 2: a 30000 channel is at level 7, so its offset is 4 + 8 +
            // 16 + 32 + 64 = 124. With code 5 it sets slot 129.
            for (int channelCounter = 0; channelCounter < channelCount; channelCounter++)
            {
                int codeSlotId = GetLevelOffset(symbolRcList[channelCounter].symbolRate, minCodeLevel)
                                    + symbolRcList[channelCounter].codeNumber;
                m_activeFlagUserEntryV[codeSlotId] = 1;
            }
            return m_activeFlagUserEntryV;
        }
        public float[] GetCustomActiveFlagUserEntryV(bool isBase, int minCodeLevel)
        {
            //Reset arrays
            for (int codeSlotId = 0; codeSlotId < OVSF_VECTOR_SPACE_SIZE; codeSlotId++)
            {
                m_activeFlagUserEntryV[codeSlotId] = 0;
            }
            if (isBase == true)
            {
                //SetValue to array from setting
                int numberOfCh = m_numberOfCustomActiveChannelsBs.Value;
                for (int channelCounter = 0; channelCounter < numberOfCh; channelCounter++)
                {
                    int symbolRate = m_customActiveChListBsSymbolRate[channelCounter].Value;
                    int codeNumber = m_customActiveChListBsCodeNumber[channelCounter].Value;
                    int codeSlotId = GetLevelOffset(symbolRate, minCodeLevel) + codeNumber;
                    m_activeFlagUserEntryV[codeSlotId] = 1;
                }
            }
            else
            {
                //SetValue to array from setting
                int numberOfCh = m_numberOfCustomActiveChannelsMs.Value;
                for (int channelCounter = 0; channelCounter < numberOfCh; channelCounter++)
                {
                    int symbolRate = m_customActiveChListMsSymbolRate[channelCounter].Value;
                    int codeNumber = m_customActiveChListMsCodeNumber[channelCounter].Value;
                    TestModelEntryIqPhaseType tmeIqPhase
                        = (TestModelEntryIqPhaseType)m_customActiveChListMsIqPhase[channelCounter].Value;
                    // Example with minCodeLevel 1: a 15000 entry (level 8) with code 3 on the Q
                    // phase has offset 2 + 4 + ... + 128 = 254. Doubled that is 508, and adding 2
                    // × 3 + 1 gives slot 515.
                    int iqValue = (tmeIqPhase == TestModelEntryIqPhaseType.IPH) ? 0 : 1;
                    int codeSlotIdBy2 = 2 * GetLevelOffset(symbolRate, minCodeLevel);
                    int codeSlotIdBy2plusOne = codeSlotIdBy2 + 2 * codeNumber + iqValue;
                    m_activeFlagUserEntryV[codeSlotIdBy2plusOne] = 1;
                }
            }
            return m_activeFlagUserEntryV;
        }

        /// <summary>
        /// Fills the shared vector with the mod format of every channel in a standard base-station
        /// model, downgraded to what the HSDPA switches allow. Other slots hold 0. Each float holds
        /// the integer value of a NextBopModFormatType, and both switches are fetched before the
        /// Auto/Custom early return.
        /// </summary>
        public float[] GetStandardModFormatUserEntryV(TestModelWcdmaBsType symbolBoundary,
                                                      int minCodeLevel)
        {
            //Get if HSPA Plus is On
            IBooleanParameter hsdpaEnable = m_data.SafeGet<IBooleanParameter>("Hsdpa Enable");
            IBooleanParameter hspaPlusEnable = m_data.SafeGet<IBooleanParameter>("Hspa Plus Enable");

            for (int codeSlotId = 0; codeSlotId < OVSF_VECTOR_SPACE_SIZE; codeSlotId++)
            {
                m_modFormatUserEntryV[codeSlotId] = 0;
            }
            if (symbolBoundary == TestModelWcdmaBsType.Auto ||
                symbolBoundary == TestModelWcdmaBsType.Custom)
            {
                return m_modFormatUserEntryV;
            }

            int channelCount;
            OvsfCodeStruct3gppDownlink[] symbolRcList;
            TestModelConfig3GPPType testModelId = GetStandardTestModelId(symbolBoundary);

            if (IsHomeBSTestModel(testModelId) == false)
            {
                symbolRcList = TestModelStandardData3gpp.ReferTestModelDownlink(
                testModelId, out channelCount);
            }
            else
            {
                symbolRcList = TestModelStandardData3gpp.ReferTestModelDownlinkHomeBS(
                testModelId, out channelCount);
            }

            for (int channelCounter = 0; channelCounter < channelCount; channelCounter++)
            {
                int codeSlotId = GetLevelOffset(symbolRcList[channelCounter].symbolRate, minCodeLevel)
                                    + symbolRcList[channelCounter].codeNumber;
                TestModelEntryModSchemeType modSchemeId = symbolRcList[channelCounter].modScheme;

                //If HSPA is OFF Set QPSK
                if (hsdpaEnable.Value == false)
                {
                    modSchemeId = TestModelEntryModSchemeType.QPSK;
                }
                //If HSPA+ is OFF Set 16 QAM
                else if (hspaPlusEnable.Value == false)
                {
                    if (modSchemeId == TestModelEntryModSchemeType.QAM64)
                    {
                        modSchemeId = TestModelEntryModSchemeType.QAM16;
                    }
                }
                NextBopModFormatType modFormatType = GetNextBopModFormat(modSchemeId);
                m_modFormatUserEntryV[codeSlotId] = (int)modFormatType;
            }
            return m_modFormatUserEntryV;
        }
        /// <summary>
        /// Reads one slot from the mod-format buffer filled by the last Get*ModFormatUserEntryV
        /// call. It computes nothing itself, so minCodeLevel must match the value used for that
        /// fill.
        /// </summary>
        public NextBopModFormatType GetStandardModFormatUserEntry(int minCodeLevel,
                                                                  int symbolRate, int codeNumber)
        {
            int codeSlotId = GetLevelOffset(symbolRate, minCodeLevel) + codeNumber;
            return (NextBopModFormatType)((int)m_modFormatUserEntryV[codeSlotId]);
        }
        /// <summary>
        /// For the mobile station this returns a new empty array and leaves the shared buffer
        /// untouched. A later GetStandardModFormatUserEntry therefore still reads older
        /// base-station data.
        /// </summary>
        public float[] GetCustomModFormatUserEntryV(bool isBase, int minCodeLevel)
        {
            //Get if HSPA Plus is On
            IBooleanParameter hsdpaEnable = m_data.SafeGet<IBooleanParameter>("Hsdpa Enable");
            IBooleanParameter hspaPlusEnable = m_data.SafeGet<IBooleanParameter>("Hspa Plus Enable");

            if (isBase == false)
            {
                // This member parameter is undefined for MS
                return new float[]{};
            }
            for (int codeSlotId = 0; codeSlotId < OVSF_VECTOR_SPACE_SIZE; codeSlotId++)
            {
                m_modFormatUserEntryV[codeSlotId] = 0;
            }

            //SetValue to array from setting
            int numberOfCh = m_numberOfCustomActiveChannelsBs.Value;
            for (int channelCounter = 0; channelCounter < numberOfCh; channelCounter++)
            {
                int symbolRate = m_customActiveChListBsSymbolRate[channelCounter].Value;
                int codeNumber = m_customActiveChListBsCodeNumber[channelCounter].Value;
                TestModelEntryModSchemeType tmeModScheme = (TestModelEntryModSchemeType)m_customActiveChListBsModScheme[channelCounter].Value;

                //If HSPA is OFF Set QPSK
                if (hsdpaEnable.Value == false)
                {
                    tmeModScheme = TestModelEntryModSchemeType.QPSK;
                }
                //If HSPA+ is OFF Set 16 QAM
                else if (hspaPlusEnable.Value == false)
                {
                    if (tmeModScheme == TestModelEntryModSchemeType.QAM64)
                    {
                        tmeModScheme = TestModelEntryModSchemeType.QAM16;
                    }
                }

                // The slot uses the one-slot-per-code base-station layout, the same one
                // GetCustomActiveFlagUserEntryV uses for isBase true.
                int codeSlotId = GetLevelOffset(symbolRate, minCodeLevel) + codeNumber;
                NextBopModFormatType modFormatType = GetNextBopModFormat(tmeModScheme);
                m_modFormatUserEntryV[codeSlotId] = (int)modFormatType;
            }
            return m_modFormatUserEntryV;
        }

        /// <summary>
        /// A one-based index must lie in 1..count of the chosen list. For example, with 3 entries
        /// the indexes 0 and 4 are refused with an out-of-range error.
        /// </summary>
        private bool IsValidEntryId(int entryId, bool isBase)
        {
            bool isValidEntryId = true;
            int numberOfCh;
            if (isBase)
            {
                numberOfCh = m_numberOfCustomActiveChannelsBs.Value;
            }
            else
            {
                numberOfCh = m_numberOfCustomActiveChannelsMs.Value;
            }
            if (entryId > numberOfCh || entryId < 1)
            {
                ShowErrorMessage(ScpiStatusNumber.ScpiDataOutOfRangeError, "");
                isValidEntryId = false;
            }
            return isValidEntryId;
        }

        /// <summary>
        /// Base-station check: modulation first, then rate and code. A missing or non-Boolean
        /// "Hsdpa Enable" entry counts as off, and then anything other than QPSK is refused with a
        /// settings-conflict error.
        /// </summary>
        private bool IsValidEntry(int symbolRate, int codeNumber, bool isBase,
                                  TestModelEntryModSchemeType modScheme)
        {
            IBooleanParameter hsdpaParam = m_data["Hsdpa Enable"] as IBooleanParameter;
            bool isHsdpa = (hsdpaParam != null && hsdpaParam.Value);

            if ((!isHsdpa && modScheme != TestModelEntryModSchemeType.QPSK))
            {
                ShowErrorMessage(ScpiStatusNumber.SettingsConflictError, "");
                return false;
            }

            return IsValidEntry(symbolRate, codeNumber, isBase);
        }

        /// <summary>
        /// The rate must lie within the direction's limits, and the code must be below the rate's
        /// spreading factor. Both failures post a single out-of-range error. For example, BS 30000
        /// has spreading factor 128, so code 127 passes and code 128 fails; MS 7500 fails for being
        /// below 15000.
        /// </summary>
        private bool IsValidEntry(int symbolRate, int codeNumber, bool isBase)
        {
            bool isValidEntry = true;
            int maxSymbolRate;
            int minSymbolRate;
            if (isBase)
            {
                maxSymbolRate = MAX_SYMBOL_RATE_BS;
                minSymbolRate = MIN_SYMBOL_RATE_BS;
            }
            else
            {
                maxSymbolRate = MAX_SYMBOL_RATE_MS;
                minSymbolRate = MIN_SYMBOL_RATE_MS;
            }
            if (symbolRate < minSymbolRate || symbolRate > maxSymbolRate)
            {
                isValidEntry = false;
            }

            // The spreading factor is looked up even when the rate has already failed. Either
            // failure leaves the result false.
            int spreadingFactor = GetSpreadingFactorBySymbolRate(symbolRate);
            if (codeNumber > spreadingFactor-1)
            {
                isValidEntry = false;
            }
            if (isValidEntry == false)
            {
                ShowErrorMessage(ScpiStatusNumber.ScpiDataOutOfRangeError, "");
                isValidEntry = false;
            }
            return isValidEntry;
        }

        /// <summary>
        /// The spreading factor halves as the rate doubles: 7500→512, 15000→256, and so on down to
        /// 1920000→2. Rates not listed get 512.
        /// </summary>
        private int GetSpreadingFactorBySymbolRate(int symbolRate)
        {
            int spreadingFactor;
            switch (symbolRate)
            {
                case MIN_SYMBOL_RATE_BS:
                    spreadingFactor = MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST;
                    break;
                case MIN_SYMBOL_RATE_MS:
                    spreadingFactor = 256;
                    break;
                case 30000:
                    spreadingFactor = 128;
                    break;
                case 60000:
                    spreadingFactor = 64;
                    break;
                case 120000:
                    spreadingFactor = 32;
                    break;
                case 240000:
                    spreadingFactor = 16;
                    break;
                case 480000:
                    spreadingFactor = 8;
                    break;
                case MAX_SYMBOL_RATE_BS:
                    spreadingFactor = 4;
                    break;
                case MAX_SYMBOL_RATE_MS:
                    spreadingFactor = 2;
                    break;
                default:
                    spreadingFactor = MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST;
                    break;
            }
            return spreadingFactor;
        }

        /// <summary>
        /// Spreading factor at a code level, 2 to the power level. For example, level 7 gives 128.
        /// </summary>
        private int GetSpreadingFactor(int codeLevel)
        {
            return 1 << codeLevel;
        }

        /// <summary>
        /// The code level is log2 of the spreading factor, from 7500→9 down to 1920000→1. Rates not
        /// listed get 8.
        /// </summary>
        private int GetCodeLevel(int symbolRate)
        {
            int codeLevel;
            switch (symbolRate)
            {
                case MIN_SYMBOL_RATE_BS:
                    codeLevel = 9;
                    break;
                case MIN_SYMBOL_RATE_MS:
                    codeLevel = 8;
                    break;
                case 30000:
                    codeLevel = 7;
                    break;
                case 60000:
                    codeLevel = 6;
                    break;
                case 120000:
                    codeLevel = 5;
                    break;
                case 240000:
                    codeLevel = 4;
                    break;
                case 480000:
                    codeLevel = 3;
                    break;
                case MAX_SYMBOL_RATE_BS:
                    codeLevel = 2;
                    break;
                case MAX_SYMBOL_RATE_MS:
                    codeLevel = 1;
                    break;
                default:
                    codeLevel = 8;
                    break;
            }
            return codeLevel;
        }

        /// <summary>
        /// Number of slots a code covers in the 512-slot maps, which is 512 divided by the
        /// spreading factor. For example, 7500→1, 30000→4 and 1920000→256; rates not listed get 1.
        /// </summary>
        private int GetSymbolWidth(int symbolRate)
        {
            int codeLevel;
            switch (symbolRate)
            {
                case MIN_SYMBOL_RATE_BS:
                    codeLevel = 1;
                    break;
                case MIN_SYMBOL_RATE_MS:
                    codeLevel = 2;
                    break;
                case 30000:
                    codeLevel = 4;
                    break;
                case 60000:
                    codeLevel = 8;
                    break;
                case 120000:
                    codeLevel = 16;
                    break;
                case 240000:
                    codeLevel = 32;
                    break;
                case 480000:
                    codeLevel = 64;
                    break;
                case MAX_SYMBOL_RATE_BS:
                    codeLevel = 128;
                    break;
                case MAX_SYMBOL_RATE_MS:
                    codeLevel = 256;
                    break;
                default:
                    codeLevel = 1;
                    break;
            }
            return codeLevel;
        }

        /// <summary>
        /// Start of a code level's block in the flattened vector. Blocks are laid out from
        /// minCodeLevel upward, each 2^level long, so the offset is the sum of 2^l for l from
        /// minCodeLevel to level − 1. For example, minCodeLevel 2 and level 4 give 4 + 8 = 12. A
        /// level at or below minCodeLevel gives 0.
        /// </summary>
        private int GetLevelOffset(int symbolRate, int minCodeLevel)
        {
            int offset = 0;
            int codeLevel = GetCodeLevel(symbolRate);

            if (codeLevel == minCodeLevel)
            {
                offset = 0;
            }
            else
            {
                int spreadingFactor = 0;
                for (int tempLevel = minCodeLevel; tempLevel < codeLevel; tempLevel++)
                {
                    spreadingFactor = GetSpreadingFactor(tempLevel);
                    offset = offset + spreadingFactor;
                }
            }

            return offset;
        }

        /// <summary>
        /// Clears either the base-station map or both mobile-station phase maps; the other
        /// direction is left as it is.
        /// </summary>
        private void ResetActiveChannelMap(bool isBase)
        {
            //Reset BS count
            if (isBase)
            {
                for (int i = 0; i < MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST; i++)
                {
                    m_activeChannelMapDownlink[i] = false;
                }
                return;
            }
            //Reset MS count
            for (int i = 0; i < MAX_NUM_OF_CUSTOM_ACTIVE_CH_LIST; i++)
            {
                m_activeChannelMapUplinkIPhase[i] = false;
                m_activeChannelMapUplinkQPhase[i] = false;
            }
            return;
        }

        /// <summary>
        /// Sets or clears a code's slot range without checking for overlap. It is used by INIT and
        /// PRESet, to release a replaced entry, and to restore that entry after a refused replace.
        /// For example, 60000 code 2 covers slots 16..23.
        /// </summary>
        private void SetActiveChannelMap(int symbolRate, int codeNumber, bool isBase,
                                         TestModelEntryIqPhaseType iqPhase, bool isActive)
        {
            int symbolWidth = GetSymbolWidth(symbolRate);
            int codeBase = codeNumber * symbolWidth;
            for (int widthCount = 0; widthCount < symbolWidth; widthCount++)
            {
                if (isBase)
                {
                    m_activeChannelMapDownlink[codeBase + widthCount] = isActive;
                }
                else if (iqPhase == TestModelEntryIqPhaseType.IPH)
                {
                    m_activeChannelMapUplinkIPhase[codeBase + widthCount] = isActive;
                }
                else
                {
                    m_activeChannelMapUplinkQPhase[codeBase + widthCount] = isActive;
                }
            }
        }

        /// <summary>
        /// Posts to the instrument's message service. Without a service the error is dropped, and
        /// callers still return false.
        /// </summary>
        private void ShowErrorMessage(Enum errorNumber, string errorMessage)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (null != messageService)
            {
                messageService.PostErrorMsg(errorNumber, errorMessage);
            }
        }

        /// <summary>
        /// Maintains an active channel map for checking codes and setting status
        /// </summary>
        private bool CheckAndSetActiveChannelMap(int symbolRate, int codeNumber, bool isBase, TestModelEntryIqPhaseType iqPhase)
        {
            // Validated codes stay within the 512 slots. The highest code, SF − 1, starts at (SF −
            // 1) × 512/SF and ends at slot 511.
            int symbolWidth = GetSymbolWidth(symbolRate);
            int codeBase = codeNumber * symbolWidth;

            //Check for invalid overlap
            bool isValid = true;
            // Every slot is checked before any is set, so a refused code leaves the map unchanged.
            // For example, with 30000 code 1 (slots 4..7) marked, 60000 code 0 (slots 0..7) is
            // refused, while 60000 code 1 (slots 8..15) is accepted.
            if (isBase == true)
            {
                for (int widthCount = 0; widthCount < symbolWidth; widthCount++)
                {
                    if (m_activeChannelMapDownlink[codeBase + widthCount] == true)
                    {
                        isValid = false;
                    }
                }
            }
            else if (iqPhase == TestModelEntryIqPhaseType.IPH)
            {
                for (int widthCount = 0; widthCount < symbolWidth; widthCount++)
                {
                    if (m_activeChannelMapUplinkIPhase[codeBase + widthCount] == true)
                    {
                        isValid = false;
                    }
                }
            }
            else
            {
                for (int widthCount = 0; widthCount < symbolWidth; widthCount++)
                {
                    if (m_activeChannelMapUplinkQPhase[codeBase + widthCount] == true)
                    {
                        isValid = false;
                    }
                }
            }
            if (isValid == false)
            {
                ShowErrorMessage(ScpiStatusNumber.SettingsConflictError, "");
                return false;
            }
            
            //Set map
            if (isBase == true)
            {
                for (int widthCount = 0; widthCount < symbolWidth; widthCount++)
                {
                    m_activeChannelMapDownlink[codeBase + widthCount] = true;
                }
            }
            else if (iqPhase == TestModelEntryIqPhaseType.IPH)
            {
                for (int widthCount = 0; widthCount < symbolWidth; widthCount++)
                {
                    m_activeChannelMapUplinkIPhase[codeBase + widthCount] = true;
                }
            }
            else
            {
                for (int widthCount = 0; widthCount < symbolWidth; widthCount++)
                {
                    m_activeChannelMapUplinkQPhase[codeBase + widthCount] = true;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Each modulation maps to the format that includes it and the lower orders. Any other
        /// value falls back to BPSK_QPSK.
        /// </summary>
        private NextBopModFormatType GetNextBopModFormat(TestModelEntryModSchemeType modScheme)
        {
            if (modScheme == TestModelEntryModSchemeType.QPSK)
            {
                return NextBopModFormatType.BPSK_QPSK;
            }
            else if (modScheme == TestModelEntryModSchemeType.QAM16)
            {
                return NextBopModFormatType.QPSK_16QAM;
            }
            else if (modScheme == TestModelEntryModSchemeType.QAM64)
            {
                return NextBopModFormatType.QPSK_16QAM_64QAM;
            }
            else
            {
                return NextBopModFormatType.BPSK_QPSK;
            }
        }
        /// <summary>
        /// Inverse of GetNextBopModFormat. Any other format falls back to QPSK.
        /// </summary>
        private TestModelEntryModSchemeType GetModSchemeType(NextBopModFormatType modFormatType)
        {
            if (modFormatType == NextBopModFormatType.BPSK_QPSK)
            {
                return TestModelEntryModSchemeType.QPSK;
            }
            else if (modFormatType == NextBopModFormatType.QPSK_16QAM)
            {
                return TestModelEntryModSchemeType.QAM16;
            }
            else if (modFormatType == NextBopModFormatType.QPSK_16QAM_64QAM)
            {
                return TestModelEntryModSchemeType.QAM64;
            }
            else
            {
                return TestModelEntryModSchemeType.QPSK;
            }
        }

        /// <summary>
        /// One-to-one mapping from the boundary enum to the preset enum. Auto, Custom and anything
        /// unlisted give TM1w16Dpch; the getters avoid that case by returning early for Auto and
        /// Custom.
        /// </summary>
        private TestModelConfig3GPPType GetStandardTestModelId(TestModelWcdmaBsType symbolBoundary)
        {
            switch (symbolBoundary)
            {
                case TestModelWcdmaBsType.TM1w16Dpch:
                    return TestModelConfig3GPPType.TM1w16Dpch;
                case TestModelWcdmaBsType.TM1w16DpchwSccpch:
                    return TestModelConfig3GPPType.TM1w16DpchwSccpch;
                case TestModelWcdmaBsType.TM1w32Dpch:
                    return TestModelConfig3GPPType.TM1w32Dpch;
                case TestModelWcdmaBsType.TM1w32DpchwSccpch:
                    return TestModelConfig3GPPType.TM1w32DpchwSccpch;
                case TestModelWcdmaBsType.TM1w64Dpch:
                    return TestModelConfig3GPPType.TM1w64Dpch;
                case TestModelWcdmaBsType.TM1w64DpchwSccpch:
                    return TestModelConfig3GPPType.TM1w64DpchwSccpch;
                case TestModelWcdmaBsType.TM1w4DpchwSccpch:
                    return TestModelConfig3GPPType.TM1w4DpchwSccpch;
                case TestModelWcdmaBsType.TM1w8DpchwSccpch:
                    return TestModelConfig3GPPType.TM1w8DpchwSccpch;
                case TestModelWcdmaBsType.TM2:
                    return TestModelConfig3GPPType.TM2;
                case TestModelWcdmaBsType.TM2wSccpch:
                    return TestModelConfig3GPPType.TM2wSccpch;
                case TestModelWcdmaBsType.TM3w16Dpch:
                    return TestModelConfig3GPPType.TM3w16Dpch;
                case TestModelWcdmaBsType.TM3w16DpchwSccpch:
                    return TestModelConfig3GPPType.TM3w16DpchwSccpch;
                case TestModelWcdmaBsType.TM3w32Dpch:
                    return TestModelConfig3GPPType.TM3w32Dpch;
                case TestModelWcdmaBsType.TM3w32DpchwSccpch:
                    return TestModelConfig3GPPType.TM3w32DpchwSccpch;
                case TestModelWcdmaBsType.TM3w4DpchwSccpch:
                    return TestModelConfig3GPPType.TM3w4DpchwSccpch;
                case TestModelWcdmaBsType.TM3w8DpchwSccpch:
                    return TestModelConfig3GPPType.TM3w8DpchwSccpch;
                case TestModelWcdmaBsType.TM4:
                    return TestModelConfig3GPPType.TM4;
                case TestModelWcdmaBsType.TM4wCpich:
                    return TestModelConfig3GPPType.TM4wCpich;
                case TestModelWcdmaBsType.TM5Hspdsch2:
                    return TestModelConfig3GPPType.TM5Hspdsch2;
                case TestModelWcdmaBsType.TM5Hspdsch4:
                    return TestModelConfig3GPPType.TM5Hspdsch4;
                case TestModelWcdmaBsType.TM5Hspdsch8:
                    return TestModelConfig3GPPType.TM5Hspdsch8;
                case TestModelWcdmaBsType.TM5Dpch4:
                    return TestModelConfig3GPPType.TM5Dpch4;
                case TestModelWcdmaBsType.TM6Hspdsch8:
                    return TestModelConfig3GPPType.TM6Hspdsch8;
                case TestModelWcdmaBsType.TM6Dpch4:
                    return TestModelConfig3GPPType.TM6Dpch4;
                default:
                    return TestModelConfig3GPPType.TM1w16Dpch;
            }
        }

        /// <summary>
        /// True for the six models served by the separate home base station table in PRESet and in
        /// the standard getters.
        /// </summary>
        public bool IsHomeBSTestModel(TestModelConfig3GPPType testModelType)
        {
            if (testModelType == TestModelConfig3GPPType.TM1w4DpchwSccpch ||
                testModelType == TestModelConfig3GPPType.TM1w8DpchwSccpch ||
                testModelType == TestModelConfig3GPPType.TM3w4DpchwSccpch ||
                testModelType == TestModelConfig3GPPType.TM3w8DpchwSccpch ||
                testModelType == TestModelConfig3GPPType.TM5Dpch4 ||
                testModelType == TestModelConfig3GPPType.TM6Dpch4)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Measurement name inserted into the SCPI paths registered by Initialize;
        /// AddScpi(ScpiTree) also uses it as the node name.
        /// </summary>
        string m_measName;

        ScpiExtender m_scpiExtender;
        /// <summary>
        /// Looked up by name for "Hsdpa Enable" and "Hspa Plus Enable" whenever modulation is
        /// validated or mod formats are built.
        /// </summary>
        IDataDictionary m_data;

        /// <summary>
        /// Created by Initialize; every handler and getter dereferences these, so they must not be
        /// used before Initialize runs.
        /// </summary>
        IEnumParameter m_symbolBoundaryBs;
        IIntParameterArray m_customActiveChListBsSymbolRate;
        IIntParameterArray m_customActiveChListBsCodeNumber;
        IEnumParameterArray m_customActiveChListBsModScheme;
        IIntParameter m_numberOfCustomActiveChannelsBs;

        IEnumParameter m_symbolBoundaryMs;
        IIntParameterArray m_customActiveChListMsSymbolRate;
        IIntParameterArray m_customActiveChListMsCodeNumber;
        IEnumParameterArray m_customActiveChListMsIqPhase;
        IIntParameter m_numberOfCustomActiveChannelsMs;
    }
}
