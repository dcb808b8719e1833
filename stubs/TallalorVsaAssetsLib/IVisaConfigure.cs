// Stand-in for the host platform's VSA engine: IVisaConfigure (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public interface IVisaConfigure
    {
        short Channel { get; set; }
        TallalorVsaAssetsLib.IVisaConfigure[] MeasHardware { get; set; }
        void ConfigHw();
        void ReleaseHw();
        object get_Parameter(string name);
        void set_Parameter(string name, object value);
    }
}
