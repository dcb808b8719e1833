// Stand-in for the host platform's services: UserTraceHandler (BriroDor.GPSA), the user traces of
// an engine. Each user trace maps to a source trace of the engine (one to one unless a derived
// handler maps them otherwise) and is sized like it when resources are prepared.
using BriroDor.Utils;

namespace BriroDor.GPSA
{
    public class UserTraceHandler
    {
        public void ClearAllTraces()
        {
            foreach (UserTrace t in m_userTraces) t.Clear();
        }
        public bool ApplyNfe { get; set; }
        protected int[] m_uiToEngineMap;
        protected ISpectrum[] m_sourceTraces;
        protected UserTrace[] m_userTraces;
        protected ISpectrum[] m_mathTraces;
        protected object m_copyTransformer;
        private readonly bool[] m_storageOn;

        public UserTraceHandler(int numUserTraces, ISpectrum[] source, TraceStorage storage, object mathSource)
        {
            m_sourceTraces = source ?? new ISpectrum[0];
            m_uiToEngineMap = new int[numUserTraces];
            m_userTraces = new UserTrace[numUserTraces];
            m_mathTraces = new ISpectrum[numUserTraces];
            m_storageOn = new bool[numUserTraces];
            for (int i = 0; i < numUserTraces; i++)
            {
                m_uiToEngineMap[i] = i;
                m_userTraces[i] = new UserTrace(i + 1, SourceOf(i), true, storage, i + 1);
                m_mathTraces[i] = new Spectrum(0);
            }
        }

        public UserTrace this[int traceIndex] => m_userTraces[traceIndex];

        public ISpectrum[] AllUserTraces
        {
            get
            {
                var results = new ISpectrum[m_userTraces.Length];
                for (int i = 0; i < results.Length; i++)
                {
                    results[i] = m_userTraces[i].Result;
                }
                return results;
            }
        }

        public UserTrace[] UserTraces => m_userTraces;
        public int[] UiToEngineMapping { get => m_uiToEngineMap; set => m_uiToEngineMap = value; }
        public double MinTraceValue { get; set; }
        public double MaxTraceValue { get; set; }
        public bool NormalizeState { get; set; }
        public bool TraceClearing { get; set; }

        public void MathModeChange(int traceIndex, TraceMathMode mode)
        {
            m_userTraces[traceIndex].MathMode = mode;
        }

        /// <summary>
        /// Turns the storage (spectrogram, powergram) of a user trace on or off.
        /// </summary>
        public void SetStorageOn(bool on, int traceIndex)
        {
            if (traceIndex >= 0 && traceIndex < m_storageOn.Length)
            {
                m_storageOn[traceIndex] = on;
            }
        }

        public virtual void PrepareResources()
        {
            for (int i = 0; i < m_userTraces.Length; i++)
            {
                ResizeTrace(i, GetNumberOfPoints(i));
            }
        }

        protected virtual void ResizeTrace(int traceIndex, int newSize)
        {
            m_userTraces[traceIndex].Result.Resize(newSize);
            m_mathTraces[traceIndex].Resize(newSize);
        }

        protected virtual int GetNumberOfPoints(int traceIndex)
        {
            ISpectrum source = SourceOf(m_uiToEngineMap[traceIndex]);
            return source == null ? m_userTraces[traceIndex].Result.NumPoints : source.NumPoints;
        }

        private ISpectrum SourceOf(int engineIndex)
        {
            if (m_sourceTraces.Length == 0)
            {
                return null;
            }
            return m_sourceTraces[System.Math.Min(engineIndex, m_sourceTraces.Length - 1)];
        }
    }
}
