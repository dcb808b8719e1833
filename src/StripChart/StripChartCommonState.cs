/*
 * Provides three pieces of strip-chart state. TraceStateFactory exposes trace-clearing actions
 * through the data dictionary and the SCPI tree. ViewDispStateFactory adds a boolean meter-expand
 * setting bound to a display SCPI command. StripChartAssignOperation fills the AmplitudeAdjustment
 * MAC variable. Every clear path, whether it starts at a dictionary action, the SCPI CLEar command
 * or CLEar:ALL, ends in the measurement's ResultsGen.ClearTrace with a zero-based trace index.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.AppCommon;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.Measurements.StripChart
{
    #region Trace State Factory
    [DesignerCategory("")]
    public class TraceStateFactory : StateFactoryBase
    {
        private StripChartMeasurement m_meas;
        private IDataDictionary m_data;
        private ScpiExtender m_scpiExtender;
        private string m_measNode;
        /// <summary>
        /// User-facing trace selector. It is one-based, ranges from 1 to TRACE_NUM and steps by 1,
        /// which is why DoClearTrace(int) subtracts one before clearing.
        /// </summary>
        private IIntParameter m_selectedTrace;
        private ImmediateAction m_clearTrace;
        private ImmediateAction m_clearTrace1;
        private ImmediateAction m_clearTrace2;
        private ImmediateAction m_clearTrace3;
        private ImmediateAction m_clearAllTraces;

        public delegate void Delegate_enum(ClearTrace trace);
        public delegate void ClearTraceDelegate(int selectedTrace);
        public delegate void ImmediateActionDelegate();
        public delegate void ClearAllTraceDelegate();

        /// <summary>
        /// The factory key is the measurement node name followed by TraceStateFactory, so each
        /// measurement node gets a distinctly keyed factory.
        /// </summary>
        public TraceStateFactory(StripChartMeasurement meas, IDataDictionary data, string measNode, ScpiExtender scpiExtender)
            : base(measNode + "TraceStateFactory")
        {
            IntDataElement intTime = new IntDataElement(0);
            m_meas = meas;
            m_data = data;
            m_measNode = measNode;
            m_scpiExtender = scpiExtender;

            m_selectedTrace = new IntParameter();
            m_selectedTrace.Key = NameStrings.SelectedTrace;
            m_selectedTrace.MinValue = 1;
            m_selectedTrace.MaxValue = StripChartMeasurement.TRACE_NUM;
            m_selectedTrace.Value = m_selectedTrace.DefaultValue = 1;
            m_selectedTrace.StepProvider = new LinearSequenceProvider(1);

            // Each per-trace clear action is looked up first. It is created, registered and given
            // a callback only when absent, so an action already in the dictionary keeps whatever
            // callback it already had.
            m_clearTrace = m_data[NameStrings.ClearTrace] as ImmediateAction;
            if (m_clearTrace == null)
            {
                m_clearTrace = new ImmediateAction();
                m_data.Add(NameStrings.ClearTrace, m_clearTrace);
                m_clearTrace.CallbackDelegate = new ClearTraceDelegate(DoClearTrace); // created for SCPI
            }

            m_clearTrace1 = m_data[NameStrings.ClearTrace1] as ImmediateAction;
            if (m_clearTrace1 == null)
            {
                m_clearTrace1 = new ImmediateAction();
                m_data.Add(NameStrings.ClearTrace1, m_clearTrace1);
                m_clearTrace1.CallbackDelegate = new ImmediateActionDelegate(DoClearTrace1); // created for SCPI
            }

            m_clearTrace2 = m_data[NameStrings.ClearTrace2] as ImmediateAction;
            if (m_clearTrace2 == null)
            {
                m_clearTrace2 = new ImmediateAction();
                m_data.Add(NameStrings.ClearTrace2, m_clearTrace2);
                m_clearTrace2.CallbackDelegate = new ImmediateActionDelegate(DoClearTrace2); // created for SCPI
            }

            m_clearTrace3 = m_data[NameStrings.ClearTrace3] as ImmediateAction;
            if (m_clearTrace3 == null)
            {
                m_clearTrace3 = new ImmediateAction();
                m_data.Add(NameStrings.ClearTrace3, m_clearTrace3);
                m_clearTrace3.CallbackDelegate = new ImmediateActionDelegate(DoClearTrace3); // created for SCPI
            }
            // Unlike the per-trace actions, the clear-all action is created and added with no
            // lookup first.
            m_clearAllTraces = new ImmediateAction();
            data.Add(NameStrings.ClearAllTraces, m_clearAllTraces);
            m_clearAllTraces.CallbackDelegate = new ClearAllTraceDelegate(DoClearAllTraces); // created for SCPI
        }

        public void ConnectScpi(ScpiTree tree)
        {
            // The FindNode result is used directly, so a TRACe node has to exist in the tree
            // before this is called. The measurement node is added beneath it.
            var traceNode = tree.FindNode("TRACe");
            var measNode = traceNode.AddChild(m_measNode);

            //:TRACe:<meas>:CLEar <trace>
            var clearTraceArg = new EnumDataElement(ClearTrace.Trace1);
            // The same EnumDataElement is passed to both the SCPI parameter and the command
            // action, which ties the parsed argument to the enum overload of DoClearTrace.
            var clearTraceParam = new EnumParameter(clearTraceArg);
            var clearTraceScpiDelegate = new CommandUIAction(new Delegate_enum(DoClearTrace), null, clearTraceArg);
            ScpiCommand clearTraceChildCommand = new ScpiCommand(new ScpiParameter[] { clearTraceParam }, clearTraceScpiDelegate);
            // The CLEar node is kept so that ALL can be attached beneath it as a child command.
            var clearTrace = measNode.AddChild("CLEar", clearTraceChildCommand, null);

            //:TRACe:<meas>:CLEar:ALL
            var clearAllScpiDelegate = new CommandUIAction(new ClearAllTraceDelegate(DoClearAllTraces), null);
            var clearAllChildCommand = new ScpiCommand(null, clearAllScpiDelegate);
            clearTrace.AddChild("ALL", clearAllChildCommand, null);
        }

        /// <summary>
        /// Maps the SCPI enum onto the fixed per-trace methods, from Trace1 to index 0 through
        /// Trace3 to index 2. Any other value falls to default and clears nothing.
        /// </summary>
        public void DoClearTrace(ClearTrace trace)
        {
          switch (trace)
          {
            case ClearTrace.Trace1:
              DoClearTrace1();
              break;
            case ClearTrace.Trace2:
              DoClearTrace2();
              break;
            case ClearTrace.Trace3:
              DoClearTrace3();
              break;
            default:
              break;
          }
        }
        /// <summary>
        /// Converts the one-based selection to the zero-based index that ResultsGen takes:
        /// selectedTrace 2 clears index 1. No range check is made here.
        /// </summary>
        public void DoClearTrace(int selectedTrace)
        {
            m_meas.ResultsGen.ClearTrace(selectedTrace - 1);
        }

        public void DoClearTrace1()
        {
            m_meas.ResultsGen.ClearTrace(0);
        }

        public void DoClearTrace2()
        {
            m_meas.ResultsGen.ClearTrace(1);
        }

        public void DoClearTrace3()
        {
            m_meas.ResultsGen.ClearTrace(2);
        }

        /// <summary>
        /// Clears indices 0 through TRACE_NUM - 1 in order, one ClearTrace call each.
        /// </summary>
        public void DoClearAllTraces()
        {
            for(int i=0;i<StripChartMeasurement.TRACE_NUM;i++)
            {
                m_meas.ResultsGen.ClearTrace(i);
            }
        }
    }
    #endregion
    #region View Display State Factory
    [DesignerCategory("")]
    public class ViewDispStateFactory : StateFactoryBase
    {
        private IDataDictionary m_data;
        private string m_measNode;
        private IBooleanParameter m_expandMeter;

        public ViewDispStateFactory(IDataDictionary data, string measNode)
            : base(measNode + "ViewDispStateFactory")
        {
            m_data = data;
            m_measNode = measNode;

            // Meter expansion defaults to off and is saved and recalled with the SelectiveUnset
            // type. The measurement node name is spliced between :DISPlay: and :VIEW, giving each
            // measurement its own command path.
            m_expandMeter = new BooleanParameter();
            m_expandMeter.Key = NameStrings.ExpandMeter;
            m_expandMeter.Value = m_expandMeter.DefaultValue = false;
            m_expandMeter.SaveRecallType = StateSaveRecallType.SelectiveUnset;
            SetScpiCommand(m_expandMeter, ":DISPlay:" + m_measNode + ":VIEW:EXPand:METer[:STATe]");
        }
    }
    #endregion

    internal class StripChartAssignOperation : AssignOperationBase
    {
      #region public

      /// <summary>
      /// Order is base assignment, then preamp mode, then amplitude adjustment.
      /// </summary>
      public override void Execute(SetupAssistant setupAssistant)
      {
        base.Execute(setupAssistant);
        AssignOperationUtility.AssignPreAmpMode(setupAssistant);
        AssignAmplitudeAdjustment(setupAssistant);
      }

      // Set up the "AmplitudeAdjustment" MAC variable
    private static void AssignAmplitudeAdjustment(SetupAssistant setupAssistant)
    {
      // Does nothing when the MAC variables lack AmplitudeAdjustment. Otherwise the value is the
      // external gain minus the reference level offset: gain 10 dB with offset 3 dB gives 7. With
      // no offset parameter, the gain is used unchanged.
      if (setupAssistant.MacVariables.Contains("AmplitudeAdjustment"))
      {
        var s = GetExtGainValue(setupAssistant.DataDictionary);

        // If the measurement has a setting called "ReferenceLevelOffsetUI", also take it into account
        var refOffset = setupAssistant.DataDictionary["ReferenceLevelOffsetUI"] as IRelativeAmplitudeParameter;
        if (refOffset != null)
        {
          s -= refOffset.Value;
        }
        setupAssistant.MacVariables["AmplitudeAdjustment"].Value = s;
      }
    }

    /// <summary>
    /// Picks one of three gain parameters by the ExternalGainValueSelection enum. It returns 0 when
    /// the selection parameter is missing, when its value is none of Preamp, MS or BTS, or when the
    /// chosen gain parameter is missing.
    /// </summary>
    public static double GetExtGainValue(IDataDictionary dict)
    {
      var extGainValSel = dict["ExternalGainValueSelection"] as IEnumParameter;
      if (extGainValSel != null)
      {
        switch ((BriroDor.Types.ExtGain) extGainValSel.Value)
        {
          case BriroDor.Types.ExtGain.Preamp:
            {
              var exGain = dict["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
              return exGain != null ? exGain.Value : new double();
            }
          case BriroDor.Types.ExtGain.MS:
            {
              var exGain = dict["ExtGainMsDb"] as IRelativeAmplitudeParameter;
              return exGain != null ? exGain.Value : new double();
            }
          case BriroDor.Types.ExtGain.BTS:
            {
              var exGain = dict["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
              return exGain != null ? exGain.Value : new double();
            }
        }
      }
      return new double();
    }

    #endregion
    }
}
