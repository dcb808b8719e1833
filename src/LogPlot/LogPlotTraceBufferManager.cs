/*
 * Keeps one process-wide set of reusable double arrays, one per trace index, behind a single lock.
 * PrepareResources sizes the set. PackValues copies a trace into the slot for its index and passes
 * that slot array to a new LogPlotListValue. ReleaseResources drops the set. PackValues must run
 * after PrepareResources; otherwise it asserts and returns null.
 */
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LogPlot
{
    public class LogPlotTraceBufferManager
    {
        private static object m_lock = new object();
        /// <summary>
        /// True only while m_traceBuffer holds arrays built by PrepareResources; ReleaseResources
        /// clears both together.
        /// </summary>
        private static bool m_ready = false;
        private static double[][] m_traceBuffer;

        public static void PrepareResources(int traceNum, int displayPoints)
        {
            lock (m_lock)
            {
                // The buffers are rebuilt when none exist, the point count changed, or more
                // traces are needed than the current array holds.
                if (m_traceBuffer == null || m_traceBuffer[0].Length != displayPoints || m_traceBuffer.Length < traceNum)
                {
                    // Example: 4 traces of 1001 points exist and 6 are requested, so all arrays
                    // are rebuilt; a later request for 3 traces keeps the 4 existing arrays.
                    m_traceBuffer = new double[traceNum][];

                    for (int i = 0; i < m_traceBuffer.Length; i++)
                    {
                        m_traceBuffer[i] = new double[displayPoints];
                    }

                    m_ready = true;
                }
            }
        }

        public static void ReleaseResources()
        {
            lock (m_lock)
            {
                if (m_ready)
                {
                    m_traceBuffer = null;
                    m_ready = false;
                }
            }
        }

        public static LogPlotListValue PackValues(double[] trace, int traceIndex, double startOffset, double stopOffset, bool amRejection,
            bool nfe, bool isDanl)
        {

            lock (m_lock)
            {
                if (m_ready)
                {
                    // Array.Copy throws if traceIndex is past the prepared count or if trace is
                    // longer than the slot.
                    System.Array.Copy(trace, m_traceBuffer[traceIndex], trace.Length);
                    return new LogPlotListValue(m_traceBuffer[traceIndex], startOffset, stopOffset, amRejection, nfe, isDanl);
                }
                else
                {
                    AssertUtil.DebugAssert("LogPlotTraceBufferFactory", false, "PackValues() is called before factory gets ready", "", null);
                    return null;
                }
            }
        }

    }
}
