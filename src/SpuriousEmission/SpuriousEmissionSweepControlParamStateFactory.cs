/*
 * Creates the spurious emission sweep control parameters: an auto sweep time rules enum, a sweep
 * type auto flag, and two per-range acquisition technique arrays, one keyed as the actual sweep
 * type and one as the requested sweep type. The constructor runs the empty InitializeComponent and
 * then ConfigureComponent, which creates each parameter and sets its key, default and save/recall
 * category. The rules enum always gets a SCPI command, while the auto flag gets one only when the
 * zero span delay compensation feature is licensed.
 */
using System.ComponentModel; 

using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Types;

namespace BriroDor.Measurements.SpuriousEmission
{
	/// <summary>
	/// Summary description for SpuriousEmissionSweepControlParamStateFactory.
	/// </summary>
	[DesignerCategory("")]
	public class SpuriousEmissionSweepControlParamStateFactory : StateFactoryBase
	{
		public SpuriousEmissionSweepControlParamStateFactory()
			: base("SpuriousEmissionSweepControlParamStateFactory")
		{
			InitializeComponent();

			ConfigureComponent();
		}

		private void InitializeComponent()
		{
		}

		private void ConfigureComponent()
		{
			// auto sweep time rules
			m_autoSweepTimeRules = new Keysight.SA.Data.EnumParameter<AutoSweepTimeRulesSelection>(true, null);
			m_autoSweepTimeRules.CustomerVisible = true;
			m_autoSweepTimeRules.DefaultValue = AutoSweepTimeRulesSelection.Norm;
			m_autoSweepTimeRules.DisabledErrorMessage = "";
			m_autoSweepTimeRules.FormatProvider = null;
			m_autoSweepTimeRules.Key = SpuriousEmissionNameStrings.AutoSweepTimeRules;
			// Saved and recalled with trace data, the same category the sweep type auto flag uses.
			m_autoSweepTimeRules.SaveRecallType = Data.SaveRecall.SaveRecallTypes.TraceData;
			m_autoSweepTimeRules.Value = AutoSweepTimeRulesSelection.Norm;
			m_autoSweepTimeRules.WrapAround = true;
			SetScpiCommand(m_autoSweepTimeRules, "[:SENSe]:SPURious[:RANGe][:LIST]:SWEep:TIME:AUTO:RULes");
			
			// _sweepTypeAuto
			_sweepTypeAuto = new Keysight.SA.Data.BooleanParameter();
			
			_sweepTypeAuto.Key = SpuriousEmissionNameStrings.SweepTypeAuto;
			_sweepTypeAuto.DefaultValue = true;
			_sweepTypeAuto.SaveRecallType = Data.SaveRecall.SaveRecallTypes.TraceData;
			// The default is read through the generic bool parameter interface, so Value starts as
			// true, and this happens before the license check below.
			_sweepTypeAuto.Value = ((Keysight.SA.Data.IParameter<bool>)_sweepTypeAuto).DefaultValue;
			// Must be licensed for ZeroSpan in C2351A.
			if (LicenseUtil.IsFeatureLicensed("LicenseZeroSpanDelayComp"))
			{
				// Without the feature license the flag gets no SCPI command and its default
				// becomes false.
				this.SetScpiCommand(_sweepTypeAuto, "[:SENSe]:SPURious[:RANGe]:ALL:SWEep:TYPE:AUTO");
			}
			else
			{
				_sweepTypeAuto.DefaultValue = false;
			}

			//_sweepTypeActualArray
			
			_sweepTypeActualArray = Keysight.SA.Data.EnumParameterArray<AcquisitionTech>.EasyCreateEnumParameterArray(AcquisitionTech.Swept, true);
			
			_sweepTypeActualArray.Key = SpuriousEmissionNameStrings.SweepTypeActualArray;
			// Both acquisition arrays hold one entry per range, sized from the range factory's
			// range count.
			_sweepTypeActualArray.Size = SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges;
			_sweepTypeActualArray.DefaultValue = AcquisitionTech.Swept;
			// The actual sweep type is saved with settings and summary data, while the requested
			// array at the end of this method is neither saved nor recalled.
			_sweepTypeActualArray.SaveRecallType = Data.SaveRecall.SaveRecallTypes.SettingsAndSummaryData;
            
			//_sweepTypeArray

			_sweepTypeArray = Keysight.SA.Data.EnumParameterArray<AcquisitionTech>.EasyCreateEnumParameterArray(AcquisitionTech.Swept, true);
			
			_sweepTypeArray.Key = SpuriousEmissionNameStrings.SweepTypeArray;
			_sweepTypeArray.Size = SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges;
			_sweepTypeArray.DefaultValue = AcquisitionTech.Swept;
			_sweepTypeArray.SaveRecallType = Data.SaveRecall.SaveRecallTypes.None;
		}

		private Keysight.SA.Data.IEnumParameter m_autoSweepTimeRules;
		private Keysight.SA.Data.IBooleanParameter _sweepTypeAuto;
		private Keysight.SA.Data.IEnumParameterArray _sweepTypeActualArray;
		private Keysight.SA.Data.IEnumParameterArray _sweepTypeArray;
	}
}
