/*
 * Keeps the SEM gate length in step with the CDMA1XEVDO pre-defined interval/offset setting. The
 * constructor hands the base class a list of superior dependency names, built from fixed names
 * plus two RBW names per offset, so any change to these re-runs Adjust. Adjust overwrites the gate
 * length only when the change came from the radio device, pre-defined interval/offset or gate
 * source node, and then always runs the base adjustment.
 */
using BriroDor.Application.CDMA1XEVDO;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System.Collections;

namespace BriroDor.Measurements.Sem
{
    public class CDMA1XEVDO_SEM_GateLengthDepInfo : SOAppsGateLengthDepInfo
    {
        public CDMA1XEVDO_SEM_GateLengthDepInfo(IDataDictionary dict, int numberOfOffsets)
            : base(dict, CreateSuperiors(numberOfOffsets))
        {

        }

        public override void Adjust()
        {
            // When no instigator is recorded, the gate length lookup is skipped and only
            // base.Adjust runs.
            if (_dependencyResolver.Instigator != null)
            {
                // The match is by type name, the same form used in CreateSuperiors; changes from
                // the other superiors (gate control, RBW, offset state) reach base.Adjust without
                // touching the gate length.
                if (_dependencyResolver.Instigator.Name == typeof(CDMA1XEVDO_Mode_RadioDeviceDepInfo).Name ||
                    _dependencyResolver.Instigator.Name == typeof(CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo).Name ||
                    _dependencyResolver.Instigator.Name == typeof(CDMA1XEVDOGateSourceDepInfo).Name)
                {
                    IEnumParameter intervalOffsetDefinition = _data.SafeGet("CDMA1XEVDO_Mode_Pre-Defined Interval/Offset") as IEnumParameter;
                    if (intervalOffsetDefinition != null)
                    {
                        ITimeParameter gateLength = _data.SafeGet("GateLength") as ITimeParameter;
                        if (gateLength != null)
                        {
                            // The interval/offset enum value is cast to an int row index into the
                            // shared table, and column 1 of that row becomes the gate length.
                            gateLength.Value = CDMA1XEVDOGateDelayDepInfo.SLOT_DELAY_LENGTH[(int)intervalOffsetDefinition.Value, 1];
                        }
                    }
                }
            }

            // Runs on every path, after any gate length update above.
            base.Adjust();
        }

        /// <summary>
        /// Nine fixed names come first, then a BTS and an MS RBW name for each index from 0 to
        /// numberOfOffsets-1. For example, 3 offsets give 9 + 6 = 15 names, ending with
        /// RbwDepInfo_MsOffset2; a count of zero or less adds no offset names.
        /// </summary>
        private static string[] CreateSuperiors(int numberOfOffsets)
        {
            ArrayList result = new ArrayList();
            result.Add(typeof(GateControlDepInfo).Name);
            result.Add(typeof(GateDelayCompensationDepInfo).Name);
            result.Add(typeof(CDMA1XEVDO_Mode_RadioDeviceDepInfo).Name);
            result.Add(typeof(CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo).Name);
            result.Add(typeof(CDMA1XEVDOGateSourceDepInfo).Name);
            result.Add("RbwDepInfo_BtsRefCh");
            result.Add("RbwDepInfo_MsRefCh");
            result.Add("OffsetStateDepInfo_BTS");
            result.Add("OffsetStateDepInfo_MS");

            for (int i = 0; i < numberOfOffsets; i++)
            {
                result.Add("RbwDepInfo_BtsOffset" + i);
                result.Add("RbwDepInfo_MsOffset" + i);
            }

            return (string[])result.ToArray(typeof(string));
        }
    }
}
