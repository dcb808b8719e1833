/*
 * Connects a numbered SCPI list command and query to one of several enum parameter arrays in the
 * data dictionary. The constructor stores the dictionary and the key prefix, then points the
 * public delegates at the private handlers, which the SCPI node calls. The command copies incoming
 * values into the array as AbsRelAndOrType, and the query returns every element as a list.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.CombinedGsm
{
    public class AbsRelAndOrEnumParameterArrayScpiDelegatesWithNumericSuffix
    {
        private readonly IDataDictionary m_data;
        private readonly string          m_nameString;

        public ScpiNodeUtility.ListCommandWithNumericSufficsDelegate CommandDelegate;
        public ScpiNodeUtility.ListQueryWithNumericSufficsDelegate QueryDelegate;

        public AbsRelAndOrEnumParameterArrayScpiDelegatesWithNumericSuffix( IDataDictionary data, string nameString )
        {
            m_data = data;
            m_nameString = nameString;

            CommandDelegate = EnumCommand;
            QueryDelegate = EnumQuery;
        }

        private void EnumCommand( int numericSuffix, ListValue values )
        {
            // SCPI suffixes count from 1 and keys count from 0, so suffix 2 reads the key
            // m_nameString followed by "1".
            var enumParamArray = m_data.SafeGet<IEnumParameterArray>( m_nameString + (numericSuffix - 1) );

            int size = Math.Min( values.Length, enumParamArray.Size );
            for ( int i = 0; i < size; i++ )
            {
                enumParamArray[i].Value = (AbsRelAndOrType)values[i];
            }
        }

        private ListValue EnumQuery( int numericSuffix, ListValue values )
        {
            var enumParamArray = m_data.SafeGet<IEnumParameterArray>( m_nameString + (numericSuffix - 1) );

            AbsRelAndOrType[] returnVal = new AbsRelAndOrType[enumParamArray.Size];
            for ( int i = 0; i < returnVal.Length; i++ )
            {
                returnVal[i] = (AbsRelAndOrType)enumParamArray[i].Value;
            }
            return new ListValue( returnVal );
        }
    }
}
