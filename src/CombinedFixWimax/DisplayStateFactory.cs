/*
 * Builds the display parameters for this measurement: which view is shown, the burst index in
 * view, the X and Y scaling of the RF envelope window, a maximum RF envelope power readout, the
 * selected summary row and a show-all-summary flag. The constructor passes the ":DISPlay:CFWimax"
 * root to DefineDataObjects. That method creates each parameter, sets its key, limits, default and
 * save/recall policy, and binds most of them to a subcommand under that root through
 * SetScpiCommand. The nested RefLevelStepProvider ties the Y reference level's step size to the
 * current Y scale per division, so the scale parameter must exist before the reference level is
 * built.
 */
using System;
using BriroDor.Application;
using BriroDor.InstConfInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CombinedFixWimax
{
	/// <summary>
	/// Summary description for DisplayStateFactory.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class DisplayStateFactory : StateFactoryBase
	{
		private IEnumParameter m_viewSwitch;
        private IIntParameter m_ViewBurstIndex;
        private ITimeParameter m_XRefLevel_RfEnv;
        private ITimeParameter m_XScalePerDiv_RfEnv;
        private IEnumParameter m_XRefPosition_RfEnv;
        private IBooleanParameter m_XAutoScale_RfEnv;
        private IAmplitudeParameter m_YRefLevel_RfEnv;
        private IRelativeAmplitudeParameter m_YScalePerDiv_RfEnv;
        private IEnumParameter m_YRefPosition_RfEnv;
        private IBooleanParameter m_YAutoScale_RfEnv;
        private IAmplitudeParameter m_MaxCurrentRfEnvPwr;
        private IIntParameter m_selectedRowNum;
        private IBooleanParameter m_showAllSummaryItems;

		public DisplayStateFactory() : base("DisplayStateFactory")
		{
			// Root of every SCPI path below; for example, the view switch is bound to
			// ":DISPlay:CFWimax:VIEW1[:SELect]" by plain string concatenation.
			string	node = @":DISPlay:CFWimax";

			DefineDataObjects(node);
		}

		/// <summary>
		/// Each block follows the same order: create the parameter, set key and display text,
		/// limits and step providers, then the default. Value is then copied from the default so
		/// the live value starts there, and the save/recall policy and SCPI binding come last.
		/// </summary>
		private void DefineDataObjects(string	node)
		{
			// View Switch
			m_viewSwitch	= new EnumParameter<ViewSelect>(true, null);
			m_viewSwitch.Key = "View Selection";
			m_viewSwitch.DisplayName	= "View Selection";
			// The view starts on ViewSelect.POWERRESULT.
			m_viewSwitch.DefaultValue	= ViewSelect.POWERRESULT;
			m_viewSwitch.Value			= m_viewSwitch.DefaultValue;
			m_viewSwitch.SaveRecallType = SaveRecallInfo.SaveData;
			SetScpiCommand(m_viewSwitch, node + @":VIEW1[:SELect]");

            m_ViewBurstIndex = new IntParameter();
            m_ViewBurstIndex.Key = "ViewBurstIndex";
            // The burst index is limited to 1..36 and starts at 1. It uses SaveAutoOnly rather
            // than the SaveData used by the scale settings, and no SCPI command is bound to it
            // here.
            m_ViewBurstIndex.MaxValue = 36;
            m_ViewBurstIndex.MinValue = 1;
            m_ViewBurstIndex.DefaultValue = 1;
            m_ViewBurstIndex.Value = m_ViewBurstIndex.DefaultValue;
            m_ViewBurstIndex.SaveRecallType = SaveRecallInfo.SaveAutoOnly;
            
            m_XRefLevel_RfEnv = new TimeParameter();
            m_XRefLevel_RfEnv.Key = "XRefLevel_RfEnv";
            m_XRefLevel_RfEnv.FormatString = "{0:A4}s";
            m_XRefLevel_RfEnv.FormattedValue = "-10.000 s";
            m_XRefLevel_RfEnv.Accuracy = AccuracyFactory.Fixed(9);
            m_XRefLevel_RfEnv.DisplayName = "X Ref Value";
            // The X reference value spans -10 s to 10 s and defaults to 0. The knob-style
            // RpgProvider moves it by a constant 1e-6, which is 1 µs because the value is in
            // seconds.
            m_XRefLevel_RfEnv.MaxValue = 10.0;
            m_XRefLevel_RfEnv.MinValue = -10.0;
            m_XRefLevel_RfEnv.StepProvider = new SixPPDStepProvider();
            m_XRefLevel_RfEnv.RpgProvider = new ConstantStepProvider(1.0e-6);
            m_XRefLevel_RfEnv.DefaultValue = 0.0;
            m_XRefLevel_RfEnv.Value = 0.0;
            m_XRefLevel_RfEnv.SaveRecallType = SaveRecallInfo.SaveData;
            this.SetScpiCommand(m_XRefLevel_RfEnv, node + @":VIEW1:WINDow1:TRACe:X[:SCALe]:RLEVel");

            m_XScalePerDiv_RfEnv = new TimeParameter();
            m_XScalePerDiv_RfEnv.Key = "XScalePerDiv_RfEnv";
            m_XScalePerDiv_RfEnv.DisplayName = "X Scale/Div";
            m_XScalePerDiv_RfEnv.FormatString = "{0:A4}s";
            m_XScalePerDiv_RfEnv.FormattedValue = "1.0 s";
            m_XScalePerDiv_RfEnv.Accuracy = AccuracyFactory.Fixed(9);
            // X scale per division runs from 1 ns (1.0e-9) to 1 s and defaults to 100 µs (.0001).
            m_XScalePerDiv_RfEnv.MaxValue = 1.0;
            m_XScalePerDiv_RfEnv.MinValue = 1.0e-9;
            m_XScalePerDiv_RfEnv.StepProvider = new SixPPDStepProvider();
            m_XScalePerDiv_RfEnv.RpgProvider = new ConstantStepProvider(1.0e-6);
            m_XScalePerDiv_RfEnv.DefaultValue = .0001;	
            m_XScalePerDiv_RfEnv.Value = m_XScalePerDiv_RfEnv.DefaultValue;	
            m_XScalePerDiv_RfEnv.SaveRecallType = SaveRecallInfo.SaveData;
            this.SetScpiCommand(m_XScalePerDiv_RfEnv, node + @":VIEW1:WINDow1:TRACe:X[:SCALe]:PDIVision");

            m_XRefPosition_RfEnv = new EnumParameter<XRefPosition>(false, null);
            m_XRefPosition_RfEnv.Key = "XRefPosition_RfEnv";
            m_XRefPosition_RfEnv.DisplayName = "X Ref Position";
            // Each EnumMemberInfo pairs an enum value with its display text, its SCPI mnemonic
            // (the capitals give the short form, e.g. CENT for CENTer) and an index from 0 to 2.
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Left, "Left", "LEFT", 0, true, true));
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Center, "Center", "CENTer", 1, true, true));
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Right, "Right", "RIGHt", 2, true, true));
            m_XRefPosition_RfEnv.SaveRecallType = SaveRecallInfo.SaveData;
            this.SetScpiCommand(m_XRefPosition_RfEnv, node + @":VIEW1:WINDow1:TRACe:X[:SCALe]:RPOSition");

            m_XAutoScale_RfEnv = new BooleanParameter();
            m_XAutoScale_RfEnv.Key = "XAutoScale_RfEnv";
            m_XAutoScale_RfEnv.DisplayName = "X Auto Scaling";
            // X auto scaling starts on, while Y auto scaling further down starts off.
            m_XAutoScale_RfEnv.DefaultValue = true;
            m_XAutoScale_RfEnv.Value = true;
            m_XAutoScale_RfEnv.SaveRecallType = SaveRecallInfo.SaveData;
            this.SetScpiCommand(m_XAutoScale_RfEnv, node + @":VIEW1:WINDow1:TRACe:X[:SCALe]:COUPle");

            // This must be built before the Y reference level, because RefLevelStepProvider keeps
            // a reference to this field when it is constructed. If the blocks were swapped, the
            // provider would receive null. The scale runs from 0.1 to 20 dB per division, defaults
            // to 10 dB and steps through ThreePPDStepProvider.
            m_YScalePerDiv_RfEnv = new RelativeAmplitudeParameter();
            m_YScalePerDiv_RfEnv.Key = "YScalePerDiv_RfEnv";
            m_YScalePerDiv_RfEnv.DisplayName = "Y Scale/Div";
            m_YScalePerDiv_RfEnv.FormatString = "{0:F2}dB";
            m_YScalePerDiv_RfEnv.FormattedValue = "10.00dB";
            m_YScalePerDiv_RfEnv.Accuracy = AccuracyFactory.Fixed(2);
            m_YScalePerDiv_RfEnv.MaxValue = 20.0;
            m_YScalePerDiv_RfEnv.MinValue = 0.1;
            m_YScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
            m_YScalePerDiv_RfEnv.RpgProvider = new ConstantStepProvider(1.0);
            m_YScalePerDiv_RfEnv.DefaultValue = 10;	// units dB
            m_YScalePerDiv_RfEnv.Value = 10;
            m_YScalePerDiv_RfEnv.SaveRecallType = SaveRecallInfo.SaveData;
            this.SetScpiCommand(m_YScalePerDiv_RfEnv, node + @":VIEW1:WINDow1:TRACe:Y[:SCALe]:PDIVision", true, true);

            m_YRefLevel_RfEnv = new AmplitudeParameter();
            m_YRefLevel_RfEnv.Key = "YRefLevel_RfEnv";
            m_YRefLevel_RfEnv.DisplayName = "Y Ref Level";
            m_YRefLevel_RfEnv.FormatString = "{0:F2}dBm";
            m_YRefLevel_RfEnv.FormattedValue = "-10.00";
            m_YRefLevel_RfEnv.Accuracy = AccuracyFactory.Fixed(2);
            // The Y reference level spans -250 to 250 dBm and defaults to 10.
            m_YRefLevel_RfEnv.MaxValue = 250.0;
            m_YRefLevel_RfEnv.MinValue = -250.0;
            // Stepping uses the current Y scale per division. With 10 dB/div, one step from 10 dBm
            // goes to 20 or to 0; after the scale changes to 5 dB/div, the same step goes to 15 or
            // 5.
            m_YRefLevel_RfEnv.StepProvider = new RefLevelStepProvider(this.m_YScalePerDiv_RfEnv);
            m_YRefLevel_RfEnv.RpgProvider = new ConstantStepProvider(1.0);
            m_YRefLevel_RfEnv.DefaultValue = 10;
            m_YRefLevel_RfEnv.Value = 10;
            m_YRefLevel_RfEnv.SaveRecallType = SaveRecallInfo.SaveData;
            this.SetScpiCommand(m_YRefLevel_RfEnv, node + @":VIEW1:WINDow1:TRACe:Y[:SCALe]:RLEVel", true, true);

            m_YRefPosition_RfEnv = new EnumParameter<YRefPosition>(false, null);
            m_YRefPosition_RfEnv.Key = "YRefPosition_RfEnv";
            m_YRefPosition_RfEnv.DisplayName = "Y Ref Position";
            m_YRefPosition_RfEnv.Members.Add(new EnumMemberInfo(YRefPosition.Top, "Top", "TOP", 0, true, true));
            m_YRefPosition_RfEnv.Members.Add(new EnumMemberInfo(YRefPosition.Center, "Center", "CENTer", 1, true, true));
            m_YRefPosition_RfEnv.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, "Bottom", "BOTTom", 2, true, true));
            m_YRefPosition_RfEnv.DefaultValue = YRefPosition.Top;
            m_YRefPosition_RfEnv.Value = YRefPosition.Top;
            m_YRefPosition_RfEnv.SaveRecallType = SaveRecallInfo.SaveData;
            this.SetScpiCommand(m_YRefPosition_RfEnv, node + @":VIEW1:WINDow1:TRACe:Y[:SCALe]:RPOSition", true, true);

            m_YAutoScale_RfEnv = new BooleanParameter();
            m_YAutoScale_RfEnv.Key = "YAutoScale_RfEnv";
            m_YAutoScale_RfEnv.DisplayName = "Y Auto Scaling";
            m_YAutoScale_RfEnv.DefaultValue = false;
            m_YAutoScale_RfEnv.Value = m_YAutoScale_RfEnv.DefaultValue;
            m_YAutoScale_RfEnv.SaveRecallType = SaveRecallInfo.SaveData;
            this.SetScpiCommand(m_YAutoScale_RfEnv, node + @":VIEW1:WINDow1:TRACe:Y[:SCALe]:COUPle", true, true);

            // A computed readout rather than a user setting: its limits span the whole double
            // range so any result fits, it defaults to -999.999, and no SCPI command is bound to
            // it here.
            m_MaxCurrentRfEnvPwr = new AmplitudeParameter();
            m_MaxCurrentRfEnvPwr.Key = "MaxCurrentRfEnvPwr";
            m_MaxCurrentRfEnvPwr.MinValue = Double.MinValue;
            m_MaxCurrentRfEnvPwr.MaxValue = Double.MaxValue;
            m_MaxCurrentRfEnvPwr.DefaultValue = -999.999;
            m_MaxCurrentRfEnvPwr.Value = m_MaxCurrentRfEnvPwr.DefaultValue;
            m_MaxCurrentRfEnvPwr.FormatString = "{0:A5}dBm";
            m_MaxCurrentRfEnvPwr.SaveRecallType = SaveRecallInfo.SaveData;

            // The selected row is 1-based and its only upper bound is int.MaxValue. The key comes
            // from the shared SAMParameterNameString constants, so other code finds this parameter
            // by that name rather than by a local string.
            m_selectedRowNum = new IntParameter();
            m_selectedRowNum.Key = SAMParameterNameString.SelectedRowNum;
            m_selectedRowNum.DefaultValue = 1;
            m_selectedRowNum.Value = 1;
            m_selectedRowNum.MinValue = 1;
            m_selectedRowNum.MaxValue = int.MaxValue;

            m_showAllSummaryItems = new BooleanParameter();
            // Keyed through the same shared constant class as the selected row; the default is
            // false.
            m_showAllSummaryItems.Key = SAMParameterNameString.ShowAllSummaryItems;
            m_showAllSummaryItems.DefaultValue = false;
        }

        /// <summary>
        /// Makes each step move by exactly one division of the linked scale parameter, so stepping
        /// the reference level moves the trace one graticule line.
        /// </summary>
        [System.ComponentModel.DesignerCategory("")]
        public class RefLevelStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private IDoubleParameter m_ScaleDiv;

            public RefLevelStepProvider(IDoubleParameter scaleDiv)
            {
                m_ScaleDiv = scaleDiv;
            }

            /// <summary>
            /// Only the sign of stepCount matters. Any negative count subtracts one scale/div, and
            /// zero or a positive count adds one. From 10 with a scale of 10, stepCount -3 gives 0,
            /// not -20. The scale value is read again on every call.
            /// </summary>
            public double GetNextValue(double curVal, int stepCount)
            {
                double scaleDiv = m_ScaleDiv.Value;

                double val = 0.0;
                if (stepCount < 0)
                {
                    val = curVal - scaleDiv;
                }
                else
                {
                    val = curVal + scaleDiv;
                }
                return val;
            }

        }
    }
}
