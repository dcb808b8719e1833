/*
 * Dependency handlers that keep the WLAN ACLR measurement's parameters in a shared IDataDictionary
 * consistent with one another. Each class is bound to one parameter, fetches related parameters by
 * their dictionary keys, and overrides Adjust or FirstChange to recompute its own parameter after
 * calling the base. The measurement method drives the sweep type, gate view and whether sweep
 * points can be edited. The radio standard and channel number drive the transmit frequency, and
 * start and stop frequency drive span and set-point count. The power-class handlers copy a
 * per-class table of three ACLR values into the ACLR channel parameters, and the per-class array
 * handlers write edits to those channels back into the table of the selected class.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;


namespace BriroDor.Measurements.WlanIbspMeasurement
{

    /// <summary>
    /// Picks the acquisition technique for MeasSweepTypeUI from the current measurement method.
    /// </summary>
    public class SweepTypeMeasMethodDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Types handed to the base constructor with the parameter; Adjust reads MeasMethod, which
        /// this list ties to MeasMethodDepInfo.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(MeasMethodDepInfo) };

        public SweepTypeMeasMethodDepInfo(IDataDictionary dd)
            : base((IEnumParameter)dd["MeasSweepTypeUI"], dd, sups)
        { }

        /// <summary>
        /// Runs Adjust straight after the base so the sweep type matches the measurement method
        /// from the first change on, not only after a later adjustment.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            Adjust();
        }

        public override void Adjust()
        {
            IEnumParameter sweepTypeParam = _data.SafeGet<IEnumParameter>("MeasSweepTypeUI");
            IEnumParameter measMethod = _data.SafeGet<IEnumParameter>("MeasMethod");
            IBooleanParameter GateViewParam = _data.SafeGet<IBooleanParameter>("GateView");

            // The three parameters are fetched before base.Adjust runs, so they are the same
            // objects whatever the base does.
            base.Adjust();

            // The Value is an enum parameter value cast to MeasureMethod; only Sweep selects FFT
            // acquisition, and every other method falls through to the else branch.
            if ((MeasureMethod)measMethod.Value == MeasureMethod.Sweep)
            {                
                sweepTypeParam.Value = AcquisitionTech.Fft;
            }
            else
            {
                // Non-sweep methods use time acquisition and also turn GateView off; the Sweep
                // branch leaves GateView as it was.
                sweepTypeParam.Value = AcquisitionTech.Time;
                GateViewParam.Value = false;
            }
        }
    }

    /// <summary>
    /// Derives TxFrequency in hertz from the channel number for three radio standards; for any
    /// other standard Adjust leaves TxFrequency untouched.
    /// </summary>
    public class TxFrequencyDepInfo : DataObjDepInfo
    {
        IEnumParameter m_radioStd;
        IIntParameter m_txChanNum;
        IFrequencyParameter m_txFrequency;
        
        /// <summary>
        /// Adjust depends on WLANRadioStd and ChannelNum, matching these two handler types.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(WlanModeSetupRadioStdDepInfo), typeof(ChannelNumberDepInfo) };

        public TxFrequencyDepInfo(IDataDictionary dd)
            : base((IFrequencyParameter)dd["TxFrequency"], dd, sups)
        {
            m_radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_txChanNum = _data.SafeGet<IIntParameter>("ChannelNum");
            m_txFrequency = _data.SafeGet<IFrequencyParameter>("TxFrequency");
        }

        /// <summary>
        /// Each branch is a linear map: a base frequency at a reference channel plus a fixed step
        /// per channel above or below it.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.DynamicFrequencySelection2)
            {
                // Step 6 MHz from 473 MHz at channel 14, e.g. channel 20 gives 473e6 + 6 * 6e6 =
                // 509e6 Hz; channels below 14 give lower frequencies.
                m_txFrequency.Value = 473000000 + (((int)m_txChanNum.Value - 14) * 6000000);
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.DynamicFrequencySelection5)
            {
                // Step 7 MHz from 529.5 MHz at channel 28, e.g. channel 30 gives 529.5e6 + 2 * 7e6
                // = 543.5e6 Hz.
                m_txFrequency.Value = 529500000 + (((int)m_txChanNum.Value - 28) * 7000000);
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.DynamicFrequencySelectionj)
            {
                // Step 8 MHz from 474 MHz at channel 21, e.g. channel 25 gives 474e6 + 4 * 8e6 =
                // 506e6 Hz.
                m_txFrequency.Value = 474000000 + (((int)m_txChanNum.Value - 21) * 8000000);
            }
        }
    }

    /// <summary>
    /// Sets "Number of Set Points" from the measurement method and, for sweeps, from the frequency
    /// range divided by the channel step of the radio standard.
    /// </summary>
    public class NumSetPointDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Lists the handlers for every input Adjust reads: start, stop, measurement method and
        /// radio standard.
        /// </summary>
        private static Type[] sups = new Type[] 
        { 
            typeof(StartFrequencyDepInfo), 
            typeof(StopFrequencyDepInfo), 
            typeof(MeasMethodDepInfo),
            typeof(WlanModeSetupRadioStdDepInfo)
        };

        public NumSetPointDepInfo(IDataDictionary dd)
            : base((IIntParameter)dd["Number of Set Points"], dd, sups)
        { }

        /// <summary>
        /// Calls Adjust after the base so the count is computed as soon as the parameter first
        /// changes.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            Adjust();
        }

        public override void Adjust()
        {
            IIntParameter setPoints = _data.SafeGet<IIntParameter>("Number of Set Points");
            IFrequencyParameter startFrequency = _data.SafeGet<IFrequencyParameter>("StartFrequency");
            IFrequencyParameter stopFrequency = _data.SafeGet<IFrequencyParameter>("StopFrequency");
            IEnumParameter measMethod = _data.SafeGet<IEnumParameter>("MeasMethod");
            IEnumParameter radioStandard = _data.SafeGet<IEnumParameter>("WLANRadioStd");

            // The five parameters are read into locals before the base call; their values are read
            // only afterwards.
            base.Adjust();

            // Both sides are compared as ints; the Power method always measures a single point.
            if ((int)(MeasureMethod)measMethod.Value == (int)MeasureMethod.Power)
            {
                setPoints.Value = 1;
            }
            else
            {
                // The span in hertz; the same step sizes as TxFrequencyDepInfo are used below, so
                // each set point covers one channel width.
                double freqDiff = stopFrequency.Value - startFrequency.Value;
                if ((WLANRadioStandard)radioStandard.Value == WLANRadioStandard.DynamicFrequencySelection2)
                {
                    // Ceiling rounds a partial channel up, e.g. 30e6 / 6e6 gives 5 while 31e6 /
                    // 6e6 = 5.17 gives 6; a zero span gives 0.
                    setPoints.Value = (int)Math.Ceiling(freqDiff / 6E6);
                }
                else if ((WLANRadioStandard)radioStandard.Value == WLANRadioStandard.DynamicFrequencySelection5)
                {
                    // For standards other than the three listed, the count keeps its previous
                    // value.
                    setPoints.Value = (int)Math.Ceiling(freqDiff / 7E6);
                }
                else if ((WLANRadioStandard)radioStandard.Value == WLANRadioStandard.DynamicFrequencySelectionj)
                {
                    setPoints.Value = (int)Math.Ceiling(freqDiff / 8E6);
                }
            }
        }
    }

    public class AcquisitionTimeDepInfo : DataObjDepInfo
    {
        public AcquisitionTimeDepInfo(IDataDictionary dd)
            : base((IParameter)dd["AclrAcqTime"], dd)
        { }
    }

    public class SweepTimeRestartDepInfo : DataObjDepInfo
    {
        public SweepTimeRestartDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Sweep Time"], dd)
        { }
    }

    /// <summary>
    /// Keeps Span equal to stop minus start frequency whenever either end changes; Span is
    /// recomputed, never used as an input here.
    /// </summary>
    public class SpanDepInfo : DataObjDepInfo
    {
        IFrequencyParameter m_span;
        IFrequencyParameter m_startFrequency;
        IFrequencyParameter m_stopFrequency;
        
        private static Type[] sups = new Type[] 
        { 
            typeof(StartFrequencyDepInfo), 
            typeof(StopFrequencyDepInfo)
        };

        public SpanDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Span"], dd, sups)
        {
            m_span = _data.SafeGet<IFrequencyParameter>("Span");
            m_startFrequency = _data.SafeGet<IFrequencyParameter>("StartFrequency");
            m_stopFrequency = _data.SafeGet<IFrequencyParameter>("StopFrequency");
        }

        public override void Adjust()
        {
            base.Adjust();

            // E.g. start 470e6 and stop 500e6 give a span of 30e6 Hz; the result is not clamped,
            // so a stop below start gives a negative span.
            m_span.Value = m_stopFrequency.Value - m_startFrequency.Value;
        }
    }

    /// <summary>
    /// Wraps the same "Sweep Time" parameter as SweepTimeRestartDepInfo but calls the base
    /// constructor without the dictionary; SweepPointsDepInfo lists this type as its dependency.
    /// </summary>
    public class SweepTimeDepInfo : DataObjDepInfo
    {
        public SweepTimeDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Sweep Time"])
        { }
    }

    /// <summary>
    /// Controls the Sweep Points count and whether it and its auto flag can be edited, using the
    /// measurement method and sweep time.
    /// </summary>
    public class SweepPointsDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_sweepPointsAuto;
        IIntParameter m_sweepPoints;
        ITimeParameter m_sweepTime;
        IEnumParameter m_meaMethod;

        private static Type[] sups = new Type[] 
        { 
            typeof(SweepPointsAutoDepInfo), 
            typeof(SweepTimeDepInfo),
            typeof(MeasMethodDepInfo)
        };

        public SweepPointsDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Sweep Points"], dd, sups)
        {
            m_sweepPointsAuto = dd.SafeGet<IBooleanParameter>("SweepPointsAuto");
            m_sweepPoints = dd.SafeGet<IIntParameter>("Sweep Points");
            m_sweepTime = dd.SafeGet<ITimeParameter>("Sweep Time");
            m_meaMethod = dd.SafeGet<IEnumParameter>("MeasMethod");

            // Presetting the dictionary recomputes enablement and points through OnPresetted,
            // without going through base.Adjust.
            dd.Presetted += new EventHandler(OnPresetted);
        }

        /// <summary>
        /// The first change to Sweep Points turns auto mode off, so a value set by hand is not
        /// overwritten by the auto rule below.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            m_sweepPointsAuto.Value = false;
        }

        public override void Adjust()
        {
            base.Adjust();

            // Enablement is refreshed on every adjustment, even when auto mode is off.
            CheckEnabled();

            if (m_sweepPointsAuto.Value)
            {
                // One point per 3.5 microseconds plus one, truncated: a 1e-3 s sweep gives 1e-3 /
                // 3.5e-6 = 285.7, so 285 + 1 = 286 points.
                m_sweepPoints.Value = 1 + (int)(m_sweepTime.Value / 3.5e-6);
            }
        }

        /// <summary>
        /// Repeats the Adjust logic after a preset so enablement and the auto point count match the
        /// preset values.
        /// </summary>
        void OnPresetted(object sender, EventArgs e)
        {
            CheckEnabled();

            if (m_sweepPointsAuto.Value)
            {
                m_sweepPoints.Value = 1 + (int)(m_sweepTime.Value / 3.5e-6);
            }
        }

        /// <summary>
        /// Both Sweep Points and its auto flag are editable only when the measurement method is
        /// Sweep; every other method disables both together.
        /// </summary>
        void CheckEnabled()
        {
            if ((MeasureMethod)m_meaMethod.Value != MeasureMethod.Sweep)
            {
                // Sweep only    
                m_sweepPoints.Enabled = false;
                m_sweepPointsAuto.Enabled = false;
            }
            else
            {
                // Sweep only
                m_sweepPoints.Enabled = true;
                m_sweepPointsAuto.Enabled = true;
            }
        }
    }

    public class SweepPointsAutoDepInfo : DataObjDepInfo
    {
        public SweepPointsAutoDepInfo(IDataDictionary dd)
            : base((IParameter)dd["SweepPointsAuto"])
        { }
    }

    public class SampleRateDepInfo : DataObjDepInfo
    {
        public SampleRateDepInfo(IDataDictionary dd)
            : base((IParameter)dd["SampleRate"], dd)
        { }
    }

    public class AverageModeDepInfo : DataObjDepInfo
    {
        public AverageModeDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Average Mode"], dd)
        { }
    }

    /// <summary>
    /// Loads ACLRChannel1 to ACLRChannel3 from the table of the selected power class when
    /// FirstChange runs; it has no Adjust override.
    /// </summary>
    public class PowerClassDepInfo : DataObjDepInfo
    {
        IIntParameter m_powerClass;

        IRelativeAmplitudeParameter m_aclrChan1;
        IRelativeAmplitudeParameter m_aclrChan2;
        IRelativeAmplitudeParameter m_aclrChan3;

        /// <summary>
        /// Five tables, one per power class, each indexed by AclrChannel values for the three
        /// adjacent channels.
        /// </summary>
        IRelativeAmplitudeParameterArray m_pclass1AclrArray;
        IRelativeAmplitudeParameterArray m_pclass2AclrArray;
        IRelativeAmplitudeParameterArray m_pclass3AclrArray;
        IRelativeAmplitudeParameterArray m_pclass4AclrArray;
        IRelativeAmplitudeParameterArray m_pclass5AclrArray;

        public PowerClassDepInfo(IDataDictionary dd)
            : base((IParameter)dd["PowerClass"], dd)
        {
            m_powerClass = _data.SafeGet<IIntParameter>("PowerClass");

            m_aclrChan1 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel1");
            m_aclrChan2 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel2");
            m_aclrChan3 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel3");

            m_pclass1AclrArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("PClass1AclrArray");
            m_pclass2AclrArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("PClass2AclrArray");
            m_pclass3AclrArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("PClass3AclrArray");
            m_pclass4AclrArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("PClass4AclrArray");
            m_pclass5AclrArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("PClass5AclrArray");
        }

        /// <summary>
        /// The power class is compared as an int against PowerClass values One to Five; any other
        /// value leaves the three channel parameters unchanged.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();


            // Each branch copies the Chan1adj, Chan2adj and Chan3adj entries of one table into the
            // three channel parameters, in that order.
            if (m_powerClass.Value == (int)PowerClass.One)
            {
                m_aclrChan1.Value = m_pclass1AclrArray[(int)AclrChannel.Chan1adj].Value;
                m_aclrChan2.Value = m_pclass1AclrArray[(int)AclrChannel.Chan2adj].Value;
                m_aclrChan3.Value = m_pclass1AclrArray[(int)AclrChannel.Chan3adj].Value;
            }
            else if (m_powerClass.Value == (int)PowerClass.Two)
            {
                m_aclrChan1.Value = m_pclass2AclrArray[(int)AclrChannel.Chan1adj].Value;
                m_aclrChan2.Value = m_pclass2AclrArray[(int)AclrChannel.Chan2adj].Value;
                m_aclrChan3.Value = m_pclass2AclrArray[(int)AclrChannel.Chan3adj].Value;
            }
            else if (m_powerClass.Value == (int)PowerClass.Three)
            {
                m_aclrChan1.Value = m_pclass3AclrArray[(int)AclrChannel.Chan1adj].Value;
                m_aclrChan2.Value = m_pclass3AclrArray[(int)AclrChannel.Chan2adj].Value;
                m_aclrChan3.Value = m_pclass3AclrArray[(int)AclrChannel.Chan3adj].Value;
            }
            else if (m_powerClass.Value == (int)PowerClass.Four)
            {
                m_aclrChan1.Value = m_pclass4AclrArray[(int)AclrChannel.Chan1adj].Value;
                m_aclrChan2.Value = m_pclass4AclrArray[(int)AclrChannel.Chan2adj].Value;
                m_aclrChan3.Value = m_pclass4AclrArray[(int)AclrChannel.Chan3adj].Value;
            }
            else if (m_powerClass.Value == (int)PowerClass.Five)
            {
                m_aclrChan1.Value = m_pclass5AclrArray[(int)AclrChannel.Chan1adj].Value;
                m_aclrChan2.Value = m_pclass5AclrArray[(int)AclrChannel.Chan2adj].Value;
                m_aclrChan3.Value = m_pclass5AclrArray[(int)AclrChannel.Chan3adj].Value;
            }
        }
    }

    /// <summary>
    /// Saves an edit of an ACLR channel parameter into the power class 1 table, so a later
    /// FirstChange of PowerClassDepInfo reloads the edited value.
    /// </summary>
    public class PClass1AclrDepInfo : ParameterArrayDepInfo
    {
        IIntParameter m_powerClass;

        IRelativeAmplitudeParameter m_aclrChan1;
        IRelativeAmplitudeParameter m_aclrChan2;
        IRelativeAmplitudeParameter m_aclrChan3;

        IRelativeAmplitudeParameterArray m_pclass1AclrArray;

        /// <summary>
        /// Depends on the three channel handlers; Adjust uses the resolver's Instigator to tell
        /// which of them caused the adjustment.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(ACLRChannel1DepInfo), typeof(ACLRChannel2DepInfo), typeof(ACLRChannel3DepInfo) };

        public PClass1AclrDepInfo(IDataDictionary dd)
                : base((IParameterArray)dd["PClass1AclrArray"], dd, sups)
            {
                m_powerClass = _data.SafeGet<IIntParameter>("PowerClass");

                m_aclrChan1 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel1");
                m_aclrChan2 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel2");
                m_aclrChan3 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel3");

                m_pclass1AclrArray = _data.SafeGet < IRelativeAmplitudeParameterArray>("PClass1AclrArray");
            }


            /// <summary>
            /// Only the table of the selected power class is written, so edits made while another
            /// class is selected leave this table untouched.
            /// </summary>
            public override void Adjust()
            {
                base.Adjust();

                if (m_powerClass.Value == (int)PowerClass.One)
                {
                    // Only the entry matching the instigating channel is copied; if some other
                    // handler instigated the adjustment, nothing is written.
                    if (_dependencyResolver.Instigator is ACLRChannel1DepInfo)
                    {
                        m_pclass1AclrArray[(int)AclrChannel.Chan1adj].Value = m_aclrChan1.Value;
                    }
                    else if (_dependencyResolver.Instigator is ACLRChannel2DepInfo)
                    {
                        m_pclass1AclrArray[(int)AclrChannel.Chan2adj].Value = m_aclrChan2.Value;
                    }
                    else if (_dependencyResolver.Instigator is ACLRChannel3DepInfo)
                    {
                        m_pclass1AclrArray[(int)AclrChannel.Chan3adj].Value = m_aclrChan3.Value;
                    }
                }
        }
    }

        /// <summary>
        /// Same write-back as PClass1AclrDepInfo, but for the power class 2 table and only while
        /// PowerClass is Two.
        /// </summary>
        public class PClass2AclrDepInfo : ParameterArrayDepInfo
    {
        IIntParameter m_powerClass;

        IRelativeAmplitudeParameter m_aclrChan1;
        IRelativeAmplitudeParameter m_aclrChan2;
        IRelativeAmplitudeParameter m_aclrChan3;

        IRelativeAmplitudeParameterArray m_pclass2AclrArray;

        private static Type[] sups = new Type[] { typeof(ACLRChannel1DepInfo), typeof(ACLRChannel2DepInfo), typeof(ACLRChannel3DepInfo) };

        public PClass2AclrDepInfo(IDataDictionary dd)
            : base((IParameterArray)dd["PClass2AclrArray"], dd, sups)
        {
            m_powerClass = _data.SafeGet<IIntParameter>("PowerClass");

            m_aclrChan1 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel1");
            m_aclrChan2 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel2");
            m_aclrChan3 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel3");

            m_pclass2AclrArray = _data.SafeGet < IRelativeAmplitudeParameterArray>("PClass2AclrArray");
        }


        public override void Adjust()
        {
            base.Adjust();

            // A class other than Two skips the write, keeping this table separate from the others.
            if (m_powerClass.Value == (int)PowerClass.Two)
            {
                if (_dependencyResolver.Instigator is ACLRChannel1DepInfo)
                {
                    m_pclass2AclrArray[(int)AclrChannel.Chan1adj].Value = m_aclrChan1.Value;
                }
                else if (_dependencyResolver.Instigator is ACLRChannel2DepInfo)
                {
                    m_pclass2AclrArray[(int)AclrChannel.Chan2adj].Value = m_aclrChan2.Value;
                }
                else if (_dependencyResolver.Instigator is ACLRChannel3DepInfo)
                {
                    m_pclass2AclrArray[(int)AclrChannel.Chan3adj].Value = m_aclrChan3.Value;
                }
            }
        }
    }

    /// <summary>
    /// Same write-back as PClass1AclrDepInfo, applied to the power class 3 table only while
    /// PowerClass is Three.
    /// </summary>
    public class PClass3AclrDepInfo : ParameterArrayDepInfo
    {
        IIntParameter m_powerClass;

        IRelativeAmplitudeParameter m_aclrChan1;
        IRelativeAmplitudeParameter m_aclrChan2;
        IRelativeAmplitudeParameter m_aclrChan3;

        IRelativeAmplitudeParameterArray m_pclass3AclrArray;

        private static Type[] sups = new Type[] { typeof(ACLRChannel1DepInfo), typeof(ACLRChannel2DepInfo), typeof(ACLRChannel3DepInfo) };

        public PClass3AclrDepInfo(IDataDictionary dd)
            : base((IParameterArray)dd["PClass3AclrArray"], dd, sups)
        {
            m_powerClass = _data.SafeGet<IIntParameter>("PowerClass");

            m_aclrChan1 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel1");
            m_aclrChan2 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel2");
            m_aclrChan3 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel3");

            m_pclass3AclrArray = _data.SafeGet < IRelativeAmplitudeParameterArray>("PClass3AclrArray");
        }


        public override void Adjust()
        {
            base.Adjust();

            if (m_powerClass.Value == (int)PowerClass.Three)
            {
                if (_dependencyResolver.Instigator is ACLRChannel1DepInfo)
                {
                    m_pclass3AclrArray[(int)AclrChannel.Chan1adj].Value = m_aclrChan1.Value;
                }
                else if (_dependencyResolver.Instigator is ACLRChannel2DepInfo)
                {
                    m_pclass3AclrArray[(int)AclrChannel.Chan2adj].Value = m_aclrChan2.Value;
                }
                else if (_dependencyResolver.Instigator is ACLRChannel3DepInfo)
                {
                    m_pclass3AclrArray[(int)AclrChannel.Chan3adj].Value = m_aclrChan3.Value;
                }
            }
        }
    }

    /// <summary>
    /// Same write-back as PClass1AclrDepInfo, applied to the power class 4 table only while
    /// PowerClass is Four.
    /// </summary>
    public class PClass4AclrDepInfo : ParameterArrayDepInfo
    {
        IIntParameter m_powerClass;

        IRelativeAmplitudeParameter m_aclrChan1;
        IRelativeAmplitudeParameter m_aclrChan2;
        IRelativeAmplitudeParameter m_aclrChan3;

        IRelativeAmplitudeParameterArray m_pclass4AclrArray;

        private static Type[] sups = new Type[] { typeof(ACLRChannel1DepInfo), typeof(ACLRChannel2DepInfo), typeof(ACLRChannel3DepInfo) };

        public PClass4AclrDepInfo(IDataDictionary dd)
            : base((IParameterArray)dd["PClass4AclrArray"], dd, sups)
        {
            m_powerClass = _data.SafeGet<IIntParameter>("PowerClass");

            m_aclrChan1 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel1");
            m_aclrChan2 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel2");
            m_aclrChan3 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel3");

            m_pclass4AclrArray = _data.SafeGet < IRelativeAmplitudeParameterArray>("PClass4AclrArray");
        }


        public override void Adjust()
        {
            base.Adjust();

            if (m_powerClass.Value == (int)PowerClass.Four)
            {
                if (_dependencyResolver.Instigator is ACLRChannel1DepInfo)
                {
                    m_pclass4AclrArray[(int)AclrChannel.Chan1adj].Value = m_aclrChan1.Value;
                }
                else if (_dependencyResolver.Instigator is ACLRChannel2DepInfo)
                {
                    m_pclass4AclrArray[(int)AclrChannel.Chan2adj].Value = m_aclrChan2.Value;
                }
                else if (_dependencyResolver.Instigator is ACLRChannel3DepInfo)
                {
                    m_pclass4AclrArray[(int)AclrChannel.Chan3adj].Value = m_aclrChan3.Value;
                }
            }
        }
    }

    /// <summary>
    /// Same write-back as PClass1AclrDepInfo, applied to the power class 5 table only while
    /// PowerClass is Five.
    /// </summary>
    public class PClass5AclrDepInfo : ParameterArrayDepInfo
    {
        IIntParameter m_powerClass;

        IRelativeAmplitudeParameter m_aclrChan1;
        IRelativeAmplitudeParameter m_aclrChan2;
        IRelativeAmplitudeParameter m_aclrChan3;

        IRelativeAmplitudeParameterArray m_pclass5AclrArray;

        private static Type[] sups = new Type[] { typeof(ACLRChannel1DepInfo), typeof(ACLRChannel2DepInfo), typeof(ACLRChannel3DepInfo) };

        public PClass5AclrDepInfo(IDataDictionary dd)
            : base((IParameterArray)dd["PClass5AclrArray"], dd, sups)
        {
            m_powerClass = _data.SafeGet<IIntParameter>("PowerClass");

            m_aclrChan1 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel1");
            m_aclrChan2 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel2");
            m_aclrChan3 = _data.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel3");

            m_pclass5AclrArray = _data.SafeGet < IRelativeAmplitudeParameterArray>("PClass5AclrArray");
        }


        public override void Adjust()
        {
            base.Adjust();

            // E.g. with PowerClass Five and ACLRChannel2DepInfo as instigator, only the Chan2adj
            // entry of this table takes the value of ACLRChannel2.
            if (m_powerClass.Value == (int)PowerClass.Five)
            {
                if (_dependencyResolver.Instigator is ACLRChannel1DepInfo)
                {
                    m_pclass5AclrArray[(int)AclrChannel.Chan1adj].Value = m_aclrChan1.Value;
                }
                else if (_dependencyResolver.Instigator is ACLRChannel2DepInfo)
                {
                    m_pclass5AclrArray[(int)AclrChannel.Chan2adj].Value = m_aclrChan2.Value;
                }
                else if (_dependencyResolver.Instigator is ACLRChannel3DepInfo)
                {
                    m_pclass5AclrArray[(int)AclrChannel.Chan3adj].Value = m_aclrChan3.Value;
                }
            }
        }
    }

}
