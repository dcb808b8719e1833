/*
 * Wraps a parameter as a named dependency node with no dependencies (a null list) and an Adjust
 * that does nothing.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.LteAdvEvm
{
    class LteAdvDataObjectDepInfo : DataObjDepInfo
    {
        public LteAdvDataObjectDepInfo(IParameter param, string paramDepInfoName) : base(param, (string[])null, paramDepInfoName)
        {
        }
        public override void Adjust()
        {
        }
    }
}
