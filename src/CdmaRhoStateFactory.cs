/*
 * Builds the shared parameter set for CDMA rho measurements: active set threshold and its auto
 * flag, I/Q offset inclusion, PN offset, filter alpha, chip rate, IF gain and multi-channel
 * estimator. Each parameter gets a range, a default, a format and the same SaveRecallType.
 * CreateDataObjects must run before CreateScpiNodes, which binds each parameter to a SCPI path
 * under :CALCulate or [:SENSe] built from the measurement name. The constructor calls neither
 * method, so a derived class calls both; both are virtual so that class can extend them.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.AppCommon;
using BriroDor.Application;
using System.ComponentModel;

namespace BriroDor.Measurements
{
    [DesignerCategory("")]
    public class CdmaRhoStateFactory : StateFactoryBase
    {
        /// <summary>
        /// These are the only values the alpha parameter steps through; the first and last entries
        /// match its MinValue and MaxValue.
        /// </summary>
        public static readonly double[] FilterAlphaTalbe = new double[] {0.05, 0.10, 0.15, 0.2}; 
        #region Data members
        protected IRelativeAmplitudeParameter _activeSetThreshold;
        protected IBooleanParameter _activeSetThresholdAuto;
        protected IBooleanParameter _evmResultIqOffset;

        protected IIntParameter _pnOffset;
        protected IDoubleParameter _alpha;
        protected IFrequencyParameter _chipRate;

        protected IBooleanParameter _ifGain;
        protected IBooleanParameter _ifGainAuto;

        protected IBooleanParameter _multiChannelEstimator;        
        #endregion

        #region Constructors and Init code
        /// <summary>
        /// Leaves every parameter field null until a derived class calls CreateDataObjects.
        /// </summary>
        public CdmaRhoStateFactory(string scpiName)
        {
            
        }

        protected virtual void CreateDataObjects()
        {
            _activeSetThreshold = new RelativeAmplitudeParameter();
            _activeSetThreshold.MaxValue = 0;
            _activeSetThreshold.MinValue = -100;
            _activeSetThreshold.DefaultValue = 0;
            _activeSetThreshold.Value = 0;
            _activeSetThreshold.FormatString = "{0:F1}dB";
            _activeSetThreshold.Accuracy = (Keysight.Ccl.Api.UI.Accuracy)Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(1);
            // Within -100 to 0 dB, step keys move the threshold by 10 dB and the RPG provider by
            // 0.1 dB, so stepping down from 0 gives -10, then -20.
            _activeSetThreshold.StepProvider = new ConstantStepProvider(10.0);
            _activeSetThreshold.RpgProvider = new ConstantStepProvider(0.1);
            _activeSetThreshold.SaveRecallType = 22;

            _activeSetThresholdAuto = new BooleanParameter();
            _activeSetThresholdAuto.DefaultValue = true;
            _activeSetThresholdAuto.Value = true;
            _activeSetThresholdAuto.WrapAround = true;
            _activeSetThresholdAuto.SaveRecallType = 22;

            _evmResultIqOffset = new BooleanParameter();
            _evmResultIqOffset.DefaultValue = true;
            _evmResultIqOffset.Value = true;
            _evmResultIqOffset.SaveRecallType = 22;

            _pnOffset = new IntParameter();
            _pnOffset.MaxValue = 511;
            _pnOffset.MinValue = 0;
            _pnOffset.DefaultValue = 0;
            _pnOffset.Value = 0;
            _pnOffset.FormatString = "{0:F1}";
            _pnOffset.DisplayName = "PN Offset";
            // The value counts units of 64 chips, so an entry of 3 means 3 × 64 = 192 chips, and
            // the top value 511 means 32704 chips.
            _pnOffset.FormattedValueSuffix = " X 64 chips";
            _pnOffset.StepProvider = new ConstantStepProvider(1);
            _pnOffset.RpgProvider = new ConstantStepProvider(1);
            _pnOffset.SaveRecallType = 22;

            _alpha = new DoubleParameter();
            _alpha.MaxValue = 0.2;
            _alpha.MinValue = 0.05;
            _alpha.DefaultValue = 0.15;
            _alpha.Value = 0.15;
            _alpha.FormatString = "{0:F2}";
            _alpha.Accuracy = (Keysight.Ccl.Api.UI.Accuracy)Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            // One sequence built from FilterAlphaTalbe serves as step, RPG and entry quantizer.
            // Stepping up from the default 0.15 therefore lands on 0.2, and typed entries are
            // quantized to the sequence.
            Keysight.Ccl.Api.UI.ExplicitSequenceProvider stepProvider = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(new Keysight.Ccl.Api.UI.ExplicitSequence<Double>(FilterAlphaTalbe));
            _alpha.StepProvider = stepProvider;
            _alpha.RpgProvider = stepProvider;
            _alpha.EntryQuantizer = stepProvider;
            _alpha.SaveRecallType = 22;

            _chipRate = new FrequencyParameter();
            // The maximum is 1.1 times the default (1228800 × 1.1 = 1351680 Hz); steps move by
            // 1000 Hz, and zero fixed decimals keep whole hertz.
            _chipRate.MaxValue = 1351680;
            _chipRate.MinValue = 1105925;
            _chipRate.DefaultValue = 1228800;
            _chipRate.Value = 1228800;
            _chipRate.FormatString = "{0:A5}Hz";
            _chipRate.Accuracy = (Keysight.Ccl.Api.UI.Accuracy)Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            _chipRate.StepProvider = new ConstantStepProvider(1000.0);
            _chipRate.RpgProvider = new ConstantStepProvider(1000.0);
            _chipRate.SaveRecallType = 22;

            _ifGain = new BooleanParameter();
            // Only the IF gain pair gets its Key in this class; the other parameters are left for
            // a derived class such as Cdma2kRhoStateFactory to key.
            _ifGain.Key = "IFGain";
            _ifGain.DefaultValue = false;
            _ifGain.Value = false;
            _ifGain.SaveRecallType = 22;
            _ifGainAuto = new BooleanParameter();
            _ifGainAuto.Key = "IFGainAuto";
            _ifGainAuto.DefaultValue = false;
            _ifGainAuto.Value = false;
            _ifGainAuto.SaveRecallType = 22;
            _multiChannelEstimator = new BooleanParameter();
            _multiChannelEstimator.DefaultValue = false;
            _multiChannelEstimator.Value = false;
            _multiChannelEstimator.SaveRecallType = 22;
        }

        protected virtual void CreateScpiNodes(string scpiName)
        {
            const string CalcPath = ":CALCulate:";
            const string MeasPath = "[:SENSe]:";
            string calcPath = string.Concat(CalcPath, scpiName);
            string measPath = string.Concat(MeasPath, scpiName);

            // Scpi nodes
            SetScpiCommand(_activeSetThreshold, calcPath + ":ASET:THReshold");
            SetScpiCommand(_activeSetThresholdAuto, calcPath + ":ASET:THReshold:AUTO");
            SetScpiCommand(_evmResultIqOffset, calcPath + ":IQOFfset:INCLude");

            SetScpiCommand(_alpha, measPath + ":ALPHa");
            SetScpiCommand(_chipRate, measPath + ":CRATe");

            SetScpiCommand(_ifGain, measPath + ":IF:GAIN[:STATe]");
            SetScpiCommand(_ifGainAuto, measPath + ":IF:GAIN:AUTO[:STATe]");

            SetScpiCommand(_multiChannelEstimator, measPath + ":MCEStimator");
            // PN offset is bound last through a separate virtual method, so a derived class can
            // override just its path, which by default is :CALCulate:<name>:PNOFfset.
            CreatePNOffsetScpiNode(scpiName);           
        }

        protected virtual void CreatePNOffsetScpiNode(string scpiName)
        {
            const string CalcPath = ":CALCulate:";
            string pnOffsetCalcPath = CalcPath + scpiName;            
            SetScpiCommand(_pnOffset, pnOffsetCalcPath + ":PNOFfset");
        }
        #endregion

        /// <summary>
        /// Exposes the inherited _scpiExtender field publicly.
        /// </summary>
        public Keysight.SA.AppCommon.ScpiExtender ScpiExtender
        {
			get
			{
				return this._scpiExtender;
			}
        }             
        
    }
}
