/*
 * Shows a borderless About window with a white title strip and a one-pixel divider line beneath
 * it. Its close button is wired in the designer to btn_close_Click, which closes the form. The
 * constructor keeps its integer argument in en.
 */
using TalreLinUI.Properties;
using System;
using System.Windows.Forms;

namespace TalreLinUI.PhotoOrganizerUI.Forms
{
    public partial class frmAboutRB : Form
    {
        #region Variable Declaration
        int en;
        #endregion

        #region Constructore Declaration
        public frmAboutRB(int i)
        {
            InitializeComponent();
            en = i;


        }
        #endregion

        #region Events
        private void frmAboutRB_Load(object sender, EventArgs e)
        {
        }

        #endregion

        #region Buttons Clicks

        /// <summary>
        /// Its controlling form close event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_close_Click(object sender, EventArgs e)
        {
            // For a modeless form, Close also disposes it, so the caller must not reuse this
            // instance after the button is pressed.
            Close();
        }
        #endregion
    }
}
