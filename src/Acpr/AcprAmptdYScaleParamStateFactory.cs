/*
 * Builds the parameter set for the amplitude Y-axis scale of an adjacent channel power view:
 * reference value, scale per division, internal preamp state and band, reference position and auto
 * scaling. The constructor names the factory through the base class and then calls
 * ConfigureComponent, which creates each parameter, sets its default, current value, range and
 * display text, and gives it a key used for save and recall through the data dictionary. Each
 * parameter then gets its SCPI command paths. The two preamp parameters get theirs only when the
 * instrument reports an internal preamp.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.BackusDsp;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.Physics;
using Agilent.SAPhysics;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// An empty designer category keeps Visual Studio designers from treating this class as a
    /// designable component.
    /// </summary>
    [DesignerCategory("")]
    public class AcprAmptdYScaleParamStateFactory : StateFactoryBase
    {
        #region Private Data
        /// <summary>
        /// Reference level of the Y axis, held internally in dBm.
        /// </summary>
        private IAmplitudeParameter m_refValue;
        /// <summary>
        /// Decibels per vertical graticule division, stored under the key the reference value's
        /// providers are given.
        /// </summary>
        private IRelativeAmplitudeParameter m_scaleDiv;
        private IBooleanParameter m_internalPreampState;
        private IEnumParameter m_internalPreampBand;
        /// <summary>
        /// Where on the graph the reference level sits.
        /// </summary>
        private IEnumParameter m_refPosition;
        /// <summary>
        /// Auto scaling flag, stored under the key AcpAutoScaling.
        /// </summary>
        private IBooleanParameter m_autoScaling;

        #endregion

        /// <summary>
        /// Configuration runs inside the constructor, so every parameter field is set before the
        /// object is returned.
        /// </summary>
        public AcprAmptdYScaleParamStateFactory(IDataDictionary data, MeasMode measMode)
            : base("AcprAmptdYScaleParamStateFactory")
        {
            ConfigureComponent(data, measMode);
        }

        private void ConfigureComponent(IDataDictionary data, MeasMode measMode)
        {
            {
                // The reference level starts at 10 dBm, may range from -250 to 250 dBm, rejects
                // NaN and is kept to an accuracy of 2.
                m_refValue = new AmplitudeParameter();
                m_refValue.CustomerVisible = true;
                m_refValue.DefaultValue = 10;
                m_refValue.DisabledErrorMessage = "";
                m_refValue.DisplayNameGetMethod = delegate
                {
                    return SoftpanelResources.RefValue;
                };
                m_refValue.DynamicMax = null;
                m_refValue.DynamicMin = null;
                m_refValue.EntryQuantizer = null;
                m_refValue.FormatString = "{0:A5}dBm";
                // The preset display text is the value 10 written with the format string above, so
                // the first display matches Value before any update.
                m_refValue.FormattedValue = "10.000 dBm";
                m_refValue.InternalUnit = AntennaAmplitudeUnit.dBm;
                m_refValue.MaxValue = 250;
                m_refValue.MinValue = -250;
                m_refValue.NanAllowed = false;
                m_refValue.Value = 10;
                m_refValue.Accuracy = AccuracyFactory.Fixed(2);
                // Both the default and the current unit of the unit parameter are set to dBm, the
                // same as InternalUnit.
                m_refValue.AmplitudeUnit = new AmplitudeUnitParameter(null);
                ((IParameter<AntennaAmplitudeUnit>)m_refValue.AmplitudeUnit).DefaultValue = AntennaAmplitudeUnit.dBm;
                ((IParameter<AntennaAmplitudeUnit>)m_refValue.AmplitudeUnit).Value = AntennaAmplitudeUnit.dBm;
                m_refValue.Impedance = new ImpedanceParameter();
                m_refValue.Key = "YRefValue";
                // The knob and step providers receive the data dictionary and the key
                // YScalePerDiv, the key m_scaleDiv registers below, so reference-level stepping
                // can be linked to the stored scale setting.
                m_refValue.RpgProvider = new BriroDor.Measurements.RefValueRpgProvider(data, "YScalePerDiv");
                m_refValue.StepProvider = new BriroDor.Measurements.RefValueStepProvider(data, "YScalePerDiv");
                m_refValue.SaveRecallType = SaveRecallTypes.DataDictionary;
                // Two command paths are registered, one with VIEW1 and one without it, so either
                // spelling reaches this parameter; the same pair is used for scale, position and
                // coupling below.
                SetScpiCommand(m_refValue,":DISPlay:ACPower:VIEW1:WINDow:TRACe:Y[:SCALe]:RLEVel");
                SetScpiCommand(m_refValue, ":DISPlay:ACPower:WINDow:TRACe:Y[:SCALe]:RLEVel");

                m_scaleDiv = new RelativeAmplitudeParameter();
                m_scaleDiv.CustomerVisible = true;
                m_scaleDiv.DefaultValue = 10;
                m_scaleDiv.DisabledErrorMessage = "";
                m_scaleDiv.DisplayNameGetMethod = delegate
                {
                    return SoftpanelResources.ScalePerDiv;
                };
                m_scaleDiv.DynamicMax = null;
                m_scaleDiv.DynamicMin = null;
                m_scaleDiv.EntryQuantizer = null;
                m_scaleDiv.FormatString = "{0:A5}dB";
                m_scaleDiv.FormattedValue = "10.000 dB";
                // Scale per division runs from 0.1 to 20 dB, starts at 10 dB and is kept to an
                // accuracy of 1.
                m_scaleDiv.MaxValue = 20;
                m_scaleDiv.MinValue = 0.1;
                m_scaleDiv.NanAllowed = false;
                m_scaleDiv.Value = 10;
                m_scaleDiv.Accuracy = AccuracyFactory.Fixed(1);
                m_scaleDiv.Key = "YScalePerDiv";
                // The knob provider is a linear sequence built with 1, while the step keys use the
                // three-per-decade provider.
                m_scaleDiv.RpgProvider = new LinearSequenceProvider(1);
                m_scaleDiv.StepProvider = new BriroDor.Measurements.ThreePPDStepProvider();
                m_scaleDiv.SaveRecallType = SaveRecallTypes.DataDictionary;
                SetScpiCommand(m_scaleDiv,":DISPlay:ACPower:VIEW1:WINDow:TRACe:Y[:SCALe]:PDIVision");
                SetScpiCommand(m_scaleDiv, ":DISPlay:ACPower:WINDow:TRACe:Y[:SCALe]:PDIVision");

                m_internalPreampState = new BooleanParameter();
                m_internalPreampState.CustomerVisible = true;
                m_internalPreampState.DisabledErrorMessage = "";
                m_internalPreampState.DisplayName = "";
                m_internalPreampState.FormatProvider = null;
                m_internalPreampState.FormattedValue = "Off";
                m_internalPreampState.Value = false;
                m_internalPreampState.WrapAround = true;
                m_internalPreampState.Key = "Internal Preamp";
                // While the parameter is disabled, its error text comes from the
                // device-not-present resource.
                m_internalPreampState.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.DeviceNotPresent);
                m_internalPreampState.SaveRecallType = SaveRecallTypes.DataDictionary;
                // Without an internal preamp no SCPI command is attached, but the parameter is
                // still created and saved under its key.
                if(IoUtils.InternalPreampAvailable)
                {
                    SetScpiCommand(m_internalPreampState,ScpiStrings.SensPowRfGainStat);
                }

                m_internalPreampBand = new EnumParameter<PreampBand>(true, null);
                m_internalPreampBand.CustomerVisible = true;
                // The preamp band defaults to Full, and its display text matches that default.
                m_internalPreampBand.DefaultValue = PreampBand.Full;
                m_internalPreampBand.DisabledErrorMessage = "";
                m_internalPreampBand.FormatProvider = null;
                m_internalPreampBand.FormattedValue = "Full";
                m_internalPreampBand.Key = "Internal Preamp Band";
                m_internalPreampBand.SaveRecallType = SaveRecallTypes.DataDictionary;
                m_internalPreampBand.Value = PreampBand.Full;
                m_internalPreampBand.WrapAround = true;
                // This uses the same hardware check as the preamp state, so the band command is
                // registered only together with the state command.
                if(IoUtils.InternalPreampAvailable)
                {
                    SetScpiCommand(m_internalPreampBand,ScpiStrings.SensPowRfGainBand);
                }

                m_refPosition = new EnumParameter<YRefPosition>(true, null);
                m_refPosition.CustomerVisible = true;
                // The reference position starts at the upper edge of the graph.
                m_refPosition.DefaultValue = YRefPosition.UpperGraph;
                m_refPosition.DisabledErrorMessage = "";
                m_refPosition.FormatProvider = null;
                m_refPosition.Key = "YRefPosition";
                m_refPosition.SaveRecallType = SaveRecallTypes.DataDictionary;
                m_refPosition.Value = YRefPosition.UpperGraph;
                m_refPosition.WrapAround = true;
                SetScpiCommand(m_refPosition,":DISPlay:ACPower:VIEW1:WINDow:TRACe:Y[:SCALe]:RPOSition");
                SetScpiCommand(m_refPosition, ":DISPlay:ACPower:WINDow:TRACe:Y[:SCALe]:RPOSition");

                m_autoScaling = new BooleanParameter();
                m_autoScaling.CustomerVisible = true;
                // Auto scaling starts on, and its display text matches. It is exposed through the
                // COUPle commands.
                m_autoScaling.DefaultValue = true;
                m_autoScaling.DisabledErrorMessage = "";
                m_autoScaling.DisplayName = "";
                m_autoScaling.FormatProvider = null;
                m_autoScaling.FormattedValue = "On";
                m_autoScaling.Value = true;
                m_autoScaling.WrapAround = true;
                m_autoScaling.Key = "AcpAutoScaling";
                m_autoScaling.SaveRecallType = SaveRecallTypes.DataDictionary;
                SetScpiCommand(m_autoScaling,":DISPlay:ACPower:VIEW1:WINDow:TRACe:Y[:SCALe]:COUPle");
                SetScpiCommand(m_autoScaling, ":DISPlay:ACPower:WINDow:TRACe:Y[:SCALe]:COUPle");
            }
        }

    }
}
