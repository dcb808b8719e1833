/*
 * Sets up marker support for the complex spectrum measurement in two phases. The constructor
 * registers the marker and peak-search state factories with the factory manager. It also
 * subscribes to signal-path changes so that the marker band left/right limits follow the
 * platform's maximum frequency. InitializeDR is called separately with the measurement. It adds
 * the marker DependencyInfos to the measurement's dependency resolver, then runs a second pass
 * that links several of them together, and finally caches the config-resolved DepInfo exposed by
 * ConfigResolvedDepInfo. Until InitializeDR runs, _MarkerDR and that property are null.
 */
namespace BriroDor.Measurements.ComplexSpectrum
{
	using BriroDor.Application;
	using BriroDor.Data;
	using BriroDor.Infrastructure;
	using BriroDor.InstInterfaces;
	using BriroDor.Utils;
	using Keysight.SA.Hooks;
	using Agilent.TMFramework.InstrumentIO;
	using Keysight.SA.Data;
	using Keysight.SA.Graph.DrawEngine;
	using Keysight.SA.Graph.DrawEngine.Wpf;

	public class MarkerParamGroup
	{
		/// <summary>
		/// Data dictionary taken from the measurement at construction. Every DepInfo built in
		/// InitializeDR reads this one, not the dictionary of the measurement passed to
		/// InitializeDR.
		/// </summary>
		private IDataDictionary _data;
		/// <summary>
		/// Assigned in InitializeDR from the measurement's own resolver rather than created here,
		/// so the DepInfos are added to the resolver the measurement already holds.
		/// </summary>
		private global::Common.DR.DependencyResolver _MarkerDR;
		private MarkerConfigResolvedDepInfo _ConfigResolvedDepInfo;

		/// <summary>
		/// Both factories get the same dictionary and SCPI extender from the measurement. The
		/// signal-path subscription is made last, after both factories are registered.
		/// </summary>
		public MarkerParamGroup(ComplexSpectrumMeas meas, StateFactoryManager factoryManager)
		{
			_data =	meas.DataDictionary;
			Keysight.SA.AppCommon.ScpiExtender scpiExt = meas.ScpiExtender;
			StateFactoryMarker markerFactory = new StateFactoryMarker(_data, scpiExt);
			factoryManager.Add(markerFactory, true);
			StateFactoryPeakSearch pkSearchFactory = new StateFactoryPeakSearch(_data, scpiExt);
			factoryManager.Add(pkSearchFactory, true);

			InitializeEvents();
		}

		/// <summary>
		/// The band left/right arrays are fetched once here, so the handler below updates these
		/// captured instances on every event instead of looking them up again.
		/// </summary>
		private void InitializeEvents()
		{
			//get references to IQ Mkr band left and band right for event below
			ITimeFreqParameterArray mkrFuncBandLeftArray = _data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandLeft");
			ITimeFreqParameterArray mkrFuncBandRightArray = _data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandRight");

			//register for the SignalPath value changed event to update marker band left/right's Max Value limit
			//Hardware can have different Max Freq values for different signal paths.
			IoUtils.SubscribeToSignalPathValueChanges((s_, e_) =>
			{
				// Recomputed on each signal-path change, since the maximum can differ per path.
				// The same value is written to both band limits for indices 0 through 11. Each
				// element must implement INumericParameter<double>, or the cast throws
				// InvalidCastException inside the handler.
				double maxValue = InputFreqSetParameter.LookupPlatformAbsMaxFrequency(_data);
				for (int nTrace = 0; nTrace < 12; ++nTrace)
				{
					((INumericParameter<double>)mkrFuncBandLeftArray[nTrace]).MaxValue = maxValue;
					((INumericParameter<double>)mkrFuncBandRightArray[nTrace]).MaxValue = maxValue;
				}
			});
		}

