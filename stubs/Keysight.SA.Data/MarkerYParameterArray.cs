// Stand-in for the host platform's data model: MarkerYParameterArray (Keysight.SA.Data), an array of MarkerYParameterArray.Element elements.
namespace Keysight.SA.Data
{
    public class MarkerYParameterArray : ParameterArray<IMarkerYParameter, double>, IMarkerYParameterArray
    {
        System.Collections.Generic.IEnumerator<IDoubleParameter> System.Collections.Generic.IEnumerable<IDoubleParameter>.GetEnumerator() { foreach (var e in _items) yield return (IDoubleParameter)e; }
        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
        IDoubleParameter IDoubleParameterArray.ElementType { get { return ElementType; } set { ElementType = (IMarkerYParameter)value; } }
        protected override IParameter CreateElement() { return new MarkerYParameterArray.Element(); }

        public class Element : AmplitudeParameter, IMarkerYParameter
        {
            public bool NoUnitTranslation { get; set; }
        }
    }
}
