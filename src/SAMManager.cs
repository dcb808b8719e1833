/*
 * Builds and maintains a sorted table that maps SCPI command strings to the parameters,
 * parameter-array elements or command objects that serve them, and tracks measurement entries
 * whose enable flags it watches. Callers feed it through AddScpiCommands and the Add* methods,
 * each of which strips optional-node and suffix markers from the command text. These methods may
 * also create helper integer index parameters in the shared data dictionary under keys built from
 * MANAGER_NAME, and may raise the maximum of the selected-row parameter so a row selector can
 * reach the new entries. ValueChanged handlers on enable and display-key parameters are turned
 * into the class's own events, passing 1-based positions in the measurement list. The holder
 * classes after SAMManager are the table's values, and TwoDimensionalScpiCommand maps SCPI suffix
 * numbers onto zero-based positions in a list-parameter array.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;

using BriroDor.InstInterfaces;
namespace BriroDor.Measurements {
	/// <summary>
	/// Both constructor flags are fixed for the instance and shape every later command string:
	/// removeSenseNode drops ':SENSe' from the text, and collapseIndexedScpiCommand stores an
	/// indexed array as one ranged row instead of one row per element.
	/// </summary>
	public class SAMManager {
		/// <summary>
		/// Keeps the full command text and gives each array element its own table row.
		/// </summary>
		public SAMManager(IDataDictionary data): this(data, false, false){}
		public event System.EventHandler ParameterTextUpdated;
		public event EnableChangedEventHandler CategoryEnableChanged;
		public event EnableChangedEventHandler MeasurementEnableChanged;
		public event EnableChangedEventHandler PassFailEnableChanged;

		/// <summary>
		/// Display-key parameters and arrays already wired to UpdateDisplayKeys_ValueChanged. It is
		/// checked before subscribing, so a key listed by several measurements raises
		/// ParameterTextUpdated once per change. RemoveAllMeasInfo walks it to unsubscribe.
		/// </summary>
		private ArrayList m_invocationList = new ArrayList();
		/// <summary>
		/// The data dictionary is held by reference, not copied, and every helper index parameter
		/// is written into it. The ScpiCommandTable setter and the row-count updates look up
		/// SelectedRowNum in it.
		/// </summary>
		public SAMManager(IDataDictionary data, bool collapseIndexedScpiCommand, bool removeSenseNode) {
			this.m_data = data;
			m_measList = new ArrayList();
			m_subscribedCatList = new ArrayList();
			m_scpiCommandTable = new SortedList();
			m_paramsUpdatedByTimer = new List<Keysight.SA.Data.IParameter>();
			m_resultsUpdated = false;
			m_resultsRedraw = false;
			m_uiUpdateSyncRoot = new object();
			m_column1HeaderString = "";
			m_column2HeaderString = "";
			m_additionalCount = 0;
			this.m_collapseIndexedScpiCommand = collapseIndexedScpiCommand;
			this.m_removeSenseNode = removeSenseNode;
		}
		/// <summary>
		/// Returns the live list, so adding to it directly skips the event subscriptions that
		/// AddMeasInfo makes.
		/// </summary>
		public ArrayList MeasurementInfoList{
			get { return m_measList;}
		}

		/// <summary>
		/// Replacing the table resets the selector's maximum to the new row count, so a 40-row
		/// table gives MaxValue 40. Any increments made for the old table are discarded.
		/// </summary>
		public SortedList ScpiCommandTable{
			get{ return m_scpiCommandTable;}
			set{
				m_scpiCommandTable = value;
				var selRowNum = m_data.SafeGet<Keysight.SA.Data.IIntParameter>((Keysight.SA.Data.SettingKeyString)SAMParameterNameString.SelectedRowNum);
                selRowNum.MaxValue = m_scpiCommandTable.Count;
			}
		}
		/// <summary>
		/// Filled by SetParamNameUpdatedByTimer and returned as the list itself, so callers see
		/// later additions.
		/// </summary>
		public List<Keysight.SA.Data.IParameter> ParamsUpdatedByTimer{
			get { return m_paramsUpdatedByTimer;}
		}
		public bool ResultsUpdated{
			get{ return m_resultsUpdated;}
			set{m_resultsUpdated = value;}
		}
		/// <summary>
		/// Set to true by the category and measurement enable handlers; only a caller sets it back
		/// to false.
		/// </summary>
		public bool ResultsRedraw{
			get{ return m_resultsRedraw;}
			set{
				m_resultsRedraw = value;
			}
		}
		/// <summary>
		/// Handed out for callers to lock on; no code in this class takes the lock itself.
		/// </summary>
		public object UIUpdateSyncRoot{
			get{ return m_uiUpdateSyncRoot;}
		}
		public bool SequencedResults{
			get{ return m_sequencedResults;}
			set{ m_sequencedResults = value;}
		}
		public bool XASequencedResults{
			get{ return m_XAsequencedResults;}
			set{ m_XAsequencedResults = value;}
		}
		public string Column1HeaderString{
			get{ return m_column1HeaderString;}
			set{ m_column1HeaderString = value;}
		}
		public string Column2HeaderString{
			get{ return m_column2HeaderString;}
			set{ m_column2HeaderString = value;}
		}
		/// <summary>
		/// Category flags can be shared by several measurements, so each one is subscribed once and
		/// tracked in m_subscribedCatList. Measurement and pass/fail flags are subscribed on every
		/// call, with no such check. Each display key is looked up in m_data first as a single
		/// parameter and otherwise as an array; every element of an array is subscribed, while the
		/// array itself is recorded once.
		/// </summary>
		public void AddMeasInfo(MeasurementInfo measInfo){
			m_measList.Add(measInfo);
			if(measInfo.CategoryEnableData!= null && !m_subscribedCatList.Contains(measInfo.CategoryEnableData)){
				measInfo.CategoryEnableData.ValueChanged += new System.EventHandler(CategoryEnableData_ValueChanged);
				m_subscribedCatList.Add(measInfo.CategoryEnableData);
			}
			if(measInfo.MeasEnableData != null){
				measInfo.MeasEnableData.ValueChanged += new System.EventHandler(MeasEnableData_ValueChanged);
			}
			if( measInfo.PassFailEnableData != null){
				measInfo.PassFailEnableData.ValueChanged += new System.EventHandler(PassFailEnableData_ValueChanged);
			}
			if(measInfo.RefreshSummaryDisplayKeys != null){
				foreach(string key in measInfo.RefreshSummaryDisplayKeys) {
					Keysight.SA.Data.IParameter data = m_data[key] as Keysight.SA.Data.IParameter;
					if(data != null && !m_invocationList.Contains(data)) {
						data.ValueChanged += new System.EventHandler(UpdateDisplayKeys_ValueChanged);
						m_invocationList.Add(data);
					}
					else{
						// A key that resolves to neither a parameter nor an array is ignored.
						Keysight.SA.Data.IParameterArray array = m_data[key] as Keysight.SA.Data.IParameterArray;
						if(array != null && !m_invocationList.Contains(array))
						{
							foreach(Keysight.SA.Data.IParameter p in array) {
								p.ValueChanged +=  new System.EventHandler(UpdateDisplayKeys_ValueChanged);
							}
							m_invocationList.Add(array);
						}
					}
				}
			}
		}
		/// <summary>
		/// Detaches the handlers AddMeasInfo attached and empties all three lists, leaving the SCPI
		/// command table and its helper parameters untouched. Removing with a new delegate instance
		/// works because delegates compare equal by target and method.
		/// </summary>
		public void RemoveAllMeasInfo(){
			foreach( MeasurementInfo measInfo in m_measList){
				if(measInfo.CategoryEnableData != null){
					measInfo.CategoryEnableData.ValueChanged -= new System.EventHandler(CategoryEnableData_ValueChanged);
				}
				if(measInfo.MeasEnableData != null){
					measInfo.MeasEnableData.ValueChanged -= new System.EventHandler(MeasEnableData_ValueChanged);
				}
				if( measInfo.PassFailEnableData != null){
					measInfo.PassFailEnableData.ValueChanged -= new System.EventHandler(PassFailEnableData_ValueChanged);
				}
			}
            // m_invocationList is cleared after unsubscribing, so a later AddMeasInfo for the same
            // key subscribes it again.
            foreach (object o in m_invocationList)
            {
                if (o is Keysight.SA.Data.IParameter)
                    ((Keysight.SA.Data.IParameter)o).ValueChanged -= 
                        new System.EventHandler(UpdateDisplayKeys_ValueChanged);


                else if (o is Keysight.SA.Data.IParameterArray)
                    foreach (Keysight.SA.Data.IParameter p in (Keysight.SA.Data.IParameterArray)o)
                        p.ValueChanged -= new System.EventHandler(UpdateDisplayKeys_ValueChanged);
            }

			m_invocationList.Clear();
			m_subscribedCatList.Clear();
			m_measList.Clear();
		}

		/// <summary>
		/// Only entries that are enabled and customer visible get a row. A settable command is
		/// preferred; when the extender has none, the query form is used with '?' appended. Entries
		/// with neither still reach the table methods, which ignore a null command.
		/// </summary>
		public void AddScpiCommands(IDictionary scpiTable, Keysight.SA.AppCommon.ScpiExtender extender) {
			// Active-index parameters for list parameters are staged in this Hashtable and copied
			// into m_data after the loop, so nothing is written to m_data while scpiTable is being
			// visited. A key repeated in the staging table makes Add throw.
			Hashtable m_additionalDictionary = new Hashtable();
			foreach(DictionaryEntry entry in scpiTable) {
				Keysight.SA.Data.IParameter param = entry.Value as Keysight.SA.Data.IParameter;
				if (param != null && param.Enabled && param.CustomerVisible) {
					string command = extender.GetScpiCommand(param);
					if(command == null) {
						command = extender.GetScpiQuery(param);
						if(command != null) {
							command += "?";
						}
					}
					AddParameterToTable(param, command, m_scpiCommandTable, m_additionalDictionary);
				}
				else {
					Keysight.SA.Data.IParameterArray paramArray = entry.Value as Keysight.SA.Data.IParameterArray;
					if (paramArray != null && paramArray.Enabled && paramArray.CustomerVisible) {
						string command = extender.GetArrayScpiCommand(paramArray);
						if(command == null) {
							command = extender.GetArrayScpiQuery(paramArray);
							if(command != null) {
								command += "?";
							}
						}
						AddParameterArrayToTable(paramArray, command, m_scpiCommandTable, m_additionalDictionary);
					}
				}
			}
			foreach(DictionaryEntry entry in m_additionalDictionary) {
				m_data.Add(entry.Key, entry.Value);
			}
			// Update max row num
			Keysight.SA.Data.IIntParameter selRowNum = m_data.SafeGet<Keysight.SA.Data.IIntParameter>((Keysight.SA.Data.SettingKeyString)SAMParameterNameString.SelectedRowNum);
            // Rows added earlier through the Add*Command methods are already in Count, so Count
            // alone gives the maximum.
            selRowNum.MaxValue = m_scpiCommandTable.Count;
		}

		/// <summary>
		/// Writes any active-index parameter straight into m_data and, unlike AddScpiCommands,
		/// leaves the selected-row maximum unchanged.
		/// </summary>
		public void AddParameterToTable(Keysight.SA.Data.IParameter param, string command, SortedList commandTable) {
			AddParameterToTable(param, command, commandTable, m_data);
		}
		/// <summary>
		/// A null command adds nothing. Commands containing ':DIAG' or starting with ':SERVice' get
		/// no table row, yet a list parameter still gets its active-index parameter. The indexer
		/// overwrites, so a command string already present is remapped to this parameter instead of
		/// being duplicated.
		/// </summary>
		private void AddParameterToTable(Keysight.SA.Data.IParameter param, string command, SortedList commandTable, IDictionary dic) {
			if(command != null) {
				command = RemoveBraces(command);
				if (!command.Contains(":DIAG") && !command.StartsWith(":SERVice"))
					commandTable[command] = param;

				if (param is Keysight.SA.Data.IListParameter) {
					// A list holding 5 items gives an index parameter ranging 1..5 and starting at
					// 1. The count is read once here as an int.
					Keysight.SA.Data.IntParameter activeIndex = CreateIntParameter(MANAGER_NAME + param.Key + ACTIVE_INDEX_NAME, "Index", 1, ((Keysight.SA.Data.IListParameter)param).Value.Length);
					dic.Add(activeIndex.Key, activeIndex);
				}
			}
		}


        public void AddParameterArrayToTable(Keysight.SA.Data.IParameterArray paramArray, string command, SortedList commandTable) {
            AddParameterArrayToTable(paramArray, command, commandTable, m_data);
        }
        /// <summary>
        /// The command must carry one '&lt;...&gt;' suffix marker. Splitting on '&lt;' and '&gt;'
        /// yields the text before it, the range inside it and the text after it, and those three
        /// pieces are indexed directly.
        /// </summary>
        private void AddParameterArrayToTable(Keysight.SA.Data.IParameterArray paramArray, string command, SortedList commandTable, IDictionary dic) {
            if (command != null) {
                command = command.Replace("[", "");
                command = command.Replace("]", "");
                if (m_removeSenseNode) {
                    command = command.Replace(":SENSe", "");
                }
                var strobj = command.Split(new string[] { "<", ">" },
                                           System.StringSplitOptions.None);
                // The marker holds either a count or 'first,last', so '<4>' gives 1..4 and '<2,8>'
                // gives 2..8. For ':CALC:MARK<4>:X' the single row ':CALC:MARK{1:4}:X' maps to the
                // whole array, using the same '{min:max}' form that ParseAndGetMinMax reads. A
                // suffix parameter with that range is created once per array key.
                if (m_collapseIndexedScpiCommand == true) {
                    var splitChar = new char[] { ',' };
                    var rangeNum = strobj[1].Split(splitChar);
                    int firstIndex, secondIndex;
                    if (rangeNum.Length == 1) {
                        firstIndex = 1;
                        secondIndex = int.Parse(rangeNum[0], CultureInfo.InvariantCulture);
                    }
                    else {
                        firstIndex = int.Parse(rangeNum[0], CultureInfo.InvariantCulture);
                        secondIndex = int.Parse(rangeNum[1], CultureInfo.InvariantCulture);
                    }
                    var str = strobj[0] + "{" + firstIndex.ToString() +
                              ":" + secondIndex.ToString() + "}" + strobj[2];
                    commandTable[str] = paramArray;
                    var key = MANAGER_NAME + paramArray.Key + FIRST_PARAM_SUFFIX_NAME;
                    if (!dic.Contains(key)) {
                        var suffixIndex = CreateIntParameter(key, "Index", firstIndex, secondIndex);
                        dic[key] = suffixIndex;
                    }
                }
                else {
					// Without collapsing, elements are numbered from 1 whatever the marker holds,
					// so a 3-element array gives rows ':CALC:MARK1:X' to ':CALC:MARK3:X'. The
					// active-index key of a list element uses the zero-based element number
					// instead.
					for(int i = 0; i<paramArray.Size; i++) {
                        var str = strobj[0] + (i + 1).ToString() + strobj[2];
                        commandTable[str] = paramArray[i];
                        if (paramArray[i] is Keysight.SA.Data.IListParameter)
                        {
                            var activeIndex = CreateIntParameter((MANAGER_NAME + paramArray.Key + i.ToString() + ACTIVE_INDEX_NAME),
                                "Index", 1, ((Keysight.SA.Data.IListParameterArray)paramArray)[i].Value.Length);
                            dic.Add(activeIndex.Key, activeIndex);
                        }
					}
				}
			}
		}
        /// <summary>
        /// Records a command served by delegates instead of a data object and counts one more
        /// selectable row.
        /// </summary>
        public void AddNonDataObjectScpi(string name, string command, Delegate commandDelegate, Delegate queryDelegate, object[] commandArgs, object[] queryArgs, 
                                         Keysight.SA.Data.IParameter elementType, Keysight.SA.Data.IParameterArray refParamArray = null) {
			AddNonDataObjectScpiToTable(name, command, commandDelegate, queryDelegate, commandArgs, queryArgs, elementType, m_scpiCommandTable, refParamArray);

			IncrementRowCount();
		}
		/// <summary>
		/// SortedList.Add throws when the command string is already in the table, unlike the
		/// parameter paths, which overwrite. The query delegate is invoked once here with queryArgs
		/// and must return a ListValue. Its length sets the 1-based range of the active-index
		/// parameter, which goes straight into m_data.
		/// </summary>
		public void AddNonDataObjectScpiToTable(string name, string command, Delegate commandDelegate, Delegate queryDelegate, object[] commandArgs, object[] queryArgs, 
                                                Keysight.SA.Data.IParameter elementType, SortedList commandTable, Keysight.SA.Data.IParameterArray refParamArray = null) {
			command = RemoveBraces(command);
			commandTable.Add(command, new NonDataObjectScpiCommand(name, commandDelegate, queryDelegate, commandArgs, queryArgs, elementType, refParamArray));

			Keysight.Ccl.Api.UI.ListValue result = (Keysight.Ccl.Api.UI.ListValue)queryDelegate.DynamicInvoke(queryArgs);
			Keysight.SA.Data.IntParameter activeIndex = CreateIntParameter(MANAGER_NAME+name+ACTIVE_INDEX_NAME, "Index", 1, result.Length);
			m_data.Add(activeIndex.Key, activeIndex);
		}

		/// <summary>
		/// The callback arguments are stored with the delegate and are not invoked here.
		/// </summary>
		public void AddImmediateCommandScpi(string name, string command, Delegate callbackDelegate, params object[] callbackArgs) {
			AddImmediateCommandScpiToTable(name, command, callbackDelegate, callbackArgs, m_scpiCommandTable);
			IncrementRowCount();
		}
		public void AddImmediateCommandScpiToTable(string name, string command, Delegate callbackDelegate, object[] callbackArgs, SortedList commandTable) {
			command = RemoveBraces(command);
			commandTable.Add(command, new ImmediateScpiCommand(name, callbackDelegate, callbackArgs));
		}

		public void AddOneDimensionalImmediateActionCommand(string name, string command, Action<int> callbackDelegate) {
			AddOneDimensionalImmediateActionCommandToTable(name, command, callbackDelegate, m_scpiCommandTable);
			IncrementRowCount();
		}
		/// <summary>
		/// Reads the '{min:max}' range from the command, so ':TRIG{1:3}' gives an index parameter
		/// ranging 1..3 and starting at 1. The parameter is created only the first time a name is
		/// seen, so a later command under the same name keeps the first range.
		/// </summary>
		public void AddOneDimensionalImmediateActionCommandToTable(string name, string command, Action<int> callbackDelegate, SortedList commandTable) {
			command = RemoveBraces(command);
			int[] minMax = ParseAndGetMinMax(command);
			var firstIndex = MANAGER_NAME + name + FIRST_PARAM_SUFFIX_NAME;
			if(!m_data.Contains(firstIndex)) {
				Keysight.SA.Data.IntParameter firstIndexParam = CreateIntParameter(firstIndex, "Index", minMax[0], minMax[1]);
				m_data[firstIndex] = firstIndexParam;
			}
			commandTable.Add(command, new OneDimensionalImmediateScpiCommand(name, callbackDelegate));
		}
		/// <summary>
		/// Besides the index parameter, adds an 'Argument' integer parameter ranging 0 to
		/// int.MaxValue. Both are created only for the first command under a given name.
		/// </summary>
		public void AddOneDimensionalImmediateScpiCommandWithOneArgToTable<T>(string name, string command,
			Action<int, T> callbackDelegate, SortedList commandTable) {
			command = RemoveBraces(command);
			int[] minMax = ParseAndGetMinMax(command);
			var firstIndex = MANAGER_NAME + name + FIRST_PARAM_SUFFIX_NAME;
			if (!m_data.Contains(firstIndex))
			{
				var firstIndexParam = CreateIntParameter(firstIndex, "Index", minMax[0], minMax[1]);
				m_data[firstIndex] = firstIndexParam;
			}

			var firstArgumentName = MANAGER_NAME + name + FIRST_ARGUMENT_PARAM_NAME;
			if (!m_data.Contains(firstArgumentName))
			{
				var firstIndexParam = CreateIntParameter(firstArgumentName, "Argument", 0, int.MaxValue);
				m_data[firstArgumentName] = firstIndexParam;
			}


			commandTable.Add(command, new OneDimensionalImmediateScpiCommandWithOneArg<T>(name, callbackDelegate));
		}

		/// <summary>
		/// Passes no dynamic maximum.
		/// </summary>
		public void AddTwoDimensionalScpiCommand(Keysight.SA.Data.IListParameterArray array, string name, string command, Keysight.SA.Data.IIntParameter index1Constraint, Keysight.SA.Data.IIntParameterArray index2Constraints) {
			AddTwoDimensionalScpiCommand(array, name, command, index1Constraint, index2Constraints, null);
		}
		public void AddTwoDimensionalScpiCommand(Keysight.SA.Data.IListParameterArray array, string name, string command, Keysight.SA.Data.IIntParameter index1Constraint, Keysight.SA.Data.IIntParameterArray index2Constarints, Keysight.SA.Data.INumericParameter dynamicMax) {
			AddTwoDimensionalScpiCommandToTable(array, name, command, index1Constraint, index2Constarints, dynamicMax, m_scpiCommandTable);
			IncrementRowCount();
		}
		/// <summary>
		/// Suffix parameters are keyed by the array's key, and the row keeps the command text with
		/// both brace ranges, from which TwoDimensionalScpiCommand detects a trailing '?'.
		/// </summary>
		public void AddTwoDimensionalScpiCommandToTable(Keysight.SA.Data.IListParameterArray array, string name, string command, 
                                                        Keysight.SA.Data.IIntParameter index1Constraint, Keysight.SA.Data.IIntParameterArray index2Constarints, Keysight.SA.Data.INumericParameter dynamicMax, SortedList commandTable) {
			command = RemoveBraces(command);
			int[] suffix = CreateSuffixIntParameters(array.Key, command);
			commandTable.Add(command, new TwoDimensionalScpiCommand(array, name, command, index1Constraint, index2Constarints, suffix[0], suffix[1], dynamicMax));
		}
		public void AddTwoDimensionalImmediateActionCommand(string name, string command, Action<int, int> callback, Keysight.SA.Data.IIntParameter index1Constraint,
                                                            Keysight.SA.Data.IIntParameterArray index2Constraints) {
			AddTwoDimensionalImmediateActionCommandToTable(name, command, callback, index1Constraint, index2Constraints, m_scpiCommandTable);
			IncrementRowCount();
		}
		/// <summary>
		/// Unlike the data-backed variant, the suffix parameters here are keyed by the name
		/// argument, not by an array key.
		/// </summary>
		public void AddTwoDimensionalImmediateActionCommandToTable(string name, string command, Action<int, int> callback, Keysight.SA.Data.IIntParameter index1Constraint,
                                                                   Keysight.SA.Data.IIntParameterArray index2Constraints, SortedList commandTable) {
			command = RemoveBraces(command);
			int[] suffix = CreateSuffixIntParameters(name, command);
			commandTable.Add(command, new TwoDimensionalImmediateActionCommand(name, callback, index1Constraint, index2Constraints, suffix[0], suffix[1]));
		}

        /// <summary>
        /// Returns the lower bound of each of the two brace ranges; the two-dimensional commands
        /// store these as suffix bases. For ':CALC:MARK{1:12}:TRAC{1:6}' the result is [1, 1], with
        /// suffix parameters ranging 1..12 and 1..6. With a single range, both bounds come from it.
        /// Each suffix parameter is created only if its key is absent.
        /// </summary>
        private int[] CreateSuffixIntParameters(string key, string command)
        {
            var indices = new int[2];
            var minMax = ParseAndGetMinMax(command);
            indices[0] = minMax[0];
            var suffixKey = MANAGER_NAME + key + FIRST_PARAM_SUFFIX_NAME;
            if (!m_data.Contains(suffixKey))
            {
                var suffixIndex = CreateIntParameter(suffixKey, "Param Suffix1", minMax[0], minMax[1]);
                m_data[suffixKey] = suffixIndex;
            }
            // The substring begins just before the last '{', so the only '{' ParseAndGetMinMax can
            // find is that last one.
            minMax = ParseAndGetMinMax(command.Substring(command.LastIndexOf('{') - 1));
            indices[1] = minMax[0];
            suffixKey = MANAGER_NAME + key + SECOND_PARAM_SUFFIX_NAME;
            if (!m_data.Contains(suffixKey))
            {
                var suffixIndex = CreateIntParameter(suffixKey, "Param Suffix2", minMax[0], minMax[1]);
                m_data[suffixKey] = suffixIndex;
            }
            return indices;
        }

        /// <summary>
        /// Reads the first '{min:max}' block, so ':TRAC{2:8}' gives [2, 8]. Both bounds are parsed
        /// as short, so a value outside that type's range throws. Text with no braces or no ':'
        /// inside them also ends in an exception.
        /// </summary>
        public int[] ParseAndGetMinMax(string command)
        {
            var str = command.IndexOf('{');
            var end = command.IndexOf('}');
            var range = command.Substring(str + 1, end - str - 1).Split(new char[] { ':' });
            short min = short.Parse(range[0].ToString(CultureInfo.InvariantCulture));
            short max = short.Parse(range[1].ToString(CultureInfo.InvariantCulture));

            return new int[] { min, max };
        }

        /// <summary>
        /// Drops optional-node brackets and suffix angle markers but keeps '{' and '}', so ranges
        /// survive for ParseAndGetMinMax. For example, '[:SENSe]:FREQ:CENTer' becomes
        /// ':SENSe:FREQ:CENTer', or ':FREQ:CENTer' when m_removeSenseNode is set.
        /// </summary>
        private string RemoveBraces(string command){
			command = command.Replace("<","");
			command = command.Replace(">","");
            command = command.Replace("[", "");
            command = command.Replace("]", "");
            if (m_removeSenseNode) {
                command = command.Replace(":SENSe", "");
            }
			return command;
		}
        /// <summary>
        /// Names that are missing or of another type add nothing. Arrays contribute their elements
        /// only when indexed commands are not collapsed, matching the one-row-per-element table.
        /// Duplicates are not filtered, so a repeated call adds a parameter again.
        /// </summary>
        public void SetParamNameUpdatedByTimer(string[] names){
			foreach(string name in names ) {
				object o = m_data[name];
				Keysight.SA.Data.IParameter param = o as Keysight.SA.Data.IParameter;
				if (param != null)
					m_paramsUpdatedByTimer.Add(param);

                if (!m_collapseIndexedScpiCommand) {
                    Keysight.SA.Data.IParameterArray array = o as Keysight.SA.Data.IParameterArray;
                    if (array != null) {
                        foreach (Keysight.SA.Data.IParameter p in array) {
                            m_paramsUpdatedByTimer.Add(p);
                        }
                    }
                }
			}
		}
		/// <summary>
		/// The position follows the SortedList's key order, not insertion order, and is -1 when p
		/// is not a value in the table.
		/// </summary>
		public int GetIndexInCommandTable(Keysight.SA.Data.IParameter p) {
			return m_scpiCommandTable.IndexOfValue(p);
		}
		/// <summary>
		/// Value and default start at the minimum, and the parameter is excluded from save and
		/// recall, so these helper indices are not kept in saved state.
		/// </summary>
		private Keysight.SA.Data.IntParameter CreateIntParameter(string key, string dispName, int minValue, int maxValue)
        {
            var param = new Keysight.SA.Data.IntParameter();
            param.Key = key;
			param.DisplayName = dispName;
            param.Value = minValue;
            param.DefaultValue = minValue;
            param.MinValue = minValue;
			param.MaxValue = maxValue;
            param.SaveRecallType = Keysight.SA.Data.EnumParameterSaveRecallType.Excluded;
			return param;
		}

		/// <summary>
		/// Called by the non-ToTable Add methods for delegate, immediate and two-dimensional
		/// commands after their row is added.
		/// </summary>
		private void IncrementRowCount() {
			var count = m_data.SafeGet<Keysight.SA.Data.IIntParameter>((Keysight.SA.Data.SettingKeyString)SAMParameterNameString.SelectedRowNum);
			// Int32.MaxValue means no row limit. The extra count is then kept in
			// m_additionalCount; AddScpiCommands later sets MaxValue from Count, which already
			// holds these rows.
			if (count.MaxValue != Int32.MaxValue) {
				count.MaxValue++;
			}
			else {
				m_additionalCount++;
			}
		}

		/// <summary>
		/// Raises CategoryEnableChanged once for every measurement whose category flag is the
		/// sender, passing that measurement's 1-based position, so a shared category produces
		/// several events. ResultsRedraw is set even when nobody is subscribed.
		/// </summary>
		private void CategoryEnableData_ValueChanged(object sender, System.EventArgs e) {
			if(CategoryEnableChanged != null) {
				for( int i = 1; i <= m_measList.Count; i++) {
					Keysight.SA.Data.IBooleanParameter catEnable = ((MeasurementInfo)m_measList[i-1]).CategoryEnableData;
					if(catEnable != null && catEnable.Equals(sender)) {
						CategoryEnableChanged(sender, new EnableChangedEventArgs(i));
					}
				}
			}
			this.ResultsRedraw = true;
		}
		private void MeasEnableData_ValueChanged(object sender, System.EventArgs e) {
			if(MeasurementEnableChanged != null) {
				for( int i = 1; i <= m_measList.Count; i++) {
					Keysight.SA.Data.IBooleanParameter measEnable = ((MeasurementInfo)m_measList[i-1]).MeasEnableData;
					if(measEnable != null && measEnable.Equals(sender)) {
						MeasurementEnableChanged(sender, new EnableChangedEventArgs(i));
					}
				}
			}
			this.ResultsRedraw = true;
		}
		/// <summary>
		/// Unlike the category and measurement handlers, this one stops at the first match and
		/// leaves ResultsRedraw alone.
		/// </summary>
		private void PassFailEnableData_ValueChanged(object sender, System.EventArgs e) {
			if(PassFailEnableChanged != null) {
				for( int i = 1; i <= m_measList.Count; i++) {
					Keysight.SA.Data.IBooleanParameter pf = ((MeasurementInfo)m_measList[i-1]).PassFailEnableData;
					if(pf != null && pf.Equals(sender)) {
						PassFailEnableChanged(sender, new EnableChangedEventArgs(i));
						break;
					}
				}
			}			
		}
		/// <summary>
		/// Forwards each display-key change with its original sender, so listeners can tell which
		/// parameter or array element changed.
		/// </summary>
		private void UpdateDisplayKeys_ValueChanged(object sender, System.EventArgs e){
			if(ParameterTextUpdated != null) {
				ParameterTextUpdated(sender, e);
			}
		}

		public const string MANAGER_NAME = "SAMManager";
		public const string ACTIVE_INDEX_NAME = "ActiveIndex";
        public const string FIRST_PARAM_SUFFIX_NAME = "ParamSuffix1";
        public const string SECOND_PARAM_SUFFIX_NAME = "ParamSuffix2";
        public const string FIRST_ARGUMENT_PARAM_NAME = "Argument1";

        // data members
		private IDataDictionary m_data;
		/// <summary>
		/// MeasurementInfo entries in insertion order; their positions, counted from 1, are the
		/// indices sent in the enable events.
		/// </summary>
		private ArrayList m_measList;
		/// <summary>
		/// Category enable parameters already subscribed, so a shared one is hooked only once.
		/// </summary>
		private ArrayList m_subscribedCatList;
		private SortedList m_scpiCommandTable;
		private List<Keysight.SA.Data.IParameter> m_paramsUpdatedByTimer;
		private bool m_resultsUpdated;
		private bool m_resultsRedraw;
		private object m_uiUpdateSyncRoot;
		private bool m_sequencedResults;
		private bool m_XAsequencedResults;
		private string m_column1HeaderString;
		private string m_column2HeaderString;
		/// <summary>
		/// Rows counted by IncrementRowCount while the selector's maximum is Int32.MaxValue.
		/// </summary>
		private int m_additionalCount;
		private bool m_collapseIndexedScpiCommand;
		private bool m_removeSenseNode;
	}

	/// <summary>
	/// Read-only holder for a delegate-served command, carrying both delegates, their argument
	/// arrays, an element-type parameter and an optional reference array. The arrays are kept by
	/// reference, so later changes a caller makes to them show through.
	/// </summary>
	public class NonDataObjectScpiCommand {
		public NonDataObjectScpiCommand(string name, System.Delegate commandDelegate, System.Delegate queryDelegate,
                                        object[] commandArgs, object[] queryArgs, Keysight.SA.Data.IParameter elementType, Keysight.SA.Data.IParameterArray refParamArray){
			this.m_name = name;
			this.m_commandDelegate = commandDelegate;
			this.m_queryDelegate = queryDelegate;
			this.m_commandArgs = commandArgs;
			this.m_queryArgs = queryArgs;
			this.m_elementType = elementType;
            this.m_refParamArray = refParamArray;
		}
		public string Name{
			get{return m_name;}
		}
		public System.Delegate CommandDelegate{
			get{return m_commandDelegate;}
		}
		public System.Delegate QueryDelegate{
			get{return m_queryDelegate;}
		}
		public object[] CommandArgs{
			get{return m_commandArgs;}
		}
		public object[] QueryArgs{
			get{return m_queryArgs;}
		}
		public Keysight.SA.Data.IParameter ElementType {
			get{return m_elementType;}
		}
        public Keysight.SA.Data.IParameterArray RefParamArray {
            get { return m_refParamArray; }
        }

		// data members
		private string m_name;
		private System.Delegate m_commandDelegate;
		private System.Delegate m_queryDelegate;
		private object[] m_commandArgs;
		private object[] m_queryArgs;
		private Keysight.SA.Data.IParameter m_elementType;
        private Keysight.SA.Data.IParameterArray m_refParamArray;
	}

	/// <summary>
	/// Holder for an immediate action: a delegate and the argument array stored with it, both kept
	/// as given.
	/// </summary>
	public class ImmediateScpiCommand


        {
		public ImmediateScpiCommand(string name, System.Delegate callbackDelegate, object[] callbackArgs){
			this.m_name = name;
			this.m_callbackDelegate = callbackDelegate;
			this.m_callbackArgs = callbackArgs;
		}
		public string Name{
			get{return m_name;}
		}
		public System.Delegate CallbackDelegate{
			get{return m_callbackDelegate;}
		}
		public object[] CallbackArgs{
			get{return m_callbackArgs;}
		}

		// data members
		private string m_name;
		private System.Delegate m_callbackDelegate;
		private object[] m_callbackArgs;
	}

	/// <summary>
	/// Holder for an action taking one integer; the private setters fix the name and callback at
	/// construction.
	/// </summary>
	public class OneDimensionalImmediateScpiCommand {
        public OneDimensionalImmediateScpiCommand(string name, System.Action<int> callbackDelegate)
        {
            Name = name;
            CallbackDelegate = callbackDelegate;
        }

        public string Name { get; private set; }
        public System.Action<int> CallbackDelegate { get; private set; }
    }

	/// <summary>
	/// Same as the one-integer holder, but the callback also takes one argument of type T.
	/// </summary>
	public class OneDimensionalImmediateScpiCommandWithOneArg<T>
    {
        public OneDimensionalImmediateScpiCommandWithOneArg(string name, System.Action<int, T> callbackDelegate)
        {
            Name = name;
            CallbackDelegate = callbackDelegate;
        }

        public string Name { get; private set; }
        public System.Action<int, T> CallbackDelegate { get; private set; }
    }
    /// <summary>
    /// Treats a list-parameter array as a two-level table: the first SCPI suffix picks an array
    /// element and the second picks an item in that element's list. Callers set FirstScpiIndex and
    /// SecondScpiIndex, and the bases are subtracted from them. With bases 1 and 1, SCPI indices 3
    /// and 2 address Array[2], item 1.
    /// </summary>
    public class TwoDimensionalScpiCommand
    {
        public TwoDimensionalScpiCommand(Keysight.SA.Data.IListParameterArray array, string name, string scpiCommand, 
                                         Keysight.SA.Data.IIntParameter index1Constraint, Keysight.SA.Data.IIntParameterArray index2Constraints, 
                                         int suffix1Base, int suffix2Base, Keysight.SA.Data.INumericParameter dynamicMax)
        {
            Array = array;
            ObjectKeyName = array.Key;
            DynamicMax = dynamicMax;
            Name = name;
            ScpiCommand = scpiCommand;
            Suffix1Base = suffix1Base;
            Suffix2Base = suffix2Base;
            m_index1Constraint = index1Constraint;
            m_index2Constraints = index2Constraints;
            // A command text ending in '?' marks the row query-only, and IsActive then reports it
            // as inactive.
            m_qOnly = scpiCommand.EndsWith("?");
        }

        public Keysight.SA.Data.IListParameterArray Array { get; private set; }
        public Keysight.SA.Data.INumericParameter DynamicMax { get; private set; }

        public string Name { get; private set; }
        public string ScpiCommand { get; private set; }
        public int Suffix1Base { get; private set; }
        public int Suffix2Base { get; private set; }
        public int FirstScpiIndex { get; set; }
        private int FirstIndex
        {
            get { return FirstScpiIndex - Suffix1Base; }
        }

        public int SecondScpiIndex { get; set; }
        private int SecondIndex
        {
            get { return SecondScpiIndex - Suffix2Base; }
        }
        /// <summary>
        /// The constraint values are compared as counts: with an index1 value of 2, FirstIndex 2 is
        /// already out of range. The second check indexes the constraint array with FirstIndex, so
        /// it relies on the first check having passed.
        /// </summary>
        public bool IsActive
        {
            get
            {
                if (FirstIndex >= m_index1Constraint.Value)
                    return false;

                if (SecondIndex >= m_index2Constraints[FirstIndex].Value)
                    return false;

                return !m_qOnly;
            }
        }

        /// <summary>
        /// Returns null instead of throwing when either index is past the end of the array or of
        /// the selected list.
        /// </summary>
        public object CurrentValue
        {
            get
            {
                if (Array.Size <= FirstIndex)
                    return null;

                var a = Array[FirstIndex].Value;
                if (a.Length <= SecondIndex)
                    return null;
                return a[SecondIndex];
            }
            // Out-of-range writes are dropped silently. The list is copied, changed and assigned
            // back as a new ListValue, so the element's Value setter runs instead of the stored
            // list being edited in place.
            set
            {
                if (Array.Size <= FirstIndex)
                    return;

				Keysight.Ccl.Api.UI.ListValue a = Array[FirstIndex].Value;
                if (a.Length <= SecondIndex)
                    return;

                var result = a.ToArray();
                result.SetValue(value, SecondIndex);
                Array[FirstIndex].Value = new Keysight.Ccl.Api.UI.ListValue(result);
            }
        }

        /// <summary>
        /// Captured from the array's key at construction.
        /// </summary>
        public string ObjectKeyName { get; private set; }

        private bool m_qOnly;
        private Keysight.SA.Data.IIntParameter m_index1Constraint;
        private Keysight.SA.Data.IIntParameterArray m_index2Constraints;
    }
}
