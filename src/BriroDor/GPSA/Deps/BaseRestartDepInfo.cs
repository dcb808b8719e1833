using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
	/// This class handles the traces update and inactive trace issues so that the instrument will come back correctly if a measurement is restart from the cal pages.
	/// It should also handle other cases, such as restart from other measurements, but because it is a dep it is not absolutely guaranteed that we will get something.
	/// This has the advantage over other possbile dep. and restart solutions in that it will be completely hidden from the other mesurements so they don't need to know about it.
	///	
	/// The class is used in a base class so that it possible to implement safety returns _before_ the work to check the traces work gets done.
	///	
	/// </summary>
    public class BaseRestartDepInfo : DependencyInfo
    {
        private IBooleanParameter _restart;
        private IBooleanParameter _dirtyMarker;
        private IBooleanParameterArray _tracesDisplay;
        private IBooleanParameterArray _tracesUpdate;
        private IIntParameter _dirtyInactiveTrace;
        private IBooleanParameter _histogramOn;

        /// <summary>
        /// If any trace is updating, or the optional histogram is on, markers are marked dirty.
        /// Otherwise, if some trace is only displayed (for example a max hold), DirtyInactiveTrace
        /// becomes -1 when markers were clean and 20 when already dirty. With nothing displayed,
        /// nothing changes.
        /// </summary>
        private void TurnOnDirtyMarker()
        {
            var i = 0;

            int tracesUpdateSize = _tracesUpdate.Size;
            bool dirtyMarkerValue = _dirtyMarker.Value;

            // This empty-body loop stops at the first updating trace; i equal to the size means
            // none is updating.
            for (; i < tracesUpdateSize && !_tracesUpdate[i].Value; i++) ;

            if (i < tracesUpdateSize || (_histogramOn != null && _histogramOn.Value))
            {
                if (!dirtyMarkerValue)
                {
                    _dirtyMarker.Value = true;
                }
            }
            else
            {
                i = 0; //look for an inactive display to be active ie, max hold

                // The display scan uses the Trace Update size as its bound, so Trace Display must
                // be at least that long.
                for (; i < tracesUpdateSize && !_tracesDisplay[i].Value; i++) ;

                if (i < tracesUpdateSize)
                {
                    if (!dirtyMarkerValue)
                    {
                        _dirtyInactiveTrace.Value = -1;
                    }
                    else
                    {
                        _dirtyInactiveTrace.Value = 20;
                    }
                }
            }

        }

        public BaseRestartDepInfo(IDataDictionary dict, string[] superiors)
            : base(superiors)
        {
            _restart = dict.SafeGet<IBooleanParameter>("Restart");
            _dirtyMarker = dict.SafeGet<IBooleanParameter>("DirtyMarker");
            _tracesDisplay = dict.SafeGet<IBooleanParameterArray>("Trace Display");
            _tracesUpdate = dict.SafeGet<IBooleanParameterArray>("Trace Update");
            _dirtyInactiveTrace = dict.SafeGet<IIntParameter>("DirtyInactiveTrace");

            // The histogram state is optional; null here means it is ignored in TurnOnDirtyMarker.
            _histogramOn = dict.SafeGetIfExists<IBooleanParameter>("DensityResultState");
        }

        public override void Adjust()
        {
            // A restart happens unless a trace-update change turned some trace off. Turning traces
            // on still restarts, and a change that turns one trace off and another on does not.
            bool pauseAction = true;

            //only check trace update changes when a trace update change started this
            DependencyInfo instigator = _dependencyResolver.Instigator;
            if (instigator is TraceUpdateDepInfo)
            {
                for (int i = 0; _tracesUpdate.Size > i; i++)
                {
                    // Only elements whose value changed since the previous value are examined.
                    if (_tracesUpdate[i].Value != _tracesUpdate[i].PreviousValue)
                    {
                        if (_tracesUpdate[i].Value == false)
                        {
                            pauseAction = false;
                        }
                    }
                }
            }

            if (pauseAction)
            {
                TurnOnDirtyMarker();
                _restart.Value = true;
            }
        }
    }
}
