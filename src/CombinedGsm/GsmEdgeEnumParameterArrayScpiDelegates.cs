/*
 * Connects one SCPI list command and query to the enum parameter array stored under a fixed key.
 * The command writes incoming values into the array as RadioFormatType, and the query returns
 * every element as a list. The constructor must run first, since it points the public delegates at
 * the private handlers.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using static BriroDor.MAC.CombinedGsm;

namespace BriroDor.Measurements.CombinedGsm
{

    public class GsmEdgeEnumParameterArrayScpiDelegates
    {
        private readonly IDataDictionary m_data;
        private readonly string          m_nameString;

        public ScpiNodeUtility.ListCommandDelegate CommandDelegate;
        public ScpiNodeUtility.ListQueryDelegate   QueryDelegate;

        public GsmEdgeEnumParameterArrayScpiDelegates( IDataDictionary data, string nameString )
        {
            m_data       = data;
            m_nameString = nameString;

            CommandDelegate = EnumCommand;
            QueryDelegate = EnumQuery;
        }

        private void EnumCommand( ListValue values )
        {
            var enumParamArray = m_data.SafeGet<IEnumParameterArray>( m_nameString );

            // Only the overlap is written, so three values sent to a five-element array set
            // elements 0 to 2 and leave 3 and 4 unchanged.
            int size = Math.Min( values.Length, enumParamArray.Size );
            for ( int i = 0; i < size; i++ )
            {
                enumParamArray[i].Value = (RadioFormatType)values[i];
            }
        }

        private ListValue EnumQuery( ListValue values )
        {
            var enumParamArray = m_data.SafeGet<IEnumParameterArray>( m_nameString );

            RadioFormatType[] returnVal = new RadioFormatType[enumParamArray.Size];
            for ( int i = 0; i < returnVal.Length; i++ )
            {
                returnVal[i] = (RadioFormatType)enumParamArray[i].Value;
            }
            return new ListValue( returnVal );
        }
    }
}
