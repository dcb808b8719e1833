/*
 * Binds the SweptSAActive parameter to the dependency framework with an empty name list and no
 * overrides; the static s_sups field is initialised before any constructor runs.
 */
using BriroDor.Types;
using BriroDor.Utils;

using Common.DR;
using Agilent.Vsa.Measurement.Interop;
using Keysight.SA.Data;
using BriroDor.Vsa.Assets;
using Agilent.Vsa.Trace.Interop;
using BriroDor.Vsa.Interfaces;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.Application;

namespace BriroDor.GPSA.Deps
{
    public class SweptSaActiveDepInfo : DataObjDepInfo
    {
        public SweptSaActiveDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("SweptSAActive"),s_sups)
        {
        }
        private static string[] s_sups = new string[] {};

    }


}
