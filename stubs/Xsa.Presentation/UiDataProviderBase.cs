// Stand-in for the host platform's services: UiDataProviderBase (Xsa.Presentation).
namespace Xsa.Presentation
{
    public class UiDataProviderBase<T>
    {
        protected virtual void Subscribe() { }
        protected virtual void Unsubscribe() { }
        public void NotifyDataChanged() { }
        public object Dispatcher { get; set; }
    }
}
