/*
 * Builds the measurement's display settings as keyed parameters and binds most of them to SCPI
 * commands. The constructor first fills in keys, defaults, ranges and step sizes, then registers
 * commands, so each parameter is set up before SCPI can reach it. Several ranges come from values
 * read once from the data dictionary: the super-segment indexes from "SuperSeg Num", and the
 * carrier-number range from "FFT Size" and "Segment Num". This code does not recompute those
 * ranges when the source values change later.
 */
using System;
using System.Windows.Forms;
using Agilent.TMFramework.DataAnalysis;
using Agilent.TMFramework.InstrumentIO;
using Keysight.NativeMemory.Arrays;
using BriroDor.Measurements.ISDBTEvmMeasurement;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application;
using System.IO.Ports;
using System.ComponentModel;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
    {
    /// <summary>
    /// Holds the display parameters under the state name "DisplayParams". Other code finds each
    /// parameter by the key string set on it.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class DisplayParmsStateFactory : StateFactoryBase
        {
        /// <summary>
        /// Source of the measurement settings read while ranges are computed. Only the constructor
        /// that takes a dictionary assigns it.
        /// </summary>
        IDataDictionary m_data;

        /// <summary>
        /// m_data must be assigned before InitializeDataObjects, which reads "SuperSeg Num", "FFT
        /// Size" and "Segment Num" from it.
        /// </summary>
        public DisplayParmsStateFactory(IDataDictionary data)
            : base("DisplayParams")
            {
            m_data = data;
            InitializeDataObjects();
            SetScpis();
            }

        /// <summary>
        /// Runs the same two steps as the other constructor, but without assigning a data
        /// dictionary.
        /// </summary>
        public DisplayParmsStateFactory()
            : base("DisplayParams")
            {
            InitializeDataObjects();
            SetScpis();
            }

        /// <summary>
        /// Number of carriers on the carrier axis, computed in InitializeDataObjects. Start and
        /// stop carrier numbers are limited to 0 through m_length - 1.
        /// </summary>
        private int m_length;

        private IEnumParameter m_ViewType = new EnumParameter<ViewType>(true, null);
        private IIntParameter m_ViewTypeNum = new IntParameter();
        private IEnumParameter m_WindowFocusIQ = new EnumParameter<QuadWindowTypeEnum>(true, null);
        private IEnumParameter m_WindowFocusFR = new EnumParameter<ChannelFreqResponseWindowTypeEnum>(true, null);
        private IEnumParameter m_WindowFocusSF = new EnumParameter<SpectralFlatnessWindowTypeEnum>(true, null);
        private IEnumParameter m_LayerSeg = new EnumParameter<LayerSegEnum>(true, null);
        private IEnumParameter m_LayerIndex = new EnumParameter<LayerEnum>(true, null);
        private IIntParameter m_SegIndex = new IntParameter();
        private IIntParameter m_superSegIndex = new IntParameter();
        private IIntParameter m_TmmConfigSuperSegIndex = new IntParameter();
        private IIntParameter m_StartCarrNum = new IntParameter();
        private IIntParameter m_StopCarrNum = new IntParameter();
        private IDoubleParameter m_aperture = new DoubleParameter();
        protected IBooleanParameter m_GraticuleOn = new BooleanParameter();
        protected IBooleanParameter m_BarGraphOn = new BooleanParameter();

        /// <summary>
        /// Sets key, default and current value for each parameter, and every value starts at its
        /// default. Parameters marked PerPreset are saved and recalled per preset.
        /// </summary>
        private void InitializeDataObjects()
            {
            m_ViewType.Key = "DispViewType";
            m_ViewType.DefaultValue = ViewType.Polar;
            m_ViewType.Value = m_ViewType.DefaultValue;
            m_ViewType.SaveRecallType = SaveRecallValueType.PerPreset;

            m_ViewTypeNum.Key = "DispViewTypeNum";
            m_ViewTypeNum.MinValue = 0;
            // Selectable view numbers run from 0 to 9.
            m_ViewTypeNum.MaxValue = 9;
            m_ViewTypeNum.DefaultValue = 0;
            m_ViewTypeNum.Value = 0;

            m_WindowFocusIQ.Key = "WindowFocus_IQ";
            m_WindowFocusIQ.DefaultValue = QuadWindowTypeEnum.MERVsCarrier;
            m_WindowFocusIQ.Value = m_WindowFocusIQ.DefaultValue;
            m_WindowFocusIQ.SaveRecallType = SaveRecallValueType.PerPreset;

            m_WindowFocusFR.Key = "WindowFocus_FR";
            m_WindowFocusFR.DefaultValue = ChannelFreqResponseWindowTypeEnum.AmpvsFreq;
            m_WindowFocusFR.Value = m_WindowFocusFR.DefaultValue;
            m_WindowFocusFR.SaveRecallType = SaveRecallValueType.PerPreset;

            m_WindowFocusSF.Key = "WindowFocus_SF";
            m_WindowFocusSF.DefaultValue = SpectralFlatnessWindowTypeEnum.SpectralFlatnessControl;
            m_WindowFocusSF.Value = m_WindowFocusSF.DefaultValue;
            m_WindowFocusSF.SaveRecallType = SaveRecallValueType.PerPreset;

            m_LayerSeg.Key = "LayerSegSelect";
            m_LayerSeg.DefaultValue = LayerSegEnum.All;
            m_LayerSeg.Value = m_LayerSeg.DefaultValue;
            m_LayerSeg.SaveRecallType = SaveRecallValueType.PerPreset;

            m_LayerIndex.Key = "LayerIndex";
            // Chained assignment sets both default and current value to LayerEnum.A in one
            // statement.
            m_LayerIndex.Value = m_LayerIndex.DefaultValue = LayerEnum.A;
            m_LayerIndex.SaveRecallType = SaveRecallValueType.PerPreset;

            m_SegIndex.Key = "SegIndex";
            m_SegIndex.DisplayName = "Segment Index";
            m_SegIndex.MinValue = 0;
            m_SegIndex.MaxValue = 12;
            m_SegIndex.DefaultValue = 0;
            m_SegIndex.Value = m_SegIndex.DefaultValue;

            m_superSegIndex.Key = "SuperSegIndex";
            m_superSegIndex.DisplayName = "Super Segment Index";
            m_superSegIndex.MinValue = 0;
            // The highest index is one less than the super-segment count. For example, a count of
            // 4 allows indices 0 through 3.
            m_superSegIndex.MaxValue = m_data.SafeGet<IIntParameter>("SuperSeg Num").Value - 1;
            m_superSegIndex.DefaultValue = 0;
            m_superSegIndex.Value = m_superSegIndex.DefaultValue;

            m_TmmConfigSuperSegIndex.Key = "TmmConfigSuperSegIndex";
            m_TmmConfigSuperSegIndex.DisplayName = "Super Segment Index";
            m_TmmConfigSuperSegIndex.MinValue = 0;
            m_TmmConfigSuperSegIndex.MaxValue = m_data.SafeGet<IIntParameter>("SuperSeg Num").Value - 1;
            m_TmmConfigSuperSegIndex.DefaultValue = 0;
            m_TmmConfigSuperSegIndex.Value = m_TmmConfigSuperSegIndex.DefaultValue;

            // Both on/off parameters start on, show "On", and wrap around when stepped past their
            // end.
            m_GraticuleOn.DisabledErrorMessage = "";
            m_GraticuleOn.FormatProvider = null;
            m_GraticuleOn.FormattedValue = "On";
            m_GraticuleOn.Key = "Evm Graticule On";
            m_GraticuleOn.SaveRecallType = SaveRecallValueType.PerPreset;
            m_GraticuleOn.DefaultValue = true;
            m_GraticuleOn.Value = m_GraticuleOn.DefaultValue;
            m_GraticuleOn.WrapAround = true;

            m_BarGraphOn.DisabledErrorMessage = "";
            m_BarGraphOn.FormatProvider = null;
            m_BarGraphOn.FormattedValue = "On";
            m_BarGraphOn.Key = "Bar Graph On";
            m_BarGraphOn.SaveRecallType = SaveRecallValueType.PerPreset;
            m_BarGraphOn.DefaultValue = true;
            m_BarGraphOn.Value = m_BarGraphOn.DefaultValue;
            m_BarGraphOn.WrapAround = true;

            // Worked example with a cast value of 8192 and a segment count of 1: nfft =
            // 8192*351/512+1 = 5617, perCarry = 5616/13 = 432, MidCarry = 433, and m_length =
            // (12/2)*432+433 = 3025. With 13 segments the first term is zero, so m_length =
            // 13*432+1 = 5617. All division is integer, so a segment count of 12 gives 1/2 = 0 and
            // drops the side term.
            int nfft = (int)m_data.SafeGet<IEnumParameter>("FFT Size").Value * 351 / 512 + 1;
            int numSeg = m_data.SafeGet<IIntParameter>("Segment Num").Value;
            int perCarry = (nfft - 1) / 13;
            int MidCarry = numSeg * perCarry + 1;

            m_length = (13 - numSeg) / 2 * perCarry + MidCarry;

            m_StartCarrNum.Key = "StartCarrNum";
            m_StartCarrNum.DisplayName = "Start Carrier Number";
            m_StartCarrNum.MinValue = 0;
            m_StartCarrNum.MaxValue = m_length - 1;
            m_StartCarrNum.DefaultValue = m_StartCarrNum.MinValue;
            m_StartCarrNum.Value = m_StartCarrNum.DefaultValue;
            // Knob turns move by one carrier, and step keys move by 50.
            m_StartCarrNum.RpgProvider = new ConstantStepProvider(1);
            m_StartCarrNum.StepProvider = new ConstantStepProvider(50);

            m_StopCarrNum.Key = "StopCarrNum";
            m_StopCarrNum.DisplayName = "Stop Carrier Number";
            // The stop minimum is copied from the start value once, here. It is therefore 0 and
            // does not follow later start changes through this code.
            m_StopCarrNum.MinValue = m_StartCarrNum.Value;
            m_StopCarrNum.MaxValue = m_length - 1;
            // Stop defaults to the last carrier, so the default span covers all m_length carriers.
            m_StopCarrNum.DefaultValue = m_StopCarrNum.MaxValue;
            m_StopCarrNum.Value = m_StopCarrNum.DefaultValue;
            m_StopCarrNum.RpgProvider = new ConstantStepProvider(1);
            m_StopCarrNum.StepProvider = new ConstantStepProvider(50);

            m_aperture.Key = "Aperture";
            // Aperture runs from 0.1 to 50 and is shown with one decimal and a percent sign. The
            // knob moves it by 0.1 and step keys by 1.
            m_aperture.MinValue = 0.1;
            m_aperture.MaxValue = 50;
            m_aperture.DefaultValue = 1;
            m_aperture.Value = m_aperture.DefaultValue;
            m_aperture.RpgProvider = new ConstantStepProvider(0.1);
            m_aperture.StepProvider = new ConstantStepProvider(1);
            m_aperture.FormatString = "{0:F1}";
            m_aperture.Accuracy = AccuracyFactory.Fixed(2);
            m_aperture.FormattedValueSuffix = "%";
            m_aperture.DisplayName = "Group Delay Aperture";
            }

        /// <summary>
        /// Registers a SCPI path for each parameter that has one. The three window-focus parameters
        /// and m_GraticuleOn get no command here.
        /// </summary>
        private void SetScpis()
            {
            SetScpiCommand(m_BarGraphOn, ":DISPlay:EVM:GIRBar[:STATe]");
            SetScpiCommand(m_ViewType, ":DISPlay:EVM:VIEW1[:SELect]");
            SetScpiCommand(m_ViewTypeNum, ":DISPlay:EVM:VIEW1:NSELect");
            SetScpiCommand(m_StartCarrNum, ":DISPlay:EVM:CARRier:STARt");
            SetScpiCommand(m_StopCarrNum, ":DISPlay:EVM:CARRier:STOP");
            SetScpiCommand(m_LayerSeg, ":DISPlay:EVM:DTYPe");
            SetScpiCommand(m_superSegIndex, ":DISPlay:EVM:SSINdex");
            SetScpiCommand(m_TmmConfigSuperSegIndex, ":DISPlay:EVM:TMMConfig:SSINdex");
            SetScpiCommand(m_LayerIndex, ":DISPlay:EVM:LAYer");
            SetScpiCommand(m_SegIndex, ":DISPlay:EVM:SEGindex");
            SetScpiCommand(m_aperture, ":DISPlay:EVM:GDELay:APERture");
            // Registers the shorter GD path as a second name for the same aperture parameter, so
            // both paths reach one value.
            SetScpiCommandAlias(m_aperture, ":DISPlay:EVM:GD:APERture", true, true);
            }
        }
    }
