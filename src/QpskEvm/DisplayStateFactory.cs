/*
 * Creates and configures the display settings of a measurement: a view selector, X and Y scale
 * settings for three trace windows, and I/Q trace options, each with a key, default, range and
 * formatting. The constructor runs the steps in a fixed order. InitializeArray creates the
 * parameter arrays. Named fields are then pointed at array elements 0, 1 and 2, which the code
 * calls Mag, Phase and Evm. Initialize sets limits and defaults through those names.
 * SetScpiCommands binds every parameter to a SCPI node, and under the WPF UI SetScpiCommandsWpf
 * adds a second, per-window set of nodes for the same parameters.
 */
namespace BriroDor.Measurements.QpskEvm
{
    using Keysight.Ccl.Api.UI;
    using BriroDor.Application;
    using Keysight.SA.Data;
    using Keysight.SA.Hooks;
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements.WcdmaEnums;
    using BriroDor.Utils;
    using System;
    using System.Collections;
    using System.ComponentModel;

    /// Factory takes value from one or more data sources, formats and scales the data and builds the DisplayState
    /// object that is used for rendering the measurement Display.
    [DesignerCategory("")]
    public class DisplayStateFactory : StateFactoryBase
    {
        // These constants must match the scpi values for the param-array indexes.
        // We could parse the indexes in the SPCI generation code, but it's much
        // more maintainable to hard-code them
        protected const int WINDOW_NUMBER          = 3;

        /// <summary>
        /// Very wide bounds given to the three double arrays in InitializeArray. The narrower range
        /// of each element is set afterwards in Initialize.
        /// </summary>
        protected const double DoubleParameterMax  = 9.9E+37;
        protected const double DoubleParameterMin  = -9.9E+37;

        /*
         * Forward declarations for Params.
         */
        protected IEnumParameter       m_ViewSwitch;
        /// <summary>
        /// Paired with m_ViewSwitch. Initialize limits it to 1 or 2, and it gets its own NSELect
        /// node under VIEW1.
        /// </summary>
        protected IIntParameter        m_ViewSwitchNum;

        /// <summary>
        /// Three-element arrays holding the Y scale settings of the three windows. Index 0 is Mag,
        /// 1 is Phase and 2 is Evm. SetScpiCommandsWpf maps these indexes to window numbers 3, 4
        /// and 5.
        /// </summary>
        protected IDoubleParameterArray   m_yScaleDiv;
        protected IDoubleParameterArray   m_yScaleRef;
        protected IEnumParameterArray     m_yScaleRefPos;
        protected IBooleanParameterArray  m_yScaleAuto;

        /// <summary>
        /// Named aliases for the elements of the Y arrays above. The constructor fills them by
        /// index, and Initialize configures each one through them.
        /// </summary>
        protected IDoubleParameter   m_yScaleDivMag;
        protected IDoubleParameter   m_yScaleDivPhase;
        protected IDoubleParameter   m_yScaleDivEvm;
        protected IDoubleParameter   m_yScaleRefMag;
        protected IDoubleParameter   m_yScaleRefPhase;
        protected IDoubleParameter   m_yScaleRefEvm;
        protected IEnumParameter     m_yScaleRefPosMag;
        protected IEnumParameter     m_yScaleRefPosPhase;
        protected IEnumParameter     m_yScaleRefPosEvm;
        protected IBooleanParameter  m_yScaleAutoMag;
        protected IBooleanParameter  m_yScaleAutoPhase;
        protected IBooleanParameter  m_yScaleAutoEvm;

        /// <summary>
        /// X scale arrays, using the same 0/1/2 index layout as the Y arrays.
        /// </summary>
        protected IDoubleParameterArray   m_xScaleDiv;
        protected IDoubleParameterArray   m_xScaleRef;
        protected IEnumParameterArray     m_xScaleRefPos;
        protected IBooleanParameterArray  m_xScaleAuto;

        protected IDoubleParameter   m_xScaleDivMag;
        protected IDoubleParameter   m_xScaleDivPhase;
        protected IDoubleParameter   m_xScaleDivEvm;
        protected IDoubleParameter   m_xScaleRefMag;
        protected IDoubleParameter   m_xScaleRefPhase;
        protected IDoubleParameter   m_xScaleRefEvm;
        protected IEnumParameter     m_xScaleRefPosMag;
        protected IEnumParameter     m_xScaleRefPosPhase;
        protected IEnumParameter     m_xScaleRefPosEvm;
        protected IBooleanParameter  m_xScaleAutoMag;
        protected IBooleanParameter  m_xScaleAutoPhase;
        protected IBooleanParameter  m_xScaleAutoEvm;

        /// <summary>
        /// Two-element arrays created and keyed in InitializeArray. The single parameters below,
        /// not these arrays, are the ones bound to SCPI nodes.
        /// </summary>
        protected IIntParameterArray	m_ChipOffsetArray;
        protected IIntParameterArray					m_IqChipsArray;
        protected IBooleanParameterArray				m_InterpolationArray;
        protected IBooleanParameterArray				m_FortyfiveDegRotArray;
        protected IBooleanParameterArray				m_FullVectorArray;
        protected IEnumParameterArray	 m_VecConstlnArray;

        /// <summary>
        /// Single I/Q trace options. Each one gets a VIEW1:WINDow2 node in SetScpiCommands and a
        /// WINDow2 node in SetScpiCommandsWpf.
        /// </summary>
        protected IIntParameter          m_ChipOffset;
        protected IIntParameter          m_IqChips;
        protected IBooleanParameter      m_Interpolation;
        protected IBooleanParameter      m_FortyfiveDegRot;
        protected IBooleanParameter      m_FullVector;
        protected IEnumParameter         m_VecConstln;

	/// <summary>
	/// Double parameter keyed "X Delta". It starts at 1.0 and is not bound to any SCPI node in this
	/// class.
	/// </summary>
	protected IDoubleParameter m_XDelta;
	
