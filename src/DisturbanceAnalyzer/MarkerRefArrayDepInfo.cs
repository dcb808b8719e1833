/*
 * Reacts to a change of a marker's ReferenceTo entry by switching off the marker it used to
 * reference and making the changed marker a Relative marker. The type, reference and state arrays
 * are looked up by name in the data dictionary.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;
using Common.DR;


namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class MarkerRefArrayDepInfo : ParameterArrayDepInfo
    {
        private IIntParameterArray m_markerRef;
        private DanMeasurement m_theMeas;
        private IEnumParameterArray m_markerType;
        private IBooleanParameterArray m_markerStateArray;

        public MarkerRefArrayDepInfo(IMeasurement meas, IDataDictionary info) : base((IIntParameterArray)info["ReferenceTo"], info, m_sups)
        {
            m_markerType = _data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerRef = _data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = _data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_theMeas = meas as DanMeasurement;

        }
             
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            // ReferenceTo holds 1-based marker numbers, so the previous value minus one is the
            // array index, e.g. a previous reference of 3 turns off MarkerState[2].
            m_markerStateArray[(m_markerRef[indexThatChanged].PreviousValue - 1)].Value = false;
            // The type is written only when it differs, so no redundant change is raised.
            if (!m_markerType[indexThatChanged].Value.Equals(MarkerType.Relative))
                m_markerType[indexThatChanged].Value = MarkerType.Relative;
        }

        /// <summary>
        /// With no superiors, this dependency is driven only by its own ReferenceTo array. Static
        /// initializers run before any instance constructor, so the field's position after the
        /// constructor does not matter.
        /// </summary>
        private static Type[] m_sups =
        {          
        };

    }
}
