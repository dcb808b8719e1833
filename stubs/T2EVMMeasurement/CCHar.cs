// Stand-in for the host platform's services: CCHar (T2EVMMeasurement).
namespace T2EVMMeasurement
{
    public class CCHar
    {
    }
}