        /// <summary>
        /// The order of these steps matters. The arrays must exist, with Size 3, before elements 0
        /// to 2 are read into the aliases. The aliases must be set before Initialize configures
        /// them. The parameters must be configured before their SCPI nodes are registered.
        /// </summary>
        public DisplayStateFactory(Hashtable platform, string scpiName)
            : base("DisplayStateFactory")
        {                                                                                                                                                                                                                                                                      
            // The enum parameters here are created directly. The enum arrays are built through
            // EasyCreateEnumParameterArray in InitializeArray.
            this.m_ViewSwitch = new EnumParameter<ViewSelect>(true, null);
            this.m_ViewSwitchNum = new IntParameter();
						// Must run before the alias assignments below, because those index into
						// the arrays that this call creates and sizes.
						InitializeArray();

						// Standalone parameters that are not drawn from any array. They are
						// configured in Initialize like the aliases.
						this.m_IqChips = new IntParameter();
            this.m_ChipOffset = new IntParameter();
            this.m_Interpolation = new BooleanParameter();
            this.m_FortyfiveDegRot = new BooleanParameter ();
            this.m_FullVector = new BooleanParameter();
	    this.m_VecConstln = new EnumParameter<VecConstlnEnum>(true, null);
	    this.m_XDelta	      = new DoubleParameter();

            // Assign array members from one or more parameter arrays so that we can refer to them by name.
	  
            this.m_yScaleDivEvm = this.m_yScaleDiv[2];
	    // Index 0 is Mag, 1 is Phase and 2 is Evm. The same mapping is used for all eight Y and X
	    // arrays, and the WPF window table relies on it.
	    this.m_yScaleDivMag = this.m_yScaleDiv[0];
	    this.m_yScaleDivPhase = this.m_yScaleDiv[1];
            this.m_yScaleRefEvm = this.m_yScaleRef[2];
	    this.m_yScaleRefMag = this.m_yScaleRef[0];
	    this.m_yScaleRefPhase = this.m_yScaleRef[1];
            this.m_yScaleRefPosEvm = this.m_yScaleRefPos[2];
	    this.m_yScaleRefPosMag = this.m_yScaleRefPos[0];
	    this.m_yScaleRefPosPhase = this.m_yScaleRefPos[1];
            this.m_yScaleAutoEvm = this.m_yScaleAuto[2];
	    this.m_yScaleAutoMag = this.m_yScaleAuto[0];
	    this.m_yScaleAutoPhase = this.m_yScaleAuto[1];

            // X aliases use the same index-to-name mapping as the Y block above.
            this.m_xScaleDivEvm = this.m_xScaleDiv[2];
	    this.m_xScaleDivMag = this.m_xScaleDiv[0];
	    this.m_xScaleDivPhase = this.m_xScaleDiv[1];
            this.m_xScaleRefEvm = this.m_xScaleRef[2];
	    this.m_xScaleRefMag = this.m_xScaleRef[0];
	    this.m_xScaleRefPhase = this.m_xScaleRef[1];
            this.m_xScaleRefPosEvm = this.m_xScaleRefPos[2];
	    this.m_xScaleRefPosMag = this.m_xScaleRefPos[0];
	    this.m_xScaleRefPosPhase = this.m_xScaleRefPos[1];
            this.m_xScaleAutoEvm = this.m_xScaleAuto[2];
	    this.m_xScaleAutoMag = this.m_xScaleAuto[0];
	    this.m_xScaleAutoPhase = this.m_xScaleAuto[1];

            // Sets defaults, ranges, formats and keys through the aliases just assigned, so it has
            // to follow them.
            this.Initialize();
            // Always registers the VIEW1/VIEW2 node tree, whatever the UI type.
            this.SetScpiCommands(scpiName);
            // Under WPF, the per-window nodes are added on top of the ones registered above, so
            // each parameter there answers to two node paths.
            if ( EnumUtils.CurrentUiType == UiType.Wpf )
            {
                this.SetScpiCommandsWpf(scpiName);
            }
        }

