using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.BackusDsp;
using BriroDor.Serialize;
using BriroDor.Types;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Keeps the digital IF bandwidth (pre-FFT BW) consistent with span, filter shape, auto/manual
    /// mode, IF path and hardware averaging; runs after every type listed in _superiors.
    /// </summary>
    public class IFBwDepInfo : DataObjDepInfo
    {
        #region Fields

        IFrequencyParameter _span;
        IEnumParameter _IFBwType;
        IBooleanParameter _IFBwAutoMan;
        IFrequencyParameter _IFBw;
        IFrequencyParameter _SampleRate;
        IIntParameter _HwAvg;
        IEnumParameter _ifPathSelection;
        ExplicitSequenceProviderNH _GausStepProvider;
        ExplicitSequenceProviderNH _FlattopStepProvider;
        ActiveIFDatabase _ActiveIFDB;
        /// <summary>
        /// Default IF BW used when leaving an external digital IF path; replaced by 1.85e9 on the
        /// IsIfioAsRfio platform.
        /// </summary>
        double _DefaultSpan = 8e006; // 8 MHz
        List<string> _extDifInstigators = null;
        protected bool _IsPresettingFlag = false;
        private bool _IsFirstChange = false;
        #endregion

        #region Construction
        public IFBwDepInfo(IDataDictionary data, IApplication app) : base(
            data.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW"),
                data,
                _superiors)
        {
            _IFBw = data.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");
            _SampleRate = data.SafeGet<IFrequencyParameter>("SPEC_SampleRate");
            _span = data.SafeGet<IFrequencyParameter>("SPEC_Span");
            // The IF BW maximum follows the span maximum, so its limit is recomputed whenever the
            // span's maximum moves.
            _span.MaxValueChanged += new EventHandler(OnSpan_MaxValueChanged);
            _IFBwType = data.SafeGet<IEnumParameter>("SPEC_IFFilterShape");
            _IFBwAutoMan = data.SafeGet<IBooleanParameter>("SPEC_IFBWAutoMan");
            _HwAvg = data.SafeGet<IIntParameter>("HwAveraging");
            _ifPathSelection = data.SafeGet<IEnumParameter>("IFPathSelection");

            _ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

            // Instigators for which the external digital IF path rules below must be applied.
            _extDifInstigators = ExternalDifStateHelpers.GetExtDifInstigators();

            // Flattop step Table is defined per Backus architecture
            double[] flattopTable = InfoBwUtils.ExtendSequenceForBBIQ((double[])_ActiveIFDB.PDB["RbwFlattopTable"],
                _ActiveIFDB, _ActiveIFDB.PDB, CommonPPDSequence.sixPPD, true);
            // One provider serves as step, knob and entry quantizer, so flattop values land only
            // on table entries.
            _FlattopStepProvider = new ExplicitSequenceProviderNH(new ExplicitSequenceNH(flattopTable));

            // Gaussian step Table is define per Backus architecture
            double[] gaussianTable = InfoBwUtils.ExtendSequenceForBBIQ((double[])_ActiveIFDB.PDB["RbwSetTenPercent"],
                _ActiveIFDB, _ActiveIFDB.PDB, CommonPPDSequence.sixPPD, true);
            _GausStepProvider = new ExplicitSequenceProviderNH(new ExplicitSequenceNH(gaussianTable));

            // Presetting puts the minimum back to 10 Hz before CheckMinIFBw narrows it again per
            // active IF path.
            data.Presetting += OnData_Presetting;

            // For the RFPN Platform (XSeries or Alechan), the Platform Database implies
            // that it should be possible to change the span on the 3rd-party receiver to:
            // 1.8 GHz minimum, and 2 GHz maximum.
            // An alternative implementaton is to extend the range of the IF BW to accomodate
            // the wider 2 GHz span.
            // The current IFBwDepInfo class has a bulletproof mechanism in place to prevent
            // the maximum Span spinning out of control, based on the Platform Database.
            // Rather than redo that, I'm setting an exception in the IFBwDepInfo for the
            // RFPN Platform, in which the IF BW is hard-wired to a known safe value.
            // See also: SpanDepInfo for further rationale.
            if (IoUtils.IsIfioAsRfio)
            {
                _DefaultSpan = 1.85e9;
            }
        }

        private void OnData_Presetting(object sender, EventArgs e)
        {
            // Restore reset value
            FreqAdjUtilities.SafeSetMinValue(_IFBw, 10.0);
        }

        void OnSpan_MaxValueChanged(object sender, EventArgs e)
        {
            InfoBwUtils.AdjustMaxValue(_IFBw, _ActiveIFDB);
        }
        #endregion

        #region DependencyInfo Overrides

        /// <summary>
        /// The flag is set only while this call runs, so the hardware averaging clip applies to a
        /// direct user change and not to follow-on adjustments.
        /// </summary>
        public override void FirstChange()
        {
            try
            {
                _IsFirstChange = true;

                SelectiveIFBw();

                // Adjust Sample Rate based on chosen IF BW
                _SampleRate.Value = IFBwUtilities.GetSampleRateFromIFBW(_ActiveIFDB, this._IFBw.Value);
            }
            finally
            {
                // Cleared in finally so an exception cannot leave later Adjust calls treated as a
                // first change.
                _IsFirstChange = false;
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            SelectiveIFBw();
        }
        #endregion


        #region IFBW selecting

        private void SelectiveIFBw()
        {
            // The maximum is refreshed before the early returns so it is correct even when nothing
            // else changes.
            InfoBwUtils.AdjustMaxValue(_IFBw, _ActiveIFDB);

            // With no instigator there is nothing to follow; only the maximum is updated.
            if (_dependencyResolver.Instigator == null)
                return;

            string instigatorName = _dependencyResolver.Instigator.Name;

            // Switching auto off keeps the current IF BW unchanged.
            if (instigatorName == typeof(IFBwAutoManDepInfo).Name && !_IFBwAutoMan.Value)
            {
                return;
            }
            // switch IF BW step and rpg provider depending on IFFilter type
            SwitchStepRpgProviderForFiterType();

            // Calculate IF BW
            double ifBw = 0.0;
            // In manual mode, or when this parameter itself was changed, the user value stands; in
            // auto mode it is derived from the span.
            if (_IFBwAutoMan.Value == false || _dependencyResolver.Instigator.Name == Name)  //ifBw auto only follows span
            {
                ifBw = _IFBw.Value;
            }
            else
            {
                ifBw = SpecStateHelpers.GetIFBwFromSpan(_data, _span.Value);
            }

            //remote ctrl hw avg occurs only on stop->single transition,
            // IFBW has already ben adjusted by softkeys before
            // so MXAND-79 doesnt need/work to fix multiple sweeps
            if (_IsFirstChange && HwAvgUtilities.IsHwAvgOn(_data) &&
                _HwAvg.Enabled)
            {
                // With time averaging on, the IF BW must give a sample rate the averaging accepts;
                // otherwise it drops to the bandwidth matching the largest allowed rate and a
                // warning is posted.
                double sampleRateFromIfbw = IFBwUtilities.GetSampleRateFromIFBW(_ActiveIFDB, ifBw);
                if (!HwAvgUtilities.CheckHwAvgSampleRateCondition(_data, sampleRateFromIfbw))
                {
                    //Set IFBW to meet MinSampleTime.
                    double sampleRate = _ActiveIFDB.GetMaxHwAvgSampleRate();
                    double newIfbw = IFBwUtilities.GetIFBwFromSampleRate(_ActiveIFDB, sampleRate);
                    ifBw = newIfbw;

                    IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                    msgSvc.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict,
                        "Digital IF BW clipped to satisfy Time Avg conditions");
                }
            }

            if (_extDifInstigators.Contains(instigatorName))
            {
                IFPathSelection cur = (IFPathSelection)_ifPathSelection.Value;
                IFPathSelection pre = (IFPathSelection)_ifPathSelection.PreviousValue;
                // External digital IF or DAC paths run at the widest IF BW, and that also becomes
                // the default.
                if ((cur == IFPathSelection.ExtDifOn || cur == IFPathSelection.ExtDACOn))
                {
                    ifBw = _IFBw.MaxValue;
                    _IFBw.DefaultValue = _IFBw.MaxValue;
                }
                else
                {
                    if (_IFBw.DefaultValue != _DefaultSpan)
                    {
                        _IFBw.DefaultValue = _DefaultSpan;
                    }
                    // Only on leaving an external path is the value reset to the default span;
                    // otherwise the user value is kept.
                    if (pre == IFPathSelection.ExtDifOn || pre == IFPathSelection.ExtDACOn)
                    {
                        ifBw = _DefaultSpan;
                    }
                }
            }
            // Sets the minimum before the value is written so the write is checked against the
            // current path's limit.
            CheckMinIFBw(ifBw);

            _IFBw.Value = ifBw;
        }

        /// <summary>
        /// Minimum IF BW comes from the current path's "MinIFBw" entry, or 1 Hz when the entry is
        /// absent.
        /// </summary>
        private void CheckMinIFBw(double inputIFBW)
        {
            //update _IFBw MinValue per active IfPath
            double minIFBW = 1.0;
            if (_ActiveIFDB.CurrentPath["MinIFBw"] != null)
            {
                minIFBW = (double)_ActiveIFDB.CurrentPath["MinIFBw"];
            }

            FreqAdjUtilities.SafeSetMinValue(this._IFBw, minIFBW);
        }

        /// <summary>
        /// Table-based stepping applies only without arbitrary sample rate; with it, six points per
        /// decade stepping, 24 per decade on the knob, and no entry quantizing.
        /// </summary>
        private void SwitchStepRpgProviderForFiterType()
        {
            if (!IFPathStateHelpers.IsArbitrarySampleRateActive(_data))
            {
                if (((ChannelFilterType)_IFBwType.Value) == ChannelFilterType.Gaussian)
                {
                    // Explicit 10% gaussian sequence table defines BW.
                    // Gaussian ReferenceBW is defined as -6.02 dB instead of
                    // the more commonly used -3dB. Gaussian filter shape factor is 1.0.
                    if (!_IFBw.StepProvider.Equals(_GausStepProvider))
                    {
                        _IFBw.StepProvider = _GausStepProvider;
                        _IFBw.RpgProvider = _GausStepProvider;
                        _IFBw.EntryQuantizer = _GausStepProvider;
                    }
                }
                else if (((ChannelFilterType)_IFBwType.Value) == ChannelFilterType.Flattop)
                {
                    // flattop step Table
                    if (!_IFBw.StepProvider.Equals(_FlattopStepProvider))
                    {
                        _IFBw.StepProvider = _FlattopStepProvider;
                        _IFBw.RpgProvider = _FlattopStepProvider;
                        _IFBw.EntryQuantizer = _FlattopStepProvider;
                    }
                }
            }
            else
            {
                if (!_IFBw.StepProvider.Equals(StepFactory.PPD(SequenceTypeEnum.SixPPD)))
                {		//RPG style control

                    _IFBw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                    _IFBw.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                    _IFBw.EntryQuantizer = null;
                }
            }

        }

        /// <summary>
        /// In auto mode both branches give the span value, e.g. span 5 MHz gives IF BW 5 MHz; in
        /// manual mode the current IF BW is returned.
        /// </summary>
        private double RecalcIFBw()
        {
            double ifBw = 0.0;

            if (_IFBwAutoMan.Value) // Auto mode
            {
                if (_span.Value > _IFBw.Value)
                {
                    ifBw = _span.Value;
                }
                else
                {
                    ifBw = 1.0 * _span.Value;
                }
            }
            else // Manual mode
            {
                ifBw = _IFBw.Value;
            }

            return ifBw;
        }
        #endregion

        static readonly Type[] _superiors = new Type[] {
            typeof(SpanDepInfo),
            typeof(IFBWTypeDepInfo),
            typeof(IFBwAutoManDepInfo),
            typeof(SignalInputPortDepInfo),
            typeof(BbiqSignalInputDepInfo),
            typeof(IFPathSelectionDepInfo),
            typeof(HwAveragingDepInfo) };

    }
}
