/*
 * Registers the VBW auto flag under its name and superiors, adding no behavior of its own.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
  public class SweptVbwAutoDepInfo : global::Common.DR.DataObjDepInfo
  {
    public SweptVbwAutoDepInfo(IBooleanParameter videoBwAuto, string[] superiors, string name) : base(videoBwAuto, superiors, name)
    {

    }
  }
}
