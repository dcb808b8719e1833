using BriroDor.InstInterfaces;
using BriroDor.Measurements.WcdmaDeps;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// The S-CCPCH Sync Symbol Rate needs to be enabled whenever HS-PDSCH is available.
    /// </summary>
    public class SccpchSymbolRateEnableDepInfo : DataObjDepInfo
    {
        #region Fields

        // The S-CCPCH Sync Symbol Rate needs to be enabled whenever HS-PDSCH is available.
        IIntParameter _sccpchSyncSymbolRate;

        #endregion

        /// <summary>
        /// Both the dependency node and the field bind to the "S-CCPCH Sync Symbol Rate" parameter,
        /// so this node only toggles availability and never changes the value.
        /// </summary>
        public SccpchSymbolRateEnableDepInfo(IDataDictionary data)
                                : base((IParameter)data.SafeGet<IIntParameter>("S-CCPCH Sync Symbol Rate"), data, _superiors)
        {
            _sccpchSyncSymbolRate = data.SafeGet<IIntParameter>("S-CCPCH Sync Symbol Rate");
        }

        /// <summary>
        /// Adjust the dependency node.
        /// </summary>
        public override void Adjust()
        {
            // Both flags are read fresh on each call, because the superiors declared below run
            // before this one and may have just changed them.
            IBooleanParameter hsdpaEnable = _data.SafeGet<IBooleanParameter>("Hsdpa Enable");
            bool isHsdpaEnabled = hsdpaEnable.Value;

            IBooleanParameter hspaPlusEnable = _data.SafeGet<IBooleanParameter>("Hspa Plus Enable");
            bool isHspaPlusEnabled = hspaPlusEnable.Value;

            // Both HSDPA and HSPA+ must be on. Turning either one off disables the parameter.
            bool isHsPdschEnabled = isHsdpaEnabled && isHspaPlusEnabled;

            // S-CCPCH Sync Symbol Rate is enabled when HS-PDSCH is available
            _sccpchSyncSymbolRate.Enabled = isHsPdschEnabled;
        }

        // The S-CCPCH Sync Symbol Rate needs to be enabled whenever HS-PDSCH is available.
        static System.Type[] _superiors = { typeof(HsdpaEnableDepInfo), typeof(HspaPlusEnableDepInfo) };
    }
}
