/*
 * Builds the waveform measurement's marker support: it registers a marker state factory, creates
 * six immediate actions (peak, minimum, next peak, all off, marker to reference level, zero
 * delta), gives five of them SCPI commands, and binds each to a callback that forwards to
 * MarkerImmediate or MarkerUtilities with the shared data dictionary. The constructor runs its
 * three setup steps in a fixed order, because the SCPI and callback steps use the action fields
 * that the data step creates. InitializeDR is a separate call. It registers the marker dependency
 * infos in the measurement's resolver, initializes their related lists, and caches the
 * config-resolved info that ConfigResolvedDepInfo returns.
 */
namespace BriroDor.Measurements.Waveform {
	using System;
	using System.Collections.Generic;
	using Keysight.SA.Data;
	using Keysight.SA.AppCommon;
	using BriroDor.InstInterfaces;
	using BriroDor.Application;
	using global::Common.DR;

	public class MarkerParamGroup {
		/// <summary>
		/// The measurement's data dictionary, captured in the constructor; actions are added to it
		/// and every callback passes it to the marker helpers.
		/// </summary>
		IDataDictionary m_data;
		/// <summary>
		/// Assigned only in InitializeDR, from the measurement's DependencyResolver.
		/// </summary>
		DependencyResolver m_MarkerDR;
		/// <summary>
		/// Null until InitializeDR has run; the ConfigResolvedDepInfo property returns it.
		/// </summary>
		MarkerConfigResolvedDepInfo m_ConfigResolvedDepInfo;
        /// <summary>
        /// Action objects created in InitializeImmediateActionData; the SCPI and callback setup
        /// methods dereference them, so creating them must come first.
        /// </summary>
        ImmediateAction m_MarkerMax;
        ImmediateAction m_MarkerMin;
        ImmediateAction m_MarkerNextPeak;
        ImmediateAction m_MarkerAllOff;
        ImmediateAction m_MarkerToRefLev;
        ImmediateAction m_ZeroDelta;

        // The Constructor for this class takes care of everything to build up the Marker param group to ready for operation.
        public MarkerParamGroup(WaveformMeas meas, StateFactoryManager factoryManager) {
            // Stored before the initializers run because they and the callback lambdas read
            // m_data.
            m_data = meas.DataDictionary;

            // Add the marker state factory to meas
            StateFactoryMarker factoryMarkerWaveform = new StateFactoryMarker(m_data, meas );
			factoryManager.Add( factoryMarkerWaveform, true );

            //Initialize Immediate Action Data
            InitializeImmediateActionData();

            //Initialize Immediate Action SCPI strings
            InitializeImmediateActionScpi(meas);

            //Initialize Immediate Action Callbacks
            InitializeImmediateActionCallBack();
        }

        /// <summary>
        /// Creates each action as customer visible with an empty disabled message and sets IsArray.
        /// IsArray true pairs with an Action&lt;int&gt; callback that receives a marker index in
        /// InitializeImmediateActionCallBack, and false pairs with a parameterless Action.
        /// Dictionary keys are literal strings, so changing one changes the key under which the
        /// action is stored.
        /// </summary>
        private void InitializeImmediateActionData() {
            // WAV_MarkerMax
            m_MarkerMax = new ImmediateAction();
            m_MarkerMax.CustomerVisible = true;
            m_MarkerMax.DisabledErrorMessage = "";
            m_MarkerMax.IsArray = true;
			//Note: Hardcoded ID from VSA!!
			m_data.Add( "PeakSearchAction", m_MarkerMax );

            // WAV_MarkerMin
            m_MarkerMin = new ImmediateAction();
            m_MarkerMin.CustomerVisible = true;
            m_MarkerMin.DisabledErrorMessage = "";
            m_MarkerMin.IsArray = true;
            //Note: Hardcoded ID from VSA!!
            m_data.Add("MinSearchAction", m_MarkerMin);

            // WAV_MarkerNextPeak
            m_MarkerNextPeak = new ImmediateAction();
            m_MarkerNextPeak.CustomerVisible = true;
            m_MarkerNextPeak.DisabledErrorMessage = "";
            m_MarkerNextPeak.IsArray = true;
            //Note: Hardcoded ID from VSA!!
            m_data.Add("NextPeakAction", m_MarkerNextPeak);

            // WAV_MarkerAllOff
            m_MarkerAllOff = new ImmediateAction();
            m_MarkerAllOff.CustomerVisible = true;
            m_MarkerAllOff.DisabledErrorMessage = "";
            // Not an array, which matches the parameterless callback assigned to it later.
            m_MarkerAllOff.IsArray = false;
            //Note: Hardcoded ID from VSA!!
            m_data.Add("AllOffAction", m_MarkerAllOff);

            // WAV_MarkerRefLev
            m_MarkerToRefLev = new ImmediateAction();
            m_MarkerToRefLev.CustomerVisible = true;
            m_MarkerToRefLev.DisabledErrorMessage = "";
            m_MarkerToRefLev.IsArray = true;
            
            // WAV_ZeroDelta
            m_ZeroDelta = new ImmediateAction();
            m_ZeroDelta.CustomerVisible = true;
            m_ZeroDelta.DisabledErrorMessage = "";
            m_ZeroDelta.IsArray = false;
            m_data.Add("ZeroDeltaAction", m_ZeroDelta);
        }

