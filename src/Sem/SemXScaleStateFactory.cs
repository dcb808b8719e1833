/*
 * Defines the SEM X axis display parameters: reference frequency, scale per division, reference
 * position and auto coupling. Each gets a key, a default and ForceSRQ save-recall, and each is
 * bound to two SCPI paths, a VIEW1:WINDow1 form and a shorter WINDow form. The two frequency
 * parameters share one step provider and one knob provider built from the measurement's dictionary
 * and application. A view center frequency and a view span are also created with defaults and
 * ResetOnly save-recall, and get no SCPI binding here.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.Graph.DrawEngine;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Controls;

namespace BriroDor.Measurements.Sem
{
    [DesignerCategory("")]  //attribute must be present in all Descriptor driven instruments
    internal class SemXScaleStateFactory : StateFactoryBase
    {
        private IFrequencyParameter m_XScaleRefFreq;
        private IFrequencyParameter m_XScalePerDiv;
        private IEnumParameter      m_XScaleRefPos;
        private IBooleanParameter   m_XScaleAuto;
        private IFrequencyParameter m_ViewCenterFreq;
        private IFrequencyParameter m_ViewSpan;

#pragma warning disable 219
              
              internal SemXScaleStateFactory(MeasurementBase meas)
            : base("SemXScaleStateFactory")
            {
            // One instance of each provider is shared by reference between X Ref and X Scale/Div.
            ThreePPDStepProvider stepSequence = new ThreePPDStepProvider();
            FreqRpgProvider rpgHandler = new FreqRpgProvider(meas.DataDictionary, 25.0, meas.ParentApplication);

            // X REF
            m_XScaleRefFreq = new FrequencyParameter();
            m_XScaleRefFreq.Key = "XScaleRefFreq";
            m_XScaleRefFreq.DisplayName = "X Ref";
            m_XScaleRefFreq.FormatString = "{0:A13}Hz";
            // Reference frequency may range from -1 THz to +1 THz and starts at 1 GHz.
            m_XScaleRefFreq.MaxValue = 1e12;
            m_XScaleRefFreq.MinValue = -1e12;
            m_XScaleRefFreq.DefaultValue = 1e9;
            m_XScaleRefFreq.Value = m_XScaleRefFreq.DefaultValue;
            m_XScaleRefFreq.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12, 0);
            m_XScaleRefFreq.StepProvider = stepSequence;
            m_XScaleRefFreq.RpgProvider = rpgHandler;
            m_XScaleRefFreq.SaveRecallType = SaveRecallType.ForceSRQ;
            // Both paths are registered for the same parameter, so either command form reaches it.
            SetScpiCommand(m_XScaleRefFreq, ":DISPlay:SEMask:VIEW1:WINDow1:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_XScaleRefFreq, ":DISPlay:SEMask:WINDow:TRACe:X[:SCALe]:RLEVel");
            
            // X SCALE/DIV
            m_XScalePerDiv = new FrequencyParameter();
            m_XScalePerDiv.Key = "XScalePerDiv";
            m_XScalePerDiv.DisplayName = "X Scale/Div";
            m_XScalePerDiv.FormatString = "{0:A13}Hz";
            // Scale per division runs from 1 Hz to 10 GHz and starts at 1 MHz.
            m_XScalePerDiv.MaxValue = 10e9;
            m_XScalePerDiv.MinValue = 1.0;
            m_XScalePerDiv.DefaultValue = 1e6;
            m_XScalePerDiv.Value = m_XScalePerDiv.DefaultValue;
            m_XScalePerDiv.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(10, 0);
            m_XScalePerDiv.StepProvider = stepSequence;
            m_XScalePerDiv.RpgProvider = rpgHandler;
            m_XScalePerDiv.SaveRecallType = SaveRecallType.ForceSRQ;
            SetScpiCommand(m_XScalePerDiv, ":DISPlay:SEMask:VIEW1:WINDow1:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XScalePerDiv, ":DISPlay:SEMask:WINDow:TRACe:X[:SCALe]:PDIVision");
  
            // Display Scale Ref Position
            m_XScaleRefPos = new EnumParameter<XScaleRefPosEnum>(true);
            m_XScaleRefPos.Key = "XScaleRefPos";
            // Reference position starts at the center.
            m_XScaleRefPos.DefaultValue = XScaleRefPosEnum.Center;
            m_XScaleRefPos.Value = m_XScaleRefPos.DefaultValue;
            m_XScaleRefPos.SaveRecallType = SaveRecallType.ForceSRQ;
            SetScpiCommand(m_XScaleRefPos, ":DISPlay:SEMask:VIEW1:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XScaleRefPos, ":DISPlay:SEMask:WINDow:TRACe:X[:SCALe]:RPOSition");
            
            // X Scale Auto
            m_XScaleAuto = new BooleanParameter();
            m_XScaleAuto.Key = "XScaleAuto";
            // Auto coupling starts on, and its formatted text is set to On to match.
            m_XScaleAuto.DefaultValue = true;
            m_XScaleAuto.Value = m_XScaleAuto.DefaultValue;
            m_XScaleAuto.FormattedValue = "On";
            m_XScaleAuto.SaveRecallType = SaveRecallType.ForceSRQ;
            SetScpiCommand(m_XScaleAuto, ":DISPlay:SEMask:VIEW1:WINDow1:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(m_XScaleAuto, ":DISPlay:SEMask:WINDow:TRACe:X[:SCALe]:COUPle");
 
       // Center Frequency
            m_ViewCenterFreq = new FrequencyParameter();
            m_ViewCenterFreq.Key = "ViewCenterFreq";
            m_ViewCenterFreq.DefaultValue = 1e9;
            // View center frequency and span use ResetOnly save-recall, unlike the ForceSRQ of the
            // scale parameters; the span starts at 10 MHz.
            m_ViewCenterFreq.SaveRecallType = SaveRecallType.ResetOnly;

            // Span
            m_ViewSpan = new FrequencyParameter();
            m_ViewSpan.Key = "ViewSpan";
            m_ViewSpan.DefaultValue = 10e6;
            m_ViewSpan.SaveRecallType = SaveRecallType.ResetOnly;

        }
#pragma warning restore 219
    }
}
