/*
 * Builds the X-axis display settings for seven result plots of a WiMAX OFDMA modulation analysis
 * measurement. Each setting is a parameter object that is given a key, a range, a default and step
 * helpers, and is then bound to a SCPI command. The constructor stores the data dictionary first,
 * then InitializeDataObjects configures every parameter, and only after that SetScpis registers
 * the parameters with their command strings. Each plot has the same four parameters: a reference
 * value, a scale per division, a reference position and an auto-scaling flag. A span and two time
 * limits sit beside them, and several step and accuracy helpers are single field instances shared
 * by many parameters.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Linq;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// Derives from StateFactoryBase and passes its own name as a string to the base constructor.
    /// The only base member this class calls is SetScpiCommand, and every parameter is held in a
    /// private field.
    /// </summary>
    [DesignerCategory("")]
    public class XScaleParamsStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Holds the dictionary passed to the constructor. In this class it is read once, in
        /// InitializeDataObjects, to fetch the "PlatformDatabase" Hashtable that limits the span.
        /// </summary>
        private IDataDictionary m_Data;

        //FixedAccurary
        private FixedAccuracy m_FixedAccuracy1 = AccuracyFactory.Fixed(1);

        /// <summary>
        /// One instance is the RpgProvider for the reference and scale parameters of the six
        /// subcarrier, symbol and flatness plots. Any state it carries is therefore shared by those
        /// twelve parameters, so replacing or changing it affects all of them at once.
        /// </summary>
        private ConstantStepProvider m_ConstantStepProvider10 = new ConstantStepProvider(10);

        /// <summary>
        /// Shared StepProvider for the same twelve parameters and also for the PowerVsTime scale.
        /// The span creates its own instances instead of using this one.
        /// </summary>
        private SixPPDStepProvider m_SixPPDStepProvider = new SixPPDStepProvider();

        /// <summary>
        /// This block is the error-versus-subcarrier group. The five groups that follow repeat the
        /// same four kinds of parameter for the other subcarrier, symbol and flatness plots.
        /// </summary>
        private IDoubleParameter m_XRefValueErrVsSubcarr = new DoubleParameter();
        private IDoubleParameter m_XScaleDivErrVsSubcarr = new DoubleParameter();
        /// <summary>
        /// The false argument goes unchanged to the EnumParameter constructor. The members are
        /// added by hand in InitializeDataObjects, each with its SCPI spelling.
        /// </summary>
        private IEnumParameter m_XRefPositionErrVsSubcarr = new EnumParameter<XRefPositionIQ>(false);
        private IBooleanParameter m_XAutoScalingErrVsSubcarr = new BooleanParameter();

        /// <summary>
        /// Error-versus-symbol group. Its reference and scale get the "sym" suffix and a narrower
        /// scale range than the subcarrier groups.
        /// </summary>
        private IDoubleParameter m_XRefValueErrVsSymbol = new DoubleParameter();
        private IDoubleParameter m_XScaleDivErrVsSymbol = new DoubleParameter();
        private IEnumParameter m_XRefPositionErrVsSymbol = new EnumParameter<XRefPositionIQ>(false);
        private IBooleanParameter m_XAutoScalingErrVsSymbol = new BooleanParameter();

        /// <summary>
        /// Power-versus-subcarrier group, which uses the same ranges and defaults as the
        /// error-versus-subcarrier group.
        /// </summary>
        private IDoubleParameter m_XRefValuePowerVsSubcarr = new DoubleParameter();
        private IDoubleParameter m_XScaleDivPowerVsSubcarr = new DoubleParameter();
        private IEnumParameter m_XRefPositionPowerVsSubcarr = new EnumParameter<XRefPositionIQ>(false);
        private IBooleanParameter m_XAutoScalingPowerVsSubcarr = new BooleanParameter();

        /// <summary>
        /// Power-versus-symbol group, which uses the same ranges and defaults as the
        /// error-versus-symbol group.
        /// </summary>
        private IDoubleParameter m_XRefValuePowerVsSymbol = new DoubleParameter();
        private IDoubleParameter m_XScaleDivPowerVsSymbol = new DoubleParameter();
        private IEnumParameter m_XRefPositionPowerVsSymbol = new EnumParameter<XRefPositionIQ>(false);
        private IBooleanParameter m_XAutoScalingPowerVsSymbol = new BooleanParameter();

        /// <summary>
        /// Absolute and differential flatness groups. Both are indexed by subcarrier and take the
        /// subcarrier ranges.
        /// </summary>
        private IDoubleParameter m_XRefValueAbsFlatness = new DoubleParameter();
        private IDoubleParameter m_XScaleDivAbsFlatness = new DoubleParameter();
        private IEnumParameter m_XRefPositionAbsFlatness = new EnumParameter<XRefPositionIQ>(false);
        private IBooleanParameter m_XAutoScalingAbsFlatness = new BooleanParameter();

        private IDoubleParameter m_XRefValueDiffFlatness = new DoubleParameter();
        private IDoubleParameter m_XScaleDivDiffFlatness = new DoubleParameter();
        private IEnumParameter m_XRefPositionDiffFlatness = new EnumParameter<XRefPositionIQ>(false);
        private IBooleanParameter m_XAutoScalingDiffFlatness = new BooleanParameter();

        /// <summary>
        /// The PowerVsTime group uses time parameters, so its reference and scale are in seconds.
        /// Their ranges are independent of the subcarrier and symbol groups.
        /// </summary>
        private ITimeParameter m_XRefValuePowerVsTime = new TimeParameter();
        private ITimeParameter m_XScaleDivPowerVsTime = new TimeParameter();
        private IEnumParameter m_XRefPositionPowerVsTime = new EnumParameter<XRefPositionIQ>(false);
        private IBooleanParameter m_XAutoScalingPowerVsTime = new BooleanParameter();
        /// <summary>
        /// Span in hertz for the second window of the time view. Its upper limit is read from the
        /// platform database during initialization.
        /// </summary>
        private IFrequencyParameter m_Span = new FrequencyParameter();

        /// <summary>
        /// Lower and upper ends of the time axis. They receive only a key, a format and a save
        /// type, with no range, no default and no SCPI binding in this class.
        /// </summary>
        private ITimeParameter m_XMinimumPowerVsTime = new TimeParameter();
        private ITimeParameter m_XMaximumPowerVsTime = new TimeParameter();

        /// <summary>
        /// The order of steps matters. m_Data must be assigned before InitializeDataObjects runs,
        /// because that method reads the platform database from it, and every parameter is
        /// configured before SetScpis registers it.
        /// </summary>
        public XScaleParamsStateFactory(IDataDictionary data)
            : base("XScaleParamsStateFactory")
        {
            m_Data = data;
            InitializeDataObjects();
            SetScpis();
        }

        /// <summary>
        /// Configures every field in place, one plot at a time. Within the subcarrier and symbol
        /// groups the pattern differs only in key, scale range and default, unit suffix and default
        /// reference position.
        /// </summary>
        private void InitializeDataObjects()
        {
            //======Only show in SA======
            //XRef for ErrVsSubcarr
            m_XRefValueErrVsSubcarr.SaveRecallType = SaveRecallType.Setup;
            // Every key set in this method is distinct and ends with the plot name, so no two
            // plots share a stored value.
            m_XRefValueErrVsSubcarr.Key = "XRefValueErrVsSubcarr";
            // The reference range is -5000 to 5000, and the value starts at 0 both as default and
            // as current value.
            m_XRefValueErrVsSubcarr.MinValue = -5000;
            m_XRefValueErrVsSubcarr.MaxValue = 5000;
            m_XRefValueErrVsSubcarr.DefaultValue = 0;
            m_XRefValueErrVsSubcarr.Value = 0;
            m_XRefValueErrVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueErrVsSubcarr.StepProvider = m_SixPPDStepProvider;
            // "{0:F1}" shows one decimal place, so a reference of 0 prints as 0.0 and a scale of
            // 84 prints as 84.0, each followed by the suffix.
            m_XRefValueErrVsSubcarr.FormatString = "{0:F1}";
            // All twelve subcarrier and symbol reference and scale parameters use this single
            // shared FixedAccuracy instance, built with Fixed(1).
            m_XRefValueErrVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValueErrVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueErrVsSubcarr.DisplayName = "X Ref";
            //XScaleDiv for ErrVsSubcarr
            m_XScaleDivErrVsSubcarr.SaveRecallType = SaveRecallType.Setup;
            m_XScaleDivErrVsSubcarr.Key = "XScaleDivErrVsSubcarr";
            // The scale per division may run from 1 to 500 subcarriers, and starts at 84 as both
            // default and current value.
            m_XScaleDivErrVsSubcarr.MinValue = 1;
            m_XScaleDivErrVsSubcarr.MaxValue = 500;
            m_XScaleDivErrVsSubcarr.DefaultValue = 84;
            m_XScaleDivErrVsSubcarr.Value = 84;
            m_XScaleDivErrVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            // Two step helpers are used here: the shared constant provider drives the knob through
            // RpgProvider, and the shared SixPPDStepProvider drives StepProvider.
            m_XScaleDivErrVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivErrVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivErrVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivErrVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivErrVsSubcarr.DisplayName = "X Scale/Div";
            //XRefPosition for ErrVsSubcarr
            m_XRefPositionErrVsSubcarr.Key = "XRefPositionErrVsSubcarr";
            // Each member pairs the enum value with its name and a SCPI mnemonic whose capitals
            // give the short form, so CENT and CENTER both select Center. The numbers 0, 1 and 2
            // follow Left, Center, Right order.
            m_XRefPositionErrVsSubcarr.Members.Add(new EnumMemberInfo(XRefPositionIQ.Left, XRefPositionIQ.Left.ToString(), "LEFT", 0));
            m_XRefPositionErrVsSubcarr.Members.Add(new EnumMemberInfo(XRefPositionIQ.Center, XRefPositionIQ.Center.ToString(), "CENTer", 1));
            m_XRefPositionErrVsSubcarr.Members.Add(new EnumMemberInfo(XRefPositionIQ.Right, XRefPositionIQ.Right.ToString(), "RIGHt", 2));
            // Subcarrier-indexed plots start at Center, while the symbol and time plots below
            // start at Left.
            m_XRefPositionErrVsSubcarr.DefaultValue = XRefPositionIQ.Center;
            m_XRefPositionErrVsSubcarr.Value = XRefPositionIQ.Center;
            //XAutoScaling for ErrVsSubcarr
            m_XAutoScalingErrVsSubcarr.Key = "XAutoScalingErrVsSubcarr";
            // Auto-scaling starts enabled. Like the reference position, this flag is given no
            // SaveRecallType in this method.
            m_XAutoScalingErrVsSubcarr.DefaultValue = true;
            m_XAutoScalingErrVsSubcarr.Value = true;

            //XRef for ErrVsSymbol
            m_XRefValueErrVsSymbol.SaveRecallType = SaveRecallType.Setup;
            // The symbol reference copies the subcarrier reference setup except for its key and
            // its "sym" suffix.
            m_XRefValueErrVsSymbol.Key = "XRefValueErrVsSymbol";
            m_XRefValueErrVsSymbol.MinValue = -5000;
            m_XRefValueErrVsSymbol.MaxValue = 5000;
            m_XRefValueErrVsSymbol.DefaultValue = 0;
            m_XRefValueErrVsSymbol.Value = 0;
            m_XRefValueErrVsSymbol.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueErrVsSymbol.StepProvider = m_SixPPDStepProvider;
            m_XRefValueErrVsSymbol.FormatString = "{0:F1}";
            m_XRefValueErrVsSymbol.Accuracy = m_FixedAccuracy1;
            m_XRefValueErrVsSymbol.FormattedValueSuffix = "sym";
            m_XRefValueErrVsSymbol.DisplayName = "X Ref";
            //XScaleDiv for ErrVsSymbol
            m_XScaleDivErrVsSymbol.SaveRecallType = SaveRecallType.Setup;
            m_XScaleDivErrVsSymbol.Key = "XScaleDivErrVsSymbol";
            // The symbol scale range is 1 to 10 with a default of 2, far narrower than the 1 to
            // 500 used for the subcarrier plots.
            m_XScaleDivErrVsSymbol.MinValue = 1;
            m_XScaleDivErrVsSymbol.MaxValue = 10;
            m_XScaleDivErrVsSymbol.DefaultValue = 2;
            m_XScaleDivErrVsSymbol.Value = 0.1;
            m_XScaleDivErrVsSymbol.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivErrVsSymbol.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivErrVsSymbol.FormatString = "{0:F1}";
            m_XScaleDivErrVsSymbol.Accuracy = m_FixedAccuracy1;
            m_XScaleDivErrVsSymbol.FormattedValueSuffix = "sym";
            m_XScaleDivErrVsSymbol.DisplayName = "X Scale/Div";
            //XRefPosition for ErrVsSymbol
            m_XRefPositionErrVsSymbol.Key = "XRefPositionErrVsSymbol";
            // The same three members, with the same SCPI mnemonics and numbers, are added to every
            // position parameter in this method.
            m_XRefPositionErrVsSymbol.Members.Add(new EnumMemberInfo(XRefPositionIQ.Left, XRefPositionIQ.Left.ToString(), "LEFT", 0));
            m_XRefPositionErrVsSymbol.Members.Add(new EnumMemberInfo(XRefPositionIQ.Center, XRefPositionIQ.Center.ToString(), "CENTer", 1));
            m_XRefPositionErrVsSymbol.Members.Add(new EnumMemberInfo(XRefPositionIQ.Right, XRefPositionIQ.Right.ToString(), "RIGHt", 2));
            // Symbol-indexed plots place the reference at Left by default.
            m_XRefPositionErrVsSymbol.DefaultValue = XRefPositionIQ.Left;
            m_XRefPositionErrVsSymbol.Value = XRefPositionIQ.Left;
            //XAutoScaling for ErrVsSymbol
            m_XAutoScalingErrVsSymbol.Key = "XAutoScalingErrVsSymbol";
            m_XAutoScalingErrVsSymbol.DefaultValue = true;
            m_XAutoScalingErrVsSymbol.Value = true;


            //XRef for PowerVsSubcarr
            m_XRefValuePowerVsSubcarr.SaveRecallType = SaveRecallType.Setup;
            // Power versus subcarrier reuses the range, default, suffix and helpers of the
            // error-versus-subcarrier reference.
            m_XRefValuePowerVsSubcarr.Key = "XRefValuePowerVsSubcarr";
            m_XRefValuePowerVsSubcarr.MinValue = -5000;
            m_XRefValuePowerVsSubcarr.MaxValue = 5000;
            m_XRefValuePowerVsSubcarr.DefaultValue = 0;
            m_XRefValuePowerVsSubcarr.Value = 0;
            m_XRefValuePowerVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValuePowerVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XRefValuePowerVsSubcarr.FormatString = "{0:F1}";
            m_XRefValuePowerVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValuePowerVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValuePowerVsSubcarr.DisplayName = "X Ref";
            //XScaleDiv for PowerVsSubcarr
            m_XScaleDivPowerVsSubcarr.SaveRecallType = SaveRecallType.Setup;
            // Same scale setup as error versus subcarrier: 1 to 500, default 84, "subcarr" suffix.
            m_XScaleDivPowerVsSubcarr.Key = "XScaleDivPowerVsSubcarr";
            m_XScaleDivPowerVsSubcarr.MinValue = 1;
            m_XScaleDivPowerVsSubcarr.MaxValue = 500;
            m_XScaleDivPowerVsSubcarr.DefaultValue = 84;
            m_XScaleDivPowerVsSubcarr.Value = 84;
            m_XScaleDivPowerVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivPowerVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivPowerVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivPowerVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivPowerVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivPowerVsSubcarr.DisplayName = "X Scale/Div";
            //XRefPosition for PowerVsSubcarr
            m_XRefPositionPowerVsSubcarr.Key = "XRefPositionPowerVsSubcarr";
            m_XRefPositionPowerVsSubcarr.Members.Add(new EnumMemberInfo(XRefPositionIQ.Left, XRefPositionIQ.Left.ToString(), "LEFT", 0));
            m_XRefPositionPowerVsSubcarr.Members.Add(new EnumMemberInfo(XRefPositionIQ.Center, XRefPositionIQ.Center.ToString(), "CENTer", 1));
            m_XRefPositionPowerVsSubcarr.Members.Add(new EnumMemberInfo(XRefPositionIQ.Right, XRefPositionIQ.Right.ToString(), "RIGHt", 2));
            m_XRefPositionPowerVsSubcarr.DefaultValue = XRefPositionIQ.Center;
            m_XRefPositionPowerVsSubcarr.Value = XRefPositionIQ.Center;
            //XAutoScaling for PowerVsSubcarr
            m_XAutoScalingPowerVsSubcarr.Key = "XAutoScalingPowerVsSubcarr";
            m_XAutoScalingPowerVsSubcarr.DefaultValue = true;
            m_XAutoScalingPowerVsSubcarr.Value = true;

            //XRef for PowerVsSymbol
            m_XRefValuePowerVsSymbol.SaveRecallType = SaveRecallType.Setup;
            // Power versus symbol repeats the error-versus-symbol reference setup with its own
            // key.
            m_XRefValuePowerVsSymbol.Key = "XRefValuePowerVsSymbol";
            m_XRefValuePowerVsSymbol.MinValue = -5000;
            m_XRefValuePowerVsSymbol.MaxValue = 5000;
            m_XRefValuePowerVsSymbol.DefaultValue = 0;
            m_XRefValuePowerVsSymbol.Value = 0;
            m_XRefValuePowerVsSymbol.RpgProvider = m_ConstantStepProvider10;
            m_XRefValuePowerVsSymbol.StepProvider = m_SixPPDStepProvider;
            m_XRefValuePowerVsSymbol.FormatString = "{0:F1}";
            m_XRefValuePowerVsSymbol.Accuracy = m_FixedAccuracy1;
            m_XRefValuePowerVsSymbol.FormattedValueSuffix = "sym";
            m_XRefValuePowerVsSymbol.DisplayName = "X Ref";
            //XScaleDiv for PowerVsSymbol
            m_XScaleDivPowerVsSymbol.SaveRecallType = SaveRecallType.Setup;
            // Same scale setup as error versus symbol: 1 to 10, default 2, "sym" suffix.
            m_XScaleDivPowerVsSymbol.Key = "XScaleDivPowerVsSymbol";
            m_XScaleDivPowerVsSymbol.MinValue = 1;
            m_XScaleDivPowerVsSymbol.MaxValue = 10;
            m_XScaleDivPowerVsSymbol.DefaultValue = 2;
            m_XScaleDivPowerVsSymbol.Value = 0.1;
            m_XScaleDivPowerVsSymbol.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivPowerVsSymbol.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivPowerVsSymbol.FormatString = "{0:F1}";
            m_XScaleDivPowerVsSymbol.Accuracy = m_FixedAccuracy1;
            m_XScaleDivPowerVsSymbol.FormattedValueSuffix = "sym";
            m_XScaleDivPowerVsSymbol.DisplayName = "X Scale/Div";
            //XRefPosition for PowerVsSymbol
            m_XRefPositionPowerVsSymbol.Key = "XRefPositionPowerVsSymbol";
            m_XRefPositionPowerVsSymbol.Members.Add(new EnumMemberInfo(XRefPositionIQ.Left, XRefPositionIQ.Left.ToString(), "LEFT", 0));
            m_XRefPositionPowerVsSymbol.Members.Add(new EnumMemberInfo(XRefPositionIQ.Center, XRefPositionIQ.Center.ToString(), "CENTer", 1));
            m_XRefPositionPowerVsSymbol.Members.Add(new EnumMemberInfo(XRefPositionIQ.Right, XRefPositionIQ.Right.ToString(), "RIGHt", 2));
            m_XRefPositionPowerVsSymbol.DefaultValue = XRefPositionIQ.Left;
            m_XRefPositionPowerVsSymbol.Value = XRefPositionIQ.Left;
            //XAutoScaling for PowerVsSymbol
            m_XAutoScalingPowerVsSymbol.Key = "XAutoScalingPowerVsSymbol";
            m_XAutoScalingPowerVsSymbol.DefaultValue = true;
            m_XAutoScalingPowerVsSymbol.Value = true;


            //XRef for AbsFlatness
            m_XRefValueAbsFlatness.SaveRecallType = SaveRecallType.Setup;
            // Absolute flatness takes the subcarrier reference range and the "subcarr" suffix.
            m_XRefValueAbsFlatness.Key = "XRefValueAbsFlatness";
            m_XRefValueAbsFlatness.MinValue = -5000;
            m_XRefValueAbsFlatness.MaxValue = 5000;
            m_XRefValueAbsFlatness.DefaultValue = 0;
            m_XRefValueAbsFlatness.Value = 0;
            m_XRefValueAbsFlatness.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueAbsFlatness.StepProvider = m_SixPPDStepProvider;
            m_XRefValueAbsFlatness.FormatString = "{0:F1}";
            m_XRefValueAbsFlatness.Accuracy = m_FixedAccuracy1;
            m_XRefValueAbsFlatness.FormattedValueSuffix = "subcarr";
            m_XRefValueAbsFlatness.DisplayName = "X Ref";
            //XScaleDiv for AbsFlatness
            m_XScaleDivAbsFlatness.SaveRecallType = SaveRecallType.Setup;
            // Its scale matches the subcarrier plots: 1 to 500 with a default of 84.
            m_XScaleDivAbsFlatness.Key = "XScaleDivAbsFlatness";
            m_XScaleDivAbsFlatness.MinValue = 1;
            m_XScaleDivAbsFlatness.MaxValue = 500;
            m_XScaleDivAbsFlatness.DefaultValue = 84;
            m_XScaleDivAbsFlatness.Value = 84;
            m_XScaleDivAbsFlatness.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivAbsFlatness.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivAbsFlatness.FormatString = "{0:F1}";
            m_XScaleDivAbsFlatness.Accuracy = m_FixedAccuracy1;
            m_XScaleDivAbsFlatness.FormattedValueSuffix = "subcarr";
            m_XScaleDivAbsFlatness.DisplayName = "X Scale/Div";

            //XRefPosition for AbsFlatness
            m_XRefPositionAbsFlatness.Key = "XRefPositionAbsFlatness";
            m_XRefPositionAbsFlatness.Members.Add(new EnumMemberInfo(XRefPositionIQ.Left, XRefPositionIQ.Left.ToString(), "LEFT", 0));
            m_XRefPositionAbsFlatness.Members.Add(new EnumMemberInfo(XRefPositionIQ.Center, XRefPositionIQ.Center.ToString(), "CENTer", 1));
            m_XRefPositionAbsFlatness.Members.Add(new EnumMemberInfo(XRefPositionIQ.Right, XRefPositionIQ.Right.ToString(), "RIGHt", 2));
            m_XRefPositionAbsFlatness.DefaultValue = XRefPositionIQ.Center;
            m_XRefPositionAbsFlatness.Value = XRefPositionIQ.Center;
            //XAutoScaling for AbsFlatness
            m_XAutoScalingAbsFlatness.Key = "XAutoScalingAbsFlatness";
            m_XAutoScalingAbsFlatness.DefaultValue = true;
            m_XAutoScalingAbsFlatness.Value = true;

            //XRef for DiffFlatness
            m_XRefValueDiffFlatness.SaveRecallType = SaveRecallType.Setup;
            // Differential flatness matches absolute flatness in every setting except its keys.
            m_XRefValueDiffFlatness.Key = "XRefValueDiffFlatness";
            m_XRefValueDiffFlatness.MinValue = -5000;
            m_XRefValueDiffFlatness.MaxValue = 5000;
            m_XRefValueDiffFlatness.DefaultValue = 0;
            m_XRefValueDiffFlatness.Value = 0;
            m_XRefValueDiffFlatness.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueDiffFlatness.StepProvider = m_SixPPDStepProvider;
            m_XRefValueDiffFlatness.FormatString = "{0:F1}";
            m_XRefValueDiffFlatness.Accuracy = m_FixedAccuracy1;
            m_XRefValueDiffFlatness.FormattedValueSuffix = "subcarr";
            m_XRefValueDiffFlatness.DisplayName = "X Ref";
            //XScaleDiv for DiffFlatness
            m_XScaleDivDiffFlatness.SaveRecallType = SaveRecallType.Setup;
            // The differential flatness scale has the same 1 to 500 range and 84 default.
            m_XScaleDivDiffFlatness.Key = "XScaleDivDiffFlatness";
            m_XScaleDivDiffFlatness.MinValue = 1;
            m_XScaleDivDiffFlatness.MaxValue = 500;
            m_XScaleDivDiffFlatness.DefaultValue = 84;
            m_XScaleDivDiffFlatness.Value = 84;
            m_XScaleDivDiffFlatness.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivDiffFlatness.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivDiffFlatness.FormatString = "{0:F1}";
            m_XScaleDivDiffFlatness.Accuracy = m_FixedAccuracy1;
            m_XScaleDivDiffFlatness.FormattedValueSuffix = "subcarr";
            m_XScaleDivDiffFlatness.DisplayName = "X Scale/Div";
            //XRefPosition for DiffFlatness
            m_XRefPositionDiffFlatness.Key = "XRefPositionDiffFlatness";
            m_XRefPositionDiffFlatness.Members.Add(new EnumMemberInfo(XRefPositionIQ.Left, XRefPositionIQ.Left.ToString(), "LEFT", 0));
            m_XRefPositionDiffFlatness.Members.Add(new EnumMemberInfo(XRefPositionIQ.Center, XRefPositionIQ.Center.ToString(), "CENTer", 1));
            m_XRefPositionDiffFlatness.Members.Add(new EnumMemberInfo(XRefPositionIQ.Right, XRefPositionIQ.Right.ToString(), "RIGHt", 2));
            m_XRefPositionDiffFlatness.DefaultValue = XRefPositionIQ.Center;
            m_XRefPositionDiffFlatness.Value = XRefPositionIQ.Center;
            //XAutoScaling for DiffFlatness
            m_XAutoScalingDiffFlatness.Key = "XAutoScalingDiffFlatness";
            // All seven auto-scaling flags start true.
            m_XAutoScalingDiffFlatness.DefaultValue = true;
            m_XAutoScalingDiffFlatness.Value = true;

            //XRef for PowerVsTime
            m_XRefValuePowerVsTime.Key = "XRefValuePowerVsTime";
            m_XRefValuePowerVsTime.MinValue = -20;
            m_XRefValuePowerVsTime.MaxValue = 20;
            m_XRefValuePowerVsTime.DefaultValue = 0;
            m_XRefValuePowerVsTime.Value = 0;
            // This step helper is a separate ConstantStepProvider built with 0.0002, created only
            // for this parameter rather than taken from the shared field.
            m_XRefValuePowerVsTime.StepProvider = new ConstantStepProvider(0.0002);
            m_XRefValuePowerVsTime.SaveRecallType = SaveRecallType.Setup;
            // For time parameters the unit "s" is written into the format string itself instead of
            // FormattedValueSuffix. Each also gets its own new Fixed(11) accuracy instead of the
            // shared Fixed(1) instance.
            m_XRefValuePowerVsTime.FormatString = "{0:A4}s";
            m_XRefValuePowerVsTime.Accuracy = AccuracyFactory.Fixed(11);
            m_XRefValuePowerVsTime.DisplayName = "X Ref";
            //XScaleDiv for PowerVsTime
            m_XScaleDivPowerVsTime.Key = "XScaleDivPowerVsTime";
            // The scale per division ranges from 1 ns to 1 s and starts at 84 µs (84.0E-6 s).
            m_XScaleDivPowerVsTime.MinValue = 1E-9;
            m_XScaleDivPowerVsTime.MaxValue = 1;
            m_XScaleDivPowerVsTime.DefaultValue = 84.0E-6;
            m_XScaleDivPowerVsTime.Value = 84.0E-6;
            // Unlike the time reference, the time scale steps with the shared SixPPDStepProvider,
            // and it has no RpgProvider.
            m_XScaleDivPowerVsTime.StepProvider = m_SixPPDStepProvider;

			m_XScaleDivPowerVsTime.SaveRecallType = SaveRecallType.Setup;
            m_XScaleDivPowerVsTime.FormatString = "{0:A4}s";
            m_XScaleDivPowerVsTime.Accuracy = AccuracyFactory.Fixed(11);
            m_XScaleDivPowerVsTime.DisplayName = "X Scale/Div";
            //XRefPosition for PowerVsTime
            m_XRefPositionPowerVsTime.Key = "XRefPositionPowerVsTime";
            // The time plot gets the same three position members as the other plots.
            m_XRefPositionPowerVsTime.Members.Add(new EnumMemberInfo(XRefPositionIQ.Left, XRefPositionIQ.Left.ToString(), "LEFT", 0));
            m_XRefPositionPowerVsTime.Members.Add(new EnumMemberInfo(XRefPositionIQ.Center, XRefPositionIQ.Center.ToString(), "CENTer", 1));
            m_XRefPositionPowerVsTime.Members.Add(new EnumMemberInfo(XRefPositionIQ.Right, XRefPositionIQ.Right.ToString(), "RIGHt", 2));
            // The time plot reference position defaults to Left, as the symbol plots do.
            m_XRefPositionPowerVsTime.DefaultValue = XRefPositionIQ.Left;
            m_XRefPositionPowerVsTime.Value = XRefPositionIQ.Left;
            //XAutoScaling for PowerVsTime
            m_XAutoScalingPowerVsTime.Key = "XAutoScalingPowerVsTime";
            m_XAutoScalingPowerVsTime.DefaultValue = true;
            m_XAutoScalingPowerVsTime.Value = true;

            // The platform database Hashtable is fetched with SafeGet and passed straight to
            // InfoBwUtils.GetMaxInfoBW; its contents are not examined here.
            Hashtable table = m_Data.SafeGet<Hashtable>("PlatformDatabase");
            //Span for PowerVsTime
            m_Span.Key = "Span";
            // The span minimum is 10 Hz, and the span starts at 10 MHz.
            m_Span.MinValue = 10;
            // The upper limit is the smaller of the platform bandwidth and 40e6. If GetMaxInfoBW
            // returns 25e6 the maximum is 25 MHz; if it returns 160e6 the maximum is capped at 40
            // MHz.
            m_Span.MaxValue = Math.Min(InfoBwUtils.GetMaxInfoBW(table, true, false), 40e6);
            m_Span.DefaultValue = 10e6;
            m_Span.Value = 10e6;
            // The span is the only parameter here built with Fixed(0). It sets no SaveRecallType
            // or format string.
            m_Span.Accuracy = AccuracyFactory.Fixed(0);
			// The span creates two fresh SixPPDStepProvider instances, one for stepping and one
			// for the knob, so it shares no step state with the scale parameters.
			m_Span.StepProvider = new SixPPDStepProvider();
			m_Span.RpgProvider = new SixPPDStepProvider();

            // Both time limits use SaveRecallType.None and an "A3" format, which is shorter than
            // the "A4" used by the time reference and scale.
            m_XMinimumPowerVsTime.Key = "XMinimumPowerVsTime";
            m_XMinimumPowerVsTime.FormatString = "{0:A3}s";
            m_XMinimumPowerVsTime.SaveRecallType = SaveRecallType.None;

            // Configured exactly like the minimum apart from its key.
            m_XMaximumPowerVsTime.Key = "XMaximumPowerVsTime";
            m_XMaximumPowerVsTime.FormatString = "{0:A3}s";
            m_XMaximumPowerVsTime.SaveRecallType = SaveRecallType.None;
        }
        /// <summary>
        /// Sets the SCPI commands for all IDataObjects.
        /// </summary>
        private void SetScpis()
        {
            //for PowerVsTime
            SetScpiCommand(m_Span, ":DISPlay:EVM:VIEW7:WINDow2:FREQuency:SPAN");

            //for ErrVsSubcarr
            SetScpiCommand(m_XRefValueErrVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow:TRACe:X[:SCALe]:RLEVel");
            // VIEW3 holds the error plots: the first window is error versus subcarrier and WINDow2
            // is error versus symbol. In each group the reference maps to RLEVel, the scale to
            // PDIVision, the position to RPOSition and auto-scaling to COUPle. The bracketed
            // [:SCALe] is an optional SCPI node, so commands may include or omit it.
            SetScpiCommand(m_XScaleDivErrVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionErrVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingErrVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow:TRACe:X[:SCALe]:COUPle");

            //for ErrVsSymbol
            SetScpiCommand(m_XRefValueErrVsSymbol, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:RLEVel");
            // The second window of the same view carries the symbol-indexed error plot, with the
            // same four command leaves.
            SetScpiCommand(m_XScaleDivErrVsSymbol, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionErrVsSymbol, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingErrVsSymbol, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:COUPle");

            //for PowerVsSubcarr
            SetScpiCommand(m_XRefValuePowerVsSubcarr, ":DISPlay:EVM:VIEW4:WINDow:TRACe:X[:SCALe]:RLEVel");
            // VIEW4 holds the power plots, with the same window layout as VIEW3: subcarrier in the
            // first window and symbol in WINDow2.
            SetScpiCommand(m_XScaleDivPowerVsSubcarr, ":DISPlay:EVM:VIEW4:WINDow:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionPowerVsSubcarr, ":DISPlay:EVM:VIEW4:WINDow:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingPowerVsSubcarr, ":DISPlay:EVM:VIEW4:WINDow:TRACe:X[:SCALe]:COUPle");

            //for PowerVsSymbol
            SetScpiCommand(m_XRefValuePowerVsSymbol, ":DISPlay:EVM:VIEW4:WINDow2:TRACe:X[:SCALe]:RLEVel");
            // Power versus symbol uses WINDow2 of VIEW4.
            SetScpiCommand(m_XScaleDivPowerVsSymbol, ":DISPlay:EVM:VIEW4:WINDow2:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionPowerVsSymbol, ":DISPlay:EVM:VIEW4:WINDow2:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingPowerVsSymbol, ":DISPlay:EVM:VIEW4:WINDow2:TRACe:X[:SCALe]:COUPle");

            //for AbsFlatness
            SetScpiCommand(m_XRefValueAbsFlatness, ":DISPlay:EVM:VIEW6:WINDow:TRACe:X[:SCALe]:RLEVel");
            // VIEW6 holds absolute flatness in its first window and differential flatness in
            // WINDow2.
            SetScpiCommand(m_XScaleDivAbsFlatness, ":DISPlay:EVM:VIEW6:WINDow:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionAbsFlatness, ":DISPlay:EVM:VIEW6:WINDow:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingAbsFlatness, ":DISPlay:EVM:VIEW6:WINDow:TRACe:X[:SCALe]:COUPle");

            //for DiffFlatness
            SetScpiCommand(m_XRefValueDiffFlatness, ":DISPlay:EVM:VIEW6:WINDow2:TRACe:X[:SCALe]:RLEVel");
            // Differential flatness maps its four parameters under WINDow2 of VIEW6.
            SetScpiCommand(m_XScaleDivDiffFlatness, ":DISPlay:EVM:VIEW6:WINDow2:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionDiffFlatness, ":DISPlay:EVM:VIEW6:WINDow2:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingDiffFlatness, ":DISPlay:EVM:VIEW6:WINDow2:TRACe:X[:SCALe]:COUPle");

            //for PowerVsTime
            SetScpiCommand(m_XRefValuePowerVsTime, ":DISPlay:EVM:VIEW7:WINDow:TRACe:X[:SCALe]:RLEVel");
            // The first window of VIEW7 holds the power-versus-time axis. The span was bound
            // earlier to WINDow2 of the same view.
            SetScpiCommand(m_XScaleDivPowerVsTime, ":DISPlay:EVM:VIEW7:WINDow:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionPowerVsTime, ":DISPlay:EVM:VIEW7:WINDow:TRACe:X[:SCALe]:RPOSition");
            // In every group COUPle is bound to the boolean auto-scaling flag, so the auto-scaling
            // state is read and set through that node.
            SetScpiCommand(m_XAutoScalingPowerVsTime, ":DISPlay:EVM:VIEW7:WINDow:TRACe:X[:SCALe]:COUPle");
        }

    }
}
