namespace BriroDor.Measurements.ChannelPower {
  using System;

  using BriroDor.Measurements;
  using BriroDor.GpsaTypes;
  using Keysight.SA.Data;
  using BriroDor.InstInterfaces;
  using Keysight.Ccl.Api.UI;
  using Keysight.Ccl.Api.UI.Scpi;

  /// <summary>
  /// Registers the ISDBT marker SCPI commands and hooks the marker X step and knob behavior to the
  /// data handler.
  /// </summary>
  public class ISDBTChpMarkerParamsStateFactory : CommonMarkerStateFactory {
    #region CONSTS
    public const int TOTAL_MARKER_NUM = 12;
    #endregion

    #region FIELDS
    private ImmediateAction m_markerMax;
    #endregion

    #region METHODS
    public ISDBTChpMarkerParamsStateFactory(ChpMeasurement meas,
                                     int markerCount,
                                     ISDBTChpMarkerDataHandler dataHandler,
                                     String scpiName,
                                     IDataDictionary dataDictionary) :
      base("CHPower", markerCount,
           typeof(ExtendedAmplitudeParameterArray),
           typeof(ExtendedFrequencyParameterArray),
           ChpMarkerTrace3.RFSpectrum,
           dataHandler,dataDictionary) {
      // Commands
      String commonBase = ":CALCulate:" + scpiName + ":MARKer<" + markerCount.ToString() + ">";

      // Marker X
      foreach (IFrequencyParameter parameter in m_markerXArray) {
        // Knob and step-key changes go to the handler, so the increments follow the span, sweep
        // points and the selected trace.
        parameter.RpgProvider = new MarkerXRpgProvider(dataHandler);
        parameter.StepProvider = new MarkerXStepProvider(dataHandler);
      }

      // Immediate Actions
      m_markerAOff     = new ImmediateAction();
      m_markerAOff.CallbackDelegate = (Action) (() => dataHandler.MarkerAllOff());
      meas.ScpiExtender.SetImmediateActionCommand(m_markerAOff, ":CALCulate:" + scpiName + ":MARKer<>:AOFF");

      m_markerMax             = new ImmediateAction();
      m_markerMax.CustomerVisible = true;//Ignore scpi dictionary disable subsystems 
      m_markerMax.DisabledErrorMessage = "";

      // IsArray routes the marker suffix as the integer argument of PeakSearchDelegate. That
      // argument is a 1-based marker number, which PeakSearchMax expects.
      m_markerMax.IsArray = true;
      m_markerMax.MethodParameters = null;
      m_markerMax.ScpiParameters = null;
      m_markerMax.CallbackDelegate = (PeakSearchDelegate)(index => dataHandler.PeakSearchMax(index));
      meas.ScpiExtender.SetImmediateActionCommand(m_markerMax, commonBase + ":MAXimum");
	  
	  // command is defined in CommonMarkerStateFactory, it is not supported in ISDBT-S condition,
	  // so set the CustomerVisible as false to hide it.
      m_markerCoupling.CustomerVisible = false;
    }
    #region Subtypes
    private delegate void PeakSearchDelegate(Int32 index);

    /// <summary>
    /// Step provider for marker X.
    /// </summary>
    public class MarkerXStepProvider: INumericStepProvider, INumericStepProvider<double>
    {
        private ISDBTChpMarkerDataHandler m_markerDataHandler;

        /// <summary>
        /// MarkerXStepProvider constructor
        /// </summary>
        /// <param name="markerDataHandler">data handler instance</param>
        public MarkerXStepProvider(ISDBTChpMarkerDataHandler markerDataHandler)
        {
            m_markerDataHandler = markerDataHandler;
        }

        /// <summary>
        /// gets the next step value
        /// </summary>
        /// <param name="curVal">current value</param>
        /// <param name="stepCount">step count</param>
        /// <returns>next step value</returns>
        public virtual double GetNextValue(double curVal, int stepCount)
        {
            // Each step count moves the marker by the step of the marker that is selected at the
            // time of the call.
            return curVal + stepCount * m_markerDataHandler.GetMarkerXStep();
        }
    }

    // The RPG provider for markerX
    /// <summary>
    /// RPG provider for marker X.
    /// </summary>
    public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private ISDBTChpMarkerDataHandler m_markerDataHandler;

        /// <summary>
        /// MarkerXRpgProvider constructor
        /// </summary>
        /// <param name="markerDataHandler">data handler instance</param>
        public MarkerXRpgProvider(ISDBTChpMarkerDataHandler markerDataHandler)
        {
            m_markerDataHandler = markerDataHandler;
        }

        /// <summary>
        /// gets the next RPG step value
        /// </summary>
        /// <param name="curVal">current value</param>
        /// <param name="rpgCount">RPG clicks</param>
        /// <returns>next rpg value</returns>
        public virtual double GetNextValue(double curVal, int rpgCount)
        {
            // Each knob click moves the marker by one sweep-point spacing, whichever trace the
            // marker is on.
            return curVal + rpgCount * m_markerDataHandler.GetMarkerXRpgStep();
        }
    }
    #endregion
    #endregion
  }
}
