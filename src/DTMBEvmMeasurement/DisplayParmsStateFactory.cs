/*
 * Holds the display state of the EVM measurement: the selected view, window focus per view family,
 * the graticule and bar graph toggles, and a start/stop carrier range. Both constructors first
 * initialize every parameter with key, default and limits, then attach SCPI commands, so the
 * parameters are fully configured before any command is bound. Only the view type, view number and
 * carrier range get SCPI commands here. The other parameters hold state that takes part in full
 * save/recall.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    [DesignerCategory("")]
    public class DisplayParmsStateFactory : StateFactoryBase
    {
        // Fields.

        private IEnumParameter m_ViewType = new EnumParameter<ViewType>(true, null);
        /// <summary>
        /// Numeric view selector, kept apart from the enum-based m_ViewType and bound to its own
        /// SCPI command.
        /// </summary>
        private IIntParameter m_ViewTypeNum = new IntParameter();
        #region Graticule
        protected IBooleanParameter m_GraticuleOn = new BooleanParameter();
        #endregion
        //Bar Graph
        protected IBooleanParameter m_BarGraphOn = new BooleanParameter();

        /// <summary>
        /// Each window-focus enum holds the focused window for one view family, so switching
        /// families does not lose the focus chosen in another.
        /// </summary>
        private IEnumParameter m_WindowFocusIQ = new EnumParameter<IqErrorQuadWindowTypeEnum>(true, null);  // save/recall for WindowFocus part for IQErrorQuad
        private IEnumParameter m_WindowFocusFR = new EnumParameter<ChannelFreqResponseWindowTypeEnum>(true, null);  // save/recall for WindowFocus part for FreqResponse
        private IEnumParameter m_WindowFocusSF = new EnumParameter<SpectralFlatnessWindowTypeEnum>(true, null);  // save/recall for WindowFocus part for SF

        /// <summary>
        /// Both carrier bounds are indices within 0 to 3779, so the default range 0 to 3779 covers
        /// 3780 carriers.
        /// </summary>
        private IIntParameter m_StartCarrNum = new IntParameter();
        private IIntParameter m_StopCarrNum = new IntParameter();

        // Constructor.
        public DisplayParmsStateFactory(IDataDictionary data) : base("DisplayParams")
        {
            // Runs the same setup as the parameterless constructor.
            InitializeDataObjects();
            SetScpis();
        }
        public DisplayParmsStateFactory() : base("DisplayParams")
        {
            InitializeDataObjects();
            SetScpis();
        }
        // Initialize data objects.
        private void InitializeDataObjects()
        {
            // Starts in Polar view and is kept only in a full save/recall.
            m_ViewType.Key = "DispViewType";
            m_ViewType.DefaultValue = ViewType.Polar;
            m_ViewType.Value = m_ViewType.DefaultValue;
            m_ViewType.SaveRecallType = SaveRecallType.FullOnly;

            m_WindowFocusIQ.Key = "WindowFocus_IQ"; // save/recall for WindowFocus part for IQErrorQuad
            m_WindowFocusIQ.DefaultValue = IqErrorQuadWindowTypeEnum.MERVsCarrier;
            m_WindowFocusIQ.Value = m_WindowFocusIQ.DefaultValue;
            m_WindowFocusIQ.SaveRecallType = SaveRecallType.FullOnly;

            m_WindowFocusFR.Key = "WindowFocus_FR"; // save/recall for WindowFocus part for FreqResponse
            m_WindowFocusFR.DefaultValue = ChannelFreqResponseWindowTypeEnum.AmpvsFreq;
            m_WindowFocusFR.Value = m_WindowFocusFR.DefaultValue;
            m_WindowFocusFR.SaveRecallType = SaveRecallType.FullOnly;

            m_WindowFocusSF.Key = "WindowFocus_SF"; // save/recall for WindowFocus part for SF
            m_WindowFocusSF.DefaultValue = SpectralFlatnessWindowTypeEnum.SpectralFlatnessControl;
            m_WindowFocusSF.Value = m_WindowFocusSF.DefaultValue;
            m_WindowFocusSF.SaveRecallType = SaveRecallType.FullOnly;

            // Limited to 0 through 5 and starts at 0; unlike the view enum, no save/recall type is
            // set here.
            m_ViewTypeNum.Key = "DispViewTypeNum";
            m_ViewTypeNum.MinValue = 0;
            m_ViewTypeNum.MaxValue = 5;
            m_ViewTypeNum.DefaultValue = 0;
            m_ViewTypeNum.Value = 0;

            #region Graticule
            m_GraticuleOn.DisabledErrorMessage = "";
            m_GraticuleOn.FormatProvider = null;

            // The formatted text is set before Value, and Value is then set to the default. The
            // default is on.
            m_GraticuleOn.FormattedValue = "On";
            m_GraticuleOn.Key = "Evm Graticule On";
            m_GraticuleOn.SaveRecallType = SaveRecallType.FullOnly;
            m_GraticuleOn.DefaultValue = true;
            m_GraticuleOn.Value = m_GraticuleOn.DefaultValue;
            // With WrapAround set, stepping past either end of the parameter wraps around to the
            // other end.
            m_GraticuleOn.WrapAround = true;
            #endregion
            m_BarGraphOn.DisabledErrorMessage = "";
            m_BarGraphOn.FormatProvider = null;

            m_BarGraphOn.FormattedValue = "On";
            m_BarGraphOn.Key = "Bar Graph On";
            m_BarGraphOn.SaveRecallType = SaveRecallType.FullOnly;
            // The bar graph starts off, unlike the graticule.
            m_BarGraphOn.DefaultValue = false;
            m_BarGraphOn.Value = m_BarGraphOn.DefaultValue;
            m_BarGraphOn.WrapAround = true;

            // start carrier number
            m_StartCarrNum.Key = "StartCarrNum";
            m_StartCarrNum.DisplayName = "Start Carrier Number";
            m_StartCarrNum.MinValue = 0;
            m_StartCarrNum.MaxValue = 3779;
            m_StartCarrNum.DefaultValue = m_StartCarrNum.MinValue;
            m_StartCarrNum.Value = m_StartCarrNum.DefaultValue;
            // The knob moves the start carrier one at a time, while step keys move it by 50, for
            // example 100 to 150.
            m_StartCarrNum.RpgProvider = new ConstantStepProvider(1);
            m_StartCarrNum.StepProvider = new ConstantStepProvider(50);

            // stop carrier number
            m_StopCarrNum.Key = "StopCarrNum";
            m_StopCarrNum.DisplayName = "Stop Carrier Number";
            // The stop minimum takes the start value at this moment, which is 0. It is a copied
            // int and does not follow later changes to the start carrier.
            m_StopCarrNum.MinValue = m_StartCarrNum.Value;
            m_StopCarrNum.MaxValue = 3779;
            // Defaults to the maximum, so the initial range spans every carrier.
            m_StopCarrNum.DefaultValue = m_StopCarrNum.MaxValue;
            m_StopCarrNum.Value = m_StopCarrNum.DefaultValue;
            m_StopCarrNum.RpgProvider = new ConstantStepProvider(1);
            m_StopCarrNum.StepProvider = new ConstantStepProvider(50);
        }

        // SCPI settings.
        private void SetScpis()
        {
            // Only these four parameters are reachable by SCPI in this class.
            SetScpiCommand(m_ViewType, ":DISPlay:EVM:VIEW1[:SELect]");
            SetScpiCommand(m_ViewTypeNum, ":DISPlay:EVM:VIEW1:NSELect");

            SetScpiCommand(m_StartCarrNum, ":DISPlay:EVM:CARRier:STARt");
            SetScpiCommand(m_StopCarrNum, ":DISPlay:EVM:CARRier:STOP");
        }
    }
}
