/*
 * Registers instrument settings and actions as SCPI commands in two parallel forms. The first is a
 * sorted command list that AddNodes later turns into a ScpiTree. The second is one SamManager
 * table per node number, from MinNodeIndex to MaxNodeIndex. The dictionary array and the SAM list
 * array given to each Add method are indexed by node offset, so element i belongs to node i +
 * MinNodeIndex. Command-list entries are small IScpiData adapters that map an incoming numeric
 * suffix back to a dictionary or action by subtracting MinNodeIndex. Mnemonics write numeric
 * suffixes as "<max>" or "<base,max>": ConvertMnemonic and RemoveFirstNumericSuffix rewrite them
 * for SAM, GetScpiNode parses them into tree nodes, and AddNodes only sees entries added before it
 * runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using Keysight.SA.Data.CdfExtensions;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Provides abstract ScpiParameters which is accessible by SCPI
    /// for settings defined in one or more dictionaries.
    /// </summary>
    public class ParameterSetScpiBase
    {
        /// <summary>
        /// Selector for the optional argument that numeric queries take: MINimum returns the
        /// parameter's lower limit, MAXimum its upper limit, and Default, whose SCPI name is empty,
        /// returns the current value.
        /// </summary>
        [UnitList]
        private enum QueryParameterValue
        {
            [ScpiName("MINimum")]
            Minimum,
            [ScpiName("")]
            [GuiName("")]
            Default,
            [ScpiName("MAXimum")]
            Maximum
        };

        /// <summary>
        /// Contract read by the private AddNode when it builds a tree leaf: the data element typing
        /// the command argument and query response, the command and query delegates (null meaning
        /// that form is absent), visibility, and whether queries take the MIN/MAX selector.
        /// </summary>
        protected interface IScpiData
        {
            DataElement DataElement
            {
                get;
            }

            Delegate CommandAction
            {
                get;
            }

            Delegate QueryAction
            {
                get;
            }

            bool CustomerVisible
            {
                get;
            }

            bool IsNumeric
            {
                get;
            }
        }

        public SAMManager SamManager
        {
            get; private set;
        }

        /// <summary>
        /// Node number that maps to dictionaries[0] and samLists[0]; every adapter subtracts it
        /// from the incoming first numeric suffix.
        /// </summary>
        public int MinNodeIndex
        {
            get; private set;
        }

        /// <summary>
        /// Last node number served, inclusive.
        /// </summary>
        public int MaxNodeIndex
        {
            get; private set;
        }

        /// <summary>
        /// Inclusive count, e.g. MinNodeIndex 1 and MaxNodeIndex 4 give 4; every per-node loop runs
        /// this many times, so the dictionary, SAM list and action arrays need at least this many
        /// elements.
        /// </summary>
        public int NodeCount
        {
            get { return MaxNodeIndex - MinNodeIndex + 1; }
        }

        #region Constructor
        /// <summary>
        /// Stores the range without checking it; with the maximum below the minimum NodeCount is
        /// zero or negative and the per-node loops run no times.
        /// </summary>
        public ParameterSetScpiBase (SAMManager manager, int minNodeIndex, int maxNodeIndex)
        {
            SamManager = manager;
            MinNodeIndex = minNodeIndex;
            MaxNodeIndex = maxNodeIndex;
        }
        #endregion

        /// <summary>
        /// Walks every parameter and parameter array in each extender's SCPI table and registers it
        /// in commandList under its command mnemonic, or its query mnemonic when it has no command.
        /// It also registers it once per alias and once per node in the matching SAM list. Scalars
        /// become FormatParameter entries and arrays become IndexedFormatParameter entries; a key
        /// of any other type is skipped. SortedList.Add throws on a mnemonic or alias already in
        /// the list, and a null extender array registers nothing.
        /// </summary>
        protected void AddCommands (
            SortedList<string, IScpiData> commandList,
            SortedList[] samLists, 
            IDataDictionary[] dictionaries, ScpiExtender[] scpiExtenders)
        {
            if (scpiExtenders == null) { return; }

            // Shared by both branches; RemoveFirstNumericSuffix sets it to where the first "<...>"
            // suffix started, which is where each node number is inserted.
            int indexPosition;
            foreach (ScpiExtender scpiExtender in scpiExtenders)
            {
                ICollection keys = scpiExtender.ScpiTable.Keys;

                foreach (object key in keys)
                {
                    // Keys are tried as IParameter first and then as IParameterArray.
                    IParameter param = key as IParameter;
                    if (param != null)
                    {
                        string command = scpiExtender.GetScpiCommand(param);
                        string query = scpiExtender.GetScpiQuery(param);
                        ArrayList aliases = scpiExtender.GetScpiAlias(param);
                        // A null command or query string means the extender does not expose that
                        // form; the two flags decide which delegates the adapter publishes.
                        bool isCommand = command != null;
                        bool isQuery = query != null;
                        bool isNumeric = param is INumericParameter;

                        // For @Interfaces
                        string mnemonic = isCommand ? command : query;
                        // The adapter keeps the whole dictionaries array and looks the parameter
                        // up by key at call time, so this one entry serves every node; the node
                        // comes from the first numeric suffix of the incoming header.
                        commandList.Add(mnemonic, new FormatParameter(MinNodeIndex, dictionaries, param.Key, isCommand, isQuery, isNumeric) { CustomerVisible = param.CustomerVisible });

                        if (aliases != null)
                        {
                            foreach (string alias in aliases)
                            {
                                // Aliases get the same adapter but with isNumeric false, so an
                                // alias query takes no MIN/MAX selector.
                                commandList.Add(alias, new FormatParameter(MinNodeIndex, dictionaries, param.Key, isCommand, isQuery, false) { CustomerVisible = param.CustomerVisible });
                            }
                        }

                        // For SAM
                        mnemonic = RemoveFirstNumericSuffix(mnemonic, out indexPosition);
                        // Example: ":NODE<4>:LEVel" with MinNodeIndex 1 and four nodes loses "<4>"
                        // at position 5 and yields ":NODE1:LEVel" through ":NODE4:LEVel". The
                        // mnemonic is expected to hold a "<...>" suffix; with no '<',
                        // indexPosition is -1 and Insert throws.
                        for (int i = 0; i < NodeCount; i++)
                        {
                            string mne = mnemonic.Insert(indexPosition, (i + MinNodeIndex).ToString());
                            // A query-only entry gets "?" appended so its SAM name is the query
                            // form; anything with a command keeps the bare header.
                            if (!isCommand && isQuery)
                            {
                                mne += "?";
                            }
                            // Each node's SAM entry is bound to that node's own parameter
                            // instance, fetched by key from dictionaries[i].
                            SamManager.AddParameterToTable(dictionaries[i].SafeGet<IParameter>(param.Key), mne, samLists[i]);
                        }
                    }
                    else
                    {
                        // Same flow as the scalar branch, with array adapters and array SAM
                        // registration.
                        IParameterArray paramArray = key as IParameterArray;
                        if (paramArray != null)
                        {
                            string command = scpiExtender.GetArrayScpiCommand(paramArray);
                            string query = scpiExtender.GetArrayScpiQuery(paramArray);
                            ArrayList aliases = scpiExtender.GetArrayScpiAlias(paramArray);
                            bool isCommand = command != null;
                            bool isQuery = query != null;
                            bool isNumeric = paramArray is INumericParameterArray;

                            // For @Interfaces
                            string mnemonic = isCommand ? command : query;
                            int index;
                            bool isZeroBased;
                            // IndexOf finds the first '>', so the substring begins after the node
                            // suffix and ValidateNumericSuffix reads the array index suffix. For
                            // ":NODE<4>:ITEM<0,7>" it parses "<0,7>", reports zero-based, and
                            // HasZeroBasedIndex2 then makes ITEM0 address element 0.
                            int lastIndex = mnemonic.IndexOf('>');
                            ValidateNumericSuffix(mnemonic.Substring(lastIndex + 1), out index, out isZeroBased);
                            commandList.Add(mnemonic, new IndexedFormatParameter(MinNodeIndex, dictionaries, paramArray.Key, isCommand, isQuery, isNumeric) { HasZeroBasedIndex2 = isZeroBased, CustomerVisible = paramArray.CustomerVisible});

                            if (aliases != null)
                            {
                                foreach (string alias in aliases)
                                {
                                    // Aliases reuse the index base parsed from the main mnemonic;
                                    // the alias text itself is not parsed.
                                    commandList.Add(alias, new IndexedFormatParameter(MinNodeIndex, dictionaries, paramArray.Key, isCommand, isQuery, false) { HasZeroBasedIndex2 = isZeroBased, CustomerVisible = paramArray.CustomerVisible});
                                }
                            }

                            // For SAM
                            mnemonic = RemoveFirstNumericSuffix(mnemonic, out indexPosition);
                            for (int i = 0; i < NodeCount; i++)
                            {
                                // Only the node suffix is filled in; the array suffix stays in the
                                // text handed to AddParameterArrayToTable, e.g.
                                // ":NODE2:ITEM<0,7>".
                                string mne = mnemonic.Insert(indexPosition, (i + MinNodeIndex).ToString());
                                if (!isCommand && isQuery)
                                {
                                    mne += "?";
                                }
                                SamManager.AddParameterArrayToTable(dictionaries[i].SafeGet<IParameterArray>(paramArray.Key), mne, samLists[i]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers a list-valued parameter addressed by node, outer index and inner index, as in
        /// ":NODE&lt;4&gt;:ROW&lt;8&gt;:COLumn&lt;0,3&gt;". The command-list entry is always added;
        /// SAM entries and their constraint parameters are built only when customerVisible is true.
        /// The outer index base is read from the mnemonic, while lastIndexZeroBased sets the inner
        /// base for the command list.
        /// </summary>
        protected void AddDoubleIndexedCommand(
            SortedList<string, IScpiData> commandList,
            SortedList[] samLists, 
            IDataDictionary[] dictionaries, 
            string mnemonic, string key, string displayName, 
            bool isCommand = true, bool isQuery = true, bool lastIndexZeroBased = false, bool customerVisible = true)
        {
            // For @Interfaces
            int outerMax;
            // After the first '>' the text is ":ROW<8>:COLumn<0,3>", and ValidateNumericSuffix
            // reads only its first "<...>", so "<8>" gives a one-based outer index and "<0,8>"
            // would give a zero-based one.
            bool outerZeroBased;
            ValidateNumericSuffix(mnemonic.Substring(mnemonic.IndexOf('>') + 1), out outerMax, out outerZeroBased);
            commandList.Add(mnemonic, new DoubleIndexedFormatParameter(MinNodeIndex, dictionaries, key, isCommand, isQuery) { HasZeroBasedIndex2 = outerZeroBased, HasZeroBasedIndex3 = lastIndexZeroBased, CustomerVisible = customerVisible});

            if (!customerVisible)
            {
                return;
            }

            // For SAM
            int indexPosition = mnemonic.IndexOf("<");
            // With the example this yields ":NODE:ROW{1:8}:COLumn{0:3}"; indexPosition, the first
            // '<' of the original, is where "NODE" ends, so the node number goes there.
            string converted = ConvertMnemonic(mnemonic);
            // The first pair returned here is used as the outer index range.
            int[] limits = SamManager.ParseAndGetMinMax(converted);

            // Create constraint parameter arrays
            IIntParameter constraint1 = new IntParameter();
            // MaxValue is a count rather than the top index: limits 1 and 8 give 8, and both Value
            // and DefaultValue start at that count. NotSaved keeps these helper parameters out of
            // save and recall.
            constraint1.Key = displayName + "Constraint1";
            constraint1.MinValue = limits[0];
            constraint1.MaxValue = (limits[1] - limits[0]) + 1;
            constraint1.Value = constraint1.MaxValue;
            constraint1.DefaultValue = constraint1.Value;
            constraint1.SaveRecallType = SaveRecallType.NotSaved;
            // Limits for the inner-most array index
            limits = SamManager.ParseAndGetMinMax(converted.Substring(converted.LastIndexOf('{') - 1));
            // The substring starts one character before the last '{', e.g. "n{0:3}", so this
            // second parse reads only the inner range.
            IIntParameterArray constraint2 = new IntParameterArray();
            constraint2.Key = displayName + "Constraint2";
            // One inner constraint per outer position: Size is the outer count, so 8 rows give 8
            // elements.
            constraint2.Size = constraint1.MaxValue;
            constraint2.MinimumValue = limits[0];
            // Again a count, e.g. limits 0 and 3 give 4, and every element below starts at 4.
            constraint2.MaximumValue = (limits[1] - limits[0]) + 1;
            constraint2.SaveRecallType = SaveRecallType.NotSaved;
            foreach (IIntParameter item in constraint2)
            {
                item.Value = constraint2.MaximumValue;
                item.DefaultValue = item.Value;
            }

            // Now register commands to SAM table
            for (int i = 0; i < NodeCount; i++)
            {
                // Node 2 gives ":NODE2:ROW{1:8}:COLumn{0:3}"; every node points at its own list
                // parameter but shares the same two constraint objects.
                string mne = converted.Insert(indexPosition, (i + MinNodeIndex).ToString());
                SamManager.AddTwoDimensionalScpiCommandToTable(dictionaries[i].SafeGet<IListParameterArray>(key), displayName, mne, constraint1, constraint2, null, samLists[i]);
            }
        }

        /// <summary>
        /// Registers an array whose elements can each be unavailable. The command-list entry covers
        /// every element but refuses disabled ones at call time. The SAM table instead gets one
        /// scalar entry per element whose DefaultEnableState is true and nothing for the others.
        /// The inner index defaults to zero-based here.
        /// </summary>
        protected void AddSingleIndexedWithEnableCheckCommand(
            SortedList<string, IScpiData> commandList,
            SortedList[] samLists,
            IDataDictionary[] dictionaries,
            string mnemonic, string key, bool isCommand = true, bool isQuery = true, bool lastIndexZeroBased = true, bool customerVisible = true, bool isNumeric = false)
        {
            // For @Interfaces
            // The last index is base 0
            commandList.Add(mnemonic, new IndexedWithEnableCheckFormatParameter(MinNodeIndex, dictionaries, key, isCommand, isQuery, isNumeric) { HasZeroBasedIndex2 = lastIndexZeroBased, CustomerVisible = customerVisible});

            // Hidden entries stay in the command list only.
            if (!customerVisible)
            {
                return;
            }

            // For SAM
            int indexPosition = mnemonic.IndexOf("<");
            string converted = ConvertMnemonic(mnemonic);
            // The range parsed here drives the element loop below.
            int[] limits = SamManager.ParseAndGetMinMax(converted);
            // Now register commands to SAM table
            for (int i = 0; i < NodeCount; i++)
            {
                // E.g. ":NODE<4>:ITEM<0,7>" for node 1 gives ":NODE1:ITEM{0:7}".
                string mne = converted.Insert(indexPosition, (i + MinNodeIndex).ToString());
                // Add to table only if the default value is enabled
                int indexStart = mne.IndexOf('{');
                int indexEnd = mne.IndexOf('}');
                // j runs over the parsed range inclusive and is used directly as the array index,
                // so for "{0:7}" elements 0 through 7 are visited.
                for (int j = limits[0]; j <= limits[1]; j++)
                {
                    IParameter param = dictionaries[i].SafeGet<IParameterArray>(key)[j];
                    // The enable state is read once here at registration; later changes do not add
                    // or remove SAM entries.
                    if (param.DefaultEnableState)
                    {
                        // Replaces the whole "{...}" with the element number, e.g.
                        // ":NODE1:ITEM{0:7}" with j = 3 gives ":NODE1:ITEM3".
                        string mneNested = mne.Replace(mne.Substring(indexStart, indexEnd - indexStart + 1), j.ToString());
                        SamManager.AddParameterToTable(param, mneNested, samLists[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Registers a parameterless action per node: the command list gets a FormatAction that
        /// runs actions[node - MinNodeIndex], and each SAM list gets an immediate command bound to
        /// its own action. The mnemonic must contain a "&lt;...&gt;" node suffix, because
        /// ConvertMnemonic removes the first one unconditionally.
        /// </summary>
        protected void AddAction(
            SortedList<string, IScpiData> commandList,
            SortedList[] samLists, string mnemonic, Action[] actions, string displayName)
        {
            // For @Interfaces
            commandList.Add(mnemonic, new FormatAction(MinNodeIndex, actions));

            // For SAM
            int indexPosition = mnemonic.IndexOf("<");
            string converted = ConvertMnemonic(mnemonic);
            for (int i = 0; i < NodeCount; i++)
            {
                // E.g. ":NODE<4>:RESet" with MinNodeIndex 1 gives ":NODE1:RESet" for i = 0.
                string mne = converted.Insert(indexPosition, (i + MinNodeIndex).ToString());
                SamManager.AddImmediateCommandScpiToTable(displayName, mne, actions[i], null, samLists[i]);
            }
        }

        /// <summary>
        /// Like AddAction for actions taking one extra index: the command list passes the second
        /// numeric suffix to actions[node offset] unchanged, with no base adjustment, and SAM gets
        /// a one-dimensional immediate action per node.
        /// </summary>
        protected void AddIndexedAction(
            SortedList<string, IScpiData> commandList,
            SortedList[] samLists, string mnemonic, Action<int>[] actions, string displayName)
        {
            // For @Interfaces
            commandList.Add(mnemonic, new IndexedFormatAction(MinNodeIndex, actions));

            // For SAM
            int indexPosition = mnemonic.IndexOf("<");
            string converted = ConvertMnemonic(mnemonic);
            for (int i = 0; i < NodeCount; i++)
            {
                string mne = converted.Insert(indexPosition, (i + MinNodeIndex).ToString());
                SamManager.AddOneDimensionalImmediateActionCommandToTable(displayName, mne, actions[i], samLists[i]);
            }
        }

        /// <summary>
        /// Variant whose action also takes an argument of type T; dataElement describes that
        /// argument, and AddNode places it after the numeric suffixes in the command's data
        /// elements.
        /// </summary>
        protected void AddIndexedAction<T>(
            SortedList<string, IScpiData> commandList,
            SortedList[] samLists, string mnemonic, Action<int, T>[] actions, DataElement dataElement, string displayName)
        {
            // For @Interfaces
            commandList.Add(mnemonic, new ParameterizedIndexedFormatAction<T>(MinNodeIndex, actions, dataElement));

            // For SAM
            int indexPosition = mnemonic.IndexOf("<");
            string converted = ConvertMnemonic(mnemonic);
            for (int i = 0; i < NodeCount; i++)
            {
                string mne = converted.Insert(indexPosition, (i + MinNodeIndex).ToString());
                SamManager.AddOneDimensionalImmediateScpiCommandWithOneArgToTable<T>(displayName, mne, actions[i], samLists[i]);
            }
        }

        /// <summary>
        /// Action counterpart of AddDoubleIndexedCommand: the two indices after the node reach the
        /// node's action unchanged. SAM registration builds the same pair of count-style
        /// constraints, and hidden actions go to the command list only.
        /// </summary>
        protected void AddDoubleIndexedAction(
            SortedList<string, IScpiData> commandList,
            SortedList[] samLists, string mnemonic, Action<int, int>[] actions, string displayName, bool customerVisible = true)
        {
            // For @Interfaces
            commandList.Add(mnemonic, new DoubleIndexedFormatAction(MinNodeIndex, actions) { CustomerVisible = customerVisible });

            if (!customerVisible)
            {
                return;
            }

            // For SAM
            int indexPosition = mnemonic.IndexOf("<");
            string converted = ConvertMnemonic(mnemonic);
            // The first pair returned is used as the outer index range, as in
            // AddDoubleIndexedCommand.
            int[] limits = SamManager.ParseAndGetMinMax(converted);

            // Create constraint parameter arrays
            IIntParameter constraint1 = new IntParameter();
            constraint1.Key = displayName + "Constraint1";
            constraint1.MinValue = limits[0];
            // Count, not top index: limits 1 and 8 give 8.
            constraint1.MaxValue = (limits[1] - limits[0]) + 1;
            constraint1.Value = constraint1.MaxValue;
            constraint1.DefaultValue = constraint1.Value;
            constraint1.SaveRecallType = SaveRecallType.NotSaved;
            // Limits for the inner-most array index
            limits = SamManager.ParseAndGetMinMax(converted.Substring(converted.LastIndexOf('{') - 1));
            IIntParameterArray constraint2 = new IntParameterArray();
            constraint2.Key = displayName + "Constraint2";
            constraint2.Size = constraint1.MaxValue;
            constraint2.MinimumValue = limits[0];
            // Inner limits 0 and 3 give a count of 4, and each of the constraint1.MaxValue
            // elements starts at 4.
            constraint2.MaximumValue = (limits[1] - limits[0]) + 1;
            constraint2.SaveRecallType = SaveRecallType.NotSaved;
            foreach (IIntParameter item in constraint2)
            {
                item.Value = constraint2.MaximumValue;
                item.DefaultValue = item.Value;
            }

            // Now register commands to SAM table
            for (int i = 0; i < NodeCount; i++)
            {
                string mne = converted.Insert(indexPosition, (i + MinNodeIndex).ToString());
                // Each node's action is registered with the shared constraint objects.
                SamManager.AddTwoDimensionalImmediateActionCommandToTable(displayName, mne, actions[i], constraint1, constraint2, samLists[i]);
            }
        }

        /// <summary>
        /// Rewrites a "&lt;...&gt;" mnemonic into SAM range notation. The first suffix, the node
        /// number, is removed; each later "&lt;base,max&gt;" becomes "{base:max}" and each
        /// "&lt;max&gt;" becomes "{1:max}". Example:
        /// ":NODE&lt;4&gt;:ROW&lt;8&gt;:COLumn&lt;0,3&gt;" becomes ":NODE:ROW{1:8}:COLumn{0:3}".
        /// With no '&lt;' in the text, Remove gets -1 and throws.
        /// </summary>
        protected static string ConvertMnemonic(string mnemonic)
        {
            // Remove optional suffix
            int index1 = mnemonic.IndexOf("<");
            int index2 = mnemonic.IndexOf(">");
            mnemonic = mnemonic.Remove(index1, (index2 - index1 + 1));

            // Each pass rewrites the leftmost remaining pair and searches again; rewritten
            // brackets are no longer '<' or '>', so the loop ends when none are left.
            index1 = mnemonic.IndexOf("<");
            index2 = mnemonic.IndexOf(">");
            while (index1 != -1 && index2 != -1)
            {
                if (mnemonic.Substring(index1, (index2 - index1 + 1)).Contains(","))
                {
                    // IndexOf finds the first comma in the whole string; earlier pairs already had
                    // theirs turned into ':', so as long as no other comma precedes it, this is
                    // the comma of the current pair. Every step swaps one character for one, so
                    // index1, comma and index2 stay valid through the chain.
                    int comma = mnemonic.IndexOf(",");
                    mnemonic = mnemonic.Remove(index1, 1).Insert(index1, "{").Remove(comma, 1).Insert(comma, ":").Remove(index2, 1).Insert(index2, "}");
                }
                else
                {
                    // '>' is replaced before "{1:" is inserted, because that three-character
                    // insert at index1 would shift index2 by two; e.g. "<8>" becomes "{1:8}".
                    mnemonic = mnemonic.Remove(index2, 1).Insert(index2, "}").Remove(index1, 1).Insert(index1, "{1:");
                }
                index1 = mnemonic.IndexOf("<");
                index2 = mnemonic.IndexOf(">");
            }
            return mnemonic;
        }

        /// <summary>
        /// Strips the first "&lt;...&gt;" and reports its start through first, e.g.
        /// ":NODE&lt;4&gt;:LEVel" gives ":NODE:LEVel" and 5. Without a well-ordered pair the text
        /// comes back unchanged and first keeps IndexOf's result, -1 when there is no '&lt;'.
        /// </summary>
        private static string RemoveFirstNumericSuffix(string mnemonic, out int first)
        {
            first = mnemonic.IndexOf("<");
            int last = mnemonic.IndexOf(">");
            if (first >= 0 && last >= 0 && last > first)
            {
                return mnemonic.Remove(first, last - first + 1);
            }

            return mnemonic;
        }

        /// <summary>
        /// SortedList enumerates in key order, so tree nodes are created in that order rather than
        /// registration order, and a shared parent node is created by the first command whose path
        /// reaches it.
        /// </summary>
        protected static void AddNodes(ScpiTree tree, SortedList<string, IScpiData> commandList)
        {
            foreach (KeyValuePair<string, IScpiData> cmdPair in commandList)
            {
                AddNode(tree, cmdPair.Key, cmdPair.Value);
            }
        }

        private static void AddNode(ScpiTree tree, string command, IScpiData data)
        {
            // Moves optional-node brackets so a split on ':' keeps them with their node:
            // "[:SENSe]:LEVel" becomes ":[SENSe]:LEVel".
            command = command.Replace("[:", ":[");
            // Splits at the last ':' into parent path and leaf, e.g. ":NODE<4>:ITEM<0,7>" gives
            // ":NODE<4>" and "ITEM<0,7>"; a command without ':' makes Substring(0, -1) throw.
            int lastIndex = command.LastIndexOf(':');
            string parentNodes = command.Substring(0, lastIndex);
            string mnemonic = command.Substring(lastIndex + 1);

            // GetScpiNode appends the suffix of each suffixed parent on the path, outermost first,
            // so they line up with the leading int arguments of the adapter delegates.
            List<NumericSuffixDataElement> suffixes = new List<NumericSuffixDataElement>();
            ScpiNode parentNode = GetScpiNode(tree.Root, parentNodes, suffixes);

            // Only the outermost suffix is examined, and it is flagged only when its MinValue is
            // 0, i.e. a zero-based suffix.
            if (suffixes.Count > 0 && suffixes[0].MinValue == 0)
            {
                suffixes[0].UseMinimumAsDefault = true;
            }

            AddNode(parentNode, mnemonic, data, suffixes.ToArray());
        }

        /// <summary>
        /// Turns one IScpiData into the command and query actions for a leaf. Data elements are
        /// ordered as numeric suffixes first, then the value or MIN/MAX selector, which is the
        /// argument order of the adapter delegates.
        /// </summary>
        private static ScpiNode AddNode(ScpiNode parentNode, string mnemonic, IScpiData data, NumericSuffixDataElement[] suffixes)
        {
            // Read once because adapters such as FormatParameter build a new DataElement on every
            // get, and the command, the query and the ScpiParameter must share one instance.
            var dataElement = data.DataElement;

            CommandUIAction command = null;
            Delegate commandAction = data.CommandAction;
            if (commandAction != null)
            {
                DataElement[] dataElements;
                if (dataElement != null)
                {
                    List<DataElement> list = new List<DataElement>();
                    list.AddRange(suffixes);
                    list.Add(dataElement);
                    dataElements = list.ToArray();
                }
                else
                {
                    // Without a data element the command takes only the numeric suffixes, as the
                    // action adapters need.
                    dataElements = suffixes;
                }
                command = new CommandUIAction(commandAction, dataElements: dataElements);
            }

            EnumParameter minMaxDefaultParameter = null;
            QueryUIAction query = null;
            Delegate queryAction = data.QueryAction;
            if (queryAction != null)
            {
                if (data.IsNumeric)
                {
                    // The selector is created with Default as its value and marked optional, then
                    // added after the suffixes; the same EnumParameter goes to CreateScpiNode as
                    // the query's input parameter.
                    EnumDataElement minMaxDefaultElement = new EnumDataElement(QueryParameterValue.Default);
                    minMaxDefaultParameter = new EnumParameter(minMaxDefaultElement) { IsOptional = true };
                    List<DataElement> list = new List<DataElement>();
                    list.AddRange(suffixes);
                    list.Add(minMaxDefaultElement);
                    query = new QueryUIAction(queryAction, dataElement, list.ToArray());
                }
                else
                {
                    // Non-numeric queries take only the suffixes and return the data element's
                    // value.
                    query = new QueryUIAction(queryAction, dataElement, suffixes);
                }
            }

            // CreateScpiParameter gives null for a null data element, which CreateScpiNode turns
            // into a command with no argument and a query with no response parameter.
            ScpiNode node = AddNode(parentNode, mnemonic, command, query, CreateScpiParameter(dataElement), minMaxDefaultParameter);
            node.CustomerVisible = data.CustomerVisible;
            return node;
        }

        /// <summary>
        /// Adds one leaf below searchRootNode; a mnemonic that still contains ':' is split and its
        /// path walked with GetScpiNode, creating missing intermediate nodes. Throws
        /// ArgumentNullException for a null root, ArgumentException for an empty mnemonic, and
        /// ApplicationException when FindChild already finds the name with '[' and ']' trimmed.
        /// </summary>
        private static ScpiNode AddNode(ScpiNode searchRootNode, string mnemonic, CommandUIAction commandAction, QueryUIAction queryAction, ScpiParameter scpiParameter, EnumParameter minMaxDefaultParameter)
        {
            if (searchRootNode == null)
            {
                throw new ArgumentNullException();
            }
            if (string.IsNullOrEmpty(mnemonic))
            {
                throw new ArgumentException();
            }

            // Leading and trailing ':' are dropped so ":LEVel" is treated as a direct child name.
            mnemonic = mnemonic.Trim(new char[] { ':' });
            ScpiNode parentNode;
            string newMnemonic;
            if (mnemonic.Contains(":"))
            {
                List<string> list = new List<string>(mnemonic.Replace("[:", ":[").Split(':'));
                newMnemonic = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                // This overload collects no numeric suffixes.
                parentNode = GetScpiNode(searchRootNode, list);
            }
            else
            {
                newMnemonic = mnemonic;
                parentNode = searchRootNode;
            }
            if (parentNode.FindChild(newMnemonic.Trim(new char[] { '[', ']' })) != null)
            {
                throw new ApplicationException("Specified node \"" + newMnemonic + "\" already exists.");
            }

            ScpiNode newNode = CreateScpiNode(newMnemonic, commandAction, queryAction, scpiParameter, minMaxDefaultParameter);
            parentNode.AddChild(newNode);
            return newNode;
        }

        /// <summary>
        /// Requires a command, a query or both, otherwise ArgumentException. The ScpiParameter
        /// types the command's argument and the query's response. When minMaxDefaultParameter is
        /// given it becomes the query's input, so a numeric query takes the MIN/MAX selector and
        /// returns the value.
        /// </summary>
        internal static ScpiNode CreateScpiNode(string mnemonic, CommandUIAction commandAction, QueryUIAction queryAction, ScpiParameter scpiParameter, EnumParameter minMaxDefaultParameter)
        {
            if (commandAction == null && queryAction == null)
            {
                throw new ArgumentException("Either command or query should be available.");
            }

            ScpiCommand commandNode = null;
            if (commandAction != null)
            {
                if (scpiParameter == null)
                {
                    // since scpiParameter is unknown, assume no parameter at the lowest level but node parameter can occur at any level
                    commandNode = new ScpiCommand(null, commandAction);
                }
                else
                {
                    // The command's single argument is the value described by scpiParameter.
                    commandNode = new ScpiCommand(new ScpiParameter[] { scpiParameter }, commandAction);
                }
            }

            ScpiQuery queryNode = null;
            if (queryAction != null)
            {
                if (scpiParameter == null)
                {
                    // No data element means the query has neither an input nor a response
                    // parameter list.
                    queryNode = new ScpiQuery(null, queryAction, null);
                }
                else if (minMaxDefaultParameter == null)
                {
                    queryNode = new ScpiQuery(null, queryAction, new ScpiParameter[] { scpiParameter });
                }
                else
                {
                    queryNode = new ScpiQuery(new ScpiParameter[] { minMaxDefaultParameter }, queryAction, new ScpiParameter[] { scpiParameter });
                }
            }

            return new ScpiNode(mnemonic, commandNode, queryNode);
        }

        /// <summary>
        /// Finds or creates the node chain for a ':'-separated path below searchRootNode and
        /// returns its last node; a null or empty path returns the root itself. When
        /// numericSuffixes is supplied, the suffix of each suffixed node on the path is appended to
        /// it in order.
        /// </summary>
        public static ScpiNode GetScpiNode(ScpiNode searchRootNode, string mnemonic, List<NumericSuffixDataElement> numericSuffixes = null)
        {
            if (searchRootNode == null)
            {
                throw new ArgumentNullException();
            }
            if (string.IsNullOrEmpty(mnemonic))
            {
                return searchRootNode;
            }

            // Same "[:" normalisation as AddNode; trimming outer ':' keeps Split from producing
            // empty first and last segments.
            mnemonic = mnemonic.Replace("[:", ":[").Trim(new char[] { ':' });
            return GetScpiNode(searchRootNode, new List<string>(mnemonic.Split(':')), numericSuffixes);
        }

        /// <summary>
        /// Handles the first segment, then removes it and recurses on the rest, so the list passed
        /// in is consumed; both callers pass a list built just for the call. An empty first segment
        /// ends the walk at the current node.
        /// </summary>
        private static ScpiNode GetScpiNode(ScpiNode searchRootNode, IList<string> mnemonics, List<NumericSuffixDataElement> numericSuffixes = null)
        {
            if (searchRootNode == null || mnemonics == null)
            {
                throw new ArgumentNullException();
            }
            if (mnemonics.Count == 0 || string.IsNullOrEmpty(mnemonics[0]))
            {
                return searchRootNode;
            }

            string node;
            int maxNumericSuffix;
            bool isZeroBased;
            bool hasNumericSuffix = ValidateNumericSuffix(mnemonics[0], out maxNumericSuffix, out isZeroBased);
            bool isOptional = false;
            if (hasNumericSuffix)
            {
                // An optional suffixed segment such as "[NODE<4>]" becomes "[NODE]", keeping the
                // brackets for the created node; a plain "NODE<4>" becomes "NODE".
                isOptional = ValidateOptionalNumericSuffix(mnemonics[0]);
                if (isOptional)
                {
                    node = mnemonics[0].Substring(0, mnemonics[0].IndexOf('<')) + "]";
                }
                else
                {
                    node = mnemonics[0].Substring(0, mnemonics[0].IndexOf('<'));
                }
            }
            else
            {
                node = mnemonics[0];
            }

            // The lookup uses the name with brackets trimmed.
            ScpiNode parentNode = searchRootNode.FindChild(node.Trim(new char[] { '[', ']' }));
            if (parentNode == null)
            {
                // A new node takes this segment's suffix: base and max from ValidateNumericSuffix,
                // with false as the third argument.
                parentNode = searchRootNode.AddChild(node);

                if (hasNumericSuffix)
                {
                    parentNode.NumericSuffix = new SANumericSuffixDataElement(isZeroBased, maxNumericSuffix, false);
                }
            }
            else
            {
                // An existing node must agree with the segment: both suffixed or both not, and the
                // same max. A zero-based segment also needs a zero-based
                // SANumericSuffixDataElement. Any mismatch throws ApplicationException, so every
                // mnemonic sharing a parent must write that parent's suffix the same way.
                if (hasNumericSuffix && parentNode.NumericSuffix == null)
                {
                    throw new ApplicationException("Inconsistent numeric suffix: Node \"" + parentNode + "\" does not have numeric suffix.");
                }
                if (!hasNumericSuffix && parentNode.NumericSuffix != null)
                {
                    throw new ApplicationException("Inconsistent numeric suffix: Node \"" + parentNode + "\" has numeric suffix.");
                }

                if (hasNumericSuffix && parentNode.NumericSuffix != null)
                {
                    if (isZeroBased)
                    {
                        var numSuffix = parentNode.NumericSuffix as SANumericSuffixDataElement;
                        if (numSuffix == null || !numSuffix.IsZeroBased)
                        {
                            throw new ApplicationException("Inconsistent numeric suffix: Numeric suffix of node \"" + parentNode + "\" is not zero based.");
                        }
                    }
                    if (maxNumericSuffix != parentNode.NumericSuffix.MaxValue)
                    {
                        throw new ApplicationException("Inconsistent numeric suffix: Numeric suffix of node \"" + parentNode + "\" has differnt max value.");
                    }
                }
            }

            // Runs for both new and existing nodes, so every suffixed node on the path is
            // collected.
            if (numericSuffixes != null && parentNode.NumericSuffix != null)
            {
                numericSuffixes.Add(parentNode.NumericSuffix);
            }

            if (mnemonics.Count == 1)
            {
                return parentNode;
            }
            else
            {
                // Removing the head is what advances the recursion; the tail is handled below
                // parentNode.
                mnemonics.RemoveAt(0);
                return GetScpiNode(parentNode, mnemonics, numericSuffixes);
            }
        }

        /// <summary>
        /// Maps a parameter to the DataElement used for SCPI parsing, copying its default and
        /// limits. Checks run in order and the first match wins, so frequency, relative amplitude
        /// and time parameters are caught before the generic double case. Null gives null and an
        /// unsupported type throws ArgumentException.
        /// </summary>
        protected static DataElement CreateDataElement(IParameter parameter)
        {
            if (parameter == null)
            {
                return null;
            }
            else if (parameter is IDoubleParameter)
            {
                IDoubleParameter doubleParameter = parameter as IDoubleParameter;
                if (doubleParameter is IFrequencyParameter)
                {
                    return new FrequencyDataElement(doubleParameter.DefaultValue, doubleParameter.Accuracy, doubleParameter.NanAllowed, doubleParameter.MinValue, doubleParameter.MaxValue);
                }
                else if (doubleParameter is IRelativeAmplitudeParameter)
                {
                    return new FixedUnitDataElement(doubleParameter.DefaultValue, typeof(RelativeAmplitudeUnit), doubleParameter.Accuracy, doubleParameter.MinValue, doubleParameter.MaxValue);
                }
                else if (doubleParameter is ITimeParameter)
                {
                    return new TimeDataElement(doubleParameter.DefaultValue, doubleParameter.Accuracy, doubleParameter.NanAllowed, doubleParameter.MinValue, doubleParameter.MaxValue);
                }
                else
                {
                    return new DoubleDataElement(doubleParameter.DefaultValue, doubleParameter.Accuracy, doubleParameter.MinValue, doubleParameter.MaxValue);
                }
            }
            else if (parameter is IIntParameter)
            {
                IIntParameter intParameter = parameter as IIntParameter;
                // Integers get a step of 1.
                return new IntDataElement(intParameter.DefaultValue, intParameter.MinValue, intParameter.MaxValue) { StepProvider = new LinearSequenceProvider<int>(1) };
            }
            else if (parameter is IBooleanParameter)
            {
                // Boolean, enum and string elements take only the default value, cast from
                // DefaultValue; a default of another type makes the cast throw
                // InvalidCastException.
                return new BooleanDataElement((bool)parameter.DefaultValue);
            }
            else if (parameter is IEnumParameter)
            {
                return new EnumDataElement((Enum)parameter.DefaultValue);
            }
            else if (parameter is IStringParameter)
            {
                return new StringDataElement((string)parameter.DefaultValue);
            }
            else
            {
                throw new ArgumentException("Unexpected argument type " + parameter.GetType().ToString() + " detected.");
            }
        }

        /// <summary>
        /// Chooses the ScpiParameter kind for a data element; the checks run in this order and the
        /// first match wins. Null gives null and an unmatched type throws ArgumentException.
        /// </summary>
        private static ScpiParameter CreateScpiParameter(DataElement dataElement)
        {
            if (dataElement == null)
            {
                return null;
            }
            else if (dataElement is DoubleDataElement)
            {
                DoubleDataElement doubleDataElement = dataElement as DoubleDataElement;
                return new ScpiNumericParameter(doubleDataElement) { DefaultEnabled = true } ;
            }
            else if (dataElement is BooleanDataElement)
            {
                BooleanDataElement booleanDataElement = dataElement as BooleanDataElement;
                return new BoolParameter(booleanDataElement);
            }
            else if (dataElement is EnumDataElement) 
            {
                EnumDataElement enumDataElement = dataElement as EnumDataElement;
                return new EnumParameter(enumDataElement);
            }
            else if (dataElement is StringDataElement)
            {
                StringDataElement stringDataElement = dataElement as StringDataElement;
                return new StringParameter(stringDataElement);
            }
            else if (dataElement is IntDataElement)
            {
                IntDataElement intDataElement = dataElement as IntDataElement;
                return new ScpiNumericParameter<int>(intDataElement) { DefaultEnabled = true };
            }
            else
            {
                throw new ArgumentException("Unexpected argument type " + dataElement.GetType().ToString() + " detected.");
            }
        }

        /// <summary>
        /// Parses the first "&lt;...&gt;" in the text: "&lt;max&gt;" is one-based, "&lt;0,max&gt;"
        /// zero-based and "&lt;1,max&gt;" one-based. Returns false with max 0 when neither bracket
        /// is present. Throws ArgumentException for an empty suffix such as "&lt;&gt;", a base
        /// other than 0 or 1, or a max that int.Parse rejects. Examples: "ITEM&lt;0,7&gt;" gives
        /// true, 7, zero-based; "NODE&lt;4&gt;" gives true, 4, one-based.
        /// </summary>
        private static bool ValidateNumericSuffix(string mnenonic, out int maxNumericSuffix, out bool isZeroBased)
        {
            int start = mnenonic.IndexOf('<');
            int end = mnenonic.IndexOf('>');
            if (start < 0 && end < 0)
            {
                maxNumericSuffix = 0;
                isZeroBased = false;
                return false;
            }
            else if (end - start > 1)
            {
                string suffix = mnenonic.Substring(start + 1, end - start - 1);
                // Only the text before the first comma is the base; everything after it must parse
                // as the max.
                int comma = suffix.IndexOf(',');
                if (comma >= 0)
                {
                    string baseIndexStr = suffix.Substring(0, comma);
                    if (baseIndexStr == "0")
                    {
                        isZeroBased = true;
                    }
                    else if (baseIndexStr == "1")
                    {
                        isZeroBased = false;
                    }
                    else
                    {
                        throw new ArgumentException("Base index must be either 0 or 1.");
                    }
                    string maxIndexStr = suffix.Substring(comma + 1);

                    try
                    {
                        // Any parse failure, format or overflow alike, is rethrown as
                        // ArgumentException naming the text.
                        maxNumericSuffix = int.Parse(maxIndexStr);
                    }
                    catch
                    {
                        throw new ArgumentException("Failed to parse string \"" + maxIndexStr + "\".");
                    }
                }
                else
                {
                    // Without a base the suffix is one-based.
                    isZeroBased = false;
                    try
                    {
                        maxNumericSuffix = int.Parse(suffix);
                    }
                    catch
                    {
                        throw new ArgumentException("Failed to parse string \"" + suffix + "\".");
                    }
                }

                return true;
            }
            else
            {
                throw new ArgumentException("Max value of numeric suffix must be specified.");
            }
        }

        /// <summary>
        /// True when a '[' comes before "&gt;]", as in "[NODE&lt;4&gt;]", meaning the suffixed node
        /// itself is optional. "[NODE]&lt;4&gt;" gives false because "&gt;]" is absent, and
        /// "NODE&lt;4&gt;" gives false because neither is present.
        /// </summary>
        private static bool ValidateOptionalNumericSuffix(string mnenonic)
        {
            int start = mnenonic.IndexOf('[');
            int end = mnenonic.IndexOf(">]");
            if (start < 0 && end < 0)
            {
                return false;
            }
            else if (end - start > 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Base for the command-list adapters: the data element and both delegates default to null,
        /// so a subclass overrides only what it offers. CustomerVisible starts true. StartIndex
        /// holds MinNodeIndex so MapIndex can turn a node suffix into an array index.
        /// </summary>
        protected abstract class ScpiDataBase : IScpiData
        {
            public virtual DataElement DataElement { get { return null; } }

            public virtual Delegate CommandAction { get { return null; } }

            public virtual Delegate QueryAction { get { return null; } }

            /// <summary>
            /// Settable so the Add methods can copy visibility in through object initializers.
            /// </summary>
            public virtual bool CustomerVisible { get; set; }

            public int StartIndex
            {
                get; private set;
            }

            public virtual bool IsNumeric
            {
                get { return false; }
            }

            protected ScpiDataBase(int startIndex)
            {
                CustomerVisible = true;
                StartIndex = startIndex;
            }

            /// <summary>
            /// E.g. StartIndex 1 and suffix 3 give index 2; a suffix outside the node range makes
            /// the following array access throw.
            /// </summary>
            protected int MapIndex(int index)
            {
                return index - StartIndex;
            }
        }

        /// <summary>
        /// Adapter for a scalar parameter stored under the same key in every node's dictionary;
        /// reads and writes go to the node chosen by the first numeric suffix.
        /// </summary>
        private class FormatParameter : ScpiDataBase
        {
            private readonly IDataDictionary[] _dictionaries;
            private readonly string _key;
            private readonly bool _isCommand;
            private readonly bool _isQuery;
            private readonly bool _isNumeric;

            public override DataElement DataElement
            {
                // Node 0's parameter supplies the default and limits for all nodes in the tree,
                // and a new element is built on every get.
                get { return CreateDataElement(_dictionaries[0].SafeGet<IParameter>(_key)); }
            }

            public override Delegate CommandAction
            {
                // A new delegate is built on each get; null means no command form.
                get { return _isCommand ? new Action<int, object>(SetValue) : null; }
            }

            public override Delegate QueryAction
            {
                get
                {
                    if (_isQuery)
                    {
                        // Both delegate types bind to a GetValue overload chosen by signature, so
                        // numeric queries receive the MIN/MAX selector as a second argument.
                        return _isNumeric ? new ScpiQueryDelegate(GetValue) : new Func<int, object>(GetValue);
                    }
                    return null;
                }
            }

            public override bool IsNumeric
            {
                get
                {
                    return _isNumeric;
                }
            }

            public FormatParameter(int startIndex, IDataDictionary[] dictionaries, string key, bool isCommand = true, bool isQuery = true, bool isNumeric = false)
                : base(startIndex)
            {
                _dictionaries = dictionaries;
                _key = key;
                _isCommand = isCommand;
                _isQuery = isQuery;
                _isNumeric = isNumeric;
            }

            private void SetValue(int index, object value)
            {
                _dictionaries[MapIndex(index)].SafeGet<IParameter>(_key).Value = value;
            }

            private object GetValue(int index)
            {
                return _dictionaries[MapIndex(index)].SafeGet<IParameter>(_key).Value;
            }

            /// <summary>
            /// MIN and MAX return the parameter's limits; Default, and any value outside the three,
            /// return the current value.
            /// </summary>
            private object GetValue(int index, QueryParameterValue queryParameterValue)
            {
                object value;
                switch (queryParameterValue)
                {
                    case QueryParameterValue.Minimum:
                        value = _dictionaries[MapIndex(index)].SafeGet<INumericParameter>(_key).MinValue;
                        break;
                    case QueryParameterValue.Maximum:
                        value = _dictionaries[MapIndex(index)].SafeGet<INumericParameter>(_key).MaxValue;
                        break;
                    case QueryParameterValue.Default:
                    default:
                        value = _dictionaries[MapIndex(index)].SafeGet<INumericParameter>(_key).Value;
                        break;
                }
                return value;
            }
        }

        /// <summary>
        /// Adapter that runs the node's parameterless action; it has no query and no data element.
        /// </summary>
        private class FormatAction : ScpiDataBase
        {
            private readonly Action[] _actions;

            public override Delegate CommandAction
            {
                get { return new Action<int>(Invoke); }
            }

            public FormatAction(int startIndex, Action[] actions)
                : base(startIndex)
            {
                _actions = actions;
            }

            /// <summary>
            /// The first numeric suffix selects the action after MapIndex.
            /// </summary>
            private void Invoke(int index)
            {
                _actions[MapIndex(index)].Invoke();
            }
        }

        /// <summary>
        /// Adapter for an array parameter addressed by node suffix then element suffix, with the
        /// element suffix adjusted by HasZeroBasedIndex2.
        /// </summary>
        private class IndexedFormatParameter : ScpiDataBase
        {
            /// <summary>
            /// Protected so IndexedWithEnableCheckFormatParameter can reach the same dictionaries
            /// and key.
            /// </summary>
            protected readonly IDataDictionary[] _dictionaries;
            protected readonly string _key;
            private readonly bool _isCommand;
            private readonly bool _isQuery;
            private readonly bool _isNumeric;

            /// <summary>
            /// When false the element suffix is one-based and is decremented before indexing, so
            /// ITEM1 reaches element 0; when true ITEM0 reaches element 0.
            /// </summary>
            public bool HasZeroBasedIndex2
            {
                get;
                set;
            }

            public override DataElement DataElement
            {
                // Element 0 of node 0's array describes the value of every element and node.
                get { return CreateDataElement(_dictionaries[0].SafeGet<IParameterArray>(_key)[0]); }
            }

            public override Delegate CommandAction
            {
                get { return _isCommand ? new Action<int, int, object>(SetValue) : null; }
            }

            public override Delegate QueryAction
            {
                get
                {
                    if (_isQuery)
                    {
                        return _isNumeric ? new ScpiQueryParameterArrayDelegate(GetValue) : new Func<int, int, object>(GetValue);
                    }
                    return null;
                }
            }

            public override bool IsNumeric
            {
                get
                {
                    return _isNumeric;
                }
            }

            public IndexedFormatParameter(int startIndex, IDataDictionary[] dictionaries, string key, bool isCommand = true, bool isQuery = true, bool isNumeric = false)
                : base(startIndex)
            {
                _dictionaries = dictionaries;
                _key = key;
                _isCommand = isCommand;
                _isQuery = isQuery;
                _isNumeric = isNumeric;
            }

            /// <summary>
            /// E.g. one-based, StartIndex 1, suffixes 2 and 3: dictionaries[1], element 2.
            /// </summary>
            private void SetValue(int index1, int index2, object value)
            {
                if (!HasZeroBasedIndex2)
                {
                    index2--;
                }
                _dictionaries[MapIndex(index1)].SafeGet<IParameterArray>(_key)[index2].Value = value;
            }

            private object GetValue(int index1, int index2)
            {
                if (!HasZeroBasedIndex2)
                {
                    index2--;
                }
                return _dictionaries[MapIndex(index1)].SafeGet<IParameterArray>(_key)[index2].Value;
            }

            /// <summary>
            /// Same MIN/MAX/Default selection as FormatParameter, applied to one array element.
            /// </summary>
            private object GetValue(int index1, int index2, QueryParameterValue queryParameterValue)
            {
                if (!HasZeroBasedIndex2)
                {
                    index2--;
                }
                object value;
                switch (queryParameterValue)
                {
                    case QueryParameterValue.Minimum:
                        value = _dictionaries[MapIndex(index1)].SafeGet<INumericParameterArray>(_key)[index2].MinValue;
                        break;
                    case QueryParameterValue.Maximum:
                        value = _dictionaries[MapIndex(index1)].SafeGet<INumericParameterArray>(_key)[index2].MaxValue;
                        break;
                    case QueryParameterValue.Default:
                    default:
                        value = _dictionaries[MapIndex(index1)].SafeGet<INumericParameterArray>(_key)[index2].Value;
                        break;
                }
                return value;
            }
        }

        /// <summary>
        /// Same addressing as IndexedFormatParameter, but every set and get first checks the
        /// element's DefaultEnableState. A disabled element raises an InstrumentException with
        /// UndefinedHeader, so it answers as if its header did not exist.
        /// </summary>
        private class IndexedWithEnableCheckFormatParameter : IndexedFormatParameter
        {
            /// <summary>
            /// These fields shadow the base's private flags; the base is built with command and
            /// query false, and the overrides here publish this class's own SetValue and GetValue.
            /// </summary>
            private readonly bool _isCommand;
            private readonly bool _isQuery;
            private readonly bool _isNumeric;

            public override Delegate CommandAction
            {
                get { return _isCommand ? new Action<int, int, object>(SetValue) : null; }
            }

            public override Delegate QueryAction
            {
                get
                {
                    if (_isQuery)
                    {
                        return _isNumeric ? new ScpiQueryParameterArrayDelegate(GetValue) : new Func<int, int, object>(GetValue);
                    }
                    return null;
                }
            }

            public IndexedWithEnableCheckFormatParameter(int startIndex, IDataDictionary[] dictionaries, string key, bool isCommand = true, bool isQuery = true, bool isNumeric = false)
                : base(startIndex, dictionaries, key, false, false, isNumeric)
            {
                _isCommand = isCommand;
                _isQuery = isQuery;
                _isNumeric = isNumeric;
            }

            public override bool IsNumeric
            {
                get
                {
                    return _isNumeric;
                }
            }

            private void SetValue(int index1, int index2, object value)
            {
                if (!HasZeroBasedIndex2)
                {
                    index2--;
                }
                IParameter param = _dictionaries[MapIndex(index1)].SafeGet<IParameterArray>(_key)[index2];
                // Checked before the write, so a disabled element is never changed.
                if (!param.DefaultEnableState)
                {
                    throw new InstrumentException(ScpiStatusNumber.UndefinedHeader, Keysight.SA.Data.Resources.SACOM_Subframe_undefined, "Subframe not defined");
                }
                param.Value = value;
            }

            private object GetValue(int index1, int index2)
            {
                if (!HasZeroBasedIndex2)
                {
                    index2--;
                }
                IParameter param = _dictionaries[MapIndex(index1)].SafeGet<IParameterArray>(_key)[index2];
                if (!param.DefaultEnableState)
                {
                    throw new InstrumentException(ScpiStatusNumber.UndefinedHeader, Keysight.SA.Data.Resources.SACOM_Subframe_undefined, "Subframe not defined");
                }
                return param.Value;
            }

            private object GetValue(int index1, int index2, QueryParameterValue queryParameterValue)
            {
                if (!HasZeroBasedIndex2)
                {
                    index2--;
                }
                IParameter param = _dictionaries[MapIndex(index1)].SafeGet<IParameterArray>(_key)[index2];
                // The check uses the element fetched as IParameter; the value or limit is then
                // fetched again as a numeric array element.
                if (!param.DefaultEnableState)
                {
                    throw new InstrumentException(ScpiStatusNumber.UndefinedHeader, Keysight.SA.Data.Resources.SACOM_Subframe_undefined, "Subframe not defined");
                }
                object value;
                switch (queryParameterValue)
                {
                    case QueryParameterValue.Minimum:
                        value = _dictionaries[MapIndex(index1)].SafeGet<INumericParameterArray>(_key)[index2].MinValue;
                        break;
                    case QueryParameterValue.Maximum:
                        value = _dictionaries[MapIndex(index1)].SafeGet<INumericParameterArray>(_key)[index2].MaxValue;
                        break;
                    case QueryParameterValue.Default:
                    default:
                        value = _dictionaries[MapIndex(index1)].SafeGet<INumericParameterArray>(_key)[index2].Value;
                        break;
                }
                return value;
            }
        }

        /// <summary>
        /// Adapter for an action taking one index: the node suffix picks the action and the second
        /// suffix is passed unchanged, with no base adjustment.
        /// </summary>
        private class IndexedFormatAction : ScpiDataBase
        {
            private readonly Action<int>[] _actions;

            public override Delegate CommandAction
            {
                get { return new Action<int, int>(Invoke); }
            }

            public IndexedFormatAction(int startIndex, Action<int>[] actions)
                : base(startIndex)
            {
                _actions = actions;
            }

            private void Invoke(int index1, int index2)
            {
                _actions[MapIndex(index1)].Invoke(index2);
            }
        }

        /// <summary>
        /// Like IndexedFormatAction with an extra argument of type T; its data element is exposed
        /// as DataElement so AddNode places it after the suffixes.
        /// </summary>
        private class ParameterizedIndexedFormatAction<T> : ScpiDataBase
        {
            private readonly Action<int, T>[] _actions;
            /// <summary>
            /// Supplied by the caller rather than derived from a parameter, since the argument is
            /// not a stored setting.
            /// </summary>
            private readonly DataElement _dataElement;

            public override DataElement DataElement
            {
                get { return _dataElement; }
            }

            public override Delegate CommandAction
            {
                get { return new Action<int, int, T>(Invoke); }
            }

            public ParameterizedIndexedFormatAction(int startIndex, Action<int, T>[] actions, DataElement dataElement)
                : base(startIndex)
            {
                _actions = actions;
                _dataElement = dataElement;
            }

            private void Invoke(int index1, int index2, T argument)
            {
                _actions[MapIndex(index1)].Invoke(index2, argument);
            }
        }

        /// <summary>
        /// Adapter for a list-valued array: the node suffix selects the dictionary, the second
        /// suffix an element of the IListParameterArray, and the third a position inside that
        /// element's list. It has no MIN/MAX query form.
        /// </summary>
        private class DoubleIndexedFormatParameter : ScpiDataBase
        {
            private readonly IDataDictionary[] _dictionaries;
            private readonly string _key;
            private readonly bool _isCommand;
            private readonly bool _isQuery;

            /// <summary>
            /// Base of the second suffix; false means it is decremented before indexing the array.
            /// </summary>
            public bool HasZeroBasedIndex2
            {
                get;
                set;
            }

            /// <summary>
            /// Base of the third suffix inside the list; false means it is decremented.
            /// </summary>
            public bool HasZeroBasedIndex3
            {
                get;
                set;
            }

            public override DataElement DataElement
            {
                // The element type of node 0's first list describes every value in every list.
                get { return CreateDataElement(_dictionaries[0].SafeGet<IListParameterArray>(_key)[0].ElementType); }
            }

            public override Delegate CommandAction
            {
                get { return _isCommand ? new Action<int, int, int, object>(SetValue) : null; }
            }

            public override Delegate QueryAction
            {
                get { return _isQuery ? new Func<int, int, int, object>(GetValue) : null; }
            }

            public DoubleIndexedFormatParameter(int startIndex, IDataDictionary[] dictionaries, string key, bool isCommand = true, bool isQuery = true)
                : base(startIndex)
            {
                _dictionaries = dictionaries;
                _key = key;
                _isCommand = isCommand;
                _isQuery = isQuery;
                // An object initializer, as in AddDoubleIndexedCommand, runs after this and
                // replaces the value.
                HasZeroBasedIndex3 = false;
            }

            /// <summary>
            /// E.g. both one-based, StartIndex 1, suffixes 1, 2, 3: dictionary 0, list 1, position
            /// 2.
            /// </summary>
            private void SetValue(int index1, int index2, int index3, object value)
            {
                if (!HasZeroBasedIndex3)
                {
                    index3--;
                }
                // index2 follows HasZeroBasedIndex2 and index3 follows HasZeroBasedIndex3.
                var parameter = _dictionaries[MapIndex(index1)].SafeGet<IListParameterArray>(_key)[HasZeroBasedIndex2 ? index2 : index2 - 1];
                // The list is copied to an array, one position is changed, and a new ListValue is
                // assigned back through the Value setter, so the whole list value is replaced
                // rather than edited in place.
                var array = parameter.Value.ToArray();
                array.SetValue(value, index3);
                parameter.Value = new ListValue(array);
            }

            private object GetValue(int index1, int index2, int index3)
            {
                if (!HasZeroBasedIndex3)
                {
                    index3--;
                }
                // Index mapping matches SetValue, but only the selected position is read.
                return _dictionaries[MapIndex(index1)].SafeGet<IListParameterArray>(_key)[HasZeroBasedIndex2 ? index2 : index2 - 1].Value[index3];
            }
        }

        /// <summary>
        /// Action adapter with two indices after the node suffix, both passed through unchanged.
        /// </summary>
        private class DoubleIndexedFormatAction : ScpiDataBase
        {
            private readonly Action<int, int>[] _actions;

            public override Delegate CommandAction
            {
                get { return new Action<int, int, int>(Invoke); }
            }

            public DoubleIndexedFormatAction(int startIndex, Action<int, int>[] actions)
                : base(startIndex)
            {
                _actions = actions;
            }

            /// <summary>
            /// Only index1 is mapped; index2 and index3 reach the action exactly as parsed.
            /// </summary>
            private void Invoke(int index1, int index2, int index3)
            {
                _actions[MapIndex(index1)].Invoke(index2, index3);
            }
        }

        // UIAdapter generates commands/queries from delegate type
        //
        // [queries]
        // all arguments must be declared and be in the same order as scpiparameters
        private delegate object ScpiQueryDelegate(int numericSuffix, QueryParameterValue queryParameterValue);

        // [queries]
        // all arguments must be declared and be in the same order as scpiparameters
        private delegate object ScpiQueryParameterArrayDelegate(int numericSuffix1, int numericSuffix2, QueryParameterValue queryParameterValue);

        // [queries]
        // all arguments must be declared and be in the same order as scpiparameters
        private delegate object ScpiQueryDoubleParameterArrayDelegate(int numericSuffix1, int numericSuffix2, int numericSuffix3, QueryParameterValue queryParameterValue);
    }
}
