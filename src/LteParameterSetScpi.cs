/*
 * Registers the SCPI commands for LTE parameter sets and binds each one to a per-node data
 * dictionary and a per-node user mapping. Call the constructor first, then Initialize, then
 * CreateCommandList, then AddScpi. The constructor reads flags from the SCPI root. Initialize
 * looks up one dictionary and one LteCevmUserMapping for each node. CreateCommandList builds one
 * SAM table per node, fills the shared m_CommandList through AddLteCommands, and hands the tables
 * to the subclass. AddScpi then adds the accumulated m_CommandList to a ScpiTree. The IsTdd, IsAdv
 * and IsCevm flags decide which of the optional commands get registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.AppCommon;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Adds LTE parameters to the application dictionary and enables access to the set parameter commands.
    /// </summary>
    public abstract class LteParameterSetScpi : ParameterSetScpiBase
    {
        /// <summary>
        /// Holds ten entries, one per subframe index 0 to 9, chosen by duplex mode in the
        /// constructor. They become the default enable states of the MBSFN and PMCH per-subframe
        /// parameters in AddLteSpecifcCommands.
        /// </summary>
        private bool[] m_IsMbsfnSubframe;

        /// <summary>
        /// Keyed by mnemonic and shared by every registration helper below, so it holds commands
        /// for all nodes at once. It starts empty and is filled only by CreateCommandList.
        /// </summary>
        private SortedList<string, ParameterSetScpiBase.IScpiData> m_CommandList;
        /// <summary>
        /// Prefix for every mnemonic built here. Its content also decides IsAdv and IsCevm.
        /// </summary>
        private string m_ScpiRoot;

        /// <summary>
        /// Returns the application-dictionary key of the parameter set for a 0-based node index.
        /// Initialize calls it for each index from 0 to NodeCount - 1.
        /// </summary>
        protected abstract string GetParamSetKey(int index);
        /// <summary>
        /// Receives the per-node SAM tables, one SortedList per node, after all commands have been
        /// added to them.
        /// </summary>
        protected abstract void RecordScpiCommandList(SortedList[] scpiCommandList);

        /// <summary>
        /// Creates a new LteParameterSetScpi object.
        /// </summary>
        /// <param name="manager">The SAM manager.</param>
        /// <param name="isTdd">Is Duplex mode TDD?</param>
        /// <param name="scpiRoot">The base string for all LTE SCPI commands. E.g. ":MEASure:DEMod:LTE"</param>
        /// <param name="minNodeIndex">Minimum node index for the nodes this class will manage</param>
        /// <param name="maxNodeIndex">Maximum node index for the nodes this class will manage</param>
        public LteParameterSetScpi(SAMManager manager, bool isTdd, string scpiRoot, int minNodeIndex, int maxNodeIndex)
            : base(manager, minNodeIndex, maxNodeIndex)
        {
            // IsTdd selects which subframe table is used below and whether the TDD-only FINDex
            // command is registered.
            IsTdd = isTdd;
            m_ScpiRoot = scpiRoot;

            // LTE-Advanced is being measured depending on whether scipiRoot contains the string CCARrier
            // If measuring LTE-Advanced set IsAdv to true
            if (m_ScpiRoot.Contains("CCARrier"))
            {
                // string.Contains is an ordinal, case-sensitive test, so only the exact text
                // CCARrier sets IsAdv. A root containing both CCARrier and CEVM sets IsAdv and
                // IsCevm true.
                IsAdv = true;

                // LTE-Advanced CEVM is being measured depending on whether scipiRoot contains the string CEVM
                // If measuring LTE-Advanced CEVM set IsCevm to true
                if (m_ScpiRoot.Contains("CEVM"))
                {
                    IsCevm = true;
                }
                else
                {
                    IsCevm = false;
                }
            }
            else
            {
                // IsCevm is not assigned on this path, so it keeps its default of false. IsCevm
                // can therefore be true only when IsAdv is also true.
                IsAdv = false;
            }

            // In the TDD table subframes 3, 4, 7, 8 and 9 are true. In the FDD table subframes 1,
            // 2, 3, 6, 7 and 8 are true. In both tables subframe 0 is false.
            if (IsTdd)
            {
                // Subframe 1 is not an MBSFN special subframe in TDD
                m_IsMbsfnSubframe = new bool[] { false, false, false, true, true,
                    false, false, true, true, true
                };
            }
            else
            {
                // Subframe 0 is not an MBSFN Subframe is FDD
                m_IsMbsfnSubframe = new bool[] { false, true, true, true, false,
                    false, true, true, true, false
                };
            }

            // The list starts empty here. Registrations happen later, in CreateCommandList.
            m_CommandList = new SortedList<string, ParameterSetScpiBase.IScpiData>();
        }

        /// <summary>
        /// Gets a value indicating whether Time Division Duplexing is being used.
        /// </summary>
        public bool IsTdd { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the measurement type is LTE-Advanced.
        /// </summary>
        public bool IsAdv { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the measurement type is LTE-Advanced CEVM.
        /// </summary>
        public bool IsCevm { get; private set; }

        /// <summary>
        /// Gets parameter set dictionaries.
        /// </summary>
        public IDataDictionary[] LteDictionaries { get; private set; }

        /// <summary>
        /// Gets the user mapping object that contains the user and slot indexing mapping.
        /// </summary>
        public LteCevmUserMapping[] LteUserMappings { get; private set; }
        
        /// <summary>
        /// Initializes the ParameterSet wrapper class with the application dictionary.
        /// </summary>
        /// <param name="appDictionary">
        /// The application dictionary. Use SAInterfaceFactory.Instance.GetAppDictionary() 
        /// to aquire the application dictionary.
        /// </param>
        public void Initialize(IDataDictionary appDictionary, bool isAdv = false)
        {
            // Both arrays are sized by NodeCount and indexed from 0. CreateCommandList reads them,
            // so Initialize must run before it.
            LteDictionaries = new IDataDictionary[NodeCount];
            LteUserMappings = new LteCevmUserMapping[NodeCount];

            for (int i = 0; i < NodeCount; i++)
            {
                // Array index i is node i, keyed by the subclass's GetParamSetKey.
                LteDictionaries[i] = appDictionary.SafeGet<IDataDictionary>(GetParamSetKey(i));

                // The isAdv argument, not the IsAdv property set in the constructor, picks the
                // mapping constructor. With true, the mapping is given the node index. Otherwise
                // it is given the boolean, which is always false in that branch.
                if (isAdv == true)
                {
                    // Initialize the created LTE user mapping
                    LteUserMappings[i] = new LteCevmUserMapping(LteDictionaries[i], i);
                }
                else
                {
                    // Initialize the created LTE user mapping
                    LteUserMappings[i] = new LteCevmUserMapping(LteDictionaries[i], isAdv);
                }
            }
        }
        
        /// <summary>
        /// Builds one untyped SortedList per node as that node's SAM table and fills them through
        /// AddLteCommands. RecordScpiCommandList receives them only after every registration is
        /// done. m_CommandList is not cleared first, so each call adds to what earlier calls
        /// registered.
        /// </summary>
        public void CreateCommandList(params ScpiExtender[] scpiExtenders)
        {
            var samCommands = new SortedList[NodeCount];
            
            for (int i = 0; i < NodeCount; i++)
            {
                samCommands[i] = new SortedList();
            }

            AddLteCommands(samCommands, scpiExtenders);
            RecordScpiCommandList(samCommands);
        }

        /// <summary>
        /// Passes the shared m_CommandList to the base class's node builder. It contains nothing
        /// until CreateCommandList has run.
        /// </summary>
        public void AddScpi(ScpiTree tree)
        {
            ParameterSetScpiBase.AddNodes(tree, m_CommandList);
        }
        
        /// <summary>
        /// Adds LTE Commands to both the Command Tables and SAM Tables.
        /// </summary>
        /// <param name="scpiCommandList"> The Sam Table </param>
        /// <param name="scpiExtenders"> The extenders </param>
        protected virtual void AddLteCommands(SortedList[] scpiCommandList, params ScpiExtender[] scpiExtenders)
        {
            // Generic parameters from every node's dictionary are registered first through the
            // base AddCommands, then the LTE-specific ones. Subclasses overriding this method
            // decide whether those steps still run.
            AddCommands(m_CommandList, scpiCommandList, LteDictionaries, scpiExtenders);
            AddLteSpecifcCommands(scpiCommandList);
        }

        #region Private Methods
        #region AddLte Commands
        // Adds LTE specific commands.
        private void AddLteSpecifcCommands(SortedList[] scpiCommandList)
        {
            // DL User Allocation base command string
            StringBuilder builder = new StringBuilder();
            // With the documented root ":MEASure:DEMod:LTE", this builder yields
            // ":MEASure:DEMod:LTE:DLINk:PROFile:USER<50>:". The <50> is an index placeholder that
            // the base helpers interpret.
            builder.Append(m_ScpiRoot);
            builder.Append(":DLINk:PROFile:USER<");
            builder.Append(50);
            builder.Append(">:");
            string dlUserAllocBaseCmd = builder.ToString();

            // DL User Allocation indexed base command string
            builder = new StringBuilder();
            // Extends the user base into, for example, "...USER<50>:PDSCh:RBALloc<250>:". That is
            // the form GetLteDLAllocationBwcMnemonic later rewrites.
            builder.Append(dlUserAllocBaseCmd);
            builder.Append("PDSCh:RBALloc<");
            builder.Append(250);
            builder.Append(">:");
            string dlUserAllocIndexedBaseCmd = builder.ToString();

            // Each allocation parameter is registered twice by AddLteAllocationCommand: once under
            // the RBALloc<250> form and once under the ALLocation<50> backward-compatible form.
            AddLteAllocationCommand(dlUserAllocIndexedBaseCmd + "RB:STARt", "DemodLTE_DL_U_Alloc_RbStart_Array", "DL User, Alloc RB Start", scpiCommandList);
            AddLteAllocationCommand(dlUserAllocIndexedBaseCmd + "RB:END", "DemodLTE_DL_U_Alloc_RbEnd_Array", "DL User, Alloc RB End", scpiCommandList);
            AddLteAllocationCommand(dlUserAllocIndexedBaseCmd + "SLOT:STARt", "DemodLTE_DL_U_Alloc_SlotStart_Array", "DL User, Alloc Slot Start", scpiCommandList);
            AddLteAllocationCommand(dlUserAllocIndexedBaseCmd + "SLOT:END", "DemodLTE_DL_U_Alloc_SlotEnd_Array", "DL User, Alloc Slot End", scpiCommandList);
            AddLteAllocationCommand(dlUserAllocIndexedBaseCmd + "MODulation:TYPE", "DemodLTE_DL_U_Alloc_ModType_Array", "DL User, Alloc CW0 Mod Type", scpiCommandList);
            AddLteAllocationCommand(dlUserAllocIndexedBaseCmd + "CWONe:MODulation:TYPE", "DemodLTE_DL_U_Alloc_CW1_ModType_Array", "DL User, Alloc CW1 Mod Type", scpiCommandList);
            AddLteAllocationCommand(dlUserAllocIndexedBaseCmd + "PWRBoost", "DemodLTE_DL_U_Alloc_Boost_Array", "DL User, Alloc CW0 Pow", scpiCommandList);
            AddLteAllocationCommand(dlUserAllocIndexedBaseCmd + "CWONe:PWRBoost", "DemodLTE_DL_U_Alloc_CW1_Boost_Array", "DL User, Alloc CW1 Pow", scpiCommandList);
            AddLteAllocationCommand(dlUserAllocIndexedBaseCmd + "EPRE", "DemodLTE_DL_U_Alloc_PerAntennaEPRE_Array", "DL User, Allocation EPRE", scpiCommandList);

            // Frame Index is a Tdd specific command
            if (IsTdd)
            {
                // Only TDD gets the frame-index allocation command.
                AddLteAllocationCommand(dlUserAllocIndexedBaseCmd + "FINDex", "DemodLTE_DL_U_Alloc_FrameIndex_Array", "DL User, Alloc Frame Index", scpiCommandList);
            }

            // Set the default enable state of the MBSFN and PMCH subframe parameters.
            for (int dictionaryIndex = 0; dictionaryIndex < LteDictionaries.Length; dictionaryIndex++)
            {
                // For each node, the four per-subframe arrays get their default enable states from
                // m_IsMbsfnSubframe. After the loop, element 0 of the PMCH scale factor is forced
                // enabled even though both tables hold false there. Element 0 is the element the
                // AUTO PMCH command reads and writes.
                IBooleanParameterArray mbsfnSubframeConfig = LteDictionaries[dictionaryIndex].SafeGet<IBooleanParameterArray>("DemodLTEMBSFNSubframeConfigV");
                IRelativeAmplitudeParameterArray pmchScaleFactor = LteDictionaries[dictionaryIndex].SafeGet<IRelativeAmplitudeParameterArray>("DemodLTEPMCHScaleFactorV");
                IBooleanParameterArray pmchPresent = LteDictionaries[dictionaryIndex].SafeGet<IBooleanParameterArray>("DemodLTEPMCHPresentV");
                IEnumParameterArray pmchModType = LteDictionaries[dictionaryIndex].SafeGet<IEnumParameterArray>("DemodLTEPMCHModTypeV");

                // Indexes 0 to 9 are read from the four arrays and from the table. Each array must
                // therefore hold at least ten elements.
                for (int subframe = 0; subframe < 10; subframe++)
                {
                    ((IDataObject)mbsfnSubframeConfig[subframe]).DefaultEnableState = m_IsMbsfnSubframe[subframe];
                    ((IDataObject)pmchScaleFactor[subframe]).DefaultEnableState = m_IsMbsfnSubframe[subframe];
                    ((IDataObject)pmchPresent[subframe]).DefaultEnableState = m_IsMbsfnSubframe[subframe];
                    ((IDataObject)pmchModType[subframe]).DefaultEnableState = m_IsMbsfnSubframe[subframe];
                }

                ((IDataObject)pmchScaleFactor[0]).DefaultEnableState = true;
            }

            // These per-subframe mnemonics carry their index bounds as <1,9> inside the text. The
            // enable states set above are in place before the commands are registered.
            AddLteSingleIndexedCommand(m_ScpiRoot + ":DLINk:PROFile:" + "MBSFn:SUBFrame<1,9>:ACTive", "DemodLTEMBSFNSubframeConfigV", scpiCommandList);
            AddLteSingleIndexedCommand(m_ScpiRoot + ":DLINk:PROFile:PMCH:SUBFrame<1,9>:ACTive", "DemodLTEPMCHPresentV", scpiCommandList);
            // The three trailing trues are isCommand, isQuery and isNumeric. This is the only one
            // of the four per-subframe commands registered as numeric.
            AddLteSingleIndexedCommand(m_ScpiRoot + ":DLINk:PROFile:PMCH:SUBFrame<1,9>:PWRBoost", "DemodLTEPMCHScaleFactorV", scpiCommandList, true, true, true);
            AddLteSingleIndexedCommand(m_ScpiRoot + ":DLINk:PROFile:PMCH:SUBFrame<1,9>:MODulation:TYPE", "DemodLTEPMCHModTypeV", scpiCommandList);

            // Registers one AUTO command bound to element 0 of each node's PMCH scale-factor
            // array, through the custom LtePmchAutoFormatParameter.
            AddLtePmchAutoCommand(m_CommandList, scpiCommandList, LteDictionaries, m_ScpiRoot + ":DLINk:PROFile:AUTO:PMCH:PWRBoost", "DemodLTEPMCHScaleFactorV");

            builder = new StringBuilder();
            builder.Append(m_ScpiRoot);
            // The uplink user base mirrors the downlink one, for example
            // "...:ULINk:PROFile:USER<50>:".
            builder.Append(":ULINk:PROFile:USER<");
            builder.Append(50);
            builder.Append(">:");
            string ulUserAllocBaseCmd = builder.ToString();

            // UL User Slot base command string
            builder = new StringBuilder();
            // PUSCH slot commands use the second index written as SLOT<0,19>, giving
            // "...USER<50>:PUSCh:SLOT<0,19>:".
            builder.Append(ulUserAllocBaseCmd);
            builder.Append("PUSCh:SLOT<0,");
            builder.Append(19);
            builder.Append(">:");
            string ulUserSlotBaseCmd = builder.ToString();

            // Slot commands are registered once each, with no backward-compatible copy, unlike the
            // allocation commands.
            AddLteSlotCommand(ulUserSlotBaseCmd + "RB:STARt", "DemodLTE_UL_U_Slot_PUSCH_RbStart_Array", "UL User, PUSCH Slot RB Start", scpiCommandList);
            AddLteSlotCommand(ulUserSlotBaseCmd + "RB:END", "DemodLTE_UL_U_Slot_PUSCH_RbEnd_Array", "UL User, PUSCH Slot RB End", scpiCommandList);
            // Passing false for isCommand makes the slot position query-only. The same applies to
            // the PUCCH position below.
            AddLteSlotCommand(ulUserSlotBaseCmd + "POSition", "DemodLTE_UL_U_Slot_PUSCH_SlotStart_Array", "PUSCH Slot, Slot Start", scpiCommandList, false);
            AddLteSlotCommand(ulUserSlotBaseCmd + "MODulation:TYPE", "DemodLTE_UL_U_Slot_PUSCH_ModType_Array", "UL User, PUSCH Slot Mod Type", scpiCommandList);
            AddLteSlotCommand(ulUserSlotBaseCmd + "PWRBoost", "DemodLTE_UL_U_Slot_PUSCH_Boost_Array", "UL User, PUSCH Slot Pow Boost", scpiCommandList);
            AddLteSlotCommand(ulUserSlotBaseCmd + "DMRS:GROup", "DemodLTE_UL_U_Slot_PUSCH_DmrsGroup_Array", "PUSCH Slot DMRS Group", scpiCommandList);
            AddLteSlotCommand(ulUserSlotBaseCmd + "DMRS:SEQuence", "DemodLTE_UL_U_Slot_PUSCH_DmrsSeq_Array", "UL User, PUSCH Slot DMRS Seq", scpiCommandList);
            AddLteSlotCommand(ulUserSlotBaseCmd + "DMRS:CSHift", "DemodLTE_UL_U_Slot_PUSCH_DmrsAlpha_Array", "UL User, PUSCH Slot DMRS CS", scpiCommandList);
            AddLteSlotCommand(ulUserSlotBaseCmd + "DMRS:PWRBoost", "DemodLTE_UL_U_Slot_PUSCH_DmrsPower_Array", "PUSCH Slot DMRS Pow Boost", scpiCommandList);
            AddLteSlotCommand(ulUserSlotBaseCmd + "CTNB", "DemodLTE_UL_U_Slot_PUSCH_Mirroring_Array", "UL User, PUSCH Slot Mirroring", scpiCommandList);

            builder = new StringBuilder();
            builder.Append(ulUserAllocBaseCmd);
            builder.Append("PUCCh:SLOT<0,");
            builder.Append(19);
            builder.Append(">:");
            // PUCCH slot commands reuse the uplink user base with their own SLOT<0,19> segment.
            string ulUserPucchBaseCmd = builder.ToString();

            AddLteSlotCommand(ulUserPucchBaseCmd + "RB", "DemodLTE_UL_U_Slot_PUCCH_RbStart_Array", "UL User, PUCCH Slot First RB", scpiCommandList);
            AddLteSlotCommand(ulUserPucchBaseCmd + "POSition", "DemodLTE_UL_U_Slot_PUCCH_SlotStart_Array", "PUCCH Slot, Slot Start", scpiCommandList, false);
            AddLteSlotCommand(ulUserPucchBaseCmd + "FORMat", "DemodLTE_UL_U_Slot_PUCCH_PucchFormat_Array", "UL User, PUCCH Slot Format", scpiCommandList);
            AddLteSlotCommand(ulUserPucchBaseCmd + "CSHift", "DemodLTE_UL_U_Slot_PUCCH_Alpha_Array", "UL User, PUCCH Slot CS", scpiCommandList);
            AddLteSlotCommand(ulUserPucchBaseCmd + "OS", "DemodLTE_UL_U_Slot_PUCCH_Os_Array", "UL User, PUCCH Slot OS", scpiCommandList);
            AddLteSlotCommand(ulUserPucchBaseCmd + "PWRBoost", "DemodLTE_UL_U_Slot_PUCCH_Boost_Array", "UL User, PUCCH Slot Pow Boost", scpiCommandList);
            AddLteSlotCommand(ulUserPucchBaseCmd + "DMRS:GROup", "DemodLTE_UL_U_Slot_PUCCH_DmrsGroup_Array", "PUCCH Slot DMRS Group", scpiCommandList);
            AddLteSlotCommand(ulUserPucchBaseCmd + "DMRS:PWRBoost", "DemodLTE_UL_U_Slot_PUCCH_DmrsPower_Array", "PUCCH Slot DMRS Pow Boost", scpiCommandList);
            AddLteSlotCommand(ulUserPucchBaseCmd + "N:ONE", "DemodLTE_UL_U_Slot_PUCCH_N1_Array", "UL User, PUCCH Slot N1", scpiCommandList);

            // N3 is LTE-Advanced only.
            if (IsAdv)
            {
                // N3 is added only when the root marked the measurement as LTE-Advanced.
                AddLteSlotCommand(ulUserPucchBaseCmd + "N:THRee", "DemodLTE_UL_U_Slot_PUCCH_N3_Array", "UL User, PUCCH Slot N3", scpiCommandList);
            }

            // Create the LteCevmUserMapping copy action routine based on the nodecount.
            Action[] dlIncludeAllAction = new Action[NodeCount];
            // Each array holds one delegate per node, so a command dispatches to the
            // LteCevmUserMapping of the node it addresses. The arrays are filled in the loop
            // below.
            Action[] dlExcludeAllAction = new Action[NodeCount];
            Action[] dlClearUsersAction = new Action[NodeCount];
            Action[] dlAddUserAction = new Action[NodeCount];
            Action<int>[] dlDeleteUserAction = new Action<int>[NodeCount];
            Action<int>[] dlAddAllocationAction = new Action<int>[NodeCount];
            Action<int, int>[] dlDeleteAllocationAction = new Action<int, int>[NodeCount];

            Action[] ulIncludeAllAction = new Action[NodeCount];
            Action[] ulExcludeAllAction = new Action[NodeCount];
            Action[] ulClearUsersAction = new Action[NodeCount];
            Action[] ulAddUserAction = new Action[NodeCount];
            Action<int>[] ulDeleteUserAction = new Action<int>[NodeCount];
            Action<int, int>[] ulAddPuschSlotAction = new Action<int, int>[NodeCount];
            Action<int, int>[] ulDeletePuschSlotAction = new Action<int, int>[NodeCount];
            Action<int, int>[] ulAddPucchSlotAction = new Action<int, int>[NodeCount];
            Action<int, int>[] ulDeletePucchSlotAction = new Action<int, int>[NodeCount];

            // Shared no-op delegates, registered later for the IGNore and UPDate commands.
            Action[] doNothingAction = new Action[NodeCount];
            Action[] copyAutoToManual = new Action[NodeCount];

            // Becomes true if at least one node's dictionary contains the CopyAutoToManual key.
            bool copyAutoToManualIsAdded = false;

            for (int node = 0; node < NodeCount; node++)
            {
                // Setup each LteCevmUserMapping actions for connecting to dictionaries.
                var indexConverter = LteUserMappings[node];

                dlIncludeAllAction[node] = new Action(indexConverter.DLIncludeAll);
                dlExcludeAllAction[node] = new Action(indexConverter.DLExcludeAll);
                dlClearUsersAction[node] = new Action(indexConverter.DLClearUsers);
                dlAddUserAction[node] = new Action(indexConverter.DLAddUser);
                dlDeleteUserAction[node] = new Action<int>(indexConverter.DLDeleteUser);
                dlAddAllocationAction[node] = new Action<int>(indexConverter.DLAddAllocation);
                dlDeleteAllocationAction[node] = new Action<int, int>(indexConverter.DLDeleteAllocation);
                ulIncludeAllAction[node] = new Action(indexConverter.ULIncludeAll);
                ulExcludeAllAction[node] = new Action(indexConverter.ULExcludeAll);
                ulClearUsersAction[node] = new Action(indexConverter.ULClearUsers);
                ulAddUserAction[node] = new Action(indexConverter.ULAddUser);
                ulDeleteUserAction[node] = new Action<int>(indexConverter.ULDeleteUser);
                ulAddPuschSlotAction[node] = new Action<int, int>(indexConverter.ULAddPuschSlot);
                ulDeletePuschSlotAction[node] = new Action<int, int>(indexConverter.ULDeletePuschSlot);
                ulAddPucchSlotAction[node] = new Action<int, int>(indexConverter.ULAddPucchSlot);
                ulDeletePucchSlotAction[node] = new Action<int, int>(indexConverter.ULDeletePucchSlot);

                // Provide a no-op action for each node.
                doNothingAction[node] = () => { return; };

                // Only nodes with CopyAutoToManual get a copy delegate and have their four
                // include/exclude ImmediateAction callbacks pointed at the same mapping methods.
                // For other nodes, the copyAutoToManual entry stays null.
                if (LteDictionaries[node].Contains("CopyAutoToManual") == true)
                {
                    // Only allocate Actions if they are available.
                    // CopyAutoToManual is used for CEVM.
                    copyAutoToManualIsAdded = true;

                    copyAutoToManual[node] = new Action(indexConverter.CopyAutoToManual);

                    LteDictionaries[node].SafeGet<ImmediateAction>("DemodLTEDownlinkIncludeAll").CallbackDelegate = dlIncludeAllAction[node];
                    LteDictionaries[node].SafeGet<ImmediateAction>("DemodLTEDownlinkExcludeAll").CallbackDelegate = dlExcludeAllAction[node];
                    LteDictionaries[node].SafeGet<ImmediateAction>("DemodLTEUplinkIncludeAll").CallbackDelegate = ulIncludeAllAction[node];
                    LteDictionaries[node].SafeGet<ImmediateAction>("DemodLTEUplinkExcludeAll").CallbackDelegate = ulExcludeAllAction[node];
                }
            }

            // Register PROFile:COPY command.
            if (copyAutoToManualIsAdded == true)
            {
                // Registered with the whole per-node array, once any node offered
                // CopyAutoToManual.
                AddLteAction(m_ScpiRoot + ":PROFile:COPY[:IMMediate]", copyAutoToManual, "Copy Auto To Manuall", scpiCommandList);
            }

            // Register DL commands
            AddLteAction(m_ScpiRoot + ":DLINk:PROFile:INCLude:ALL", dlIncludeAllAction, "Downlink Include All", scpiCommandList);
            AddLteAction(m_ScpiRoot + ":DLINk:PROFile:EXCLude:ALL", dlExcludeAllAction, "Downlink Exclude All", scpiCommandList);
            AddLteAction(m_ScpiRoot + ":DLINk:PROFile:CLEar", dlClearUsersAction, "Downlink Clear All Users", scpiCommandList);
            AddLteAction(m_ScpiRoot + ":DLINk:PROFile:ADD:USER", dlAddUserAction, "Downlink Add User", scpiCommandList);
            // User delete takes one index, the user, so it uses Action<int>. Allocation delete
            // below takes user and allocation indexes, so it uses Action<int, int>.
            AddLteIndexedAction(dlUserAllocBaseCmd + "DELete", dlDeleteUserAction, "Downlink Delete User", scpiCommandList);
            AddLteIndexedAction(dlUserAllocBaseCmd + "PDSCh:ADD:ALLocation", dlAddAllocationAction, "DL User PDSCH Add Allocation", scpiCommandList);
            AddLteDoubleIndexedAction(dlUserAllocIndexedBaseCmd + "DELete", dlDeleteAllocationAction, "DL User, PDSCH Delete Alloc", scpiCommandList);

            // Delete also gets the backward-compatible ALLocation<50> mnemonic. It shares the same
            // delegates but has an empty display name and customerVisible set to false.
            string dlUserAllocIndexedBwcBaseCmd = GetLteDLAllocationBwcMnemonic(dlUserAllocIndexedBaseCmd);
            AddLteDoubleIndexedAction(dlUserAllocIndexedBwcBaseCmd + "DELete", dlDeleteAllocationAction, string.Empty, scpiCommandList, false);

            // Register UL commands
            AddLteAction(m_ScpiRoot + ":ULINk:PROFile:INCLude:ALL", ulIncludeAllAction, "Uplink Include All", scpiCommandList);
            AddLteAction(m_ScpiRoot + ":ULINk:PROFile:EXCLude:ALL", ulExcludeAllAction, "Uplink Exclude All", scpiCommandList);
            AddLteAction(m_ScpiRoot + ":ULINk:PROFile:CLEar", ulClearUsersAction, "Uplink Clear All Users", scpiCommandList);
            AddLteAction(m_ScpiRoot + ":ULINk:PROFile:ADD:USER", ulAddUserAction, "Uplink Add User", scpiCommandList);
            AddLteIndexedAction(ulUserAllocBaseCmd + "DELete", ulDeleteUserAction, "Uplink Delete User", scpiCommandList);
            // This goes through the generic AddLteIndexedAction<T>, with T inferred as int from
            // Action<int, int>. The IntDataElement built from 0, 0 and 19 describes the slot
            // argument, in line with the SLOT<0,19> range.
            AddLteIndexedAction(ulUserAllocBaseCmd + "PUSCh:ADD:SLOT",
                                ulAddPuschSlotAction,
                                new IntDataElement(0, (NumericConstraint)0, (NumericConstraint)19),
                                "UL User PUSCH Slot Add",
                                scpiCommandList);

            // PUSCH slot delete is addressed by user and slot indexes taken from the slot base
            // mnemonic.
            AddLteDoubleIndexedAction(ulUserSlotBaseCmd + "DELete", ulDeletePuschSlotAction, "UL User, PUSCH Delete Slot", scpiCommandList);
            AddLteIndexedAction(ulUserAllocBaseCmd + "PUCCh:ADD:SLOT",
                                ulAddPucchSlotAction,
                                new IntDataElement(0, (NumericConstraint)0, (NumericConstraint)19),
                                "UL User PUCCH Slot Add",
                                scpiCommandList);
            // PUCCH slot add and delete follow the same pattern as the PUSCH pair above.
            AddLteDoubleIndexedAction(ulUserPucchBaseCmd + "DELete", ulDeletePucchSlotAction, "UL User, PUCCH Delete Slot", scpiCommandList);

            // Profile commands are needed in LTEa or higher and not for CEVM
            if (IsAdv && !IsCevm)
            {
                // Register DL commands
                AddLteAction(m_ScpiRoot + ":DLINk:PROFile:IGNore", doNothingAction, "Downlink Ignore Profile Empty", scpiCommandList);
                // Both the IGNore and UPDate commands run the per-node no-op. They exist only when
                // IsAdv is true and IsCevm is false.
                AddLteAction(m_ScpiRoot + ":ULINk:PROFile:IGNore", doNothingAction, "Uplink Ignore Profile Empty", scpiCommandList);
                AddLteAction(m_ScpiRoot + ":DLINk:PROFile:UPDate", doNothingAction, "Downlink Update Profile Empty", scpiCommandList);
                AddLteAction(m_ScpiRoot + ":ULINk:PROFile:UPDate", doNothingAction, "Uplink Update Profile Empty", scpiCommandList);
            }
        }

        /// <summary>
        /// Registers NB-IoT profile commands under root + ":NIOT". It has a single UL user,
        /// USER&lt;1&gt;, and DL allocations written ALLocation&lt;20&gt;. Its delegates come from
        /// the ForNBIoT methods of each node's mapping. LteUserMappings must be populated before it
        /// is called.
        /// </summary>
        protected void AddNBIoTSpecifcCommands(SortedList[] scpiCommandList)
        {
            // DL User Allocation base command string
            StringBuilder builder = new StringBuilder();
            builder.Append(m_ScpiRoot);
            builder.Append(":NIOT:DLINk:PROFile:USER<");
            builder.Append(50);
            builder.Append(">:");
            string dlUserAllocBaseCmd = builder.ToString();

            // DL User Allocation indexed base command string
            builder = new StringBuilder();
            builder.Append(dlUserAllocBaseCmd);
            // The NB-IoT DL allocation segment is written ALLocation<20>. The RBALloc<250> rewrite
            // used for LTE does not apply to it.
            builder.Append("PDSCh:ALLocation<");
            builder.Append(20);
            builder.Append(">:");
            string dlUserAllocIndexedBaseCmd = builder.ToString();

            // UE TX command strings
            builder = new StringBuilder();
            builder.Append(m_ScpiRoot);
            builder.Append(":NIOT:ULINk:PROFile:USER<");
            // This builds "...:NIOT:ULINk:PROFile:USER<1>:".
            builder.Append(1);  // for NB-IoT signal analysis only 1 user is available
            builder.Append(">:");
            string ulUserAllocBaseCmd = builder.ToString();

            // UL User Slot base command string
            builder = new StringBuilder();
            builder.Append(ulUserAllocBaseCmd);
            builder.Append("PUSCh:SLOT<0,");
            builder.Append(19);
            builder.Append(">:");
            string ulUserSlotBaseCmd = builder.ToString();

            // Only the NB-IoT PUSCH slot position is registered as a parameter, and it is
            // query-only because isCommand is false.
            AddLteSlotCommand(ulUserSlotBaseCmd + "POSition", "DemodNBIoT_UL_U_Slot_PUSCH_SlotStart_Array", "NB-IoT, UL NPUSCH Alloc Start Slot", scpiCommandList, false);

            // Create the LteCevmUserMapping copy action routine based on the nodecount.
            Action[] dlAddUserAction = new Action[NodeCount];
            Action<int>[] dlDeleteUserAction = new Action<int>[NodeCount];
            Action<int>[] dlAddAllocationAction = new Action<int>[NodeCount];
            Action<int, int>[] dlDeleteAllocationAction = new Action<int, int>[NodeCount];
            Action[] ulAddUserAction = new Action[NodeCount];
            Action<int>[] ulDeleteUserAction = new Action<int>[NodeCount];
            Action<int, int>[] ulAddPuschSlotAction = new Action<int, int>[NodeCount];
            Action<int, int>[] ulDeletePuschSlotAction = new Action<int, int>[NodeCount];
            Action[] copyAutoToManual = new Action[NodeCount];

            for (int node = 0; node < NodeCount; node++)
            {
                // Setup each LteCevmUserMapping actions for connecting to dictionaries.
                var indexConverter = LteUserMappings[node];
                dlAddUserAction[node] = new Action(indexConverter.DLAddUserForNBIoT);
                dlDeleteUserAction[node] = new Action<int>(indexConverter.DLDeleteUserForNBIoT);
                dlAddAllocationAction[node] = new Action<int>(indexConverter.DLAddAllocationForNBIoT);
                dlDeleteAllocationAction[node] = new Action<int, int>(indexConverter.DLDeleteAllocationForNBIoT);
                ulAddUserAction[node] = new Action(indexConverter.ULAddUserForNBIoT);
                ulDeleteUserAction[node] = new Action<int>(indexConverter.ULDeleteUserForNBIoT);
                ulAddPuschSlotAction[node] = new Action<int, int>(indexConverter.ULAddPuschSlotForNBIoT);
                ulDeletePuschSlotAction[node] = new Action<int, int>(indexConverter.ULDeletePuschSlotForNBIoT);

                // Provide a no-op action for each node.
                copyAutoToManual[node] = () => { return; };
            }

            // The UL user and PUSCH slot actions use the same add/delete pattern as LTE, with the
            // slot argument again described by 0, 0 and 19.
            AddLteAction(m_ScpiRoot + ":NIOT:ULINk:PROFile:ADD:USER", ulAddUserAction, "NB-IoT, UL Add User", scpiCommandList);
            AddLteIndexedAction(ulUserAllocBaseCmd + "DELete", ulDeleteUserAction, "NB-IoT, UL Delete User", scpiCommandList);
            AddLteIndexedAction(ulUserAllocBaseCmd + "PUSCh:ADD:SLOT",
                                ulAddPuschSlotAction,
                                new IntDataElement(0, (NumericConstraint)0, (NumericConstraint)19),
                                "NB-IoT, UL User PUSCH Slot Add",
                                scpiCommandList);
            AddLteDoubleIndexedAction(ulUserSlotBaseCmd + "DELete", ulDeletePuschSlotAction, "NB-IoT, UL User PUSCH Delete Slot", scpiCommandList);

            // The DL user and allocation actions are registered next. After them comes the DL
            // allocation POSition parameter, which uses the same trailing false and true arguments
            // as the primary form in AddLteAllocationCommand.
            AddLteAction(m_ScpiRoot + ":NIOT:DLINk:PROFile:ADD:USER", dlAddUserAction, "NB-IoT, DL Add User", scpiCommandList);
            AddLteIndexedAction(dlUserAllocBaseCmd + "DELete", dlDeleteUserAction, "NB-IoT, DL Delete User", scpiCommandList);
            AddLteIndexedAction(dlUserAllocBaseCmd + "PDSCh:ADD:ALLocation", dlAddAllocationAction, "NB-IoT, DL User PDSCH Add Allocation", scpiCommandList);
            AddLteDoubleIndexedAction(dlUserAllocIndexedBaseCmd + "DELete", dlDeleteAllocationAction, "NB-IoT, DL User, PDSCH Delete Alloc", scpiCommandList);

            // NB-IoT DL Alloc Start Subframe (SF0 to SF9)
            AddDoubleIndexedCommand(m_CommandList, scpiCommandList, LteDictionaries, dlUserAllocIndexedBaseCmd + "POSition",
                "DemodNBIoT_DL_U_Alloc_Subframe_Array", "NB-IoT, DL User Alloc Subframe", true, true, false, true);
        }

        /// <summary>
        /// Registers the primary mnemonic and then its ALLocation&lt;50&gt; backward-compatible
        /// form. The two calls differ only in the last argument, true versus false. For example,
        /// "...USER&lt;50&gt;:PDSCh:RBALloc&lt;250&gt;:RB:STARt" is also registered as
        /// "...USER&lt;50&gt;:PDSCh:ALLocation&lt;50&gt;:RB:STARt".
        /// </summary>
        private void AddLteAllocationCommand(string mnemonic, string key, string displayName, SortedList[] samList, bool isCommand = true, bool isQuery = true)
        {
            AddDoubleIndexedCommand(m_CommandList, samList, LteDictionaries, mnemonic, key, displayName, isCommand, isQuery, false, true);

            string bwcMnemonic = GetLteDLAllocationBwcMnemonic(mnemonic);
            AddDoubleIndexedCommand(m_CommandList, samList, LteDictionaries, bwcMnemonic, key, displayName, isCommand, isQuery, false, false);
        }

        /// <summary>
        /// Unlike allocation commands, this passes true for the ninth argument and registers no
        /// second form.
        /// </summary>
        private void AddLteSlotCommand(string mnemonic, string key, string displayName, SortedList[] samList, bool isCommand = true, bool isQuery = true)
        {
            AddDoubleIndexedCommand(m_CommandList, samList, LteDictionaries, mnemonic, key, displayName, isCommand, isQuery, true, true);
        }

        /// <summary>
        /// These wrappers exist so callers need not pass the shared m_CommandList each time.
        /// </summary>
        private void AddLteAction(string mnemonic, Action[] actions, string displayName, SortedList[] samList)
        {
            AddAction(m_CommandList, samList, mnemonic, actions, displayName);
        }

        private void AddLteIndexedAction(string mnemonic, Action<int>[] actions, string displayName, SortedList[] samList)
        {
            AddIndexedAction(m_CommandList, samList, mnemonic, actions, displayName);
        }

        /// <summary>
        /// T is the second parameter type of the per-node actions. The dataElement describes the
        /// value that accompanies the index.
        /// </summary>
        private void AddLteIndexedAction<T>(string mnemonic, Action<int, T>[] actions, DataElement dataElement, string displayName, SortedList[] samList)
        {
            AddIndexedAction(m_CommandList, samList, mnemonic, actions, dataElement, displayName);
        }

        /// <summary>
        /// customerVisible defaults to true. Only the backward-compatible allocation delete passes
        /// false.
        /// </summary>
        private void AddLteDoubleIndexedAction(string mnemonic, Action<int, int>[] actions, string displayName, SortedList[] samList, bool customerVisible = true)
        {
            AddDoubleIndexedAction(m_CommandList, samList, mnemonic, actions, displayName, customerVisible);
        }

        private void AddLteSingleIndexedCommand(string mnemonic, string key, SortedList[] samList, bool isCommand = true, bool isQuery = true, bool isNumeric = false)
        {
            // Fixes the two flags before isNumeric to true and always uses LteDictionaries as the
            // data source.
            AddSingleIndexedWithEnableCheckCommand(m_CommandList, samList, LteDictionaries, mnemonic, key, isCommand, isQuery, true, true, isNumeric);
        }

        private void AddLtePmchAutoCommand(SortedList<string, ParameterSetScpiBase.IScpiData> commandList, SortedList[] samLists, IDataDictionary[] dictionaries, string mnemonic, string key, bool isCommand = true, bool isQuery = true, bool customerVisible = true)
        {
            // A single entry serves all nodes, and LtePmchAutoFormatParameter picks the node per
            // call. SortedList.Add throws ArgumentException if this mnemonic is already a key.
            commandList.Add(mnemonic, new LtePmchAutoFormatParameter(MinNodeIndex, dictionaries, key, isCommand, isQuery) { CustomerVisible = customerVisible });

            if (customerVisible)
            {
                // The node-number position is taken from the mnemonic before ConvertMnemonic runs.
                // If the mnemonic has no '<', IndexOf returns -1 and String.Insert throws
                // ArgumentOutOfRangeException.
                int nodeIndexPosition = mnemonic.IndexOf("<");
                mnemonic = ParameterSetScpiBase.ConvertMnemonic(mnemonic);

                for (int node = 0; node < NodeCount; node++)
                {
                    // Node numbers start at MinNodeIndex. With MinNodeIndex 1 and NodeCount 2, the
                    // texts "1" and "2" are inserted at that position.
                    string nodeMnemonic = mnemonic.Insert(nodeIndexPosition, (node + MinNodeIndex).ToString());
                    // Element 0 of the node's array, the same element the custom parameter reads
                    // and writes, is added to that node's SAM table only.
                    SamManager.AddParameterToTable(dictionaries[node].SafeGet<IParameterArray>(key)[0], nodeMnemonic, samLists[node]);
                }
            }
        }

        // Converts a DL allocation mnemonic to its backward compatible form.
        private static string GetLteDLAllocationBwcMnemonic(string mnemonic)
        {
            // This builds the search text "RBALloc<250>". A mnemonic without that text comes back
            // unchanged from string.Replace.
            StringBuilder builder = new StringBuilder();
            builder.Append("RBALloc<");
            builder.Append(250);
            builder.Append(">");
            return mnemonic.Replace(builder.ToString(), "ALLocation<50>");
        }

        /// <summary>
        /// A SCPI entry covering all nodes. Each call maps its incoming index to one dictionary and
        /// always operates on element 0 of the keyed parameter array.
        /// </summary>
        private class LtePmchAutoFormatParameter : ScpiDataBase
        {
            private readonly IDataDictionary[] _dictionaries;
            private readonly string _key;
            private readonly bool _isCommand;
            private readonly bool _isQuery;

            public LtePmchAutoFormatParameter(int startIndex, IDataDictionary[] dictionaries, string key, bool isCommand = true, bool isQuery = true)
                : base(startIndex)
            {
                _dictionaries = dictionaries;
                _key = key;
                _isCommand = isCommand;
                _isQuery = isQuery;
            }

            public override DataElement DataElement
            {
                // The data format is always taken from the first dictionary's element 0 and is
                // used for every node.
                get { return ParameterSetScpiBase.CreateDataElement(_dictionaries[0].SafeGet<IParameterArray>(_key)[0]); }
            }

            public override Delegate CommandAction
            {
                get
                {
                    // Returns null when the entry is query-only. Otherwise it returns SetValue
                    // typed as Action<int, object>.
                    return _isCommand
                        ? (Delegate)(Action<int, object>)SetValue
                        : null;
                }
            }

            public override Delegate QueryAction
            {
                get
                {
                    // Returns null when the entry is command-only. Otherwise it returns GetValue
                    // typed as Func<int, object>.
                    return _isQuery
                        ? (Delegate)(Func<int, object>)GetValue
                        : null;
                }
            }
            
            private void SetValue(int index, object value)
            {
                // MapIndex, from the base class constructed with MinNodeIndex, turns the incoming
                // index into a position in _dictionaries. The value is stored as passed.
                var data = (IDataObject)_dictionaries[MapIndex(index)].SafeGet<IParameterArray>(_key)[0];
                data.Value = value;
            }

            private object GetValue(int index)
            {
                // Reads element 0 of the mapped node's array, mirroring SetValue.
                var data = (IDataObject)_dictionaries[MapIndex(index)].SafeGet<IParameterArray>(_key)[0];
                return data.Value;
            }
        }
        #endregion

        #endregion
    }
}
