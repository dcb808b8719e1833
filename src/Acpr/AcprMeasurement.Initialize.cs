using System;
using BriroDor.Application;
using BriroDor.Measurements;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.Acpr
{
  /// <summary>
  /// Class for implementing Adjacent Channel Power measurement.
  /// </summary>
  public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation, IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
  {
    /// <summary>
    /// This routine is called at power up or preset (Mode Preset); i.e. once
    /// only per instance of the measurement. Use it for instantiating objects 
    /// and anything that only has to be done once.
    /// </summary>
    protected override void Initialize()
    {
      base.Initialize();
      _viewAdapter.InitializeDisplayTitle("ACP", MeasurementViewAdapter.DisplayTitleScpi.Short);
      
      ViewAdapter.Add("Normal", new IntParameter() { Key = "Normal", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });
      ViewAdapter.Add("Carrier Info", new IntParameter() { Key = "Carrier Info", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });
      ViewAdapter.Add("Gate", new IntParameter() { Key = "Gate", MinValue = 1, MaxValue = 3, DefaultValue = 2, Value = 2, SaveRecallType = SaveRecallType.None });
      m_markerDataHandler.Initialize();
      
      //initialize RefCfMode to Custom.
      SetDefaultValueForRefCarFreq(); // SA00057147

      // Attach event handler to the IAttenChangedEvent
      EventHandler attenChangedEventHandler = ForceRestart;
      // A change to diagnostic acquisition data re-acquires noise correction before restarting,
      // unlike the plain attenuation restart.
      m_DiagDataAcqParamGroup.UpdateDiagAcqData += new EventHandler(ReAcqNoiseCorrectionAndRestart);
      AttenParamFactory.RestartAttenParameterValueChanged += attenChangedEventHandler;
      AttenParamFactory.InitializeEvents(this);
      
      // SA00048180 - remove listening to both GammaYIunInd & GammaYOmniIndArray
      var preselectorAdjust = DataDictionary.SafeGet("Preselector Adjust") as IFrequencyParameter;
      // Preselector Adjust may be absent, so its subscription is made only when the lookup returns
      // a frequency parameter.
      if (preselectorAdjust != null) 
      {
        preselectorAdjust.ValueChanged += ReAcqNoiseCorrectionAndRestart;
      }
      
      if (m_optAttenMinClip != null)
      {
        m_optAttenMinClip.DataTouched += OptAttenMinClip_DataTouched;
      }

      #region for NR5G CXA-X Internal src

      // Invalid trace result when user switch on/off BarGraph
      m_barGraph.ValueChanged += BarGraph_Changed;

      #endregion

      m_deviceSelection.ValueChanged += Device_Changed;

      // The band class handler is attached only in SAMS mode.
      if (MeasurementMode == MeasMode.SAMS)
      {
        m_is97BandClass.ValueChanged += OnBandClass_Changed;
      }

      switch (MeasurementMode)
      { // WU[10]
        case MeasMode.SAMS:
          m_radioStandard = DataDictionary.SafeGet<IEnumParameter>(Names.RadioStandard);
          break;

        case MeasMode.WiMAXOFDMA:
          m_radioStandard = DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaRadioStd");
          break;

        case MeasMode.FDDLTEADV:
        case MeasMode.TDDLTEADV:
          // Both LTE-Advanced modes share one radio standard source, so FDD and TDD react to the
          // same preset-to-standard parameter.
          m_radioStandard = DataDictionary.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState");
          break;

        case MeasMode.NR5G:
          m_radioStandard = DataDictionary.SafeGet<IEnumParameter>("ModePresetToStandardState");
          break;

        // Any other mode has no radio standard source, which leaves every radio standard handler
        // below unattached.
        default:
          m_radioStandard = null;
          break;
      }

      // One shared delegate instance keeps every radio standard subscription pointing at the same
      // handler.
      var radioStndHandler = new EventHandler(RadioStandard_Changed); // WU[10]

      //Update state when radio type changes
      if (m_radioStandard != null)
      {
        m_radioStandard.ValueChanged += radioStndHandler;

        // In WiMAX OFDMA only a value change triggers the radio standard update; a touch without a
        // change does not.
        if (MeasurementMode != MeasMode.WiMAXOFDMA) // OFDMA has no user interaction for Radio Standard via pop-up menu screen, only via.......
        {
          m_radioStandard.DataTouched += radioStndHandler; // WU[14]
        }
      }

      // WU[10]
      m_presetProfileWimaxOfdmaIeee802_16e2005 = DataDictionary.SafeGetIfExists<IEnumParameter>("WimaxOfdmaPredefY05");
      m_presetProfileWimaxOfdmaWibro = DataDictionary.SafeGetIfExists<IEnumParameter>("WimaxOfdmaPredefWiBro");
      // The WiMAX preset profiles are looked up only if they exist, so modes without them skip
      // these subscriptions instead of failing.
      if (m_presetProfileWimaxOfdmaIeee802_16e2005 != null)
      {
        m_presetProfileWimaxOfdmaIeee802_16e2005.ValueChanged += radioStndHandler;
        m_presetProfileWimaxOfdmaIeee802_16e2005.DataTouched += radioStndHandler;
      }
      if (m_presetProfileWimaxOfdmaWibro != null)
      {
        m_presetProfileWimaxOfdmaWibro.ValueChanged += radioStndHandler;
        m_presetProfileWimaxOfdmaWibro.DataTouched += radioStndHandler;
      }
      // WU[10]

      RadioStandard_Changed(this, EventArgs.Empty);

      MeasurementMethod.ValueChanged += MeasurementMethod_Changed;
      m_psdUnit.ValueChanged += PsdUnit_Changed;

      EventHandler powerPsdReferencesChanged = PowerPsdReference_Changed;
      var powerPsdReferences = DataDictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray");
      // Reference arrays are indexed 0 and 1 only; any change to a power or PSD reference, on
      // either side, runs the same handler.
      powerPsdReferences[0].ValueChanged += powerPsdReferencesChanged;
      powerPsdReferences[1].ValueChanged += powerPsdReferencesChanged;
      var originalPsdReferences = DataDictionary.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray");
      originalPsdReferences[0].ValueChanged += powerPsdReferencesChanged;
      originalPsdReferences[1].ValueChanged += powerPsdReferencesChanged;

      // If the single/continue mode was changed after the amplitude reference has been set to user.
      // We need to trigger the restart of the measurement to convert the scale.
      var powerPsdReferenceMode = DataDictionary.SafeGet<IBooleanParameterArray>("AcpPowerReferenceModeArray");
      // A change of reference mode reuses the attenuation restart handler, because the measurement
      // must restart to convert the scale.
      powerPsdReferenceMode[0].ValueChanged += attenChangedEventHandler;
      powerPsdReferenceMode[1].ValueChanged += attenChangedEventHandler;

      // SA00047051
      m_rfSignalInput.ValueChanged += attenChangedEventHandler;
      m_inputCoupling.ValueChanged += attenChangedEventHandler;
      SubscribeToFrequencyChangeEvents(CenterFrequency,Span);

      // Initialize Event for External Gain
      InitializeExtGainEvents();

      // build dependency graph for the auto setup before retrieving it.
      AddDependencyInfos();
      DependencyResolver.Init();

      // Registering this instance lets other components fetch trace and numeric results by
      // interface type.
      InterfaceDictionary.Add(typeof(IAcpTraceAndNumericResults), this);
      InterfaceDictionary.Add(typeof(IZeroSpanTraceHolder), ZeroSpanTrace);

      DataDictionary.Add("AcpMarkerDataHandler", m_markerDataHandler);

      // Both outer reference carrier results start out invalid, so nothing reads a stale or zero
      // value before the first sweep.
      LeftmostRefResult = new AcpSingleRefCarrierResult();
      LeftmostRefResult.SetInvalid(InvalidValueDouble);

      RightmostRefResult = new AcpSingleRefCarrierResult();
      RightmostRefResult.SetInvalid(InvalidValueDouble);
    }

  }
}
