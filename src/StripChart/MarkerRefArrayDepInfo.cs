/*
 * Handles a change to one marker's ReferenceTo entry. The marker it referred to before is switched
 * off, and the changed marker is made a Delta marker if it is not one already.
 */
using System;

using Common;
using Common.DR;

using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.PlatformDatabase;
using BriroDor.Utils;
using Keysight.SA.Data;

using Names = BriroDor.Names;

namespace BriroDor.Measurements.StripChart
{
    public class MarkerRefArrayDepInfo : ParameterArrayDepInfo
    {
        static Type[] m_sups = new Type[0];
        private IIntParameterArray m_markerRef;
        private StripChartMeasurement m_theMeas;
        private IEnumParameterArray m_markerType;
        private IBooleanParameterArray m_markerStateArray;

        public MarkerRefArrayDepInfo(IMeasurement meas, IDataDictionary info)
            : base((IIntParameterArray)info["ReferenceTo"], info, m_sups)
        {
            // hold on to the dependent
            m_markerType = _data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerRef = _data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = _data.SafeGet<IBooleanParameterArray>("MarkerState");

            m_theMeas = meas as StripChartMeasurement;
        }

        /// <summary>
        /// Called on the element that triggered the dependency.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
                
            int curRef = m_markerRef[indexThatChanged].Value;
            // References are 1-based, hence the -1. Example: if marker 3 pointed at marker 1 and
            // now points at marker 2, marker 1 (index 0) is turned off, and the new reference's
            // state is left unchanged.
            m_markerStateArray[m_markerRef[indexThatChanged].PreviousValue-1].Value = false;
            
            // The type is written only when it differs from Delta.
            if (!m_markerType[indexThatChanged].Value.Equals(MarkerDepInfos.MarkerType.Delta))
            {
                m_markerType[indexThatChanged].Value = MarkerDepInfos.MarkerType.Delta;
            }
        
            return;
        }

    }
}
