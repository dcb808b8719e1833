/*
 * Registers the RBW auto flag under its name and superiors, adding no behavior of its own.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
  public class SweptRbwAutoDepInfo : global::Common.DR.DataObjDepInfo
  {
    public SweptRbwAutoDepInfo(IBooleanParameter resBwAuto, string[] superiors, string name) : base(resBwAuto, superiors, name)
    {

    }
  }
}
