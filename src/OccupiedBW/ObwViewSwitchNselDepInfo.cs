/*
 * Copies the "OBW View" enum into the "OBW View Nselect" integer, the reverse of
 * ObwViewSwitchDepInfo, which it lists as its input.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.OccupiedBW {
  class ObwViewSwitchNselDepInfo : DataObjDepInfo {
    public ObwViewSwitchNselDepInfo(IDataDictionary dic) : base(dic.SafeGet<IIntParameter>("OBW View Nselect"), dic, new[] { typeof (ObwViewSwitchDepInfo) }) {
    }

    public override void Adjust() {
      var obwView = _data.SafeGet<IEnumParameter>("OBW View");
      var obwViewNsel = _data.SafeGet<IIntParameter>("OBW View Nselect");
      // The cast stores the enum's underlying number, the same numbers ObwViewSwitchDepInfo
      // matches against.
      obwViewNsel.Value = (int) obwView.Value;
    }
  }
}
