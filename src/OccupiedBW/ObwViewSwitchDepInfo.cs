/*
 * Sets the "OBW View" enum from the "OBW View Nselect" integer, which it lists as its input;
 * ObwViewSwitchNselDepInfo copies in the other direction.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.OccupiedBW {
  class ObwViewSwitchDepInfo : DataObjDepInfo {
    public ObwViewSwitchDepInfo(IDataDictionary dic) : base(dic.SafeGet<IEnumParameter>("OBW View"), dic, new[]{typeof(ObwViewSwitchNselDepInfo)}) {
    }

    public override void Adjust() {
      var obwView = _data.SafeGet<IEnumParameter>("OBW View");
      var obwViewNsel = _data.SafeGet<IIntParameter>("OBW View Nselect");
      // Any integer other than the ObwResults or Boundaries values falls back to ObwResults.
      switch (obwViewNsel.Value) {
        case (int) ObwView.ObwResults:
          obwView.Value = ObwView.ObwResults;
          break;
        case (int) ObwView.Boundaries:
          obwView.Value = ObwView.Boundaries;
          break;
        default:
          obwView.Value = ObwView.ObwResults;
          break;
      }
    }
  }
}
