/*
 * Collects the marker-function parameter arrays from a shared state dictionary into one object:
 * the function mode, marker width, band left and right edges with their key variants, the
 * automatic band span flag, and the band point values. The constructor fetches each array once by
 * a fixed string key. The properties then return those stored references and never fetch again.
 * The state must already hold the keys it reads before this object is built.
 */
using System.Collections;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Instrument.Shared;


namespace BriroDor.GPSA
{
    public class MarkerFuncGroup
	{
        private IEnumParameterArray				_markerFunc = null;
        private ITimeFreqParameterArray	_markerWid = null;
        private ITimeFreqParameterArray	_markerWidKey = null;
        private ITimeFreqParameterArray	_markerBandLeft = null;
        private ITimeFreqParameterArray	_markerBandLeftKey = null;
        private ITimeFreqParameterArray	_markerBandRight = null;
        private ITimeFreqParameterArray	_markerBandRightKey = null;
        private IBooleanParameterArray	_markerBandSpanAuto = null;
        /// <summary>
        /// Platform-wide settings table, read from the state under "PlatformDatabase"; the
        /// constructor looks up "SpanDefault" in it.
        /// </summary>
        private Hashtable										_platform;
        private BriroDor.InstInterfaces.IDataDictionary						_state;
        private IDoubleParameterArray						_leftPt = null;
        private IDoubleParameterArray						_rightPt = null;
        private IDoubleParameterArray						_spanPt = null;

        #region Constructors

        public MarkerFuncGroup( BriroDor.InstInterfaces.IDataDictionary state )
        {
            _platform = state.SafeGet<Hashtable>( "PlatformDatabase" );
            _state = state;
            // Both counts are unboxed with an (int) cast, so the stored values must be boxed ints
            // or the constructor throws InvalidCastException.
            int numMarkers = (int)_state[ "NumMarkers" ];
            int numTraces = (int)_state[ "NUM_TRACES" ];

            _markerFunc = _state.SafeGet<IEnumParameterArray>( "MarkerFunction" );
            _markerWid = _state.SafeGet<ITimeFreqParameterArray>( "MarkerWidth" );
            // A Hashtable returns null for a missing key, and unboxing null to double throws
            // NullReferenceException, so "SpanDefault" must be present as a boxed double.
            double spanDef = (double)(_platform["SpanDefault"]);
            _markerWidKey = _state.SafeGet<ITimeFreqParameterArray>( "MarkerWidthKey" );

            _markerBandLeft = _state.SafeGet<ITimeFreqParameterArray>( "BandLeft" );
            _markerBandLeftKey = _state.SafeGet<ITimeFreqParameterArray>( "BandLeftKey" );
            _markerBandRight = _state.SafeGet<ITimeFreqParameterArray>( "BandRight" );
            _markerBandRightKey = _state.SafeGet<ITimeFreqParameterArray>( "BandRightKey" );
            _markerBandSpanAuto = _state.SafeGet<IBooleanParameterArray>( "BandSpanAuto" );
            _leftPt = _state.SafeGet<IDoubleParameterArray>( "BandLeftPoint" );
            _rightPt = _state.SafeGet<IDoubleParameterArray>( "BandRightPoint" );
            _spanPt = _state.SafeGet<IDoubleParameterArray>( "BandSpanPoint" );
		}
        #endregion

        #region Properties
        /// <summary>
        /// Every property here is get-only, so callers can read the array references fetched in the
        /// constructor but cannot replace them.
        /// </summary>
        public IEnumParameterArray MarkerFuncMode
        {
            get{return _markerFunc;}
        }

        public ITimeFreqParameterArray MarkerWidth
        {
            get{return _markerWid;}
        }

        public ITimeFreqParameterArray MarkerWidthKey
        {
            get{return _markerWidKey;}
        }

        public ITimeFreqParameterArray BandLeft
        {
            get{return _markerBandLeft;}
        }

        public ITimeFreqParameterArray BandLeftKey
        {
            get{return _markerBandLeftKey;}
        }

        public ITimeFreqParameterArray BandRight
        {
            get{return _markerBandRight;}
        }

        public ITimeFreqParameterArray BandRightKey
        {
            get{return _markerBandRightKey;}
        }

        public IBooleanParameterArray BandSpanAuto
        {
            get{return _markerBandSpanAuto;}
        }

        public IDoubleParameterArray SpanPoint
        {
            get{return _spanPt;}
        }

        public IDoubleParameterArray LeftPoint
        {
            get{return _leftPt;}
        }

        public IDoubleParameterArray RightPoint
        {
            get{return _rightPt;}
        }
        #endregion
    }
}
