namespace BriroDor.Measurements
{
    using Keysight.SA.Data;
    using BriroDor.Vsa;
    using BriroDor.Utils;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;

    /// <summary>
    /// Dependency Infomration for SCPI Gate View Switch
    /// </summary>
    public class ScpiViewSwitchDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScpiViewSwitchDepInfo"/> class.
        /// </summary>
        /// <param name="parameter">parameter</param>
        /// <param name="DepInfoName">DepInfoName</param>
        public ScpiViewSwitchDepInfo(IParameter parameter, string DepInfoName)
            : base(parameter, null, DepInfoName)
        {
            // With no superiors, this reacts only to touch events on the parameter itself.
            this.ConnectDataTouchedEvent();
        }
    }
}