        /// <summary>
        /// Gives every parameter its starting value, default, limits, display text and step sizes.
        /// For Y, each element has its own unit suffix: "%" for Mag and Evm, "°" for Phase. All X
        /// settings use chips.
        /// </summary>
        private void Initialize()
        {                                                                        
            #region ViewSwitch
            // The view selector starts and resets to IQPolar.
            this.m_ViewSwitch.DefaultValue = ViewSelect.IQPolar;
            this.m_ViewSwitch.DisabledErrorMessage = "";

            this.m_ViewSwitch.Key = "ViewSwitch";
            this.m_ViewSwitch.Value = ViewSelect.IQPolar;
            #endregion

            #region ViewSwitchNum
            // Allowed values are 1 and 2, and it starts at 1.
            this.m_ViewSwitchNum.DefaultValue = 1;
            this.m_ViewSwitchNum.Key = "ViewSwitchNum";
            this.m_ViewSwitchNum.MaxValue = 2;
            this.m_ViewSwitchNum.MinValue = 1;
            this.m_ViewSwitchNum.Value = 1;
            #endregion

            // Starts and resets to VecAndConstln. Its key differs from the member name.
            this.m_VecConstln.DefaultValue = VecConstlnEnum.VecAndConstln;
	    this.m_VecConstln.Key = "VecAndConstln";
	    this.m_VecConstln.Value = VecConstlnEnum.VecAndConstln;

            #region yScaleDivMag
            // Mag per-division range is 0.1 to 50 %, with a default of 1.0. It is shown with two
            // decimals, matching Fixed(2) accuracy.
            this.m_yScaleDivMag.DefaultValue = 1.0;
            this.m_yScaleDivMag.DisabledErrorMessage = "";
            this.m_yScaleDivMag.EntryQuantizer = null;
            this.m_yScaleDivMag.FormatString = "{0:F2}";
            this.m_yScaleDivMag.FormattedValue = "1.50 ";
            this.m_yScaleDivMag.MaxValue = 50.0;
            this.m_yScaleDivMag.MinValue = 0.1;
            this.m_yScaleDivMag.Key = "YScaleDivMag";
            this.m_yScaleDivMag.RpgTicksPerRevolution = 1;
            this.m_yScaleDivMag.Value = 1.0;
            this.m_yScaleDivMag.Accuracy = AccuracyFactory.Fixed(2);
            this.m_yScaleDivMag.DisplayName = "Y Scale/Div";
            // Step keys move by 0.5 and the RpgProvider moves by 0.01. From the default 1.0, one
            // step gives 1.5 and one Rpg tick gives 1.01.
            this.m_yScaleDivMag.StepProvider = new ConstantStepProvider(0.5);
            this.m_yScaleDivMag.RpgProvider = new ConstantStepProvider(0.01);
            this.m_yScaleDivMag.FormattedValueSuffix = "%";
            #endregion
            #region yScaleDivPhase
            // Phase per-division starts at 0.5°. Its upper limit is 360, unlike the limit of 50
            // for Mag and Evm.
            this.m_yScaleDivPhase.DefaultValue = 0.5;
            this.m_yScaleDivPhase.DisabledErrorMessage = "";
            this.m_yScaleDivPhase.EntryQuantizer = null;
            this.m_yScaleDivPhase.FormatString = "{0:F2}";
            this.m_yScaleDivPhase.FormattedValue = "1.000 ";
            this.m_yScaleDivPhase.MaxValue = 360.0;
            this.m_yScaleDivPhase.MinValue = 0.1;
            this.m_yScaleDivPhase.Key = "YScaleDivPhase";
            this.m_yScaleDivPhase.RpgTicksPerRevolution = 1;
            this.m_yScaleDivPhase.Value = 0.5;
            this.m_yScaleDivPhase.Accuracy = AccuracyFactory.Fixed(2);
            this.m_yScaleDivPhase.DisplayName = "Y Scale/Div";
            this.m_yScaleDivPhase.StepProvider = new ConstantStepProvider(0.5);
            this.m_yScaleDivPhase.RpgProvider = new ConstantStepProvider(0.01);
            this.m_yScaleDivPhase.FormattedValueSuffix = "°";
            #endregion
            #region yScaleDivEvm
            // Evm per-division uses the Mag range of 0.1 to 50 %, but starts at 0.5 like Phase.
            this.m_yScaleDivEvm.DefaultValue = 0.5;
            this.m_yScaleDivEvm.DisabledErrorMessage = "";
            this.m_yScaleDivEvm.EntryQuantizer = null;
            this.m_yScaleDivEvm.FormatString = "{0:F2}";
            this.m_yScaleDivEvm.FormattedValue = "1.000 ";
            this.m_yScaleDivEvm.MaxValue = 50.0;
            this.m_yScaleDivEvm.MinValue = 0.1;
            this.m_yScaleDivEvm.Key = "YScaleDivEvm";
            this.m_yScaleDivEvm.RpgTicksPerRevolution = 1;
            this.m_yScaleDivEvm.Value = 0.5;
            this.m_yScaleDivEvm.Accuracy = AccuracyFactory.Fixed(2);
            this.m_yScaleDivEvm.DisplayName = "Y Scale/Div";
            this.m_yScaleDivEvm.StepProvider = new ConstantStepProvider(0.5);
            this.m_yScaleDivEvm.RpgProvider = new ConstantStepProvider(0.01);
            this.m_yScaleDivEvm.FormattedValueSuffix = "%";
            #endregion

            #region yScaleRefMag
            // Y reference for Mag spans -500 to 500 % and starts at 0.
            this.m_yScaleRefMag.DefaultValue = 0;
            this.m_yScaleRefMag.DisabledErrorMessage = "";
            this.m_yScaleRefMag.EntryQuantizer = null;
            this.m_yScaleRefMag.FormatString = "{0:F2}";
            this.m_yScaleRefMag.FormattedValue = "0.00";
            this.m_yScaleRefMag.MaxValue = 500;
            this.m_yScaleRefMag.MinValue = -500;
            this.m_yScaleRefMag.Key = "YScaleRefMag";
            this.m_yScaleRefMag.RpgTicksPerRevolution = 1;
            this.m_yScaleRefMag.Value = 0;
            this.m_yScaleRefMag.Accuracy = AccuracyFactory.Fixed(2);
            this.m_yScaleRefMag.DisplayName = "Y Ref";
            this.m_yScaleRefMag.StepProvider = new ConstantStepProvider(0.5);
            this.m_yScaleRefMag.RpgProvider = new ConstantStepProvider(0.01);
            this.m_yScaleRefMag.FormattedValueSuffix = "%";
            #endregion
            #region yScaleRefPhase
            this.m_yScaleRefPhase.DefaultValue = 0;
            this.m_yScaleRefPhase.DisabledErrorMessage = "";
            this.m_yScaleRefPhase.EntryQuantizer = null;
            this.m_yScaleRefPhase.FormatString = "{0:F2}";
            this.m_yScaleRefPhase.FormattedValue = "1.000 ";
            // Phase reference spans ±36000°, which is ±100 full turns (36000 / 360).
            this.m_yScaleRefPhase.MaxValue = 36000;
            this.m_yScaleRefPhase.MinValue = -36000;
            this.m_yScaleRefPhase.Key = "YScaleRefPhase";
            this.m_yScaleRefPhase.RpgTicksPerRevolution = 1;
            this.m_yScaleRefPhase.Value = 0;
            this.m_yScaleRefPhase.Accuracy = AccuracyFactory.Fixed(2);
            this.m_yScaleRefPhase.DisplayName = "Y Ref";
            this.m_yScaleRefPhase.StepProvider = new ConstantStepProvider(0.5);
            this.m_yScaleRefPhase.RpgProvider = new ConstantStepProvider(0.01);
            this.m_yScaleRefPhase.FormattedValueSuffix = "°";
            #endregion
            #region yScaleRefEvm
            this.m_yScaleRefEvm.DefaultValue = 0;
            this.m_yScaleRefEvm.DisabledErrorMessage = "";
            this.m_yScaleRefEvm.EntryQuantizer = null;
            this.m_yScaleRefEvm.FormatString = "{0:F2}";
            this.m_yScaleRefEvm.FormattedValue = "1.000 ";
            this.m_yScaleRefEvm.MaxValue = 500;
            this.m_yScaleRefEvm.MinValue = -500;
            this.m_yScaleRefEvm.Key = "YScaleRefEvm";
            this.m_yScaleRefEvm.RpgTicksPerRevolution = 1;
            this.m_yScaleRefEvm.Value = 0;
            this.m_yScaleRefEvm.Accuracy = AccuracyFactory.Fixed(2);
            this.m_yScaleRefEvm.DisplayName = "Y Ref";
            this.m_yScaleRefEvm.StepProvider = new ConstantStepProvider(0.5);
            this.m_yScaleRefEvm.RpgProvider = new ConstantStepProvider(0.01);
            this.m_yScaleRefEvm.FormattedValueSuffix = "%";
            #endregion

            #region yScaleRefPosMag
            // Mag and Phase place the Y reference at Center. Evm, below, uses Bottom instead of
            // the Center default that the array was created with.
            this.m_yScaleRefPosMag.DefaultValue = YRefPosition.Center;
            this.m_yScaleRefPosMag.DisabledErrorMessage = "";
            this.m_yScaleRefPosMag.FormatProvider = null;
            this.m_yScaleRefPosMag.Key = "YScaleRefPosMag";
            this.m_yScaleRefPosMag.Value = YRefPosition.Center;
            this.m_yScaleRefPosMag.WrapAround = true;
            #endregion
            #region yScaleRefPosPhase
            this.m_yScaleRefPosPhase.DefaultValue = YRefPosition.Center;
            this.m_yScaleRefPosPhase.DisabledErrorMessage = "";
            this.m_yScaleRefPosPhase.FormatProvider = null;
            this.m_yScaleRefPosPhase.Key = "YScaleRefPosPhase";
            this.m_yScaleRefPosPhase.Value = YRefPosition.Center;
            this.m_yScaleRefPosPhase.WrapAround = true;
            #endregion
            #region yScaleRefPosEvm
            // Overrides the array-wide Center default for the Evm element only.
            this.m_yScaleRefPosEvm.DefaultValue = YRefPosition.Bottom;
            this.m_yScaleRefPosEvm.DisabledErrorMessage = "";
            this.m_yScaleRefPosEvm.FormatProvider = null;
            this.m_yScaleRefPosEvm.Key = "YScaleRefPosEvm";
            this.m_yScaleRefPosEvm.Value = YRefPosition.Bottom;
            this.m_yScaleRefPosEvm.WrapAround = true;

            #endregion

            #region yScaleAutoMag
            // The Y auto flags start on. The Y array's DefaultValue of true is set in
            // InitializeArray rather than per element.
            this.m_yScaleAutoMag.DisabledErrorMessage = "";
            this.m_yScaleAutoMag.FormatProvider = null;
            this.m_yScaleAutoMag.FormattedValue = "Off";
            this.m_yScaleAutoMag.Key = "YScaleAutoMag";
            this.m_yScaleAutoMag.Value = true;
            this.m_yScaleAutoMag.WrapAround = true;
            #endregion
            #region yScaleAutoPhase
            this.m_yScaleAutoPhase.DisabledErrorMessage = "";
            this.m_yScaleAutoPhase.FormatProvider = null;
            this.m_yScaleAutoPhase.FormattedValue = "Off";
            this.m_yScaleAutoPhase.Key = "YScaleAutoPhase";
            this.m_yScaleAutoPhase.Value = true;
            this.m_yScaleAutoPhase.WrapAround = true;
            #endregion
            #region yScaleAutoEvm
            this.m_yScaleAutoEvm.DisabledErrorMessage = "";
            this.m_yScaleAutoEvm.FormatProvider = null;
            this.m_yScaleAutoEvm.FormattedValue = "Off";
            this.m_yScaleAutoEvm.Key = "YScaleAutoEvm";
            this.m_yScaleAutoEvm.Value = true;
            this.m_yScaleAutoEvm.WrapAround = true;
            #endregion

            #region xScaleDivMag
            // X per-division for all three windows runs from 1 to 500000 chips, with a default of
            // 256. It uses four decimals and steps of 10 for both step keys and Rpg.
            this.m_xScaleDivMag.DefaultValue = 256;
            this.m_xScaleDivMag.DisabledErrorMessage = "";
            this.m_xScaleDivMag.EntryQuantizer = null;
            this.m_xScaleDivMag.FormatString = "{0:F4}";
            this.m_xScaleDivMag.FormattedValue = "1.000";
            this.m_xScaleDivMag.MaxValue = 500000;
            this.m_xScaleDivMag.MinValue = 1;
            this.m_xScaleDivMag.Key = "XScaleDivMag";
            this.m_xScaleDivMag.RpgTicksPerRevolution = 1;
            this.m_xScaleDivMag.StepProvider = new ConstantStepProvider(10);
            this.m_xScaleDivMag.RpgProvider = new ConstantStepProvider(10);
            this.m_xScaleDivMag.Value = 256;
            this.m_xScaleDivMag.Accuracy = AccuracyFactory.Fixed(4);
            this.m_xScaleDivMag.DisplayName = "X Scale/Div";
            this.m_xScaleDivMag.FormattedValueSuffix = "chips";
            #endregion
            #region xScaleDivPhase
            this.m_xScaleDivPhase.DefaultValue = 256;
            this.m_xScaleDivPhase.DisabledErrorMessage = "";
            this.m_xScaleDivPhase.EntryQuantizer = null;
            this.m_xScaleDivPhase.FormatString = "{0:F4}";
            this.m_xScaleDivPhase.FormattedValue = "1.000";
            this.m_xScaleDivPhase.MaxValue = 500000;
            this.m_xScaleDivPhase.MinValue = 1;
            this.m_xScaleDivPhase.Key = "XScaleDivPhase";
            this.m_xScaleDivPhase.RpgTicksPerRevolution = 1;
            this.m_xScaleDivPhase.StepProvider = new ConstantStepProvider(10);
            this.m_xScaleDivPhase.RpgProvider = new ConstantStepProvider(10);
            this.m_xScaleDivPhase.Value = 256;
            this.m_xScaleDivPhase.Accuracy = AccuracyFactory.Fixed(4);
            this.m_xScaleDivPhase.DisplayName = "X Scale/Div";
            this.m_xScaleDivPhase.FormattedValueSuffix = "chips";
            #endregion
            #region xScaleDivEvm
            this.m_xScaleDivEvm.DefaultValue = 256;
            this.m_xScaleDivEvm.DisabledErrorMessage = "";
            this.m_xScaleDivEvm.EntryQuantizer = null;
            this.m_xScaleDivEvm.FormatString = "{0:F4}";
            this.m_xScaleDivEvm.FormattedValue = "1.000";
            this.m_xScaleDivEvm.MaxValue = 500000;
            this.m_xScaleDivEvm.MinValue = 1;
            this.m_xScaleDivEvm.Key = "XScaleDivEvm";
            this.m_xScaleDivEvm.RpgTicksPerRevolution = 1;
            this.m_xScaleDivEvm.StepProvider = new ConstantStepProvider(10);
            this.m_xScaleDivEvm.RpgProvider = new ConstantStepProvider(10);
            this.m_xScaleDivEvm.Value = 256;
            this.m_xScaleDivEvm.Accuracy = AccuracyFactory.Fixed(4);
            this.m_xScaleDivEvm.DisplayName = "X Scale/Div";
            this.m_xScaleDivEvm.FormattedValueSuffix = "chips";
            #endregion

            #region xScaleRefMag
            // X reference spans ±5000000 chips, ten times the largest per-division value, and
            // starts at 0.
            this.m_xScaleRefMag.DefaultValue = 0;
            this.m_xScaleRefMag.DisabledErrorMessage = "";
            this.m_xScaleRefMag.EntryQuantizer = null;
            this.m_xScaleRefMag.FormatString = "{0:F4}";
            this.m_xScaleRefMag.FormattedValue = "0.000";
            this.m_xScaleRefMag.MaxValue = 5000000;
            this.m_xScaleRefMag.MinValue = -5000000;
            this.m_xScaleRefMag.Key = "XScaleRefMag";
            this.m_xScaleRefMag.RpgTicksPerRevolution = 1;
            this.m_xScaleRefMag.Value = 0;
            this.m_xScaleRefMag.Accuracy = AccuracyFactory.Fixed(4);
            this.m_xScaleRefMag.StepProvider = new ConstantStepProvider(10);
            this.m_xScaleRefMag.RpgProvider = new ConstantStepProvider(10);
            this.m_xScaleRefMag.DisplayName = "X Ref";
            this.m_xScaleRefMag.FormattedValueSuffix = "chips";
            #endregion
            #region xScaleRefPhase
            this.m_xScaleRefPhase.DefaultValue = 0;
            this.m_xScaleRefPhase.DisabledErrorMessage = "";
            this.m_xScaleRefPhase.EntryQuantizer = null;
            this.m_xScaleRefPhase.FormatString = "{0:F4}";
            this.m_xScaleRefPhase.FormattedValue = "1.000";
            this.m_xScaleRefPhase.MaxValue = 5000000;
            this.m_xScaleRefPhase.MinValue = -5000000;
            this.m_xScaleRefPhase.Key = "XScaleRefPhase";
            this.m_xScaleRefPhase.RpgTicksPerRevolution = 1;
            this.m_xScaleRefPhase.StepProvider = new ConstantStepProvider(10);
            this.m_xScaleRefPhase.RpgProvider = new ConstantStepProvider(10);
            this.m_xScaleRefPhase.Value = 0;
            this.m_xScaleRefPhase.Accuracy = AccuracyFactory.Fixed(4);
            this.m_xScaleRefPhase.DisplayName = "X Ref";
            this.m_xScaleRefPhase.FormattedValueSuffix = "chips";
            #endregion
            #region xScaleRefEvm
            this.m_xScaleRefEvm.DefaultValue = 0;
            this.m_xScaleRefEvm.DisabledErrorMessage = "";
            this.m_xScaleRefEvm.EntryQuantizer = null;
            this.m_xScaleRefEvm.FormatString = "{0:F4}";
            this.m_xScaleRefEvm.FormattedValue = "1.000";
            this.m_xScaleRefEvm.MaxValue = 5000000;
            this.m_xScaleRefEvm.MinValue = -5000000;
            this.m_xScaleRefEvm.Key = "XScaleRefEvm";
            this.m_xScaleRefEvm.RpgTicksPerRevolution = 1;
            this.m_xScaleRefEvm.StepProvider = new ConstantStepProvider(10);
            this.m_xScaleRefEvm.RpgProvider = new ConstantStepProvider(10);
            this.m_xScaleRefEvm.Value = 0;
            this.m_xScaleRefEvm.Accuracy = AccuracyFactory.Fixed(4);
            this.m_xScaleRefEvm.DisplayName = "X Ref";
            this.m_xScaleRefEvm.FormattedValueSuffix = "chips";
            #endregion

            #region xScaleRefPosMag
            // All three X reference positions start and reset to Left, matching the default passed
            // when the array was created.
            this.m_xScaleRefPosMag.DefaultValue = XRefPosition.Left;
            this.m_xScaleRefPosMag.DisabledErrorMessage = "";
            this.m_xScaleRefPosMag.FormatProvider = null;
            this.m_xScaleRefPosMag.Key = "XScaleRefPosMag";
            this.m_xScaleRefPosMag.Value = XRefPosition.Left;
            this.m_xScaleRefPosMag.WrapAround = true;
            #endregion
            #region xScaleRefPosPhase
            this.m_xScaleRefPosPhase.DefaultValue = XRefPosition.Left;
            this.m_xScaleRefPosPhase.DisabledErrorMessage = "";
            this.m_xScaleRefPosPhase.FormatProvider = null;
            this.m_xScaleRefPosPhase.Key = "XScaleRefPosPhase";
            this.m_xScaleRefPosPhase.Value = XRefPosition.Left;
            this.m_xScaleRefPosPhase.WrapAround = true;
            #endregion
            #region xScaleRefPosEvm
            this.m_xScaleRefPosEvm.DefaultValue = XRefPosition.Left;
            this.m_xScaleRefPosEvm.DisabledErrorMessage = "";
            this.m_xScaleRefPosEvm.FormatProvider = null;
            this.m_xScaleRefPosEvm.Key = "XScaleRefPosEvm";
            this.m_xScaleRefPosEvm.Value = XRefPosition.Left;
            this.m_xScaleRefPosEvm.WrapAround = true;
            #endregion

            #region xScaleAutoMag
            // The X auto flags start on. Unlike the Y flags, each X flag also sets DefaultValue to
            // true on the element itself.
            this.m_xScaleAutoMag.DisabledErrorMessage = "";
            this.m_xScaleAutoMag.FormatProvider = null;
            this.m_xScaleAutoMag.FormattedValue = "Off";
            this.m_xScaleAutoMag.Key = "XScaleAutoMag";
            this.m_xScaleAutoMag.Value = true;
            this.m_xScaleAutoMag.WrapAround = true;
            this.m_xScaleAutoMag.DefaultValue = true;
            #endregion
            #region xScaleAutoPhase
            this.m_xScaleAutoPhase.DisabledErrorMessage = "";
            this.m_xScaleAutoPhase.FormatProvider = null;
            this.m_xScaleAutoPhase.FormattedValue = "Off";
            this.m_xScaleAutoPhase.Key = "XScaleAutoPhase";
            this.m_xScaleAutoPhase.Value = true;
            this.m_xScaleAutoPhase.WrapAround = true;
            this.m_xScaleAutoPhase.DefaultValue = true;
            #endregion
            #region xScaleAutoEvm
            this.m_xScaleAutoEvm.DisabledErrorMessage = "";
            this.m_xScaleAutoEvm.FormatProvider = null;
            this.m_xScaleAutoEvm.FormattedValue = "Off";
            this.m_xScaleAutoEvm.Key = "XScaleAutoEvm";
            this.m_xScaleAutoEvm.Value = true;
            this.m_xScaleAutoEvm.WrapAround = true;
            this.m_xScaleAutoEvm.DefaultValue = true;
            #endregion

            #region ChipOffset
            // Chip offset runs from 0 to 5120 in whole chips. The offset and the I/Q chip count
            // below are limited separately, so nothing here keeps their sum (up to 5120 + 5120 =
            // 10240) within either limit.
            this.m_ChipOffset.DefaultValue = 0;
            this.m_ChipOffset.Value = 0;
            this.m_ChipOffset.MaxValue = 5120;
            this.m_ChipOffset.MinValue = 0;

            this.m_ChipOffset.Key = "ChipOffset";
            this.m_ChipOffset.FormatString = "{0:D}";

            this.m_ChipOffset.DisplayName = "Chip Offset";
            this.m_ChipOffset.FormattedValueSuffix = "chips";
            this.m_ChipOffset.StepProvider = new ConstantStepProvider(1);
            this.m_ChipOffset.RpgProvider = new ConstantStepProvider(1);

            #endregion

            #region IqChips
            // I/Q chip count runs from 1 to 5120 and starts at 2560, the midpoint of the range.
            // The minimum of 1 keeps the count from reaching zero.
            this.m_IqChips.DefaultValue = 2560;
            this.m_IqChips.Value = 2560;
            this.m_IqChips.MaxValue = 5120;
            this.m_IqChips.MinValue = 1;

            // The "D" format prints the integer in decimal with no grouping, for example 2560.
            this.m_IqChips.FormatString = "{0:D}";
            this.m_IqChips.Key = "IqChips";

            this.m_IqChips.DisplayName = "I/Q Chips";
            this.m_IqChips.FormattedValueSuffix = "chips";
            this.m_IqChips.StepProvider = new ConstantStepProvider(1);
            this.m_IqChips.RpgProvider = new ConstantStepProvider(1);
            #endregion

            #region Interpolation
            // The three trace option flags start off. They share the SaveRecallType value used by
            // the parameter arrays.
            this.m_Interpolation.DisabledErrorMessage = "";
            this.m_Interpolation.FormatProvider = null;
            this.m_Interpolation.FormattedValue = "Off";
            this.m_Interpolation.Key = "Interpolation";
            this.m_Interpolation.SaveRecallType = 22;
            this.m_Interpolation.Value = false;
            this.m_Interpolation.WrapAround = true;
            #endregion

            #region FortyfiveDegRot
            this.m_FortyfiveDegRot.DisabledErrorMessage = "";
            this.m_FortyfiveDegRot.FormatProvider = null;
            this.m_FortyfiveDegRot.FormattedValue = "Off";
            // The key starts with a digit. Its array counterpart uses the same prefix.
            this.m_FortyfiveDegRot.Key = "45DegRot";
            this.m_FortyfiveDegRot.SaveRecallType = 22;
            this.m_FortyfiveDegRot.Value = false;
            this.m_FortyfiveDegRot.WrapAround = true;
            #endregion

            #region FullVector
            this.m_FullVector.DisabledErrorMessage = "";
            this.m_FullVector.FormatProvider = null;
            this.m_FullVector.FormattedValue = "Off";
            this.m_FullVector.Key = "FullVector";
            this.m_FullVector.SaveRecallType = 22;
            this.m_FullVector.Value = false;
            this.m_FullVector.WrapAround = true;
            #endregion

	    // Value is copied from DefaultValue, so the two start equal at 1.0.
	    this.m_XDelta.Key = "X Delta";
            this.m_XDelta.DefaultValue = 1.0;
            this.m_XDelta.Value = this.m_XDelta.DefaultValue;
        } 

