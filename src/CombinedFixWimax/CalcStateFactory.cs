/*
 * Creates and configures the amplitude limit parameters this state factory holds. The constructor
 * passes a fixed name to the base class and then calls DefineDataObjects with a SCPI prefix, which
 * fills every field. The fields are assigned nowhere else, so they stay null until that call
 * finishes. Each parameter gets a key, value bounds, defaults, display formatting and step
 * providers, and is marked Editable for save/recall. Only the two differential flatness parameters
 * get SCPI commands, each built by appending a suffix to the prefix.
 */
using System.ComponentModel;

using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CombinedFixWimax
{
	[DesignerCategory("")]

	public class CalcStateFactory : StateFactoryBase
	{
		// Limit array objects
		private IRelativeAmplitudeParameterArray m_TOSPLimitDataArray;

		private IRelativeAmplitudeParameterArray m_ModFlatnessUpperArray;
		private IRelativeAmplitudeParameterArray m_ModFlatnessLowerArray;

		private IRelativeAmplitudeParameter m_ModDiffFlatnessUpper;
		private IRelativeAmplitudeParameter m_ModDiffFlatnessLower;

		private IAmplitudeParameterArray m_EvmUpperLimitArray;
		private IAmplitudeParameterArray m_EvmLowerLimitArray;

		public CalcStateFactory() : base("CalcStateFactory")
		{
			// This prefix is the root of both SCPI commands set below. For example, the upper
			// differential limit ends up as
			// ":CALCulate:CFWimax:EVM:LIMit:SPECtrum:AMPFlatness:DIFFerential:UPPer".
			string prefix = ":CALCulate:CFWimax";

			DefineDataObjects(prefix);
		}

		// Called from the constructor.
		private void DefineDataObjects(string node)
		{
			FixedAccuracy acc1 = AccuracyFactory.Fixed(1);
			FixedAccuracy acc2 = AccuracyFactory.Fixed(2);

			INumericStepProvider highRes = new ConstantStepProvider(1.0);
			INumericStepProvider step1 = new ConstantStepProvider(0.1);
			INumericStepProvider step2 = new ConstantStepProvider(0.01);

			m_TOSPLimitDataArray = new RelativeAmplitudeParameterArray();
			// Size is set before any indexing, so elements 0 to 3 exist when the defaults and the
			// loop below reach them.
			m_TOSPLimitDataArray.Size = 4;
			m_TOSPLimitDataArray.Key = "TOSPLimitDataArray";
			// These bounds are set once on the whole array, not per element. The four defaults (0,
			// -25, -32, -50) all fall inside -200 to 50.
			m_TOSPLimitDataArray.MaximumValue = 50;
			m_TOSPLimitDataArray.MinimumValue = -200;
			m_TOSPLimitDataArray.SaveRecallType = DataObjectSaveRecallType.Editable;
			m_TOSPLimitDataArray[0].DefaultValue = 0;
			m_TOSPLimitDataArray[1].DefaultValue = -25;
			m_TOSPLimitDataArray[2].DefaultValue = -32;
			m_TOSPLimitDataArray[3].DefaultValue = -50;
			// Every element gets the same two-decimal "dB" format, a step of 1 and an RpgProvider
			// step of 0.1.
			for( int i = 0; i < 4; i++ )
			{
				m_TOSPLimitDataArray[i].FormatString = "{0:F2}dB"; 
				m_TOSPLimitDataArray[i].Accuracy = AccuracyFactory.Fixed( 2 );
				m_TOSPLimitDataArray[i].StepProvider = new ConstantStepProvider( 1 );
				m_TOSPLimitDataArray[i].RpgProvider = new ConstantStepProvider( 0.1 );
			}
			// These formatted strings repeat the defaults above, written without the "dB" suffix.
			m_TOSPLimitDataArray[0].FormattedValue = "0.00";
			m_TOSPLimitDataArray[1].FormattedValue = "-25.00";
			m_TOSPLimitDataArray[2].FormattedValue = "-32.00";
			m_TOSPLimitDataArray[3].FormattedValue = "-50.00";


			// Unlike the array above, this one gets its bounds per element inside the loop. Each
			// of the two elements allows 0.1 to 10 and defaults to 2.
			m_ModFlatnessUpperArray = new RelativeAmplitudeParameterArray();
			m_ModFlatnessUpperArray.Size = 2;
			m_ModFlatnessUpperArray.Key = "ModFlatnessUpperArray";
            m_ModFlatnessUpperArray.SaveRecallType = DataObjectSaveRecallType.Editable;

            m_ModFlatnessUpperArray[0].DefaultValue = 2;
            m_ModFlatnessUpperArray[1].DefaultValue = 2;
            for( int i = 0; i < 2; i++ )  
            {
                m_ModFlatnessUpperArray[i].MaxValue = 10;
                m_ModFlatnessUpperArray[i].MinValue = 0.1;
                m_ModFlatnessUpperArray[i].FormatString = "{0:F2}dB";
                m_ModFlatnessUpperArray[i].Accuracy = AccuracyFactory.Fixed(2);
                m_ModFlatnessUpperArray[i].StepProvider = new ConstantStepProvider(1);
                m_ModFlatnessUpperArray[i].RpgProvider = new ConstantStepProvider(0.1);
            }

            m_ModFlatnessUpperArray[0].FormattedValue = "2.00";
            m_ModFlatnessUpperArray[1].FormattedValue = "2.00";


			// This array mirrors the upper one with the range negated, -10 to -0.1. Its two
			// elements have different defaults, -2 and -4.
			m_ModFlatnessLowerArray = new RelativeAmplitudeParameterArray();
            m_ModFlatnessLowerArray.Size = 2;
            m_ModFlatnessLowerArray.Key = "ModFlatnessLowerArray";
            m_ModFlatnessLowerArray.SaveRecallType = DataObjectSaveRecallType.Editable;

            m_ModFlatnessLowerArray[0].DefaultValue = -2;
            m_ModFlatnessLowerArray[1].DefaultValue = -4;
            for (int i = 0; i < 2; i++)
            {
                m_ModFlatnessLowerArray[i].MaxValue = -0.1;
                m_ModFlatnessLowerArray[i].MinValue = -10;
                m_ModFlatnessLowerArray[i].FormatString = "{0:F2}dB";
                m_ModFlatnessLowerArray[i].Accuracy = AccuracyFactory.Fixed(2);
                m_ModFlatnessLowerArray[i].StepProvider = new ConstantStepProvider(1);
                m_ModFlatnessLowerArray[i].RpgProvider = new ConstantStepProvider(0.1);

            }
            m_ModFlatnessLowerArray[0].FormattedValue = "-2.00";
            m_ModFlatnessLowerArray[1].FormattedValue = "-4.00";


			// A single parameter with a range of 0 to 10. Its settings otherwise follow the array
			// elements above.
			m_ModDiffFlatnessUpper = new RelativeAmplitudeParameter();
            m_ModDiffFlatnessUpper.Key = "ModDiffFlatnessUpper";
			m_ModDiffFlatnessUpper.DisplayName = "Diff Spectral Flatness Upper Limit";
			m_ModDiffFlatnessUpper.FormatString = "{0:F2}dB";
			m_ModDiffFlatnessUpper.FormattedValue = "10.00";
			m_ModDiffFlatnessUpper.Accuracy = AccuracyFactory.Fixed(2);
			m_ModDiffFlatnessUpper.MaxValue = 10;
			m_ModDiffFlatnessUpper.MinValue = 0;
            m_ModDiffFlatnessUpper.DefaultValue = 0.1;
            // Value is copied from DefaultValue, so DefaultValue must be assigned first. With this
            // order, Value starts at 0.1.
            m_ModDiffFlatnessUpper.Value = m_ModDiffFlatnessUpper.DefaultValue;
			m_ModDiffFlatnessUpper.StepProvider = new ConstantStepProvider(1);
			m_ModDiffFlatnessUpper.RpgProvider = new ConstantStepProvider(0.1);
			m_ModDiffFlatnessUpper.SaveRecallType = DataObjectSaveRecallType.Editable;
			// Binds the parameter to the prefix plus the differential-upper suffix.
			this.SetScpiCommand(m_ModDiffFlatnessUpper, node +
				":EVM:LIMit:SPECtrum:AMPFlatness:DIFFerential:UPPer");

			// Mirrors the upper parameter with a range of -10 to 0. Value is copied from its
			// default of -0.1.
			m_ModDiffFlatnessLower = new RelativeAmplitudeParameter();
			m_ModDiffFlatnessLower.Key = "ModDiffFlatnessLower";
			m_ModDiffFlatnessLower.DisplayName = "Diff Spectral Flatness Lower Limit";
			m_ModDiffFlatnessLower.FormatString = "{0:F2}dB";
			m_ModDiffFlatnessLower.FormattedValue = "-0.10";
			m_ModDiffFlatnessLower.Accuracy = AccuracyFactory.Fixed(2);
			m_ModDiffFlatnessLower.MaxValue = 0;
			m_ModDiffFlatnessLower.MinValue = -10;
            m_ModDiffFlatnessLower.DefaultValue = -0.1;
            m_ModDiffFlatnessLower.Value = m_ModDiffFlatnessLower.DefaultValue;
			m_ModDiffFlatnessLower.StepProvider = new ConstantStepProvider(1);
			m_ModDiffFlatnessLower.RpgProvider = new ConstantStepProvider(0.1);
			m_ModDiffFlatnessLower.SaveRecallType = DataObjectSaveRecallType.Editable;
			this.SetScpiCommand(m_ModDiffFlatnessLower, node +
				":EVM:LIMit:SPECtrum:AMPFlatness:DIFFerential:LOWer");


			// The array-level DefaultValue is 30, but the loop then gives each of the 36 elements
			// its own DefaultValue of 0 and a starting Value of 30.
			m_EvmUpperLimitArray = new AmplitudeParameterArray();
			m_EvmUpperLimitArray.Key = "EvmUpperLimitArray";
			m_EvmUpperLimitArray.Size = 36;
			m_EvmUpperLimitArray.DefaultValue = 30;
			m_EvmUpperLimitArray.SaveRecallType = DataObjectSaveRecallType.Editable;
			for (int i = 0; i < 36; i++)
			{
				m_EvmUpperLimitArray[i].StepProvider = new ConstantStepProvider(1);
				m_EvmUpperLimitArray[i].RpgProvider = new ConstantStepProvider(0.1);
				// Accuracy is assigned twice in this loop. The Fixed(2) at the end of each pass is
				// the value left in place.
				m_EvmUpperLimitArray[i].Accuracy = AccuracyFactory.Fixed(0);
				m_EvmUpperLimitArray[i].DefaultValue = 0;
				m_EvmUpperLimitArray[i].Value = 30;
				// Each element may range from -998 to 999. It is shown with two decimals and a
				// "dBm" suffix.
				m_EvmUpperLimitArray[i].MaxValue = 999;
				m_EvmUpperLimitArray[i].MinValue = -998;
				m_EvmUpperLimitArray[i].FormatString = "{0:F2}dBm";
				m_EvmUpperLimitArray[i].FormattedValue = "30.00dBm";
				m_EvmUpperLimitArray[i].FormattedValueSuffix = "dBm";
				m_EvmUpperLimitArray[i].Accuracy = AccuracyFactory.Fixed(2);
			}


			// A 36-element array whose array-level and per-element defaults are both -999, the
			// bottom of its -999 to 998 range. Each element starts at a Value of -100.
			m_EvmLowerLimitArray = new AmplitudeParameterArray();
			m_EvmLowerLimitArray.Key = "EvmLowerLimitArray";
			m_EvmLowerLimitArray.Size = 36;
			m_EvmLowerLimitArray.DefaultValue = -999;
			m_EvmLowerLimitArray.SaveRecallType = DataObjectSaveRecallType.Editable;
			for (int i = 0; i < 36; i++)
			{
				m_EvmLowerLimitArray[i].StepProvider = new ConstantStepProvider(1);
				m_EvmLowerLimitArray[i].RpgProvider = new ConstantStepProvider(0.1);
				// As in the upper array, this Fixed(0) is overwritten by the Fixed(2) later in the
				// same pass.
				m_EvmLowerLimitArray[i].Accuracy = AccuracyFactory.Fixed(0);
				m_EvmLowerLimitArray[i].DefaultValue = -999;
				m_EvmLowerLimitArray[i].Value = -100;
				m_EvmLowerLimitArray[i].MaxValue = 998;
				m_EvmLowerLimitArray[i].MinValue = -999;
				m_EvmLowerLimitArray[i].FormatString = "{0:F2}dBm";
				m_EvmLowerLimitArray[i].FormattedValue = "-999.00";
				m_EvmLowerLimitArray[i].Accuracy = AccuracyFactory.Fixed(2);
			}
		}

		protected void SetupScpiCommand(string node)
		{
		}
	}
}
