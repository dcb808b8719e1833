/*
    This file is dependency information for Demod Time.
*/

using System.Windows.Forms;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class DemodTimeDepInfo : DataObjDepInfo
    {
        private static string[] _sups = { };

        /// <summary>
        /// Binds the "DemodTime" parameter with no superior names, and the empty Adjust override
        /// replaces the base adjustment, so adjusting changes nothing.
        /// </summary>
        public DemodTimeDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IParameter>("DemodTime"), _sups)
        {
        }

        public override void Adjust()
        {
        }
    }
}
