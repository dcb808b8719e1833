// Stand-in for the host platform's data model: SwitchableParameterArray (Keysight.SA.Data), an array of SwitchableParameterArray.Element elements.
namespace Keysight.SA.Data
{
    public class SwitchableParameterArray : ParameterArray<ISwitchableParameter, double>, ISwitchableParameterArray
    {
        protected override IParameter CreateElement() { return new SwitchableParameterArray.Element(); }

        public class Element : DoubleParameter, ISwitchableParameter
        {
            private readonly System.Collections.Generic.List<IDoubleParameter> _parameters = new System.Collections.Generic.List<IDoubleParameter>();
            public int ActiveParameterIndex { get; set; }
            public void AddParameter(IDoubleParameter parameter) { _parameters.Add(parameter); }
        }
        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
        IDoubleParameter IDoubleParameterArray.ElementType { get { return ElementType; } set { ElementType = (ISwitchableParameter)value; } }
        System.Collections.Generic.IEnumerator<IDoubleParameter> System.Collections.Generic.IEnumerable<IDoubleParameter>.GetEnumerator() { foreach (var e in this) yield return e; }
    }
}
