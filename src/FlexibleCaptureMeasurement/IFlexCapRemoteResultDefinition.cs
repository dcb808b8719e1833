/*
 * Contract through which the manager reads a measurement's results without knowing its result
 * enum. It exposes identity and expected length, and it appends the normal list, every result, or
 * one named result or group; the last returns false for unknown names.
 */
using System;
using BriroDor.MAC;
using BriroDor.Types;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public interface IFlexCapRemoteResultDefinition
    {

        string MeasurementName {
            get;
        }

        ListSequencerMeasBitMap MeasBitmap {
            get;
        }

        int ResultLength {
            get;
        }

        void GetAllRemoteResult( MeasurementDescriptorBase md, FlexCapArraySegment<float> resultArray );

        bool GetSpecifiedRemoteResult( MeasurementDescriptorBase md, String queryName, FlexCapArraySegment<float> resultArray );

        void GetNormalRemoteResult( MeasurementDescriptorBase md, FlexCapArraySegment<float> resultArray );

    }
}
