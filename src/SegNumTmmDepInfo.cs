/*
 * Wraps the "SegNumTmm" integer parameter with no superiors. SegNumDepInfo copies it into "Segment
 * Num" for standards other than ISDBT and ISDBTsb, and recomputes "Center Frequency" when it
 * instigates.
 */
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Graph;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.BackusDsp;
using BriroDor.Application.ResourceCatalog;
using BriroDor.MacUtilities;
using BriroDor.GpsaTypes;
using BriroDor.GpsaEngine;
using BriroDor.InstConfInterfaces;
using BriroDor.InternalSource;
using Keysight.Dca.Hooks;
using Common.DR;
using Keysight.SAPhysics.Interfaces30;

namespace BriroDor.Measurements
{
    public class SegNumTmmDepInfo : DataObjDepInfo
    {
        public SegNumTmmDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("SegNumTmm"), data) 
        {
        
        }
    }
}
