using System.Collections;
using System.Collections.Specialized;

using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Maps user traces onto engine traces so that traces sharing a detector are served by one
    /// engine trace.
    /// </summary>
    public class SimultaneousTraceConfig
    {
        private int _numDetectors;
        private int[] _traceMap;
        private Detector[] _detectors;

        private readonly int _numEngineTraces;
        private readonly int _numUserTraces;

        /// <summary>
        /// numEngineTraces bounds how many distinct detectors CalculateMap can hold; more distinct
        /// updating detectors than this would overflow the detectors array.
        /// </summary>
        public SimultaneousTraceConfig(int numEngineTraces, int numUserTraces)
        {
            _numEngineTraces = numEngineTraces;
            _numUserTraces = numUserTraces;

            _traceMap = new int[_numUserTraces];
            _detectors = new Detector[_numEngineTraces];

            Reset();
        }

        /// <summary>
        /// The returned arrays are the live internal arrays, so callers see later CalculateMap
        /// results without fetching again.
        /// </summary>
        public int[] UserToEngineMap
        {
            get { return _traceMap; }
        }

        public Detector[] Detectors
        {
            get { return _detectors; }
        }

        public int NumDetectors
        {
            get { return _numDetectors; }
        }

        /// <summary>
        /// Whether user trace index is one this configuration maps to an engine trace.
        /// </summary>
        public bool UiTraceAvailable(int index)
        {
            return index >= 0 && index < _numUserTraces;
        }

        /// <summary>
        /// All three state arrays are assumed to have the same size, indexed by user trace.
        /// </summary>
        public void CalculateMap(IDataDictionary state)
        {
            IEnumParameterArray traceSelection = state.SafeGet<IEnumParameterArray>("Detector");
            IBooleanParameterArray updateArray = state.SafeGet<IBooleanParameterArray>("Trace Update");
            IBooleanParameterArray displayArray = state.SafeGet<IBooleanParameterArray>("Trace Display");

            // Keyed by detector, so two traces with the same detector count once; ListDictionary
            // keeps insertion order, which fixes engine trace numbering by first updating trace.
            ListDictionary updatedDetectors = new ListDictionary();

            //Find all the traces that are going to be updated and keep a list of the detectors they use
            for (int i = 0; i < traceSelection.Size; i++)
            {
                if (updateArray[i].Value)
                {
                    Detector det = (Detector)traceSelection[i].Value;
                    updatedDetectors[det] = true;
                }
            }

            // For example traces 1 and 3 on Peak and trace 2 on Normal, all updating, gives two
            // detectors: Peak as engine trace 0, Normal as 1.
            _numDetectors = updatedDetectors.Count;

            // if no traces are updating, use the detector of the first visible trace, or of trace 1 if none is visible
            if (_numDetectors == 0)
            {
                int i = 0;
                for (; i < displayArray.Size && !displayArray[i].Value; ++i) { /*nothing*/ }

                // trace i is now first visible trace, or displayArray.Size if none are visible
                Detector det;
                if (i == displayArray.Size)
                {
                    det = (Detector)traceSelection[0].Value;
                }
                else
                {
                    det = (Detector)traceSelection[i].Value;
                }

                updatedDetectors[det] = true;
                _numDetectors = 1;
            }

            // Traces whose detector was not selected keep their previous map entry, which may
            // point at a stale engine trace.
            IDictionaryEnumerator detEnum = updatedDetectors.GetEnumerator();

            int engineTraceIndex = 0;
            while (detEnum.MoveNext())
            {
                Detector det = (Detector)detEnum.Key;

                _detectors[engineTraceIndex] = det;

                //Map every trace using this detector to this engine trace
                for (int j = 0; j < traceSelection.Size; j++)
                {
                    Detector det2 = (Detector)traceSelection[j].Value;
                    if (det2 == det)
                    {
                        _traceMap[j] = engineTraceIndex;
                    }
                }

                engineTraceIndex++;
            }
        }

        /// <summary>
        /// Default state is one Normal detector with every user trace mapped to engine trace 0.
        /// </summary>
        private void Reset()
        {
            for (int i = 0; i < _detectors.Length; i++)
            {
                _detectors[i] = Detector.Normal;
            }

            for (int i = 0; i < _traceMap.Length; i++)
            {
                _traceMap[i] = 0;
            }

            _numDetectors = 1;
        }
    }
}
