/*
 * Keeps the Abs Stop amplitude limit consistent with its per-offset list, its Auto flag and the
 * Abs Start limit. Adjust loads all three lists, then runs exactly one branch chosen by the type
 * of the resolver's Instigator. A change of offset selection or of the stop list loads the stop
 * from the stop list. A change of start, auto, start list or auto list copies a start value into
 * the stop, but only when auto is on. Instigators outside these types leave the stop untouched.
 */
using System;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class BasicPSDOffsetLimitAbsStopDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_offsetSelection;
        private IAmplitudeParameter m_offsetLimitAbsStart;
        private IAmplitudeParameter m_offsetLimitAbsStop;
        private IBooleanParameter m_offsetLimitAbsStopAuto;
        private IListParameter m_offsetLimitAbsStartList;
        private IListParameter m_offsetLimitAbsStopList;
        private IListParameter m_offsetLimitAbsStopAutoList;

        private double[] offsetLimitAbsStartArray;
        private double[] offsetLimitAbsStopArray;
        private bool[] offsetLimitAbsStopAutoArray;
        

        /// <summary>
        /// Every type tested in Adjust appears here and is passed to the base constructor.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(BasicPSDOffsetSelectionDepInfo),typeof(BasicPSDOffsetLimitAbsStartDepInfo),typeof(BasicPSDOffsetLimitAbsStopAutoDepInfo),
            typeof(BasicPSDOffsetLimitAbsStartListDepInfo),typeof(BasicPSDOffsetLimitAbsStopListDepInfo),typeof(BasicPSDOffsetLimitAbsStopAutoListDepInfo)};

        public BasicPSDOffsetLimitAbsStopDepInfo(IDataDictionary data) 
            : base(data.SafeGet<IAmplitudeParameter>("Basic PSD Offset Limit Abs Stop"), data, sups)
        {
            m_offsetSelection = _data.SafeGet<IEnumParameter>("Basic PSD Offset Selection");
            m_offsetLimitAbsStart = _data.SafeGet<IAmplitudeParameter>("Basic PSD Offset Limit Abs Start");
            m_offsetLimitAbsStop = _data.SafeGet<IAmplitudeParameter>("Basic PSD Offset Limit Abs Stop");
            m_offsetLimitAbsStopAuto = _data.SafeGet<IBooleanParameter>("Basic PSD Offset Limit Abs Stop Auto");
            m_offsetLimitAbsStartList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Start List");
            m_offsetLimitAbsStopList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Stop List");
            m_offsetLimitAbsStopAutoList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Stop Auto List");
        }

        public override void Adjust()
        {
            base.Adjust();
            // The selection is a zero-based index into all three lists, so each list needs more
            // than offsetSelection entries or indexing throws.
            int offsetSelection = (int)m_offsetSelection.Value;
            offsetLimitAbsStartArray = (double[])m_offsetLimitAbsStartList.Value.ToArray();
            offsetLimitAbsStopArray = (double[])m_offsetLimitAbsStopList.Value.ToArray();
            offsetLimitAbsStopAutoArray = (bool[])m_offsetLimitAbsStopAutoList.Value.ToArray();
            

            if (_dependencyResolver.Instigator is BasicPSDOffsetSelectionDepInfo)
            {
                m_offsetLimitAbsStop.Value = offsetLimitAbsStopArray[offsetSelection];
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStopAutoDepInfo)
            {
                // When auto has just been set true, the current Abs Start is copied into Abs Stop;
                // turning auto off keeps whatever stop value was already there.
                if (m_offsetLimitAbsStopAuto.Value == true)
                {
                    m_offsetLimitAbsStop.Value = m_offsetLimitAbsStart.Value;
                }
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStartDepInfo)
            {
                // Same rule when the start value changes: with auto on, stop follows start, so
                // start -30 makes stop -30; with auto off the stop stays put.
                if (m_offsetLimitAbsStopAuto.Value == true)
                {
                    m_offsetLimitAbsStop.Value = m_offsetLimitAbsStart.Value;
                }
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStartListDepInfo)
            {
                // Takes the start from the list entry for the selected offset, not from the Abs
                // Start parameter, gated by the single Auto flag.
                if (m_offsetLimitAbsStopAuto.Value == true)
                {
                    m_offsetLimitAbsStop.Value = offsetLimitAbsStartArray[offsetSelection];
                }
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStopListDepInfo)
            {
                m_offsetLimitAbsStop.Value = offsetLimitAbsStopArray[offsetSelection];
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStopAutoListDepInfo)
            {
                // Here the gate is the Auto list entry for the selected offset rather than the
                // single Auto parameter. For example, Auto list [false, true] with selection 1
                // copies start list entry 1 into the stop.
                if (offsetLimitAbsStopAutoArray[offsetSelection] == true)
                {
                    m_offsetLimitAbsStop.Value = offsetLimitAbsStartArray[offsetSelection];
                }
            }

        }
    }
}
