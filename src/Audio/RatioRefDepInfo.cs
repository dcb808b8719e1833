/*
 * On the first change of RatioReference, turns off RatioReferenceMode, so AssignInitRefValue stops
 * capturing a measured value over it.
 */
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Audio
{
    public class RatioRefDepInfo : AudioDepInfo
    {
        public RatioRefDepInfo(IDataDictionary data)
            : base(data, "RatioReference")
        {
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            _ratioRefMode.Value = false;
        }
    }
}
