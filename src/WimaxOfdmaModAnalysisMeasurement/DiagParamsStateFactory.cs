/*
 * Defines the diagnostic settings of the modulation-analysis measurement as the state group
 * "DiagParams". It holds eight parameters. Each one gets a key, a range if it is numeric, and a
 * starting value equal to its default, and is then bound to a SCPI command under :DIAGnostic:EVM.
 * Both constructors run the same two steps: first they set up the parameter objects, then they
 * register their SCPI commands with the base factory.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC.MiscEnums;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	[System.ComponentModel.DesignerCategory("")]
	public class DiagParamsStateFactory : StateFactoryBase
	{
		public DiagParamsStateFactory(IDataDictionary data) : base("DiagParams")
		{
			m_Data = data;
			InitializeDataObjects();
			SetScpis();
		}

		public DiagParamsStateFactory() : base("DiagParams")
		{
			InitializeDataObjects();
			SetScpis();
		}

		/// <summary>
		/// Each numeric parameter gets MinValue and MaxValue before its default and value. The
		/// starting value of 1 for the decimations therefore falls inside 1..4 and 1..20, and 1.0
		/// for the preamble ratio sits at the top of 0.5..1.0.
		/// </summary>
		private void InitializeDataObjects()
		{
			((m_VideoDecimation as ISetting)).Key = "VideoDecimation";
			m_VideoDecimation.MinValue = 1;
			m_VideoDecimation.MaxValue = 4;
			((m_VideoDecimation as IParameter<int>)).DefaultValue = 1;
			((m_VideoDecimation as IParameter<int>)).Value = 1;


			(m_SoftwareDecimation as ISetting).Key = "SoftwareDecimation";
			m_SoftwareDecimation.MinValue = 1;
			m_SoftwareDecimation.MaxValue = 20;
			(m_SoftwareDecimation as IParameter<int>).DefaultValue = 1;
			(m_SoftwareDecimation as IParameter<int>).Value = 1;

			(m_UseFastResampler as ISetting).Key = "UseFastResampler";
			(m_UseFastResampler as IParameter<bool>).DefaultValue = true;
			(m_UseFastResampler as IParameter<bool>).Value = true;

			(m_PreambleSyncRatio as ISetting).Key = "PreambleSyncRatio";
			m_PreambleSyncRatio.MinValue = 0.5;
			m_PreambleSyncRatio.MaxValue = 1d;
			(m_PreambleSyncRatio as IParameter<double>).DefaultValue = 1d;
			(m_PreambleSyncRatio as IParameter<double>).Value = 1d;

			(m_PauseAutoDetectBebopSetup as ISetting).Key = "PauseAutoDetectBebopSetup";
			(m_PauseAutoDetectBebopSetup as IParameter<bool>).DefaultValue = false;
			(m_PauseAutoDetectBebopSetup as IParameter<bool>).Value = false;

			// The enum parameters start on Auto and BlackmanHarris. Their keys do not always match
			// the field names: the filter type is stored under ChannelFilterShape.
			m_IfPathSelectionScheme.Key = "IfPathSelectionScheme";
			m_IfPathSelectionScheme.DefaultValue = IFPathSelectionScheme.Auto;
			m_IfPathSelectionScheme.Value = IFPathSelectionScheme.Auto;

			m_IFFilterType.Key = "ChannelFilterShape";
			m_IFFilterType.DefaultValue = ChannelFilterType.BlackmanHarris;
			m_IFFilterType.Value = ChannelFilterType.BlackmanHarris;

			// The alpha has a fixed two-decimal accuracy over 0.01..1.00, and its default of 0.22
			// fits that precision.
			m_IFFilterAlpha.Key = "ChannelFilterAlpha";
			m_IFFilterAlpha.MinValue = 0.01;
			m_IFFilterAlpha.MaxValue = 1.00;
			m_IFFilterAlpha.Accuracy = (Accuracy)AccuracyFactory.Fixed(2);
			m_IFFilterAlpha.DefaultValue = 0.22;
			m_IFFilterAlpha.Value = 0.22;
		}

		/// <summary>
		/// In these command strings, uppercase letters mark the SCPI short form and a bracketed
		/// node such as [:SELect] may be left out. So :DIAG:EVM:DIF:FILT:TYPE addresses the same
		/// filter-type setting.
		/// </summary>
		private void SetScpis()
		{
			SetScpiCommand(m_VideoDecimation, ":DIAGnostic:EVM:DECimation");
			SetScpiCommand(m_SoftwareDecimation, ":DIAGnostic:EVM:SDECimation");
			SetScpiCommand(m_UseFastResampler, ":DIAGnostic:EVM:FRESample");
			SetScpiCommand(m_PreambleSyncRatio, ":DIAGnostic:EVM:PSRation");
			SetScpiCommand(m_PauseAutoDetectBebopSetup, ":DIAGnostic:EVM:PAUSe:DETect");
			SetScpiCommand(m_IfPathSelectionScheme, ":DIAGnostic:EVM:IFPath");
			SetScpiCommand(m_IFFilterType, ":DIAGnostic:EVM:DIF:FILTer:TYPE[:SELect]");
			SetScpiCommand(m_IFFilterAlpha, ":DIAGnostic:EVM:DIF:FILTer:ALPHa");
		}

		private IIntParameter m_VideoDecimation = new IntParameter();
		private IIntParameter m_SoftwareDecimation = new IntParameter();
		private IBooleanParameter m_UseFastResampler = new BooleanParameter();
		private IDoubleParameter m_PreambleSyncRatio = new DoubleParameter();
		private IBooleanParameter m_PauseAutoDetectBebopSetup = new BooleanParameter();
		private IEnumParameter m_IfPathSelectionScheme = new EnumParameter<IFPathSelectionScheme>(true, null);
		private IEnumParameter m_IFFilterType = new EnumParameter<ChannelFilterType>(true, null);
		private IDoubleParameter m_IFFilterAlpha = new DoubleParameter();
		private IDataDictionary m_Data;
	}
}
