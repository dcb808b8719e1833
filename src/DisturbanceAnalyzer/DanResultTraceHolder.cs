using Agilent.Common.MemoryManager;
using BriroDor.Graph.DrawEngine;
#if KS_CODE
using Keysight.SA.Data;
#else
#endif

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
	// Holds Arrays
	public class DanResultTraceHolder
	{
        private SpannedArray<double> m_traceX;
        private int m_numberOfPoints;
        private int m_validNumberOfPoints;
        private int m_range;
        private double m_resBw;
        private double m_time;

        public SpannedArray<double> TraceX
        {
            get { return m_traceX; }
            set { m_traceX = value; }
        }

        public int NumberOfPoints
        {
            get { return m_numberOfPoints; }
            set { m_numberOfPoints = value; }
        }

        public int ValidNumberOfPoints
        {
            get { return m_validNumberOfPoints; }
            set { m_validNumberOfPoints = value; }
        }

        public int CurrentRange
        {
            get { return m_range; }
            set { m_range = value; }
        }

        public double ResolutionBw
        {
            get { return m_resBw; }
            set { m_resBw = value; }
        }

        public double SweepTime
        {
            get { return m_time; }
            set { m_time = value; }
        }
    }
}
