using System;
using Invelos.DVDProfilerPlugin;

namespace AlreTro
{
    // The plug-in class the host creates: it keeps the host's API, registers a menu entry and
    // opens the DVDInfo window when that entry is chosen.
    public class AlreTro : IDVDProfilerPlugin
    {
        public static IDVDProfilerAPI DVDProfilerAPI;
        /// <summary>
        /// True when the host runs on a shared remote database; the window then hides the
        /// features that write to the collection.
        /// </summary>
        public static bool clientofShared = false;

        private int menuID = -1;

        public string GetName()
        {
            return "AlreTro";
        }

        public int GetVersionMajor()
        {
            return 1;
        }

        public int GetVersionMinor()
        {
            return 0;
        }

        public void Load(IDVDProfilerAPI api)
        {
            DVDProfilerAPI = api;
            global::DVDInfo.DVDInfo.DVDProAPI = api;
            clientofShared = api.IsSharedRemoteDatabase();
            this.menuID = api.RegisterMenuItem(GetName(), this);
        }

        public void Unload()
        {
            // The host's lists are read again the next time the plug-in is used.
            DVDProfilerData.ResetData();
            global::DVDInfo.DVDInfo.DVDProAPI = null;
            DVDProfilerAPI = null;
        }

        public void HandleEvent(int EventType, object EventParameter)
        {
            if (EventType == PluginConstants.EVENTTYPE_CustomMenuClick && EventParameter is int id && id == this.menuID)
            {
                // The window reads the API from its own static, so it runs in plugin mode.
                global::DVDInfo.DVDInfo.DVDProAPI = DVDProfilerAPI;
                using (global::DVDInfo.DVDInfo window = new global::DVDInfo.DVDInfo())
                {
                    window.ShowDialog();
                }
            }
        }
    }
}
