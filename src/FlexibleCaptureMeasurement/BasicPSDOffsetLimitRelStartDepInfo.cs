/*
 * Copies the selected offset's entry from the Basic PSD Offset Limit Rel Start List into the
 * single relative-amplitude Rel Start parameter on every Adjust. The Offset Selection enum
 * supplies the index. The two sups types go to the base constructor along with the target
 * parameter.
 */
using System;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class BasicPSDOffsetLimitRelStartDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_offsetSelection;
        private IRelativeAmplitudeParameter m_offsetLimitRelStart;
        private IListParameter m_offsetLimitRelStartList;

        private double[] offsetLimitRelStartArray;
        

        private static Type[] sups = new Type[] { typeof(BasicPSDOffsetSelectionDepInfo),typeof(BasicPSDOffsetLimitRelStartListDepInfo)};

        public BasicPSDOffsetLimitRelStartDepInfo(IDataDictionary data) 
            : base(data.SafeGet<IRelativeAmplitudeParameter>("Basic PSD Offset Limit Rel Start"), data, sups)
        {
            m_offsetSelection = _data.SafeGet<IEnumParameter>("Basic PSD Offset Selection");
            m_offsetLimitRelStart = _data.SafeGet<IRelativeAmplitudeParameter>("Basic PSD Offset Limit Rel Start");
            m_offsetLimitRelStartList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Start List");
        }

        public override void Adjust()
        {
            base.Adjust();
            int offsetSelection = (int)m_offsetSelection.Value;
            // The list is copied again on each call. Both the double[] cast and the index throw on
            // a mismatched list, for example selection 3 when the list has only three entries.
            offsetLimitRelStartArray = (double[])m_offsetLimitRelStartList.Value.ToArray();
            m_offsetLimitRelStart.Value = offsetLimitRelStartArray[offsetSelection];

        }
        
    }
}
