/*
 * Exports measurements using a metadata collection and the data dictionary taken from it when the
 * exporter is built. Disposing the exporter disposes that collection and then drops the dictionary
 * reference.
 */
using System;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Measurement exporter base class.
    /// </summary>
    public abstract class ExporterBase : IDisposable
    {
        public IMetaDataCollection MetaDataDefinition { get; protected set; }
        public IDataDictionary DataDictionary { get; private set; }

        /// <summary>
        /// Constructs a new instance of ExporterBase.
        /// </summary>
        /// <param name="metaDataDefinition">Meta data definition</param>
        public ExporterBase(MetaDataCollection metaDataDefinition)
        {
            MetaDataDefinition = metaDataDefinition;
            // The dictionary comes from the collection passed in, so derived classes reach the
            // same dictionary through either property.
            DataDictionary = metaDataDefinition.DataDictionary;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            // The property has the interface type, so disposal is done only when the object held
            // there also implements IDisposable.
            var d = MetaDataDefinition as IDisposable;
            if (d != null)
            {
                d.Dispose();
            }

            DataDictionary = null;
        }

    }
}
