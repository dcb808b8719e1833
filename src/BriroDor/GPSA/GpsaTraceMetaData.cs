using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Measurements;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Gives the metadata list used to import and export traces; the order of entries sets the
    /// order of fields in the file.
    /// </summary>
    public class GpsaTraceMetaData: MeasMetaDataCollection
    {
        public GpsaTraceMetaData(IDataDictionary dataDictionary) : base(dataDictionary)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            // results type is not needed since the info is all in the file already.
            RemoveRange(new string[] { "Result Type", "Ref Level", "Y Axis Units" });
            // need to insert segment at start since mask files will always have a segment of zero
            Insert(0, new MetaData("Segment", 0));

            // These entries are tied to data dictionary keys, so renaming a key breaks import and
            // export of that field.
            Add(new MetaData("Trace Type", "Trace Type", DataDictionary, false));
            Add(new MetaData("Detector", "Detector", DataDictionary, false));
            Add(new MetaData("Trace Math", "TraceMathType", DataDictionary, false));
            Add(new MetaData("Trace Math Oper1", "TraceMathOp1", DataDictionary, false));
            Add(new MetaData("Trace Math Oper2", "TraceMathOp2", DataDictionary, false));
            Add(new MetaData("Trace Math Offset", "TraceMathOffset", DataDictionary, false));
            Add(new MetaData("Normalize", "NormalizeState", DataDictionary, false));

            Add(new TraceNameMetaData(DataDictionary));
            Add(new MetaData("X Axis Units", "X Axis Unit", DataDictionary, false));
            Add(new YUnitMetaData(DataDictionary));
        }
    }
}
