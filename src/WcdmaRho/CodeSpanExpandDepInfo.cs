/*
 * Wraps the code-span expand flag as a dependency node that adds no adjustment of its own.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    public class CodeSpanExpandDepInfo : DataObjDepInfo
    {
        public CodeSpanExpandDepInfo(IBooleanParameter codeSpanExpand)
            : base(codeSpanExpand)
        {
        }
    }
}
