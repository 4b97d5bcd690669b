using System;
using System.Windows.Forms;

namespace InkCollection
{
    /// <summary>
    /// The examinee's details dialog shown by New. OK closes it only when an ID and a whole-number
    /// age are given, and then fills uinfo; the hand used for writing is also recorded as the
    /// dominant hand.
    /// </summary>
    public partial class userInfo : Form
    {
        public UserInformation uinfo;

        public userInfo()
        {
            InitializeComponent();
            uinfo = new UserInformation();
        }

        /// <summary>
        /// Empties the dialog's fields and uinfo, so a cancelled dialog leaves an empty ID behind.
        /// </summary>
        public void clearInformation()
        {
            txtUserID.Text = "";
            txtAge.Text = "";
            rdoRight.Checked = true;
            txtOccupation.Text = "";
            txtYear.Text = "";
            txtLanguage.Text = "";
            uinfo.clear();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int age;
            string missing = "";
            if (txtUserID.Text.Trim() == "")
            {
                missing += "- the examinee's ID\n";
            }
            if (!int.TryParse(txtAge.Text.Trim(), out age))
            {
                missing += "- the age, as a whole number\n";
            }
            if (missing != "")
            {
                MessageBox.Show("Please enter:\n" + missing, "Examinee's information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            uinfo.userID = txtUserID.Text.Trim();
            uinfo.age = age;
            uinfo.writingHand = rdoLeft.Checked ? HandType.Left : HandType.Right;
            uinfo.dominantHand = uinfo.writingHand;
            uinfo.academicLevel = txtOccupation.Text;
            uinfo.thYear = txtYear.Text;
            uinfo.nativeLanguage = txtLanguage.Text;
            uinfo.createTime = DateTime.Now;
            this.DialogResult = DialogResult.OK;
        }
    }
}
