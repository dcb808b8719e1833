/*
 * Relative-amplitude counterpart of the Abs Stop logic: keeps the Rel Stop limit tied to its
 * per-offset list, the Rel Stop Auto flag and the Rel Start limit. Adjust takes a snapshot of the
 * three lists, then runs the single branch that matches the resolver's Instigator type. A change
 * of selection or of the stop list loads the stop from the stop list. A change of start, auto,
 * start list or auto list copies a start value into the stop only when an auto condition holds.
 */
using System;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class BasicPSDOffsetLimitRelStopDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_offsetSelection;
        private IRelativeAmplitudeParameter m_offsetLimitRelStart;
        private IRelativeAmplitudeParameter m_offsetLimitRelStop;
        private IBooleanParameter m_offsetLimitRelStopAuto;
        private IListParameter m_offsetLimitRelStartList;
        private IListParameter m_offsetLimitRelStopList;
        private IListParameter m_offsetLimitRelStopAutoList;

        private double[] offsetLimitRelStartArray;
        private double[] offsetLimitRelStopArray;
        private bool[] offsetLimitRelStopAutoArray;
       

        /// <summary>
        /// Passed to the base constructor; each of these six types has its own branch in Adjust.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(BasicPSDOffsetSelectionDepInfo),typeof(BasicPSDOffsetLimitRelStartDepInfo),typeof(BasicPSDOffsetLimitRelStopAutoDepInfo),
        typeof(BasicPSDOffsetLimitRelStartListDepInfo),typeof(BasicPSDOffsetLimitRelStopListDepInfo),typeof(BasicPSDOffsetLimitRelStopAutoListDepInfo)};

        public BasicPSDOffsetLimitRelStopDepInfo(IDataDictionary data) 
            : base(data.SafeGet<IRelativeAmplitudeParameter>("Basic PSD Offset Limit Rel Stop"), data, sups)
        {
            m_offsetSelection = _data.SafeGet<IEnumParameter>("Basic PSD Offset Selection");
            m_offsetLimitRelStart = _data.SafeGet<IRelativeAmplitudeParameter>("Basic PSD Offset Limit Rel Start");
            m_offsetLimitRelStop = _data.SafeGet<IRelativeAmplitudeParameter>("Basic PSD Offset Limit Rel Stop");
            m_offsetLimitRelStopAuto = _data.SafeGet<IBooleanParameter>("Basic PSD Offset Limit Rel Stop Auto");
            m_offsetLimitRelStartList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Start List");
            m_offsetLimitRelStopList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Stop List");
            m_offsetLimitRelStopAutoList = _data.SafeGet<ListParameter>("Basic PSD Offset Limit Rel Stop Auto List");
        }

        public override void Adjust()
        {
            base.Adjust();
            // Zero-based index shared by all three lists; each list must be longer than this value
            // or the array access throws.
            int offsetSelection = (int)m_offsetSelection.Value;
            offsetLimitRelStartArray = (double[])m_offsetLimitRelStartList.Value.ToArray();
            offsetLimitRelStopArray = (double[])m_offsetLimitRelStopList.Value.ToArray();
            offsetLimitRelStopAutoArray = (bool[])m_offsetLimitRelStopAutoList.Value.ToArray();
            

            // On an offset switch, the stop always comes from the stop list, whatever the auto
            // setting.
            if (_dependencyResolver.Instigator is BasicPSDOffsetSelectionDepInfo)
            {
                m_offsetLimitRelStop.Value = offsetLimitRelStopArray[offsetSelection];
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStopAutoDepInfo)
            {
                // When auto has just been switched, the stop takes the current Rel Start if auto
                // is now on; if auto is off, nothing is written.
                if (m_offsetLimitRelStopAuto.Value == true)
                {
                    m_offsetLimitRelStop.Value = m_offsetLimitRelStart.Value;
                }
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStartDepInfo)
            {
                // When the start is edited with auto on, the stop follows it, so Rel Start -20
                // makes Rel Stop -20.
                if (m_offsetLimitRelStopAuto.Value == true)
                {
                    m_offsetLimitRelStop.Value = m_offsetLimitRelStart.Value;
                }
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStartListDepInfo)
            {
                // When the start list is edited, the selected entry is read from the start list
                // itself, gated by the single Auto parameter.
                if (m_offsetLimitRelStopAuto.Value == true)
                {
                    m_offsetLimitRelStop.Value = offsetLimitRelStartArray[offsetSelection];
                }
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStopListDepInfo)
            {
                m_offsetLimitRelStop.Value = offsetLimitRelStopArray[offsetSelection];
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStopAutoListDepInfo)
            {
                // When the Auto list is edited, the gate is the list entry for the selected
                // offset. For example, selection 0 with Auto list [true] copies start list entry 0
                // into the stop.
                if (offsetLimitRelStopAutoArray[offsetSelection] == true)
                {
                    m_offsetLimitRelStop.Value = offsetLimitRelStartArray[offsetSelection];
                }
            }
        }
    }
}
