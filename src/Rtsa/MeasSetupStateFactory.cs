/*
 * Builds two RTSA measurement-setup parameters and binds each to a SCPI command: a wideband IF
 * duplex switch and a capture time. The duplex switch defaults to on and is enabled only when the
 * platform database has a WBDIFDuplex entry that reads true; otherwise it is off and disabled.
 * DefaultEnableState records that choice, and UseWbDuplexDifDepInfo reads it to decide whether the
 * value must be reset.
 */
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Types;
using Agilent.Physics;
using BriroDor.Hooks;

namespace BriroDor.Measurements.Rtsa
{
    [DesignerCategory("")]
    public class MeasSetupStateFactory : StateFactoryBase
    {
        private Hashtable _pdb;
        private BriroDor.InstInterfaces.IDataDictionary _data;

        // Commands
        private IBooleanParameter _useWbDifDuplex;
        private ITimeFreqParameter _captureTime;

        public MeasSetupStateFactory(BriroDor.InstInterfaces.IDataDictionary data)
            : base("MeasSetupStateFactory")
        {
            bool wbDifEnabled = false;
            _data = data;
            _pdb = data.SafeGet<Hashtable>("PlatformDatabase");

            // A missing WBDIFDuplex key leaves wbDifEnabled false instead of failing the lookup.
            if (_pdb.Contains("WBDIFDuplex"))
                wbDifEnabled = _pdb.SafeGet<bool>("WBDIFDuplex");

            _useWbDifDuplex = new BooleanParameter();
            _useWbDifDuplex.Key = "UseWBDIFDuplex";  // We take it out of the data dictionary label.
            _useWbDifDuplex.Value = _useWbDifDuplex.DefaultValue = wbDifEnabled;
            _useWbDifDuplex.Enabled = wbDifEnabled;
            _useWbDifDuplex.DefaultEnableState = _useWbDifDuplex.Enabled;
            _useWbDifDuplex.SaveRecallType = SaveRecallType.Instrument;

            _captureTime = new TimeFreqParameter();
            _captureTime.Key = "CaptureTime";
            // Capture time starts at 0 s and is always enabled; the format string adds a seconds
            // suffix and the knob uses 12 ticks per revolution.
            _captureTime.Value = _captureTime.DefaultValue = 0;
            _captureTime.Enabled = true;
            _captureTime.FormatString = "{0:A8}s";
            _captureTime.StepProvider = new RtsaSixPPDStepProvider();
            _captureTime.RpgProvider = new SixPPDRpgProvider();
            _captureTime.RpgTicksPerRevolution = 12;
            
            SetScpiCommand( _useWbDifDuplex,  @"[:SENSe]:IF:DUPLex", true, true);
            SetScpiCommand(_captureTime, @"[:SENSe]:ACQuisition:TIME:CAPTure", true, true);
        }
    }
}
