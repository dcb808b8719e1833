/*
 * Keeps a per-offset list of fail masks in step with the single fail-mask setting. Adjust copies
 * the current mask value into the list element chosen by the offset selection, then assigns the
 * edited array back to the list parameter.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common;
using Keysight.Ccl.Api.UI;
using BriroDor.MAC;
using static BriroDor.MAC.Sem;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class BasicPSDOffsetLimitFailMaskListDepInfo : DataObjDepInfo
    {
        public BasicPSDOffsetLimitFailMaskListDepInfo(IDataDictionary data)
            : base(data.SafeGet<IListParameter>("Basic PSD Offset Limit Fail Mask List"), data, sups)
        {
            m_offsetSelection = _data.SafeGet<IEnumParameter>("Basic PSD Offset Selection");
            m_offsetLimitFailMask = _data.SafeGet<IEnumParameter>("Basic PSD Offset Limit Fail Mask");
            m_offsetLimitFailMaskList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Fail Mask List");
        }

        public override void Adjust()
        {
            base.Adjust();
            // The selection enum is used directly as an array index, so it must lie within the
            // list's bounds; with selection 2, only element 2 changes.
            int _selection = (int)m_offsetSelection.Value;

            offsetLimitFailMaskArray = (FailMask[])m_offsetLimitFailMaskList.Value.ToArray();
            offsetLimitFailMaskArray[_selection] = (FailMask)m_offsetLimitFailMask.Value;
            m_offsetLimitFailMaskList.Value = new ListValue(offsetLimitFailMaskArray);
        }
      
        /// <summary>
        /// Passed to the base constructor; Adjust never checks the instigator, so every call
        /// performs the same write.
        /// </summary>
        private static Type[] sups =
        {
            typeof(BasicPSDOffsetSelectionDepInfo),
            typeof(BasicPSDOffsetLimitFailMaskDepInfo)
        };

        private IEnumParameter m_offsetSelection;
        private IEnumParameter m_offsetLimitFailMask;
        private IListParameter m_offsetLimitFailMaskList;

        private FailMask[] offsetLimitFailMaskArray;
    }
}
