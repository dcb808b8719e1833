using Common;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class listens to "TSC" and affects "TSCStateAutoDet" by setting
    /// it to false when "TSC" is changed.
    /// </summary>
    public class GsmTscDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Stays null when no dictionary is given, and then FirstChange does nothing.
        /// </summary>
        IBooleanParameter _tscAuto;

        public GsmTscDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TSC"), data)
        {
            if (data != null)
            {
                _tscAuto = data.SafeGet<IBooleanParameter>("TSCStateAutoDet");
            }
        }

        /// <summary>
        /// A manual TSC change turns TSC auto detection off, but only while a change is being
        /// resolved.
        /// </summary>
        public override void FirstChange()
        {
            if (_dependencyResolver.Instigator != null
                && _tscAuto != null)
            {
                _tscAuto.Value = false;
            }
        }
    }
}
