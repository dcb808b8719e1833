/*
 * Registers the RefTraceValid boolean with no superior list and no adjustment of its own.
 * DataDisplayDepInfo lists it as a superior and reacts to its value.
 */
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Support EXT, Agilent/External feature
    /// </summary>
    public class RefTraceValidDepInfo : global::Common.DR.DataObjDepInfo
    {
        public RefTraceValidDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.RefTraceValid), data)
        {
        }
    }
}
