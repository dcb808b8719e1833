using System;
using BriroDor.InstInterfaces;
using BriroDor.Vsa;
using BriroDor.Visuals;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Passes the DRI state setting through to the engine's DRI trace handler.
    /// </summary>
    internal class DRIAdapter
    {
        #region private members:

        private GpsaEngine _engine;
        private IDataDictionary _state;
        private object _stateLock; // Local reference to GPSAMeasurement's state lock

        private IBooleanParameter _driState;
        #endregion

        /// <summary>
        /// DRI mode adapter constructor
        /// </summary>
        /// <param name="engine">the state of the measurement engine</param>
        /// <param name="state">the data dictionary</param>
        /// <param name="stateLock">the lock for the measurement state</param>
        public DRIAdapter(GpsaEngine engine, IDataDictionary state, object stateLock)
        {
            _engine = engine;
            _stateLock = stateLock;
            _state = state;
            _driState = _state["DRIState"] as IBooleanParameter;
            _driState.ValueChanged += OnDriStateChanged;
        }

        #region event handler battery:

        private void OnDriStateChanged(object sender, EventArgs e)
        {
            // State lock first, then engine, the same order the other adapters use.
            lock (_stateLock)
            {
                lock (_engine)
                {
                    _engine.DRITraceHandler.DRIState = _driState.Value;
                }
            }
            // Only turning DRI on notifies the engine of changed data, and only after the locks
            // are released.
            if (_driState.Value == true)
            {
                _engine.DataChanged(GpsaEngine.Data.DRIChanged); //should run after 
            }
        }

        #endregion //Event Handlers
    }
}
