/*
 * Registers a fixed set of ISDB-T dependency-info objects with a dependency resolver in one static
 * call. Each call builds new instances. All but one read from the supplied data dictionary, so
 * every registered entry is bound to the dictionary or measurement passed in.
 */
using BriroDor.InstInterfaces;
using BriroDor.Application;

namespace BriroDor.Measurements
{
    using global::Common.DR;

    public class ISDBTUtilities
    {
        /// <summary>
        /// Makes 32 Add calls in a fixed sequence, and the resolver receives the entries in that
        /// order. This method does not check what the resolver already holds, so calling it again
        /// passes a second set of new instances.
        /// </summary>
        public static void AddDependencyInfo( DependencyResolver resolver, IDataDictionary data, IMeasurement meas )
        {
            resolver.Add( new ISDBTCenterFreqDepInfo( data ) );
            // This is the only entry built from the measurement rather than the data dictionary.
            resolver.Add( new ISDBTRestartDepInfo( meas ) );
            resolver.Add( new ISDBTRadioStdDepInfo( data ) );
            resolver.Add( new ISDBRadioBWDepInfo( data ) );
            resolver.Add( new ModeDepInfo( data ) );
            resolver.Add( new FFTSizeDepInfo( data ) );
            resolver.Add( new GIDepInfo( data ) );
            resolver.Add( new SegNumEnumDepInfo( data ) );
            resolver.Add( new SegNumTmmDepInfo( data ) );
            resolver.Add( new SegNumDepInfo( data ) );
            resolver.Add( new PartialReceptionDepInfo( data ) );
            resolver.Add( new LASegCountDepInfo( data ) );
            resolver.Add( new LAModTypeDepInfo( data ) );
            resolver.Add( new LBSegCountDepInfo( data ) );
            resolver.Add( new LBModTypeDepInfo( data ) );
            resolver.Add( new LCSegCountDepInfo( data ) );
            resolver.Add( new LCModTypeDepInfo( data ) );
            resolver.Add( new LAModTypeTsbDepInfo( data ) );
            resolver.Add( new LBSegCountTsbDepInfo( data ) );
            resolver.Add( new LBModTypeTsbDepInfo( data ) );
            resolver.Add( new SegConfigVDepInfo( data ) );
            resolver.Add( new CenterSubChanDepInfo( data ) );
            resolver.Add( new SuperSegNumDepInfo( data ) );
            resolver.Add( new TypeANumDepInfo( data ) );
            resolver.Add( new SuperSegTypeVDepInfo( data ) );
            resolver.Add( new SegNumPerSuperSegVDepInfo( data ) );
            resolver.Add( new CtrSubChannelVDepInfo( data ) );
            resolver.Add( new CtrFreqDiffVDepInfo( data ) );
            resolver.Add( new SegNumPerLayerVDepInfo( data ) );
            resolver.Add( new ModPerLayerVDepInfo( data ) );
            resolver.Add( new PartialReceptionVDepInfo( data ) );
            resolver.Add( new ModPerSegVDepInfo( data ) );
        }
    }
}