		/// <summary>
		/// Must run after construction, because the DepInfos read _data, which is set there. First
		/// every DepInfo is created and added to the resolver. Only then do the linked ones get
		/// InitRelatedDepInfo, so that the DepInfos they rely on are already in the resolver.
		/// </summary>
		public void InitializeDR(Measurements.ComplexSpectrum.ComplexSpectrumMeas meas)
		{
			// Used only for the three parameter lookups that feed the coupling DepInfo below;
			// every other DepInfo here uses _data.
			IDataDictionary data = meas.DataDictionary;

			_MarkerDR = meas.DependencyResolver; //setup the Marker dependencyResolver here

			// Initialize all Dependency Resolver DependencyInfos and Dependants
			// These DependencyInfos are mostly for the marker parameters
			MarkerSelectedDepInfo mkrSelDepInfo = new MarkerSelectedDepInfo(_data, _MarkerDR);
			_MarkerDR.Add(mkrSelDepInfo);

			MarkerStateDepInfo mkrStateDepInfo = new MarkerStateDepInfo(_data, meas.ParentApplication, _MarkerDR);
			_MarkerDR.Add(mkrStateDepInfo);

			MarkerModeDepInfo mkrModeDepInfo = new MarkerModeDepInfo(_data, meas.ParentApplication, _MarkerDR);
			_MarkerDR.Add(mkrModeDepInfo);

			MarkerRelativeToDepInfo mkrRtDepInfo = new MarkerRelativeToDepInfo(_data, meas.ParentApplication, _MarkerDR);
			_MarkerDR.Add(mkrRtDepInfo);

			MarkerTraceDepInfo mkrTraceDepInfo = new MarkerTraceDepInfo(_data, meas.ParentApplication, _MarkerDR);
			_MarkerDR.Add(mkrTraceDepInfo);

			MarkerXPositionAbsDepInfo mkrPosAbs = new MarkerXPositionAbsDepInfo(_data, meas.ParentApplication, _MarkerDR);
			_MarkerDR.Add(mkrPosAbs);

			MarkerXPositionDepInfo mkrPos = new MarkerXPositionDepInfo(_data, meas.ParentApplication, _MarkerDR);
			_MarkerDR.Add(mkrPos);

			MarkerXValueAbsDepInfo mkrXValAbs = new MarkerXValueAbsDepInfo(_data, meas.ParentApplication, _MarkerDR);
			_MarkerDR.Add(mkrXValAbs);

			MarkerXValueDepInfo mkrXVal = new MarkerXValueDepInfo(_data, meas.ParentApplication, _MarkerDR);
			_MarkerDR.Add(mkrXVal);

			MarkerYValueDepInfo mkrYVal = new MarkerYValueDepInfo(_data, meas.ParentApplication, _MarkerDR);
			_MarkerDR.Add(mkrYVal);

			MarkerFunctionTypeDepInfo mkrFuncType = new MarkerFunctionTypeDepInfo(_data, meas.ParentApplication, _MarkerDR);
			_MarkerDR.Add(mkrFuncType);

			MarkerFunctionSpanDepInfo mkrFuncSpan = new MarkerFunctionSpanDepInfo(_data, meas.ParentApplication, _MarkerDR);
			_MarkerDR.Add(mkrFuncSpan);

			MarkerFunctionLeftDepInfo mkrFuncLeft = new MarkerFunctionLeftDepInfo(_data, meas.ParentApplication, _MarkerDR);
			_MarkerDR.Add(mkrFuncLeft);

			MarkerFunctionRightDepInfo mkrFuncRight = new MarkerFunctionRightDepInfo(_data, meas.ParentApplication, _MarkerDR);
			_MarkerDR.Add(mkrFuncRight);

			// This DepInfo, together with the trace-length and Q trace DepInfos below, takes only
			// the dictionary, with no application or resolver reference.
			MarkerCenterFreqDepInfo mkrCFDepInfo = new MarkerCenterFreqDepInfo(_data);
			_MarkerDR.Add(mkrCFDepInfo);

			MarkerSpectrumTraceLengthDepInfo mkrSpecTraceLengthDepInfo = new MarkerSpectrumTraceLengthDepInfo(_data);
			_MarkerDR.Add(mkrSpecTraceLengthDepInfo);

			MarkerAvgSpectrumTraceLengthDepInfo mkrAvgSpecTraceLengthDepInfo = new MarkerAvgSpectrumTraceLengthDepInfo(_data);
			_MarkerDR.Add(mkrAvgSpecTraceLengthDepInfo);

			MarkerITraceLengthDepInfo mkrITraceLengthDepInfo = new MarkerITraceLengthDepInfo(_data);
			_MarkerDR.Add(mkrITraceLengthDepInfo);

			MarkerQTraceLengthDepInfo mkrQTraceLengthDepInfo = new MarkerQTraceLengthDepInfo(_data);
			_MarkerDR.Add(mkrQTraceLengthDepInfo);

			QTraceDepInfo qtrace = new QTraceDepInfo(_data);
			_MarkerDR.Add(qtrace);

			ITimeFreqParameterArray markerXValueAbsArray = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueAbs");
			IBooleanParameterArray spec_MarkState = data.SafeGet<IBooleanParameterArray>("SPEC_MarkerState");
			IBooleanParameter spec_MarkCoupleState = data.SafeGet<IBooleanParameter>("SPEC_MarkerCoupleState");

			// Gets its parameters passed in directly: the absolute marker X values, the per-marker
			// states and the single coupling flag, plus the dictionary.
			MarkerCouplingDepInfo_SPEC mkrCoupDepInfo = new MarkerCouplingDepInfo_SPEC(markerXValueAbsArray, spec_MarkState, spec_MarkCoupleState, data);
			_MarkerDR.Add(mkrCoupDepInfo);

			MarkerConfigResolvedDepInfo mkrConfigResDepInfo = new MarkerConfigResolvedDepInfo(_data);
			_MarkerDR.Add(mkrConfigResDepInfo);

			// Now DependencyInfos have been created and added to the Dependency Resolver
			// they and the DRs that need them have been created and setup and we can finish creating the relationships.
			// Initialize the DepInfos which rely on other DepInfos and depend on the parameters they read.

			//first get all the DepInfos that we're connecting

			//mkrPosAbs dep put previously created connect
			MarkerXPositionAbsDepInfo posAbs = (MarkerXPositionAbsDepInfo) _MarkerDR.GetDependencyInfo(typeof(MarkerXPositionAbsDepInfo));
			// Each instance is fetched back from the resolver by its type rather than taken from
			// the local variable created above. Only nine of the DepInfos get this second-phase
			// call.
			posAbs.InitRelatedDepInfo();

			//mkrXValAbs dep put previously created connect
			MarkerXValueAbsDepInfo xValAbs = (MarkerXValueAbsDepInfo) _MarkerDR.GetDependencyInfo(typeof(MarkerXValueAbsDepInfo));
			xValAbs.InitRelatedDepInfo();

			//mkrYaVal dep put previously created connect
			MarkerYValueDepInfo yVal = (MarkerYValueDepInfo) _MarkerDR.GetDependencyInfo(typeof(MarkerYValueDepInfo));
			yVal.InitRelatedDepInfo();

			MarkerModeDepInfo modeDepInfo = (MarkerModeDepInfo)_MarkerDR.GetDependencyInfo(typeof(MarkerModeDepInfo));
			modeDepInfo.InitRelatedDepInfo();

			MarkerStateDepInfo mkrState = (MarkerStateDepInfo) _MarkerDR.GetDependencyInfo(typeof(MarkerStateDepInfo));
			mkrState.InitRelatedDepInfo();

			MarkerSelectedDepInfo selected = (MarkerSelectedDepInfo) _MarkerDR.GetDependencyInfo(typeof(MarkerSelectedDepInfo));
			selected.InitRelatedDepInfo();

			MarkerRelativeToDepInfo rt = (MarkerRelativeToDepInfo)_MarkerDR.GetDependencyInfo(typeof(MarkerRelativeToDepInfo));
			rt.InitRelatedDepInfo();

			MarkerFunctionTypeDepInfo funcType = (MarkerFunctionTypeDepInfo)_MarkerDR.GetDependencyInfo(typeof(MarkerFunctionTypeDepInfo));
			funcType.InitRelatedDepInfo();

			MarkerFunctionSpanDepInfo funcCenterSpan = (MarkerFunctionSpanDepInfo)_MarkerDR.GetDependencyInfo(typeof(MarkerFunctionSpanDepInfo));
			funcCenterSpan.InitRelatedDepInfo();

			// Cached so that ConfigResolvedDepInfo can return it without a resolver lookup; this
			// DepInfo gets no InitRelatedDepInfo call.
			_ConfigResolvedDepInfo = (MarkerConfigResolvedDepInfo)_MarkerDR.GetDependencyInfo(typeof(MarkerConfigResolvedDepInfo));
		}

		/// <summary>
		/// Returns null until InitializeDR has run.
		/// </summary>
		public MarkerConfigResolvedDepInfo ConfigResolvedDepInfo
		{
			get { return _ConfigResolvedDepInfo; }
		}
	}
}
