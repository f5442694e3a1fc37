using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PhotoOrganizer;
using PhotoOrganizerCore;
using QuareRel.Engine;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.CustomExtendClass;
using PhotoOrganizer.Sqlite;

namespace PhotoOrganizer.Forms
{
    public partial class frmCreateAlbum : Form
    {
        #region Variable
        private const int CS_DROPSHADOW = 0x20000;
        private cAlbum _selectedAlbum = null;
        private string albumName;
        #endregion

        #region Properties
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds the drop shadow class style, since the borderless form has no frame of its
                // own.
                cp.ClassStyle = cp.ClassStyle | CS_DROPSHADOW;

                return cp;
            }
        }

        /// <summary>
        /// Property to get and set selected album value.
        /// </summary>
        public cAlbum selectedAlbum
        {
            get
            {
                return _selectedAlbum;
            }
            set
            {
                _selectedAlbum = value;
            }
        }

        /// <summary>
        /// Property to get and set album name
        /// </summary>
        public string AlbumName
        {
            get
            {
                return albumName;
            }
            set
            {
                albumName = value;
            }
        }
        #endregion

        #region "Constructor"
        public frmCreateAlbum()
        {
            InitializeComponent();
            InitializeLayout();
        }

        #endregion

        #region Events

        /// <summary>
        /// Event for the form load
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void frmOrganizeDateTaken_Load(object sender, EventArgs e)
        {
            // Both results are reset on every load, so a reused instance does not report the
            // previous choice.
            selectedAlbum = null;
            AlbumName = string.Empty;
            // Reloads the albums first so the list bound below reflects the current store.
            AppForms.oOptions.LoadAllAlbums();

            cAlbum albumAllPhoto = cGlobal.getAlbumvalue();

            // Inserts the all-photos entry at index 0 only when no album already has its AlbumId,
            // so reopening the dialog does not add it twice. The name test compares each item with
            // itself, so only the id decides.
            if (!cGlobal.listAlbums.Any(x => (x.AlbumId == albumAllPhoto.AlbumId && x.AlbumName == x.AlbumName)))
            {
                cGlobal.listAlbums.Insert(0, albumAllPhoto);
            }

            // Binds the shared cGlobal.listAlbums list itself, so the entry inserted above stays
            // in that list after the dialog closes.
            cboAlbum.DataSource = cGlobal.listAlbums;
            cboAlbum.DisplayMember = SqliteEnums.AlbumColumnsName.AlbumName.ToString();
            cboAlbum.ValueMember = SqliteEnums.AlbumColumnsName.AlbumId.ToString();
            cboAlbum.Focus();

        }

        /// <summary>
        /// Initialize the label and button text in form
        /// </summary>
        private void InitializeLayout()
        {
            lblCreateAlbum.Font = cGlobal.gfntSegoeUI16;
            lblSelect.Font = cGlobal.gfntSegoeUI13;
            lblEnter.Font = cGlobal.gfntSegoeUI13;
            txt_album_name.Font = cGlobal.gfntSegoeUI11;

            lblCreateAlbum.Text = cResourceManager.LoadString("CreateAlbum");
            lblSelect.Text = cResourceManager.LoadString("SelectAnAlbum");
            lblEnter.Text = cResourceManager.LoadString("EnterAName");
            btnOk.Text = cResourceManager.LoadString("ok");
            btnCancel.Text = cResourceManager.LoadString("Cancel");
        }

        /// <summary>
        /// Event for album combobox selected index changed
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void cboAlbum_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An AlbumId of 0 marks the new-album entry, which is the only selection that shows
            // the name panel. If SelectedItem is not a cAlbum, the cast gives null and this line
            // throws.
            if ((cboAlbum.SelectedItem as cAlbum).AlbumId != 0)
            {
                pnlCreateAlbum.Visible = false;
            }
            else
            {
                pnlCreateAlbum.Visible = true;
            }
            EnableOKButton();
        }

        /// <summary>
        /// Event for Cancel button click
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                AppForms.oOptions.oResult.imageListView1.ShowCheckBoxes = false;
                selectedAlbum = null;
                // Close runs before the main window is reset. The later lines still reach
                // AppForms.oOptions, which does not depend on this form staying open.
                this.Close();
                AppForms.oOptions.oOptionsTree.CreateAlbumIconClicked = false;
                // Returns the main view to tree node 4, which the dialog description gives as the
                // albums node.
                AppForms.oOptions.oOptionsTree.SelectTreeNode(4);
                AppForms.oOptions.Activate();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(PhotoOrganizerContants.EXCEPTION_CONTROLNAME + PhotoOrganizerContants.EXCEPTION_HYPHEN + PhotoOrganizerContants.EXCEPTION_CONTROLNAME_btnCancel, ex, false);
            }
        }

        /// <summary>
        /// Event for OK button click
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            selectedAlbum = null;
            try
            {
                selectedAlbum = cboAlbum.SelectedItem as cAlbum;
                // Ids of 0 or less need extra checks. Id 0 passes only with a name that is
                // non-empty after trimming. A negative id, or 0 with a blank name, shows the
                // message and leaves selectedAlbum null.
                if (selectedAlbum.AlbumId <= 0)
                {
                    if (selectedAlbum.AlbumId == 0 && !string.IsNullOrEmpty(txt_album_name.Text.Trim()))
                    {
                    }
                    else
                    {
                        MessageBoxEx.Show(this, cResourceManager.LoadString("plsSelectAlbum"), cGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        selectedAlbum = null;
                        return;
                    }
                }
                // Callers read selectedAlbum and AlbumName after Close. AlbumName is set even for
                // an existing album, so it can hold leftover text typed while the new-album entry
                // was selected.
                selectedAlbum = (cAlbum)cboAlbum.SelectedItem;
                AlbumName = txt_album_name.Text.Trim();
                // Close is reached only after both result properties are set. Every path that
                // returns early or throws leaves selectedAlbum null.
                this.Close();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(PhotoOrganizerContants.EXCEPTION_CONTROLNAME + PhotoOrganizerContants.EXCEPTION_HYPHEN + PhotoOrganizerContants.EXCEPTION_CONTROLNAME_btnOk, ex, false);
            }
        }

        /// <summary>
        /// Event for album name textbox text changed
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void textAlbumName_TextChanged(object sender, EventArgs e)
        {
        }

        public void EnableOKButton()
        {

        }

        /// <summary>
        /// Event for the Border to create blue border
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">PaintEventArgs</param>

        private void Border_Paint(object sender, PaintEventArgs e)
        {
            // Draws the outer border by hand because FormBorderStyle is None.
            ControlPaint.DrawBorder(e.Graphics, pnlBorder.ClientRectangle, Color.FromArgb(56, 177, 235), ButtonBorderStyle.Solid);
        }
       
        /// <summary>
        /// Event for the combobox div to paint the custom border around div
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">PaintEventArgs</param>
        private void pnlAllPhotoContainerDiv_Paint(object sender, PaintEventArgs e)
        {
            // Draws the gray outline around the flat combo box.
            ControlPaint.DrawBorder(e.Graphics, pnlAllPhotoContainerDiv.ClientRectangle, Color.FromArgb(173, 173, 173), ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Event for the textbox div to paint the tectbox custom border
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">PaintEventArgs</param>
        private void txtNameContainerDiv_Paint(object sender, PaintEventArgs e)
        {
            // Draws the outline for the text box, which has BorderStyle.None.
            ControlPaint.DrawBorder(e.Graphics, txtNameContainerDiv.ClientRectangle, Color.FromArgb(173, 173, 173), ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Event for the form close
        /// </summary>
        /// <param name="sender">image</param>
        /// <param name="e">EventArgs</param>
        private void pbCancel_Click(object sender, EventArgs e)
        {
            // Same steps as btnCancel_Click, but without the try/catch, so an exception here is
            // not logged.
            AppForms.oOptions.oResult.imageListView1.ShowCheckBoxes = false;
            selectedAlbum = null;
            this.Close();
            AppForms.oOptions.oOptionsTree.CreateAlbumIconClicked = false;
            AppForms.oOptions.oOptionsTree.SelectTreeNode(4);
            AppForms.oOptions.Activate();
        }

        /// <summary>
        /// Event for the Enter key to confirm the entered album name.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">KeyEventargs</param>
        private void txt_album_name_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Only runs for a name that is non-empty after trimming, so Enter on a blank box
                // does nothing.
                if (!string.IsNullOrEmpty(txt_album_name.Text.ToString().Trim()))
                {
                    if (e.KeyCode == Keys.Return)
                    {
                        // Enter submits through the same checks as the OK button. With null sender
                        // and args, btnOk_Click must not read either one.
                        btnOk_Click(null, null);
                    }
                }

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(PhotoOrganizerContants.EXCEPTION_CONTROLNAME + PhotoOrganizerContants.EXCEPTION_HYPHEN + PhotoOrganizerContants.EXCEPTION_CONTROLNAME_txt_album_name_keyup, ex, false);
            }
        }

        #endregion


    }
}
