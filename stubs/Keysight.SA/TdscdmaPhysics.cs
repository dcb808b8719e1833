// Stand-in for the host platform's services: TdscdmaPhysics (Keysight.SA).
namespace Keysight.SA
{
    public class TdscdmaPhysics
    {
        public class Definition
        {
            public enum EnumCodeChannelState
            {
                Single,
            }
        }
    }
}
