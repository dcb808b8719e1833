/*
 * Maintains the per-offset list of auto flags for the relative stop limit. Adjust loads the stop
 * and auto lists, then branches on which dep-info type is the resolver's instigator. A direct stop
 * edit clears the selected offset's flag, an auto edit copies the flag value into that offset, and
 * a stop-list change clears the flags at indices 0 through 5. Any other instigator leaves the auto
 * list untouched.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class BasicPSDOffsetLimitRelStopAutoListDepInfo : DataObjDepInfo
    {
        public BasicPSDOffsetLimitRelStopAutoListDepInfo(IDataDictionary data)
            : base(data.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Stop Auto List"), data, sups)
        {
            m_offsetSelection = _data.SafeGet<IEnumParameter>("Basic PSD Offset Selection");
            m_offsetLimitRelStop = _data.SafeGet<IRelativeAmplitudeParameter>("Basic PSD Offset Limit Rel Stop");
            m_offsetLimitRelStopAuto = _data.SafeGet<IBooleanParameter>("Basic PSD Offset Limit Rel Stop Auto");
            m_offsetLimitRelStopList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Stop List");
            m_offsetLimitRelStopAutoList = _data.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Stop Auto List");
        }

        public override void Adjust()
        {
            base.Adjust();

            int _selection = (int)m_offsetSelection.Value;

            offsetLimitRelStopArray = (double[])m_offsetLimitRelStopList.Value.ToArray();
            offsetLimitRelStopAutoArray = (bool[])m_offsetLimitRelStopAutoList.Value.ToArray();

            // Entering a stop value by hand turns auto off for the selected offset only; e.g.
            // selection 4 sets element 4 to false and leaves the others.
            if (_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStopDepInfo)
            {
                offsetLimitRelStopAutoArray[_selection] = false;
                m_offsetLimitRelStopAutoList.Value = new ListValue(offsetLimitRelStopAutoArray);
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStopAutoDepInfo)
            {
                offsetLimitRelStopAutoArray[_selection] = m_offsetLimitRelStopAuto.Value;
                m_offsetLimitRelStopAutoList.Value = new ListValue(offsetLimitRelStopAutoArray);
            }
            else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStopListDepInfo)
            {
                // Indices 0 through 5 are cleared whatever the selection, so the auto list must
                // hold at least six elements or this loop throws IndexOutOfRangeException.
                for (int i = 0; i < 6; i++)
                {
                    offsetLimitRelStopAutoArray[i] = false;
                }
                
                m_offsetLimitRelStopAutoList.Value = new ListValue(offsetLimitRelStopAutoArray);
            }
            
        }

        /// <summary>
        /// Passed to the base constructor; these three types match, in the same order, the three
        /// instigator checks in Adjust.
        /// </summary>
        private static Type[] sups =
        {
            typeof(BasicPSDOffsetLimitRelStopDepInfo),
            typeof(BasicPSDOffsetLimitRelStopAutoDepInfo),
            typeof(BasicPSDOffsetLimitRelStopListDepInfo)

        };

        private IEnumParameter m_offsetSelection;
        private IRelativeAmplitudeParameter m_offsetLimitRelStop;
        private IBooleanParameter m_offsetLimitRelStopAuto;
        private IListParameter m_offsetLimitRelStopList;
        private IListParameter m_offsetLimitRelStopAutoList;

        private double[] offsetLimitRelStopArray;
        private bool[] offsetLimitRelStopAutoArray;
    }
}
