using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class StandaloneTests
    {
        [Fact]
        public void WindowOpensOnItsOwnWithItsListsSorted()
        {
            Ui.Run(() =>
            {
                global::DVDInfo.DVDInfo.DVDProAPI = null;
                using (global::DVDInfo.DVDInfo form = new global::DVDInfo.DVDInfo())
                {
                    form.Show();
                    Ui.Pump();
                    Assert.False(global::DVDInfo.DVDInfo.PluginMode);
                    DataGridView audio = Ui.Get<DataGridView>(form, "audio");
                    System.Collections.ArrayList formats = Ui.Get<System.Collections.ArrayList>(form, "formatlist");
                    Assert.True(formats.Contains("Dolby Digital"));
                    System.Collections.ArrayList sorted = new System.Collections.ArrayList(formats);
                    sorted.Sort();
                    Assert.Equal(sorted, formats);
                    form.Close();
                }
            });
        }
    }
}
