/*
 * Keeps the per-offset relative stop-limit list consistent with the start limits, stop edits and
 * auto flags. Adjust loads the start, stop and auto lists as arrays, then acts on the resolver's
 * instigator. An auto edit that turns auto on copies the selected offset's start into its stop. A
 * start edit does the same when that offset's stored auto flag is set. A stop edit writes the stop
 * value directly. A start-list or auto-list change recopies start into stop for every auto offset
 * from 0 to 5. Other instigators change nothing.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class BasicPSDOffsetLimitRelStopListDepInfo : DataObjDepInfo
    {
        public BasicPSDOffsetLimitRelStopListDepInfo(IDataDictionary data)
            : base(data.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Stop List"), data, sups)
        {
            m_offsetSelection = _data.SafeGet<IEnumParameter>("Basic PSD Offset Selection");
            m_offsetLimitRelStart = _data.SafeGet<IRelativeAmplitudeParameter>("Basic PSD Offset Limit Rel Start");
            m_offsetLimitRelStop = _data.SafeGet<IRelativeAmplitudeParameter>("Basic PSD Offset Limit Rel Stop");
            m_offsetLimitRelStopAuto = _data.SafeGet<IBooleanParameter>("Basic PSD Offset Limit Rel Stop Auto");
            m_offsetLimitRelStartList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Start List");
            m_offsetLimitRelStopList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Stop List");
            m_offsetLimitRelStopAutoList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Stop Auto List");
        }

        public override void Adjust()
        {
            base.Adjust();

            int _selection = (int)m_offsetSelection.Value;
            offsetLimitRelStartArray = (double[])m_offsetLimitRelStartList.Value.ToArray();
            offsetLimitRelStopArray = (double[])m_offsetLimitRelStopList.Value.ToArray();
            offsetLimitRelStopAutoArray = (bool[])m_offsetLimitRelStopAutoList.Value.ToArray();

            if (_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStopAutoDepInfo)
            {
                // Turning auto off keeps the existing stop value; only the true case rewrites the
                // selected element.
                if (m_offsetLimitRelStopAuto.Value == true)
                {
                    offsetLimitRelStopArray[_selection] = offsetLimitRelStartArray[_selection];
                    m_offsetLimitRelStopList.Value = new ListValue(offsetLimitRelStopArray);
                }
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStartDepInfo)
            {
               // The flag is read from the auto list rather than the single auto parameter, so it
               // reflects the selected offset's stored state.
               if (offsetLimitRelStopAutoArray[_selection] == true)
                {
                    // Takes the start from the single parameter; e.g. selection 0 with auto set
                    // and start -40 makes stop[0] equal -40.
                    offsetLimitRelStopArray[_selection] = m_offsetLimitRelStart.Value;
                    m_offsetLimitRelStopList.Value = new ListValue(offsetLimitRelStopArray);
                }
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStopDepInfo)
            {
                // A direct stop edit is written without consulting the auto flag; the auto-list
                // dep-info clears that offset's flag on the same instigator.
                offsetLimitRelStopArray[_selection] = m_offsetLimitRelStop.Value;
                m_offsetLimitRelStopList.Value = new ListValue(offsetLimitRelStopArray);
            }
            else if ((_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStopAutoListDepInfo) ||
                     (_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStartListDepInfo))
            {
                // All six offsets are resynced, so the arrays need at least six elements; e.g.
                // auto [true, false, ...] with start [-10, -20, ...] changes only stop[0], to -10.
                for (int i = 0; i < 6; i++ )
                {
                    if (offsetLimitRelStopAutoArray[i] == true)
                    {
                        offsetLimitRelStopArray[i] = offsetLimitRelStartArray[i];
                    }
                }
                m_offsetLimitRelStopList.Value = new ListValue(offsetLimitRelStopArray);
            }
            
            
        }

        /// <summary>
        /// Passed to the base constructor; these five types are exactly the ones Adjust tests as
        /// instigators.
        /// </summary>
        private static Type[] sups =
        {
            typeof(BasicPSDOffsetLimitRelStartDepInfo),
            typeof(BasicPSDOffsetLimitRelStopDepInfo),
            typeof(BasicPSDOffsetLimitRelStopAutoDepInfo),
            typeof(BasicPSDOffsetLimitRelStartListDepInfo),
            typeof(BasicPSDOffsetLimitRelStopAutoListDepInfo)
        };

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
        
    }
}
