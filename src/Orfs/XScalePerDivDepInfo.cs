/*
 * Three nodes for the X scale per division. The first passes the auto-scaling flag, the scale
 * parameter and that parameter's DefaultValue to SetDoubleDefaultDepInfo. The single-offset and
 * swept variants register the scale parameter alone, with no superiors and no behavior of their
 * own.
 */
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.Orfs;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
  public class XScalePerDivDepInfo : global::Common.DR.SetDoubleDefaultDepInfo
  {
    public XScalePerDivDepInfo(string name, IBooleanParameter xAutoScaling, IDoubleParameter xScaleDiv, string[] superiors)
      : base(xAutoScaling, xScaleDiv, xScaleDiv.DefaultValue, superiors, name)
    {
    }
  }

  /// <summary>
  /// Passes null as superiors, so this node lists no dependencies.
  /// </summary>
  public class SingleOffsetXScalePerDivDepInfo : global::Common.DR.DataObjDepInfo
  {
    public SingleOffsetXScalePerDivDepInfo(string name, IDoubleParameter xScaleDiv)
      : base(xScaleDiv, null, name)
    { }
  }
  public class SweptXScalePerDivDepInfo : global::Common.DR.DataObjDepInfo
  {
    public SweptXScalePerDivDepInfo(string name, IDoubleParameter xScaleDiv)
      : base(xScaleDiv, null, name)
    { }
  }
}
