/*
 * Binds the MCBtsClass enum parameter with no behaviour of its own; GsmMCBtsClassAutoDetDepInfo
 * lists this type as its superior.
 */
using System.Runtime.Remoting.Messaging;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class GsmMCBtsClassDepInfo : DataObjDepInfo
    {
        public GsmMCBtsClassDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("MCBtsClass"))
        {
        }
    }
}
