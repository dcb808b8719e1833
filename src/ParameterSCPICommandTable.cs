using System;
using System.Collections;
using System.ComponentModel;

namespace BriroDor.Measurements
{
    using Keysight.SA.Data;
    using Keysight.SA.AppCommon;
    using BriroDor.InstInterfaces;

    /// <summary>
    /// Thin facade that forwards every call to one SAMManager, so tables built through it share
    /// that manager's state.
    /// </summary>
    public class ParameterSCPICommandTable
    {
        private SAMManager _samManager;

        /// <summary>
        /// Hidden from property grids; it exposes the wrapped manager to the SAM parameter view
        /// inside this assembly.
        /// </summary>
        [Browsable(false)]
            internal SAMManager SAMManagerForSAMParameterView
        {
            get { return _samManager; }
        }

        /// <summary>
        /// Builds a new SAMManager over the data dictionary, so each instance made this way gets
        /// its own manager.
        /// </summary>
        public ParameterSCPICommandTable(IDataDictionary data)
            : this(new SAMManager(data))
        { }

        public ParameterSCPICommandTable(SAMManager samManager)
        {
            _samManager = samManager;
        }

        /// <summary>
        /// Reads and replaces the manager's table directly; setting it swaps the table used by
        /// every later Add call without a table argument.
        /// </summary>
        public SortedList ScpiCommandTable
        {
            get { return _samManager.ScpiCommandTable; }
            set { _samManager.ScpiCommandTable = value; }
        }

        /// <summary>
        /// Commands are merged through the given extender; the result depends entirely on the
        /// manager.
        /// </summary>
        public void AddScpiCommands(IDictionary scpiTable, ScpiExtender extender)
        {
            _samManager.AddScpiCommands(scpiTable, extender);
        }

        /// <summary>
        /// Overloads ending in ToTable write into the given commandTable, and the others use the
        /// manager's own ScpiCommandTable.
        /// </summary>
        public void AddParameterToTable(IParameter param, string command, SortedList commandTable)
        {
            _samManager.AddParameterToTable(param, command, commandTable);
        }

        public void AddParameterArrayToTable(IParameterArray paramArray, string command, SortedList commandTable)
        {
            _samManager.AddParameterArrayToTable(paramArray, command, commandTable);
        }

        /// <summary>
        /// refParamArray is optional and defaults to null.
        /// </summary>
        public void AddNonDataObjectScpi(string name, string command, Delegate commandDelegate, Delegate queryDelegate,
            object[] commandArgs, object[] queryArgs, IParameter elementType, IParameterArray refParamArray = null)
        {
            _samManager.AddNonDataObjectScpi(name, command, commandDelegate, queryDelegate, commandArgs, queryArgs, elementType, refParamArray);
        }

        public void AddNonDataObjectScpiToTable(string name, string command, Delegate commandDelegate,
            Delegate queryDelegate, object[] commandArgs, object[] queryArgs, IParameter elementType,
            SortedList commandTable, IParameterArray refParamArray = null)
        {
            _samManager.AddNonDataObjectScpiToTable(name, command, commandDelegate, queryDelegate, commandArgs, queryArgs,
                elementType, commandTable, refParamArray);
        }

        /// <summary>
        /// Immediate commands run callbackDelegate with callbackArgs rather than reading or writing
        /// a parameter.
        /// </summary>
        public void AddImmediateCommandScpi(string name, string command, Delegate callbackDelegate, object[] callbackArgs)
        {
            _samManager.AddImmediateCommandScpi(name, command, callbackDelegate, callbackArgs);
        }

        public void AddImmediateCommandScpiToTable(string name, string command, Delegate callbackDelegate, object[] callbackArgs, SortedList commandTable)
        {
            _samManager.AddImmediateCommandScpiToTable(name, command, callbackDelegate, callbackArgs, commandTable);
        }

