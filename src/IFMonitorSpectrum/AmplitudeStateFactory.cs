/*
 * Builds and registers the amplitude (Y-axis) settings of a spectrum measurement view. These are
 * the reference level, dB per division, the reference offset and its on/off state, and a second
 * reference-level and scale pair stored under FS keys. It also adds grid bottom and top levels, a
 * maximum reference level and a preamp warning flag. The constructor creates the parameters first
 * and only then attaches SCPI command strings, so commands are bound to built objects.
 * Reference-level and offset knob turns go through RefLevelRpgProvider, which reads scale per
 * division from the shared data dictionary on each turn, so the knob step follows the scale set at
 * that moment.
 */
namespace BriroDor.Measurements.IFMonitorSpectrum
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using BriroDor.Application;
	using BriroDor.InstInterfaces;
	using BriroDor.Application.ResourceCatalog;
	using Keysight.SA.Data;
    using Keysight.Ccl.Api.UI;


    using BriroDor.Measurements;

	// ---------------------------------------------------
	[System.ComponentModel.DesignerCategory("")]
	public class AmplitudeStateFactory : StateFactoryBase
	{
		// ---------------------------------------------------
		private BriroDor.InstInterfaces.IDataDictionary m_data;
		/// <summary>
		/// Measurement node name spliced into each SCPI path in SetSCPIs; the constructor also uses
		/// it to prefix the state factory name passed to the base class.
		/// </summary>
		private string m_measNode;

    private IAmplitudeParameter m_yRefValue;
    /// <summary>
    /// UI copy of the reference level, with the same range and unit sources as m_yRefValue but its
    /// own key, no knob or step providers and no save/recall type set.
    /// </summary>
    private IAmplitudeParameter _yRefValueUI;    
    private IRelativeAmplitudeParameter m_yScalePerDiv;
    private IRelativeAmplitudeParameter m_refLevelOffset;
    private IBooleanParameter m_refLevelOffsetState;
    /// <summary>
    /// The FS reference level and FS scale per division are set up like the plain ones but stored
    /// under separate keys, so the two pairs hold independent values.
    /// </summary>
    private IAmplitudeParameter m_yRefValueFS;
    private IRelativeAmplitudeParameter m_yScalePerDivFS;
    private IRelativeAmplitudeParameter _refLevelOffsetUI;

    /// <summary>
    /// Grid bottom and top levels get ranges and units but no SCPI command in this class.
    /// </summary>
    private IAmplitudeParameter m_gridBottomLevel;
    private IAmplitudeParameter m_gridTopLevel;

    private IAmplitudeParameter m_maxRefValue;

    /// <summary>
    /// Unlike the other saved parameters here, the preamp warning flag uses the Adapter save/recall
    /// type rather than Measurement.
    /// </summary>
    private IBooleanParameter m_internalPreampWarning;



		// ---------------------------------------------------
		public AmplitudeStateFactory(BriroDor.InstInterfaces.IDataDictionary data, string measNode) 
			: base(measNode + "AmptdYScaleStateFactory")
		{
			this.m_data = data;
			this.m_measNode = measNode;

			// Must run before SetSCPIs, because SetScpiCommand is handed these parameter fields
			// and they stay null until created here.
			this.InitializeDataObjects();
			this.SetSCPIs();
		}

		// ---------------------------------------------------
		private void InitializeDataObjects()
		{
      // Data State Reference Level parameter
      m_yRefValue = new Keysight.SA.Data.AmplitudeParameter();
      m_yRefValue.Key = NameStrings.ReferenceLevel;
      m_yRefValue.DisplayName = SoftpanelResources.RefValue;
      // Range is -170 to +100 in the internal unit (dBm); Value and DefaultValue are chained so
      // both start at 0.
      m_yRefValue.MaxValue = 100.0;
      m_yRefValue.MinValue = -170.0;
      m_yRefValue.Value = m_yRefValue.DefaultValue = 0.0;
      m_yRefValue.FormatString = "{0:A5}dBm";
      m_yRefValue.Accuracy = AccuracyFactory.Fixed(2);
      m_yRefValue.RpgTicksPerRevolution = 24;
      // A knob tick moves by one tenth of the current scale per division, so 10 dB/div gives 1 dB
      // per tick; see RefLevelRpgProvider for the 0.1 floor.
      m_yRefValue.RpgProvider = new RefLevelRpgProvider(this.m_data, NameStrings.ScalePerDivison,0.1);
	  m_yRefValue.StepProvider = new RefValueStepProvider(this.m_data, NameStrings.ScalePerDivison);

      // Display unit and impedance are taken from parameters already in the dictionary under these
      // keys, so the amplitude parameters here share one unit setting while keeping values
      // internally in dBm.
      m_yRefValue.AmplitudeUnit = this.m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
      m_yRefValue.Impedance = this.m_data.SafeGet<IImpedanceParameter>("Impedance");
      m_yRefValue.InternalUnit = AntennaAmplitudeUnit.Dbm;
	  
      m_yRefValue.NanAllowed = false;
		m_yRefValue.SaveRecallType = StateSaveRecallType.Measurement;

      // Reference Level parameter used by the UI
      this._yRefValueUI = new Keysight.SA.Data.AmplitudeParameter();   
      this._yRefValueUI.AmplitudeUnit = this.m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
      this._yRefValueUI.Impedance = this.m_data.SafeGet<IImpedanceParameter>("Impedance");
      this._yRefValueUI.DefaultValue = this._yRefValueUI.Value = 0.0;
      this._yRefValueUI.InternalUnit = AntennaAmplitudeUnit.Dbm;
      this._yRefValueUI.Key = "YRefValue";
      this._yRefValueUI.MaxValue = 100.0;
      this._yRefValueUI.MinValue = -170.0;

      // Data State Y Log Scale parameter
		m_yScalePerDiv = new Keysight.SA.Data.RelativeAmplitudeParameter();
		m_yScalePerDiv.Key = NameStrings.ScalePerDivison;
		m_yScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
		m_yScalePerDiv.MaxValue = 20.0;
		m_yScalePerDiv.MinValue = 0.1;
		// Defaults to 10 dB per division within 0.1 to 20 dB; this value also sets the
		// reference-level and offset knob step.
		m_yScalePerDiv.DefaultValue = 10;
		m_yScalePerDiv.Value = 10;
		m_yScalePerDiv.FormatString = "{0:F2}dB";
		m_yScalePerDiv.Accuracy = AccuracyFactory.Fixed(1);
    m_yScalePerDiv.RpgTicksPerRevolution = 24;
    m_yScalePerDiv.RpgProvider = new ScalePerDivisionRpgProvider();
    m_yScalePerDiv.StepProvider = new ThreePPDStepProvider();
		m_yScalePerDiv.NanAllowed = false;
		m_yScalePerDiv.SaveRecallType = StateSaveRecallType.Measurement;
		
      // Data State ref offset parameter
      m_refLevelOffset = new Keysight.SA.Data.RelativeAmplitudeParameter();
	  m_refLevelOffset.Key = "ReferenceLevelOffset";
	  m_refLevelOffset.DisplayName = "Ref Offset";
      // Offset range is symmetric at ±327.6 dB, and it reuses the reference-level knob and step
      // providers, so offset steps also track scale per division.
      m_refLevelOffset.MaxValue = 327.6;
      m_refLevelOffset.MinValue = -327.6;
      m_refLevelOffset.Value = m_refLevelOffset.DefaultValue = 0.0;
		m_refLevelOffset.FormatString = "{0:F2}dB";
		m_refLevelOffset.Accuracy = AccuracyFactory.Fixed(2);
      m_refLevelOffset.RpgTicksPerRevolution = 24;
      m_refLevelOffset.RpgProvider = new RefLevelRpgProvider(this.m_data, NameStrings.ScalePerDivison, 0.1);
      m_refLevelOffset.StepProvider = new RefValueStepProvider(this.m_data, NameStrings.ScalePerDivison);

      // Data State Ref Offset State parameter
      m_refLevelOffsetState = new Keysight.SA.Data.BooleanParameter(); 
      m_refLevelOffsetState.Key = "ReferenceLevelOffsetState";
      m_refLevelOffsetState.DefaultValue = false;
      // The offset starts disabled.
      m_refLevelOffsetState.Value = m_refLevelOffsetState.DefaultValue;

      // Data State ref offset parameter used by SoftKey
      this._refLevelOffsetUI = new RelativeAmplitudeParameter() { Key = "ReferenceLevelOffsetUI", DefaultValue = 0.0, Value = 0.0 };

      // Data State Reference Level parameter
      m_yRefValueFS = new Keysight.SA.Data.AmplitudeParameter();
      m_yRefValueFS.Key = NameStrings.ReferenceLevelFS;
      m_yRefValueFS.DisplayName = SoftpanelResources.RefValue;
      m_yRefValueFS.MaxValue = 100.0;
      m_yRefValueFS.MinValue = -170.0;
      m_yRefValueFS.Value = m_yRefValueFS.DefaultValue = 0.0;
      m_yRefValueFS.FormatString = "{0:A5}dBm";
      m_yRefValueFS.Accuracy = AccuracyFactory.Fixed(2);
      m_yRefValueFS.RpgTicksPerRevolution = 24;
      m_yRefValueFS.RpgProvider = new RefLevelRpgProvider(this.m_data, NameStrings.ScalePerDivison, 0.1);
      m_yRefValueFS.StepProvider = new RefValueStepProvider(this.m_data, NameStrings.ScalePerDivison);

      m_yRefValueFS.AmplitudeUnit = this.m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
      m_yRefValueFS.Impedance = this.m_data.SafeGet<IImpedanceParameter>("Impedance");
      m_yRefValueFS.InternalUnit = AntennaAmplitudeUnit.Dbm;

      m_yRefValueFS.NanAllowed = false;
      m_yRefValueFS.SaveRecallType = StateSaveRecallType.Measurement;

      // Data State Y Log Scale parameter
      m_yScalePerDivFS = new Keysight.SA.Data.RelativeAmplitudeParameter();
      m_yScalePerDivFS.Key = NameStrings.ScalePerDivisonFS;
      m_yScalePerDivFS.DisplayName = SoftpanelResources.ScalePerDiv;
      m_yScalePerDivFS.MaxValue = 20.0;
      m_yScalePerDivFS.MinValue = 0.1;
      m_yScalePerDivFS.DefaultValue = 10;
      m_yScalePerDivFS.Value = 10;
      m_yScalePerDivFS.FormatString = "{0:F2}dB";
      m_yScalePerDivFS.Accuracy = AccuracyFactory.Fixed(1);
      m_yScalePerDivFS.RpgTicksPerRevolution = 24;
      m_yScalePerDivFS.RpgProvider = new ScalePerDivisionRpgProvider();
      m_yScalePerDivFS.StepProvider = new ThreePPDStepProvider();
      m_yScalePerDivFS.NanAllowed = false;
      m_yScalePerDivFS.SaveRecallType = StateSaveRecallType.Measurement;

      // Data State GRID_BOTTOM_LEVEL parameter
      this.m_gridBottomLevel = new Keysight.SA.Data.AmplitudeParameter();
      this.m_gridBottomLevel.Key = NameStrings.GridBottomLevel;
      // Bottom level allows -270 to -70 with a default of -100, while the top level allows -170 to
      // +30 with a default of 0.
      this.m_gridBottomLevel.MaxValue = -70;
      this.m_gridBottomLevel.MinValue = -270.0;
      this.m_gridBottomLevel.Value = this.m_gridBottomLevel.DefaultValue = -100.0;
      this.m_gridBottomLevel.Accuracy = AccuracyFactory.Fixed(2);

      this.m_gridBottomLevel.AmplitudeUnit = this.m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
      this.m_gridBottomLevel.Impedance = this.m_data.SafeGet<IImpedanceParameter>("Impedance");
      this.m_gridBottomLevel.InternalUnit = AntennaAmplitudeUnit.Dbm;

      // Data State GRID_TOP_LEVEL parameter
      this.m_gridTopLevel = new Keysight.SA.Data.AmplitudeParameter();
      this.m_gridTopLevel.Key = NameStrings.GridTopLevel;
      this.m_gridTopLevel.MaxValue = 30;
      this.m_gridTopLevel.MinValue = -170.0;
      this.m_gridTopLevel.Value = this.m_gridTopLevel.DefaultValue = 0.0;
      this.m_gridTopLevel.Accuracy = AccuracyFactory.Fixed(2);

      this.m_gridTopLevel.AmplitudeUnit = this.m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
      this.m_gridTopLevel.Impedance = this.m_data.SafeGet<IImpedanceParameter>("Impedance");
      this.m_gridTopLevel.InternalUnit = AntennaAmplitudeUnit.Dbm;

      // Parameter that stores the Max Reference Level
      this.m_maxRefValue = new Keysight.SA.Data.AmplitudeParameter();
	  this.m_maxRefValue.Key = NameStrings.MaxReferenceLevel;
      // Only a value and default of 0 dBm are set here; no minimum or maximum is given.
      this.m_maxRefValue.Value = this.m_maxRefValue.DefaultValue = 0.0;

      this.m_maxRefValue.AmplitudeUnit = this.m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
      this.m_maxRefValue.Impedance = this.m_data.SafeGet<IImpedanceParameter>("Impedance");
      this.m_maxRefValue.InternalUnit = AntennaAmplitudeUnit.Dbm;

      // Parameter for the internal preamp warning
      this.m_internalPreampWarning = new Keysight.SA.Data.BooleanParameter(); 
      this.m_internalPreampWarning.Key = "InternalPreampWarning";
      this.m_internalPreampWarning.DefaultValue = false;
      this.m_internalPreampWarning.Value = this.m_internalPreampWarning.DefaultValue;
      this.m_internalPreampWarning.SaveRecallType = StateSaveRecallType.Adapter;
		}

		// ---------------------------------------------------
		private void SetSCPIs()
		{
			// The measurement node goes into the path, so each measurement instance registers its
			// own command tree; the bracketed [:SCALe] is an optional SCPI node.
			this.SetScpiCommand( this.m_yRefValue, ":DISPlay:" + m_measNode + ":VIEW:WINDow:TRACe:Y[:SCALe]:RLEVel");


			// SCPI for scale per division
			this.SetScpiCommand(this.m_yScalePerDiv, ":DISPlay:" + m_measNode + ":VIEW:WINDow:TRACe:Y[:SCALe]:PDIVision");

			// Only the reference level, scale, offset and offset state get SCPI commands here; the
			// UI, FS, grid, max-level and preamp parameters get none in this class.
			this.SetScpiCommand(m_refLevelOffset, ":DISPlay:" + m_measNode + ":VIEW:WINDow:TRACe:Y[:SCALe]:RLEVel:OFFSet");
			this.SetScpiCommand(m_refLevelOffsetState, "DISPlay:" + m_measNode + ":VIEW:WINDow:TRACe:Y[:SCALe]:RLEVel:OFFSet:STATe");
		}
		// ----------------------------------------------
	}
	// ---------------------------------------------------
	[DesignerCategory("")]
  	public class RefLevelRpgProvider : INumericStepProvider, INumericStepProvider<double>
  	{
	    private IDataDictionary m_data;
		private string m_key;
		/// <summary>
		/// Fraction of the referenced parameter's value that is used as the step size for one knob
		/// tick.
		/// </summary>
		private double m_multiplier;
		public RefLevelRpgProvider(IDataDictionary data, string key, double multiplier)
		{
			m_data = data;
			m_key = key;
            m_multiplier = multiplier;
		}

		#region INumericStepProvider<double> Members

		/// <summary>
		/// Returns curVal moved by stepCount steps, with the sign of stepCount giving the
		/// direction; no range limit is applied to the result here.
		/// </summary>
		public double GetNextValue(double curVal, int stepCount)
		{
			// Looks the step source up on every call rather than caching it, so a new scale per
			// division takes effect on the next tick.
			Keysight.SA.Data.IParameter parameter = m_data.SafeGet<IParameter>(m_key);

			if (parameter == null)
			{
				// A null lookup result stops the step with a plain Exception.
				throw new Exception("Parameter one passed in contained invalid null value");
			}

			// The step is value × multiplier when that exceeds 0.1, otherwise a fixed 0.1. With
			// scale 10 and multiplier 0.1, stepCount -3 from -20 gives -23. With scale 0.5 the
			// product 0.05 falls back to 0.1, so 2 ticks from 0 give 0.2.
			if ((double)parameter.Value * m_multiplier > 0.1)
			{
                return (curVal + (stepCount * (double)parameter.Value * m_multiplier));
			}
			else
			{
                return (curVal + (stepCount * 0.1));
			}

		}
		#endregion
	}
}
