/*
    This file is dependency information for Deemphasis.
*/

using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class DeemphasisDepInfo : DataObjDepInfo
    {
        private static string[] _sups = { };

        /// <summary>
        /// Binds the "Deemphasis" parameter with an empty superior list; the empty Adjust override
        /// means the base adjustment never runs for it.
        /// </summary>
        public DeemphasisDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IParameter>("Deemphasis"), _sups)
        {
        }

        public override void Adjust()
        {
        }
    }
}
