// Stand-in for the host platform's data model: IntParameterArray (Keysight.SA.Data), an array of IntParameter elements.
namespace Keysight.SA.Data
{
    public class IntParameterArray : ParameterArray<IIntParameter, int>, IIntParameterArray
    {
        protected override IParameter CreateElement() { return new IntParameter(); }

        public new int MinimumValue { get { return ToInt(base.MinimumValue); } set { base.MinimumValue = value; } }
        public new int MaximumValue { get { return ToInt(base.MaximumValue); } set { base.MaximumValue = value; } }
        private static int ToInt(double v) { return v <= int.MinValue ? int.MinValue : v >= int.MaxValue ? int.MaxValue : (int)v; }
    }
}
