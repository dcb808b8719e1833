// Stand-in for the host platform's services: UserTraceHandler (BriroDor.GPSA), the user traces of
// an engine. Each user trace maps to a source trace of the engine (one to one unless a derived
// handler maps them otherwise) and is sized like it when resources are prepared.
using BriroDor.Utils;

namespace BriroDor.GPSA
{
    public class UserTraceHandler : Keysight.Ccl.Api.UI.IUserTraces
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

        public UserTrace this[int traceIndex] { get => m_userTraces[traceIndex]; set => m_userTraces[traceIndex] = value; }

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

        public UserTrace[] UserTraces { get => m_userTraces; set => m_userTraces = value; }
        public int NumOfUserTraces { get => m_userTraces.Length; set { } }
        public int Count { get; set; }
        public int CurrentCount { get; set; }
        public bool ClearTraceHistory { get; set; }
        public bool LegacyTrace { get; set; }
        public bool SpectrogramLegacyTraceActionRequired { get; set; }
        public double YAdjustDb { get; set; }

        // Every trace that is updating and not in clear/write mode follows the average count.
        public bool AnyTraceDependsUponK()
        {
            foreach (UserTrace t in m_userTraces)
                if (t.Update && t.Mode != TraceTypes.Clear) return true;
            return false;
        }

        // Trace numbers of the copy and exchange calls are 1-based.
        public void Copy(ISpectrum source, int toTrace)
        {
            m_userTraces[toTrace - 1].Load(source);
        }

        // The stand-in keeps no stored slots, so depth (the slot of a spectrogram source) is not used.
        public void Copy(int fromTrace, int toTrace, int depth)
        {
            m_userTraces[toTrace - 1].Load(m_userTraces[fromTrace - 1].Result);
        }

        public void Exchange(int trace1, int trace2)
        {
            ISpectrum first = new Spectrum(m_userTraces[trace1 - 1].Result);
            m_userTraces[trace1 - 1].Load(m_userTraces[trace2 - 1].Result);
            m_userTraces[trace2 - 1].Load(first);
        }

        public void DisplayChange(int traceIndex, bool display)
        {
            m_userTraces[traceIndex].Display = display;
        }

        public void UpdateChange(int traceIndex, bool update)
        {
            m_userTraces[traceIndex].Update = update;
        }

        // Returns whether the mode changed; a changed trace starts again from cleared data.
        public bool ModeChange(int traceIndex, TraceTypes mode)
        {
            UserTrace t = m_userTraces[traceIndex];
            if (t.Mode == mode) return false;
            t.Mode = mode;
            t.Clear();
            return true;
        }

        // Restarts the updating traces, or every trace when all is set.
        public void InitializeTraces(bool all)
        {
            CurrentCount = 0;
            foreach (UserTrace t in m_userTraces)
                if (all || t.Update) t.Clear();
        }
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
