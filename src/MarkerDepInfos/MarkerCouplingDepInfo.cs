/*
 * Shifts every other marker by the same X delta when one marker moves and coupling is on.
 * ElementChanged records the moved index and the change in its absolute X. The shifts then run one
 * marker per DoneResolvingEvent of the dependency resolver, with m_currentIndex walking from 0 to
 * the last element. The handler is attached once, on the first coupled change that has an
 * instigator.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;

namespace BriroDor.Measurements.MarkerDepInfos
{
    public class MarkerCouplingDepInfo : ParameterArrayDepInfo
    {
        protected IDoubleParameterArray m_markerAbsXArray;
        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_isCoupling;

        /// <summary>
        /// Set for the length of the walk so that ElementChanged does not treat the shifts it
        /// writes as new moves.
        /// </summary>
        protected bool m_isAdjusting = false;
        protected double m_delta;
        protected int m_changedIndex;
        protected int m_currentIndex;
        protected bool m_isSubscribed = false;

        public MarkerCouplingDepInfo(
            IDoubleParameterArray markerAbsXArray,
            IBooleanParameterArray markerStateArray,
            IBooleanParameter isCoupling)
            : base(markerAbsXArray)
        {
            m_markerAbsXArray = markerAbsXArray;
            m_markerStateArray = markerStateArray;
            m_isCoupling = isCoupling;
        }

        //OverRide
        public override void ElementChanged(int indexThatChanged)
        {
            if (m_isCoupling.Value && !m_isAdjusting)
            {
                if (this._dependencyResolver.Instigator != null)
                {
                    if (!m_isSubscribed)
                    {
                        this._dependencyResolver.DoneResolvingEvent +=
                            m_DependencyResolver_DoneResolvingEvent;
                        m_isSubscribed = true;
                    }

                    m_isAdjusting = true;
                    m_changedIndex = indexThatChanged;
                    m_currentIndex = -1;
                    // Example: a marker moved from 3.0 to 3.5 gives a delta of 0.5, which is added
                    // to each other marker whose absolute X is not NaN.
                    m_delta = m_markerAbsXArray[indexThatChanged].Value
                        - m_markerAbsXArray[indexThatChanged].PreviousValue;

                }
            }
            
        }

        protected virtual void m_DependencyResolver_DoneResolvingEvent(object sender, EventArgs e)
        {
            if (m_isAdjusting)
            {
                if (m_currentIndex < (m_markerAbsXArray.Size - 1))
                {
                    m_currentIndex++;
                    // The moved marker and markers with a NaN absolute X are skipped by recursing
                    // straight to the next index.
                    if (m_currentIndex == m_changedIndex
                        || double.IsNaN(m_markerAbsXArray[m_currentIndex].Value))
                    {
                        m_DependencyResolver_DoneResolvingEvent(this, EventArgs.Empty);
                    }
                    else
                    {
                        m_markerAbsXArray[m_currentIndex].Value += m_delta;
                    }
                }
                else //stop
                {
                    m_isAdjusting = false;
                }
            }
        }
    }
}
