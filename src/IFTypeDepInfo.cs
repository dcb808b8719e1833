/*
 * Ties the "IFType" enum parameter to a superior named by the string "SpanDepInfo" instead of by a
 * Type. It also holds the info bandwidth parameter and a source of IF capabilities.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Class defines the dependency of the IF type on the span.
    /// </summary>
    public class IFTypeDepInfo : DataObjDepInfo
    {
        private static string[] _superiors = new string[] { "SpanDepInfo" };
        private readonly Lazy<MAC.IFCapabilities> _capabilities;
        private IFrequencyParameter _infoBw;

        public IFTypeDepInfo(IDataDictionary dic, IFrequencyParameter infoBw, Func<BriroDor.MAC.IFCapabilities> getCapabilitiesFunc)
            : base((IEnumParameter)dic.SafeGet("IFType"), dic, _superiors)
        {
            _infoBw = infoBw;
            // Lazy defers getCapabilitiesFunc until _capabilities.Value is first read, then keeps
            // that one result.
            _capabilities = new Lazy<BriroDor.MAC.IFCapabilities>(getCapabilitiesFunc);
        }
    }
}
