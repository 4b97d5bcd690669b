using System.Windows.Forms;

namespace InkCollection
{
    /// <summary>
    /// The consent dialog shown first by New; OK and Cancel close it with their DialogResult.
    /// </summary>
    public partial class PaticipantContents : Form
    {
        public PaticipantContents()
        {
            InitializeComponent();
        }

        public void SetFocus()
        {
            this.ActiveControl = btnOK;
        }
    }
}
