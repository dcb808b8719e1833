/*
 * Creates the display parameters for a measurement and binds them to SCPI commands under
 * ":DISPlay:" plus the measurement node, and again under the alias node when one is given. The
 * parameters cover view selection, view switch with its number, and the Y-axis reference level,
 * scale per division, reference position and auto-scale. The dictionary passed to the constructor
 * is not read, so every parameter is created new. Each Y-axis parameter is registered under two
 * window paths, so both paths reach the same object. The view selection parameter gets no SCPI
 * command here.
 */
using System.ComponentModel;
using BriroDor.Device;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.TxSpur
{
    [DesignerCategory("")]
    public class DisplayStateFactory : StateFactoryBase
    {
        /// <summary>
        /// The two window prefixes are joined with each of the four Y-scale suffixes below, giving
        /// eight Y-axis command paths for each node.
        /// </summary>
        private const string ViewWindowScpiNode = ":VIEW1:WINDow";
        private const string WindowScpiNode = ":WINDow1";
        private const string YRefScpiNode = ":TRACe:Y[:SCALe]:RLEVel";
        private const string YPDivScpiNode = ":TRACe:Y[:SCALe]:PDIVision";
        private const string YRPosScpiNode = ":TRACe:Y[:SCALe]:RPOSition";
        private const string YAutoScpiNode = ":TRACe:Y[:SCALe]:COUPle";
        /// <summary>
        /// Only m_viewSelection has no command bound in this class; the other six fields are
        /// exposed through SCPI.
        /// </summary>
        private IEnumParameter m_viewSelection;
        private IEnumParameter _viewSwitch;
        private IIntParameter _viewSwitchNum;
        private IAmplitudeParameter m_YRefLevel;
        private IRelativeAmplitudeParameter m_YScalePerDiv;
        private IEnumParameter m_YRefPosition;
        private IBooleanParameter m_YAutoScale;


        /// <summary>
        /// DisplayStateFactory
        /// </summary>
        public DisplayStateFactory(InstInterfaces.IDataDictionary data, string scpiName, string aliasNode = null)
            : base("DisplayStateFactory")
        {
            DefineDataObjects(data);
            SetupScpiCommand(scpiName);
            if (aliasNode != null)
                SetupScpiCommand(aliasNode);
        }

     
        private void DefineDataObjects(BriroDor.InstInterfaces.IDataDictionary data)
        {
            

            m_viewSelection = new EnumParameter<ViewSelect>(true, null);
            m_viewSelection.DefaultValue = ViewSelect.Lowest;
            m_viewSelection.Key = "ViewSelection";
            m_viewSelection.Value = ViewSelect.Lowest;

            _viewSwitch = new EnumParameter<ViewSelection>(true, null);
            _viewSwitch.DefaultValue = ViewSelection.WorstSegment;
            _viewSwitch.Key = "ViewSwitch";
            // Value is copied from DefaultValue, so the start value stays matched if the default
            // is changed.
            _viewSwitch.Value = _viewSwitch.DefaultValue;
            _viewSwitch.SaveRecallType = SaveRecallTypes.NoSaveRecall;


            _viewSwitchNum = new IntParameter();
            _viewSwitchNum.Key = "ViewSwitchNum";
            // The view switch number is limited to 1 through 6 and starts at 1.
            _viewSwitchNum.MaxValue = 6;
            _viewSwitchNum.MinValue = 1;
            _viewSwitchNum.DefaultValue = 1;
            _viewSwitchNum.Value = _viewSwitchNum.DefaultValue;
            _viewSwitchNum.SaveRecallType = SaveRecallTypes.NoSaveRecall;


            // The reference level spans -250 to 250 and is shown with two decimals and a dBm
            // suffix. The step provider moves it by 10 and the Rpg provider by 1.
            m_YRefLevel = new AmplitudeParameter();
            m_YRefLevel.DefaultValue = 0;
            m_YRefLevel.DisplayName = "Y Ref";
            m_YRefLevel.FormatString = "{0:F2}dBm";
            m_YRefLevel.Key = "YRefLevel";
            m_YRefLevel.MaxValue = 250;
            m_YRefLevel.MinValue = -250;
            m_YRefLevel.NanAllowed = false;
            m_YRefLevel.SaveRecallType = SaveRecallTypes.NoSaveRecall;
            ((AmplitudeParameter)m_YRefLevel).Value = 0;
            m_YRefLevel.Accuracy = new FixedAccuracy(2);
            m_YRefLevel.StepProvider = new ConstantStepProvider(10);
            m_YRefLevel.RpgProvider = new ConstantStepProvider(1);


            // The scale per division spans 0.1 to 20 dB with a default of 10. Unlike the reference
            // level, it uses a six-per-decade step provider and a digit-based Rpg provider.
            m_YScalePerDiv = new RelativeAmplitudeParameter();
            m_YScalePerDiv.DefaultValue = 10;
            m_YScalePerDiv.DisplayName = "Y Scale/Div";
            m_YScalePerDiv.FormatString = "{0:A5}dB";
            m_YScalePerDiv.FormattedValue = "10.000 dB";
            m_YScalePerDiv.Key = "YScalePerDiv";
            m_YScalePerDiv.MaxValue = 20;
            m_YScalePerDiv.MinValue = 0.1;
            m_YScalePerDiv.NanAllowed = false;
            m_YScalePerDiv.SaveRecallType = SaveRecallTypes.NoSaveRecall;
            ((RelativeAmplitudeParameter)m_YScalePerDiv).Value = 10;
            m_YScalePerDiv.Accuracy = new FixedAccuracy(1);
            m_YScalePerDiv.StepProvider = new SixPPDStepProvider();
            m_YScalePerDiv.RpgProvider = new DigitStepProvider(2);

            // The reference position starts at Top, and auto-scale below starts On.
            m_YRefPosition = new EnumParameter<YRefPosition>(true, null);
            m_YRefPosition.DefaultValue = YRefPosition.Top;
            m_YRefPosition.Key = "YRefPosition";
            m_YRefPosition.SaveRecallType = SaveRecallTypes.NoSaveRecall;
            m_YRefPosition.Value = YRefPosition.Top;


            m_YAutoScale = new BooleanParameter();
            m_YAutoScale.DefaultValue = true;
            m_YAutoScale.FormatProvider = null;
            m_YAutoScale.FormattedValue = "On";
            m_YAutoScale.Key = "YAutoScale";
            m_YAutoScale.SaveRecallType = SaveRecallTypes.NoSaveRecall;
            m_YAutoScale.Value = true;
            m_YAutoScale.WrapAround = true;

        }

        /// <summary>
        /// Set SCPI command for display
        /// </summary>
        /// <param name="node"></param>
        protected void SetupScpiCommand(string node)
        {
            // For node "X" the reference level is bound to both
            // ":DISPlay:X:VIEW1:WINDow:TRACe:Y[:SCALe]:RLEVel" and
            // ":DISPlay:X:WINDow1:TRACe:Y[:SCALe]:RLEVel".
            string cmdNode = ":DISPlay:"+node;
            SetScpiCommandForYScale(cmdNode + ViewWindowScpiNode);
            SetScpiCommandForYScale(cmdNode + WindowScpiNode);

            // The view switch commands are bound once per node, unlike the Y-scale commands, which
            // are bound twice.
            SetScpiCommand(_viewSwitch, cmdNode + ":VIEW1[:SELect]", true, true);
            SetScpiCommand(_viewSwitchNum, cmdNode + ":VIEW1:NSELect", true, true);

        }

        /// <summary>
        /// Set SCPI command for Y scale
        /// </summary>
        /// <param name="displayWindowScpiNode"></param>
        private void SetScpiCommandForYScale(string displayWindowScpiNode)
        {
            // The same parameter objects are passed on each call, so every window path for every
            // node reads and writes one shared value.
            SetScpiCommand(m_YRefLevel, displayWindowScpiNode + YRefScpiNode);
            SetScpiCommand(m_YScalePerDiv, displayWindowScpiNode + YPDivScpiNode);
            SetScpiCommand(m_YRefPosition, displayWindowScpiNode + YRPosScpiNode);
            SetScpiCommand(m_YAutoScale,displayWindowScpiNode + YAutoScpiNode);
        }
    }
}
