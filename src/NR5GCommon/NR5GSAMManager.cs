/*
 * Extends SAMManager with one SCPI command table per component carrier set, switching the active
 * table whenever CurrentSet is assigned.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using System.Collections;
using System.Collections.Generic;

namespace BriroDor.Measurements.NR5GCommon
{
    public class NR5GSAMManager : SAMManager
    {
        private MccMeasComponentCarrier _currentSet;

        //Container to store the SCPI command table for each set of parameters
        public Dictionary<MccMeasComponentCarrier, SortedList> ParameterSetTable { get; private set; }

        /// <summary>
        /// The setter looks the table up with the Dictionary indexer, so each set must be added to
        /// ParameterSetTable first. An unknown set throws KeyNotFoundException after _currentSet
        /// has already been replaced.
        /// </summary>
        public MccMeasComponentCarrier CurrentSet
        {
            get
            {
                return _currentSet;
            }
            set
            {
                _currentSet = value;
                ScpiCommandTable = ParameterSetTable[_currentSet];
            }
        }

        public NR5GSAMManager(IDataDictionary data) : base(data, true, true)
        {
            ParameterSetTable = new Dictionary<MccMeasComponentCarrier, SortedList>();
        }
    }
}
