/*
 * Builds the x-axis settings for several EVM display windows and binds each one to a SCPI command
 * path. The constructor runs InitializeDataObjects first, which gives every parameter its key,
 * limits, default, step behavior, formatting and save/recall class. It then runs SetScpis, which
 * registers the command strings through the base class. Each plot group (MERVsFreq, MERVsSubcarr,
 * AmpVsSubcarr, PhaseVsSubcarr, GDVsSubcarr, AmpVsTime, AmpVsDistance) has its own reference value
 * and scale-per-division parameters. Two enum parameters pick which x-axis variant VIEW2 and VIEW4
 * show. One accuracy object and two step providers are shared by many parameters.
 */
using System.Drawing.Design;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl;

namespace BriroDor.Measurements.CMMBEvmMeasurement
{
    /// <summary>
    /// An empty DesignerCategory makes Visual Studio open this class in the code editor rather than
    /// in a component designer.
    /// </summary>
    [DesignerCategory("")]
    public class XScaleParamsStateFactory : StateFactoryBase
    {
        IDataDictionary m_Data;

        #region Data Members
        /// <summary>
        /// A single instance serves as RpgProvider for all eight subcarrier reference and scale
        /// parameters, so changing its step of 10 changes all eight at once.
        /// </summary>
        ConstantStepProvider m_ConstantStepProvider10 = new ConstantStepProvider(10);
        /// <summary>
        /// Shared as StepProvider by the same eight subcarrier parameters that use the constant-10
        /// RPG provider.
        /// </summary>
        SixPPDStepProvider m_SixPPDStepProvider = new SixPPDStepProvider();
        /// <summary>
        /// Shared by twelve parameters: the MERVsFreq pair, the eight subcarrier parameters and the
        /// AmpVsDistance pair. The two AmpVsTime parameters each get their own Fixed(8) instead.
        /// </summary>
        FixedAccuracy m_FixedAccuracy1 = AccuracyFactory.Fixed(1);

        /// <summary>
        /// Selects between Carrier and Freq for the VIEW2 window 1 x axis, and so whether the
        /// MERVsSubcarr or MERVsFreq reference and scale apply there.
        /// </summary>
        IEnumParameter m_XScaleType = new EnumParameter<XScaleType>(false, null);
        /// <summary>
        /// Selects between Time and Distance for the VIEW4 window 1 x axis, and so whether the
        /// AmpVsTime or AmpVsDistance reference and scale apply there.
        /// </summary>
        IEnumParameter m_XScaleTypeForCirView = new EnumParameter<XScaleTypeForCIR>(false, null);    
 
        //MERVsFreq
        IFrequencyParameter m_XRefValueMERVsFreq = new FrequencyParameter();
        /// <summary>
        /// The MERVsFreq pair works in hertz and has no position or auto-scaling parameter of its
        /// own. The VIEW2 RPOSition and COUPle commands are bound to the MERVsSubcarr parameters.
        /// </summary>
        IFrequencyParameter m_XScaleDivMERVsFreq = new FrequencyParameter();                

        //MERVsSubcarr
        IDoubleParameter m_XRefValueMERVsSubcarr = new DoubleParameter();
        /// <summary>
        /// Scale per division in subcarriers, limited to 1..500.
        /// </summary>
        IDoubleParameter m_XScaleDivMERVsSubcarr = new DoubleParameter();
        /// <summary>
        /// Left, Center or Right anchoring of the reference value; starts at Center.
        /// </summary>
        IEnumParameter m_XRefPositionMERVsSubcarr = new EnumParameter<XRefPosition>(false, null);
        /// <summary>
        /// Auto-scaling flag for the MERVsSubcarr axis; starts true and is saved under the Profile
        /// class.
        /// </summary>
        IBooleanParameter m_XAutoScalingMERVsSubcarr = new BooleanParameter();

