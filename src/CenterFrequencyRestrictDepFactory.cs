/*
 * Registers the centre-frequency restriction dependency and three validity dependencies with a
 * resolver. The restriction's superiors depend on the licence and on whether an internal source
 * service is available. When differing input and output frequencies are not licensed and the
 * service exists, a UIFrequencyDepInfo built from the service is registered, and the service's
 * UIFrequency parameter is passed to the restriction.
 */
using BriroDor.ConsoleBase;
using BriroDor.ControlExtensions;
using BriroDor.InstInterfaces;
using Common.DR;
using System;
using BriroDor.Utils;
using BriroDor.InternalSource;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements
{
    public static class CenterFrequencyRestrictDepFactory
    {
        public static void AddCfRelatedDependInfo(DependencyResolver resolver, IDataDictionary dict)
        {
            var iis = InstrumentServiceProvider.GetService<IInternalSourceCtrl>();
            // With this licence the restriction follows only the RF input port, and the internal
            // source service fetched above is not used.
            if (LicenseUtil.IsInputOutputDifFreqSupport)
            {
                Type[] superiors = { typeof(RFInputPortDepInfo) };
                resolver.Add(new CenterFrequencyRestrictDepInfo(dict,superiors));
            }
            else
            {
                if (iis != null)
                {
                    resolver.Add(new UIFrequencyDepInfo(iis.DataDictionary, iis));
                }
                
                // UIFrequencyDepInfo is listed as a superior in both branches below, including
                // when no such dependency was added above.
                Type[] superiors = { typeof(RFInputPortDepInfo), typeof(UIFrequencyDepInfo) };
                // Here iis is dereferenced only when the internal source service is available,
                // like the guarded registration above.
                if (iis != null)
                {
                    IFrequencyParameter uiFrequency = iis.DataDictionary.SafeGet<IFrequencyParameter>("UIFrequency");
                    resolver.Add(new CenterFrequencyRestrictDepInfo(dict, uiFrequency, superiors));
                }
                else
                {
                    resolver.Add(new CenterFrequencyRestrictDepInfo(dict, superiors));
                }
            }
            // These three are added in every branch, and each takes CenterFrequencyRestrictDepInfo
            // as its only superior.
            resolver.Add(new IfVaildCenterFrequencyDepInfo(dict, new Type[] { typeof(CenterFrequencyRestrictDepInfo)}));
            resolver.Add(new RfLowVaildCenterFrequencyDepInfo(dict, new Type[] { typeof(CenterFrequencyRestrictDepInfo) }));
            resolver.Add(new RfHighVaildCenterFrequencyDepInfo(dict, new Type[] { typeof(CenterFrequencyRestrictDepInfo) }));
        }
    }
}
