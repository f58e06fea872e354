// Stand-in for the host program: loads the plug-in, invokes its menu entry and prints the collection.
using System;
using System.IO;
using System.Reflection;

namespace Invelos.DVDProfilerPlugin
{
    /// <summary>
    /// DVDProfilerHost.exe [--shared] [profileID | parent:child1,child2 ...]
    /// </summary>
    public static class HostProgram
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            HostAPI api = new HostAPI(args);
            InstallLocalities(folder);

            // As the host does: the plug-in assembly is loaded by reflection and its plug-in
            // class created by name.
            Assembly assembly = Assembly.LoadFrom(Path.Combine(folder, "DVDInfo.exe"));
            IDVDProfilerPlugin plugin = (IDVDProfilerPlugin)Activator.CreateInstance(assembly.GetType("AlreTro.AlreTro", true));
            plugin.Load(api);
            if (api.MenuItems.Count == 0)
            {
                Console.Error.WriteLine("The plug-in registered no menu entry.");
                return 1;
            }

            // The host has no window: the entry is chosen at once, as a user would from its menu.
            HostMenuItem item = api.MenuItems[0];
            item.Plugin.HandleEvent(PluginConstants.EVENTTYPE_CustomMenuClick, item.ID);

            foreach (IDVDInfo dvd in api.Collection)
            {
                Console.WriteLine(dvd.GetXML(true));
            }
            plugin.Unload();
            return 0;
        }

        /// <summary>
        /// Copies the shipped Localities.xod to the data folder the plug-in reads when it is
        /// not there, as the installed program provides it.
        /// </summary>
        public static void InstallLocalities(string folder)
        {
            string target = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DVD Profiler", "Localities.xod");
            string source = Path.Combine(folder, "Localities.xod");
            if (File.Exists(target) || !File.Exists(source))
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(source, target);
        }
    }
}