        /// <summary>
        /// Creates the parameter arrays and gives each its key, size and save/recall type. The
        /// scale arrays have three elements, for Mag, Phase and Evm. The trace option arrays have
        /// two.
        /// </summary>
        private void InitializeArray()
        {
            this.m_yScaleDiv				   = new DoubleParameterArray();
            this.m_yScaleRef				   = new DoubleParameterArray();
            this.m_yScaleAuto				   = new BooleanParameterArray();
            this.m_xScaleDiv				   = new DoubleParameterArray();
            this.m_xScaleRef				   = new DoubleParameterArray();
            this.m_xScaleAuto				   = new BooleanParameterArray();

            // Wide array-level bounds. Initialize later narrows each element, for example Mag
            // per-division to 0.1 to 50.
            this.m_yScaleDiv.MaximumValue    = DoubleParameterMax;
            this.m_yScaleDiv.MinimumValue    = DoubleParameterMin;
            this.m_yScaleDiv.Key			 = "YScaleDiv";
            // Size 3 must be set before the constructor reads elements 0 to 2.
            this.m_yScaleDiv.Size			 = 3;
            this.m_yScaleDiv.SaveRecallType	 = 22;
            
            this.m_yScaleRef.MaximumValue    = DoubleParameterMax;
            this.m_yScaleRef.MinimumValue    = DoubleParameterMin;
            this.m_yScaleRef.Key			 = "YScaleRef";
            this.m_yScaleRef.Size			 = 3;
            this.m_yScaleRef.SaveRecallType	 = 22;
            
            // The enum arrays are built by a factory call that takes the default member, Center
            // here, unlike the double and boolean arrays, which use new.
            this.m_yScaleRefPos              = EnumParameterArray<YRefPosition>.EasyCreateEnumParameterArray(YRefPosition.Center, true);
            this.m_yScaleRefPos.Key			 = "YScaleRefPos";
            this.m_yScaleRefPos.Size		 = 3;
            this.m_yScaleRefPos.SaveRecallType = 22;
            // The loop bound reads Size, so this must follow the Size assignment to reach all
            // three elements. It fixes the member order to Top, Center, Bottom.
            for (int x = 0; x < m_yScaleRefPos.Size; x++)
            {
                m_yScaleRefPos[x].Members[YRefPosition.Top].Order    = 0;
                m_yScaleRefPos[x].Members[YRefPosition.Center].Order = 1;
                m_yScaleRefPos[x].Members[YRefPosition.Bottom].Order = 2;
            }

            // Array-level default for the Y auto flags. The elements are also set to true in
            // Initialize.
            this.m_yScaleAuto.DefaultValue   = true;
            this.m_yScaleAuto.Key			 = "YScaleAuto";
            this.m_yScaleAuto.Size			 = 3;
            this.m_yScaleAuto.SaveRecallType = 22;

            this.m_xScaleDiv.MaximumValue    = DoubleParameterMax;
            this.m_xScaleDiv.MinimumValue    = DoubleParameterMin;
            this.m_xScaleDiv.Key			 = "XScaleDiv";
            this.m_xScaleDiv.Size			 = 3;
            this.m_xScaleDiv.SaveRecallType	 = 22;

            this.m_xScaleRef.MaximumValue    = DoubleParameterMax;
            this.m_xScaleRef.MinimumValue    = DoubleParameterMin;
            this.m_xScaleRef.Key			 = "XScaleRef";
            this.m_xScaleRef.Size		     = 3;
            this.m_xScaleRef.SaveRecallType	 = 22;

            // The X reference position array defaults to Left, and its members are ordered Left,
            // Center, Right by the loop below.
            this.m_xScaleRefPos              = EnumParameterArray<XRefPosition>.EasyCreateEnumParameterArray(XRefPosition.Left, true);
            this.m_xScaleRefPos.Key			 = "XScaleRefPos";
            this.m_xScaleRefPos.Size		 = 3;
            this.m_xScaleRefPos.SaveRecallType = 22;
            for (int x = 0; x < m_xScaleRefPos.Size; x++)
            {
                m_xScaleRefPos[x].Members[XRefPosition.Left].Order   = 0;
                m_xScaleRefPos[x].Members[XRefPosition.Center].Order = 1;
                m_xScaleRefPos[x].Members[XRefPosition.Right].Order  = 2;
            }

            this.m_xScaleAuto.DefaultValue   = true;
            this.m_xScaleAuto.Key			 = "XScaleAuto";
            this.m_xScaleAuto.Size			 = 3;
            this.m_xScaleAuto.SaveRecallType = 22;

	    
	    // These arrays are only keyed and sized to 2 here. No element of them is configured or
	    // bound to SCPI in this class.
	    this.m_IqChipsArray  = new IntParameterArray();
            this.m_ChipOffsetArray = new IntParameterArray();
            this.m_InterpolationArray = new BooleanParameterArray();
	    this.m_VecConstlnArray = EnumParameterArray<VecConstlnEnum>.EasyCreateEnumParameterArray(VecConstlnEnum.VecAndConstln, true);
	    this.m_FullVectorArray = new BooleanParameterArray ();
	    this.m_FortyfiveDegRotArray = new BooleanParameterArray ();

            this.m_IqChipsArray.Key = "IqChipsArray";
            this.m_IqChipsArray.Size = 2;

            this.m_ChipOffsetArray.Key = "ChipOffsetArray";
            this.m_ChipOffsetArray.Size = 2;

            this.m_InterpolationArray.Key = "InterpolationArray";
            this.m_InterpolationArray.Size = 2;

	    this.m_VecConstlnArray.Key = "VecAndConstlnArray";
	    this.m_VecConstlnArray.Size = 2;

	    this.m_FullVectorArray.Key = "FullVectorArray";
	    this.m_FullVectorArray.Size = 2;

	    this.m_FortyfiveDegRotArray.Key = "45DegRotArray";
	    this.m_FortyfiveDegRotArray.Size = 2;
        }

