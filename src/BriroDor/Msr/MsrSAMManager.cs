/*
 * Extends the SAM manager with a table of SCPI command lists keyed by radio format and parameter
 * set. Setting CurrentSet replaces ScpiCommandTable with that set's list. The set must already be
 * recorded in the table, because the indexer throws KeyNotFoundException for a missing key.
 */
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.Msr;
using System.Collections;
using System.Collections.Generic;

namespace BriroDor.Msr
{
    public class MsrSAMManager: SAMManager
    {
        private MsrRadioFormatAndPSet _currentSet;

        public Dictionary<MsrRadioFormatAndPSet, SortedList> ParameterSetTable { get; private set; }
        public MsrRadioFormatAndPSet CurrentSet
        {
            get => _currentSet;
            set
            {
                _currentSet = value;
                ScpiCommandTable = ParameterSetTable[_currentSet];
            }
        }

        public MsrSAMManager(IDataDictionary data):base(data, true, true)
        {
            ParameterSetTable = new Dictionary<MsrRadioFormatAndPSet, SortedList>();
        }
    }
}
