/*
 * Binds a dependency-info object to the dictionary's "LoMode" enum parameter and passes the
 * dictionary itself to the DataObjDepInfo base; it adds no behaviour of its own.
 */
using BriroDor;
using BriroDor.Device;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Physics;
using Agilent.TMFramework;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Hooks;
using BriroDor.Graph;

namespace BriroDor.Measurements.GmskPfer
{
    class DepInfoLoMode : DataObjDepInfo
    {
        public DepInfoLoMode(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("LoMode"), data) { }
    }
}
