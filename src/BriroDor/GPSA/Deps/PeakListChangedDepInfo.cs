/*
 * Has no backing parameter of its own. It only writes the PeakListChanged boolean.
 */
using System.Runtime.CompilerServices;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Toggles 'PeakListChanged' when the 'PeakListXDepInfo' or 'PeakListYDepInfo' are adjusted.
    /// </summary>
    public class PeakListChangedDepInfo : DependencyInfo
  {
    public PeakListChangedDepInfo(IDataDictionary info)
      : base(_sups)
    {
      _changed = (IBooleanParameter)info["PeakListChanged"];
    }

    public override void Adjust()
    {
      // The flag alternates rather than being set to true. Each adjust is a change, and readers
      // should react to a change, not to a particular value.
      _changed.Value = !_changed.Value;
    }

    private static readonly Type[] _sups = new Type[]
    {
      typeof(PeakListXDepInfo),
      typeof(PeakListYDepInfo),
    };

    private IBooleanParameter _changed;
  }
}
