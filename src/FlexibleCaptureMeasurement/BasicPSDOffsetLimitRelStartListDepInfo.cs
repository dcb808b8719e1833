/*
 * Mirrors the single relative start limit into a per-offset list. Adjust reads the list,
 * overwrites the element at the offset-selection index with the current start value, and assigns
 * the array back.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class BasicPSDOffsetLimitRelStartListDepInfo : DataObjDepInfo
    {
        public BasicPSDOffsetLimitRelStartListDepInfo(IDataDictionary data)
            : base(data.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Start List"), data, sups)
        {
            m_offsetSelection = _data.SafeGet<IEnumParameter>("Basic PSD Offset Selection");
            m_offsetLimitRelStart = _data.SafeGet<IRelativeAmplitudeParameter>("Basic PSD Offset Limit Rel Start");
            m_offsetLimitRelStartList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Start List");
        }

        public override void Adjust()
        {
            base.Adjust();

            // The selection must index inside the list; e.g. selection 1, start -30 and list [-20,
            // -25, ...] gives [-20, -30, ...].
            int _selection = (int)m_offsetSelection.Value;
            offsetLimitRelStartArray = (double[])m_offsetLimitRelStartList.Value.ToArray();
            offsetLimitRelStartArray[_selection] = m_offsetLimitRelStart.Value;
            m_offsetLimitRelStartList.Value = new ListValue(offsetLimitRelStartArray);
        }
       
        /// <summary>
        /// Handed to the base constructor; only the start-limit type is listed, and Adjust does not
        /// branch on the instigator.
        /// </summary>
        private static Type[] sups =
        {
            typeof(BasicPSDOffsetLimitRelStartDepInfo)
        };

        private IEnumParameter m_offsetSelection;
        private IRelativeAmplitudeParameter m_offsetLimitRelStart;
        private IListParameter m_offsetLimitRelStartList;

        private double[] offsetLimitRelStartArray;

    }
}
