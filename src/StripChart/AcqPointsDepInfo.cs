/*
 * Registers the AcqPoints integer parameter as a dependency node. It adds no adjustment of its
 * own, so changes to it are handled entirely by the DataObjDepInfo base.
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
    public class AcqPointsDepInfo : DataObjDepInfo
    {
        #region C'Tor
        public AcqPointsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(NameStrings.AcqPoints),
                   data)
        {
        }
        #endregion
    }
}
