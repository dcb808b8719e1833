/*
 * Creates the parameters of the "InternalDiagGroup" state group and binds them to SCPI commands
 * and queries under DIAGnostic. Every parameter created here has SaveRecallEnum.Ignore. Their keys
 * are the ones InternalDiagFunctionality later looks up to attach behaviour. The averaging counter
 * and state are not created here; they are taken from the measurement's data dictionary and
 * exposed only as queries. The constructor builds every field first and then calls ConnectScpi,
 * which binds those fields through the base class's SCPI extender.
 */
using System;
using System.Reflection;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Factory for the InternalDiag param group.
    /// </summary>
    public class InternalDiagParamFactory : StateFactoryBase
    {
        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public InternalDiagParamFactory(GPSAMeasurement meas, IDataDictionary data)
            : base("InternalDiagGroup")
        {
            m_drTrace = new BooleanParameter
                       {DefaultValue = false, Value = false, SaveRecallType = SaveRecallEnum.Ignore, Key = "DRTrace",};

            // The "GPSASIM" unsupported-feature flag sets both the default and the starting value,
            // so simulation starts on when that flag is enabled.
            bool simulate = UnsupportedFeature.Enabled("GPSASIM");
            m_forceSimulation = new BooleanParameter
                                    {
                                        DefaultValue = simulate,
                                        Value = simulate,
                                        SaveRecallType = SaveRecallEnum.Ignore,
                                        Key = "ForceSimulation"
                                    };

            // Only Value is set for this parameter; the others here, apart from FftPeakFixes, also
            // set DefaultValue.
            m_sanSkip = new BooleanParameter
                            {Value = false, SaveRecallType = SaveRecallEnum.Ignore, Key = "SANSkip"};

            // The default and starting value are both 4.
            m_simulationData = new IntParameter
                                   {
                                       DefaultValue = 4, Value = 4, SaveRecallType = SaveRecallEnum.Ignore,
                                       Key = "SimulationData"
                                   };

            m_loUnlock = new BooleanParameter
                             {
                                 Value = false, DefaultValue = false, SaveRecallType = SaveRecallEnum.Ignore,
                                 Key = "LOUnlock"
                             };

            m_adcOverload = new BooleanParameter
                                {
                                    Value = false, DefaultValue = false,
                                    SaveRecallType = SaveRecallEnum.Ignore, Key = "AdcOverload",
                                };
            m_logPhysErr = new BooleanParameter
                               {
                                   Value = false, DefaultValue = false, SaveRecallType = SaveRecallEnum.Ignore,
                                   Key = "LogPhysicsErrors"
                               };
            // The action has no callback yet; InternalDiagFunctionality assigns GenerateReport
            // after finding it in the dictionary.
            m_dumpAction = new ImmediateAction();

            m_freqRefUnlock = new BooleanParameter
                                  {
                                      Key = "FreqRefUnlock", DefaultValue = false,
                                      SaveRecallType = SaveRecallEnum.Ignore, Value = false
                                  };

            // Filled once from the executing assembly's version, whose ToString gives
            // major.minor.build.revision, and later bound only as a query.
            m_version = new StringParameter
                            {
                                Key = "GpsaVersion", SaveRecallType = SaveRecallEnum.Ignore,
                                Value = Assembly.GetExecutingAssembly().GetName().Version.ToString()
                            };

            // The new FFT routine starts enabled by both default and value.
            m_newFft = new BooleanParameter
                           {
                               Key = "NewFFTRoutine",
                               Value = true,
                               DefaultValue = true,
                               SaveRecallType = SaveRecallEnum.Ignore
                           };

            // Like SANSkip, only Value is set here.
            m_fftPeakFixes = new BooleanParameter
                                 {
                                     Key = "FftPeakFixes",
                                     Value = true,
                                     SaveRecallType = SaveRecallEnum.Ignore
                                 };

            // These entries must already be in the measurement's dictionary; the explicit casts
            // throw InvalidCastException if an entry holds a different parameter type.
            m_averCount = (IIntParameter) meas.DataDictionary["Average Counter"];
            m_averState = (IBooleanParameter) meas.DataDictionary["Average State"];
            // Called last because it binds the fields assigned above.
            ConnectScpi();
        }
        #endregion

        #region Private
        private IBooleanParameter m_drTrace;
        private ImmediateAction m_dumpAction;
        private IBooleanParameter m_forceSimulation;
        private IBooleanParameter m_sanSkip;
        private IIntParameter m_simulationData;
        private IBooleanParameter m_loUnlock;
        private IBooleanParameter m_adcOverload;
        private IBooleanParameter m_freqRefUnlock;
        private IStringParameter m_version;
        private IBooleanParameter m_logPhysErr;
        private IIntParameter m_averCount;
        private IBooleanParameter m_averState;
        private IBooleanParameter m_newFft;
        private IBooleanParameter m_fftPeakFixes;

        private void ConnectScpi()
        {
            // The base extender is used through the concrete ScpiExtender type, which provides the
            // binding methods called below.
            ScpiExtender ext = _scpiExtender as ScpiExtender;

            // For these first bindings the command and query share the same path text; later
            // bindings pass the query path with a trailing "?".
            ext.SetScpiCommand(m_drTrace, "DIAGnostic:DR:TRACe");
            ext.SetScpiQuery(m_drTrace, "DIAGnostic:DR:TRACe");

            ext.SetScpiCommand(m_forceSimulation, "DIAGnostic:SIMulate");
            ext.SetScpiQuery(m_forceSimulation, "DIAGnostic:SIMulate");

            ext.SetScpiCommand(m_sanSkip, "DIAGnostic:SANalyzer:SKIP");
            ext.SetScpiQuery(m_sanSkip, "DIAGnostic:SANalyzer:SKIP");

            ext.SetScpiCommand(m_simulationData, "DIAGnostic:SIMulate:DATA");
            ext.SetScpiQuery(m_simulationData, "DIAGnostic:SIMulate:DATA");

            // Added under the key "m_dumpAction", which is what InternalDiagFunctionality looks
            // up; the action gets only a command, not a query.
            DataDictionary.Add("m_dumpAction", m_dumpAction);
            ext.SetImmediateActionCommand(m_dumpAction, "DIAGnostic:REPort:STATe");

            ext.SetScpiCommand(m_loUnlock, "DIAGnostic:LO");
            ext.SetScpiQuery(m_loUnlock, "DIAGnostic:LO?");

            ext.SetScpiCommand(m_adcOverload, "DIAGnostic:ADC:OVERload");
            ext.SetScpiQuery(m_adcOverload, "DIAGnostic:ADC:OVERload?");

            ext.SetScpiCommand(m_freqRefUnlock, "DIAGnostic:FREQref:LOCK");
            ext.SetScpiQuery(m_freqRefUnlock, "DIAGnostic:FREQref:LOCK?");

            // Averaging count and state get queries but no commands.
            ext.SetScpiQuery(m_averCount, "DIAGnostic:AVER:COUNt");
            ext.SetScpiQuery(m_averState, "DIAGnostic:AVER:STATe");

            ext.SetScpiQuery(m_version, "DIAGnostic:VERSion");

            // Changing this parameter is what triggers PhysicsLoggingChanged in
            // InternalDiagFunctionality.
            ext.SetScpiCommand(m_logPhysErr, "DIAGnostic:LOGPhysics:SAN");
            ext.SetScpiQuery(m_logPhysErr, "DIAGnostic:LOGPhysics:SAN?");

            ext.SetScpiCommand(m_newFft, "DIAGnostic:NFFT");
            ext.SetScpiQuery(m_newFft, "DIAGnostic:NFFT?");

            ext.SetScpiCommand(m_fftPeakFixes, "DIAGnostic:FFTPeaks");
            ext.SetScpiQuery(m_fftPeakFixes, "DIAGnostic:FFTPeaks?");
        }

		#endregion
    }
}
