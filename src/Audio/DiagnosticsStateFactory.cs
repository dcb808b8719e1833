/*
 * Creates diagnostic parameters for the audio measurement and binds each to a DIAGnostic:AUDIO
 * SCPI command. Mask state and mask correction are customer visible and saved in state files.
 * Decimation and the log flag are hidden and never saved. The VRMS entry is built from the
 * measurement's GetVrmsFromPhysics, so the constructor must store the measurement before
 * ConfigureComponent runs.
 */
using BriroDor.Serialize;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using System.ComponentModel;
using BriroDor.Application;

namespace BriroDor.Measurements.Audio
{
    [DesignerCategory("")]
    public class DiagnosticsStateFactory : StateFactoryBase
    {
        private IBooleanParameter _audioMaskState;
        private IBooleanParameter _audioMaskCorr;
        private ShellParameter _audioVrms;
        private IIntParameter _decimation;
        private IBooleanParameter _bebopLogState;
        private AudioMeasurement _audioMeas;

        public DiagnosticsStateFactory(IDataDictionary data, IMeasurementEx meas) : base("DiagnosticsStateFactory")
        {
            // The cast throws InvalidCastException if meas is not an AudioMeasurement. It must
            // come before ConfigureComponent, which reads _audioMeas.
            _audioMeas = (AudioMeasurement)meas;
            ConfigureComponent(data);
        }

        private void ConfigureComponent(IDataDictionary data)
        {
            _audioMaskState = new BooleanParameter() { Key = "DiagnosticsMaskState", Value = true, DefaultValue = true, CustomerVisible = true, SaveRecallType = SaveRecallType.StateFile };
            SetScpiCommand(_audioMaskState, "DIAGnostic:AUDIO:MASK:STAT");

            _audioMaskCorr = new BooleanParameter() { Key = "DiagnosticsMaskCorr", Value = true, DefaultValue = true, CustomerVisible = true, SaveRecallType = SaveRecallType.StateFile };
            SetScpiCommand(_audioMaskCorr, "DIAGnostic:AUDIO:MASK:CORR");

            _decimation = new IntParameter() { Key = "Decimation", Value = 1, DefaultValue = 1, CustomerVisible = false, SaveRecallType = SaveRecallType.None };
            SetScpiCommand(_decimation, "DIAGnostic:AUDIO:DECimation", false, true);

            _bebopLogState = new BooleanParameter() { Key = "BebopLogState", Value = false, DefaultValue = false, CustomerVisible = false, SaveRecallType = SaveRecallType.None };
            SetScpiCommand(_bebopLogState, "DIAGnostic:AUDIO:BEBop:LOG[:STATe]");

            // The shell parameter wraps a query that takes a gain and an integer (see
            // ScpiFunctionality). Only a query is registered here, with no set command.
            _audioVrms = ScpiFunctionality.CreateShellParameterWithDelegate(_audioMeas.GetVrmsFromPhysics);
            _audioVrms.Key = "AudioVrms";
            _scpiExtender.SetScpiQuery(_audioVrms, "DIAGnostic:AUDIO:VRMS");
        }
    }
}
