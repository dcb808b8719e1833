/*
 * Derives each marker's absolute X from its X index while the marker is on. On the EVM trace with
 * I/Q combined on, the value is halved, so displayed X and stored sample index differ by a factor
 * of two in that mode. Adjust acts only on the element named by the instigating array node.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Interfaces;
using BriroDor.UI;

using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public class RhoMarkerAbsXArrayDepInfo : Measurements.MarkerDepInfos.MarkerAbsXArrayDepInfo
    {
        private IOnOffParameter m_iqCombined;
        public RhoMarkerAbsXArrayDepInfo(IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray,
            IDoubleParameterArray markerXIndexArray, IBooleanParameterArray markerStateArray,
            IIntParameterArray markerTraceArray, IEnumParameterArray markerTypeArray,
            SAListParameterArray<double> traceArray, IIntParameterArray markerRefArray,
            IDoubleParameter centerFrequency, IDoubleParameter span, IOnOffParameter iqCombined)
            : base(markerAbsXArray, markerXArray, markerXIndexArray, markerStateArray, markerTraceArray,
            markerTypeArray, traceArray, markerRefArray, centerFrequency, span)
        {
            // This node reports the base type's name instead of its own, so name comparisons made
            // against that base type also match it.
            this._name = typeof(Measurements.MarkerDepInfos.MarkerAbsXArrayDepInfo).Name;
            m_iqCombined = iqCombined;
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            // A non-array instigator, or the result trace node, leaves absolute X unchanged, so a
            // new trace alone never moves a marker.
            if (instigator == null || instigator.Name == typeof(Measurements.MarkerDepInfos.ResultTraceDepInfo).Name)
            {
                return;
            }
            int index = instigator.ChangedIndex;
            // Integer trace values are one-based; minus one gives the MarkerTrace value, e.g.
            // stored 2 compares as enum value 1.
            int traceIndex = _markerTraceArray[index].Value-1;

            if (_markerStateArray[index].Value == true)
            {
                double m_AbsMkrXIndx = 0;
                m_AbsMkrXIndx = _markerXIndexArray[index].Value;

                if (traceIndex == (int)MarkerTrace.Evm&&m_iqCombined.Value==OnOffValue.On)
                {
                    // Example: X index 10 on EVM with I/Q combined on gives absolute X 5;
                    // RhoMarkerXIndexArrayDepInfo doubles it back to 10.
                    _markerAbsXArray[index].Value = m_AbsMkrXIndx/ 2;
                }
                else
                {
                    _markerAbsXArray[index].Value = m_AbsMkrXIndx;
                }
            }
        }
    }
}
