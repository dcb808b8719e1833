using System.Collections.Generic;
using System.Collections;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.LteAdvCommon
{
    /// <summary>
    /// Switches the active remote-command table between the component carriers.
    /// </summary>
    public class LteAdvSAMManager : SAMManager
    {
        /// <summary>
        /// Scpi command list table for LTE-Adv parameterSet after ver. 1.4.1
        /// </summary>
        public Dictionary<LteAdvComponentCarrier, SortedList> ParameterSetTable { get; private set; }

        private LteAdvComponentCarrier _currentSet;
        /// <summary>
        /// Current component carrier number
        /// </summary>
        public LteAdvComponentCarrier CurrentSet
        {
            get { return _currentSet; }

            // The setter also swaps ScpiCommandTable, so the carrier must already be registered in
            // ParameterSetTable, or the indexer throws KeyNotFoundException.
            set
            {
                _currentSet = value;
                ScpiCommandTable = ParameterSetTable[_currentSet];
            }
        }

        /// <summary>
        /// LteAdvSAMManager class constructor
        /// </summary>
        public LteAdvSAMManager(IDataDictionary data)
            : base(data, true, true)
        {
            ParameterSetTable = new Dictionary<LteAdvComponentCarrier, SortedList>();
        }

    }
}
