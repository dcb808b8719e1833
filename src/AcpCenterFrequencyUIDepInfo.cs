using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    ///  Sets the dependency data function for the Control Panel UI center frequency.
    /// </summary>
    public class AcpCenterFrequencyUIDepInfo : CenterFrequencyUIDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the AcpCenterFrequencyUIDepInfo class.
        /// </summary>
        public AcpCenterFrequencyUIDepInfo(IDataDictionary dict, bool adjustMinMax)
            : base(dict, adjustMinMax)
        {
            // The base class name is used as the resolver name, so this instance is matched under
            // the generic centre frequency name.
            _name = typeof(CenterFrequencyUIDepInfo).Name;
        }

        ///<summary>
        ///See <see cref="BaseInstigatorDepInfo.FirstChange()"/>
        ///</summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Visited is cleared after the base call, so this resolver is not treated as already
            // visited.
            Visited = false;
        }
    }
}
