#region Keysight imports
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;

#endregion
using BriroDor.SystemInternal;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// This class organizes the public marker properties, methods and event for the waveform measurement.
    /// Only publishes the getter of the marker properties, does not publish any of the setters. 
    /// </summary>
    public class MarkerParamGroup
    {
        #region Private and protected member variables
        //There are two types of containers of markers for waveform measurement:
        //1. Normal marker data conatainer. Each data stands for a marker, and can be 
        //reached by indexing. For example: _data[MarkerIndex.Marker1]
        //The reason it's declare in this way is that it's very convenient for index 
        //-based reading and saving the marker data.
        //One problem is that this container's different member has the same type. 
        //and the need checking to see if this container is consistent, for example,
        //making sure all the marker data is under the same unit.
        MeasurementMarkerIndexesWaveform _selectedMarker;

        //-------------------------------------------------------------------------
        //2. A holder of different types of marker data. Each data is in different type
        //and different unit. Those data are static declared, and can be reached by the
        //sight in which they are declared. For example: _holder.markerYValueREL
        //The reason it's declare in this way is that this container does not need to 
        //keep consistent, just save those values separately. The onlydisadvantage is
        //it's very inconvenient to index the different data.
        readonly MarkerDataHolder _holder = new MarkerDataHolder();
        //--------------------------------------------------------

        //Refers the dependency resolver for the Waveform measurement.
        DependencyResolver _dependencyResolver;


        //The min function data, used to save the marker's returned min function value.
        MarkerFunctionData _minFunctionData = new MarkerFunctionData();
        //The max function data, used to save the marker's returned max function value.
        MarkerFunctionData _maxFunctionData = new MarkerFunctionData();


        #endregion

        #region Constructor and destructor

        /// <summary>
        /// Constructor of the WaveformMarkerPrmGroup. in which all the member data 
        /// and initial values are taken care of.
        /// </summary>
        public MarkerParamGroup(WaveformMeas waveMeas, StateFactoryManager factoryManager)
        {
            // Creates the marker factories; the dependency links come later, in InitializeDR.
            InitFactory(waveMeas, factoryManager);
        }

        #endregion

        #region waveform marker interface(marker parameters)
        /// <summary>
        /// Set only by InitializeDR; DataDictionary throws until that has run.
        /// </summary>
        WaveformMeas _measurement;
        /// <summary>
        /// Returns the data dictionary containing all the marker parameters.
        /// </summary>
        public IDataDictionary DataDictionary
        {
            get { return _measurement.DataDictionary; }
        }
		
        #endregion

        #region private and protected member methods

        ///<summary>
        ///Creates the dependency links.
        ///</summary>
        ///<param name="waveMeas">The waveform measurement whose dependency resolver is used.</param>
        public void InitializeDR(WaveformMeas waveMeas)
        {
            _measurement = waveMeas;
            _dependencyResolver = waveMeas.DependencyResolver;

            //add all dependencies.
            _dependencyResolver.Add(new AggregateResultsDepInfo(waveMeas,waveMeas.DataDictionary));
            _dependencyResolver.Add(new MarkerModeDepInfo(waveMeas,
                MAINMarkerPolarDepInfo.DEP_NAME,
                ZOOMMarkerPolarDepInfo.DEP_NAME));
            // Marker mode, harmonic and peaks depend on the selected marker and the polar
            // dependencies added in this order.
            _dependencyResolver.Add(new SelectedMarkerDepInfo(waveMeas));
            _dependencyResolver.Add(new MAINMarkerPolarDepInfo(waveMeas));
            _dependencyResolver.Add(new ZOOMMarkerPolarDepInfo(waveMeas));
            _dependencyResolver.Add(new MarkerHarmonicDepInfo(waveMeas,
                typeof(MarkerModeDepInfo),
                typeof(SelectedMarkerDepInfo)));
			//This one doesn't really depend on the aggregate measurement, as formerly declared, 
			//but in fact depends on mainly the scale reference position.
            _dependencyResolver.Add(new MarkAllPeaksDepInfo(waveMeas,
                _dependencyResolver.GetDepInfoInstance<AggregateResultsDepInfo>(),
                DataDictionary[WaveformConstants.YReferencePosition_RfEnv_Key] as IEnumParameter));
        }
        #endregion

        #region Factory
        
        /// <summary>
        /// Initialize factory
        /// </summary>
        /// <example>
        /// sample code: 
        /// <code>
        /// null != myFactoryManager
        /// </code>
        /// </example>
        /// <param name="factoryManager">factory manager which has only one factory</param>
        private void InitFactory(WaveformMeas waveMeas, StateFactoryManager factoryManager)
        {
            // These factories only need the measurement's data dictionary.
            IDataDictionary dd = waveMeas.DataDictionary;
			//Beware that these factories don't need any sort of filtering against a certain measurement.
            #region Normal trace marker part
            //_selectedMarker part.
            factoryManager.Add(new TraceMarkerModeStateFactory(
                dd,
                WaveformConstants.WAVMarkerMode,
                WaveformScpiConstants.Atx_Mode, 
                MeasurementScpiConstants.ModeNormal,
                MeasurementScpiConstants.ModeDelta,
                MeasurementScpiConstants.ModeFixed,
                MeasurementScpiConstants.ModeMarkAllPeaks,
                MeasurementScpiConstants.ModeFunction,
                MeasurementScpiConstants.ModeDetector,
                false));

            //Harmonic part
            factoryManager.Add(new TraceDo2ndHarmonicStateFactory(
                dd,
                WaveformConstants.WAVFreqCouple,
                WaveformScpiConstants.Do2ndHarmonic,
                MeasurementScpiConstants.IsFrequencyCoupled,
                false));

            //Peaks Part
            factoryManager.Add(new MarkerMarkAllPeaksStateFactory(
            dd, 
            WaveformConstants.WAVMarkerMarkAllPeaks,
            WaveformScpiConstants.Cmd_MarkAllPeaks,
                "MarkAllPeaks"));
            #endregion

            #region Marker's marker part
            factoryManager.Add(new MarkerFollowsStateFactory(dd,
                WaveformConstants.MainMarkerFollowsKey,
                WaveformScpiConstants.Scalar_FollowsSig,
                WaveformConstants.ZoomMarkerFollowsKey,
                WaveformScpiConstants.Zoom_FollowsSig));
            #endregion
        }
        #endregion
    }
}
