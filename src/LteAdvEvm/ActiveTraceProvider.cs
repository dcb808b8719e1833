using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using Keysight.SA.Data;
using Xsa.Presentation;
using BriroDor.Vsa.Interfaces;

namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// Provides the Active Trace index by listening to the supporting paramater
    /// </summary>
    public class ActiveTraceProvider : UiDataProviderBase<int>
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ActiveTraceProvider"/> class
        /// </summary>
        /// <param name="dictionary">
        /// The data dictionary to get the ActiveTrace from
        /// </param>
        /// <returns>
        /// The new <see cref="ActiveTraceProvider"/> instance
        /// </returns>
        public static ActiveTraceProvider NewProvider(IDataDictionary dictionary)
        {
            ActiveTraceProvider activeTraceProvider = new ActiveTraceProvider(dictionary);
            activeTraceProvider.Initialize();
            return activeTraceProvider;
        }

        /// <summary>
        /// Constructor that can be used from derived classes
        /// <para/>
        /// Note: Derived classes will need to call <see cref="Initialize"/>
        /// after the constructor has fully executed
        /// </summary>
        /// <param name="dictionary">
        /// The data dictionary to get the ActiveTrace from
        /// </param>
        public ActiveTraceProvider(IDataDictionary dictionary)
        {
            _activeTrace = dictionary.SafeGet<IIntParameter>(NameStringTraces.ActiveTrace);
        }


        /// <summary>
        /// Call this to initialize the settings the class is pulling data from
        /// </summary>
        protected virtual void Initialize()
        {
            AfterActiveTraceChanged(_activeTrace, null);
        }

        /// <inheritdoc />
        protected override void Subscribe()
        {
            if (_activeTrace != null)
            {
                _activeTrace.AfterValueChanged += AfterActiveTraceChanged;
                // Pushes the current value right after subscribing, so the display does not wait
                // for the next change.
                AfterActiveTraceChanged(_activeTrace, null);
            }
        }

        /// <inheritdoc />
        protected override void Unsubscribe()
        {
            if (_activeTrace != null)
            {
                _activeTrace.AfterValueChanged -= AfterActiveTraceChanged;
            }
        }

        /// <summary>
        /// The parameter value is 1-based; it is converted to a 0-based index and clamped to the
        /// range of valid traces.
        /// </summary>
        private void AfterActiveTraceChanged(Object sender, EventArgs eventArgs)
        {
            if (_activeTrace != null)
            {
                // e.g. a value of 1 gives index 0; 0 or a negative value also gives 0.
                int activeTrace = _activeTrace.Value - 1;
                if (activeTrace < 0)
                {
                    activeTrace = 0;
                }
                // Values past the highest trace are clamped to the last index, MAX_NUM_TRACE_COUNT
                // minus 1.
                if (activeTrace >= VsaMeasurementSuper.MAX_NUM_TRACE_COUNT)
                {
                    activeTrace = VsaMeasurementSuper.MAX_NUM_TRACE_COUNT - 1;
                }
                Data = activeTrace;
                NotifyDataChanged();
            }
        }

        private IIntParameter _activeTrace;
    }
}