        /// <summary>
        /// Binds SCPI command strings to the actions through the measurement's ScpiExtender; the
        /// zero-delta action gets no command here.
        /// </summary>
        private void InitializeImmediateActionScpi(WaveformMeas meas) {
            ScpiExtender scpiExtender = meas.ScpiExtender;
			//":CALC:WAV:MARK<12>"
			string baseCommand = ":CALCulate:WAVeform:MARKer<" + 12.ToString() + ">";

            // WAV_MarkerMax
			//":CALC:WAV:MARK<12>:MAX"
			scpiExtender.SetImmediateActionCommand(m_MarkerMax, baseCommand + ":MAXimum");

            // WAV_MarkerMin
			//":CALC:WAV:MARK<12>:MIN"
			scpiExtender.SetImmediateActionCommand(m_MarkerMin, baseCommand + ":MINimum");

            // WAV_MarkerNextPk
			//":CALC:WAV:MARK<12>:MAX:NEXT"
			scpiExtender.SetImmediateActionCommand(m_MarkerNextPeak, baseCommand + ":MAXimum:NEXT");
            // WAV_MarkerAllOff
			//":CALC:WAV:MARK:AOFF"
			scpiExtender.SetImmediateActionCommand(m_MarkerAllOff, ":CALCulate:WAVeform:MARKer<>" + ":AOFF");

            // WAV_MarkerRefLev
            //":CALC:WAV:MARK<12>[:SET]:RLEV"
            scpiExtender.SetImmediateActionCommand(m_MarkerToRefLev, baseCommand + "[:SET]:RLEVel");
        }

        /// <summary>
        /// Attaches the handler run when each action fires. Each lambda reads m_data when it is
        /// invoked and forwards to a helper; the array actions pass their indexOne argument through
        /// unchanged.
        /// </summary>
        private void InitializeImmediateActionCallBack() {
            Action AllOffCallback = () => {
                MarkerImmediate.DoMarkerAllOff(m_data);
            };
            m_MarkerAllOff.CallbackDelegate = AllOffCallback;

            Action<int> MaxOneCallback = (int indexOne) => {
                MarkerImmediate.DoMarkerMax(m_data, indexOne);
            };
           
             m_MarkerMax.CallbackDelegate = MaxOneCallback;

            Action<int> MinOneCallback = (int indexOne) =>
            {
                MarkerImmediate.DoMarkerMin(m_data, indexOne);
            };
            m_MarkerMin.CallbackDelegate = MinOneCallback;


            Action<int> NextOneCallback = (int indexOne) =>
            {
                MarkerImmediate.DoMarkerNext(m_data, indexOne);
            };
            m_MarkerNextPeak.CallbackDelegate = NextOneCallback;


            Action<int> RefLevelToMarkerCallback = (int indexOne) =>
            {
                MarkerImmediate.DoRefLevelToMarker(m_data, indexOne);
            };
            m_MarkerToRefLev.CallbackDelegate = RefLevelToMarkerCallback;

            // Pairs the generic key names used by MarkerUtilities.ZeroDeltaMarker with this
            // measurement's WAV_ keys; built once and captured by the zero-delta lambda, so every
            // invocation uses the same map.
            Dictionary<string, string> keyMap = new Dictionary<string, string>();
            keyMap.Add("SelectedMarker", "WAV_SelectedMarker");
            keyMap.Add("MarkerRef", "WAV_RelativeTo");
            keyMap.Add("MarkerMode", "WAV_MarkerMode");
            keyMap.Add("MarkerX", "WAV_MarkerXValue");

            // Method-group conversions let the shared zero-delta code test and set delta mode
            // using this class's eMarkerMode handling.
            MarkerUtilities.IsDeltaDelegate isMarkerModeDelta = IsMarkerModeDelta;
            MarkerUtilities.SetDeltaDelegate setMarkerModeDelta = SetMarkerModeDelta;

            Action ZeroDeltaCallback = () =>
            {
                MarkerUtilities.ZeroDeltaMarker(m_data, keyMap, isMarkerModeDelta, setMarkerModeDelta);
            };
            m_ZeroDelta.CallbackDelegate = ZeroDeltaCallback;
        }

