/*
 * Creates the APD display scaling parameters: an X scale per division, an X reference level in
 * amplitude units, and a span frequency parameter held at zero. The reference level's lower limit
 * is derived from the scale's minimum, so the scale must be configured first.
 */
using System;

using BriroDor.Application;
using BriroDor.BackusDsp;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.Vsa.Interfaces;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// Handles setting up states related to setting span in APD.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SpanStateFactory : StateFactoryBase
    {
        private IDataDictionary m_data;
        private IRelativeAmplitudeParameter m_xScalePerDiv;
        private IAmplitudeParameter m_xRefLevel;
        private IFrequencyParameter m_span;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="meas">Already existing measurement.</param>
        public SpanStateFactory(IMeasurement meas)
            : base("SpanStateFactory")
        {
            m_data = meas.DataDictionary;

            // Create X Scale/Div parameter
            m_xScalePerDiv = new RelativeAmplitudeParameter();
            m_xScalePerDiv.Key = NameStrings.XScalePerDiv;
            m_xScalePerDiv.DisplayName = "X Scale/Div";
            // Range is 1 to 20 per division with a default of 10, and the zero-decimal fixed
            // accuracy allows whole numbers only; the value is saved with measurement, coupled and
            // preset state.
            m_xScalePerDiv.DefaultValue = 10;
            m_xScalePerDiv.MinValue = 1;
            m_xScalePerDiv.MaxValue = 20;
            m_xScalePerDiv.RpgTicksPerRevolution = 24;
            m_xScalePerDiv.StepProvider = new ThreePPDStepProvider();
            m_xScalePerDiv.RpgProvider = new LinearSequenceProvider(1);
            m_xScalePerDiv.Accuracy = AccuracyFactory.Fixed(0);
            m_xScalePerDiv.SaveRecallType = RecallType.Meas | RecallType.CoupledMeas | RecallType.Preset;
            //SCPI for X Scale/Div
            SetScpiCommand(m_xScalePerDiv, ":DISPlay:APD:VIEW:WINDow:TRACe:X[:SCALe]:PDIVision");

            // Create X Ref Level parameter
            m_xRefLevel = new AmplitudeParameter();
            // Entry and display follow the shared Y axis unit and impedance, while the value
            // itself is held in dBm, the internal unit set below.
            m_xRefLevel.AmplitudeUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            m_xRefLevel.Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            m_xRefLevel.Key = NameStrings.ApdRefLevel;
            m_xRefLevel.NanAllowed = false;
            m_xRefLevel.SaveRecallType = RecallType.Meas;

            m_xRefLevel.DefaultValue = 0;
            // The lower limit is MIN_DISTLEVEL plus ten times the smallest scale of 1, giving
            // MIN_DISTLEVEL + 10; this relies on MinValue having been set above.
            m_xRefLevel.MinValue = ApdMeasurement.MIN_DISTLEVEL + m_xScalePerDiv.MinValue * 10;
            m_xRefLevel.MaxValue = ApdMeasurement.MAX_DISTLEVEL;
            m_xRefLevel.RpgTicksPerRevolution = 24;
            // Step keys move the level by 10 and each knob tick by 1, with 24 ticks per
            // revolution.
            m_xRefLevel.StepProvider = new LinearSequenceProvider(10);
            m_xRefLevel.RpgProvider = new LinearSequenceProvider(1);
            m_xRefLevel.InternalUnit = AntennaAmplitudeUnit.Dbm;

            m_xRefLevel.DisplayName = "Reference Level";
            //SCPI for X Ref Level
            SetScpiCommand(m_xRefLevel, ":DISPlay:APD:VIEW:WINDow:TRACe:X[:SCALe]:RLEVel");
            
            m_span = new FrequencyParameter();
            m_span.Key = "Span";
            m_span.DefaultValue = 0;
            // Zero span is set as both the default and the current value.
            m_span.Value = m_span.DefaultValue;
        }
    }
}
