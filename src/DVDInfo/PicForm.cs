using System.Windows.Forms;

namespace DVDInfo
{
    // The type of the window's video field; nothing uses more than the form itself.
    public class PicForm : Form
    {
    }
}
