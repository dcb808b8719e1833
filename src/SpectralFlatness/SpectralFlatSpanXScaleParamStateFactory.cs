/*
 * Builds the four X-axis settings of the flatness trace view: scale per division, reference value,
 * reference position and auto-scaling. Each is then bound to a SCPI command path. The
 * constructor's data dictionary is passed to ConfigureComponent but is not used there.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System.ComponentModel;
using MeasCore;
using Keysight.Ccl.Api.UI;
using BriroDor.Application.ResourceCatalog;
using BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements.SpectralFlatness
{
    [DesignerCategory("")]

    public class SpectralFlatSpanXScaleParamStateFactory : StateFactoryBase
    {
        private IDoubleParameter m_xScaleDiv;
        private IDoubleParameter m_xRefValue;
        private IEnumParameter m_xRefPos;
        private IBooleanParameter m_xAutoScaling;

        public SpectralFlatSpanXScaleParamStateFactory(IDataDictionary data)
            : base("SpectralFlatSpanXScaleParamStateFactory")
        {
            // InitializeComponent must run first, because ConfigureComponent passes the fields it
            // creates to SetScpiCommand.
            InitializeComponent();
            // The initializer cleared each command and query to null through _scpiExtender; this
            // step assigns the command strings.
            ConfigureComponent(data);
        }

        /**************************************************************
         * InitializeComponent
         * define data objects, as well as initial values or default values
         * *************************************************************/
        private void InitializeComponent()
        {

            //-----------------------------
            // constructor
            //-----------------------------
            m_xScaleDiv = new DoubleParameter();
            m_xRefValue = new DoubleParameter();
            m_xAutoScaling = new BooleanParameter();
            m_xRefPos = new EnumParameter<BriroDor.Types.XRefPositionIQ>(true, null);
          
            //-----------------------------
            // XScaleDiv
            //-----------------------------
            m_xScaleDiv.CustomerVisible = true;
            m_xScaleDiv.DisabledErrorMessage = "";
            m_xScaleDiv.DisplayName = SoftpanelResources.XScale;
            m_xScaleDiv.FormatString = "{0:F1}";
            m_xScaleDiv.FormattedValueSuffix = "carr";
            m_xScaleDiv.Key = NameStrings.XScalePerDiv_RfEnv;
            m_xScaleDiv.DynamicMax = null;
            m_xScaleDiv.DynamicMin = null;
            m_xScaleDiv.EntryQuantizer = null;
            FixedAccuracy accu = new FixedAccuracy(1);
            m_xScaleDiv.Accuracy = accu;
            ConstantStepProvider rpgProvider = new ConstantStepProvider(1.0);
            m_xScaleDiv.StepProvider = rpgProvider;
            m_xScaleDiv.RpgProvider = rpgProvider; // for RPG stepping
            m_xScaleDiv.DefaultValue = 5.2;
            m_xScaleDiv.Value = 5.2;
            m_xScaleDiv.MinValue = 0.1;
            m_xScaleDiv.MaxValue = 204.8;
            m_xScaleDiv.NanAllowed = false;
            _scpiExtender.SetScpiCommand(m_xScaleDiv, null);
            _scpiExtender.SetScpiQuery(m_xScaleDiv, null);

            //-----------------------------
            // XRefLevel
            //-----------------------------
            m_xRefValue.CustomerVisible = true;
            m_xRefValue.Key = NameStrings.XRefLevel_RfEnv;
            m_xRefValue.DisabledErrorMessage = "";
            m_xRefValue.DisplayName = "XRefValue";
            m_xRefValue.FormatString = "{0:F1}";
            m_xRefValue.FormattedValueSuffix = "carr";
            m_xRefValue.DynamicMax = null;
            m_xRefValue.DynamicMin = null;
            m_xRefValue.EntryQuantizer = null;
            accu = new FixedAccuracy(1);
            m_xRefValue.Accuracy = accu;
            ConstantStepProvider rpgProvider1 = new ConstantStepProvider(1.0);
            m_xRefValue.StepProvider = rpgProvider1;
            m_xRefValue.RpgProvider = rpgProvider1;
            m_xRefValue.DefaultValue = -26;
            m_xRefValue.MinValue = -1024;
            m_xRefValue.MaxValue = 1024;
            m_xRefValue.NanAllowed = false;
            m_xRefValue.Value = -26;
            _scpiExtender.SetScpiCommand(m_xRefValue, null);
            _scpiExtender.SetScpiQuery(m_xRefValue, null);

            //-----------------------------
            // XRefPosition
            //-----------------------------
            m_xRefPos.CustomerVisible = true;
            m_xRefPos.DisplayName = SoftpanelResources.ReferencePosition;
            m_xRefPos.DisabledErrorMessage = "";
            m_xRefPos.Key = NameStrings.XRefPosition_RfEnv;


            m_xRefPos.DefaultValue = BriroDor.Types.XRefPositionIQ.Left;
            m_xRefPos.FormattedValue = "Left";
            m_xRefPos.Value = BriroDor.Types.XRefPositionIQ.Left;
            _scpiExtender.SetScpiCommand(m_xRefPos, null);
            _scpiExtender.SetScpiQuery(m_xRefPos, null);

            //-----------------------------
            // XAutoScaling
            //-----------------------------
            m_xAutoScaling.CustomerVisible = true;
            m_xAutoScaling.DisplayName = SoftpanelResources.AutoScaling;
            m_xAutoScaling.DisabledErrorMessage = "";
            m_xAutoScaling.Key = NameStrings.XAutoScale_RfEnv;

            m_xAutoScaling.DefaultValue = OnOff.On == OnOff.On;
            m_xAutoScaling.Value = m_xAutoScaling.DefaultValue;
            m_xAutoScaling.WrapAround = true;
        }

        /**************************************************************
         * ConfigureComponent
         * register SCPI commands
         *************************************************************/
        private void ConfigureComponent(IDataDictionary data)
        {
            // All four paths share the X[:SCALe] branch; in SCPI syntax the bracketed SCALe node
            // is optional, so it may be left out.
            SetScpiCommand(m_xScaleDiv, ":DISPlay:FLATness:VIEW1:WINDow1:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_xRefValue, ":DISPlay:FLATness:VIEW1:WINDow1:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_xRefPos, ":DISPlay:FLATness:VIEW1:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_xAutoScaling, ":DISPlay:FLATness:VIEW1:WINDow1:TRACe:X[:SCALe]:COUPle");
        }
    }
}