        // These two set/check functions are necessary to be called as delegate in MarkerUtilities.ZeroDeltaMarker(...);
        // They are defined because incompatibilities of markermode between FW and CMACQ, there are more markermode types     
        // in CMACQ than FW.
        // Here we only concerns Delta/non-Delta.

        private static bool IsMarkerModeDelta(IEnumParameterArray markerModeArray, int selectedMkr) {
            // Casts the selected marker's value to eMarkerMode; only Delta returns true, and every
            // other mode counts as non-delta. selectedMkr is used as the index exactly as given.
            eMarkerMode mkrMode   = (eMarkerMode)markerModeArray[selectedMkr].Value;
            bool        isMkrDelt = ( mkrMode == eMarkerMode.Delta );
            return isMkrDelt;
        }

        private static void  SetMarkerModeDelta(IEnumParameterArray markerModeArray, int selectedMkr) {
            // Overwrites only the selected marker's mode; the other markers keep theirs.
            markerModeArray[selectedMkr].Value = eMarkerMode.Delta;
        }

		/// <summary>
		/// Registers the marker dependency infos, then looks several back up by type to initialize
		/// their related lists, and finally caches the config-resolved one.
		/// </summary>
		public void InitializeDR(WaveformMeas meas) {
			IDataDictionary data = meas.DataDictionary;
			m_MarkerDR = meas.DependencyResolver;

            m_MarkerDR.Add(new MarkerSelectedDepInfo(m_data, m_MarkerDR));

			// Activate this marker depinfo if the marker state is on or if the
			// marker is selected.
			MarkerStateDepInfo mkrStateDI = new MarkerStateDepInfo( m_data, meas.ParentApplication, m_MarkerDR );
			m_MarkerDR.Add( mkrStateDI  );

			m_MarkerDR.Add( new MarkerModeDepInfo( m_data, meas.ParentApplication, m_MarkerDR ) );
			m_MarkerDR.Add( new MarkerRelativeToDepInfo( m_data, meas.ParentApplication, m_MarkerDR ) );
			m_MarkerDR.Add( new MarkerTraceDepInfo( m_data, meas.ParentApplication, m_MarkerDR ) );
			m_MarkerDR.Add( new MarkerXPositionAbsDepInfo( m_data, meas.ParentApplication, m_MarkerDR ) );
			m_MarkerDR.Add( new MarkerXPositionDepInfo( m_data, meas.ParentApplication, m_MarkerDR ) );
			m_MarkerDR.Add( new MarkerXValueAbsDepInfo( m_data, meas.ParentApplication, m_MarkerDR ) );
			m_MarkerDR.Add( new MarkerXValueDepInfo( m_data, meas.ParentApplication, m_MarkerDR ) );
			m_MarkerDR.Add( new MarkerYValueDepInfo( m_data, meas.ParentApplication, m_MarkerDR ) );

			m_MarkerDR.Add( new MarkerFunctionTypeDepInfo( m_data, meas.ParentApplication, m_MarkerDR ) );
			m_MarkerDR.Add( new MarkerFunctionSpanDepInfo( m_data, meas.ParentApplication, m_MarkerDR ) );
			m_MarkerDR.Add( new MarkerFunctionLeftDepInfo( m_data, meas.ParentApplication, m_MarkerDR ) );
			m_MarkerDR.Add( new MarkerFunctionRightDepInfo( m_data, meas.ParentApplication, m_MarkerDR ) );

			m_MarkerDR.Add( new MarkerCenterFreqDepInfo( m_data ) );
			m_MarkerDR.Add( new MarkerCaptureTimeDepInfo( m_data ) );
			m_MarkerDR.Add( new MarkerRfEnvTraceLengthDepInfo( m_data ) );
			m_MarkerDR.Add( new MarkerITraceLengthDepInfo( m_data ) );
			m_MarkerDR.Add( new MarkerQTraceLengthDepInfo( m_data ) );
			m_MarkerDR.Add( new QTraceDepInfo( m_data ) );

			// The coupling info receives the parameter objects themselves, fetched from data by
			// key, rather than the dictionary.
			ITimeParameterArray   markerAbsXValues = data.SafeGet<ITimeParameterArray>("WAV_MarkerXValueAbs");
			IBooleanParameterArray markerStates     = data.SafeGet<IBooleanParameterArray>("WAV_MarkerState");
			IBooleanParameter      markerCouples    = data.SafeGet<IBooleanParameter     >("WAV_MarkerCoupleState");
			IIntParameter          activeMarker     = data.SafeGet<IIntParameter         >("WAV_SelectedMarker");

			m_MarkerDR.Add( new MarkerCouplingDepInfo_WAV( markerAbsXValues, markerStates, markerCouples, activeMarker ));
			// Creating the ConfigResolvedDepInfo
			m_MarkerDR.Add( new MarkerConfigResolvedDepInfo( m_data ) );

			// Initialize internal lists: special care must be given for dependencyinfo
			// that includes a list of children depInfo.  This method can be called
			// whenever new children parameters are created (e.g. change in row/col of
			// Meas Table
			MarkerXPositionAbsDepInfo depInfoXPosAbs = (MarkerXPositionAbsDepInfo) m_MarkerDR.GetDependencyInfo(typeof( MarkerXPositionAbsDepInfo) );
			// Each cast relies on that type having been added above. The InitRelatedDepInfo calls
			// come after every Add in this method, so all depinfos registered here are already in
			// the resolver when the calls run.
			depInfoXPosAbs.InitRelatedDepInfo();
			MarkerXValueAbsDepInfo depInfoXValAbs = (MarkerXValueAbsDepInfo ) m_MarkerDR.GetDependencyInfo(typeof( MarkerXValueAbsDepInfo) );
			depInfoXValAbs.InitRelatedDepInfo();
			MarkerYValueDepInfo depInfoYVal = (MarkerYValueDepInfo ) m_MarkerDR.GetDependencyInfo(typeof( MarkerYValueDepInfo) );
			depInfoYVal.InitRelatedDepInfo();
			MarkerModeDepInfo depInfoMode = (MarkerModeDepInfo ) m_MarkerDR.GetDependencyInfo(typeof( MarkerModeDepInfo) );
			depInfoMode.InitRelatedDepInfo();
			MarkerStateDepInfo depInfoActive = (MarkerStateDepInfo ) m_MarkerDR.GetDependencyInfo(typeof( MarkerStateDepInfo) );
			depInfoActive.InitRelatedDepInfo();
			MarkerSelectedDepInfo depInfoselect = (MarkerSelectedDepInfo ) m_MarkerDR.GetDependencyInfo(typeof( MarkerSelectedDepInfo) );
			depInfoselect.InitRelatedDepInfo();
			MarkerRelativeToDepInfo depInfoRef = (MarkerRelativeToDepInfo ) m_MarkerDR.GetDependencyInfo(typeof( MarkerRelativeToDepInfo) );
			depInfoRef.InitRelatedDepInfo();
			MarkerFunctionTypeDepInfo depInfoFuncType = (MarkerFunctionTypeDepInfo ) m_MarkerDR.GetDependencyInfo( typeof( MarkerFunctionTypeDepInfo) );
			depInfoFuncType.InitRelatedDepInfo();
			MarkerFunctionSpanDepInfo depInfoFuncSpan = (MarkerFunctionSpanDepInfo ) m_MarkerDR.GetDependencyInfo( typeof( MarkerFunctionSpanDepInfo) );
			depInfoFuncSpan.InitRelatedDepInfo();

			// Fetched back from the resolver, so the property exposes the same instance the
			// resolver holds.
			m_ConfigResolvedDepInfo = (MarkerConfigResolvedDepInfo)m_MarkerDR.GetDependencyInfo( typeof( MarkerConfigResolvedDepInfo ) );
	    }

		public MarkerConfigResolvedDepInfo ConfigResolvedDepInfo {
			get { return m_ConfigResolvedDepInfo; }
		}
    }
}
