/*
 * Builds the three results of an IbspMeasurement through the shared serializer base: the SCPI
 * channel number, then read/fetch data for arguments 1 and 2.
 */
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Physics;
using BriroDor.GpsaTypes;
using BriroDor.Application;
using Keysight.SA.Hooks;
using Agilent.TMFramework;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Measurements;
namespace BriroDor.Measurements.IbspMeasurement
{
    public class IbspMeasResultSerializer: MeasResultSerializerBase
    {
        IbspMeasurement m_Measurement;

        public IbspMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName,
            string measName, IbspMeasurement theMeas)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            // Keeping the measurement lets AddResults read its values when it runs, not at
            // construction.
            m_Measurement = theMeas;
        }

        /// <summary>
        /// Results are numbered 1 to 3 in the order added.
        /// </summary>
        protected override void AddResults()
        {
            AddMeasResult(1, m_Measurement.ScpiChannelNum);
            AddMeasResult(2, m_Measurement.UpdateMeasReadFetchData(1));
            AddMeasResult(3, m_Measurement.UpdateMeasReadFetchData(2));
        }
    }
}
