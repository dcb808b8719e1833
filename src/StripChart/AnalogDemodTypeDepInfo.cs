/*
 * Registers the "DemodType" enum parameter as a dependency node. It keeps a reference to the
 * parameter but adds no adjustment, leaving change handling to the DataObjDepInfo base.
 */
using BriroDor.Utils;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Application;

using Common;
using Common.DR;

using Keysight.SA.Data;

using Names = BriroDor.Names;

namespace BriroDor.Measurements.StripChart
{
    public class AnalogDemodTypeDepInfo : DataObjDepInfo
    {
        #region References

        IEnumParameter m_analogDemodType;
        #endregion

        #region C'Tor
        public AnalogDemodTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("DemodType"), data)
        {
            m_analogDemodType = data["DemodType"] as IEnumParameter;
        }

        #endregion
    }
}
