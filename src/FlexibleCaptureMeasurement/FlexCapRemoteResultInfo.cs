/*
 * Immutable pair of a result number and whether it is fetched as an array; it fixes one entry of a
 * definition's normal output list.
 */
using BriroDor.Types;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public class FlexCapRemoteResultInfo
    {

        public int ResultNumber {
            get;
            private set;
        }

        public bool IsArray {
            get;
            private set;
        }

        public FlexCapRemoteResultInfo( int resultNumber, bool isArray )
        {
            this.ResultNumber = resultNumber;
            this.IsArray = isArray;
        }

    }
}
