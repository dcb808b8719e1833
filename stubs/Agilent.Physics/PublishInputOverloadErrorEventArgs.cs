// Stand-in for the host platform's physics and hardware layer: PublishInputOverloadErrorEventArgs (Agilent.Physics).
namespace Agilent.Physics
{
    public class PublishInputOverloadErrorEventArgs : System.EventArgs
    {
        public bool m_publishInputOverloadError { get; set; }
    }
}
