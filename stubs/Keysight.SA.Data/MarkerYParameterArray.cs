// Stand-in for the host platform's data model: MarkerYParameterArray (Keysight.SA.Data), an array of MarkerYParameterArray.Element elements.
namespace Keysight.SA.Data
{
    public class MarkerYParameterArray : ParameterArray<IMarkerYParameter, double>, IMarkerYParameterArray
    {
        protected override IParameter CreateElement() { return new MarkerYParameterArray.Element(); }

        public class Element : AmplitudeParameter, IMarkerYParameter
        {
            public bool NoUnitTranslation { get; set; }
        }
    }
}
