// Stand-in for the host platform's services: InstConfig (InstConfiguration.Instrument).
namespace InstConfiguration.Instrument
{
    public class InstConfig
    {
    }
}
