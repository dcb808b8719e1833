using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpectralFlatness
{
    /// <summary>
    /// It is OFDM standard that is actually used in Auto standard selection.
    /// </summary>
    public class OFDMStdOutDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Registered with no superiors so SubCarrierCountDepInfo can list the detected standard as
        /// a superior.
        /// </summary>
        public OFDMStdOutDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(NameStrings.OFDMStdOut), data)
        {

        }
    }
}
