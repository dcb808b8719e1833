/*
 * Supplies step-key values for a disturbance analyzer marker X position. Each call to GetNextValue
 * reads the scale per division, measurement time, maximum duration, selected marker and marker X
 * arrays from the shared data dictionary, so it follows whatever those parameters hold at that
 * moment. The step size is the larger of scale per division and measurement time.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    [DesignerCategory("")]
    public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private IDataDictionary m_data;
        private int m_markerIndex;
        private ITimeParameter m_xScalePerDiv;
        private IDoubleParameter m_danMaxDuration;
        private IDoubleParameterArray m_markerAbsXArray;
        private IDoubleParameterArray m_markerXArray;
        private DanMeasurement m_DisturbanceAnalyzerMeas;
        private DanMarkerDataHandler m_markerDataHandler;
        private ITimeParameter m_measTime;

        public MarkerXStepProvider(IMeasurement theMeas, int index, DanMarkerDataHandler markerDataHandler, IDataDictionary state)
        {
            m_DisturbanceAnalyzerMeas = (DanMeasurement)theMeas;
            m_markerIndex = index;
            m_markerDataHandler = markerDataHandler;
            m_data = state;
        }

        /// <summary>
        /// The sign of stepCount picks the direction: positive steps up, zero or negative steps
        /// down, and its size is not used. The marker comes from the one-based SelectedMarker
        /// parameter. Types other than Peak and Absolute yield 0.0.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            double nextVal = 0.0;
            double delta = 0.0;

            m_xScalePerDiv = m_data[NameStrings.XScalePerDiv] as ITimeParameter;
            m_danMaxDuration = m_data[NameStrings.DanMaxDuration] as IDoubleParameter;
            m_measTime = m_data[NameStrings.MeasTime] as ITimeParameter;

            // Example: 0.5 s per division and a 0.2 s measurement time give a step of 0.5.
            if ((m_xScalePerDiv as ITimeParameter).Value > (m_measTime as ITimeParameter).Value)
            {
                delta = (m_xScalePerDiv as ITimeParameter).Value;
            }
            else
            {
                delta = (m_measTime as ITimeParameter).Value;
            }

            int num1 = (m_data["SelectedMarker"] as IIntParameter).Value;
            int num = num1 - 1;

            m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            m_markerXArray = m_data["MarkerXValue"] as IDoubleParameterArray;

            // Peak markers move from their absolute X and are clamped to 0 through the maximum
            // duration; from 0.3 a downward step of 0.5 gives -0.2, returned as 0.
            if (m_markerDataHandler.GetMarkerType(num).Equals(MarkerType.Peak))
            {
                double val = m_markerAbsXArray[num].Value;

                if (stepCount > 0)
                {
                    nextVal = val + delta;
                }
                else
                {
                    nextVal = val - delta;
                }

                if (nextVal < 0.0)
                {
                    nextVal = 0.0;
                }
                else if (nextVal > (m_danMaxDuration as IDoubleParameter).Value)
                {
                    nextVal = (m_danMaxDuration as IDoubleParameter).Value;
                }
            }
            else if (m_markerDataHandler.GetMarkerType(num).Equals(MarkerType.Absolute))
            {
                // Absolute markers move from their marker X value, with no clamping in this
                // branch.
                double val = m_markerXArray[num].Value;

                if (stepCount > 0)
                {
                    nextVal = val + delta;
                }
                else
                {
                    nextVal = val - delta;
                }
            }

            return nextVal;
        }
    }
}
