/*
 * Replaces the sweep time's quantizer, RPG provider and step provider with ones built from the
 * data dictionary, and uses DeniedRpgProvider for both knob and step changes of the sweep point
 * count.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Toi
{
    [System.ComponentModel.DesignerCategory("")]
    public class SweepStateFactory : SweepStateAuto
	{
        public SweepStateFactory(IDataDictionary data) : base(data)
		{
			_SweepTime.EntryQuantizer = new SweepTimeSetProvider(data);
			_SweepTime.RpgProvider = new SweepTimeRpgProvider( data );
			_SweepTime.StepProvider = new SweepTimeStepProvider( data );

			// to disable RPG/step keys
			_SweepPoints.RpgProvider = new DeniedRpgProvider();
			_SweepPoints.StepProvider = new DeniedRpgProvider();
		}
    }
}
