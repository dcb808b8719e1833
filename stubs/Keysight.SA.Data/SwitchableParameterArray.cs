// Stand-in for the host platform's data model: SwitchableParameterArray (Keysight.SA.Data), an array of SwitchableParameterArray.Element elements.
namespace Keysight.SA.Data
{
    public class SwitchableParameterArray : ParameterArray<ISwitchableParameter, double>, ISwitchableParameterArray
    {
        protected override IParameter CreateElement() { return new SwitchableParameterArray.Element(); }

        public class Element : DoubleParameter, ISwitchableParameter
        {
            public int ActiveParameterIndex { get; set; }
        }
    }
}
