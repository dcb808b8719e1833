// Stand-in for the host platform's services: XmlSerializationElementTypes (Keysight.SA.Application.StateMachines).
namespace Keysight.SA.Application.StateMachines
{
    public enum XmlSerializationElementTypes
    {
        Default,
    }
}
