/*
 * Builds the Y-axis scaling state for the ISDB-T EVM measurement's trace windows. It holds a
 * scale-type choice and, for each plotted quantity, a reference value, a scale per division, and
 * in most cases a reference position and an auto-scale flag. The constructor keeps the passed
 * dictionary, configures the parameter objects in InitializeDataObjects, then binds them to
 * display SCPI paths in SetScpis. Each reference value's step provider is tied to the
 * scale-per-division parameter of the same trace. Five boolean once-flags and two per-division
 * parameters get keys and defaults but no SCPI path in this class.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Creates settings ISDBTEvmMeasurement posMode
    /// </summary>
    [DesignerCategory("")]
    public class YScaleParamsStateFactory : StateFactoryBase
    {
        /// <summary>
        /// The base class gets the fixed name "YScaleParamsStateFactory" rather than a name derived
        /// from the measurement. Every parameter object already exists through its field
        /// initializer before this body runs, so both helper calls work on live objects.
        /// </summary>
        public YScaleParamsStateFactory(IDataDictionary dic)
            : base("YScaleParamsStateFactory")
        {
            // The dictionary is only stored here. No code in this class reads it.
            m_data = dic;
            // Configuration runs before SetScpis, so each parameter already carries its key,
            // limits and default by the time it is bound to a command path.
            InitializeDataObjects();
            SetScpis();

        }

        #region scpi

        /// <summary>
        /// Pairs parameter objects with display command paths, grouped by view and window. In SCPI
        /// syntax a bracketed node such as [:SCALe] is optional, so a command may be sent with or
        /// without it. VIEW2 window 1 covers MER/EVM, VIEW3 windows 1 to 3 cover amplitude, phase
        /// and group delay, VIEW4 covers amplitude over time, and VIEW5 covers flat amplitude.
        /// </summary>
        private void SetScpis()
        {
            // One TYPE path selects between MER and EVM for VIEW2 window 1. The two scales below
            // it live on separate nodes: EVM uses the :EVM sub-node, while MER uses the optional
            // [:MER] node.
            SetScpiCommand(m_YScaleType, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:TYPE");
            //MER vs Subcarr
            SetScpiCommand(m_YRefValueLinEVMVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:EVM:RLEVel");
            SetScpiCommand(m_YScaleDivLinEVMVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:EVM:PDIVision");
            // Because [:MER] is optional, the shorter path ending in TRACe:Y:RLEVel reaches this
            // MER reference value. The EVM value needs the explicit :EVM node.
            SetScpiCommand(m_YRefValueLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe][:MER]:RLEVel");
            SetScpiCommand(m_YScaleDivLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe][:MER]:PDIVision");
            // The reference-position and COUPle paths for VIEW2 window 1 are bound only to the MER
            // parameters. The linear EVM scale has no position or auto-scale parameter of its own.
            SetScpiCommand(m_YRefPositionLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:COUPle");

            //Amp vs Subcarr
            SetScpiCommand(m_YRefValueLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:COUPle");

            //Amp Flat vs Subcarr
            SetScpiCommand(m_YRefValueLogAMPVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            // These VIEW5 paths reuse the same four parameter objects registered for VIEW3 window
            // 1. VIEW5 therefore has no Y-scale parameters of its own in this class.
            SetScpiCommand(m_YScaleDivLogAMPVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLogAMPVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogAMPVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:COUPle");
            //Phase vs Subcarr
            SetScpiCommand(m_YRefValueLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:COUPle");

            //GD vs Subcarr
            SetScpiCommand(m_YRefValueLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:COUPle");

            //Amp vs Time
            SetScpiCommand(m_YRefValueLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:COUPle");

        }

        #endregion

        #region init data objects
        /// <summary>
        /// Sets key, range, default, display format and step behavior for each parameter, one trace
        /// after another. The per-trace blocks share a shape: reference value, then scale per
        /// division, then position and auto-scale where present. Each block ends by attaching a
        /// ScaleDivStepProvider to the reference value. The reference values accept NaN, and their
        /// save/recall type is AllDependent.
        /// </summary>
        private void InitializeDataObjects()
        {
            // The five once-flags start false and get no SaveRecallType, so they keep whatever the
            // BooleanParameter type defaults to. SetScpis binds none of them.
            m_MERAutoScalingOnceFlag.Key = "MERAutoScaleOnceFlag";
            m_MERAutoScalingOnceFlag.DefaultValue = false;
            m_MERAutoScalingOnceFlag.Value = m_MERAutoScalingOnceFlag.DefaultValue;

            m_AmpCarrAutoScalingOnceFlag.Key = "AmpCarrAutoScaleOnceFlag";
            m_AmpCarrAutoScalingOnceFlag.DefaultValue = false;
            m_AmpCarrAutoScalingOnceFlag.Value = m_AmpCarrAutoScalingOnceFlag.DefaultValue;

            m_PhaseCarrAutoScalingOnceFlag.Key = "PhaseCarrAutoScaleOnceFlag";
            m_PhaseCarrAutoScalingOnceFlag.DefaultValue = false;
            m_PhaseCarrAutoScalingOnceFlag.Value = m_PhaseCarrAutoScalingOnceFlag.DefaultValue;

            m_GDCarrAutoScalingOnceFlag.Key = "GDCarrAutoScaleOnceFlag";
            m_GDCarrAutoScalingOnceFlag.DefaultValue = false;
            m_GDCarrAutoScalingOnceFlag.Value = m_GDCarrAutoScalingOnceFlag.DefaultValue;

            m_AmpTimeAutoScalingOnceFlag.Key = "AmpTimeAutoScaleOnceFlag";
            m_AmpTimeAutoScalingOnceFlag.DefaultValue = false;
            m_AmpTimeAutoScalingOnceFlag.Value = m_AmpTimeAutoScalingOnceFlag.DefaultValue;

            // Y scale type
            m_YScaleType.Key = "YScaleType";
            // MER takes index 0 and EVM index 1. Default and value are both MER, so VIEW2 window 1
            // starts on the logarithmic MER scale, not the linear EVM one.
            m_YScaleType.Members.Add(new EnumMemberInfo(ScaleType.MER, ScaleType.MER.ToString(), "MER", 0, true, true));
            m_YScaleType.Members.Add(new EnumMemberInfo(ScaleType.EVM, ScaleType.EVM.ToString(), "EVM", 1, true, true));
            m_YScaleType.DefaultValue = ScaleType.MER;
            m_YScaleType.Value = ScaleType.MER;

            // Y Ref Value
            m_YRefValueLinEVMVsSubcarr.SaveRecallType = SaveRecallTypes.AllDependent;
            // The linear EVM reference runs from 0 to 500 with a percent suffix; it cannot go
            // negative, unlike the dB references. With "{0:F2}" and Fixed(2), a value of 3.14159
            // shows as 3.14.
            m_YRefValueLinEVMVsSubcarr.Key = "YRefValueLinEVMVsSubcarr";
            m_YRefValueLinEVMVsSubcarr.MinValue = 0;
            m_YRefValueLinEVMVsSubcarr.MaxValue = 500;
            m_YRefValueLinEVMVsSubcarr.DefaultValue = 0;
            m_YRefValueLinEVMVsSubcarr.Value = 0;
            // RpgProvider is a constant step of 0.01. StepProvider is assigned separately after
            // the scale-per-division parameter is configured.
            m_YRefValueLinEVMVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLinEVMVsSubcarr.FormatString = "{0:F2}";
            m_YRefValueLinEVMVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLinEVMVsSubcarr.FormattedValueSuffix = "%";
            m_YRefValueLinEVMVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLinEVMVsSubcarr.NanAllowed = true;

            // scalePerDivision
            m_YScaleDivLinEVMVsSubcarr.SaveRecallType = SaveRecallTypes.AllDependent;
            m_YScaleDivLinEVMVsSubcarr.Key = "YScaleDivLinEVMVsSubcarr";
            m_YScaleDivLinEVMVsSubcarr.MinValue = 0.01; //5 divisions
            m_YScaleDivLinEVMVsSubcarr.MaxValue = 50;   //1 divisions
            m_YScaleDivLinEVMVsSubcarr.DefaultValue = 1;
            m_YScaleDivLinEVMVsSubcarr.Value = 1;
            m_YScaleDivLinEVMVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            // The scale-per-division parameters pair a ThreePPDStepProvider for stepping with a
            // constant step for RpgProvider. In this block the constant step is 0.01, equal to the
            // minimum.
            m_YScaleDivLinEVMVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLinEVMVsSubcarr.FormatString = "{0:F2}";
            m_YScaleDivLinEVMVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLinEVMVsSubcarr.FormattedValueSuffix = "%";
            m_YScaleDivLinEVMVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLinEVMVsSubcarr.NanAllowed = true;

            // add the step provider after init
            m_YRefValueLinEVMVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinEVMVsSubcarr);

            // Y Ref Value
            m_YRefValueLogMERVsSubcarr.SaveRecallType = SaveRecallTypes.AllDependent;
            // The MER reference is symmetric, from -500 to 500. Unlike the EVM one, it puts its
            // unit inside the format string instead of using FormattedValueSuffix.
            m_YRefValueLogMERVsSubcarr.Key = "YRefValueLogMERVsSubcarr";
            m_YRefValueLogMERVsSubcarr.MinValue = -500;
            m_YRefValueLogMERVsSubcarr.MaxValue = 500;
            m_YRefValueLogMERVsSubcarr.DefaultValue = 0;
            m_YRefValueLogMERVsSubcarr.Value = 0;
            m_YRefValueLogMERVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            // String.Format treats the trailing dB as literal text, so 12.5 formats as "12.50dB".
            m_YRefValueLogMERVsSubcarr.FormatString = "{0:F2}dB";
            m_YRefValueLogMERVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLogMERVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLogMERVsSubcarr.NanAllowed = true;

            // scalePerDivision
            m_YScaleDivLogMERVsSubcarr.SaveRecallType = SaveRecallTypes.AllDependent;
            m_YScaleDivLogMERVsSubcarr.Key = "YScaleDivLogMERVsSubcarr";
            // The MER scale per division ranges from 0.1 to 40 and starts at 10. Its 0.1 constant
            // step matches the minimum, so one step from the lowest value gives 0.2.
            m_YScaleDivLogMERVsSubcarr.MinValue = 0.1; //5 divisions
            m_YScaleDivLogMERVsSubcarr.MaxValue = 40;   //1 divisions
            m_YScaleDivLogMERVsSubcarr.DefaultValue = 10;
            m_YScaleDivLogMERVsSubcarr.Value = 10;
            m_YScaleDivLogMERVsSubcarr.RpgProvider = new ConstantStepProvider(0.1);
            m_YScaleDivLogMERVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogMERVsSubcarr.FormatString = "{0:F2}dB";
            m_YScaleDivLogMERVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLogMERVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLogMERVsSubcarr.NanAllowed = true;

            // refPosition
            m_YRefPositionLogMERVsSubcarr.Key = "YRefPositionLogMERVsSubcarr";
            // The third argument uses SCPI long/short spelling, where the uppercase letters form
            // the short mnemonic, for example CENT for CENTer. Indices 0 to 2 run from top to
            // bottom.
            m_YRefPositionLogMERVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLogMERVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLogMERVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            m_YRefPositionLogMERVsSubcarr.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogMERVsSubcarr.Value = YRefPosition.Top;

            // AutoScaling
            m_YAutoScalingLogMERVsSubcarr.Key = "YAutoScalingLogMERVsSubcarr";
            m_YAutoScalingLogMERVsSubcarr.DefaultValue = true;
            m_YAutoScalingLogMERVsSubcarr.Value = m_YAutoScalingLogMERVsSubcarr.DefaultValue;
            // Auto-scale flags use AllRecallableIndependent, while the numeric scale values use
            // AllDependent. The two kinds of setting are therefore classed differently for save
            // and recall.
            m_YAutoScalingLogMERVsSubcarr.SaveRecallType = SaveRecallTypes.AllRecallableIndependent;

            // add the step provider after init
            m_YRefValueLogMERVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogMERVsSubcarr);

            // Y Ref Value
            m_YRefValueLogAMPVsSubcarr.SaveRecallType = SaveRecallTypes.AllDependent;
            m_YRefValueLogAMPVsSubcarr.Key = "YRefValueLogAMPVsSubcarr";
            m_YRefValueLogAMPVsSubcarr.MinValue = -100;
            m_YRefValueLogAMPVsSubcarr.MaxValue = 100;
            m_YRefValueLogAMPVsSubcarr.DefaultValue = 0;
            m_YRefValueLogAMPVsSubcarr.Value = 0;
            m_YRefValueLogAMPVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLogAMPVsSubcarr.FormatString = "{0:F2}dB";
            m_YRefValueLogAMPVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLogAMPVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLogAMPVsSubcarr.NanAllowed = true;

            // scalePerDivision
            m_YScaleDivLogAMPVsSubcarr.SaveRecallType = SaveRecallTypes.AllDependent;
            m_YScaleDivLogAMPVsSubcarr.Key = "YScaleDivLogAMPVsSubcarr";
            m_YScaleDivLogAMPVsSubcarr.MinValue = 0.01; //5 divisions
            m_YScaleDivLogAMPVsSubcarr.MaxValue = 40;   //1 divisions
            m_YScaleDivLogAMPVsSubcarr.DefaultValue = 10;
            m_YScaleDivLogAMPVsSubcarr.Value = 1;
            m_YScaleDivLogAMPVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YScaleDivLogAMPVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogAMPVsSubcarr.FormatString = "{0:F2}dB";
            m_YScaleDivLogAMPVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLogAMPVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLogAMPVsSubcarr.NanAllowed = true;

            // refPosition
            m_YRefPositionLogAMPVsSubcarr.Key = "YRefPositionLogAMPVsSubcarr";
            m_YRefPositionLogAMPVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLogAMPVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLogAMPVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            m_YRefPositionLogAMPVsSubcarr.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogAMPVsSubcarr.Value = YRefPosition.Top;

            // AutoScaling
            m_YAutoScalingLogAMPVsSubcarr.Key = "YAutoScalingLogAMPVsSubcarr";
            m_YAutoScalingLogAMPVsSubcarr.DefaultValue = true;
            m_YAutoScalingLogAMPVsSubcarr.Value = true;
            m_YAutoScalingLogAMPVsSubcarr.SaveRecallType = SaveRecallTypes.AllRecallableIndependent;

            // add the step provider after init
            m_YRefValueLogAMPVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogAMPVsSubcarr);

            // Y Ref Value
            m_YRefValueLinPhaseVsSubcarr.SaveRecallType = SaveRecallTypes.AllDependent;
            m_YRefValueLinPhaseVsSubcarr.Key = "YRefValueLinPhaseVsSubcarr";
            // The phase reference spans -180 to 180 with a degree suffix, covering one full turn
            // around zero.
            m_YRefValueLinPhaseVsSubcarr.MinValue = -180;
            m_YRefValueLinPhaseVsSubcarr.MaxValue = 180;
            m_YRefValueLinPhaseVsSubcarr.DefaultValue = 0;
            m_YRefValueLinPhaseVsSubcarr.Value = 0;
            m_YRefValueLinPhaseVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLinPhaseVsSubcarr.FormatString = "{0:F2}";
            m_YRefValueLinPhaseVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLinPhaseVsSubcarr.FormattedValueSuffix = "°";
            m_YRefValueLinPhaseVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLinPhaseVsSubcarr.NanAllowed = true;

            // scalePerDivision
            m_YScaleDivLinPhaseVsSubcarr.SaveRecallType = SaveRecallTypes.AllDependent;
            m_YScaleDivLinPhaseVsSubcarr.Key = "YScaleDivLinPhaseVsSubcarr";
            // Phase scale per division goes down to 0.001. To match, this block uses a 0.001
            // constant step, "{0:F3}" and Fixed(3), so 0.0125 displays with three decimals instead
            // of two.
            m_YScaleDivLinPhaseVsSubcarr.MinValue = 0.001; //5 divisions
            m_YScaleDivLinPhaseVsSubcarr.MaxValue = 50;   //1 divisions
            m_YScaleDivLinPhaseVsSubcarr.DefaultValue = 36;
            m_YScaleDivLinPhaseVsSubcarr.Value = 1;
            m_YScaleDivLinPhaseVsSubcarr.RpgProvider = new ConstantStepProvider(0.001);
            m_YScaleDivLinPhaseVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLinPhaseVsSubcarr.FormatString = "{0:F3}";
            m_YScaleDivLinPhaseVsSubcarr.Accuracy = AccuracyFactory.Fixed(3);
            m_YScaleDivLinPhaseVsSubcarr.FormattedValueSuffix = "°";
            m_YScaleDivLinPhaseVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLinPhaseVsSubcarr.NanAllowed = true;

            // refPosition
            m_YRefPositionLinPhaseVsSubcarr.Key = "YRefPositionLinPhaseVsSubcarr";
            m_YRefPositionLinPhaseVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLinPhaseVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLinPhaseVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            // Phase and group delay default their reference to Center, because their references
            // can lie either side of zero. The MER and amplitude traces default to Top.
            m_YRefPositionLinPhaseVsSubcarr.DefaultValue = YRefPosition.Center;
            m_YRefPositionLinPhaseVsSubcarr.Value = YRefPosition.Center;

            // AutoScaling
            m_YAutoScalingLinPhaseVsSubcarr.Key = "YAutoScalingLinPhaseVsSubcarr";
            m_YAutoScalingLinPhaseVsSubcarr.DefaultValue = true;
            m_YAutoScalingLinPhaseVsSubcarr.Value = true;
            m_YAutoScalingLinPhaseVsSubcarr.SaveRecallType = SaveRecallTypes.AllRecallableIndependent;

            // add the step provider after init
            m_YRefValueLinPhaseVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinPhaseVsSubcarr);

            // Y Ref Value
            m_YRefValueLinGDVsSubcarr.SaveRecallType = SaveRecallTypes.AllDependent;
            m_YRefValueLinGDVsSubcarr.Key = "YRefValueLinGDVsSubcarr";
            // The group-delay reference spans -5E6 to 5E6, that is plus or minus 5,000,000, shown
            // with an ns suffix and two decimals.
            m_YRefValueLinGDVsSubcarr.MinValue = -5E6;
            m_YRefValueLinGDVsSubcarr.MaxValue = 5E6;
            m_YRefValueLinGDVsSubcarr.DefaultValue = 0;
            m_YRefValueLinGDVsSubcarr.Value = 0;
            m_YRefValueLinGDVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLinGDVsSubcarr.FormatString = "{0:F2}";
            m_YRefValueLinGDVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLinGDVsSubcarr.FormattedValueSuffix = "ns";
            m_YRefValueLinGDVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLinGDVsSubcarr.NanAllowed = true;

            // scalePerDivision
            m_YScaleDivLinGDVsSubcarr.SaveRecallType = SaveRecallTypes.AllDependent;
            m_YScaleDivLinGDVsSubcarr.Key = "YScaleDivLinGDVsSubcarr";
            m_YScaleDivLinGDVsSubcarr.MinValue = 0.01; //5 divisions
            // The maximum of 1E6 per division is far above the 40 or 50 used by the other traces,
            // while the minimum stays at 0.01.
            m_YScaleDivLinGDVsSubcarr.MaxValue = 1E6;   //1 divisions
            m_YScaleDivLinGDVsSubcarr.DefaultValue = 1;
            m_YScaleDivLinGDVsSubcarr.Value = 1;
            m_YScaleDivLinGDVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YScaleDivLinGDVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLinGDVsSubcarr.FormatString = "{0:F2}";
            m_YScaleDivLinGDVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLinGDVsSubcarr.FormattedValueSuffix = "ns";
            m_YScaleDivLinGDVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLinGDVsSubcarr.NanAllowed = true;

            // refPosition
            m_YRefPositionLinGDVsSubcarr.Key = "YRefPositionLinGDVsSubcarr";
            m_YRefPositionLinGDVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLinGDVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLinGDVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            m_YRefPositionLinGDVsSubcarr.DefaultValue = YRefPosition.Center;
            m_YRefPositionLinGDVsSubcarr.Value = YRefPosition.Center;

            // AutoScaling
            m_YAutoScalingLinGDVsSubcarr.Key = "YAutoScalingLinGDVsSubcarr";
            m_YAutoScalingLinGDVsSubcarr.DefaultValue = true;
            m_YAutoScalingLinGDVsSubcarr.Value = true;
            m_YAutoScalingLinGDVsSubcarr.SaveRecallType = SaveRecallTypes.AllRecallableIndependent;

            // add the step provider after init
            m_YRefValueLinGDVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinGDVsSubcarr);
            // Y Ref Value
            m_YRefValueLogAMPVsTime.SaveRecallType = SaveRecallTypes.AllDependent;
            // The amplitude-over-time reference has an asymmetric range, -500 to 100. Its default
            // of -80 is the only non-zero reference default in this class, and its value is copied
            // from the default.
            m_YRefValueLogAMPVsTime.Key = "YRefValueLogAMPVsTime";
            m_YRefValueLogAMPVsTime.MinValue = -500;
            m_YRefValueLogAMPVsTime.MaxValue = 100;
            m_YRefValueLogAMPVsTime.DefaultValue = -80;
            m_YRefValueLogAMPVsTime.Value = m_YRefValueLogAMPVsTime.DefaultValue;
            m_YRefValueLogAMPVsTime.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLogAMPVsTime.FormatString = "{0:F2}dB";
            m_YRefValueLogAMPVsTime.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLogAMPVsTime.DisplayName = "Y Ref";
            m_YRefValueLogAMPVsTime.NanAllowed = true;

            // scalePerDivision
            m_YScaleDivLogAMPVsTime.SaveRecallType = SaveRecallTypes.AllDependent;
            m_YScaleDivLogAMPVsTime.Key = "YScaleDivLogAMPVsTime";
            m_YScaleDivLogAMPVsTime.MinValue = 0.1; //5 divisions
            m_YScaleDivLogAMPVsTime.MaxValue = 40;   //1 divisions
            m_YScaleDivLogAMPVsTime.DefaultValue = 10;
            m_YScaleDivLogAMPVsTime.Value = 10;
            m_YScaleDivLogAMPVsTime.RpgProvider = new ConstantStepProvider(0.1);
            m_YScaleDivLogAMPVsTime.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogAMPVsTime.FormatString = "{0:F2}dB";
            m_YScaleDivLogAMPVsTime.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLogAMPVsTime.DisplayName = "Y Scale/Div";
            m_YScaleDivLogAMPVsTime.NanAllowed = true;

            // refPosition
            m_YRefPositionLogAMPVsTime.Key = "YRefPositionLogAMPVsTime";
            m_YRefPositionLogAMPVsTime.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLogAMPVsTime.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLogAMPVsTime.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            m_YRefPositionLogAMPVsTime.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogAMPVsTime.Value = YRefPosition.Top;

            // AutoScaling
            m_YAutoScalingLogAMPVsTime.Key = "YAutoScalingLogAMPVsTime";
            m_YAutoScalingLogAMPVsTime.DefaultValue = true;
            m_YAutoScalingLogAMPVsTime.Value = m_YAutoScalingLogAMPVsTime.DefaultValue;
            m_YAutoScalingLogAMPVsTime.SaveRecallType = SaveRecallTypes.AllRecallableIndependent;

            // add the step provider after init
            m_YRefValueLogAMPVsTime.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogAMPVsTime);

            //yScalePerDivisionMag
            m_yScalePerDivisionMag.DefaultValue = 5;
            // This magnitude per-division parameter defaults to 5 and gets its key after its
            // value. It has no SCPI binding or range in this class.
            m_yScalePerDivisionMag.Value = m_yScalePerDivisionMag.DefaultValue;
            m_yScalePerDivisionMag.Key = "YScalePerDivisionMag";

            //yScalePerDivisionIQ
            m_yScalePerDivisionIQ = new AmplitudeParameter();
            // A fresh AmplitudeParameter is created just above this line and replaces the instance
            // from the field initializer. Only this replacement receives the key, the millivolt
            // internal unit and the 0.1 default.
            m_yScalePerDivisionIQ.Key = "YScalePerDivisionIQ";
            // The 0.1 default is stated in the internal unit set here, millivolts.
            m_yScalePerDivisionIQ.InternalUnit = AntennaAmplitudeUnit.MilliVolt;
            m_yScalePerDivisionIQ.DefaultValue = 0.1;
            m_yScalePerDivisionIQ.Value = m_yScalePerDivisionIQ.DefaultValue;
        }

        #endregion

        #region private members
        /// <summary>
        /// The dictionary passed to the constructor is stored here and not read again in this
        /// class.
        /// </summary>
        IDataDictionary m_data;

        /// <summary>
        /// The scale type shares the VIEW2 window 1 TYPE command with the MER and EVM scales. The
        /// chosen member decides which of the two scale sets applies to that window.
        /// </summary>
        IEnumParameter m_YScaleType = new EnumParameter<ScaleType>();
        //vs Subcarr
        IDoubleParameter m_YRefValueLinEVMVsSubcarr = new DoubleParameter();
        IDoubleParameter m_YScaleDivLinEVMVsSubcarr = new DoubleParameter();

        /// <summary>
        /// MER and amplitude quantities use relative-amplitude parameters, formatted in dB. EVM,
        /// phase and group delay use plain double parameters, formatted with a suffix.
        /// </summary>
        IRelativeAmplitudeParameter m_YRefValueLogMERVsSubcarr = new RelativeAmplitudeParameter();
        IRelativeAmplitudeParameter m_YScaleDivLogMERVsSubcarr = new RelativeAmplitudeParameter();
        IEnumParameter m_YRefPositionLogMERVsSubcarr = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingLogMERVsSubcarr = new BooleanParameter();

        IRelativeAmplitudeParameter m_YRefValueLogAMPVsSubcarr = new RelativeAmplitudeParameter();
        IRelativeAmplitudeParameter m_YScaleDivLogAMPVsSubcarr = new RelativeAmplitudeParameter();
        IEnumParameter m_YRefPositionLogAMPVsSubcarr = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingLogAMPVsSubcarr = new BooleanParameter();


        IDoubleParameter m_YRefValueLinPhaseVsSubcarr = new DoubleParameter();
        IDoubleParameter m_YScaleDivLinPhaseVsSubcarr = new DoubleParameter();

        IEnumParameter m_YRefPositionLinPhaseVsSubcarr = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingLinPhaseVsSubcarr = new BooleanParameter();


        IDoubleParameter m_YRefValueLinGDVsSubcarr = new DoubleParameter();
        IDoubleParameter m_YScaleDivLinGDVsSubcarr = new DoubleParameter();

        IEnumParameter m_YRefPositionLinGDVsSubcarr = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingLinGDVsSubcarr = new BooleanParameter();


        IRelativeAmplitudeParameter m_YRefValueLogAMPVsTime = new RelativeAmplitudeParameter();
        IRelativeAmplitudeParameter m_YScaleDivLogAMPVsTime = new RelativeAmplitudeParameter();
        IEnumParameter m_YRefPositionLogAMPVsTime = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingLogAMPVsTime = new BooleanParameter();

        /// <summary>
        /// These once-flags get keys and false defaults but appear in neither SetScpis nor any
        /// other method shown.
        /// </summary>
        IBooleanParameter m_MERAutoScalingOnceFlag = new BooleanParameter();
        IBooleanParameter m_AmpCarrAutoScalingOnceFlag = new BooleanParameter();
        IBooleanParameter m_PhaseCarrAutoScalingOnceFlag = new BooleanParameter();
        IBooleanParameter m_GDCarrAutoScalingOnceFlag = new BooleanParameter();
        IBooleanParameter m_AmpTimeAutoScalingOnceFlag = new BooleanParameter();


        /// <summary>
        /// These two fields are protected rather than private, so derived classes can reach them.
        /// They have no command binding in this class.
        /// </summary>
        protected IRelativeAmplitudeParameter m_yScalePerDivisionMag = new RelativeAmplitudeParameter();
        protected IAmplitudeParameter m_yScalePerDivisionIQ = new AmplitudeParameter();

        #endregion
    }
}
