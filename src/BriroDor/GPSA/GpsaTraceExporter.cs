/*
 * A trace exporter that hands a GPSA trace metadata definition to the base exporter unchanged.
 */
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA
{
    public class GpsaTraceExporter : TraceExporterBase
    {
        public GpsaTraceExporter(GpsaTraceMetaData metaDataDefinition) : base(metaDataDefinition)
        {
        }
    }
}
