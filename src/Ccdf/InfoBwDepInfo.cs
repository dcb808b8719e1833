/*
 * Limits the maximum information bandwidth using the platform database after the signal input port
 * or BBIQ input changes.
 */
using System;
using System.Collections;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Ccdf
{
    public class InfoBwDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors = new Type[]      
        { 
            typeof(SignalInputPortDepInfo), 
            typeof(BbiqSignalInputDepInfo)
        };

        private bool _supportAuxWB;

        public InfoBwDepInfo(IDataDictionary dict, bool SupportAuxWB = false)
            : base((IParameter)(dict.SafeGet(NameStrings.InformationBw) as IFrequencyParameter), 
            (IDataDictionary)dict, (Type[])_superiors)
        {
            // The dependency is registered under the name of SpanDepInfo, not its own type name.
            _name = typeof(SpanDepInfo).Name;
            _supportAuxWB = SupportAuxWB;
        }

        public override void Adjust()
        {
            // The last flag is true unless aux wideband support was requested in the constructor.
            InfoBwUtils.AdjustMaxValue((IDoubleParameter)(IFrequencyParameter)base.ExternalObject, _data.SafeGet<Hashtable>("PlatformDatabase"), true, !_supportAuxWB);
        }
    }
}
