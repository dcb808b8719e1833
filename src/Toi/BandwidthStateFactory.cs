/*
 * Replaces the quantizer, RPG provider and step provider of the inherited RBW and VBW parameters
 * with state-aware ones, all built from the shared state dictionary, so entered, knob-turned and
 * stepped bandwidths follow them.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Toi
{
    [System.ComponentModel.DesignerCategory("")]
	internal class BandwidthStateFactory : BandwidthStateAuto
    {
        public BandwidthStateFactory(IDataDictionary state)
			: base(state)
		{
			_RBW.EntryQuantizer = new RbwEntryQuantizer(state);
			_RBW.RpgProvider = new RbwRpgProvider(state);
			_RBW.StepProvider = new RbwStepProvider(state);

			_VBW.EntryQuantizer = new VbwEntryQuantizer(state);
			_VBW.RpgProvider = new VbwRpgProvider( state );
			_VBW.StepProvider = new VbwStepProvider( state );
		}
    }
}