        /// <summary>
        /// Registers the node tree in which single parameters sit under VIEW1 and whole scale
        /// arrays sit under one VIEW2 window address. For scpiName "X", chip offset becomes
        /// ":DISPlay:X:VIEW1:WINDow2:TRACe:COFFset".
        /// </summary>
        private void SetScpiCommands(string scpiName)
        {
            string s_Index = ":DISPlay:" + scpiName;

            // The six trace options all share the VIEW1:WINDow2:TRACe prefix. Only the leaf node
            // differs.
            this.SetScpiCommand(this.m_ChipOffset, s_Index + ":VIEW1:WINDow2:TRACe:COFFset");

            this.SetScpiCommand(this.m_FortyfiveDegRot, s_Index + ":VIEW1:WINDow2:TRACe:ROTQpi[:STATe]");

            // When scpiName is "RHO", Interpolation gets no VIEW1 node. The WPF path below
            // registers its WINDow2 node regardless.
            if (scpiName != "RHO")
            {
                this.SetScpiCommand(this.m_Interpolation, s_Index + ":VIEW1:WINDow2:TRACe:INTPolation[:STATe]");
            }
            
            this.SetScpiCommand(this.m_IqChips, s_Index + ":VIEW1:WINDow2:TRACe:IQCHips");

            this.SetScpiCommand(this.m_FullVector, s_Index + ":VIEW1:WINDow2:TRACe:FVECtor[:STATe]");

            this.SetScpiCommand(this.m_VecConstln, s_Index + ":VIEW1:WINDow2:TRACe:POLar");

            // The view selector and view number are registered only here. SetScpiCommandsWpf adds
            // no nodes for them.
            this.SetScpiCommand(this.m_ViewSwitch, s_Index + ":VIEW1[:SELect]");

            this.SetScpiCommand(this.m_ViewSwitchNum, s_Index + ":VIEW1:NSELect");

            // For scpiName "X" this gives ":DISPlay:X:VIEW2:WINDow<3>:TRACe", with WINDOW_NUMBER
            // inside the angle brackets.
            string winAddress = s_Index + ":VIEW2:WINDow<" + WINDOW_NUMBER + ">:TRACe";

            // Each scale array is bound as a whole to one node, passing false as the third
            // argument. The WPF path binds the elements one at a time instead.
            this.SetScpiCommand(this.m_xScaleAuto, winAddress + ":X[:SCALe]:COUPle", false);

            this.SetScpiCommand(this.m_xScaleRefPos, winAddress + ":X[:SCALe]:RPOSition", false);

            this.SetScpiCommand(this.m_xScaleRef, winAddress + ":X[:SCALe]:RLEVel", false);

            this.SetScpiCommand(this.m_xScaleDiv, winAddress + ":X[:SCALe]:PDIVision", false);

            this.SetScpiCommand(this.m_yScaleAuto, winAddress + ":Y[:SCALe]:COUPle", false);

            this.SetScpiCommand(this.m_yScaleRefPos, winAddress + ":Y[:SCALe]:RPOSition", false);

            this.SetScpiCommand(this.m_yScaleRef, winAddress + ":Y[:SCALe]:RLEVel", false);

            this.SetScpiCommand(this.m_yScaleDiv, winAddress + ":Y[:SCALe]:PDIVision", false);
        }

