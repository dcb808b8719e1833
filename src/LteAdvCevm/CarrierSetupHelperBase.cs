using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.MAC.Msr;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.LteAdvCevm
{
    /// <summary>
    /// Shared per-carrier state for LTE and NB-IoT setup: five parameter caches and their validity
    /// flags.
    /// </summary>
    abstract internal class CarrierSetupHelperBase
    {
        protected readonly IDataDictionary _data;
        protected readonly MsrCevmMac _mac;
        public abstract void GetCompCarrierConfig(int carrierIndex, out AcqConfigBase acqConfig, out CalcEngineBase calcEngine);
        public abstract Hashtable CreateBebopOutputData(MsrBopConfiguration bopConfiguration);

        /// <summary>
        /// Cached bebop parameter data.
        /// </summary>
        public BebopParameterDataWrapper[] BebopParamCache {
            get;
            private set;
        }

        /// <summary>
        /// Cache valid flags.
        /// </summary>
        public bool[] CacheValidFlags
        {
            get;
            private set;
        }

        /// <summary>
        /// Protected constructor requring optional parameter bopConfiguration.
        /// The setups of each carrier differs in derived classes.
        /// </summary>
        /// <param name="data">Input DataDictionary model</param>
        /// <param name="mac">Input Mac Engine</param>
        /// <param name="bopConfiguration"> bopConfiguration for the reference data in Bebop engine </param>
        protected CarrierSetupHelperBase(IDataDictionary data, MsrCevmMac mac, MsrBopConfiguration? bopConfiguration = null)
        {
            _data = data;
            _mac = mac;

            // Fixed at five carriers, matching the per-carrier loops elsewhere.
            BebopParamCache = new BebopParameterDataWrapper[5];
            CacheValidFlags = new bool[5];

            Hashtable h = null;
            // Without a bop configuration every cache entry starts with null reference data.
            if (bopConfiguration != null)
            {
                h = mac.BebopReferenceTable[(MsrBopConfiguration)bopConfiguration];
            }

            for (var i = 0; i < 5; i++)
            {
                // All five carriers share the same reference table instance.
                BebopParamCache[i] = new BebopParameterDataWrapper() { ReferenceData = h };
                CacheValidFlags[i] = false;
            }
        }

        /// <summary>
        /// Implement Disposable resources
        /// </summary>
        public void PrepareResources()
        {
        }

        /// <summary>
        /// Dispose Disposable resources
        /// </summary>
        public void ReleaseResources()
        {
            // Clears every cached parameter and marks every cache invalid so it is rebuilt before
            // use.
            for (int i = 0; i < 5; i++)
            {
                BebopParamCache[i].Clear();
                CacheValidFlags[i] = false;
            }
        }
    }
}
