using System;
using System.Windows.Forms;

namespace DVDInfo
{
    // Stand-alone start: the window runs without a host, so DVDProAPI stays null.
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new DVDInfo());
        }
    }
}
