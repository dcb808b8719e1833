/*
 * Builds the PVT-view amplitude parameters for real-time spectrum analysis: a bare reference
 * level, a display reference level with keypad and knob behaviour, and a Y scale per division in
 * dB. All work happens in the constructor, which reads the shared data dictionary, so its
 * Impedance and YRefValue entries must resolve when it runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Animation;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using BriroDor.Application;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.MacUtilities;
using BriroDor.Physics;
using BriroDor.Types;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces1;
using Agilent.SAPhysics.Interfaces17;
using BriroDor.AppCommon;
using Keysight.SAPhysics.Interfaces30;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Keysight.SA.InstConfInterfaces;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.Rtsa
{
    [DesignerCategory("")]
    /// <summary>
    /// Class responsible for the amplitude for the RTSA
    /// </summary>
    public class AmplitudeStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Bare reference level limited to -250..250 with default 0; unlike the UI copy it gets no
        /// display name, unit, providers or SCPI binding in this class.
        /// </summary>
        private IAmplitudeParameter m_PvtRefLevel;
        private IAmplitudeParameter m_PvtRefLevelUI;
        private IRelativeAmplitudeParameter m_PvtScalePdiv;
        private IDataDictionary m_data;

        /// <summary>
        /// Constructor for the AmplitudeStateFactory
        /// </summary>
        /// <param name="data">The Measurements data dictionary</param>
        /// <param name="parent">The external application that the measurement is running in</param>
        public AmplitudeStateFactory(IDataDictionary data, IApplication parent)
			: base("AmplitudeStateFactory")
		{
		    m_data = data;
            
            m_PvtRefLevel = new AmplitudeParameter { Key = "PvtReferenceLevel", MinValue = -250, MaxValue = 250, DefaultValue = 0.0 };

            // Both providers find the scale by the key string PvtScalePerDivison, which must match
            // the Key set on m_PvtScalePdiv character for character, spelling included.
            m_PvtRefLevelUI = new AmplitudeParameter
            {
                Key = "PvtReferenceLevelUI",
                DisplayName = "Reference Level (PVT)",
                Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance"),
                MinValue = -250, 
                MaxValue = 250, 
                DefaultValue = 0.0,
                Value = 0,
                FormatString = "{0:A5} dBm",
                Accuracy = AccuracyFactory.Fixed(2),
                StepProvider = new RefLevelStepProvider(m_data, parent, "PvtScalePerDivison", "Y Scale Type"),
                RpgProvider = new RefLevelRpgProvider(m_data, parent, "PvtScalePerDivison", "Y Scale Type")
            };
            
            IAmplitudeParameter specYRefLevel = data.SafeGet<IAmplitudeParameter>("YRefValue"); 
            // The unit is copied once, at construction, from the spectrum's YRefValue parameter;
            // nothing in this class copies later changes.
            m_PvtRefLevelUI.AmplitudeUnit = specYRefLevel.AmplitudeUnit;

            // Scale per division runs 0.1..20 dB and starts at 10 dB; its entry quantizer, step
            // and knob providers share the same key, and 24 knob ticks make one revolution.
            m_PvtScalePdiv = new RelativeAmplitudeParameter
            {
                Key = "PvtScalePerDivison",
                DisplayName = "Scale/Div (PVT)",
                Accuracy = AccuracyFactory.Fixed(2),
                FormatString = "{0:A5}dB",
                DefaultValue = 10.0,
                Value = 10.0,
                MaxValue = 20.0,
                MinValue = 0.1,
                EntryQuantizer = new SharedAmplitudeStateFactory.ScalePdivSetProvider(m_data, "PvtScalePerDivison"),
                StepProvider = new SharedAmplitudeStateFactory.ScalePdivStepProvider(m_data, "PvtScalePerDivison"),
                RpgProvider = new SharedAmplitudeStateFactory.ScalePdivRpgProvider(m_data, "PvtScalePerDivison"),
                RpgTicksPerRevolution = 24
            };

            // Only the scale per division gets an SCPI command here, under display window 8;
            // neither reference level is bound in this class.
            SetScpiCommand(m_PvtScalePdiv, ":DISPlay:WINDow8:TRACe:Y[:SCALe]:PDIVision", true, true);
		}
    }
}
