/*
 * Connects one SCPI list command and query to the numeric parameter array stored under a fixed
 * key, reading and writing every element as a double. The array is looked up again on each call
 * rather than held.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CombinedGsm
{
    public class ParameterArrayScpiDelegates
    {
        private readonly IDataDictionary m_data;
        private readonly string          m_nameString;

        public ScpiNodeUtility.ListCommandDelegate CommandDelegate;
        public ScpiNodeUtility.ListQueryDelegate   QueryDelegate;

        public ParameterArrayScpiDelegates( IDataDictionary data, string nameString )
        {
            m_data       = data;
            m_nameString = nameString;

            CommandDelegate = ParameterCommand;
            QueryDelegate   = ParameterQuery;
        }

        void ParameterCommand( ListValue values )
        {
            var paramArray = m_data.SafeGet<IParameterArray>( m_nameString );

            // Surplus values are dropped and elements beyond the list keep their values, so an
            // empty list changes nothing.
            int size = Math.Min( values.Length, paramArray.Size );
            for ( int i = 0; i < size; i++ )
                paramArray[i].Value = (double)values[i];
        }

        private ListValue ParameterQuery( ListValue values )
        {
            var paramArray = m_data.SafeGet<IParameterArray>( m_nameString );

            // The values argument is not read, and the reply always has the array's size.
            double[] returnVal = new double[paramArray.Size];
            for ( int i = 0; i < returnVal.Length; i++ )
                returnVal[i] = (double)paramArray[i].Value;

            return new ListValue( returnVal );
        }
    }
}
