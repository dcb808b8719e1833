// Stand-in for the host platform's data model: SwitchableParameterArray (Keysight.SA.Data), an array of SwitchableParameterArray.Element elements.
namespace Keysight.SA.Data
{
    public class SwitchableParameterArray : ParameterArray<ISwitchableParameter, double>, ISwitchableParameterArray
    {
        protected override IParameter CreateElement() { return new SwitchableParameterArray.Element(); }

        public class Element : DoubleParameter, ISwitchableParameter
        {
            private System.Collections.Generic.List<IDoubleParameter> _parameters = new System.Collections.Generic.List<IDoubleParameter>();
            private int _active;
            public Element() { NanAllowed = true; }
            // The element shows the parameter that is active in it: a value set on either reaches the other.
            public int ActiveParameterIndex { get { return _active; } set { _active = value; if (Active != null) Value = Active.Value; } }
            public void AddParameter(IDoubleParameter parameter)
            {
                if (_parameters.Count == 0)
                    ValueChanged += (s, e) => { if (Active != null && !Active.Value.Equals(Value)) Active.Value = Value; };
                _parameters.Add(parameter);
                parameter.ValueChanged += (s, e) => { if (s == Active && !Value.Equals(Active.Value)) Value = Active.Value; };
                if (parameter == Active) Value = parameter.Value;
            }
            // Each element made from the array's element type holds its own parameters.
            protected override void OnCloned() { base.OnCloned(); _parameters = new System.Collections.Generic.List<IDoubleParameter>(); }
            private IDoubleParameter Active { get { return _active >= 0 && _active < _parameters.Count ? _parameters[_active] : null; } }
        }
        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
        IDoubleParameter IDoubleParameterArray.ElementType { get { return ElementType; } set { ElementType = (ISwitchableParameter)value; } }
        System.Collections.Generic.IEnumerator<IDoubleParameter> System.Collections.Generic.IEnumerable<IDoubleParameter>.GetEnumerator() { foreach (var e in this) yield return e; }
    }
}