        //AmpVsSubcarr
        IDoubleParameter m_XRefValueAmpVsSubcarr = new DoubleParameter();
        /// <summary>
        /// Like the other subcarrier groups, this group is registered under VIEW3 window 1 and also
        /// aliased under VIEW5 window 1.
        /// </summary>
        IDoubleParameter m_XScaleDivAmpVsSubcarr = new DoubleParameter();
        IEnumParameter m_XRefPositionAmpVsSubcarr = new EnumParameter<XRefPosition>(false, null);
        IBooleanParameter m_XAutoScalingAmpVsSubcarr = new BooleanParameter();

        //PhaseVsSubcarr
        IDoubleParameter m_XRefValuePhaseVsSubcarr = new DoubleParameter();
        /// <summary>
        /// The phase group is bound to VIEW3 window 2.
        /// </summary>
        IDoubleParameter m_XScaleDivPhaseVsSubcarr = new DoubleParameter();
        IEnumParameter m_XRefPositionPhaseVsSubcarr = new EnumParameter<XRefPosition>(false, null);
        IBooleanParameter m_XAutoScalingPhaseVsSubcarr = new BooleanParameter();

        //GDVsSubcarr
        IDoubleParameter m_XRefValueGDVsSubcarr = new DoubleParameter();
        /// <summary>
        /// The GD group is bound to VIEW3 window 3.
        /// </summary>
        IDoubleParameter m_XScaleDivGDVsSubcarr = new DoubleParameter();
        IEnumParameter m_XRefPositionGDVsSubcarr = new EnumParameter<XRefPosition>(false, null);
        IBooleanParameter m_XAutoScalingGDVsSubcarr = new BooleanParameter();

        //AmpVsTime
        ITimeParameter m_XRefValueAmpVsTime = new TimeParameter();
        /// <summary>
        /// Time group in seconds for VIEW4 window 1. Its position and auto-scaling parameters also
        /// act while the window shows distance.
        /// </summary>
        ITimeParameter m_XScaleDivAmpVsTime = new TimeParameter();
        IEnumParameter m_XRefPositionAmpVsTime = new EnumParameter<XRefPosition>(false, null);
        IBooleanParameter m_XAutoScalingAmpVsTime = new BooleanParameter();

        //AmpVsDistance
        IDoubleParameter m_XRefValueAmpVsDistance = new DoubleParameter();
        /// <summary>
        /// The distance pair has no position or auto-scaling parameter of its own and relies on the
        /// AmpVsTime ones bound to the same window.
        /// </summary>
        IDoubleParameter m_XScaleDivAmpVsDistance = new DoubleParameter();

        IFrequencyParameter m_Span = new FrequencyParameter();
        #endregion

        //***********************************************************************************

        public XScaleParamsStateFactory(IDataDictionary data)
            : base("XScaleParamsStateFactory")
        {
            // The dictionary is stored before any parameter is built.
            m_Data = data;
            // Must run before SetScpis so each parameter already carries its key, limits and enum
            // members when it is registered.
            InitializeDataObjects();
            SetScpis();
        }

