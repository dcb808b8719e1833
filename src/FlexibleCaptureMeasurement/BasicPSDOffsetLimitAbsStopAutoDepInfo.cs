/*
 * Sets the Abs Stop Auto flag for the selected offset according to what started the resolution. A
 * change of offset selection or of the per-offset Auto list loads the flag from that list. An edit
 * of the Abs Stop value or of the Abs Stop list clears the flag, so a manually entered stop turns
 * auto off. Any other instigator leaves the flag unchanged.
 */
using System;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class BasicPSDOffsetLimitAbsStopAutoDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_offsetSelection;
        private IAmplitudeParameter m_offsetLimitAbsStop;
        private IBooleanParameter m_offsetLimitAbsStopAuto;
        private IListParameter m_offsetLimitAbsStopAutoList;
        private IListParameter m_offsetLimitAbsStopList;

        private bool[] offsetLimitAbsStopAutoArray;
        private double[] offsetLimitAbsStopArray;

        /// <summary>
        /// Types handed to the base constructor; Adjust compares the resolver's Instigator against
        /// each of them.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(BasicPSDOffsetSelectionDepInfo),typeof(BasicPSDOffsetLimitAbsStopDepInfo),
            typeof(BasicPSDOffsetLimitAbsStopAutoListDepInfo),
            typeof(BasicPSDOffsetLimitAbsStopListDepInfo)};

        public BasicPSDOffsetLimitAbsStopAutoDepInfo(IDataDictionary data) 
            : base(data.SafeGet<IBooleanParameter>("Basic PSD Offset Limit Abs Stop Auto"), data, sups)
        {
            m_offsetSelection = _data.SafeGet<IEnumParameter>("Basic PSD Offset Selection");
            m_offsetLimitAbsStop = _data.SafeGet<IAmplitudeParameter>("Basic PSD Offset Limit Abs Stop");
            m_offsetLimitAbsStopAuto = _data.SafeGet<IBooleanParameter>("Basic PSD Offset Limit Abs Stop Auto");
            m_offsetLimitAbsStopAutoList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Stop Auto List");
            m_offsetLimitAbsStopList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Stop List");
        }

        public override void Adjust()
        {
            base.Adjust();
            int offsetSelection = (int)m_offsetSelection.Value;
            // Both lists are copied on every call, before the instigator is checked; the bool[]
            // cast throws unless the Auto list holds booleans.
            offsetLimitAbsStopAutoArray = (bool[])m_offsetLimitAbsStopAutoList.Value.ToArray();
            offsetLimitAbsStopArray = (double[])m_offsetLimitAbsStopList.Value.ToArray();

            // Example: with selection 1 and Auto list [true, false, true], switching offsets sets
            // Auto to false.
            if (_dependencyResolver.Instigator is BasicPSDOffsetSelectionDepInfo || _dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStopAutoListDepInfo)
            {
                m_offsetLimitAbsStopAuto.Value = offsetLimitAbsStopAutoArray[offsetSelection];
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStopDepInfo || _dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStopListDepInfo)
            {
                m_offsetLimitAbsStopAuto.Value = false;
            }
        }

    }
}
