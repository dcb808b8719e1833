/*
 * Builds the OFDM carrier reference frequency parameter and registers its SCPI command. The
 * constructor captures the measurement's data dictionary and parent application and picks a
 * default center frequency. It then creates an input-frequency-set parameter that holds one value
 * for the main input, one for the external mixer when that is licensed, and one for baseband IQ
 * when the measurement supports it. Limits come from the platform database, adjusted by half the
 * minimum non-zero span, and the default is snapped to a valid RF center frequency. Step and knob
 * providers are attached per input, and again on the combined parameter before the SCPI command is
 * set.
 */
using System.Collections;
using System.Linq;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.PlatformDatabase;
using BriroDor.Graph;
using BriroDor.Data;
using Agilent.TMFramework.DataVisualization;
using Agilent.TMFramework.DataAnalysis;

using BriroDor.Vsa.Interfaces;
using Agilent.Vsa.Measurement.Interop;
using BriroDor.Vsa.Assets;
using Agilent.Vsa.Assets.Interop;
using Agilent.Vsa.Steps.Interop;
using Agilent.Vsa.Trace.Interop;
using Keysight.Ccl.Api.UI;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.CustomOfdm
{
    public class CustomOfdmFreqStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// These three fields are filled in the constructor before CreateCenterFrequencyHw runs,
        /// which reads all of them.
        /// </summary>
        private IDataDictionary _dataDictionary;
        private IApplication _parentApp;
        private IMeasurement _meas;

        //Center Freq Info
        private IFrequencyParameter _carrierRefFreq;
       
        //RPG rate:
        private const int FreqRpgRate = 48; // Must match lower value in SCR.

        public CustomOfdmFreqStateFactory(IMeasurement meas)
            : base("CustomOfdmFreqStateFactory")
        {
            _meas = meas;
            // The measurement must also implement IDataContainer; otherwise this cast throws
            // InvalidCastException.
            var sd = (IDataContainer)meas;
            _dataDictionary = sd.DataDictionary;
            _parentApp = meas.ParentApplication;

            // The default is 1 GHz, or 16 GHz when the IF I/O is used as the RF input.
            // CreateCenterFreqAsInputFreqSetParameter then snaps it, so the stored default may
            // differ from either value.
            double cfDefault = 1.0e9;
            if (IoUtils.IsIfioAsRfio)
            {
                cfDefault = 16.0e9;
            }
            // This must run before the provider assignments below, because it is what sets
            // _carrierRefFreq.
            CreateCenterFrequencyHw(cfDefault);

            //Connect the RPG, State Step and SCPI Query/Set function call
            _carrierRefFreq.StepProvider = new CFStepProvider(_dataDictionary, _parentApp);
            // New provider instances go on the combined parameter, in addition to the ones already
            // attached to the per-input parameters.
            _carrierRefFreq.RpgProvider = new CFRpgProvider(_dataDictionary, _parentApp);
            // The knob rate is the class constant of 48 ticks per revolution.
            _carrierRefFreq.RpgTicksPerRevolution = FreqRpgRate;

            // The command root and suffix match the ones given to CreateInputFreqSetParameter.
            SetScpiCommand(_carrierRefFreq, "[:SENSe]:OFDM:CCARrier<>:REFerence");
        }
        //----------------------------------------
        // Create a frequency parameter. 
        //----------------------------------------
        private void CreateCenterFrequencyHw(double cfDefault)
        {
            // Center Frequency
            _carrierRefFreq = this.CreateCenterFreqAsInputFreqSetParameter(cfDefault);
            _carrierRefFreq.Key = "CarrierRefFreq"; //this key is used to create a state item
            ((IFloatingPointParameter<double>)_carrierRefFreq).Accuracy = AccuracyFactory.Complex(12, 0);
            _carrierRefFreq.DisplayNameGetMethod = () => ResourceCatalog.SoftpanelResources.CenterFreq;
            _carrierRefFreq.FormatString = "{0:A13}Hz"; 
                    
        }

        private IFrequencyParameter CreateCenterFreqAsInputFreqSetParameter(double cfDefault)
        {
            string rootKey = "OFDM:CF";

            var isp = InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:OFDM:CCARrier<>", ":REFerence",
                            _dataDictionary, SaveRecallType.SaveRecallAfterAcquisition, rootKey);

            // Half the minimum non-zero span is applied to both the maximum and the minimum limit;
            // for example, a 10 Hz minimum span gives a 5 Hz offset.
            double offset = DepInfoUtility.GetNonZeroSpanMin(_dataDictionary) / 2;                            
            Hashtable db = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            FreqAdjUtilities.OffsetMaxValueFromDbMax(isp, db, offset, _dataDictionary);
            FreqAdjUtilities.OffsetMinValueFromDbMin(isp, db, offset, _dataDictionary);
            // Snapping happens after the limits are set and before InitializeDefaultAndValue, so
            // the stored default is the snapped value.
            cfDefault = FreqAdjUtilities.SnapToValidRFCenterFreq(cfDefault, db);

            FreqAdjUtilities.InitializeDefaultAndValue(isp, cfDefault, SignalInput.Input1);

            IFrequencyParameter enaFreq = isp.GetFreqParm(SignalInput.Input1);
            enaFreq.StepProvider = new CFStepProvider(_dataDictionary, _parentApp);
            enaFreq.RpgProvider = new CFRpgProvider(_dataDictionary, _parentApp);

            // The external mixer entry starts from the current value of the ExtMixFreqLimits
            // parameter. Its providers get ForEmixCF set, unlike the main input's.
            if (IoUtils.ExtMixerIsLicensed)
            {
                var extMixDesiredFreq = _dataDictionary.SafeGet<IFrequencyParameter>("ExtMixFreqLimits");
                FreqAdjUtilities.InitializeDefaultAndValue(isp, extMixDesiredFreq.Value, SignalInput.ExternalMixer);

                var emixSettings = new CFStepProvider(_dataDictionary, _parentApp);                
                var emixFreq = isp.GetFreqParm(SignalInput.ExternalMixer);
                    emixSettings.ForEmixCF = true;
                    emixFreq.StepProvider = emixSettings;

                var emixRpg = new CFRpgProvider(_dataDictionary, _parentApp);
                    emixRpg.ForEmixCF = true;
                    emixFreq.RpgProvider = emixRpg;
                isp.GetFreqItemInfo(SignalInput.ExternalMixer).ReceiveBroadcastSettings = false; //this prevents broadcast from being sent when external mixer has focus
            }

            // Baseband IQ takes its default from the platform database and reuses the main input's
            // provider objects rather than creating new ones.
            if (_meas.MeasConfig.SupportBBIQ)
            {
                double bbiqCf = db.SafeGet<double>("BbiqCFDefault");
                FreqAdjUtilities.InitializeDefaultAndValue(isp, bbiqCf, SignalInput.Bbiq);
                IFrequencyParameter bbiqFreq = isp.GetFreqParm(SignalInput.Bbiq);
                bbiqFreq.StepProvider = enaFreq.StepProvider;
                bbiqFreq.RpgProvider = enaFreq.RpgProvider;
            }

            // SCPI is created last, once every input entry exists; _scpiExtender is not declared
            // here, so it comes from the base factory.
            isp.CreateScpi(this._scpiExtender);            

            return isp;            
        }

    }
}
