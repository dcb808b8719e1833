/*
 * Connects a numbered SCPI list command and query to numeric parameter arrays in the data
 * dictionary. Each call chooses its array from the key prefix plus the suffix minus one, then
 * reads or writes the elements as doubles.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CombinedGsm
{
    public class ParameterArrayScpiDelegatesWithNumericSuffix
    {
        private readonly IDataDictionary m_data;
        private readonly string          m_nameString;

        public ScpiNodeUtility.ListCommandWithNumericSufficsDelegate CommandDelegate;
        public ScpiNodeUtility.ListQueryWithNumericSufficsDelegate   QueryDelegate;

        public ParameterArrayScpiDelegatesWithNumericSuffix( IDataDictionary data, string nameString )
        {
            m_data       = data;
            m_nameString = nameString;

            CommandDelegate = ParameterCommand;
            QueryDelegate   = ParameterQuery;
        }

        void ParameterCommand( int numericSuffix, ListValue values )
        {
            // Suffix 1 maps to m_nameString followed by "0", and a suffix of 0 would form a key
            // ending in "-1".
            var paramArray = m_data.SafeGet<IParameterArray>( m_nameString + (numericSuffix - 1) );

            // Writes the smaller of the list length and the array size, so 4 values sent to a
            // 2-element array set only indices 0 and 1.
            int size = Math.Min( values.Length, paramArray.Size );
            for ( int i = 0; i < size; i++ )
                paramArray[i].Value = (double)values[i];
        }

        private ListValue ParameterQuery( int numericSuffix, ListValue values )
        {
            var paramArray = m_data.SafeGet<IParameterArray>( m_nameString + (numericSuffix - 1) );

            double[] returnVal = new double[paramArray.Size];
            for ( int i = 0; i < returnVal.Length; i++ )
                returnVal[i] = (double)paramArray[i].Value;

            return new ListValue( returnVal );
        }
    }
}
