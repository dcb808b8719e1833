/*
 * Keeps each marker's position in symbols below the symbol count allowed by the current code
 * length and measurement interval, capping it at that count minus one. A single changed element is
 * checked only when its marker sits on the Symbol trace. Adjust has the measurement-interval and
 * marker-trace nodes as superiors. It first resets a marker just moved onto the Symbol trace to 0,
 * then caps all twelve markers whatever their trace.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class RLMarkerInSymbolDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Adjust walks indices 0 to 11, so the marker arrays must hold at least this many entries.
        /// </summary>
        public const int MARKER_NUM = 12;
        IIntParameter m_codeLength;
        IDoubleParameter m_measInterval;
        IDoubleParameterArray m_markerInSymbolArray;
        IIntParameterArray m_markerTraceArray;       

        public RLMarkerInSymbolDepInfo(IIntParameter codeLength, IDoubleParameter measInterval, IDoubleParameterArray markerInSymbol, IIntParameterArray markerTraceArray)
            : base(markerInSymbol, null, new System.Type[] { typeof(RLMeasIntervalDepInfo) , typeof(MarkerDepInfos.MarkerTraceArrayDepInfo)})
        {
            m_codeLength = codeLength;
            m_measInterval = measInterval;
            m_markerInSymbolArray = markerInSymbol;
            m_markerTraceArray = markerTraceArray;  //this is here only because it is needed in the adjust function which is called from situations where it is not sure if the information needed was changed                                   
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            int traceIndex = m_markerTraceArray[indexThatChanged].Value - 1;
            if (traceIndex != (int)MeasCoreCommon.Traces.Symbol)
            {
                return;
            }
            int codeLength = m_codeLength.Value;
            // The interval is truncated to an integer before use.
            int measInterval = (int)m_measInterval.Value;
            // Integer division runs before the multiply: code length 16 and interval 2 give 2048 /
            // 16 * 2 = 256 symbols, so the cap is 255; a code length of 0 throws
            // DivideByZeroException.
            int numSymInSut = 2048 / codeLength * measInterval;
            // The cast is only for the comparison: a value such as 10.7 under the cap is left as
            // it is, and negative values are never raised.
            int markerInSymbol = (int)m_markerInSymbolArray[indexThatChanged].Value;
            if (markerInSymbol > numSymInSut - 1)
            {
                m_markerInSymbolArray[indexThatChanged].Value = numSymInSut - 1;
            }
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo arrayInstigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (arrayInstigator != null && arrayInstigator is FakeMarkerTraceArrayDepInfo)
            {
                int traceIndex = m_markerTraceArray[arrayInstigator.ChangedIndex].Value - 1;
                if (traceIndex == (int)MeasCoreCommon.Traces.Symbol)
                {
                    m_markerInSymbolArray[arrayInstigator.ChangedIndex].Value = 0; //reset markerInSymbol to 0 when trace changed to Symbol
                }
            }
            // The cap runs on every Adjust, even when the instigator is not an array node.
            int codeLength = m_codeLength.Value;
            int measInterval = (int)m_measInterval.Value;
            int numSymInSut = 2048 / codeLength * measInterval;
            for (int i = 0; i < MARKER_NUM; i++)
            {
                int markerInSymbol = (int)m_markerInSymbolArray[i].Value;
                if (markerInSymbol > numSymInSut - 1)
                {
                    m_markerInSymbolArray[i].Value = numSymInSut - 1;
                }
            }
        }
    }
}
