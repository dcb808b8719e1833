/*
 * Gives the zero-span RBW the same quantizer, step and RPG providers as the main RBW, and creates
 * a measurement-preset flag that starts false and is left out of saved state.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Toi
{
    [System.ComponentModel.DesignerCategory("")]
    public class MeasSetupStateFactory : MeasSetupStateAuto
	{
		private IBooleanParameter m_measPreset;

        public MeasSetupStateFactory(IDataDictionary state) : base(state)
		{
			_ZeroSpanRBW.EntryQuantizer = new RbwEntryQuantizer(state);
			_ZeroSpanRBW.StepProvider = new RbwStepProvider(state);
			_ZeroSpanRBW.RpgProvider = new RbwRpgProvider( state );

			m_measPreset = new BooleanParameter();
			m_measPreset.Key = "MeasPresetState";
			m_measPreset.DefaultValue = false;
			m_measPreset.Value = false;
			m_measPreset.SaveRecallType = SaveRecallType.DoNotSave;
		}
	}
}
