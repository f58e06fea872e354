// Stand-in for the host's plug-in interface: what a plug-in class offers the host.
namespace Invelos.DVDProfilerPlugin
{
    public interface IDVDProfilerPlugin
    {
        void Load(IDVDProfilerAPI api);
        void Unload();
        void HandleEvent(int EventType, object EventParameter);
    }

    public static class PluginConstants
    {
        /// <summary>
        /// HandleEvent's EventType when a registered menu entry is chosen; EventParameter is the
        /// int ID that RegisterMenuItem returned.
        /// </summary>
        public const int EVENTTYPE_CustomMenuClick = 1;
    }
}
