/*
 * Sets up, in a single constructor, the amplitude and Y-scale parameters of the disturbance
 * analyzer measurement, with their keys, defaults, limits, formats and, for most of them, a SCPI
 * path under the display node named by measNode. Several amplitude parameters take their unit and
 * impedance from parameters already held in the shared data dictionary. The reference level and
 * the reference offset get knob and step providers that read the current "YScalePerDiv" value from
 * that same dictionary on each turn. As a result, their knob increment follows whatever scale per
 * division is set at that moment.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application.ResourceCatalog;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    [DesignerCategory("")]
    public class AmplitudeStateFactory : StateFactoryBase
    {
        private IAmplitudeParameter m_yRefValue;
        private IAmplitudeParameter m_yRefValueUI;
        private IAmplitudeParameter m_maxRefValue;
        private IRelativeAmplitudeParameter m_yScalePerDiv;
        private IRelativeAmplitudeParameter m_refLevelOffset;
        private IBooleanParameter m_internalPreampState;
        private IBooleanParameter m_attenuationState;
        private IBooleanParameter m_refLevelOffsetState;
        private IEnumParameter m_internalPreampBand;
        private IAmplitudeUnitParameter m_yAxisUnit;
        private IRelativeAmplitudeParameter _refLevelOffsetUI;

        private const int m_preselAdjRpgRate = 160;

        /// <summary>
        /// The base name is prefixed with measNode, so each measurement node gets its own factory
        /// name.
        /// </summary>
        public AmplitudeStateFactory(IDataDictionary data, String measNode) : base(measNode + "AmptdYScaleStateFactory")
        {
            Hashtable hashTable = data.SafeGet<Hashtable>("PlatformDatabase");

            // Declare Scpi State Factory instances
            m_yAxisUnit = new AmplitudeUnitParameter(null);
            m_yAxisUnit.Key = NameStrings.YAxisUnit;
            m_yAxisUnit.DefaultValue = AntennaAmplitudeUnit.dBuV_per_m;
            m_yAxisUnit.Value = AntennaAmplitudeUnit.dBuV_per_m;
            m_yAxisUnit.SaveRecallType = (SaveRecallType.Meas);
            m_yRefValue = new AmplitudeParameter();
            // The unit comes from whatever parameter the data dictionary holds under
            // NameStrings.YAxisUnit, not from the m_yAxisUnit object created just above.
            m_yRefValue.AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);
            m_yRefValue.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            // The chained assignment sets both default and current value to 0, held in the
            // internal unit dBm.
            m_yRefValue.DefaultValue = m_yRefValue.Value = 0.0;
            m_yRefValue.DisabledErrorMessage = "";
            m_yRefValue.DisplayName = SoftpanelResources.RefValue;
            m_yRefValue.DynamicMax = null;
            m_yRefValue.DynamicMin = null;
            m_yRefValue.EntryQuantizer = null;
            m_yRefValue.FormatString = "{0:A4}dBm";
            m_yRefValue.FormattedValue = "10.00 dBm";
            m_yRefValue.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_yRefValue.Key = "ReferenceLevel";
            // Limits are in the internal unit, so the reference level spans -170 to 100 dBm
            // whatever unit is displayed.
            m_yRefValue.MaxValue = 100.0;
            m_yRefValue.MinValue = -170.0;
            m_yRefValue.NanAllowed = false;
            m_yRefValue.SaveRecallType = SaveRecallType.Meas;
            m_yRefValue.Accuracy = AccuracyFactory.Fixed(2);
            m_yRefValue.RpgTicksPerRevolution = 24;
            // With a multiplier of 0.1 and a scale of 10 dB per division, each knob tick moves the
            // reference level by 1.0, so three ticks add 3.0 to the current value.
            m_yRefValue.RpgProvider = new RefLevelRpgProvider(data, "YScalePerDiv", 0.1);
            m_yRefValue.StepProvider = new RefValueStepProvider(data, "YScalePerDiv");
            // write the scpi for the y axis reference level 
            SetScpiCommand(m_yRefValue, ":DISPlay:" + measNode + ":VIEW:WINDow:TRACe:Y:[SCALe]:RLEVel");

            // This copy has the same unit, impedance and limits but no SCPI command, format or
            // knob providers.
            m_yRefValueUI = new AmplitudeParameter();
            m_yRefValueUI.AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);
            m_yRefValueUI.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            m_yRefValueUI.DefaultValue = m_yRefValueUI.Value = 0.0;
            m_yRefValueUI.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_yRefValueUI.Key = NameStrings.YReferenceLevelUI;
            m_yRefValueUI.MaxValue = 100.0;
            m_yRefValueUI.MinValue = -170.0;

            m_yScalePerDiv = new RelativeAmplitudeParameter();
            m_yScalePerDiv.DefaultValue = 10.0;
            m_yScalePerDiv.DisabledErrorMessage = "";
            m_yScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_yScalePerDiv.DynamicMax = null;
            m_yScalePerDiv.DynamicMin = null;
            m_yScalePerDiv.EntryQuantizer = null;
            m_yScalePerDiv.FormatString = "{0:F2}dB";
            m_yScalePerDiv.Accuracy = AccuracyFactory.Fixed(1);
            m_yScalePerDiv.FormattedValue = "10.00 dB";
            // This key is the one that the reference level and offset providers look up on every
            // knob step.
            m_yScalePerDiv.Key = "YScalePerDiv"; 
            m_yScalePerDiv.RpgTicksPerRevolution = 24;
            m_yScalePerDiv.StepProvider = new ThreePPDStepProvider();
            m_yScalePerDiv.RpgProvider = new LinearSequenceProvider(1);
            // At the minimum of 0.1 dB per division the product with the 0.1 multiplier is 0.01,
            // so the provider falls back to its fixed 0.1 step.
            m_yScalePerDiv.MaxValue = 20.0;
            m_yScalePerDiv.MinValue = 0.1;
            m_yScalePerDiv.NanAllowed = false;
            m_yScalePerDiv.SaveRecallType = SaveRecallType.Meas;
            m_yScalePerDiv.Value = 10.0;
            // write the scpi for the y axis scale per div
            SetScpiCommand(m_yScalePerDiv, ":DISPlay:" + measNode + ":VIEW:WINDow:TRACe:Y:[SCALe]:PDIVision");

            m_refLevelOffset = new RelativeAmplitudeParameter();
            m_refLevelOffset.Key = "ReferenceLevelOffset";
            m_refLevelOffset.DisplayName = "Ref Offset";
            m_refLevelOffset.Accuracy = AccuracyFactory.Fixed(2);
            m_refLevelOffset.FormatString = "{0:F2} dB";
            // The offset may run from -327.6 to +327.6 dB.
            m_refLevelOffset.MaxValue = 327.6;
            m_refLevelOffset.MinValue = -327.6;
            m_refLevelOffset.RpgTicksPerRevolution = 24;
            m_refLevelOffset.DefaultValue = 0.0;
            // The same providers as the reference level give the offset the same knob and step
            // increments.
            m_refLevelOffset.RpgProvider = new RefLevelRpgProvider(data, "YScalePerDiv", 0.1);
            m_refLevelOffset.StepProvider = new RefValueStepProvider(data, "YScalePerDiv");
            SetScpiCommand(m_refLevelOffset, ":DISPlay:" + measNode + ":VIEW:WINDow:TRACe:Y:[SCALe]:RLEVel:OFFSet");

            m_refLevelOffsetState = new BooleanParameter();
            m_refLevelOffsetState.Key = "ReferenceLevelOffsetState";
            m_refLevelOffsetState.DefaultValue = false;
            m_refLevelOffsetState.Value = m_refLevelOffsetState.DefaultValue;
            SetScpiCommand(m_refLevelOffsetState, "DISPlay:" + measNode + ":VIEW:WINDow:TRACe:Y[:SCALe]:RLEVel:OFFSet:STATe");

            // The UI copy of the offset has no SCPI command or limits.
            _refLevelOffsetUI = new RelativeAmplitudeParameter
            {
                Key = "ReferenceLevelOffsetUI",
                DefaultValue = 0.0,
                Value = 0.0
            };

            m_internalPreampState = new BooleanParameter();
            m_internalPreampState.Key = "Internal Preamp";
			SetScpiCommand(m_internalPreampState, "[:SENSe]:POWer[:RF]:GAIN[:STATe]");

			m_internalPreampBand = new EnumParameter<PreampBand>(true, null);
            m_internalPreampBand.Key = "Internal Preamp Band";
            // The chained assignment makes Low both the default and the current band.
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue = PreampBand.Low;
            SetScpiCommand(m_internalPreampBand, "[:SENSe]:POWer[:RF]:GAIN:BAND");

            // No limits, format or SCPI command are set here for this value.
            m_maxRefValue = new AmplitudeParameter();
            m_maxRefValue.AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);
            m_maxRefValue.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            m_maxRefValue.DefaultValue = m_maxRefValue.Value = 0.0;
            m_maxRefValue.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_maxRefValue.Key = NameStrings.MaxReferenceLevel;

            m_attenuationState = new BooleanParameter();
            m_attenuationState.Key = NameStrings.AttenuationState;
            // Only the default is set to true here; Value is not assigned.
            m_attenuationState.DefaultValue = true;
            m_attenuationState.SaveRecallType = SaveRecallType.Meas;
        }
    }

    /// <summary>
    /// Supplies the next value for a knob turn, scaling each tick by a parameter looked up by key
    /// in the data dictionary.
    /// </summary>
    [DesignerCategory("")]
    public class RefLevelRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        /// <summary>
        /// Factor applied to the looked-up parameter value to get the per-tick increment.
        /// </summary>
        private double m_multiplier;
        private IParameter m_param;
        private string m_key;
        private IDataDictionary m_data;

        public RefLevelRpgProvider(IDataDictionary data, string key, double multiplier)
        {
            m_multiplier = multiplier;
            m_data = data;
            m_key = key;
        }

        /// <summary>
        /// Returns curVal plus stepCount times the increment; a negative stepCount moves the value
        /// down.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            // The parameter is fetched again on every call, so a change to the scale takes effect
            // on the next tick.
            m_param = m_data.SafeGet<IParameter>(m_key);
            if (m_param == null)
            {
                throw new Exception("Parameter one passed in contained invalid null value");
            }
            // The increment is used only when it is strictly above 0.1; exactly 0.1 (scale 1 dB
            // with multiplier 0.1) takes the fallback.
            if ((double)m_param.Value * m_multiplier > 0.1)
            {
                return curVal + ((double)stepCount * (double)m_param.Value * m_multiplier);
            }
            // The fallback puts a floor of 0.1 per tick, e.g. scale 0.5 gives 0.05, so two ticks
            // add 0.2.
            return curVal + ((double)stepCount * 0.1);
        }
    }
}
