/*
 * Registers the code span expand boolean parameter as a dependency node with default adjustment.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class CodeSpanExpandDepInfo : DataObjDepInfo
    {
        public CodeSpanExpandDepInfo(IBooleanParameter codeSpanExpand)
            : base((IParameter)codeSpanExpand)
        {
        }
    }
}
