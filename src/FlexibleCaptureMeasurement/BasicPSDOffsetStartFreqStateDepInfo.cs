/*
 * Loads the Offset Start Frequency State flag from the selected offset's entry of the list stored
 * under the key Basic PSD Offset State List. Adjust does the same copy whatever the instigator.
 */
using System;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class BasicPSDOffsetStartFreqStateDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_offsetSelection;
        private IBooleanParameter m_offsetStartFreqState;
        private IListParameter m_offsetStartFreqStateList;

        private bool[] offsetStartFreqStateArray;

        /// <summary>
        /// The two types passed to the base constructor along with the target flag.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(BasicPSDOffsetSelectionDepInfo) ,typeof(BasicPSDOffsetStartFreqListDepInfo)};

        public BasicPSDOffsetStartFreqStateDepInfo(IDataDictionary data) 
            : base(data.SafeGet<IBooleanParameter>("Basic PSD Offset Start Frequency State"), data, sups)
        {
            m_offsetSelection = _data.SafeGet<IEnumParameter>("Basic PSD Offset Selection");
            m_offsetStartFreqState = _data.SafeGet<IBooleanParameter>("Basic PSD Offset Start Frequency State");
            m_offsetStartFreqStateList = _data.SafeGet<IListParameter>("Basic PSD Offset State List");
        }

        public override void Adjust()
        {
            base.Adjust();
            int offsetSelection = (int)m_offsetSelection.Value;
            offsetStartFreqStateArray = (bool[])m_offsetStartFreqStateList.Value.ToArray();
            // Example: State list [true, false] with selection 1 sets the flag to false; a
            // selection past the end of the list throws.
            m_offsetStartFreqState.Value = offsetStartFreqStateArray[offsetSelection];  
        }
    }
}
