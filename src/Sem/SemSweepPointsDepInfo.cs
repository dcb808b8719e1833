/*
 * Computes the sweep point count for one SEM region and clamps it to 201–8192. The work is done by
 * the static CalcSweepPoints, so callers can use it without an instance. Adjust only forwards the
 * parameters captured at construction. Region 0 is the carrier channel; region n uses offset n−1
 * of the offset arrays.
 */
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.Sem
{
    public class SemSweepPointsDepInfo : DataObjDepInfo
    {
        IIntParameter m_sweepPoints = null;
        IFrequencyParameterArray m_offsetStartFrequencyArray = null;
        IFrequencyParameterArray m_offsetStopFrequencyArray = null;
        IBooleanParameterArray m_offsetStateArray = null;
        IFrequencyParameterArray m_offsetResBwArray = null;
        IIntParameterArray m_offsetMeasBwArray = null;
        IDoubleParameter m_channelSpan = null;
        /// <summary>
        /// This is the number of points the full channel-plus-offsets trace is spread over, used
        /// only for region 0.
        /// </summary>
        int m_totalTraceLength = 0;
        int m_region = 0;

        public SemSweepPointsDepInfo(IIntParameter sweepPoints,
            IFrequencyParameterArray offsetStartFrequencyArray, IFrequencyParameterArray offsetStopFrequencyArray,
            IBooleanParameterArray offsetStateArray, IFrequencyParameterArray offsetResBwArray, IIntParameterArray offsetMeasBwArray,
            IDoubleParameter channelSpan, int totalTraceLength, int region,
            string[] superiorNames, string name)
            : base(sweepPoints, superiorNames, name)
        {
            m_sweepPoints = sweepPoints;
            m_offsetStartFrequencyArray = offsetStartFrequencyArray;
            m_offsetStopFrequencyArray = offsetStopFrequencyArray;
            m_offsetStateArray = offsetStateArray;
            m_offsetResBwArray = offsetResBwArray;
            m_offsetMeasBwArray = offsetMeasBwArray;
            m_channelSpan = channelSpan;
            m_totalTraceLength = totalTraceLength;
            m_region = region;
        }
        public override void Adjust()
        {
            CalcSweepPoints(m_sweepPoints,m_offsetStartFrequencyArray, m_offsetStopFrequencyArray,
            m_offsetStateArray, m_offsetResBwArray,m_offsetMeasBwArray,m_channelSpan,m_totalTraceLength,m_region);
        }

        public static void CalcSweepPoints(IIntParameter sweepPoints, IFrequencyParameterArray offsetStartFrequencyArray, IFrequencyParameterArray offsetStopFrequencyArray,
            IBooleanParameterArray offsetStateArray, IFrequencyParameterArray offsetResBwArray, IIntParameterArray offsetMeasBwArray,
            IDoubleParameter channelSpan, int totalTraceLength, int region)
        {
            int nPoints = 1;

            if (region == 0)
            {
                // The cutoff becomes the largest stop frequency among enabled offsets, or half the
                // channel span if that is larger. This makes the channel share a point spacing
                // with a trace covering ±cutoff.
                double cutoff = channelSpan.Value / 2;
                for (int i = 0; i < offsetStopFrequencyArray.Size; i++)
                {
                    if (cutoff < (offsetStopFrequencyArray[i].Value) && offsetStateArray[i].Value)
                    {
                        cutoff = offsetStopFrequencyArray[i].Value;
                    }
                }
                double totalTrace = cutoff * 2;
                double deltaIP = totalTrace / (totalTraceLength - 1);
                // Example: a 10 MHz channel with a 25 MHz enabled offset stop gives a total of 50
                // MHz. With totalTraceLength 1001 the spacing is 50 kHz, so there are 200+1 = 201
                // points.
                nPoints = (int)System.Math.Round(channelSpan.Value / deltaIP, 0) + 1;
            }
            else
            {
                // region must be at least 1 here and no larger than the offset array size.
                int offsetIndex = region - 1;
                if (offsetMeasBwArray[offsetIndex].Value > 1)
                {  // match resbw bucket of MeasBW frequencies with IP  
                    // Each edge is widened by (measBw·rbw − rbw)/2 so that the outermost bucket of
                    // measBw resolution bandwidths is centred on the offset edge.
                    double offsetStart = offsetStartFrequencyArray[offsetIndex].Value - offsetMeasBwArray[offsetIndex].Value * offsetResBwArray[offsetIndex].Value / 2 + offsetResBwArray[offsetIndex].Value / 2;
                    double offsetStop = offsetStopFrequencyArray[offsetIndex].Value + offsetMeasBwArray[offsetIndex].Value * offsetResBwArray[offsetIndex].Value / 2 - offsetResBwArray[offsetIndex].Value / 2;
                    double width = offsetStop - offsetStart;
                    nPoints = (int)System.Math.Round(width / (offsetMeasBwArray[offsetIndex].Value * offsetResBwArray[offsetIndex].Value / 2), 0);
                    // Example: start 1 MHz, stop 11 MHz, RBW 30 kHz, measBw 3. The edges widen to
                    // 0.97–11.03 MHz, and 10.06 MHz / 45 kHz rounds to 224, giving 224·3+1 = 673
                    // points.
                    nPoints = nPoints * offsetMeasBwArray[offsetIndex].Value + 1;

                }
                else
                {
                    double width = offsetStopFrequencyArray[offsetIndex].Value - offsetStartFrequencyArray[offsetIndex].Value;
                    // Points are spaced half an RBW apart: 10 MHz at 30 kHz gives 666.67, which
                    // rounds to 667, plus 1 makes 668.
                    nPoints = (int)System.Math.Round(width / (offsetResBwArray[offsetIndex].Value / 2), 0) + 1;
                }
            } 

            if(nPoints > 8192)
            {
                nPoints = 8192;
            }
            // The upper clamp is applied first, so a narrow region always ends at 201 points.
            if (nPoints < 201)
            {
                nPoints = 201;
            }
            sweepPoints.Value = nPoints;
        }
    }
}
