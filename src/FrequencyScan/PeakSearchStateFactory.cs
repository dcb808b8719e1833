/*
 * Builds, in one constructor, the peak-search settings and marker search commands for a frequency
 * scan measurement. It creates the search criteria, excursion and threshold parameters, their
 * on/off flags and a threshold line flag. Each gets a key and a default, and each numeric one also
 * gets limits, a display format and a SCPI path under ":CALCulate:" plus measNode. Six immediate
 * actions follow, each with a callback into the measurement's MarkerDataHandler, added to the data
 * dictionary under a literal key and bound to a SCPI command through scpiExtender.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Keeps the parameters and actions it creates in fields. The actions can also be reached
    /// through the data dictionary keys they are added under.
    /// </summary>
    [System.ComponentModel.DesignerCategory( "" )]
    public class PeakSearchStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// These are the signatures the action callbacks are wrapped in. The parameterless form
        /// serves the all-off action and the int form serves the five per-marker actions, so each
        /// MarkerDataHandler method bound below must take either no argument or one int.
        /// </summary>
        public delegate void ImmediateActionDelegate();
        public delegate void ImmediateActionDelegate_Int( int markerNum );

        IEnumParameter m_peakSearchCriteria;
        /// <summary>
        /// The excursion runs from 0 to 100, defaults to 6 and moves in steps of 1.0 for both step
        /// keys and the RPG. Its format "{0:F2} dB" shows the default as "6.00 dB".
        /// </summary>
        IRelativeAmplitudeParameter m_excursion;
        IBooleanParameter m_excursionOn;
        /// <summary>
        /// The threshold runs from -200 to 0 and defaults to -90, which "{0:F2} dBm" shows as
        /// "-90.00 dBm".
        /// </summary>
        IAmplitudeParameter m_threshold;
        IBooleanParameter m_thresholdOn;
        /// <summary>
        /// Unlike the other parameters, this flag gets no SCPI command; its Value and DefaultValue
        /// both start false.
        /// </summary>
        IBooleanParameter m_pkThresLineState;

        ImmediateAction m_markerMax;
        ImmediateAction m_markerNextLower;
        ImmediateAction m_markerNextLeft;
        ImmediateAction m_markerNextRight;
        ImmediateAction m_markerMin;
        ImmediateAction m_allMarkersOff;

        /// <summary>
        /// The action delegates bind to the MarkerDataHandler object this measurement holds at
        /// construction, so a handler assigned later is not reached by these actions.
        /// </summary>
        FreqScanMeasurement m_freqScanMeas;

        /// <summary>
        /// theMeas must be a FreqScanMeasurement, otherwise the cast below throws
        /// InvalidCastException before any parameter is created. The base name is measNode with
        /// "PeakSearchStateFactory" appended.
        /// </summary>
        public PeakSearchStateFactory(BriroDor.Application.IMeasurement theMeas, BriroDor.InstInterfaces.IDataDictionary data, string measNode, Keysight.SA.AppCommon.ScpiExtender scpiExtender )
            : base( measNode + "PeakSearchStateFactory" )
       {

           m_freqScanMeas = (FreqScanMeasurement)theMeas;
			// The chained assignment sets DefaultValue to HighestPeak first and then copies it
			// into Value, so the criteria starts at its default. This is the only parameter here
			// that sets SaveRecallType.
			m_peakSearchCriteria = new EnumParameter<PeakSearchCriteria>( true, null ); 	m_peakSearchCriteria.CustomerVisible = true; 	m_peakSearchCriteria.Key = "PeakSearchCriteria"; 	m_peakSearchCriteria.SaveRecallType = SaveRecallType.Measurement; 	m_peakSearchCriteria.Value = m_peakSearchCriteria.DefaultValue = PeakSearchCriteria.HighestPeak; 	SetScpiCommand( m_peakSearchCriteria, ":CALCulate:" + measNode + ":MARKer<>:PEAK:SEARch:MODE",true, true ); 
			m_excursion = new RelativeAmplitudeParameter(); 	m_excursion.Key = "PeakExcursion"; 	m_excursion.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2); 	m_excursion.DisplayName = "Peak Excursion"; 	m_excursion.FormatString = "{0:F2} dB"; 	m_excursion.MaxValue = 100.0; 	m_excursion.MinValue = 0.0; 	m_excursion.StepProvider = new LinearSequenceProvider(1.0); 	m_excursion.RpgProvider = new LinearSequenceProvider(1.0); 	m_excursion.RpgTicksPerRevolution = 24; 	m_excursion.DefaultValue = 6.0; 	SetScpiCommand( m_excursion, ":CALCulate:" + measNode + ":MARKer<>:PEAK:EXCursion",true, true ); 
			m_excursionOn = new BooleanParameter(); 	m_excursionOn.Key = "PeakExcursionOn"; 	m_excursionOn.DefaultValue = true; 	SetScpiCommand( m_excursionOn, ":CALCulate:" + measNode + ":MARKer<>:PEAK:EXCursion:STATe",true, true ); 
			// Unit and impedance are read from the "Y Axis Unit" and "Impedance" entries during
			// construction, so entries added to data afterwards are not picked up here.
			m_threshold = new AmplitudeParameter(); 	m_threshold.AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"); 	m_threshold.Impedance = data.SafeGet<IImpedanceParameter>("Impedance"); 


			m_threshold.Key = "PeakThreshold"; 	m_threshold.DisplayName = "Peak Threshold"; 	m_threshold.FormatString = "{0:F2} dBm"; 	m_threshold.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2); 	m_threshold.MaxValue = 0.0; 	m_threshold.MinValue = -200.0; 	m_threshold.StepProvider = new LinearSequenceProvider(1.0); 	m_threshold.RpgProvider = new LinearSequenceProvider(1.0); 	m_threshold.RpgTicksPerRevolution = 24; 	m_threshold.DefaultValue = -90.0; 	SetScpiCommand( m_threshold, ":CALCulate:" + measNode + ":MARKer<>:PEAK:THReshold",true, true ); 
			m_thresholdOn = new BooleanParameter(); 	m_thresholdOn.Key = "PeakThresholdOn"; 	m_thresholdOn.DefaultValue = true; 	SetScpiCommand( m_thresholdOn, ":CALCulate:" + measNode + ":MARKer<>:PEAK:THReshold:STATe",true, true ); 
			m_pkThresLineState = new BooleanParameter(); 	m_pkThresLineState.Key = "PeakThreshLineState"; 	m_pkThresLineState.DefaultValue = false; 	m_pkThresLineState.Value = false; 

			// Each action follows the same order: set its callback, add it to data under a literal
			// key, then bind its SCPI path. The keys are literals, not NameStrings entries, so
			// other code must use the same text to find them.
			m_markerMax = new ImmediateAction(); 	m_markerMax.CustomerVisible = true; 	m_markerMax.DisabledErrorMessage = "";
			m_markerMax.IsArray = true; 	m_markerMax.MethodParameters = null; 	m_markerMax.ScpiParameters = null; 	m_markerMax.CallbackDelegate = new PeakSearchStateFactory.ImmediateActionDelegate_Int(m_freqScanMeas.MarkerDataHandler.MarkerMax); 				data.Add("PeakSearchAction", m_markerMax);				scpiExtender.SetImmediateActionCommand( m_markerMax, @":CALCulate:" + measNode + ":MARKer<12>:MAXimum");
			m_markerNextLower = new ImmediateAction(); 	m_markerNextLower.CustomerVisible = true; 	m_markerNextLower.DisabledErrorMessage = "";
			m_markerNextLower.IsArray = true; 	m_markerNextLower.MethodParameters = null; 	m_markerNextLower.ScpiParameters = null; 	m_markerNextLower.CallbackDelegate = new PeakSearchStateFactory.ImmediateActionDelegate_Int(m_freqScanMeas.MarkerDataHandler.MarkerNextLower); 				data.Add("NextPeakAction", m_markerNextLower);				scpiExtender.SetImmediateActionCommand( m_markerNextLower, @":CALCulate:" + measNode + ":MARKer<12>:MAXimum:NEXT");
			m_markerNextLeft = new ImmediateAction(); 	m_markerNextLeft.CustomerVisible = true; 	m_markerNextLeft.DisabledErrorMessage = "";
			m_markerNextLeft.IsArray = true; 	m_markerNextLeft.MethodParameters = null; 	m_markerNextLeft.ScpiParameters = null; 	m_markerNextLeft.CallbackDelegate = new PeakSearchStateFactory.ImmediateActionDelegate_Int(m_freqScanMeas.MarkerDataHandler.MarkerNextLeft); 				data.Add("NextPeakLeftAction", m_markerNextLeft);				scpiExtender.SetImmediateActionCommand( m_markerNextLeft, @":CALCulate:" + measNode + ":MARKer<12>:MAXimum:LEFT");
			m_markerNextRight = new ImmediateAction(); 	m_markerNextRight.CustomerVisible = true; 	m_markerNextRight.DisabledErrorMessage = "";
			m_markerNextRight.IsArray = true; 	m_markerNextRight.MethodParameters = null; 	m_markerNextRight.ScpiParameters = null; 	m_markerNextRight.CallbackDelegate = new PeakSearchStateFactory.ImmediateActionDelegate_Int(m_freqScanMeas.MarkerDataHandler.MarkerNextRight); 				data.Add("NextPeakRightAction", m_markerNextRight);				scpiExtender.SetImmediateActionCommand( m_markerNextRight, @":CALCulate:" + measNode + ":MARKer<12>:MAXimum:RIGHt");
			m_markerMin = new ImmediateAction(); 	m_markerMin.CustomerVisible = true; 	m_markerMin.DisabledErrorMessage = "";
			m_markerMin.IsArray = true; 	m_markerMin.MethodParameters = null; 	m_markerMin.ScpiParameters = null; 	m_markerMin.CallbackDelegate = new PeakSearchStateFactory.ImmediateActionDelegate_Int(m_freqScanMeas.MarkerDataHandler.MarkerMin); 				data.Add("MinSearchAction", m_markerMin);				scpiExtender.SetImmediateActionCommand( m_markerMin, @":CALCulate:" + measNode + ":MARKer<12>:MINimum");
			m_allMarkersOff = new ImmediateAction(); 	m_allMarkersOff.CustomerVisible = true; 	m_allMarkersOff.DisabledErrorMessage = "";
			// The all-off action uses the parameterless delegate, and its path has empty angle
			// brackets like the parameter commands, while the five search actions use
			// "MARKer<12>".
			m_allMarkersOff.IsArray = true; 	m_allMarkersOff.MethodParameters = null; 	m_allMarkersOff.ScpiParameters = null; 	m_allMarkersOff.CallbackDelegate = new PeakSearchStateFactory.ImmediateActionDelegate(m_freqScanMeas.MarkerDataHandler.MarkerAllOff); 				data.Add("AllOffAction", m_allMarkersOff);				scpiExtender.SetImmediateActionCommand( m_allMarkersOff, @":CALCulate:" + measNode + ":MARKer<>:AOFF");

        }

    }
}
