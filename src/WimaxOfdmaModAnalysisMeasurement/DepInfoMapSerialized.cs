/*
 * Links the serialized map list parameter to the measurement's map through a
 * WiMaxOfdmaOmfSerializer, with DepInfoMapUpdating as its dependency type. FirstChange parses the
 * serialized string and, on success, has the measurement rebuild its map. Adjust regenerates the
 * serialized parameter through the serializer.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api;
using System;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoMapSerialized:DR.DataObjDepInfo
    {
        WimaxOfdmaModAnalysisMeasurement m_ParentMeas;
        WiMaxOfdmaOmfSerializer m_OmfSerializer;

        public DepInfoMapSerialized(Keysight.SA.Data.IListParameter mapSerialized, WiMaxOfdmaOmfSerializer omfSerializer,
                                        WimaxOfdmaModAnalysisMeasurement meas)
            : base(mapSerialized, typeof(DepInfoMapUpdating))
        {
            m_ParentMeas = meas;
            m_OmfSerializer = omfSerializer;
        }
        public override void FirstChange()
        {
            // A false result leaves the map untouched and posts a SCPI parameter error instead.
            if (m_OmfSerializer.ScpiStringParser())
            {
                m_ParentMeas.UpdateMap(_dependencyResolver.Instigator, EventArgs.Empty);
            }
            else // invalid SCPI string returning a parameter error
            {
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostErrorMsg(ScpiStatusNumber.ParameterError, "");
            }
        }
        public override void Adjust()
        {
            // Regeneration runs only when an instigator is set.
            if (_dependencyResolver.Instigator != null)
            {
                m_OmfSerializer.UpdateSerializedParameter();
            }
        }
    }

}
