/*
 * Manages RTSA user traces, where the first six slots are spectrum traces and every later slot is
 * an FFT trace. The constructor first wires shared trace storage into the Trace2, Trace7 and
 * Trace8 slots when storage is given, then sizes all traces: 821 points for spectrum slots and
 * 1024 for FFT slots. PrepareResources repeats that sizing before the base preparation. For
 * indices of 6 and above, resizing and point counts go through the UI-to-engine map, clamped to
 * the last source trace.
 */
using System;
using BriroDor.GPSA;
using BriroDor.Utils;

namespace BriroDor.Measurements.Rtsa
{
    public class RtsaUserTraceHandler : UserTraceHandler
    {
		public RtsaUserTraceHandler(int numUserTraces, ISpectrum[] source, TraceStorage storage = null) : base(numUserTraces, source, storage, null)
		{
            InitializeTraceToStorage(storage);
			InitializeTraceSizes();
		}

        protected override void ResizeTrace(int traceIndex, int newSize)
        {
            // Indices below 6 use base resizing unchanged; higher ones are resized only when they
            // map to engine Trace2 or Trace4, so other FFT slots keep their size.
            if (traceIndex < 6)
            {
                base.ResizeTrace(traceIndex, newSize);
            }
            else
            {
                // The clamp keeps the lookup inside the source array: a map entry of 9 with eight
                // source traces becomes 7.
                int index = Math.Min(m_uiToEngineMap[traceIndex], m_sourceTraces.Length - 1);
                if (index == (int)TraceNumber.Trace2
                    || index == (int)TraceNumber.Trace4)
                {
                    base.ResizeTrace(traceIndex, newSize);
                }
            }
        }

        protected override int GetNumberOfPoints(int traceIndex)
        {
            if (traceIndex < 6)
                return base.GetNumberOfPoints(traceIndex);

            int index = Math.Min(m_uiToEngineMap[traceIndex], m_sourceTraces.Length - 1);
            // An engine index whose remainder by 2 equals the Spectrum type value is treated as
            // spectrum: its source trace is attached to the user trace and that trace's point
            // count is returned; any other index reports a fixed 1024.
            if (index % 2 == (int)Rtsa.TraceType.Spectrum)
            {
                m_userTraces[traceIndex].SourceTrace = m_sourceTraces[index];
                return m_sourceTraces[index].NumPoints;
            }
            else
            {
                // RTSA hard codes 1024 when we're in FFT mode
                return 1024;
            }
        }

        public override void PrepareResources()
        {
            // Sizes are reset before base preparation, so every trace enters it cleared at its
            // fixed length.
            InitializeTraceSizes();
            base.PrepareResources();
        }

        private void InitializeTraceSizes()
        {
            // First 6 traces are all spectrum traces
            int numSpectrumTraces = Math.Min((int)Rtsa.TraceType.Trace6 + 1, m_userTraces.Length);
            for (int i = 0; i < numSpectrumTraces; ++i)
            {	
                // Valid points are zeroed before the resize and the trace is cleared; the matching
                // math trace gets the same length.
                m_userTraces[i].Result.NumValidPoints = 0;
                m_userTraces[i].Result.Resize(821);
                m_userTraces[i].Clear();

                m_mathTraces[i].Resize(821);
            }

            // Every trace after these 6 is an FFT trace
            int numFftTraces = m_userTraces.Length;
            // Starts just past the last spectrum slot and runs to the end of the array, so the
            // loop does nothing when no FFT slots exist.
            for (int i = (int)Rtsa.TraceType.Trace6 + 1; i < numFftTraces; ++i)
            {	
                m_userTraces[i].Result.NumValidPoints = 0;
                m_userTraces[i].Result.Resize(1024);
                m_userTraces[i].Clear();

                m_mathTraces[i].Resize(1024);
            }
        }

        private void InitializeTraceToStorage(TraceStorage storage)
        {
            // Without storage, all three slots keep the traces built by the base constructor.
            if (storage != null)
            {
                int traceIndex = (int)Rtsa.TraceType.Trace7;
                int index = Math.Min(m_uiToEngineMap[(int)Rtsa.TraceType.Trace2], m_sourceTraces.Length - 1);

                // Trace1's output reads storage directly, like Trace7 below.
                m_userTraces[(int)Rtsa.TraceType.Trace1].Output.DirectAccessStorage = true;

                // The Trace2 slot is rebuilt on the engine trace mapped from Trace2, bound to
                // storage under number Trace2 + 1, and kept updating and displayed.
                m_userTraces[(int)Rtsa.TraceType.Trace2] = new UserTrace(((int)Rtsa.TraceType.Trace2) + 1, m_sourceTraces[index],
                    true, storage, (int)TraceNumber.Trace2 + 1);
                m_userTraces[(int)Rtsa.TraceType.Trace2].Mode = TraceTypes.Clear;
                m_userTraces[(int)Rtsa.TraceType.Trace2].Update = true;
                m_userTraces[(int)Rtsa.TraceType.Trace2].Display = true;   // this must be set to true otherwise RW stats FftStats, lab press mode won't work
                m_userTraces[(int)Rtsa.TraceType.Trace2].Transformer = m_copyTransformer;
                m_userTraces[(int)Rtsa.TraceType.Trace2].MathMode = TraceMathMode.Off;

                traceIndex = (int)Rtsa.TraceType.Trace7;
                index = Math.Min(m_uiToEngineMap[traceIndex], m_sourceTraces.Length - 1);
                // Trace7 reads storage under Trace1's number and Trace8 under Trace3's; both are
                // hidden and not updated, using the copy transformer with math off.
                m_userTraces[traceIndex] = new UserTrace(traceIndex + 1, m_sourceTraces[index], true, storage, ((int)TraceNumber.Trace1) + 1);
                m_userTraces[traceIndex].Mode = TraceTypes.Clear;
                m_userTraces[traceIndex].Update = false;
                m_userTraces[traceIndex].Display = false;
                m_userTraces[traceIndex].Transformer = m_copyTransformer;
                m_userTraces[traceIndex].MathMode = TraceMathMode.Off;
                // enable this to make it automatically copy over the datas from spectrum storage
                m_userTraces[traceIndex].Output.DirectAccessStorage = true;

                traceIndex = (int)Rtsa.TraceType.Trace8;
                index = Math.Min(m_uiToEngineMap[traceIndex], m_sourceTraces.Length - 1);
                m_userTraces[traceIndex] = new UserTrace(traceIndex + 1, m_sourceTraces[index], true, storage, ((int)TraceNumber.Trace3) + 1);
                m_userTraces[traceIndex].Mode = TraceTypes.Clear;
                m_userTraces[traceIndex].Update = false;
                m_userTraces[traceIndex].Display = false;
                m_userTraces[traceIndex].Transformer = m_copyTransformer;
                m_userTraces[traceIndex].MathMode = TraceMathMode.Off;
            }
        }
    }
}
