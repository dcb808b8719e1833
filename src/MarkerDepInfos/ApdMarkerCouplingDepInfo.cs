/*
 * Keeps markers moving together when coupling is on: when one marker's X changes, every other
 * marker with a defined absolute X is shifted by the same amount. ElementChanged records the moved
 * index, its delta and its reference marker, and sets m_isAdjusting. The shifts then happen in
 * m_DependencyResolver_DoneResolvingEvent, which advances m_currentIndex by one marker per call.
 * The delta is taken from the relative X array for a relative marker and from the absolute X array
 * otherwise, and the per-marker update also differs by that type. The resolver event handler is
 * attached once, on the first coupled change that has an instigator.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;

namespace BriroDor.Measurements.MarkerDepInfos
{
    public class ApdMarkerCouplingDepInfo : ParameterArrayDepInfo
    {
        protected IDoubleParameterArray m_markerAbsXArray;
        private IBooleanParameterArray m_markerStateArray;
        private IRelativeAmplitudeParameterArray m_markerXArrayRel;
        private IAmplitudeParameterArray m_markerXArray;
        private IBooleanParameter m_isCoupling;
        private IEnumParameterArray m_markerTypeArray;
        private IIntParameterArray m_relativeToArray;

        /// <summary>
        /// True while the walk over the other markers is running. ElementChanged ignores changes
        /// made during this time, so the shifts written to other markers do not start walks of
        /// their own.
        /// </summary>
        protected bool m_isAdjusting = false;
        protected double m_delta;
        protected int m_changedIndex;
        protected int m_currentIndex;
        protected bool m_isSubscribed = false;
        protected int m_indexThatChanged;
        /// <summary>
        /// 1-based number of the marker that the changed marker is relative to, read from the
        /// relative-to array when the change starts.
        /// </summary>
        protected int m_relativeMarkerNum;

        public ApdMarkerCouplingDepInfo(
            IDoubleParameterArray markerAbsXArray,
            IBooleanParameterArray markerStateArray,
            IBooleanParameter isCoupling,
            IAmplitudeParameterArray markerXArray,
            IRelativeAmplitudeParameterArray markerXArrayRel,
            IEnumParameterArray markerTypeArray,
            IIntParameterArray relativeToArray)
            : base(markerAbsXArray)
        {
            m_markerAbsXArray = markerAbsXArray;
            m_markerStateArray = markerStateArray;
            m_isCoupling = isCoupling;
            m_markerXArray = markerXArray;
            m_markerXArrayRel = markerXArrayRel;
            m_indexThatChanged = 0;
            m_markerTypeArray = markerTypeArray;
            m_relativeToArray = relativeToArray;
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
                        // Attached only once. m_isSubscribed stops later changes from adding the
                        // handler again, which would make it run more than once per event.
                        this._dependencyResolver.DoneResolvingEvent +=
                            m_DependencyResolver_DoneResolvingEvent;
                        m_isSubscribed = true;
                    }

                    m_isAdjusting = true;
                    m_changedIndex = indexThatChanged;
                    m_indexThatChanged = indexThatChanged;
                    // Starts at -1 so that the first done-resolving call advances to marker 0.
                    m_currentIndex = -1;
                    m_relativeMarkerNum = m_relativeToArray[indexThatChanged].Value;

                    // Example: a normal marker moved from 1.0e9 to 1.2e9 gives a delta of 0.2e9,
                    // which is later added to the other markers.
                    if (m_markerTypeArray[indexThatChanged].Value.Equals(MarkerType.Relative))
                    {
                        m_delta = m_markerXArrayRel[indexThatChanged].Value
                            - m_markerXArrayRel[indexThatChanged].PreviousValue;
                    }
                    else
                    {
                        m_delta = m_markerAbsXArray[indexThatChanged].Value
                        - m_markerAbsXArray[indexThatChanged].PreviousValue;
                    }
                }
            }
        }

        protected virtual void m_DependencyResolver_DoneResolvingEvent(object sender, EventArgs e)
        {
            if (m_isAdjusting)
            {
                // Each call handles at most one marker. Once m_currentIndex reaches the last
                // element, the walk ends by clearing m_isAdjusting.
                if (m_currentIndex < (m_markerAbsXArray.Size - 1))
                {
                    m_currentIndex++;
                    // The moved marker and markers whose absolute X is NaN are skipped by calling
                    // the handler again at once, so the walk moves to the next index without
                    // waiting for another event.
                    if (m_currentIndex == m_changedIndex
                        || double.IsNaN(m_markerAbsXArray[m_currentIndex].Value))
                    {
                        m_DependencyResolver_DoneResolvingEvent(this, EventArgs.Empty);
                    }
                    else
                    {
                        if (!m_markerStateArray[11].Value)
                        {
                            m_markerAbsXArray[11].Value = double.NaN;
                            m_markerXArray[11].Value = double.NaN;
                        }
                        // For a relative change, the current marker is the reference when its
                        // 0-based index equals the 1-based relative number minus one. In that case
                        // the changed marker's relative X drops by delta and the reference's X
                        // array value rises by delta. Other markers are shifted only when their
                        // state is on.
                        if (m_markerTypeArray[m_changedIndex].Value.Equals(MarkerType.Relative))
                        {
                            //if current marker is the ref marker
                            if (m_currentIndex == (m_relativeMarkerNum - 1))
                            {
                                m_markerXArrayRel[m_changedIndex].Value -= m_delta;
                                m_markerXArray[m_currentIndex].Value += m_delta;
                            }
                            else
                            {
                                if (m_markerStateArray[m_currentIndex].Value)
                                {
                                    m_markerAbsXArray[m_currentIndex].Value += m_delta;
                                    m_markerXArray[m_currentIndex].Value += m_delta;                                    
                                }
                            }
                        }
                        // For a normal marker, a NaN delta is not applied; otherwise both X arrays
                        // of the current marker move by delta.
                        if (m_markerTypeArray[m_changedIndex].Value.Equals(MarkerType.Normal) && (!double.IsNaN(m_delta)))
                        {
                            m_markerXArray[m_currentIndex].Value += m_delta;
                            m_markerAbsXArray[m_currentIndex].Value += m_delta;
                        }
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
