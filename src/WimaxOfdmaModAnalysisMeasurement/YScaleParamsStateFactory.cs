/*
 * Builds the Y-axis scale settings for several result windows of one measurement and binds each
 * setting to a SCPI command. The constructor runs two steps in a fixed order.
 * InitializeDataObjects configures every parameter: its key, range, default, formatting and step
 * behaviour. It also pairs each reference value with its scale/div for stepping. SetScpis then
 * registers a command header for each parameter through the base class. The power-versus-time and
 * power-versus-spectrum settings live in two-element parameter arrays, and single fields point at
 * those elements. All other settings are standalone parameters created in field initializers.
 */
#region namespace references
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.BackusDsp;
using BriroDor.Graph;
using System;
using System.Windows.Forms;
using Keysight.Ccl.Api.UI;
using BriroDor.Instrument.Shared;
#endregion

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// State factory to display Y Scale
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]    // make sure that this is never rendered in a grid editor
    public class YScaleParamsStateFactory : StateFactoryBase
    {
        //Reference to DataDictionary
        private IDataDictionary m_Data;

        //Measurement Settings
        IAmplitudeParameter m_YRefValuePowerVsTime;
        /// <summary>
        /// These seven fields and the one above get no value at declaration. InitializeDataObjects
        /// points each at an element of a two-element parameter array: index 0 for time, index 1
        /// for spectrum. They stay null until then, and SetScpis reads them.
        /// </summary>
        IRelativeAmplitudeParameter m_YScaleDivPowerVsTime;
        IEnumParameter m_YRefPositionPowerVsTime;
        IBooleanParameter m_YAutoScalingPowerVsTime;
        IAmplitudeParameter m_YRefValuePowerVsSpectrum;
        IRelativeAmplitudeParameter m_YScaleDivPowerVsSpectrum;
        IEnumParameter m_YRefPositionPowerVsSpectrum;
        IBooleanParameter m_YAutoScalingPowerVsSpectrum;

        /// <summary>
        /// YScaleParamsStateFactory Constructor
        /// </summary>
        /// <param name="dic">Reference to DataDictionary</param>
        public YScaleParamsStateFactory(IDataDictionary dic)
            : base("YScaleParamsStateFactory")
        {
            //Initialize data variables
            m_Data = dic;
            // InitializeDataObjects must run before SetScpis. The time and spectrum fields are
            // only filled from the array elements inside InitializeDataObjects. If the calls were
            // swapped, SetScpis would receive null for those eight parameters. Field initializers
            // run before the constructor body, so the parameters created with new already exist
            // here.
            InitializeDataObjects();

            //Setup Scpis
            SetScpis();
        }

        #region Initialize Objects

        /// <summary>
        /// Selects between the Log and Lin members for the two error windows. SetScpis binds both
        /// to the SPACing node of the Y axis. Each window keeps its own choice, so changing one
        /// leaves the other as it is.
        /// </summary>
        IEnumParameter m_YScaleTypeErrVsSubcarr = new EnumParameter<ScaleType>();
        IEnumParameter m_YScaleTypeErrVsSymbol = new EnumParameter<ScaleType>();
        
        // Linear Error
        IDoubleParameter m_YRefValueLinErrVsSubcarr = new DoubleParameter();
        /// <summary>
        /// The linear error settings are plain DoubleParameter instances. The log error settings
        /// below are RelativeAmplitudeParameter instances. SetScpis binds the linear group to the
        /// Y2 axis nodes and the log group to the Y axis nodes. Each window therefore holds
        /// separate reference, scale, position and autoscale values for each axis type.
        /// </summary>
        IDoubleParameter m_YScaleDivLinErrVsSubcarr = new DoubleParameter();
        IEnumParameter m_YRefPositionLinErrVsSubcarr = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingLinErrVsSubcarr = new BooleanParameter();

        /// <summary>
        /// Same shape as the subcarrier linear group above, but a separate set of objects bound to
        /// the WINDow2 headers. Edits to one group never reach the other.
        /// </summary>
        IDoubleParameter m_YRefValueLinErrVsSymbol = new DoubleParameter();
        IDoubleParameter m_YScaleDivLinErrVsSymbol = new DoubleParameter();
        IEnumParameter m_YRefPositionLinErrVsSymbol = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingLinErrVsSymbol = new BooleanParameter();

        // Log Error
        IRelativeAmplitudeParameter m_YRefValueLogErrVsSubcarr = new RelativeAmplitudeParameter();
        /// <summary>
        /// Log error settings for the subcarrier window, bound to the Y axis nodes of WINDow in
        /// SetScpis.
        /// </summary>
        IRelativeAmplitudeParameter m_YScaleDivLogErrVsSubcarr = new RelativeAmplitudeParameter();
        IEnumParameter m_YRefPositionLogErrVsSubcarr = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingLogErrVsSubcarr = new BooleanParameter();

        IRelativeAmplitudeParameter m_YRefValueLogErrVsSymbol = new RelativeAmplitudeParameter();
        IRelativeAmplitudeParameter m_YScaleDivLogErrVsSymbol = new RelativeAmplitudeParameter();
        IEnumParameter m_YRefPositionLogErrVsSymbol = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingLogErrVsSymbol = new BooleanParameter();

        // Subcarrier Power
        IAmplitudeParameter m_YRefValuePowerVsSubcarr = new AmplitudeParameter();
        /// <summary>
        /// Subcarrier power uses an AmplitudeParameter for the reference, while the flatness
        /// settings below use relative amplitude. The unit appears only in each FormatString, as
        /// dBm here and dB for scale/div.
        /// </summary>
        IRelativeAmplitudeParameter m_YScaleDivPowerVsSubcarr = new RelativeAmplitudeParameter();
        IEnumParameter m_YRefPositionPowerVsSubcarr = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingPowerVsSubcarr = new BooleanParameter();

        // Symbol Power
        IAmplitudeParameter m_YRefValuePowerVsSymbol = new AmplitudeParameter();
        IRelativeAmplitudeParameter m_YScaleDivPowerVsSymbol = new RelativeAmplitudeParameter();
        IEnumParameter m_YRefPositionPowerVsSymbol = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingPowerVsSymbol = new BooleanParameter();

        //Abs Flatness
        IRelativeAmplitudeParameter m_YRefValueAbsFlatness = new RelativeAmplitudeParameter();
        /// <summary>
        /// Both flatness groups use relative amplitude for reference and scale. Both default their
        /// reference position to Center rather than Top.
        /// </summary>
        IRelativeAmplitudeParameter m_YScaleDivAbsFlatness = new RelativeAmplitudeParameter();
        IEnumParameter m_YRefPositionAbsFlatness = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingAbsFlatness = new BooleanParameter();

        //Diff Flatness
        IRelativeAmplitudeParameter m_YRefValueDiffFlatness = new RelativeAmplitudeParameter();
        IRelativeAmplitudeParameter m_YScaleDivDiffFlatness = new RelativeAmplitudeParameter();
        IEnumParameter m_YRefPositionDiffFlatness = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingDiffFlatness = new BooleanParameter();


        //Power Vs Time
        IAmplitudeParameterArray m_YRefValuePowerVsTimeArray = new AmplitudeParameterArray();
        IRelativeAmplitudeParameterArray m_YScaleDivPowerVsTimeArray = new RelativeAmplitudeParameterArray();
        /// <summary>
        /// Unlike the other arrays, this one is created by EasyCreateEnumParameterArray with
        /// YRefPosition.Top and true. Its elements therefore already contain the position members.
        /// The loop in InitializeDataObjects only reorders them through the Members indexer and
        /// adds nothing.
        /// </summary>
        IEnumParameterArray m_YRefPositionPowerVsTimeArray = EnumParameterArray<YRefPosition>.EasyCreateEnumParameterArray(YRefPosition.Top, true);
        IBooleanParameterArray m_YAutoScalingPowerVsTimeArray = new BooleanParameterArray();

        /// <summary>
        /// Initialize Data Objects
        /// </summary>
        private void InitializeDataObjects()
        {
            // Error vs Subcarrier Scale Type Settings
            m_YScaleTypeErrVsSubcarr.Key = "YScaleTypeErrVsSubcarrier";
            // Each EnumMemberInfo takes the enum value, its name from ToString, the SCPI token and
            // an integer order. The SCPI token is written in SCPI long/short form, where the
            // upper-case letters are the short form: LOGarithmic accepts LOG, LINear accepts LIN.
            // Log gets order 0 even though Lin is the default.
            m_YScaleTypeErrVsSubcarr.Members.Add(new EnumMemberInfo(ScaleType.Log, ScaleType.Log.ToString(), "LOGarithmic", 0, true, true));
            m_YScaleTypeErrVsSubcarr.Members.Add(new EnumMemberInfo(ScaleType.Lin, ScaleType.Lin.ToString(), "LINear", 1, true, true));
            // Value is set next to DefaultValue so the parameter starts at its default rather than
            // at whatever the type starts with. Both are Lin for both error windows.
            m_YScaleTypeErrVsSubcarr.DefaultValue = ScaleType.Lin;
            m_YScaleTypeErrVsSubcarr.Value = ScaleType.Lin;

            // Error vs Symbol Scale Type Settings
            m_YScaleTypeErrVsSymbol.Key = "YScaleTypeErrVsSymbol";
            m_YScaleTypeErrVsSymbol.Members.Add(new EnumMemberInfo(ScaleType.Log, ScaleType.Log.ToString(), "LOGarithmic", 0, true, true));
            m_YScaleTypeErrVsSymbol.Members.Add(new EnumMemberInfo(ScaleType.Lin, ScaleType.Lin.ToString(), "LINear", 1, true, true));
            m_YScaleTypeErrVsSymbol.DefaultValue = ScaleType.Lin;
            m_YScaleTypeErrVsSymbol.Value = ScaleType.Lin;


            //Y Scale Reference Value Linear Error Settings
            m_YRefValueLinErrVsSubcarr.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            m_YRefValueLinErrVsSubcarr.Key = "YRefValueLinErrVsSubcarr";
            // The linear reference cannot go below 0. With FormatString "{0:F2}" and suffix "%", a
            // value of 12.5 is formatted as 12.50 and shown with the percent sign.
            m_YRefValueLinErrVsSubcarr.MinValue = 0.0;
            m_YRefValueLinErrVsSubcarr.MaxValue = 500.0;
            m_YRefValueLinErrVsSubcarr.DefaultValue = 0;
            m_YRefValueLinErrVsSubcarr.Value = 0;
            // RpgProvider steps by a constant 0.01, which matches the two decimals fixed by
            // FormatString and Accuracy. Stepping never lands on a value the display would round.
            // StepProvider is a separate setting, assigned further down once the scale/div exists.
            m_YRefValueLinErrVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLinErrVsSubcarr.FormatString = "{0:F2}";
            m_YRefValueLinErrVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLinErrVsSubcarr.FormattedValueSuffix = "%";
            m_YRefValueLinErrVsSubcarr.DisplayName = "Y Ref";

            //Y Scale Div Linear Error Settings
            m_YScaleDivLinErrVsSubcarr.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            m_YScaleDivLinErrVsSubcarr.Key = "YScaleDivLinErrVsSubcarr";
            // The minimum of 0.01 keeps the per-division value above zero. The default of 1 lies
            // inside the 0.01 to 50 range.
            m_YScaleDivLinErrVsSubcarr.MinValue = 0.01;
            m_YScaleDivLinErrVsSubcarr.MaxValue = 50.0;
            m_YScaleDivLinErrVsSubcarr.DefaultValue = 1;
            m_YScaleDivLinErrVsSubcarr.Value = 1;
            m_YScaleDivLinErrVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            // Add for Three PPD stepping
            m_YScaleDivLinErrVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLinErrVsSubcarr.FormatString = "{0:F2}";
            m_YScaleDivLinErrVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLinErrVsSubcarr.FormattedValueSuffix = "%";
            m_YScaleDivLinErrVsSubcarr.DisplayName = "Y Scale/Div";

            //Y Scale Reference Position Linear Error Settings
            m_YRefPositionLinErrVsSubcarr.Key = "YRefPositionLinErrVsSubcarr";
            m_YRefPositionLinErrVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLinErrVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLinErrVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            // Linear error references default to Bottom, unlike the Top used by the log and power
            // windows. Together with the range starting at 0 and the default reference of 0, the
            // non-negative values extend upward from the lower edge.
            m_YRefPositionLinErrVsSubcarr.DefaultValue = YRefPosition.Bottom;
            m_YRefPositionLinErrVsSubcarr.Value = YRefPosition.Bottom;

            // Y autoscale for Linear Error settings
            m_YAutoScalingLinErrVsSubcarr.Key = "YAutoScalingLinErrVsSubcarr";
            m_YAutoScalingLinErrVsSubcarr.DefaultValue = false;
            m_YAutoScalingLinErrVsSubcarr.Value = false;

            //Add Step Provider to YRefValue ( After the dependent variable is created )
            m_YRefValueLinErrVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinErrVsSubcarr);


            //Y Scale Reference Value Linear Error Settings
            m_YRefValueLinErrVsSymbol.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            // Symbol window counterpart of the linear settings above. It has the same ranges,
            // formats and defaults, and differs only in keys and, in SetScpis, in the WINDow2
            // headers.
            m_YRefValueLinErrVsSymbol.Key = "YRefValueLinErrVsSymbol";
            m_YRefValueLinErrVsSymbol.MinValue = 0.0;
            m_YRefValueLinErrVsSymbol.MaxValue = 500.0;
            m_YRefValueLinErrVsSymbol.DefaultValue = 0;
            m_YRefValueLinErrVsSymbol.Value = 0;
            m_YRefValueLinErrVsSymbol.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLinErrVsSymbol.FormatString = "{0:F2}";
            m_YRefValueLinErrVsSymbol.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLinErrVsSymbol.FormattedValueSuffix = "%";
            m_YRefValueLinErrVsSymbol.DisplayName = "Y Ref";

            //Y Scale Div Linear Error Settings
            m_YScaleDivLinErrVsSymbol.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            m_YScaleDivLinErrVsSymbol.Key = "YScaleDivLinErrVsSymbol";
            m_YScaleDivLinErrVsSymbol.MinValue = 0.01;
            m_YScaleDivLinErrVsSymbol.MaxValue = 50.0;
            m_YScaleDivLinErrVsSymbol.DefaultValue = 1;
            m_YScaleDivLinErrVsSymbol.Value = 1;
            m_YScaleDivLinErrVsSymbol.RpgProvider = new ConstantStepProvider(0.01);
            // Add for Three PPD stepping
            m_YScaleDivLinErrVsSymbol.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLinErrVsSymbol.FormatString = "{0:F2}";
            m_YScaleDivLinErrVsSymbol.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLinErrVsSymbol.FormattedValueSuffix = "%";
            m_YScaleDivLinErrVsSymbol.DisplayName = "Y Scale/Div";

            //Y Scale Reference Position Linear Error Settings
            m_YRefPositionLinErrVsSymbol.Key = "YRefPositionLinErrVsSymbol";
            m_YRefPositionLinErrVsSymbol.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLinErrVsSymbol.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLinErrVsSymbol.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            m_YRefPositionLinErrVsSymbol.DefaultValue = YRefPosition.Bottom;
            m_YRefPositionLinErrVsSymbol.Value = YRefPosition.Bottom;

            // Y autoscale for Linear Error settings
            m_YAutoScalingLinErrVsSymbol.Key = "YAutoScalingLinErrVsSymbol";
            m_YAutoScalingLinErrVsSymbol.DefaultValue = false;
            m_YAutoScalingLinErrVsSymbol.Value = false;

            //Add Step Provider to YRefValue ( After the dependent variable is created )
            m_YRefValueLinErrVsSymbol.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinErrVsSymbol);


            //Y Scale Reference Value Log Error Settings
            m_YRefValueLogErrVsSubcarr.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            m_YRefValueLogErrVsSubcarr.Key = "YRefValueLogErrVsSubcarr";
            // Unlike the linear reference, the log reference allows negative values down to -500.
            // The unit is part of the FormatString rather than a suffix, so 3.5 formats as 3.50dB.
            m_YRefValueLogErrVsSubcarr.MinValue = -500;
            m_YRefValueLogErrVsSubcarr.MaxValue = 500;
            m_YRefValueLogErrVsSubcarr.DefaultValue = 0;
            m_YRefValueLogErrVsSubcarr.Value = 0;
            m_YRefValueLogErrVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLogErrVsSubcarr.FormatString = "{0:F2}dB";
            m_YRefValueLogErrVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLogErrVsSubcarr.DisplayName = "Y Ref";

            //Y Scale Div Log Error Settings
            m_YScaleDivLogErrVsSubcarr.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            m_YScaleDivLogErrVsSubcarr.Key = "YScaleDivLogErrVsSubcarr";
            // The log scale/div range is 0.01 to 40 with a default of 10. The linear one is 0.01
            // to 50 with a default of 1.
            m_YScaleDivLogErrVsSubcarr.MinValue = .01;
            m_YScaleDivLogErrVsSubcarr.MaxValue = 40;
            m_YScaleDivLogErrVsSubcarr.DefaultValue = 10;
            m_YScaleDivLogErrVsSubcarr.Value = 10;
            m_YScaleDivLogErrVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            // Three PPD stepping
            m_YScaleDivLogErrVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogErrVsSubcarr.FormatString = "{0:F2}dB";
            m_YScaleDivLogErrVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLogErrVsSubcarr.DisplayName = "Y Scale/Div";

            //Y Ref Position Log Error Settings
            m_YRefPositionLogErrVsSubcarr.Key = "YRefPositionLogErrVsSubcarr";
            m_YRefPositionLogErrVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLogErrVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLogErrVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            // Log error references default to Top, while the linear error references of the same
            // windows default to Bottom.
            m_YRefPositionLogErrVsSubcarr.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogErrVsSubcarr.Value = YRefPosition.Top;

            // Y autoscale for Log Error settings
            m_YAutoScalingLogErrVsSubcarr.Key = "YAutoScalingLogErrVsSubcarr";
            m_YAutoScalingLogErrVsSubcarr.DefaultValue = false;
            m_YAutoScalingLogErrVsSubcarr.Value = false;

            //Add Step Provider to YRefValue ( After the dependent variable is created )
            m_YRefValueLogErrVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogErrVsSubcarr);


            //Y Scale Reference Value Log Error Settings
            m_YRefValueLogErrVsSymbol.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            // Symbol window counterpart of the subcarrier log settings. It has the same ranges and
            // defaults, with its own keys and WINDow2 headers.
            m_YRefValueLogErrVsSymbol.Key = "YRefValueLogErrVsSymbol";
            m_YRefValueLogErrVsSymbol.MinValue = -500;
            m_YRefValueLogErrVsSymbol.MaxValue = 500;
            m_YRefValueLogErrVsSymbol.DefaultValue = 0;
            m_YRefValueLogErrVsSymbol.Value = 0;
            m_YRefValueLogErrVsSymbol.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLogErrVsSymbol.FormatString = "{0:F2}dB";
            m_YRefValueLogErrVsSymbol.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLogErrVsSymbol.DisplayName = "Y Ref";

            //Y Scale Div Log Error Settings
            m_YScaleDivLogErrVsSymbol.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            m_YScaleDivLogErrVsSymbol.Key = "YScaleDivLogErrVsSymbol";
            m_YScaleDivLogErrVsSymbol.MinValue = .01;
            m_YScaleDivLogErrVsSymbol.MaxValue = 40;
            m_YScaleDivLogErrVsSymbol.DefaultValue = 10;
            m_YScaleDivLogErrVsSymbol.Value = 10;
            m_YScaleDivLogErrVsSymbol.RpgProvider = new ConstantStepProvider(0.01);
            // Three PPD stepping
            m_YScaleDivLogErrVsSymbol.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogErrVsSymbol.FormatString = "{0:F2}dB";
            m_YScaleDivLogErrVsSymbol.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLogErrVsSymbol.DisplayName = "Y Scale/Div";

            //Y Ref Position Log Error Settings
            m_YRefPositionLogErrVsSymbol.Key = "YRefPositionLogErrVsSymbol";
            m_YRefPositionLogErrVsSymbol.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLogErrVsSymbol.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLogErrVsSymbol.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            m_YRefPositionLogErrVsSymbol.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogErrVsSymbol.Value = YRefPosition.Top;

            // Y autoscale for Log Error settings
            m_YAutoScalingLogErrVsSymbol.Key = "YAutoScalingLogErrVsSymbol";
            m_YAutoScalingLogErrVsSymbol.DefaultValue = false;
            m_YAutoScalingLogErrVsSymbol.Value = false;

            //Add Step Provider to YRefValue ( After the dependent variable is created )
            m_YRefValueLogErrVsSymbol.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogErrVsSymbol);


            //Y Scale Reference Value Power vs Subcarrier Settings
            m_YRefValuePowerVsSubcarr.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            m_YRefValuePowerVsSubcarr.Key = "YRefValuePowerVsSubcarr";
            // The power reference range is -250 to 250, formatted with dBm, so 0 is shown as
            // 0.00dBm.
            m_YRefValuePowerVsSubcarr.MinValue = -250;
            m_YRefValuePowerVsSubcarr.MaxValue = 250;
            m_YRefValuePowerVsSubcarr.DefaultValue = 0;
            m_YRefValuePowerVsSubcarr.Value = 0;
            m_YRefValuePowerVsSubcarr.RpgProvider = new ConstantStepProvider(.01);
            m_YRefValuePowerVsSubcarr.FormatString = "{0:F2}dBm";
            m_YRefValuePowerVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValuePowerVsSubcarr.DisplayName = "Y Ref";

            //Y Scale Div Power vs Subcarrier Settings
            m_YScaleDivPowerVsSubcarr.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            m_YScaleDivPowerVsSubcarr.Key = "YScaleDivPowerVsSubcarr";
            // Power scale/div has the narrowest upper limit in this file: 0.1 to 20, default 10. A
            // value of 25 lies outside that range.
            m_YScaleDivPowerVsSubcarr.MinValue = 0.1;
            m_YScaleDivPowerVsSubcarr.MaxValue = 20;
            m_YScaleDivPowerVsSubcarr.DefaultValue = 10;
            m_YScaleDivPowerVsSubcarr.Value = 10;
            m_YScaleDivPowerVsSubcarr.RpgProvider = new ConstantStepProvider(.01);
            // Three PPD stepping
            m_YScaleDivPowerVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivPowerVsSubcarr.FormatString = "{0:F2}dB";
            m_YScaleDivPowerVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivPowerVsSubcarr.DisplayName = "Y Scale/Div";

            //Y Ref. Position
            m_YRefPositionPowerVsSubcarr.Key = "YRefPositionPowerVsSubcarr";
            m_YRefPositionPowerVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionPowerVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionPowerVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            m_YRefPositionPowerVsSubcarr.DefaultValue = YRefPosition.Top;
            m_YRefPositionPowerVsSubcarr.Value = YRefPosition.Top;

            // Y autoscale settings
            m_YAutoScalingPowerVsSubcarr.Key = "YAutoScalingPowerVsSubcarr";
            m_YAutoScalingPowerVsSubcarr.DefaultValue = false;
            m_YAutoScalingPowerVsSubcarr.Value = false;

            //Add Step Provider to YRefValue ( After the dependent variable is created )
            m_YRefValuePowerVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivPowerVsSubcarr);


            //Y Scale Reference Value Power vs Symbol Settings
            m_YRefValuePowerVsSymbol.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            // Symbol power mirrors subcarrier power exactly except for keys and the WINDow2
            // headers.
            m_YRefValuePowerVsSymbol.Key = "YRefValuePowerVsSymbol";
            m_YRefValuePowerVsSymbol.MinValue = -250;
            m_YRefValuePowerVsSymbol.MaxValue = 250;
            m_YRefValuePowerVsSymbol.DefaultValue = 0;
            m_YRefValuePowerVsSymbol.Value = 0;
            m_YRefValuePowerVsSymbol.RpgProvider = new ConstantStepProvider(.01);
            m_YRefValuePowerVsSymbol.FormatString = "{0:F2}dBm";
            m_YRefValuePowerVsSymbol.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValuePowerVsSymbol.DisplayName = "Y Ref";

            //Y Scale Div Power vs Symbol Settings
            m_YScaleDivPowerVsSymbol.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            m_YScaleDivPowerVsSymbol.Key = "YScaleDivPowerVsSymbol";
            m_YScaleDivPowerVsSymbol.MinValue = 0.1;
            m_YScaleDivPowerVsSymbol.MaxValue = 20;
            m_YScaleDivPowerVsSymbol.DefaultValue = 10;
            m_YScaleDivPowerVsSymbol.Value = 10;
            m_YScaleDivPowerVsSymbol.RpgProvider = new ConstantStepProvider(.01);
            // Three PPD stepping
            m_YScaleDivPowerVsSymbol.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivPowerVsSymbol.FormatString = "{0:F2}dB";
            m_YScaleDivPowerVsSymbol.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivPowerVsSymbol.DisplayName = "Y Scale/Div";

            //Y Ref. Position
            m_YRefPositionPowerVsSymbol.Key = "YRefPositionPowerVsSymbol";
            m_YRefPositionPowerVsSymbol.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionPowerVsSymbol.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionPowerVsSymbol.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            m_YRefPositionPowerVsSymbol.DefaultValue = YRefPosition.Top;
            m_YRefPositionPowerVsSymbol.Value = YRefPosition.Top;

            // Y autoscale settings
            m_YAutoScalingPowerVsSymbol.Key = "YAutoScalingPowerVsSymbol";
            m_YAutoScalingPowerVsSymbol.DefaultValue = false;
            m_YAutoScalingPowerVsSymbol.Value = false;

            //Add Step Provider to YRefValue ( After the dependent variable is created )
            m_YRefValuePowerVsSymbol.StepProvider = new ScaleDivStepProvider(m_YScaleDivPowerVsSymbol);


            //Y Scale Reference Value Absolute Flatness Settings
            m_YRefValueAbsFlatness.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            // Absolute flatness uses dB with a -250 to 250 range. Its scale/div defaults to 1
            // within 0.1 to 40.
            m_YRefValueAbsFlatness.Key = "YRefValueAbsoluteFlatness";
            m_YRefValueAbsFlatness.MinValue = -250;
            m_YRefValueAbsFlatness.MaxValue = 250;
            m_YRefValueAbsFlatness.DefaultValue = 0;
            m_YRefValueAbsFlatness.Value = 0;
            m_YRefValueAbsFlatness.RpgProvider = new ConstantStepProvider(.01);
            m_YRefValueAbsFlatness.FormatString = "{0:F2}dB";
            m_YRefValueAbsFlatness.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueAbsFlatness.DisplayName = "Y Ref";

            //Y Scale Div Absolute Flatness Settings
            m_YScaleDivAbsFlatness.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            m_YScaleDivAbsFlatness.Key = "YScaleDivAbsoluteFlatness";
            m_YScaleDivAbsFlatness.MinValue = 0.1;
            m_YScaleDivAbsFlatness.MaxValue = 40;
            m_YScaleDivAbsFlatness.DefaultValue = 1;
            m_YScaleDivAbsFlatness.Value = 1;
            m_YScaleDivAbsFlatness.RpgProvider = new ConstantStepProvider(.01);
            // Add for Three PPD stepping
            m_YScaleDivAbsFlatness.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivAbsFlatness.FormatString = "{0:F2}dB";
            m_YScaleDivAbsFlatness.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivAbsFlatness.DisplayName = "Y Scale/Div";

            //Y Ref Position
            m_YRefPositionAbsFlatness.Key = "YRefPositionAbsoluteFlatness";
            m_YRefPositionAbsFlatness.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionAbsFlatness.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionAbsFlatness.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            // Center is the default for both flatness windows. Their reference ranges are
            // symmetric around 0, so a reference of 0 sits mid-screen.
            m_YRefPositionAbsFlatness.DefaultValue = YRefPosition.Center;
            m_YRefPositionAbsFlatness.Value = YRefPosition.Center;

            // Y autoscale settings
            m_YAutoScalingAbsFlatness.Key = "YAutoScalingAbsoluteFlatness";
            m_YAutoScalingAbsFlatness.DefaultValue = false;
            m_YAutoScalingAbsFlatness.Value = false;

            //Add Step Provider to YRefValue ( After the dependent variable is created )
            m_YRefValueAbsFlatness.StepProvider = new ScaleDivStepProvider(m_YScaleDivAbsFlatness);


            //Y Scale Reference Value Differential Flatness Settings
            m_YRefValueDiffFlatness.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            m_YRefValueDiffFlatness.Key = "YRefValueDifferentialFlatness";
            // Differential flatness has the tightest reference range, -20 to 20. Its scale/div
            // allows 0.01 to 40 and defaults to 0.2, the smallest default in this file.
            m_YRefValueDiffFlatness.MinValue = -20;
            m_YRefValueDiffFlatness.MaxValue = 20;
            m_YRefValueDiffFlatness.DefaultValue = 0;
            m_YRefValueDiffFlatness.Value = 0;
            m_YRefValueDiffFlatness.RpgProvider = new ConstantStepProvider(.01);
            m_YRefValueDiffFlatness.FormatString = "{0:F2}dB";
            m_YRefValueDiffFlatness.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueDiffFlatness.DisplayName = "Y Ref";

            //Y Scale Div Differential Flatness Settings
            m_YScaleDivDiffFlatness.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            m_YScaleDivDiffFlatness.Key = "YScaleDivDifferentialFlatness";
            m_YScaleDivDiffFlatness.MinValue = .01;
            m_YScaleDivDiffFlatness.MaxValue = 40;
            m_YScaleDivDiffFlatness.DefaultValue = .2;
            m_YScaleDivDiffFlatness.Value = .2;
            m_YScaleDivDiffFlatness.RpgProvider = new ConstantStepProvider(.01);
            // Add for Three PPD stepping
            m_YScaleDivDiffFlatness.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivDiffFlatness.FormatString = "{0:F2}dB";
            m_YScaleDivDiffFlatness.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivDiffFlatness.DisplayName = "Y Scale/Div";

            //Y Ref Position
            m_YRefPositionDiffFlatness.Key = "YRefPositionDifferentialFlatness";
            m_YRefPositionDiffFlatness.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionDiffFlatness.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionDiffFlatness.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            m_YRefPositionDiffFlatness.DefaultValue = YRefPosition.Center;
            m_YRefPositionDiffFlatness.Value = YRefPosition.Center;

            // Y autoscale settings
            m_YAutoScalingDiffFlatness.Key = "YAutoScalingDifferentialFlatness";
            m_YAutoScalingDiffFlatness.DefaultValue = false;
            m_YAutoScalingDiffFlatness.Value = false;

            //Add Step Provider to YRefValue ( After the dependent variable is created )
            m_YRefValueDiffFlatness.StepProvider = new ScaleDivStepProvider(m_YScaleDivDiffFlatness);


            //Y Scale Reference Value Absolute Power vs Time(or Spectrum) Settings
            m_YRefValuePowerVsTimeArray.Key = "YRefValueAbsolutePowerVsTimeSpectrum";
            // DefaultValue is set on the array itself and then again on each element inside the
            // loop. Size must be set before the loop because the loop bound and the indexer depend
            // on it.
            m_YRefValuePowerVsTimeArray.DefaultValue = 0;
            m_YRefValuePowerVsTimeArray.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            // Size 2 gives element 0 and element 1. After the loop, element 0 becomes the time
            // setting and element 1 the spectrum setting.
            m_YRefValuePowerVsTimeArray.Size = 2;
            for (int i = 0; i < m_YRefValuePowerVsTimeArray.Size; i++)
            {
                var yRefValuePowVsTime = m_YRefValuePowerVsTimeArray[i];
                // Each element gets its own new AmplitudeUnitParameter set to DBM, so the two
                // elements do not share one unit object. Unlike the standalone parameters, no
                // RpgProvider is assigned to these elements.
                yRefValuePowVsTime.AmplitudeUnit = new AmplitudeUnitParameter();
                yRefValuePowVsTime.AmplitudeUnit.Value = AntennaAmplitudeUnit.DBM;
                yRefValuePowVsTime.MinValue = -250;
                yRefValuePowVsTime.MaxValue = 250;
                yRefValuePowVsTime.DefaultValue = 0;
                yRefValuePowVsTime.Value = 0;
                yRefValuePowVsTime.Accuracy = AccuracyFactory.Fixed(1);
                // These elements step with SixPPDStepProvider instead of a ScaleDivStepProvider.
                // Their accuracy and format use one decimal, so -12.34 is formatted as -12.3dBm.
                yRefValuePowVsTime.StepProvider = new SixPPDStepProvider();
                yRefValuePowVsTime.FormatString = "{0:F1}dBm";
                yRefValuePowVsTime.DisplayName = "Y Ref";
            }
            // The elements are pulled out into single fields and given their own keys after the
            // loop, overriding any key they had. SetScpis uses these fields, so index 0 maps to
            // WINDow and index 1 maps to WINDow2.
            m_YRefValuePowerVsTime = m_YRefValuePowerVsTimeArray[0];
            m_YRefValuePowerVsTime.Key = "YRefValueAbsolutePowerVsTime";
            m_YRefValuePowerVsSpectrum = m_YRefValuePowerVsTimeArray[1];
            m_YRefValuePowerVsSpectrum.Key= "YRefValueAbsolutePowerVsSpectrum";

            //Y Scale Div for Time or Spectrum
            m_YScaleDivPowerVsTimeArray.Key = "YScaleDivAbsolutePowerVsTimeSpectrum";
            m_YScaleDivPowerVsTimeArray.SaveRecallType = StateSaveRecallType.PreservedAcrossPreset;
            // Same two-element layout as the reference array: index 0 for time, index 1 for
            // spectrum.
            m_YScaleDivPowerVsTimeArray.Size = 2;
            for (int i = 0; i < m_YScaleDivPowerVsTimeArray.Size; i++)
            {
                var yScaleDivPowerVsTime = m_YScaleDivPowerVsTimeArray[i];
                // The time and spectrum scale/div range is 0.1 to 40 with a default of 10.
                // Stepping uses SixPPDStepProvider here as well.
                yScaleDivPowerVsTime.MinValue = 0.1;
                yScaleDivPowerVsTime.MaxValue = 40;
                yScaleDivPowerVsTime.DefaultValue = 10;
                yScaleDivPowerVsTime.Value = 10;
                yScaleDivPowerVsTime.Accuracy = AccuracyFactory.Fixed(2);
                yScaleDivPowerVsTime.StepProvider = new SixPPDStepProvider();
                yScaleDivPowerVsTime.FormatString = "{0:F1}dB";
                yScaleDivPowerVsTime.DisplayName = "Y Scale/Div";
            }
            // Element 0 serves the time window and element 1 the spectrum window, each with its
            // own key set here.
            m_YScaleDivPowerVsTime = m_YScaleDivPowerVsTimeArray[0];
            m_YScaleDivPowerVsTime.Key = "YScaleDivAbsolutePowerVsTime";
            m_YScaleDivPowerVsSpectrum = m_YScaleDivPowerVsTimeArray[1];
            m_YScaleDivPowerVsSpectrum.Key = "YScaleDivAbsolutePowerVsSpectum";

            //Y Ref Position
            m_YRefPositionPowerVsTimeArray.Key = "YRefPositionAbsolutePowerVsTimeSpectrum";
            m_YRefPositionPowerVsTimeArray.DefaultValue = YRefPosition.Top;
            // This array already holds the members from EasyCreateEnumParameterArray. Setting Size
            // to 2 fixes the element count the loop walks.
            m_YRefPositionPowerVsTimeArray.Size = 2;
            for (int i = 0; i < m_YRefPositionPowerVsTimeArray.Size; i++)
            {
                var yRefPositionPowerVsTime = m_YRefPositionPowerVsTimeArray[i];
                // The Members indexer looks up an existing member by its enum value and sets its
                // order. This gives the same Top, Center, Bottom sequence (0, 1, 2) that the
                // standalone position parameters receive through EnumMemberInfo.
                yRefPositionPowerVsTime.Members[YRefPosition.Top].Order = 0;
                yRefPositionPowerVsTime.Members[YRefPosition.Center].Order = 1;
                yRefPositionPowerVsTime.Members[YRefPosition.Bottom].Order = 2;
                yRefPositionPowerVsTime.DefaultValue = YRefPosition.Top;
                yRefPositionPowerVsTime.Value = YRefPosition.Top;
                yRefPositionPowerVsTime.DisplayName = "Ref Position";
            }
            // Both elements default to Top. The fields give the time and spectrum windows separate
            // keys and SCPI bindings.
            m_YRefPositionPowerVsTime = m_YRefPositionPowerVsTimeArray[0];
            m_YRefPositionPowerVsTime.Key = "YRefPositionAbsolutePowerVsTime";
            m_YRefPositionPowerVsSpectrum = m_YRefPositionPowerVsTimeArray[1];
            m_YRefPositionPowerVsSpectrum.Key = "YRefPositionAbsolutePowerVsSpectrum";

            //Y Autoscale for Time or Spectrum
            m_YAutoScalingPowerVsTimeArray.Key = "YAutoScalingAbsolutePowerVsTimeSpectrum";
            // Size is set before the per-element loop so that both elements exist when their
            // defaults are assigned.
            m_YAutoScalingPowerVsTimeArray.Size = 2;
            m_YAutoScalingPowerVsTimeArray.DefaultValue = false;
            // The loop bound comes from the reference position array. That array also has Size 2,
            // so both autoscale elements are reset to false.
            for (int i = 0; i < m_YRefPositionPowerVsTimeArray.Size; i++)
            {
                m_YAutoScalingPowerVsTimeArray[i].DefaultValue = false;
                m_YAutoScalingPowerVsTimeArray[i].Value = false;
            }
            // As with the other arrays, element 0 is bound to the time window and element 1 to the
            // spectrum window.
            m_YAutoScalingPowerVsTime = m_YAutoScalingPowerVsTimeArray[0];
            m_YAutoScalingPowerVsTime.Key = "YAutoScalingAbsolutePowerVsTime";
            m_YAutoScalingPowerVsSpectrum = m_YAutoScalingPowerVsTimeArray[1];
            m_YAutoScalingPowerVsSpectrum.Key = "YAutoScalingAbsolutePowerVsSpectrum";
        }
        #endregion //Initialize Objects

        /// <summary>
        /// Passes each parameter to the base class SetScpiCommand together with its command header.
        /// The headers share one pattern. VIEWn picks the view. WINDow and WINDow2 pick the first
        /// or second window, and Y or Y2 picks the axis. RLEVel, PDIVision, RPOSition and COUPle
        /// receive the reference value, scale/div, reference position and autoscale parameters. By
        /// SCPI convention, the bracketed [:SCALe] node may be left out.
        /// </summary>
        private void SetScpis()
        {
            // The scale type is bound on the Y axis node of each error window, next to that
            // window's log settings.
            SetScpiCommand(m_YScaleTypeErrVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow:TRACe:Y[:SCALe]:SPACing");
            SetScpiCommand(m_YScaleTypeErrVsSymbol, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:SPACing");

            // Linear error settings use Y2 headers and log error settings use Y headers. Each
            // window therefore exposes both sets of scale parameters at the same time.
            SetScpiCommand(m_YRefValueLinErrVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow:TRACe:Y2[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLinErrVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow:TRACe:Y2[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLinErrVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow:TRACe:Y2[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLinErrVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow:TRACe:Y2[:SCALe]:COUPle");

            // The symbol window mirrors the subcarrier window through WINDow2.
            SetScpiCommand(m_YRefValueLinErrVsSymbol, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y2[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLinErrVsSymbol, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y2[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLinErrVsSymbol, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y2[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLinErrVsSymbol, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y2[:SCALe]:COUPle");

            SetScpiCommand(m_YRefValueLogErrVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLogErrVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLogErrVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogErrVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow:TRACe:Y[:SCALe]:COUPle");

            SetScpiCommand(m_YRefValueLogErrVsSymbol, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLogErrVsSymbol, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLogErrVsSymbol, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogErrVsSymbol, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:COUPle");

            // The power windows use VIEW4, with subcarrier power on WINDow and symbol power on
            // WINDow2.
            SetScpiCommand(m_YRefValuePowerVsSubcarr, ":DISPlay:EVM:VIEW4:WINDow:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivPowerVsSubcarr, ":DISPlay:EVM:VIEW4:WINDow:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionPowerVsSubcarr, ":DISPlay:EVM:VIEW4:WINDow:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingPowerVsSubcarr, ":DISPlay:EVM:VIEW4:WINDow:TRACe:Y[:SCALe]:COUPle");

            SetScpiCommand(m_YRefValuePowerVsSymbol, ":DISPlay:EVM:VIEW4:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivPowerVsSymbol, ":DISPlay:EVM:VIEW4:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionPowerVsSymbol, ":DISPlay:EVM:VIEW4:WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingPowerVsSymbol, ":DISPlay:EVM:VIEW4:WINDow2:TRACe:Y[:SCALe]:COUPle");

            // The flatness windows use VIEW6, with absolute flatness on WINDow and differential
            // flatness on WINDow2.
            SetScpiCommand(m_YRefValueAbsFlatness, ":DISPlay:EVM:VIEW6:WINDow:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivAbsFlatness, ":DISPlay:EVM:VIEW6:WINDow:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionAbsFlatness, ":DISPlay:EVM:VIEW6:WINDow:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingAbsFlatness, ":DISPlay:EVM:VIEW6:WINDow:TRACe:Y[:SCALe]:COUPle");

            SetScpiCommand(m_YRefValueDiffFlatness, ":DISPlay:EVM:VIEW6:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivDiffFlatness, ":DISPlay:EVM:VIEW6:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionDiffFlatness, ":DISPlay:EVM:VIEW6:WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingDiffFlatness, ":DISPlay:EVM:VIEW6:WINDow2:TRACe:Y[:SCALe]:COUPle");

            // These fields hold the array elements taken in InitializeDataObjects. A value set
            // through these headers is therefore set on element 0 of each array.
            SetScpiCommand(m_YRefValuePowerVsTime, ":DISPlay:EVM:VIEW7:WINDow:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivPowerVsTime, ":DISPlay:EVM:VIEW7:WINDow:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionPowerVsTime, ":DISPlay:EVM:VIEW7:WINDow:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingPowerVsTime, ":DISPlay:EVM:VIEW7:WINDow:TRACe:Y[:SCALe]:COUPle");

            // These bind element 1 of each array to the second window of VIEW7.
            SetScpiCommand(m_YRefValuePowerVsSpectrum, ":DISPlay:EVM:VIEW7:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivPowerVsSpectrum, ":DISPlay:EVM:VIEW7:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionPowerVsSpectrum, ":DISPlay:EVM:VIEW7:WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingPowerVsSpectrum, ":DISPlay:EVM:VIEW7:WINDow2:TRACe:Y[:SCALe]:COUPle");
        }
    }
}