        /// <summary>
        /// Configures every parameter object created in the field initializers. Each numeric
        /// parameter gets its limits before its default, and Value is then set from DefaultValue,
        /// so a fresh factory starts at the defaults.
        /// </summary>
        void InitializeDataObjects()
        {
            #region Global members
            // The key names the parameter. Each group below uses a distinct key built from the
            // field name.
            m_XScaleType.Key = "XScaleType";
            // The arguments are the enum value, display text, mnemonic in SCPI casing (upper-case
            // letters form the short form, e.g. CARR) and index 0. The two trailing flags are the
            // same for every member in this class.
            m_XScaleType.Members.Add(new EnumMemberInfo(XScaleType.Carrier, "Carrier", "CARRier", 0, true, true));
            m_XScaleType.Members.Add(new EnumMemberInfo(XScaleType.Freq, "Freq", "FREQuency", 1, true, true));
            // DefaultValue is assigned before Value so the starting value matches the default,
            // here Carrier.
            m_XScaleType.DefaultValue = XScaleType.Carrier;
            m_XScaleType.Value = XScaleType.Carrier;

            m_XScaleTypeForCirView.Key = "XScaleTypeForCirView";
            // Time takes index 0 and Distance index 1, in the same order as the Carrier/Freq pair
            // above.
            m_XScaleTypeForCirView.Members.Add(new EnumMemberInfo(XScaleTypeForCIR.Time, "Time", "TIME", 0, true, true));
            m_XScaleTypeForCirView.Members.Add(new EnumMemberInfo(XScaleTypeForCIR.Distance, "Distance", "DISTance", 1, true, true));
            m_XScaleTypeForCirView.DefaultValue = XScaleTypeForCIR.Time;
            m_XScaleTypeForCirView.Value = XScaleTypeForCIR.Time;
            #endregion

            #region MER Vs Freq Members            
            // Numeric reference and scale values use the Frontpanel save/recall class. The
            // auto-scaling flags use Profile, and the enum parameters are left with whatever class
            // they start with.
            m_XRefValueMERVsFreq.SaveRecallType = SaveRecallType.Frontpanel;
            m_XRefValueMERVsFreq.Key = "XRefValueMERVsFreq";
            // Reference frequency limited to 0..3e9 Hz. The default of 6.34e8 lies inside that
            // range.
            m_XRefValueMERVsFreq.MinValue = 0;
            m_XRefValueMERVsFreq.MaxValue = 3e9;
            m_XRefValueMERVsFreq.DefaultValue = 6.34e8;
            m_XRefValueMERVsFreq.Value = m_XRefValueMERVsFreq.DefaultValue;
            // The RPG provider steps by 10000 Hz, while the StepProvider steps by 1000000 Hz, so
            // the two step paths move the value by different amounts.
            m_XRefValueMERVsFreq.RpgProvider = new ConstantStepProvider(10000);
            m_XRefValueMERVsFreq.StepProvider = new ConstantStepProvider(1000000);
            // A Hz unit follows the A7-formatted number in the display text.
            m_XRefValueMERVsFreq.FormatString = "{0:A7} Hz";
            m_XRefValueMERVsFreq.Accuracy = m_FixedAccuracy1;
            m_XRefValueMERVsFreq.DisplayName = "X Ref";

            m_XScaleDivMERVsFreq.SaveRecallType = SaveRecallType.Frontpanel;
            m_XScaleDivMERVsFreq.Key = "XScaleDivMERVsFreq";
            // The scale is at least 1 Hz per division and at most 5e8. The default is 1000000 Hz
            // per division.
            m_XScaleDivMERVsFreq.MinValue = 1;
            m_XScaleDivMERVsFreq.MaxValue = 5e8;
            m_XScaleDivMERVsFreq.DefaultValue = 1000000;
            m_XScaleDivMERVsFreq.Value = m_XScaleDivMERVsFreq.DefaultValue;
            // Each ThreePPD-based parameter gets fresh provider instances for both RPG and Step,
            // unlike the shared constant-10 and SixPPD providers.
            m_XScaleDivMERVsFreq.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivMERVsFreq.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivMERVsFreq.FormatString = "{0:A7} Hz";            
            m_XScaleDivMERVsFreq.Accuracy = m_FixedAccuracy1;
            m_XScaleDivMERVsFreq.DisplayName = "X Scale/Div";
            #endregion

            #region MER Vs Subcarr Members
            m_XRefValueMERVsSubcarr.SaveRecallType = SaveRecallType.Frontpanel;
            m_XRefValueMERVsSubcarr.Key = "XRefValueMERVsSubcarr";            
            // Subcarrier reference limited to -5000..5000, starting at 0. The same limits are
            // repeated for the Amp, Phase and GD groups.
            m_XRefValueMERVsSubcarr.MinValue = -5000;
            m_XRefValueMERVsSubcarr.MaxValue = 5000;
            m_XRefValueMERVsSubcarr.DefaultValue = 0;
            m_XRefValueMERVsSubcarr.Value = m_XRefValueMERVsSubcarr.DefaultValue;
            m_XRefValueMERVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueMERVsSubcarr.StepProvider = m_SixPPDStepProvider;
            // F1 shows one decimal place, and FormattedValueSuffix adds "subcarr". For example, a
            // scale of 307.6 is displayed as 307.6 followed by that suffix.
            m_XRefValueMERVsSubcarr.FormatString = "{0:F1}";
            m_XRefValueMERVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValueMERVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueMERVsSubcarr.DisplayName = "X Ref";

            m_XScaleDivMERVsSubcarr.SaveRecallType = SaveRecallType.Frontpanel;
            m_XScaleDivMERVsSubcarr.Key = "XScaleDivMERVsSubcarr";
            m_XScaleDivMERVsSubcarr.MinValue = 1;
            m_XScaleDivMERVsSubcarr.MaxValue = 500;
            // The default of 307.6 lies inside the 1..500 range.
            m_XScaleDivMERVsSubcarr.DefaultValue = 307.6;
            m_XScaleDivMERVsSubcarr.Value = m_XScaleDivMERVsSubcarr.DefaultValue;
            m_XScaleDivMERVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivMERVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivMERVsSubcarr.FormatString = "{0:F1}";            
            m_XScaleDivMERVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivMERVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivMERVsSubcarr.DisplayName = "X Scale/Div";

            m_XRefPositionMERVsSubcarr.Key = "XRefPositionMERVsSubcarr";
            // Display text comes from the enum's own ToString, and the indexes run 0..2 in Left,
            // Center, Right order. The same three members are added to every XRefPosition
            // parameter in this class.
            m_XRefPositionMERVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true));
            m_XRefPositionMERVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_XRefPositionMERVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true));
            // Center is both the default and the starting value.
            m_XRefPositionMERVsSubcarr.DefaultValue = XRefPosition.Center;
            m_XRefPositionMERVsSubcarr.Value = m_XRefPositionMERVsSubcarr.DefaultValue;

            m_XAutoScalingMERVsSubcarr.Key = "XAutoScalingMERVsSubcarr";            
            m_XAutoScalingMERVsSubcarr.DefaultValue = true;
            m_XAutoScalingMERVsSubcarr.Value = m_XAutoScalingMERVsSubcarr.DefaultValue;
            // Auto-scaling flags use the Profile save/recall class, unlike the Frontpanel numeric
            // values.
            m_XAutoScalingMERVsSubcarr.SaveRecallType = SaveRecallType.Profile;
            #endregion

            #region Amp Vs Subcarr Members
            m_XRefValueAmpVsSubcarr.SaveRecallType = SaveRecallType.Frontpanel;
            m_XRefValueAmpVsSubcarr.Key = "XRefValueAmpVsSubcarr";
            m_XRefValueAmpVsSubcarr.MinValue = -5000;
            m_XRefValueAmpVsSubcarr.MaxValue = 5000;
            m_XRefValueAmpVsSubcarr.DefaultValue = 0;
            m_XRefValueAmpVsSubcarr.Value = m_XRefValueAmpVsSubcarr.DefaultValue;
            m_XRefValueAmpVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueAmpVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XRefValueAmpVsSubcarr.FormatString = "{0:F1}";
            m_XRefValueAmpVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValueAmpVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueAmpVsSubcarr.DisplayName = "X Ref";

            m_XScaleDivAmpVsSubcarr.SaveRecallType = SaveRecallType.Frontpanel;
            m_XScaleDivAmpVsSubcarr.Key = "XScaleDivAmpVsSubcarr";
            m_XScaleDivAmpVsSubcarr.MinValue = 1;
            m_XScaleDivAmpVsSubcarr.MaxValue = 500;
            // Same default and 1..500 range as MERVsSubcarr.
            m_XScaleDivAmpVsSubcarr.DefaultValue = 307.6;
            m_XScaleDivAmpVsSubcarr.Value = m_XScaleDivAmpVsSubcarr.DefaultValue;
            m_XScaleDivAmpVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivAmpVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivAmpVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivAmpVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivAmpVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivAmpVsSubcarr.DisplayName = "X Scale/Div";

            m_XRefPositionAmpVsSubcarr.Key = "XRefPositionAmpVsSubcarr";
            m_XRefPositionAmpVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true));
            m_XRefPositionAmpVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_XRefPositionAmpVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true));
            m_XRefPositionAmpVsSubcarr.DefaultValue = XRefPosition.Center;
            m_XRefPositionAmpVsSubcarr.Value = m_XRefPositionAmpVsSubcarr.DefaultValue;

            m_XAutoScalingAmpVsSubcarr.Key = "XAutoScalingAmpVsSubcarr";            
            m_XAutoScalingAmpVsSubcarr.DefaultValue = true;
            m_XAutoScalingAmpVsSubcarr.Value = m_XAutoScalingAmpVsSubcarr.DefaultValue;
            m_XAutoScalingAmpVsSubcarr.SaveRecallType = SaveRecallType.Profile;
            #endregion

            #region Phase Vs Subcarr Members
            m_XRefValuePhaseVsSubcarr.SaveRecallType = SaveRecallType.Frontpanel;
            m_XRefValuePhaseVsSubcarr.Key = "XRefValuePhaseVsSubcarr";
            m_XRefValuePhaseVsSubcarr.MinValue = -5000;
            m_XRefValuePhaseVsSubcarr.MaxValue = 5000;
            m_XRefValuePhaseVsSubcarr.DefaultValue = 0;
            m_XRefValuePhaseVsSubcarr.Value = m_XRefValuePhaseVsSubcarr.DefaultValue;
            // The phase pair reuses the shared constant-10 RPG provider and the SixPPD step
            // provider.
            m_XRefValuePhaseVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValuePhaseVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XRefValuePhaseVsSubcarr.FormatString = "{0:F1}";
            m_XRefValuePhaseVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValuePhaseVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValuePhaseVsSubcarr.DisplayName = "X Ref";

            m_XScaleDivPhaseVsSubcarr.SaveRecallType = SaveRecallType.Frontpanel;
            m_XScaleDivPhaseVsSubcarr.Key = "XScaleDivPhaseVsSubcarr";
            m_XScaleDivPhaseVsSubcarr.MinValue = 1;
            m_XScaleDivPhaseVsSubcarr.MaxValue = 500;
            m_XScaleDivPhaseVsSubcarr.DefaultValue = 307.6;
            m_XScaleDivPhaseVsSubcarr.Value = m_XScaleDivPhaseVsSubcarr.DefaultValue;
            m_XScaleDivPhaseVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivPhaseVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivPhaseVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivPhaseVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivPhaseVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivPhaseVsSubcarr.DisplayName = "X Scale/Div";

            m_XRefPositionPhaseVsSubcarr.Key = "XRefPositionPhaseVsSubcarr";
            m_XRefPositionPhaseVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true));
            m_XRefPositionPhaseVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_XRefPositionPhaseVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true));
            m_XRefPositionPhaseVsSubcarr.DefaultValue = XRefPosition.Center;
            m_XRefPositionPhaseVsSubcarr.Value = m_XRefPositionPhaseVsSubcarr.DefaultValue;

            m_XAutoScalingPhaseVsSubcarr.Key = "XAutoScalingPhaseVsSubcarr";            
            m_XAutoScalingPhaseVsSubcarr.DefaultValue = true;
            m_XAutoScalingPhaseVsSubcarr.Value = m_XAutoScalingPhaseVsSubcarr.DefaultValue;
            m_XAutoScalingPhaseVsSubcarr.SaveRecallType = SaveRecallType.Profile;
            #endregion

            #region GD Vs Subcarr Members
            m_XRefValueGDVsSubcarr.SaveRecallType = SaveRecallType.Frontpanel;
            m_XRefValueGDVsSubcarr.Key = "XRefValueGDVsSubcarr";
            m_XRefValueGDVsSubcarr.MinValue = -5000;
            m_XRefValueGDVsSubcarr.MaxValue = 5000;
            m_XRefValueGDVsSubcarr.DefaultValue = 0;
            m_XRefValueGDVsSubcarr.Value = m_XRefValueGDVsSubcarr.DefaultValue;
            m_XRefValueGDVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueGDVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XRefValueGDVsSubcarr.FormatString = "{0:F1}";
            m_XRefValueGDVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValueGDVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueGDVsSubcarr.DisplayName = "X Ref";

            m_XScaleDivGDVsSubcarr.SaveRecallType = SaveRecallType.Frontpanel;
            m_XScaleDivGDVsSubcarr.Key = "XScaleDivGDVsSubcarr";
            m_XScaleDivGDVsSubcarr.MinValue = 1;
            m_XScaleDivGDVsSubcarr.MaxValue = 500;
            // The GD scale default is 307.5 per division within the same 1..500 range.
            m_XScaleDivGDVsSubcarr.DefaultValue = 307.5;
            m_XScaleDivGDVsSubcarr.Value = m_XScaleDivGDVsSubcarr.DefaultValue;
            m_XScaleDivGDVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivGDVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivGDVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivGDVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivGDVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivGDVsSubcarr.DisplayName = "X Scale/Div";

            m_XRefPositionGDVsSubcarr.Key = "XRefPositionGDVsSubcarr";
            m_XRefPositionGDVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true));
            m_XRefPositionGDVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_XRefPositionGDVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true));
            m_XRefPositionGDVsSubcarr.DefaultValue = XRefPosition.Center;
            m_XRefPositionGDVsSubcarr.Value = m_XRefPositionGDVsSubcarr.DefaultValue;

            m_XAutoScalingGDVsSubcarr.Key = "XAutoScalingGDVsSubcarr";            
            m_XAutoScalingGDVsSubcarr.DefaultValue = true;
            m_XAutoScalingGDVsSubcarr.Value = m_XAutoScalingGDVsSubcarr.DefaultValue;
            m_XAutoScalingGDVsSubcarr.SaveRecallType = SaveRecallType.Profile;
            #endregion

            #region Amp Vs Time Members
            m_XRefValueAmpVsTime.SaveRecallType = SaveRecallType.Frontpanel;
            m_XRefValueAmpVsTime.Key = "XRefValueAmpVsTime";
            // Reference time limited to -20..20 s, starting at 0.
            m_XRefValueAmpVsTime.MinValue = -20;
            m_XRefValueAmpVsTime.MaxValue = 20;
            m_XRefValueAmpVsTime.DefaultValue = 0;
            m_XRefValueAmpVsTime.Value = m_XRefValueAmpVsTime.DefaultValue;
            // The RPG provider steps by 0.00001 s and the StepProvider by 0.00005 s. Multiplied by
            // 3e8, these give the distance steps set further down.
            m_XRefValueAmpVsTime.RpgProvider = new ConstantStepProvider(0.00001);
            m_XRefValueAmpVsTime.StepProvider = new ConstantStepProvider(0.00005);
            // A4 formatting is used, with "s" appended directly in the format string rather than
            // through FormattedValueSuffix.
            m_XRefValueAmpVsTime.FormatString = "{0:A4}s";
            // A separate Fixed(8) accuracy is used here instead of the shared Fixed(1).
            m_XRefValueAmpVsTime.Accuracy = AccuracyFactory.Fixed(8);
            m_XRefValueAmpVsTime.DisplayName = "X Ref";

            m_XScaleDivAmpVsTime.SaveRecallType = SaveRecallType.Frontpanel;
            m_XScaleDivAmpVsTime.Key = "XScaleDivAmpVsTime";
            // The scale runs from 5e-8 s to 1 s per division, with a default of 0.00004095 s.
            m_XScaleDivAmpVsTime.MinValue = 0.00000005;
            m_XScaleDivAmpVsTime.MaxValue = 1;
            m_XScaleDivAmpVsTime.DefaultValue = 0.00004095;
            m_XScaleDivAmpVsTime.Value = m_XScaleDivAmpVsTime.DefaultValue;
            m_XScaleDivAmpVsTime.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivAmpVsTime.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivAmpVsTime.FormatString = "{0:A4}s";
            m_XScaleDivAmpVsTime.Accuracy = AccuracyFactory.Fixed(8);
            m_XScaleDivAmpVsTime.DisplayName = "X Scale/Div";

            // This position parameter is registered without a TIME node, so it also applies while
            // VIEW4 shows distance.
            m_XRefPositionAmpVsTime.Key = "XRefPositionAmpVsTime";
            m_XRefPositionAmpVsTime.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true));
            m_XRefPositionAmpVsTime.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_XRefPositionAmpVsTime.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true));
            m_XRefPositionAmpVsTime.DefaultValue = XRefPosition.Center;
            m_XRefPositionAmpVsTime.Value = m_XRefPositionAmpVsTime.DefaultValue;

            // Auto-scaling for VIEW4 window 1, starting true.
            m_XAutoScalingAmpVsTime.Key = "XAutoScalingAmpVsTime";            
            m_XAutoScalingAmpVsTime.DefaultValue = true;
            m_XAutoScalingAmpVsTime.Value = m_XAutoScalingAmpVsTime.DefaultValue;
            m_XAutoScalingAmpVsTime.SaveRecallType = SaveRecallType.Profile;
            #endregion

            #region Amp Vs Distance Members
            m_XRefValueAmpVsDistance.SaveRecallType = SaveRecallType.Frontpanel;
            m_XRefValueAmpVsDistance.Key = "XRefValueAmpVsDistance";
            // Every distance limit and step is the matching time value multiplied by 3e8. For
            // example, ±20 s gives ±6e9 here.
            m_XRefValueAmpVsDistance.MinValue = -6e9;
            m_XRefValueAmpVsDistance.MaxValue = 6e9;
            m_XRefValueAmpVsDistance.DefaultValue = 0;
            m_XRefValueAmpVsDistance.Value = m_XRefValueAmpVsDistance.DefaultValue;
            // 3e8 * 0.00001 gives an RPG step of 3000. The StepProvider's 15000 is likewise 3e8 *
            // 0.00005.
            m_XRefValueAmpVsDistance.RpgProvider = new ConstantStepProvider(3e8 * 0.00001);
            m_XRefValueAmpVsDistance.StepProvider = new ConstantStepProvider(15000);
            // Unlike the time pair, the distance pair uses the shared Fixed(1) accuracy.
            m_XRefValueAmpVsDistance.Accuracy = m_FixedAccuracy1;
            // No FormatString is set for either distance parameter. The unit comes only from the "
            // m" suffix.
            m_XRefValueAmpVsDistance.FormattedValueSuffix = " m";
            m_XRefValueAmpVsDistance.DisplayName = "X Ref";

            m_XScaleDivAmpVsDistance.SaveRecallType = SaveRecallType.Frontpanel;
            m_XScaleDivAmpVsDistance.Key = "XScaleDivAmpVsDistance";
            // The minimum of 15 is 3e8 * 5e-8 and the maximum of 3e8 is 3e8 * 1, mirroring the
            // time scale limits.
            m_XScaleDivAmpVsDistance.MinValue = 15;
            m_XScaleDivAmpVsDistance.MaxValue = 3e8;
            // 3e8 * 0.00004095 gives a default of 12285 per division, the time default scaled by
            // the same factor.
            m_XScaleDivAmpVsDistance.DefaultValue = 3e8 * 0.00004095;
            m_XScaleDivAmpVsDistance.Value = m_XScaleDivAmpVsDistance.DefaultValue;
            // Each distance parameter gets its own pair of ThreePPD provider instances.
            m_XScaleDivAmpVsDistance.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivAmpVsDistance.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivAmpVsDistance.Accuracy = m_FixedAccuracy1;
            m_XScaleDivAmpVsDistance.FormattedValueSuffix = " m";
            m_XScaleDivAmpVsDistance.DisplayName = "X Scale/Div";            
            #endregion
        }

        //*********************************************************************************

        private void SetScpis()
        {            
            #region Global members
            // In these SCPI paths, bracketed nodes are optional and upper-case letters form the
            // short mnemonic. For example, [:SCALe] may be omitted when sending the command.
            base.SetScpiCommand(m_XScaleType, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:TYPE");            
            #endregion

            #region MER Vs Freq Members
            // The FREQuency node is required, which separates these paths from the subcarrier ones
            // on the same window.
            base.SetScpiCommand(m_XRefValueMERVsFreq, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:FREQuency:RLEVel");
            base.SetScpiCommand(m_XScaleDivMERVsFreq, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:FREQuency:PDIVision");
            #endregion

            #region MER Vs Subcarr Members
            // CARRier is optional here. By the bracket convention, a bare X:RLEVel or X:PDIVision
            // on VIEW2 window 1 therefore reaches the subcarrier parameters rather than the
            // frequency ones.
            base.SetScpiCommand(m_XRefValueMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe][:CARRier]:RLEVel");
            base.SetScpiCommand(m_XScaleDivMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe][:CARRier]:PDIVision");
            // RPOSition and COUPle carry neither a FREQuency nor a CARRier node, so this one pair
            // serves VIEW2 window 1 whichever x-scale type is selected.
            base.SetScpiCommand(m_XRefPositionMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:RPOSition");
            base.SetScpiCommand(m_XAutoScalingMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:COUPle");
            #endregion

            #region Amp Vs Subcarr Members
            // VIEW3 window 1 carries the amplitude group. The phase and GD groups are bound to
            // windows 2 and 3 below.
            base.SetScpiCommand(m_XRefValueAmpVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:RLEVel");
            base.SetScpiCommand(m_XScaleDivAmpVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:PDIVision");
            base.SetScpiCommand(m_XRefPositionAmpVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:RPOSition");
            base.SetScpiCommand(m_XAutoScalingAmpVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:COUPle");

            // The aliases bind the same four parameter objects to VIEW5 paths, so a value set
            // through either VIEW3 or VIEW5 is the same stored value.
            base.SetScpiCommandAlias(m_XRefValueAmpVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:RLEVel");
            base.SetScpiCommandAlias(m_XScaleDivAmpVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:PDIVision");
            base.SetScpiCommandAlias(m_XRefPositionAmpVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:RPOSition");
            base.SetScpiCommandAlias(m_XAutoScalingAmpVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:COUPle");
            #endregion

            #region Phase Vs Subcarr Members
            // Phase parameters are bound to VIEW3 window 2.
            base.SetScpiCommand(m_XRefValuePhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:RLEVel");
            base.SetScpiCommand(m_XScaleDivPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:PDIVision");
            base.SetScpiCommand(m_XRefPositionPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:RPOSition");
            base.SetScpiCommand(m_XAutoScalingPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:COUPle");
            #endregion

            #region GD Vs Subcarr Members
            // GD parameters are bound to VIEW3 window 3.
            base.SetScpiCommand(m_XRefValueGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:RLEVel");
            base.SetScpiCommand(m_XScaleDivGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:PDIVision");
            base.SetScpiCommand(m_XRefPositionGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:RPOSition");
            base.SetScpiCommand(m_XAutoScalingGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:COUPle");
            #endregion

            #region Amp Vs Time Members
            // TIME is optional, so a bare X:RLEVel or X:PDIVision on VIEW4 window 1 reaches the
            // time parameters.
            base.SetScpiCommand(m_XRefValueAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe][:TIME]:RLEVel");
            base.SetScpiCommand(m_XScaleDivAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe][:TIME]:PDIVision");
            // Position and coupling have no TIME or DISTance node and are shared by both VIEW4
            // x-axis variants.
            base.SetScpiCommand(m_XRefPositionAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:RPOSition");
            base.SetScpiCommand(m_XAutoScalingAmpVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:COUPle");
            #endregion

            #region Amp Vs Distance Members
            // DISTance is required, so only the explicit DISTance paths reach the distance pair.
            base.SetScpiCommand(m_XRefValueAmpVsDistance, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:DISTance:RLEVel");
            base.SetScpiCommand(m_XScaleDivAmpVsDistance, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:DISTance:PDIVision");            

            // The VIEW4 TYPE command uses the same path form as the VIEW2 TYPE registered at the
            // top. It is bound to the Time/Distance selector.
            base.SetScpiCommand(m_XScaleTypeForCirView, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:TYPE");            
            #endregion
        }
    }
}
