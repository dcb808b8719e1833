/*
 * Copies the first two CarrierIndex entries into the ACP reference-carrier array when adjusted
 * with an instigator present. Its only superior is named by the string "CarrierIndex".
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.Acpr
{
    public class McAcprRefCarrierDepInfo : ParameterArrayDepInfo
    {
        public override void Adjust()
        {
            if (this._dependencyResolver.Instigator == null)
                return;

            IIntParameterArray indexArray = _data.SafeGet<IIntParameterArray>("CarrierIndex");
            IIntParameterArray refIndexArray = _data.SafeGet<IIntParameterArray>("AcpReferenceCarrierArray");

            // The count is fixed at two and is not read from either array.
            for (int i = 0; i < 2; i++)
                refIndexArray[i].Value = indexArray[i].Value;
        }


        public McAcprRefCarrierDepInfo(IDataDictionary data)
           : base(data, "AcpReferenceCarrierArray", _superiours, null)
        { }

        static string[] _superiours = { "CarrierIndex" };
    }
}
