// Stand-in for the host platform's services: XmlSerializationElementTypes (Keysight.SA.EventManagement.Common).
namespace Keysight.SA.EventManagement.Common
{
    public enum XmlSerializationElementTypes
    {
    }
}
