/*
 * Handles a change to one marker's type. When the marker was a Delta marker before the change, the
 * marker it referenced is switched off, using the measurement's marker data handler to find that
 * reference.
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
    public class MarkerTypeArrayDepInfo : ParameterArrayDepInfo
    {
        static Type[] m_sups = new Type[0];
        private IEnumParameterArray m_markerType;
        private StripChartMeasurement m_theMeas;
        protected IBooleanParameterArray m_markerStateArray;

        public MarkerTypeArrayDepInfo(IMeasurement meas, IDataDictionary info)
            : base((IEnumParameterArray)info["MarkerTypeEnum"], info, m_sups)
        {
            m_markerType = _data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerStateArray = _data.SafeGet<IBooleanParameterArray>("MarkerState");

            m_theMeas = meas as StripChartMeasurement;
        }

        /// <summary>
        /// Called on the element that triggered the dependency.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged); 
                
            // PreviousValue is the type before this change, so this runs when a marker leaves
            // Delta. GetMarkerReference is 1-based: a reference of 2 turns off the state at index
            // 1.
            if (m_markerType[indexThatChanged].PreviousValue.Equals(MarkerDepInfos.MarkerType.Delta))
            {
                m_markerStateArray[m_theMeas.MarkerDataHandler.GetMarkerReference(indexThatChanged) - 1].Value = false;
            }
            return;
        }
   }
}
