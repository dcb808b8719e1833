/*
 * Registers the VBW/RBW ratio auto flag under its name and superiors, adding no behavior of its
 * own.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
  public class SweptVbwRbwRatioAutoDepInfo : global::Common.DR.DataObjDepInfo
  {
    public SweptVbwRbwRatioAutoDepInfo(IBooleanParameter vbwRbwRatioAuto, string[] superiors, string name) : base(vbwRbwRatioAuto, superiors, name)
    {

    }
  }
}
