/*
 * A trace importer that hands a GPSA trace metadata definition to the base importer unchanged.
 */
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.GPSA
{
    public class GpsaTraceImporter : TraceImporterBase
    {
        public GpsaTraceImporter(GpsaTraceMetaData metaDataDefinition) : base(metaDataDefinition)
        {
        }
    }
}
