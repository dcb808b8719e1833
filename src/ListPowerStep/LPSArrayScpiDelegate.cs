using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// Provides default scpi command and query enabling for IParameterArray
    /// </summary>
    /// <typeparam name="ArrayType">IParameterArray type</typeparam>
    /// <remarks>
    /// This is probably very slow because it uses reflection to figure out how to set and query arrays.
    /// So use this for array sizes that aren't too large (&lt; 100).
    /// This is probably adequate for what we're using it for -- the error message after number of steps
    /// entered by the user is increased and reset automatically.
    /// </remarks>
    public class LpsArrayScpiDelegate<ArrayType> where ArrayType : IParameterArray
    {
        private readonly IDataDictionary m_data;
        private readonly string m_nameString;
        private ArrayList m_arrayList;

        /// <summary>
        /// Scpi node command method
        /// </summary>
        public ScpiNodeUtility.ListCommandDelegate CommandDelegate;

        /// <summary>
        /// Scpi node query method
        /// </summary>
        public ScpiNodeUtility.ListQueryDelegate QueryDelegate;

        /// <summary>
        /// ArrayScpiDelegate contructor
        /// </summary>
        /// <param name="data">Instance of the IDataDictionary interface (global static data dictionary)</param>
        /// <param name="nameString">Parameter array name string</param>
        public LpsArrayScpiDelegate(IDataDictionary data, string nameString)
        {
            m_data = data;
            m_nameString = nameString;
            m_arrayList = new ArrayList(50);
            CommandDelegate = ArrayCommand;
            QueryDelegate = ArrayQuery;
        }

        private void ArrayCommand(ListValue values)
        {
            // The array is fetched by name on every call, so a command always writes to whatever
            // array the dictionary holds now, not one cached at construction.
            var activeArray = (ArrayType)m_data.SafeGet(m_nameString);

            int numToSet = values.Length;

            // Extra values beyond the declared size are dropped in release builds; shorter lists
            // leave the remaining elements unchanged.
            if (numToSet > activeArray.Size)
            {
                Debug.Assert(false, "If you hit this you should figure out why you're trying to set an array larger than it's declared size");
                numToSet = activeArray.Size;
            }

            for (int i = 0; i < numToSet; i++)
            {
                activeArray[i].Value = values[i];
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1814:PreferJaggedArraysOverMultidimensional", MessageId = "Values", Justification = "The ListValue constructor has to be given the Array type")]
        private ListValue ArrayQuery(ListValue values)
        {
            var activeArray = (ArrayType)m_data.SafeGet(m_nameString);
            // Element 0 decides the element type of the returned list, so an array of size zero
            // cannot be queried.
            Type valueType = activeArray[0].Value.GetType();
            // The list is reused between queries to avoid reallocating; it is not safe for two
            // queries to run on this instance at once.
            m_arrayList.Clear();

            for (int i = 0; i < activeArray.Size; i++)
            {
                m_arrayList.Add(activeArray[i].Value);
            }

            // ToArray with the element type yields a typed array, which the ListValue constructor
            // needs rather than an object array.
            return new ListValue(m_arrayList.ToArray(valueType));
        }
    }
}
