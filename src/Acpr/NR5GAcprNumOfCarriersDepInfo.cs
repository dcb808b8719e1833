/*
 * Supplies the NR5G component carrier count to the abstract carrier-count copier, reading it from
 * the dictionary on each access. Its only superior is the NR5G carrier-count dependency.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.Acpr
{
    public class NR5GAcprNumOfCarriersDepInfo : McAcprNumOfCarriersDepInfo
    {

        public NR5GAcprNumOfCarriersDepInfo(IDataDictionary data)
           : base(data, _superiours)
        {}


        protected override IIntParameter NumComponentCarriers
        {
            get { return _data.SafeGet<IIntParameter>("NumComponentCarriers"); }
        }


        static Type[] _superiours = { typeof(NR5GCommon.NumberOfComponentCarriersDepInfo) };
    }
}
