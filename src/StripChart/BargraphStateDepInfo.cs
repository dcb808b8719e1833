/*
 * Responds when one bargraph's on/off element changes. Turning a bargraph on sets the clear-traces
 * flag, clears that index's trace in the measurement's results, and aborts and restarts the
 * measurement. Turning it off clears the flag and resets that index's power readouts. The same
 * index is used for every array, so the arrays must share their indexing.
 */
using System;

using Common;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.PlatformDatabase;

using Keysight.SA.Data;

using Names = BriroDor.Names;

namespace BriroDor.Measurements.StripChart
{
    public class BargraphStateDepInfo : MeterStateDepInfo
    {
        private StripChartMeasurement m_theMeas;
        private IBooleanParameterArray        m_bargraphStateArray;
        private IAmplitudeParameterArray      m_currentPower;
        private IAmplitudeParameterArray      m_peakPower;
        private IFrequencyParameterArray      m_peakPowerFreq;
        private IBooleanParameter             m_clearTraces;
        
        public BargraphStateDepInfo(IMeasurement meas, IDataDictionary data)
            : base(meas)
        {
            m_theMeas           = meas as StripChartMeasurement;
            m_bargraphStateArray = data.SafeGet<IBooleanParameterArray>(Names.BargraphState);
            m_currentPower      = data.SafeGet<IAmplitudeParameterArray>(Names.CurrDetectorPower);
            m_peakPower         = data.SafeGet<IAmplitudeParameterArray>(Names.MaxDetectorPower);
            m_peakPowerFreq     = data.SafeGet<IFrequencyParameterArray>(Names.MaxDetectorPowerFreq);
            m_clearTraces       = data.SafeGet<IBooleanParameter>(NameStrings.ClearTraces);
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            if (m_bargraphStateArray[indexThatChanged].Value)
            {
                // m_clearTraces reflects only the newest change: it stays true after a bargraph is
                // turned on until some bargraph element is turned off.
                m_clearTraces.Value = true;
                m_theMeas.ResultsGen.ClearTrace(indexThatChanged);
                m_theMeas.AbortAndRestart();
            }
            else
            {
                m_clearTraces.Value = false;
            }
            
            // reset the peak info when the bargraph is turned off
            if (!m_bargraphStateArray[indexThatChanged].Value)
            {
                // An off bargraph gets current and peak power of -1000.0 and a peak frequency of
                // NaN, so its earlier readings are not kept.
                m_currentPower[indexThatChanged].Value      = -1000.0;
                m_peakPower[indexThatChanged].Value         = -1000.0;
                m_peakPowerFreq[indexThatChanged].Value     = Double.NaN;
            }
        }
    }
}
