/*
 * Sets a marker's X to NaN whenever that marker's state is off. It reacts both to changes of the X
 * array itself and to changes coming from the marker state node it names as superior.
 * ElementChanged checks the element that changed. Adjust takes the index from whichever array node
 * set off the change.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.GpsaTypes;
using BriroDor.UI;
using BriroDor.InstInterfaces;
using BriroDor.Interfaces;

using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public class RhoMarkerXArrayDepInfo : ParameterArrayDepInfo
    {
        protected IBooleanParameterArray m_markerStateArray;
        protected IDoubleParameterArray m_markerXArray;

        public RhoMarkerXArrayDepInfo(IBooleanParameterArray markerStateArray, IDoubleParameterArray markerXArray)
            : base((IParameterArray)markerXArray, null,
                    new Type[] { typeof(Measurements.RLRhoCdma1xev.RhoMarkerStateArrayDepInfo) })
        {
            m_markerStateArray = markerStateArray;
            m_markerXArray = markerXArray;
        }


        public override void ElementChanged(int indexThatChanged)
        {
            if (m_markerStateArray[indexThatChanged].Value == false)
            {
                // NaN stands for an unset X; FakeMarkerTraceArrayDepInfo skips NaN when it cuts X
                // to whole numbers.
                m_markerXArray[indexThatChanged].Value = double.NaN;
            }
        }
        public override void Adjust()
        {
            ParameterArrayDepInfo RhoMarkerStateArray = (_dependencyResolver.Instigator as ParameterArrayDepInfo);
            // The instigator's ChangedIndex is used as a marker index into the state array; a
            // non-array instigator is ignored.
            if (RhoMarkerStateArray != null && m_markerStateArray[RhoMarkerStateArray.ChangedIndex].Value == false)
            {
                m_markerXArray[RhoMarkerStateArray.ChangedIndex].Value = double.NaN;
            }
        }
    }
}
