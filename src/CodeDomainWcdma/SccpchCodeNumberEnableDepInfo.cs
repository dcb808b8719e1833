using BriroDor.InstInterfaces;
using BriroDor.Measurements.WcdmaDeps;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// The S-CCPCH Sync Code Number needs to be enabled whenever HS-PDSCH is available.
    /// </summary>
    public class SccpchCodeNumberEnableDepInfo : DataObjDepInfo
    {
        #region Fields

        // The S-CCPCH Sync Code Number needs to be enabled whenever HS-PDSCH is available.
        IIntParameter _sccpchSyncCodeNumber;

        #endregion

        /// <summary>
        /// The node is built on the "S-CCPCH Sync Code Number" parameter, and only its Enabled
        /// state is driven here, not its value.
        /// </summary>
        public SccpchCodeNumberEnableDepInfo(IDataDictionary data)
                      : base((IParameter)data.SafeGet<IIntParameter>("S-CCPCH Sync Code Number"), data, _superiors)
        {
            _sccpchSyncCodeNumber = data.SafeGet<IIntParameter>("S-CCPCH Sync Code Number");
        }

        /// <summary>
        /// Adjust the dependency node.
        /// </summary>
        public override void Adjust()
        {
            // Each flag is read when the node adjusts, so it sees the result of the HSDPA and
            // HSPA+ enable nodes that are listed as superiors.
            IBooleanParameter hsdpaEnable = _data.SafeGet<IBooleanParameter>("Hsdpa Enable");
            bool isHsdpaEnabled = hsdpaEnable.Value;

            IBooleanParameter hspaPlusEnable = _data.SafeGet<IBooleanParameter>("Hspa Plus Enable");
            bool isHspaPlusEnabled = hspaPlusEnable.Value;

            // Both flags are required. If either is false, the code number is disabled.
            bool isHsPdschEnabled = isHsdpaEnabled && isHspaPlusEnabled;

            // S-CCPCH Sync Code Number is enabled when HS-PDSCH is available
            _sccpchSyncCodeNumber.Enabled = isHsPdschEnabled;
        }

        // The S-CCPCH Sync Code Number needs to be enabled whenever HS-PDSCH is available.
        static System.Type[] _superiors = { typeof(HsdpaEnableDepInfo), typeof(HspaPlusEnableDepInfo) };
    }
}