        /// <summary>
        /// This function can be used for indexed scpi commands that immediately call a function rather than get or set data
        /// </summary>
        public void AddOneDimensionalImmediateActionCommand(string name, string command, Action<int> callbackDelegate)
        {
            // The callback receives the index parsed from the command.
            _samManager.AddOneDimensionalImmediateActionCommand(name, command, callbackDelegate);
        }

        /// <summary>
        /// This function can be used for indexed scpi commands that immediately call a function rather than get or set data, and also add to table
        /// </summary>
        public void AddOneDimensionalImmediateActionCommandToTable(string name, string command, Action<int> callbackDelegate, SortedList commandTable)
        {
            _samManager.AddOneDimensionalImmediateActionCommandToTable(name, command, callbackDelegate, commandTable);
        }

        /// <summary>
        /// This function can be used for indexed scpi commands that selec parameterize measurements and also add to table.
        /// </summary>
        public void AddOneDimensionalImmediateScpiCommandWithOneArgToTable<T>(string name, string command, Action<int, T> callbackDelegate, SortedList commandTable)
        {
            // T is the type of the one argument passed to the callback next to the index.
            _samManager.AddOneDimensionalImmediateScpiCommandWithOneArgToTable(name, command, callbackDelegate, commandTable);
        }

        /// <summary>
        /// Adds the specified ListParameterArray to the ScpiTable such that it gets its value from the specified Command Language command.
        /// </summary>
        public void AddTwoDimensionalScpiCommand(IListParameterArray array, string name, string command,
                                                 IIntParameter index1Constraint,
                                                 IIntParameterArray index2Constraints)
        {
            _samManager.AddTwoDimensionalScpiCommand(array, name, command, index1Constraint, index2Constraints);
        }

        /// <summary>
        /// Adds the specified ListParameterArray to the ScpiTable such that it gets its value from the specified Command Language command.
        /// </summary>
        public void AddTwoDimensionalScpiCommand(IListParameterArray array, string name, string command,
                                                 IIntParameter index1Constraint,
                                                 IIntParameterArray index2Constarints, INumericParameter dynamicMax)
        {
            // This overload also passes dynamicMax on to the manager.
            _samManager.AddTwoDimensionalScpiCommand(array, name, command, index1Constraint, index2Constarints, dynamicMax);
        }

        public void AddTwoDimensionalScpiCommandToTable(IListParameterArray array, string name, string command,
                                                        IIntParameter index1Constraint,
                                                        IIntParameterArray index2Constarints, INumericParameter dynamicMax, SortedList commandTable)
        {
            _samManager.AddTwoDimensionalScpiCommandToTable(array, name, command, index1Constraint, index2Constarints, dynamicMax, commandTable);
        }

        /// <summary>
        /// This function can be used for 2d scpi commands that immediately call a function rather than get or set data
        /// </summary>
        public void AddTwoDimensionalImmediateActionCommand(string name, string command, Action<int, int> callback,
                                                IIntParameter index1Constraint, IIntParameterArray index2Constraints)
        {
            // index1Constraint bounds the rows and index2Constraints gives each row's column
            // count, as TwoDimensionalImmediateActionCommand checks in IsActive.
            _samManager.AddTwoDimensionalImmediateActionCommand(name, command, callback, index1Constraint, index2Constraints);
        }

        /// <summary>
        /// This function can be used for 2d scpi commands that immediately call a function rather than get or set data
        /// </summary>
        public void AddTwoDimensionalImmediateActionCommandToTable(string name, string command, Action<int, int> callback,
                                                IIntParameter index1Constraint, IIntParameterArray index2Constraints, SortedList commandTable)
        {
            _samManager.AddTwoDimensionalImmediateActionCommandToTable(name, command, callback, index1Constraint, index2Constraints, commandTable);
        }

        /// <summary>
        /// This is a helper function that parses a scpi table entry and gets its min and max values.
        /// </summary>
        public int[] ParseAndGetMinMax(string command)
        {
            // Returns an int array of the entry's limits, whose layout is set by SAMManager.
            return _samManager.ParseAndGetMinMax(command);
        }
    }
}
