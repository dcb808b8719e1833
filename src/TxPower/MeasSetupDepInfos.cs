using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using Common.DR;


namespace BriroDor.Measurements.TxPower
{
    public class TdscdmaMeasMethodDepInfo : DataObjDepInfo
    {
        IEnumParameter<BriroDor.Types.RadioDevice> m_radioDevice;
        IEnumParameter m_measMethod;

        public TdscdmaMeasMethodDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("TXP_MeasMethod"), data, m_superiorsTdscdma)
        {
            m_radioDevice = data["Radio Device"] as IEnumParameter<BriroDor.Types.RadioDevice>;
            m_measMethod = data["TXP_MeasMethod"] as IEnumParameter;

            // The name is taken from MeasMethodDepInfo, so this dependency is registered under
            // that name.
            _name = typeof(MeasMethodDepInfo).Name;
        }


        public override void Adjust()
        {
            base.Adjust();
            // The UE device always gets Optimized and every other device gets CalculatedDualTS,
            // whatever method the user picked.
            m_measMethod.Value = (m_radioDevice.Value == BriroDor.Types.RadioDevice.UE) ? MeasMethod.Optimized : MeasMethod.CalculatedDualTS;
        }

        static readonly System.Type[] m_superiorsTdscdma = new System.Type[] { typeof(TdscdmaRadioDeviceDepInfo), typeof(RadioDeviceDepInfo) };
    }

    /// <summary>
    /// Dependency that detects changes to the IF BW Type ComboBox.  When there are changes to the parameter list
    /// so the combo box is to reverting to its first value. 
    /// </summary>
    public class IfbwTypeDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_ifbwType;

        /// <summary>
        /// Constructor
        /// </summary>
        public IfbwTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("TXP_IFFilterType"), data, m_superiors)
        {
            m_ifbwType = data["TXP_IFFilterType"] as IEnumParameter;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Any change of the filter-type parameter resets it to Normal on the first change.
            m_ifbwType.Value = BriroDor.MAC.PhysicsEnums.RBWType.Normal;
        }

        static readonly System.Type[] m_superiors = new System.Type[] { };
    }

    /// <summary>
    /// Manages the interaction of measure time and measure method.
    /// </summary>
    public class MeasTimeDepInfo : DataObjDepInfo
    {
        #region variables

        private IIntParameter m_measTime;
        private IEnumParameter m_measMethod;

        #endregion

        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public MeasTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TXP_MeasureTimeSlots"), data, m_superiors)
        {
            m_measTime = data["TXP_MeasureTimeSlots"] as IIntParameter;
            m_measMethod = data["TXP_MeasMethod"] as IEnumParameter;
        }

        #endregion

        #region implementation

        /// <summary>
        /// When the measure time is changed (at first), force it to one slot for the single time slot method
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // The single-time-slot method allows only one measured slot. The check runs both on
            // the first change and on Adjust, so a method change also forces the slot count to 1.
            if ((MeasMethod)m_measMethod.Value == MeasMethod.SingleTimeSlot)
            {
                m_measTime.Value = 1;
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            if ((MeasMethod)m_measMethod.Value == MeasMethod.SingleTimeSlot)
            {
                m_measTime.Value = 1;
            }
        }

        #endregion

        #region internals

        // Define the chain of dependencies for this dependency

        static readonly System.Type[] m_superiors = new System.Type[]
            { typeof(MeasMethodDepInfo)  };

        #endregion

    }

    /// <summary>
    /// Manages the interaction of IFGainDec
    /// </summary>
    public class IFGainDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_ifGain;

        public IFGainDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("IFGain"), data, m_superiors)
        {
            m_ifGain = data["IFGain"] as IBooleanParameter;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // On the first change the IF gain is always switched off.
            m_ifGain.Value = false;
        }

        static readonly System.Type[] m_superiors = new System.Type[] { };
    }

    /// <summary>
    /// Manages the interaction of IFGainAutoDec
    /// </summary>
    public class IFGainAutoDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_ifGainAuto;

        public IFGainAutoDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("IFGainAuto"), data, m_superiors)
        {
            m_ifGainAuto = data["IFGainAuto"] as IBooleanParameter;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // On the first change automatic IF gain is always switched back on.
            m_ifGainAuto.Value = true;
        }

        static readonly System.Type[] m_superiors = new System.Type[] { };
    }

    /// <summary>
    /// Manages the interaction of sweep time, sweep time in slot and measure time.
    /// </summary>
    public class TdscdmaSweepTimeDepInfo : DataObjDepInfo
    {
        #region variables

        private ITimeParameter m_sweepTime;
        private IIntParameter m_MeasuredTimeSlots;
        private IEnumParameter m_AnalysisTimeSlot;
        private IEnumParameter m_measMethod;

        /// <summary>
        /// Called whenever we need to determine the new sweep time value.
        /// </summary>
        private double GetTotalSweepTime()
        {
            // Only the Optimized and MeasBwidth methods may span several slots. Every other method
            // forces the slot count back to 1, and this write changes a parameter as a side effect
            // of computing the sweep time.
            if (((MeasMethod)m_measMethod.Value != MeasMethod.Optimized) && ((MeasMethod)m_measMethod.Value != MeasMethod.MeasBwidth))
            {
                m_MeasuredTimeSlots.Value = 1;
            }

            int numMeasSlots = m_MeasuredTimeSlots.Value;
            int currentAnalysisTimeSlot = (int)m_AnalysisTimeSlot.Value;
            double totalSweepTime = 0.0;
            for (int ii = 0; ii < numMeasSlots; ii++)
            {
                // Each measured slot adds its entry from TS_TOTAL_TIME, starting at the analysis
                // slot. For example, analysis slot 1 with 2 measured slots gives 0.000150 +
                // 0.000125 = 0.000275 s, plus 0.0001 s, so 0.000375 s. The analysis slot plus the
                // slot count must stay within the 45 entries, or the index runs past the end of
                // the array.
                totalSweepTime += TS_TOTAL_TIME[currentAnalysisTimeSlot + ii];
            }
            // Adding 100 us for waiting filter ready for the next capture time slot
            totalSweepTime += 0.0001;
            return totalSweepTime;
        }

        /// <summary>
        /// There is one duration in seconds per slot, indexed from the analysis time slot onward.
        /// The list is public, static and writable, so a change anywhere alters every later
        /// sweep-time result.
        /// </summary>
        public static double[] TS_TOTAL_TIME = new double[] {   0.000675, 0.000150, 0.000125, 0.000675,
                                                                0.000675, 0.000675, 0.000675, 0.000675,
                                                                0.000675, 0.000675, 0.000150, 0.000125,
                                                                0.000675, 0.000675, 0.000675, 0.000675,
                                                                0.000675, 0.000675, 0.000675, 0.000150,
                                                                0.000125, 0.000675, 0.000675, 0.000675,
                                                                0.000675, 0.000675, 0.000675, 0.000675,
                                                                0.000150, 0.000125, 0.000675, 0.000675,
                                                                0.000675, 0.000675, 0.000675, 0.000675,
                                                                0.000675, 0.000150, 0.000125, 0.000675,
                                                                0.000675, 0.000675, 0.000675, 0.000675,
                                                                0.000675
                                                            };
        #endregion

        #region interface
        /// <summary>
        /// Constructor
        /// </summary>
        public TdscdmaSweepTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("TXP_SweepTime"), data, m_superiors)
        {
            m_sweepTime = data["TXP_SweepTime"] as ITimeParameter;
            m_MeasuredTimeSlots = data.SafeGet<IIntParameter>("TXP_MeasureTimeSlots");
            m_AnalysisTimeSlot = data.SafeGet<IEnumParameter>("Analysis TimeSlot");
            m_measMethod = data["TXP_MeasMethod"] as IEnumParameter;
        }

        /// <summary>
        /// Initialises the sweep time when the user inputs its value to apply the dependency
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // The first change and Adjust both recompute the sweep time from the slots, so any
            // value the user enters is overwritten.
            m_sweepTime.Value = GetTotalSweepTime();
        }

        public override void Adjust()
        {
            base.Adjust();
            m_sweepTime.Value = GetTotalSweepTime();
        }
        #endregion

        #region internals
        // Define the chain of dependencies for this dependency

        static readonly System.Type[] m_superiors = new System.Type[]
            { typeof(MeasTimeDepInfo)
             ,typeof(TdscdmaAnalysisTimeSlotDepInfo)
             ,typeof(MeasMethodDepInfo)
        };
        #endregion

    }

    /// <summary>
    /// Manages the interaction of measure method.
    /// </summary>
    public class MeasMethodDepInfo : DataObjDepInfo
    {
        public MeasMethodDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("TXP_MeasMethod"), data)
        {
        }
    }


    /// <summary>
    /// Class to handle the grouped update of Burst Width UI parameter.
    /// </summary>
    public class BurstWidthAutoDepInfo : DataObjDepInfo
    {
        public BurstWidthAutoDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("TXP_BurstWidthAuto"), data)
        { }
    }

    /// <summary>
    /// Limit the value of BurstWidthUI to UsedCaptureTime
    /// </summary>
    public class BurstWidthUIDepInfo : DataObjDepInfo
    {
        #region internals
        // Define the chain of dependencies for this dependency

        static readonly System.Type[] m_superiors = new System.Type[]
            { typeof(RadioStdDepInfo)
             ,typeof(BlueToothPacketTypeDepInfo)
        };
        #endregion

        #region private variables
        private ITimeParameter m_BurstWidthUI;
        private ITimeParameter m_UsedCaptureTime;
        #endregion

        public BurstWidthUIDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("TXP_BurstWidth"), data)
        {
            m_BurstWidthUI = data.SafeGet<ITimeParameter>("TXP_BurstWidth");
            m_UsedCaptureTime = data.SafeGet<ITimeParameter>("TXP_Used_CaptureTime");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // -------------------------------------------------
            // Determine max BurstWidthUI
            // -------------------------------------------------

            if (m_BurstWidthUI.Value > m_UsedCaptureTime.Value)
            {
                m_BurstWidthUI.Value = m_UsedCaptureTime.Value;
            }
        }
    }

    /// <summary>
    /// This class will handle the dependency between the Avd Mode Manual or automatic selection
    /// and the frequency limits for the Center Frequency:
    /// </summary>
    public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        #region class interface
        /// <summary>
        /// CurrentCFMinMaxDepInfo constructor.
        /// Note that Controller will automatically add this _dependency to
        /// PhysicalProperties parameter belonging to the physical interface that is the active one.
        /// So whenever GetParameter function is called and the slot is changed (due to the fact that
        /// we want to monitor this changes and not the changes of each maybe available physical description),
        /// CurrentCFMinMaxChanged will be called to update the Freq. Ctrl. parameters in the new slot.
        /// </summary>
        /// <param name="dic">Data Dictionary holding the parameters dependent of this management</param>
        public CurrentCFMinMaxDepInfo(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic)
        {
        }
        #endregion class interface
        #region protected overrides

        /**************************************************************************/
        /* PROTECTED OVERRIDES ****************************************************/

        /// <summary>
        /// ActiveCFMinMaxChanged implementation for spectrum analysis
        /// </summary>
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            Keysight.SA.Data.InputFreqSetParameter freqUI =
                _dic.SafeGet<Keysight.SA.Data.InputFreqSetParameter>("Center Frequency UI");
            Keysight.SA.Data.IFrequencyParameter cf = _dic.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency");
            Keysight.SA.Data.IFrequencyParameter _frequencyOffset = _dic.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Frequency Offset");
            Keysight.SA.Data.IFrequencyParameter _frequencyOffsetRF = _dic.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Frequency Offset RF");
            Keysight.SA.Data.IEnumParameter _signalInput = _dic.SafeGet<Keysight.SA.Data.IEnumParameter>("Input Port");
            Keysight.SA.Data.IEnumParameter _rfInputPort = _dic.SafeGet<Keysight.SA.Data.IEnumParameter>("RF Input Port");

            BriroDor.InstInterfaces.ISystemDataService service =
                BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.ISystemDataService>();
            System.Collections.Hashtable platformDb =
                service.DataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            Keysight.SA.Data.ActiveDatabase activeDb = _dic.SafeGet<Keysight.SA.Data.ActiveDatabase>("ActiveDB");

            // In here we must set the freqCtrlUI.CurMinMax with the values comming
            // from the selected AD description
            double curCFDefValue = (double)platformDb["CFDefault"];
            if (_signalInput.Value.Equals(BriroDor.Types.SignalInput.Rf))
            {
                // A nonzero offset saved earlier in "Frequency Offset RF" is moved back into the
                // live offset, and the saved copy is then cleared. This way the offset is carried
                // over only once.
                if (_frequencyOffsetRF.Value != 0)
                {
                    _frequencyOffset.Enabled = true;
                    _frequencyOffset.Value = _frequencyOffsetRF.Value;
                    _frequencyOffsetRF.Value = 0;
                }
                // On RF input the limits and the default are shifted by the offset, so they are in
                // displayed-frequency units. The "Center Frequency" value is taken back out of
                // those units further below.
                clipMax += _frequencyOffset.Value;
                clipMin += _frequencyOffset.Value;
                curCFDefValue += _frequencyOffset.Value;
            }

            // Port-2 defaults apply only when the input is RF and the port is Input2. The 75 ohm
            // option is checked first, then the preselector, then mmWave.
            bool freqCtrlRF = _signalInput.Value.Equals(BriroDor.Types.SignalInput.Rf) && _rfInputPort.Value.Equals(BriroDor.Types.RfInputPort.Input2);
            bool RF2_75ohm_Available = (bool)platformDb["RFInput2_75ohm_Available"] && freqCtrlRF;
            bool RF_PreselectorAvailable = (bool)platformDb["RF Preselector Avail"] && freqCtrlRF;
            bool RF_mmWaveAvailable = (bool)platformDb["RFInput2mmWaveAvailable"] && freqCtrlRF;
            if (freqCtrlRF)
            {
                if (RF2_75ohm_Available)
                {
                    curCFDefValue = (double)platformDb["RF2_75ohm_CFDefault"] + _frequencyOffset.Value;
                }
                else if (RF_PreselectorAvailable)
                {
                    curCFDefValue = (double)platformDb["RFPreselPort2CFDef"] + _frequencyOffset.Value;
                }
                else if (RF_mmWaveAvailable)
                {
                    curCFDefValue = (double)platformDb["RF2InputmmWaveCFDefault"] + _frequencyOffset.Value;
                }
                else
                {
                    // If no port-2 option is available, an exception is logged but not thrown. The
                    // default then stays at the offset-shifted platform default.
                    BriroDor.SystemInternal.MessageLogger.Instance.PublishException(new System.InvalidOperationException(
                        "The selected RF Input Port is not valid. Could not set center frequency."));
                }

                // Check for the frequency values limits
                if (freqUI.Value > clipMax)
                {
                    // A center frequency above the limit is reset to half the maximum, not clamped
                    // to it. This only happens for the second RF input.
                    freqUI.Value = clipMax / 2;
                }
            }
            if (_signalInput.Value.Equals(BriroDor.Types.SignalInput.Exm))
            {
                // EXM input centers its default between the hardware limits. For example, limits
                // of 10 and 20 give a default of 15.
                double ExmCfHwMin = (double)activeDb["ExmCfHwMin"],
                    ExmCfHwMax = (double)activeDb["ExmCfHwMax"];
                curCFDefValue = (ExmCfHwMin + ExmCfHwMax) / 2;
                if (_frequencyOffset.Value != 0)
                {
                    // Any offset is saved into "Frequency Offset RF" and then cleared, because EXM
                    // runs with no offset. The RF branch above restores it when the input switches
                    // back to RF.
                    _frequencyOffsetRF.Value = _frequencyOffset.Value;
                }
                _frequencyOffset.Value = 0;
            }

            // -------------------------------------------------------------
            // Finally set the minimums and maximum values for the CF value
            // -------------------------------------------------------------
            clipMax -= 5;
            clipMin += 5;
            freqUI.Refresh();

            FreqAdjUtilities.SafeSetMinMaxValue(freqUI, clipMin, clipMax);
            freqUI.DefaultValue = curCFDefValue;

            // The real center frequency is the displayed value minus the offset. For example, a
            // displayed 1.0e9 with an offset of 1e6 gives 999e6.
            cf.DefaultValue = curCFDefValue - _frequencyOffset.Value;
            cf.Value = freqUI.Value - _frequencyOffset.Value;
        }
        #endregion protected overrides
    } // Class CurrentCFMinMaxDepInfo

    /// <summary>
    /// This class will handle the dependency between the Avd Mode Manual or automatic selection
    /// and the frequency limits for the Center Frequency:
    /// </summary>
    public class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo
    {
        #region class interface
        /// <summary>
        /// EXMCFMinMaxDepInfo constructor.
        /// Note that Controller will automatically add this _dependency to
        /// PhysicalProperties parameter belonging to the physical interface that is the active one.
        /// So whenever GetParameter function is called and the slot is changed (due to the fact that
        /// we want to monitor this changes and not the changes of each maybe available physical description),
        /// CurrentCFMinMaxChanged will be called to update the Freq. Ctrl. parameters in the new slot.
        /// </summary>
        /// <param name="dic">Data Dictionary holding the parameters dependent of this management</param>
        public EXMCFMinMaxDepInfo(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic)
        {
        }
        #endregion class interface
        #region protected overrides

        /**************************************************************************/
        /* PROTECTED OVERRIDES ****************************************************/

        /// <summary>
        /// CurrentEXMCFMinMaxChanged implementation for spectrum analysis
        /// </summary>
        protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax,
                                                          bool isNeedToUpdateCfValue)
        {
            Keysight.SA.Data.InputFreqSetParameter freqUI =
                _dic.SafeGet<Keysight.SA.Data.InputFreqSetParameter>("Center Frequency UI");
            Keysight.SA.Data.IFrequencyParameter cf = _dic.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency");
            Keysight.SA.Data.IFrequencyParameter _frequencyOffset = _dic.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Frequency Offset");
            Keysight.SA.Data.IEnumParameter _signalInput = _dic.SafeGet<Keysight.SA.Data.IEnumParameter>("Input Port");
            Keysight.SA.Data.ActiveDatabase activeDb = _dic.SafeGet<Keysight.SA.Data.ActiveDatabase>("ActiveDB");

            double exmCfHwMin = (double)activeDb["ExmCfHwMin"],
                exmCfHwMax = (double)activeDb["ExmCfHwMax"];
            double curCFDefValue = (exmCfHwMin + exmCfHwMax) / 2;

            // -------------------------------------------------------------
            // Finally set the minimums and maximum values for the CF value
            // -------------------------------------------------------------
            clipMax -= 5;
            clipMin += 5;
            freqUI.Refresh();
            // The limits and default are written into the EXM-specific child of the UI parameter,
            // so the RF setting is left as it was.
            Keysight.SA.Data.IFrequencyParameter cfUI = (Keysight.SA.Data.IFrequencyParameter)freqUI.GetParameter(BriroDor.Types.SignalInput.Exm);
            FreqAdjUtilities.SafeSetMinMaxValue(cfUI, clipMin, clipMax);
            cfUI.DefaultValue = curCFDefValue;
            if (isNeedToUpdateCfValue)
            {
                // The value is reset to the default only when the caller asks for it. Otherwise
                // the user's EXM value is kept within the new limits.
                cfUI.Value = cfUI.DefaultValue;
            }
            if (_signalInput.Value.Equals(BriroDor.Types.SignalInput.Exm))
            {
                // CF is not linked in case of EXM this is intentional.
                cf.DefaultValue = freqUI.DefaultValue;
                cf.Value = freqUI.Value;
            }
        }
        #endregion protected overrides
    }// Class EXMCFMinMaxDepInfo

    /// <summary>
    /// This class will handle the dependency of the average type with the state 
    /// of the traces, max hold
    /// </summary>
    public class AvgTypeDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_AvgType;
        private IBooleanParameter m_MaxHoldState;
        private IBooleanParameter m_MinHoldState;

        public AvgTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Average Type Txp"), data)
        {
            m_AvgType = data.SafeGet<IEnumParameter>("Average Type Txp");
            m_MaxHoldState = data.SafeGet<IBooleanParameter>("TXP_MaxHoldState");
            m_MinHoldState = data.SafeGet<IBooleanParameter>("TXP_MinHoldState");
        }

        /// <summary>
        /// We must initialise the avg type to max hold state if the user press it :-)
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Choosing Maximum does not stay selected. It turns max hold on and rolls the average
            // type back to its previous value.
            if ((AverageTypeTxp)m_AvgType.Value == AverageTypeTxp.Maximum)
            {
                // Set max hold and set the roll back the varview value to what it was before
                m_MaxHoldState.Value = true;
                m_AvgType.Value = m_AvgType.PreviousValue;
            }
            // The target use case of this “RestoreMinHold” behaviour was to restore 
            // a trace that had been Peak Power or Total Power, and restore it to something 
            // that has min hold.
            if ((AverageTypeTxp)m_AvgType.Value == AverageTypeTxp.Minimum)
            {
                // Set min hold and set the roll back the varview value to what it was before
                m_MinHoldState.Value = true;
                // Choosing Minimum works the same way for min hold. Because the type was already
                // rolled back above, it only matches here when Minimum was the one selected.
                m_AvgType.Value = m_AvgType.PreviousValue;
            }

        }
    }//AvgTypeDepInfo

    public class AvgNumberDepInfo : DataObjDepInfo
    {
        public AvgNumberDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Average Number"), data)
        {
        }
    }//AvgNumberDepInfo

    /// <summary>
    /// Class to handle the grouped update of Center Frequency parameter
    /// </summary>
    public class CenterFrequencyDepInfo : DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public CenterFrequencyDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Center Frequency"), data, m_superiors)
        {
            m_CenterFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_CFStepAutoMan = data.SafeGet<IBooleanParameter>("Center Frequency Step State");
            m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
        }
        #endregion

        #region Internals

        /// <summary>
        /// This is the method that manages all the changes according with the emphasis on its parameters
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // For sweep, use latest CF parameters
            m_CenterFrequency.StepProvider =
                new ConstantStepProvider(m_CFStep.Value);
        }
        #endregion Internals

        #region Data Members
        private IFrequencyParameter m_CenterFrequency;
        private IBooleanParameter m_CFStepAutoMan;
        private IFrequencyParameter m_CFStep;

        static readonly System.Type[] m_superiors = new System.Type[]
           { typeof(CFStepDepInfo) };

        #endregion
    }

    public class SampleRateDepInfo : DataObjDepInfo
    {
        public SampleRateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("TXP_SampleRate"), data)
        {
        }

    }

    public class SampleIntervalDepInfo : DataObjDepInfo
    {
        public SampleIntervalDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("TXP_SampleInterval"), data)
        {

        }
    }

    /// <summary>
    ///  This class will handle the sweep time when MeasMode is EDGE or GMSK
    /// </summary>
    public class SweepTimeDepInfo : DataObjDepInfo
    {
        #region internals
        private MeasMode m_measMode;
        #endregion

        #region interface

        /// <summary>
        /// Constructor
        /// </summary>
        public SweepTimeDepInfo(IDataDictionary data, MeasMode measMode,
            params System.Type[] superiors)
            : base(data.SafeGet<ITimeParameter>("TXP_SweepTime"), data, superiors)
        {
            m_measMode = measMode;
        }


        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
            // Only GMSK and EDGE modes touch the sweep time. For any other mode Adjust leaves it
            // as it is and does not call base.Adjust.
            if (m_measMode == MeasMode.GMSK || m_measMode == MeasMode.EDGE)
            {
                ITimeParameter sweepTime = _data["TXP_SweepTime"] as ITimeParameter;
                // If either parameter is missing from the dictionary, the method returns quietly
                // and leaves the sweep time unchanged.
                if (sweepTime == null)
                {
                    return;
                }

                IIntParameter sweepTimeInSlot = _data["TXP_SweepTimeInSlot"] as IIntParameter;
                if (sweepTimeInSlot == null)
                {
                    return;
                }

                // A single slot uses the parameter's own default rather than the formula, so one
                // slot is never computed from the constants.
                if (sweepTimeInSlot.Value == 1)
                {
                    sweepTime.Value = sweepTime.DefaultValue;
                }
                else
                {
                    // The sweep time is the slot count times 0.0075/13 s, plus the rounding,
                    // pre-trigger and margin constants. For example, 2 slots give 2*0.000577 +
                    // 0.0000731 + 0.00005 + 0.00014, which is about 0.001417 s.
                    sweepTime.Value =
                        sweepTimeInSlot.Value * (0.0075 / 13) + roundItUp +
                                MinPreTrigTime + ExtraMarginTime;
                }
            }
        }

        #endregion

        #region Constants

        // Round the adjust value that is passed to the slot timing around ReCal function
        const double roundItUp = (0.00095 / 13);
        const double MinPreTrigTime = 50e-6;
        const double ExtraMarginTime = 140e-6;

        #endregion

    }

    /// <summary>
    /// Class to handle the grouped update of the sweep time in slot parameter.
    /// </summary>
    public class SweepTimeInSlotDepInfo : DataObjDepInfo
    {
        public SweepTimeInSlotDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TXP_SweepTimeInSlot"), data)
        { }
    }

    /// <summary>
    /// Class to handle the grouped update of the used capture time parameter.
    /// </summary>
    public class UsedCaptureTimeDepInfo : DataObjDepInfo
    {
        public UsedCaptureTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("TXP_Used_CaptureTime"), data)
        { }
    }

    /// <summary>
    /// Class to handle the grouped update of the frame length parameter.
    /// </summary>
    public class FrameLengthDepInfo : DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public FrameLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("FrameLength"), data, m_superiors)
        {
            m_FrameLength = data.SafeGet<ITimeParameter>("FrameLength");
        }
        #endregion

        #region Internals
        #region internals
        // Define the chain of dependencies for this dependency

        static readonly System.Type[] m_superiors = new System.Type[]
            { typeof(RadioStdDepInfo)
             ,typeof(BlueToothPacketTypeDepInfo)
        };
        #endregion

        #region private variables
        private ITimeParameter m_FrameLength;
        #endregion
        #endregion Internals
    }

    /// <summary>
    /// Adjust DeltaTime to be the same as SampleInterval
    /// </summary>
    public class DeltaTimeDepInfo : DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public DeltaTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("TXP_DeltaTime"), data, m_superiors)
        {
            m_DeltaTime = data.SafeGet<ITimeParameter>("TXP_DeltaTime");
            m_SampleInterval = data.SafeGet<ITimeParameter>("TXP_SampleInterval");
        }
        #endregion

        #region Internals

        /// <summary>
        /// This method is invoked when the changes have been applied. 
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // The delta time is always kept equal to the sample interval after changes are
            // applied.
            m_DeltaTime.Value = m_SampleInterval.Value;
        }
        #endregion Internals

        #region internals
        // Define the chain of dependencies for this dependency

        static readonly System.Type[] m_superiors = new System.Type[]
            { typeof(SampleIntervalDepInfo)
        };
        #endregion

        #region private variables
        private ITimeParameter m_DeltaTime;
        private ITimeParameter m_SampleInterval;
        #endregion
    }

    /// <summary>
    /// Class to handle the grouped update of the start parameter.
    /// </summary>
    public class StartTimeDepInfo : DataObjDepInfo
    {
        public StartTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("Start Frequency"), data)
        { }
    }

    /// <summary>
    /// Adjust the stop parameter to be the same as the used capture time.
    /// </summary>
    public class StopTimeDepInfo : DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public StopTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("Stop Frequency"), data, m_superiors)
        {
            m_StopTime = data.SafeGet<ITimeParameter>("Stop Frequency");
            m_UsedCaptureTime = data.SafeGet<ITimeParameter>("TXP_Used_CaptureTime");
        }
        #endregion

        #region Internals

        /// <summary>
        /// This method is invoked when the changes have been applied. 
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // The stop time always follows the used capture time.
            m_StopTime.Value = m_UsedCaptureTime.Value;
        }
        #endregion Internals

        #region internals
        // Define the chain of dependencies for this dependency

        static readonly System.Type[] m_superiors = new System.Type[]
            { typeof(UsedCaptureTimeDepInfo)
        };
        #endregion

        #region private variables
        private ITimeParameter m_StopTime;
        private ITimeParameter m_UsedCaptureTime;
        #endregion
    }

    /// <summary>
    /// Adjust UsedHalfCaptureTime to be half of UsedCaptureTime
    /// </summary>
    public class UsedHalfCaptureTimeDepInfo : DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public UsedHalfCaptureTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("TXP_Used_HalfCaptureTime"), data, m_superiors)
        {
            m_UsedHalfCaptureTime = data.SafeGet<ITimeParameter>("TXP_Used_HalfCaptureTime");
            m_UsedCaptureTime = data.SafeGet<ITimeParameter>("TXP_Used_CaptureTime");
        }
        #endregion

        #region Internals

        /// <summary>
        /// This method is invoked when the changes have been applied. 
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // This parameter is always half the used capture time. For example, 0.01 s gives 0.005
            // s.
            m_UsedHalfCaptureTime.Value = m_UsedCaptureTime.Value / 2;
        }
        #endregion Internals

        #region internals
        // Define the chain of dependencies for this dependency

        static readonly System.Type[] m_superiors = new System.Type[]
            { typeof(UsedCaptureTimeDepInfo)
        };
        #endregion

        #region private variables
        private ITimeParameter m_UsedHalfCaptureTime;
        private ITimeParameter m_UsedCaptureTime;
        #endregion
    }

    /// <summary>
    /// Class to handle the synchronisation of the marker trace array with the 
    /// fake marker trace which is the one to set in remote to X2. 
    /// </summary>
    public class FakeMarkerTraceArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="markerTrace">Marker trace array</param>
        /// <param name="fakeMarkerTrace">Fake marker trace array</param>
        public FakeMarkerTraceArrayDepInfo(
            IEnumParameterArray markerTrace,
            IIntParameterArray fakeMarkerTrace)
            : base(markerTrace, null, null)
        {
            m_MarkerTraceArray = markerTrace;
            m_FakeMarkerTraceArray = fakeMarkerTrace;
        }

        /// <summary>
        /// Invoked when one of the marker trace parameters get changed to put the corresponding
        /// fake marker value.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            // Each fake marker holds the enum value of its marker trace plus one. For example,
            // trace enum 0 is stored as 1, giving the 1-based numbering used remotely.
            m_FakeMarkerTraceArray[indexThatChanged].Value = (int)m_MarkerTraceArray[indexThatChanged].Value + 1;
        }

        private IEnumParameterArray m_MarkerTraceArray;
        private IIntParameterArray m_FakeMarkerTraceArray;

    }

    /// <summary>
    /// Class to handle the updating of the computed acquisition points from the dialog.
    /// </summary>
    public class AcqPointsDepInfo : DataObjDepInfo
    {
        public AcqPointsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("TXP_ActualAcqPoints"), data)
        { }
    }

    public class InputCouplingDepInfo : DataObjDepInfo
    {
        public InputCouplingDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Input Coupling"), data)
        {
        }
    }
}
