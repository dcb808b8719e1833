/*
 * Builds the measurement-setup parameters for a monitor-spectrum measurement and registers each
 * one as a SCPI command under a measurement node given by the caller. The constructor stores the
 * measurement, the data dictionary and the node name, creates the parameters, and then binds them
 * to commands, so every parameter exists before it is bound. ConnectScpi is called separately with
 * a ScpiTree. It adds the limit-line and trace FAIL queries, which are answered by QueryLimitFail
 * and QueryTraceFail.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IFMonitorSpectrum
{

	[DesignerCategory("")]
	public class MeasSetupStateFactory : StateFactoryBase
	{
		const int NumLimits = 6;
		
		IDataDictionary m_data;
		MonitorSpectrumMeasurement m_meas;
		string m_measNode;
		
		IEnumParameter m_averageType;
		IBooleanParameter m_profiling;
		IEnumParameter m_demodType;
		ITimeParameter m_demodTime;
		IEnumParameter m_deemphasis;
		IBooleanParameter m_demodState;
		ImmediateAction m_clearListAndRestart;
		
		/// <summary>
		/// Both FAIL query callbacks use this signature: the int is the limit or trace number, and
		/// the bool is the fail state that is reported.
		/// </summary>
		delegate bool bool_Delegate_int(int limitNum);
		
		public MeasSetupStateFactory(MonitorSpectrumMeasurement meas, IDataDictionary data, string measNode):
			base("MeasSetupStateFactory")
		{
			m_data = data;
			m_meas = meas;
			m_measNode = measNode;
			// This must run after m_meas is set, because creating the ClearListAndRestart delegate
			// on a null m_meas would throw; SetSCPIs then needs the parameters this call creates.
			InitializeDataObjects();
			SetSCPIs();
		}
		
		void InitializeDataObjects()
		{
		
			// m_demodState
			m_demodState = new BooleanParameter();
			((ISetting)m_demodState).Key = "BWCDemodState";
			m_demodState.Value = m_demodState.DefaultValue = false;
			
			// m_averageType
			m_averageType = new EnumParameter<AverageType>(true, null);
			((ISetting)m_averageType).Key = "Average Type";
			((IDataObject)m_averageType).DefaultValue = AverageType.LogAverageAndClear;
	        ((IDataObject)m_averageType).Value = ((IDataObject)m_averageType).DefaultValue;
			
			// m_profiling
			m_profiling = new BooleanParameter();
			((ISetting)m_profiling).Key = "Profiling";
			m_profiling.Value = m_profiling.DefaultValue = false;
			
			// m_demodType
	   		m_demodType = new EnumParameter<DemodType>(false, null);
            m_demodType.Members.Add(new EnumMemberInfo(DemodType.AMDemod, "AM", "AM", 0, true, true));
            m_demodType.Members.Add(new EnumMemberInfo(DemodType.FMDemod, "FM", "FM", 1, true, true));
			m_demodType.Members.Add(new EnumMemberInfo(DemodType.Off, "OFF", "OFF", 3, true, true));
	        ((ISetting)m_demodType).Key = "DemodType";
			((IDataObject)m_demodType).Value = ((IDataObject)m_demodType).DefaultValue = DemodType.Off;
			
			// m_demodTime
			m_demodTime = new TimeParameter();
			((ISetting)m_demodTime).Key = "DemodTime";
			((IDataObject)m_demodTime).DisplayName = "Demod Time";
			// Demod time is held between 2 ms and 100 s and starts at 0.5 s, with accuracy fixed
			// at 3.
			m_demodTime.MinValue = 2e-3;
			m_demodTime.MaxValue = 100;
			m_demodTime.Value = m_demodTime.DefaultValue = 0.5;
			((IDataObject)m_demodTime).FormatString = "{0:A3}s";
			((IFloatingPointParameter<double>)m_demodTime).Accuracy = AccuracyFactory.Fixed(3);
			((INumericParameter)m_demodTime).StepProvider = new DemodTimeStepProvider(m_data);
			((INumericParameter)m_demodTime).RpgTicksPerRevolution = 48;
			
			// m_deemphasis	
			m_deemphasis = new EnumParameter<Deemphasis>(true, null);
			((ISetting)m_deemphasis).Key = "Deemphasis";
			((IDataObject)m_deemphasis).Value = ((IDataObject)m_deemphasis).DefaultValue = Deemphasis.DEEMPH750us;
			
			// Misc
			m_clearListAndRestart = new ImmediateAction();
			// The immediate action calls straight into the measurement, so the measurement itself
			// does the clearing and restarting.
			m_clearListAndRestart.CallbackDelegate = new Action(m_meas.ClearListAndRestart);
		}
		
		void SetSCPIs()
		{
			// Each command path splices in the measurement node; with a node of MONitor, this line
			// yields :DIAGnostic:MONitor:PROFiling.
			SetScpiCommand(m_profiling, ":DIAGnostic:" + m_measNode +":PROFiling", true, true);
			SetScpiCommand(m_averageType, "[:SENSe]:" + m_measNode +":AVERage:TYPE", true, true);
			SetScpiCommand(m_demodType, "[:SENSe]:" + m_measNode +":DEMod", true, true);
			SetScpiCommand(m_deemphasis, "[:SENSe]:" + m_measNode + ":DEMod:FM:DEEMphasis", true, true);
			
			SetScpiCommand(m_clearListAndRestart, "INITiate:MONitor:CLEar:IMMediate");
		}
		
		public void ConnectScpi(ScpiTree tree)
		{
			ConnectLimitFail(tree);
			ConnectTraceFail(tree);
		}
		
		public void ConnectLimitFail(ScpiTree tree)
		{
			// create the fail node
            ScpiNode calc = tree.FindNode(":CALCulate");
            // The result of AddChild is not kept, so the new node is looked up again by its full
            // path before LLINe is added under it.
            calc.AddChild(m_measNode);

            ScpiNode measNode = tree.FindNode(":CALCulate:"+ m_measNode);
            measNode.AddChild("LLINe");

            ScpiNode limitsNode = tree.FindNode(":CALCulate:" + m_measNode + ":LLINe");
            // The LLINe node takes a numeric suffix sized by NumLimits (6), and the same suffix
            // element is handed to the query action alongside QueryLimitFail.
            NumericSuffixDataElement limNum = new NumericSuffixDataElement(NumLimits);
            limitsNode.NumericSuffix = limNum;

            BooleanDataElement fail = new BooleanDataElement(false);
            BoolParameter ret = new BoolParameter(fail);

            // The query runs QueryLimitFail and writes its result into fail, which ret wraps as
            // the boolean that is returned.
            QueryUIAction queryAction = new QueryUIAction(new bool_Delegate_int(QueryLimitFail), fail, limNum);
            ScpiQuery boolQuery = new ScpiQuery(null, queryAction, ret);

            tree.AddNodeToRoot(":CALCulate:" + m_measNode + ":LLINe:FAIL", null, boolQuery);
            
		}
		
		public void ConnectTraceFail(ScpiTree tree)
		{
            tree.AddNodeToRoot(":CALCulate:" + m_measNode + ":TRACe", null, null);
            ScpiNode traceNode = tree.FindNode(":CALCulate:" + m_measNode + ":TRACe");
            // TRACe gets a suffix element of 3, which is passed to QueryTraceFail in the same way
            // as the limit suffix.
            NumericSuffixDataElement suffix = new NumericSuffixDataElement(3); // Trace(3)
            traceNode.NumericSuffix = suffix;

            BooleanDataElement fail = new BooleanDataElement(false);
            BoolParameter ret = new BoolParameter(fail);

            QueryUIAction queryAction = new QueryUIAction(new bool_Delegate_int(QueryTraceFail), fail, suffix);
            ScpiQuery boolQuery = new ScpiQuery(null, queryAction, ret);

            tree.AddNodeToRoot(":CALCulate:" + m_measNode + ":TRACe:FAIL", null, boolQuery);
		}
		
		// the parameter is the limit number. SCPI is not zero based. Therefore, subtract 1 to get the index of the
		// limit in the dictionary of limits stored for SA.
		public bool QueryLimitFail(int limitNum)
		{
			// SCPI numbers limits from 1, so LLINe3:FAIL? reads LimitHandler[2]; any PassFail
			// value other than Pass reports true.
			if(m_meas.LimitHandler[limitNum-1].PassFail == LimitPassEnum.Pass)
				return false;
			else
				return true;
		}
		
		public bool QueryTraceFail(int traceNum)
		{
			// Every trace number reports no failure.
			return false;
		}
		
	}
}
