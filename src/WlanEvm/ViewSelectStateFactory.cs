/*
 * Builds the display-view settings for one measurement node and binds each one to a SCPI command
 * path. The constructor stores the node name and then calls DefineDataObjects, which creates every
 * parameter with its key, default, range, step sizes and save/recall type. DefineViewSelect is a
 * virtual step of that call: it uses the node name and the license flags in the "PlatformDatabase"
 * table to pick the view defaults, enable view members and set the view-number limit. Initialize
 * then builds the ":DISPlay:<node>" prefix and hands it to SetupScpiCommand. The order is
 * required, since the view setup reads the stored node name and the command binding needs the
 * parameters to exist.
 */
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.WlanEvm
{
	/// <summary>
	/// Sets the view to the proper displays
	/// </summary>
    [DesignerCategory("")]
    public class ViewSelectStateFactory : StateFactoryBase
    {
        protected IEnumParameter m_viewSelect;
        protected IIntParameter m_ViewSelectNum;
        protected IEnumParameter m_VecConstln;
        protected IIntParameter m_ViewIQPoints;
        protected IIntParameter m_ViewIQPointsOffset;
        protected IDoubleParameter m_ViewIQRotation;
        protected IBooleanParameter m_ViewIQRotationState;
        protected IBooleanParameter m_ViewFullVector;
        protected IBooleanParameter m_ViewSmoothTrace;
        protected IIntParameter m_ViewSmoothWindowLength;
        /// <summary>
        /// Starts as "" and is replaced in the constructor before any method reads it.
        /// </summary>
        private string _measNode = "";

        public ViewSelectStateFactory(IDataDictionary data, string strMeasNode)
			: base ("ViewSelectStateFactory")
		{
            // This must come before DefineDataObjects because DefineViewSelect branches on
            // _measNode. An override of that virtual method runs before a derived class's
            // constructor body, so it cannot rely on fields that class sets.
            _measNode = strMeasNode;

			DefineDataObjects(data);
			// This runs after DefineDataObjects because SetupScpiCommand passes the parameter
			// fields, which are null until they are created there.
			Initialize(strMeasNode);
		}

        protected void DefineDataObjects(IDataDictionary data)
        {
            DefineViewSelect(data);

            m_VecConstln = new EnumParameter<VecConstlnEnum>(true, null);
            m_VecConstln.DefaultValue = VecConstlnEnum.CONSTLN;
            // Each parameter copies its default into Value, so it starts at its default.
            m_VecConstln.Value = m_VecConstln.DefaultValue;
            m_VecConstln.Key = NameStrings.VecConstln;

            m_ViewIQPoints = new IntParameter();
            m_ViewIQPoints.Key = NameStrings.ViewIQPoints;
            m_ViewIQPoints.DisplayName = "IQ Points";
            m_ViewIQPoints.MinValue = 1;
            // The allowed range is 1 to 24564 symbols. The knob moves by 1 and the step keys move
            // by 10.
            m_ViewIQPoints.MaxValue = 24564;
            m_ViewIQPoints.DefaultValue = 60;
            m_ViewIQPoints.RpgProvider = new ConstantStepProvider(1d);
            m_ViewIQPoints.StepProvider = new ConstantStepProvider(10d);
            m_ViewIQPoints.Value = m_ViewIQPoints.DefaultValue;
            m_ViewIQPoints.FormattedValueSuffix = "symbols";
            m_ViewIQPoints.SaveRecallType = SaveRecallTypes.TraceData;

            m_ViewIQPointsOffset = new IntParameter();
            m_ViewIQPointsOffset.Key = NameStrings.ViewIQPointsOffset;
            m_ViewIQPointsOffset.DisplayName = "I/Q Points Offset";
            // Only a lower bound of 0 is set here, and this code sets no upper limit.
            m_ViewIQPointsOffset.MinValue = 0;
            m_ViewIQPointsOffset.DefaultValue = 0;
            m_ViewIQPointsOffset.RpgProvider = new ConstantStepProvider(1d);
            m_ViewIQPointsOffset.StepProvider = new ConstantStepProvider(10d);
            m_ViewIQPointsOffset.Value = m_ViewIQPointsOffset.DefaultValue;
            m_ViewIQPointsOffset.FormattedValueSuffix = "symbols";
            m_ViewIQPointsOffset.SaveRecallType = SaveRecallTypes.TraceData;

            m_ViewIQRotation = new DoubleParameter();
            m_ViewIQRotation.DefaultValue = 45;
            m_ViewIQRotation.Value = m_ViewIQRotation.DefaultValue;
            m_ViewIQRotation.DisabledErrorMessage = "";
            m_ViewIQRotation.EntryQuantizer = null;
            m_ViewIQRotation.FormatString = "{0:F1}";
            m_ViewIQRotation.FormattedValue = "1.0";
            m_ViewIQRotation.MinValue = 0;
            // The rotation ranges from 0 to 359.5 degrees. The knob moves by 0.5 and a step key by
            // 7.5, so two step-key presses from the default of 45 give 60. FormatString shows one
            // decimal, for example "45.0".
            m_ViewIQRotation.MaxValue = 359.5;
            m_ViewIQRotation.Key = NameStrings.ViewIQRotation;
            m_ViewIQRotation.RpgTicksPerRevolution = 1;
            m_ViewIQRotation.DisplayName = "I/Q Rotation";
            m_ViewIQRotation.RpgProvider = new ConstantStepProvider(.5);
            m_ViewIQRotation.StepProvider = new ConstantStepProvider(7.5);
            m_ViewIQRotation.FormattedValueSuffix = "°";

            m_ViewIQRotationState = new BooleanParameter();
            m_ViewIQRotationState.Key = NameStrings.ViewIQRotationState;
            m_ViewIQRotationState.DisplayName = "IQ Rotation State";
            m_ViewIQRotationState.DefaultValue = false;
            m_ViewIQRotationState.Value = m_ViewIQRotationState.DefaultValue;
            m_ViewIQRotationState.SaveRecallType = SaveRecallTypes.TraceData;

            m_ViewFullVector = new BooleanParameter();
            m_ViewFullVector.Key = NameStrings.ViewFullVector;
            m_ViewFullVector.DisplayName = "Full Vector";
            m_ViewFullVector.DefaultValue = false;
            m_ViewFullVector.Value = m_ViewFullVector.DefaultValue;
            m_ViewFullVector.SaveRecallType = SaveRecallTypes.TraceData;

            m_ViewSmoothTrace = new BooleanParameter();
            m_ViewSmoothTrace.Key = NameStrings.ViewSmoothTrace;
            m_ViewSmoothTrace.DisplayName = "Smooth";
            m_ViewSmoothTrace.DefaultValue = false;
            m_ViewSmoothTrace.Value = m_ViewSmoothTrace.DefaultValue;
            m_ViewSmoothTrace.SaveRecallType = SaveRecallTypes.TraceData;

            // The smoothing length ranges from 1 to 21847 symbols and starts at 1.
            m_ViewSmoothWindowLength = new IntParameter();
            m_ViewSmoothWindowLength.Key = NameStrings.ViewSmoothWindowLength;
            m_ViewSmoothWindowLength.DisplayName = "Smooth Window Length";
            m_ViewSmoothWindowLength.MinValue = 1;
            m_ViewSmoothWindowLength.MaxValue = 21847;
            m_ViewSmoothWindowLength.DefaultValue = 1;
            m_ViewSmoothWindowLength.RpgProvider = new ConstantStepProvider(1d);
            m_ViewSmoothWindowLength.StepProvider = new ConstantStepProvider(10d);
            m_ViewSmoothWindowLength.Value = m_ViewSmoothWindowLength.DefaultValue;
            m_ViewSmoothWindowLength.FormattedValueSuffix = "symbols";
            m_ViewSmoothWindowLength.SaveRecallType = SaveRecallTypes.TraceData;
        }

        protected virtual void DefineViewSelect(IDataDictionary data)
        {
            m_viewSelect = new EnumParameter<ViewSelect>(true, null);
            m_viewSelect.Key = NameStrings.ViewSelect;
            // The EVM node opens on the POLAR view. Every other node opens on IQPMimo.
            if (_measNode == "EVM")
            {
                m_viewSelect.DefaultValue = ViewSelect.POLAR;
            }
            else
            {
                m_viewSelect.DefaultValue = ViewSelect.IQPMimo;
            }
            m_viewSelect.Value = m_viewSelect.DefaultValue;
            m_viewSelect.SaveRecallType = SaveRecallTypes.TraceData;

            // On the EVM path the casts below unbox entries of this table. It must therefore hold
            // a bool under each license key, because a missing key returns null and unboxing null
            // throws.
            Hashtable data_config = data.SafeGet<Hashtable>("PlatformDatabase");

            if (_measNode == "EVM")
            {
                // The non-short-circuit | evaluates every operand, so all the named license
                // entries are read even when an earlier one is true.
                m_viewSelect.Members[ViewSelect.BurstInfo].Enabled = (bool)data_config["WLAN11nLicense"] | (bool)data_config["WLAN11ahLicense"] | (bool)data_config["WLAN11afLicense"];
                m_viewSelect.Members[ViewSelect.IQIMpair].Enabled = (bool)data_config["WLAN11nLicense"] | (bool)data_config["WLAN11ahLicense"];
                // The USERinfo and UTERror views are enabled only with the 11ax license.
                m_viewSelect.Members[ViewSelect.USERinfo].Enabled = (bool)data_config["WLAN11axLicense"];
                m_viewSelect.Members[ViewSelect.UTERror].Enabled = (bool)data_config["WLAN11axLicense"];
            }
            m_ViewSelectNum = new IntParameter();
            m_ViewSelectNum.DefaultValue = 1;
            m_ViewSelectNum.Key = NameStrings.ViewSelectNum;
            m_ViewSelectNum.MinValue = 1;
            if (_measNode == "EVM")
            {
                m_ViewSelectNum.MaxValue =6;
            }
            else
            {
                m_ViewSelectNum.MaxValue = 9;
            }
            // The value 1 is set before the limit is finalised, and it stays within every limit
            // chosen below.
            m_ViewSelectNum.Value = m_ViewSelectNum.DefaultValue;
            if (_measNode == "EVM")
            {
                // For EVM the final limit is 8 with the 11n or 11ah license, 5 with only 11af, and
                // otherwise 6. The 11ax check comes afterwards and raises the limit to 24 whatever
                // the earlier result was. With both 11af and 11ax, for example, the limit ends at
                // 24.
                if ((bool)data_config["WLAN11nLicense"] || (bool)data_config["WLAN11ahLicense"])
                {
                    m_ViewSelectNum.MaxValue = 8;
                }
                else if ((bool)data_config["WLAN11afLicense"])
                {
                    m_ViewSelectNum.MaxValue = 5;
                }
                else
                {
                    m_ViewSelectNum.MaxValue = 6;
                }
                if ((bool)data_config["WLAN11axLicense"])
                {
                    m_ViewSelectNum.MaxValue = 24;
                }
            }
        }

        private void Initialize(string strMeasNode)
        {
            // For the node "EVM" the prefix is ":DISPlay:EVM".
            string curNode = ":DISPlay:" + strMeasNode;

            SetupScpiCommand(curNode);
        }

        /// <summary>
        /// This method is virtual so a derived factory can bind different command paths to the same
        /// parameters.
        /// </summary>
        protected virtual void SetupScpiCommand(string node)
        {
            // Scpi commands
            SetScpiCommand(m_viewSelect, node + ":VIEW1[:SELect]");
            SetScpiCommand(m_ViewSelectNum, node + ":VIEW1:NSELect");

            SetScpiCommand(m_VecConstln, node + ":VIEW1:WINDow1:TRACe:POLar");
            SetScpiCommand(m_ViewIQPoints, node + ":VIEW1:WINDow1:TRACe:IQPoints");
            SetScpiCommand(m_ViewIQPointsOffset, node + ":VIEW1:WINDow1:TRACe:IQOFfset");
            SetScpiCommand(m_ViewIQRotation, node + ":VIEW1:WINDow1:TRACe:ROTation");
            SetScpiCommand(m_ViewIQRotationState, node + ":VIEW1:WINDow1:TRACe:ROTation:STATe");
            SetScpiCommand(m_ViewFullVector, node + ":VIEW1:WINDow1:TRACe:FVECtor[:STATe]");
            // The smoothing parameters sit under VIEW3, while the other trace settings above sit
            // under VIEW1.
            SetScpiCommand(m_ViewSmoothTrace, node + ":VIEW3:WINDow1:TRACe:SMOoth[:STATe]");
            SetScpiCommand(m_ViewSmoothWindowLength, node + ":VIEW3:WINDow1:TRACe:SMOoth:POINts");

			// The aliases give the two smoothing parameters a second path through WINDow7, without
			// a VIEW level, that reaches the same parameter objects.
			SetScpiCommandAlias(m_ViewSmoothTrace, node + ":WINDow7:TRACe"
				+ ":SMOoth[:STATe]");
			SetScpiCommandAlias(m_ViewSmoothWindowLength, node + ":WINDow7:TRACe:SMOoth:POINts");
        }
    }
}
