/*
 * Registers this measurement's SCPI nodes (downlink and uplink result selection arrays and a set
 * of diagnostic queries and commands), and carries the preset, state save and recall, and start
 * and stop hooks that reset its recomputation state. The diagnostic handlers share `_ctList`,
 * `_debugEnabled` and `_recompHistory`, and most of them take `DataObject.SyncRoot` before reading
 * or changing that state. State recall converts older saved tables into the per-carrier layout
 * before handing the table to the base class. State saving trims the per-carrier allocation tables
 * first. A set of bitmask helpers compares the current and previous per-view carrier assignments
 * to find which component carriers are shown, newly shown or changed.
 */
using System;
using BriroDor.Measurements.VSA;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Measurements.Lte;
using Common;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.GpsaTypes;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;
using System.Collections;
using System.Collections.Generic;
using BriroDor.MAC;
using BriroDor.Hooks;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.LteAdvEvm
{
    public abstract partial class LteAdvEvmMeasurement : VsaMeasurementBaseEx, ISAMMeasurement, ILteAdvEvmCommon, ILteaMeasurementDisplay, ILteAdvUserMappingGetter, ILteAdvUserDataProviders, ILteAdvActionHandlers
    {
        /// <summary>
        /// Registers start and stop frequency dependencies, then runs one adjustment on the start
        /// frequency entry with the resolver turned off. This keeps the adjustment from setting off
        /// dependency resolution part way through. The resolver is turned back on only if it was on
        /// when the method began, so a caller that had already disabled it keeps it disabled.
        /// </summary>
        protected override void ConnectStartStop()
        {
            var startFreqInfo = new FreqStartStopDepInfo(this.DataDictionary, NameStringNewMeas.StartFrequency);
            this.DependencyResolver.Add(startFreqInfo);
            this._dependencyResolver.Add(new FreqStartStopDepInfo(this.DataDictionary, NameStringNewMeas.StopFrequency));

            // Record the resolver's state first so that it can be restored exactly after the
            // adjustment.
            bool wasEnabled = !this.DependencyResolver.IsDisabled;
            if (wasEnabled)
            {
                this.DependencyResolver.Disable();
            }
            startFreqInfo.Adjust();
            if (wasEnabled)
            {
                this.DependencyResolver.Enable();
            }
        }

        /// <summary>
        /// Registers the diagnostic store commands, then the base tree, then adds the result
        /// selection nodes and the DIAG:TDDLtea:EVM diagnostic subtree. The result nodes are
        /// attached under the DLINk and ULINk nodes that the base tree already holds, so
        /// `base.AddScpi` has to run before those lookups.
        /// </summary>
        public override void AddScpi(ScpiTree theTree)
        {
            StoreBebopInfo.AddDiagStoreBebopCommands(theTree, base.ScpiName, null, null, null, new StoreBebopInfo.ImmediateCommandWithStringParam(this.StoreBebopAdhXml));

            base.AddScpi(theTree);
            // This gives the upper bound of the CCARrier suffix range in the mnemonics below, so
            // the paths read "[:SENSe]:EVM[:CCARrier<0,4>]:...".
            String ccAppend = 4.ToString();

            // Add to DlResult tree
            ScpiNode resultsDlNode = ParameterSetScpiBase.GetScpiNode(theTree.Root, "[:SENSe]:EVM[:CCARrier<0," + ccAppend + ">]:DLINk", null);
            // Result selection is a boolean array parameter looked up by name in the data
            // dictionary; see `CreateBoolArrayScpiNode`.
            ScpiNode newResultsDlNode = this.CreateBoolArrayScpiNode("RESult", "LteAdvEvmDlResultSelectionArray", "[:SENSe]:EVM[:CCARrier<0," + ccAppend + ">]:DLINk:RESult", "DL Result Output Selection", true);
            resultsDlNode.AddChild(newResultsDlNode);

            // Add to UlResult tree
            ScpiNode resultsUlNode = ParameterSetScpiBase.GetScpiNode(theTree.Root, "[:SENSe]:EVM[:CCARrier<0," + ccAppend + ">]:ULINk", null);
            ScpiNode newResultsUlNode = this.CreateBoolArrayScpiNode("RESult", "LteAdvEvmUlResultSelectionArray", "[:SENSe]:EVM[:CCARrier<0," + ccAppend + ">]:ULINk:RESult", "Uplink Result Output Selection", true);
            resultsUlNode.AddChild(newResultsUlNode);

            //Add to DIAG:TDDLtea[:EVM]

            ScpiNode diagnosticsNode = theTree.FindNode("DIAG");
            ScpiNode parentNode;
            // TDDLtea and EVM are reused when they already exist under DIAG and created otherwise,
            // so this code does not add duplicate children.
            parentNode = diagnosticsNode.FindChild("TDDLtea");
            if (parentNode == null)
            {
                parentNode = diagnosticsNode.AddChild("TDDLtea");
            }

            ScpiNode evmNode;
            evmNode = parentNode.FindChild("EVM");
            if (evmNode == null)
            {
                evmNode = parentNode.AddChild("EVM");
            }

            // DICT query
            {
                // The query takes an integer carrier index (default -1, meaning the root
                // dictionary) and a parameter name, and returns one string produced by
                // `QueryDictUIAction`.
                IntDataElement tempInt1 = new IntDataElement(-1);
                DecimalNumericParameter<int> pInt1 = new DecimalNumericParameter<int>(tempInt1);

                StringDataElement tempStr1 = new StringDataElement("");
                StringParameter pStr1 = new StringParameter(tempStr1);

                StringDataElement tempStr2 = new StringDataElement("");
                StringParameter pStr2 = new StringParameter(tempStr2);
                QueryDictUIActionDelegate dd = new QueryDictUIActionDelegate(QueryDictUIAction);

                // The data elements hold the parsed inputs and the response, and the delegate
                // reads the inputs from them and writes the response back.
                QueryUIAction dictAction = new QueryUIAction(dd, tempStr2, tempInt1, tempStr1);
                ScpiQuery dictQuery = new ScpiQuery(new ScpiParameter[] { pInt1, pStr1 }, dictAction, new ScpiParameter[] { pStr2 });

                ScpiNode dicNode = new ScpiNode("DICTionay", null, dictQuery);
                evmNode.AddChild(dicNode);
            }

            {
                StringDataElement tempStrRecomp = new StringDataElement("");
                StringParameter pStrRecomp = new StringParameter(tempStrRecomp);

                // REComp, PIPE, DENGine and CALLtrace all follow this pattern: a query with no
                // inputs whose string result comes from a delegate of the same signature.
                QueryUIAction dictAction = new QueryUIAction(new QueryRecompUIActionDelegate(QueryRecompUIAction), tempStrRecomp, null);
                ScpiQuery dictQuery = new ScpiQuery(null, dictAction, new ScpiParameter[] { pStrRecomp });

                ScpiNode dicNode = new ScpiNode("REComp", null, dictQuery);
                evmNode.AddChild(dicNode);
            }

            {
                StringDataElement tempStrRecomp = new StringDataElement("");
                StringParameter pStrRecomp = new StringParameter(tempStrRecomp);

                QueryUIAction dictAction = new QueryUIAction(new QueryRecompUIActionDelegate(QueryPipeUIAction), tempStrRecomp, null);
                ScpiQuery dictQuery = new ScpiQuery(null, dictAction, new ScpiParameter[] { pStrRecomp });

                ScpiNode dicNode = new ScpiNode("PIPE", null, dictQuery);
                evmNode.AddChild(dicNode);
            }

            {
                StringDataElement tempStrRecomp = new StringDataElement("");
                StringParameter pStrRecomp = new StringParameter(tempStrRecomp);

                QueryUIAction dictAction = new QueryUIAction(new QueryRecompUIActionDelegate(QueryDEUIAction), tempStrRecomp, null);
                ScpiQuery dictQuery = new ScpiQuery(null, dictAction, new ScpiParameter[] { pStrRecomp });

                ScpiNode dicNode = new ScpiNode("DENGine", null, dictQuery);
                evmNode.AddChild(dicNode);
            }

            {
                StringDataElement tempStrRecomp = new StringDataElement("");
                StringParameter pStrRecomp = new StringParameter(tempStrRecomp);

                QueryUIAction dictAction = new QueryUIAction(new QueryRecompUIActionDelegate(QueryCTUIAction), tempStrRecomp, null);
                ScpiQuery dictQuery = new ScpiQuery(null, dictAction, new ScpiParameter[] { pStrRecomp });

                ScpiNode dicNode = new ScpiNode("CALLtrace", null, dictQuery);
                evmNode.AddChild(dicNode);
            }

            {
                // SETDebug takes one integer, and the value goes straight into `_debugEnabled`.
                IntDataElement tempInt1 = new IntDataElement(-1);
                DecimalNumericParameter<int> pInt1 = new DecimalNumericParameter<int>(tempInt1);

                CommandSetDebugUIActionDelegate dd = new CommandSetDebugUIActionDelegate(SetDebug);
                CommandUIAction dictAction = new CommandUIAction(dd, null, tempInt1);
                ScpiCommand dictQuery = new ScpiCommand(new ScpiParameter[] { pInt1 }, dictAction);

                ScpiNode dicNode = new ScpiNode("SETDebug", dictQuery, null);
                evmNode.AddChild(dicNode);
            }

            {
                IntDataElement tempInt1 = new IntDataElement(-1);
                DecimalNumericParameter<int> pInt1 = new DecimalNumericParameter<int>(tempInt1);

                // RECCurde reuses the SetDebug delegate type, so it must accept an integer, but
                // `RecordCurDE` ignores that value.
                CommandSetDebugUIActionDelegate dd = new CommandSetDebugUIActionDelegate(RecordCurDE);
                CommandUIAction dictAction = new CommandUIAction(dd, null, tempInt1);
                ScpiCommand dictQuery = new ScpiCommand(new ScpiParameter[] { pInt1 }, dictAction);

                ScpiNode dicNode = new ScpiNode("RECCurde", dictQuery, null);
                evmNode.AddChild(dicNode);
            }
        }

        /// <summary>
        /// Drains the recomputation request history into a comma-separated list of
        /// "CCIndex-Operation" pairs. For example, two requests for carriers 0 and 1 give
        /// "0-&lt;op&gt;,1-&lt;op&gt;". Because the history is cleared afterwards, a second query
        /// returns "" until new requests are recorded.
        /// </summary>
        public string QueryRecompUIAction() 
        { 
            lock (DataObject.SyncRoot)
            {
                string sRet = "";
                foreach (RecomputationRequest recompReq in _recompHistory)
                {
                    if (string.IsNullOrWhiteSpace(sRet))
                    {
                        sRet = recompReq.CCIndex.ToString() + "-" + recompReq.Operation.ToString();
                    }
                    else
                    {
                        sRet += "," + recompReq.CCIndex.ToString() + "-" + recompReq.Operation.ToString();
                    }
                }
                _recompHistory.Clear();
                return sRet;
            }
        }

        /// <summary>
        /// Lists the carriers whose bits are set in `_macMeas.CalculatedCCs`, where bit i stands
        /// for CC i. Each match is added to the front of the string, so the order comes out
        /// reversed. For example, a mask of 5 (bits 0 and 2) gives "CC2,CC0", and a mask of 0 gives
        /// "".
        /// </summary>
        public string QueryPipeUIAction()
        {
            lock (DataObject.SyncRoot)
            {
                int calculatedCCs = _macMeas.CalculatedCCs;
                string sRet = "";
                for (int i = 0; i < MAX_COMPONENT_CARRIER; i++)
                {
                    int j = (int)Math.Pow(2, i);
                    if ((calculatedCCs & j) != 0)
                    {
                        if (string.IsNullOrWhiteSpace(sRet))
                        {
                            sRet = "CC" + i.ToString();
                        }
                        else
                        {
                            sRet = "CC" + i.ToString() + "," + sRet;
                        }
                    }
                }
                return sRet;
            }
        }

        /// <summary>
        /// Reports one entry per trace view: the hash code of its WPF control, or "NA" when the
        /// entry is not a `TraceViewWpf` or has no control. Entries are joined with ", ". It
        /// returns "" when `Traces` is not a `TraceViewListWpf`.
        /// </summary>
        public string QueryDEUIAction()
        {
            lock (DataObject.SyncRoot)
            {
                TraceViewListWpf tvlwpf = this.Traces as TraceViewListWpf;
                if (tvlwpf == null)
                {
                    return "";
                }
                string sRet = "";
                // `i` is the trace count and `j` is the index.
                for (int i = tvlwpf.Length, j = 0; j < i; j++)
                {
                    TraceViewWpf tvl = tvlwpf[j] as TraceViewWpf;
                    if (null == tvl || tvl.ControlWpf == null)
                    {
                        if (sRet == "")
                        {
                            sRet = "NA";
                        }
                        else
                        {
                            sRet += ", NA";
                        }
                    }
                    else
                    {
                        if (sRet == "")
                        {
                            sRet = tvl.ControlWpf.GetHashCode().ToString();
                        }
                        else
                        {
                            sRet += ", " + tvl.ControlWpf.GetHashCode().ToString();
                        }
                    }
                }
                return sRet;
            }
        }

        /// <summary>
        /// Looks up a parameter by name and returns its value as text. An index of -1 searches the
        /// root data dictionary, and 0 to 4 search that carrier's sub-dictionary. "(NONE)" means
        /// the name is absent, "(INVALID)" means the entry is not an `IParameter`, and "(ERROR)"
        /// covers any other index; for example (7, "X") gives "(ERROR) : 7, X". Unlike the other
        /// diagnostic handlers, this one takes no lock.
        /// </summary>
        public string QueryDictUIAction(int ccIndex, string sPar)
        {
            if (ccIndex == -1)
            {
                if (DataDictionary.Contains(sPar))
                {
                    IParameter par = DataDictionary[sPar] as IParameter;
                    if (par != null)
                    {
                        return par.Value.ToString();
                    }
                    return "(INVALID) : " + ccIndex.ToString() + ", " + sPar;
                }
                return "(NONE) : " + ccIndex.ToString() + ", " + sPar;
            }
            else if (ccIndex > -1 && ccIndex < 5)
            {
                // The index selects the carrier's parameter set name, and that name then selects
                // its sub-dictionary from the root dictionary.
                string lteAdvParamSetStr = LteAdvEvmNameStrings.LteAdvParamSet[ccIndex];
                IDataDictionary ccDataDic = DataDictionary.SafeGet<IDataDictionary>(lteAdvParamSetStr);
                if (ccDataDic.Contains(sPar))
                {
                    IParameter par = ccDataDic[sPar] as IParameter;
                    if (par != null)
                    {
                        return par.Value.ToString();
                    }
                    return "(INVALID) : " + ccIndex.ToString() + ", " + sPar;
                }
                return "(NONE) : " + ccIndex.ToString() + ", " + sPar;
            }
            return "(ERROR) : " + ccIndex.ToString() + ", " + sPar;
        }

        /// <summary>
        /// Any value above 0 turns call tracing on and clears the trace buffer, so each new debug
        /// session starts empty. A value of 0 or below turns tracing off and keeps whatever was
        /// already recorded, which `QueryCTUIAction` can still read.
        /// </summary>
        public void SetDebug(int i)
        {
            lock (DataObject.SyncRoot)
            {
                _debugEnabled = i;
                if (this.CanDebug)
                {
                    _ctList.Clear();
                }
            }
        }

        /// <summary>
        /// Adds one line to the call trace listing the hash code of each trace view's WPF control,
        /// or "NA" when a view has no control. This does nothing unless debugging is on.
        /// </summary>
        public void RecordCurDE(int iNoUse)
        {
            lock (DataObject.SyncRoot)
            {
                if (false == this.CanDebug)
                {
                    return;
                }
                int len = this.Traces.Length;
                string sRet = "";
                for (int i = 0; i < len; i++)
                {
                    // Entries that are not `TraceViewWpf` are skipped entirely here, while
                    // `QueryDEUIAction` writes "NA" for them.
                    if (this.Traces[i] != null && true == (this.Traces[i] is TraceViewWpf))
                    {
                        TraceViewWpf tvl = this.Traces[i] as TraceViewWpf;
                        if (tvl != null && tvl.ControlWpf != null)
                        {
                            if (sRet == "")
                            {
                                sRet = tvl.ControlWpf.GetHashCode().ToString();
                            }
                            else
                            {
                                sRet += ", " + tvl.ControlWpf.GetHashCode().ToString();
                            }
                        }
                        else
                        {
                            if (sRet == "")
                            {
                                sRet = "NA";
                            }
                            else
                            {
                                sRet += ", NA";
                            }
                        }
                    }
                }
                _ctList.Add("EVM Measurment using DrawEngines : " + sRet);
            }
        }

        /// <summary>
        /// True when `_debugEnabled` is above 0. `AddCallTraces` applies the same test directly as
        /// `&lt; 1`.
        /// </summary>
        public bool CanDebug
        {
            get
            {
                return _debugEnabled > 0;
            }
        }

        /// <summary>
        /// Adds one line to the bounded call trace buffer. It ignores the line when debugging is
        /// off or the buffer is null.
        /// </summary>
        public void AddCallTraces(string s)
        {
            lock (DataObject.SyncRoot)
            {
                if (_debugEnabled < 1)
                {
                    return;
                }
                if (_ctList == null)
                {
                    return;
                }
                // The buffer holds at most 1000 lines: once it is full, the oldest line is dropped
                // before each new one is added.
                if (_ctList.Count >= 1000)
                {
                    _ctList.RemoveAt(0);
                }
                _ctList.Add(s);
            }
        }

        /// <summary>
        /// Joins all buffered call trace lines with newlines, oldest first. Unlike the
        /// recomputation query, this does not clear the buffer.
        /// </summary>
        public string QueryCTUIAction()
        {
            lock (DataObject.SyncRoot)
            {
                string sRet = "";
                int iCount = _ctList.Count;
                for (int i = 0; i < iCount; i++)
                {
                    if (sRet == "")
                    {
                        sRet = _ctList[i];
                    }
                    else
                    {
                        sRet += "\n" + _ctList[i];
                    }
                }
                return sRet;
            }
        }

        /// <summary>
        /// Builds a command and query node for a named boolean array parameter. The delegates read
        /// and write the array in `DataDictionary` under `nameString`. The `scpiMnemonic`,
        /// `viewName` and `addSamManager` arguments are not used in this body.
        /// </summary>
        protected ScpiNode CreateBoolArrayScpiNode(string nodeName, string nameString, string scpiMnemonic, string viewName, bool addSamManager)
        {
            BooleanParameterArrayScpiDelegates delegates = new BooleanParameterArrayScpiDelegates(DataDictionary, nameString);

            // The query takes no inputs, so its input list is empty.
            ListDataElement dummyQueryInputData = new ListDataElement(new QueryParameterValue[] { });
            // This one-element list is the shared holder for values parsed by the command and for
            // the query's response.
            ListDataElement dummyCommandData = new ListDataElement(new bool[] { true });
            CommandUIAction dummyCommandUIAction = new CommandUIAction(delegates.CommandDelegate, null, dummyCommandData);
            QueryUIAction dummyQueryUIAction = new QueryUIAction(delegates.QueryDelegate, dummyCommandData, dummyQueryInputData);

            return CreateBoolScpiNode(nodeName, dummyCommandUIAction, dummyQueryUIAction, dummyCommandData);
        }

        /// <summary>
        /// Wraps the command and query actions in a node whose single list parameter accepts
        /// comma-separated ASCII booleans and answers in block form. The same `ListParameter`
        /// instance serves as the command input and as the query output.
        /// </summary>
        protected ScpiNode CreateBoolScpiNode(string nodeName, CommandUIAction commandUIAction, QueryUIAction queryUIAction, ListDataElement dummyDataElement)
        {
            BooleanDataElement tempBoolean = new BooleanDataElement(true);
            BoolParameter booleanUpdateParameter = new BoolParameter(tempBoolean);

            // Block input is turned off, so the command accepts ASCII lists only, while the query
            // response is sent in block form only.
            ListParameter clearUserParameter = new ListParameter(dummyDataElement);
            clearUserParameter.EnableAsciiListInput = true;
            clearUserParameter.EnableBlockInput = false;
            clearUserParameter.InputParameter = booleanUpdateParameter;
            clearUserParameter.OutputFormat = ListResponseFormat.BlocksOnly;
            clearUserParameter.OutputParameter = booleanUpdateParameter;

            ScpiCommand getVisibleTracesCommand = new ScpiCommand(new ScpiParameter[] { clearUserParameter }, commandUIAction);
            ScpiQuery getVisibleTracesQuery = new ScpiQuery(null, queryUIAction, new ScpiParameter[] { clearUserParameter });
            return new ScpiNode(nodeName, getVisibleTracesCommand, getVisibleTracesQuery);
        }

        /// <summary>
        /// Order matters here. The external hook runs first. Then recomputation is turned off and
        /// pending requests are dropped, so no queued request runs against values that are being
        /// reset. `_inPreset` is set before `ResetViewCCCfg` and before the base preset, and the
        /// traces are cleared last.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            if (OnPresettingAction != null)
            {
                OnPresettingAction();
            }
            // Marks the parameters as changed, so the next result is computed from the preset
            // values.
            _parameterChanged = true;
            _canRecomputation = false;
            ClearRecomputationRequest();
            _inPreset = true;
            ResetViewCCCfg();
            base.OnPresetting(sender, e);
            this.ClearTraces();
        }

        public System.Action OnPresettingAction { get; set; }

        public System.Action OnPresettedAction { get; set; }

        /// <summary>
        /// The base preset finishes before `_inPreset` is cleared, and only then does the external
        /// hook run, so the hook sees the measurement out of preset.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            _inPreset = false;

            if (OnPresettedAction != null)
            {
                OnPresettedAction();
            }
        }

        /// <summary>
        /// Converts the saved table into the current layout, then hands it to the base recall. When
        /// the carrier 0 parameter set key is missing, the table is treated as legacy and converted
        /// into the carrier 0 dictionary. Otherwise each carrier's subtable has its allocations
        /// recalled. Older averaging and trigger keys are then mapped onto the newer parameters.
        /// </summary>
        public override void RecallingState(Hashtable data)
        {
            // This is the carrier 0 sub-dictionary, and it is the only target of a legacy
            // conversion.
            DataDictionary rootDataDic = base.DataDictionary.SafeGet<DataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[0]);
            if (!data.Contains(LteAdvCevmNameStrings.LteAdvParamSet[0]))
            {
                //This is legacy format, needs conversion
                FormatParameterSetSerializer.RecallLegacyLteState(rootDataDic, this.Name, data);
            }
            else
            {
                foreach (string lteAdvParam in LteAdvEvmNameStrings.LteAdvParamSet)
                {
                    // A carrier whose subtable is missing is skipped, so its parameters keep their
                    // current values.
                    Hashtable subData = (Hashtable)data[lteAdvParam];
                    if (subData != null)
                    {
                        IDataDictionary subDataDic = base.DataDictionary.SafeGet<IDataDictionary>(lteAdvParam);

                        // Without the license, the stored flag is removed and the two modulation
                        // type arrays are checked, so values this build does not accept are not
                        // recalled.
                        bool licensed = LteAdvEvmParamsChecker.IsLteAdvLicensed(IsTdd);
                        if (!licensed && subData.Contains("DemodLTEHOMEnabled"))
                        {
                            subData.Remove("DemodLTEHOMEnabled");

                            // These record old state value that is out of range of this release. Force to default value.
                            LteAdvParameterSetSerializer.CheckCWKeyInState(subData, "DemodLTE_DL_U_ModType_Array");
                            LteAdvParameterSetSerializer.CheckCWKeyInState(subData, "DemodLTE_DL_U_CW1_ModType_Array");
                        }

                        // The allocation tables are restored from the subtable. Any keys removed
                        // above have already been taken out of this subtable.
                        BriroDor.Measurements.Lte.LteEvmRbStateRecall.RecallAllocations(subData, subDataDic, IsTdd);
                    }
                }
            }

            //Only set newer parameters if this file doesn't have new Lte Adv parameters
            if (!data.Contains("LteAdvEvmNumberOfAverages") && data.Contains(NameStringMeas.NumberOfAverages))
            {
                // Migration from an older key: this applies only when the file lacks the newer
                // LTE-Advanced key but has the older one.
                int numAvg = (int)data[NameStringMeas.NumberOfAverages];
                this.DataDictionary.SafeGet<IIntParameter>("LteAdvEvmNumberOfAverages").Value = numAvg;
            }
            if (!data.Contains("LteAdvEvmAvgEnable") && data.Contains(NameStringNewMeas.AvgEnable))
            {
                bool avgEnable = (bool)data[NameStringNewMeas.AvgEnable];
                this.DataDictionary.SafeGet<IBooleanParameter>("LteAdvEvmAvgEnable").Value = avgEnable;
            }

            // An older trigger style becomes a `TriggerSource`. For example, Magnitude becomes
            // IFMag, and ProtFrameAligned becomes MacResultStart.
            if (!data.Contains("TriggerSource") && data.Contains(NameStringMeas.TriggerType))
            {
                BriroDor.Measurements.VSA.TriggerStyle oldTriggerStyle = (BriroDor.Measurements.VSA.TriggerStyle)(data[NameStringMeas.TriggerType]);
                IEnumParameter pTrigSrc = this.DataDictionary.SafeGet<IEnumParameter>("TriggerSource");
                switch (oldTriggerStyle)
                {
                    case BriroDor.Measurements.VSA.TriggerStyle.Free:
                    case BriroDor.Measurements.VSA.TriggerStyle.Channel:
                    // Free, Channel and any other style not listed fall back to
                    // `MeasurementDefault`.
                    default:
                        pTrigSrc.Value = TriggerSource.MeasurementDefault;
                        break;
                    case BriroDor.Measurements.VSA.TriggerStyle.Magnitude:
                        pTrigSrc.Value = TriggerSource.IFMag;
                        break;
                    case BriroDor.Measurements.VSA.TriggerStyle.External1:
                        pTrigSrc.Value = TriggerSource.External1;
                        break;
                    case BriroDor.Measurements.VSA.TriggerStyle.ProtocolEvt:
                        pTrigSrc.Value = TriggerSource.MacCaptureResult;
                        break;
                    case BriroDor.Measurements.VSA.TriggerStyle.ProtChanDet:
                        pTrigSrc.Value = TriggerSource.MacChannelResult;
                        break;
                    case BriroDor.Measurements.VSA.TriggerStyle.ProtFrameAligned:
                        pTrigSrc.Value = TriggerSource.MacResultStart;
                        break;
                }
            }

            // This runs last, so the base recall receives the same table after any keys were
            // removed above.
            base.RecallingState(data);
        }

        /// <summary>
        /// For each carrier, trims the PDSCH, PUSCH and PUCCH allocation tables in the saved data
        /// against that carrier's count arrays, then lets the base class save.
        /// </summary>
        public override void SavingState(Hashtable data)
        {
            //Shrink Table        
            for (int i = 0; i < MAX_COMPONENT_CARRIER; i++)
            {
                string lteAdvParamSetStr = LteAdvCevmNameStrings.LteAdvParamSet[i];
                IDataDictionary ccDataDic = DataDictionary.SafeGet<IDataDictionary>(lteAdvParamSetStr);
                Hashtable ccdata = data[lteAdvParamSetStr] as Hashtable;

                // Each table is trimmed against its own count array together with the list of keys
                // that belongs to it.
                IIntParameterArray countParameter = ccDataDic.SafeGet<IIntParameterArray>("DemodLTE_DL_U_Count_Array");
                List<string> namsList = LteEvmRbStateRecall.GetPdschAllocKeyList(IsTdd);
                LteEvmRbStateRecall.ShrinkTable(ccdata, ccDataDic, namsList, countParameter);

                countParameter = ccDataDic.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_Count_Array");
                namsList = LteEvmRbStateRecall.GetPuschSlotKeyList();
                LteEvmRbStateRecall.ShrinkTable(ccdata, ccDataDic, namsList, countParameter);

                countParameter = ccDataDic.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_Count_Array");
                namsList = LteEvmRbStateRecall.GetPucchSlotKeyList();
                LteEvmRbStateRecall.ShrinkTable(ccdata, ccDataDic, namsList, countParameter);
            }

            base.SavingState(data);
        }

        protected override void OnApplicationStateRecalling(object sender, EventArgs e)
        {
            // Recomputation is turned off and pending requests are cleared before the base recall
            // starts, so no queued request runs while the recall is in progress.
            _canRecomputation = false;
            ClearRecomputationRequest();
            base.OnApplicationStateRecalling(sender, e);
        }

        /// <summary>
        /// Resets all six view slots to the default view. The first four slots show CC0 with fixed
        /// trace names, and the last two are unassigned.
        /// </summary>
        private void ResetViewCCCfg()
        {
            _viewCCCfg[0].CCIndex = ViewCCConfig.ViewCCIndex.CC0;
            _viewCCCfg[0].TraceName = "Layer IQ Meas1";
            _viewCCCfg[1].CCIndex = ViewCCConfig.ViewCCIndex.CC0;
            _viewCCCfg[1].TraceName = "Spectrum1";
            _viewCCCfg[2].CCIndex = ViewCCConfig.ViewCCIndex.CC0;
            _viewCCCfg[2].TraceName = "Layer Error Vector Spectrum1";
            _viewCCCfg[3].CCIndex = ViewCCConfig.ViewCCIndex.CC0;
            _viewCCCfg[3].TraceName = "Demod Error Summary1";
            _viewCCCfg[4].CCIndex = ViewCCConfig.ViewCCIndex.None;
            _viewCCCfg[4].TraceName = "";
            _viewCCCfg[5].CCIndex = ViewCCConfig.ViewCCIndex.None;
            _viewCCCfg[5].TraceName = "";
        }

        /// <summary>
        /// ORs together the carrier values of every assigned view slot, treating each `CCIndex` as
        /// a bit flag. Slots set to None add nothing.
        /// </summary>
        private int GetActiveCCNumber()
        {
            int ret = 0;
            for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                ret |= (int)((_viewCCCfg[i].CCIndex == ViewCCConfig.ViewCCIndex.None) ? 0 : _viewCCCfg[i].CCIndex);
            }
            return ret;
        }

        /// <summary>
        /// Copies each slot's carrier and trace name into the previous configuration, which the
        /// change helpers below use as their baseline.
        /// </summary>
        private void SaveViewCCCfg2Prev()
        {
            for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                _viewCCCfgPrev[i].CCIndex = _viewCCCfg[i].CCIndex;
                _viewCCCfgPrev[i].TraceName = _viewCCCfg[i].TraceName;
            }
        }

        /// <summary>
        /// Returns the carrier bits that are in the current configuration but not in the previous
        /// one. For example, a previous mask of 0b01 and a current mask of 0b11 give 0b10.
        /// </summary>
        private int GetNewTraceCCNumber()
        {
            int tempPrev = 0;
            int temp = 0;
            for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                tempPrev |= (int)((_viewCCCfgPrev[i].CCIndex == ViewCCConfig.ViewCCIndex.None) ? 0 : _viewCCCfgPrev[i].CCIndex);
                temp |= (int)((_viewCCCfg[i].CCIndex == ViewCCConfig.ViewCCIndex.None) ? 0 : _viewCCCfg[i].CCIndex);
            }
            return (~tempPrev) & temp;
        }

        /// <summary>
        /// A slot adds its current carrier value only when its previous entry was assigned. A slot
        /// that was None in the previous configuration adds nothing, whatever it holds now.
        /// </summary>
        private int GetActiveTraceCCNumber()
        {
            int temp = 0;
            for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                temp |= (int)((_viewCCCfgPrev[i].CCIndex == ViewCCConfig.ViewCCIndex.None) ? 0 : _viewCCCfg[i].CCIndex);
            }
            return temp;
        }

        /// <summary>
        /// Collects the carriers of current slots that have no previous slot with the same carrier
        /// and the same trace name (names compared ignoring case), then removes the newly shown
        /// carriers. For example, an unmatched mask of 0b11 and a new mask of 0b10 give 0b01: a
        /// carrier that was already shown but now appears in a different view.
        /// </summary>
        private int GetChangedTraceCCNumber()
        {
            int temp = 0;
            for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                if (_viewCCCfg[i].CCIndex != ViewCCConfig.ViewCCIndex.None)
                {
                    bool bFind = false;
                    for (int j = 0; j < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; j++)
                    {
                        // Any previous slot can match, so moving a view to another slot without
                        // changing it does not count as a change.
                        if (_viewCCCfg[i].CCIndex == _viewCCCfgPrev[j].CCIndex && string.Compare(_viewCCCfg[i].TraceName, _viewCCCfgPrev[j].TraceName, true) == 0)
                        {
                            bFind = true;
                            break;
                        }
                    }
                    if (!bFind)
                    {
                        temp |= (int)_viewCCCfg[i].CCIndex;
                    }
                }
            }
            // XOR, rather than a bitwise clear, gives the same result only because every new
            // carrier bit is also unmatched above.
            return temp ^ GetNewTraceCCNumber();
        }

        /// <summary>
        /// Before starting, the measurement resets its acquisition and recomputation flags so the
        /// run begins with a fresh acquisition.
        /// </summary>
        public override void Start()
        {
            _noAcq = true;
            _canRecomputation = false;
            _inRecomputation = false;
            _parameterChanged = true;
            base.Start();
            // Requests are cleared again after `base.Start`, which also drops any that were queued
            // while the base start was running.
            ClearRecomputationRequest();
        }

        public override void Stop()
        {
            // Pending requests are dropped before the base stop runs, so none of them is left
            // waiting after the measurement stops.
            ClearRecomputationRequest();
            base.Stop();
        }
    }
}
