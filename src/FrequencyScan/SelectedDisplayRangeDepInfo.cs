/*
 * Keeps the selected display range pointing at an enabled scan range: after the range-state array
 * changes, Adjust moves a selection that sits on a disabled range to the next enabled one.
 */
using Common.DR;
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.FrequencyScan
{
    public class SelectedDisplayRangeDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = {
            typeof (RangeStateArrayDepInfo),
        };

        private IBooleanParameterArray _rangeState;
        private IIntParameter _scanRangeIndex;

        public SelectedDisplayRangeDepInfo(IDataDictionary info)
            : base((IParameter)(IIntParameter)info[NameStrings.SelectedDisplayRange], m_superiors)
        {
            _rangeState = (IBooleanParameterArray)info[NameStrings.RangeState];
            _scanRangeIndex = (IIntParameter)info[NameStrings.SelectedDisplayRange];
        }
        public override void Adjust()
        {
            // The selection is 1-based, hence the -1; e.g. value 3 reads _rangeState[2].
            if (!_rangeState[_scanRangeIndex.Value - 1].Value)
                _scanRangeIndex.Value = EmiFscUtilities.GetNextEnabledRange(_scanRangeIndex.Value, _rangeState);
        }
    }
}
