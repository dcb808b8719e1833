/*
 * Wraps the "Radio Std" enum parameter as a dependency node with no superiors. GIDepInfo,
 * ISDBRadioBWDepInfo and SegNumDepInfo list it as a superior and read its value in Adjust.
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
    public class ISDBTRadioStdDepInfo : DataObjDepInfo
    {
        public ISDBTRadioStdDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("Radio Std"), data) 
        {      
     
        }
    }
}
