// Stand-in for the host platform's data model: SwitchableParameterArray (Keysight.SA.Data), an array of SwitchableParameterArray.Element elements.
namespace Keysight.SA.Data
{
    public class SwitchableParameterArray : ParameterArray<ISwitchableParameter, double>, ISwitchableParameterArray
    {
        protected override IParameter CreateElement() { return new SwitchableParameterArray.Element(); }

        public class Element : DoubleParameter, ISwitchableParameter
        {
            private System.Collections.Generic.List<IDoubleParameter> _parameters = new System.Collections.Generic.List<IDoubleParameter>();
            public int ActiveParameterIndex { get; set; }
            public void AddParameter(IDoubleParameter parameter) { _parameters.Add(parameter); }
            // Each element made from the array's element type holds its own parameters.
            protected override void OnCloned() { base.OnCloned(); _parameters = new System.Collections.Generic.List<IDoubleParameter>(); }
            // The element reads and writes the parameter that is active in it.
            private IDoubleParameter Active { get { return ActiveParameterIndex >= 0 && ActiveParameterIndex < _parameters.Count ? _parameters[ActiveParameterIndex] : null; } }
            protected override object GetValueObject() { return Active != null ? Active.Value : base.GetValueObject(); }
            protected override void SetValueObject(object value) { if (Active != null) Active.Value = System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture); else base.SetValueObject(value); }
        }
        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
        IDoubleParameter IDoubleParameterArray.ElementType { get { return ElementType; } set { ElementType = (ISwitchableParameter)value; } }
        System.Collections.Generic.IEnumerator<IDoubleParameter> System.Collections.Generic.IEnumerable<IDoubleParameter>.GetEnumerator() { foreach (var e in this) yield return e; }
    }
}