        /// <summary>
        /// Adds per-window nodes without the VIEW level. The trace options go under WINDow2, and
        /// each scale element goes under its own window number taken from the table below.
        /// </summary>
        private void SetScpiCommandsWpf(string scpiName)
        {
            // Add the WPF commands.
            string baseScpi = ":DISPlay:" + scpiName;
            // Same leaf nodes as in SetScpiCommands, with the ":VIEW1" level dropped.
            this.SetScpiCommand(this.m_ChipOffset, baseScpi + ":WINDow2:TRACe:COFFset");
            this.SetScpiCommand(this.m_FortyfiveDegRot, baseScpi + ":WINDow2:TRACe:ROTQpi[:STATe]");
            // Registered here with no check on scpiName.
            this.SetScpiCommand(this.m_Interpolation, baseScpi + ":WINDow2:TRACe:INTPolation[:STATe]");
            this.SetScpiCommand(this.m_IqChips, baseScpi + ":WINDow2:TRACe:IQCHips");
            this.SetScpiCommand(this.m_FullVector, baseScpi + ":WINDow2:TRACe:FVECtor[:STATe]");
            this.SetScpiCommand(this.m_VecConstln, baseScpi + ":WINDow2:TRACe:POLar");

            // Maps each array index to a window number: 0 to 3, 1 to 4 and 2 to 5. These indexes
            // must match the Mag, Phase and Evm alias indexes set in the constructor.
            WindowScpiCreationInfo[] scpiCreationInfos = new WindowScpiCreationInfo[]
                                                  {
                                                      new WindowScpiCreationInfo(0, 3), // Mag/Rho
                                                      new WindowScpiCreationInfo(1, 4), // Phase
                                                      new WindowScpiCreationInfo(2, 5), // Evm
                                                  };

            // Each pass binds the eight X and Y scale elements of one index to one window, so
            // three passes register 24 nodes.
            foreach (WindowScpiCreationInfo info in scpiCreationInfos)
            {
                int paramArrayIndex = info.ScpiIndex;
                // For the entry (1, 4) and scpiName "X", this is ":DISPlay:X:WINDow4". The Y
                // RLEVel node then becomes ":DISPlay:X:WINDow4:TRACe:Y[:SCALe]:RLEVel", bound to
                // m_yScaleRef[1], which is the same element that m_yScaleRefPhase was assigned
                // from.
                string winAddress = baseScpi + ":WINDow" + info.WindowIndex;

                // Here each array element is bound singly, unlike the whole-array binding in
                // SetScpiCommands.
                this.SetScpiCommand(this.m_xScaleAuto[paramArrayIndex], winAddress + ":TRACe:X[:SCALe]:COUPle");
                this.SetScpiCommand(this.m_xScaleRefPos[paramArrayIndex], winAddress + ":TRACe:X[:SCALe]:RPOSition");
                this.SetScpiCommand(this.m_xScaleRef[paramArrayIndex], winAddress + ":TRACe:X[:SCALe]:RLEVel");
                this.SetScpiCommand(this.m_xScaleDiv[paramArrayIndex], winAddress + ":TRACe:X[:SCALe]:PDIVision");
                this.SetScpiCommand(this.m_yScaleAuto[paramArrayIndex], winAddress + ":TRACe:Y[:SCALe]:COUPle");
                this.SetScpiCommand(this.m_yScaleRefPos[paramArrayIndex], winAddress + ":TRACe:Y[:SCALe]:RPOSition");
                this.SetScpiCommand(this.m_yScaleRef[paramArrayIndex], winAddress + ":TRACe:Y[:SCALe]:RLEVel");
                this.SetScpiCommand(this.m_yScaleDiv[paramArrayIndex], winAddress + ":TRACe:Y[:SCALe]:PDIVision");
            }
        }

        /// <summary>
        /// Holds one pair of array index and window number for SetScpiCommandsWpf.
        /// </summary>
        private class WindowScpiCreationInfo
        {
            /// <summary>
            /// Both values are set only here, because the setters are private, so a pair cannot
            /// change after it is built.
            /// </summary>
            public WindowScpiCreationInfo(int scpiIndex, int windowIndex)
            {
                this.ScpiIndex = scpiIndex;
                this.WindowIndex = windowIndex;
            }

            /// <summary>
            /// Index into the SCPI parameter arrays.
            /// </summary>
            public int ScpiIndex { get; private set; }

            /// <summary>
            /// WINDow number for the scpi node.
            /// </summary>
            public int WindowIndex { get; private set; }
        }
    }
}
