/*
 * Shows a borderless pop-up menu of actions for the photos selected in an album and works out
 * clicks on it itself. A NativeWindow subclass hooked onto the form's own handle reports capture
 * changes and mouse-ups. The form then checks whether it still holds the mouse capture and
 * hit-tests the cursor against each button in screen coordinates. A press outside the form closes
 * it. A press on a button forwards the matching action to AppForms.oOptions and closes the menu.
 * Capture has to be taken once the form is shown, and Load disables the single-photo actions when
 * several photos are selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TalreLinUI.Properties;
using Manina.Windows.Forms;

namespace PhotoOrganizer.Forms
{
    public class frmOptionsAlbumImages : Form
    {
        public CaptureChanged OnCaptureChanged;

        public delegate void CaptureChanged();
        /// <summary>
        /// Hooks this form's handle so that its WndProc sees the form's messages before the form's
        /// own processing does.
        /// </summary>
        private myNativeWindow mw;//Objekt, welches von NativeWindow ableitet

        /// <summary>
        /// Builds the rounded outline for the borderless form; here the corner ellipse is 12 pixels
        /// wide and 6 high.
        /// </summary>
        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        private static extern IntPtr CreateRoundRectRgn
        (
           int nLeftRect,     // x-coordinate of upper-left corner
           int nTopRect,      // y-coordinate of upper-left corner
           int nRightRect,    // x-coordinate of lower-right corner
           int nBottomRect,   // y-coordinate of lower-right corner
           int nWidthEllipse, // width of ellipse
           int nHeightEllipse // height of ellipse
        );

        private ImageListViewItem item;

        private IContainer components = null;
        private cMultiResButton btnProperties;
        private cMultiResButton btnDelete;
        private Panel pnlHeader;
        private Label lblTitle;
        private cMultiResButton btnOpen;
        private cMultiResButton btnPreview;
        private Panel pnlButtons;
        private cMultiResButton btnRemoveFromAlbum;
        private cMultiResButton btnShowInMoments;
        private cMultiResButton btnMakeKeyPhoto;

        public frmOptionsAlbumImages()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reading this.Handle creates the window, so AssignHandle can hook it before the form is
        /// shown. The hook calls mw_CaptureChangedOnce rather than mw_CaptureChanged, so the
        /// re-entry guard applies to every message.
        /// </summary>
        public frmOptionsAlbumImages(ImageListViewItem item)
        {
            InitializeComponent();

            this.item = item;

            mw = new myNativeWindow();
            mw.AssignHandle(this.Handle);
            mw.CaptureChanged += mw_CaptureChangedOnce;

            this.FormBorderStyle = FormBorderStyle.None;

            // The rounded region uses the size the form has at this point. If the form is resized
            // later, it is clipped to the old outline.
            // Without GDI (not on Windows) the window keeps its square corners.
            try { this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 12, 6)); }
            catch (DllNotFoundException) { }

            // Runs after InitializeComponent, which sets each NormalFont to null, so all seven
            // buttons get the same font set here.
            btnPreview.SetThreeStateButtonFonts(cGlobal.gfntSegoeUI13);
            btnDelete.SetThreeStateButtonFonts(cGlobal.gfntSegoeUI13);
            btnOpen.SetThreeStateButtonFonts(cGlobal.gfntSegoeUI13);
            btnProperties.SetThreeStateButtonFonts(cGlobal.gfntSegoeUI13);
            btnMakeKeyPhoto.SetThreeStateButtonFonts(cGlobal.gfntSegoeUI13);
            btnRemoveFromAlbum.SetThreeStateButtonFonts(cGlobal.gfntSegoeUI13);
            btnShowInMoments.SetThreeStateButtonFonts(cGlobal.gfntSegoeUI13);
        }


        /// <summary>
        /// Acts only when the form has lost the capture, as it does at the end of a click. If the
        /// cursor is outside the form's display rectangle on screen, the press counts as a
        /// dismissal and the menu closes.
        /// </summary>
        private void mw_CaptureChanged()
        {
            if (!this.Capture)
            {
                if (!this.RectangleToScreen(this.DisplayRectangle).Contains(Cursor.Position))
                {
                    this.Close();
                    return;
                }

                // Capture is taken back before any action runs, so later clicks still reach this
                // menu while it stays open.
                this.Capture = true;

                // The tests run in order and the first button that contains the cursor wins.
                // A button disabled at load (several photos selected) runs nothing.
                if (btnPreview.Enabled && pnlButtons.RectangleToScreen(new Rectangle(btnPreview.Location, btnPreview.Size)).Contains(Cursor.Position))
                {
                    btnPreview_Click(null, null);
                    return;
                }
                if (btnOpen.Enabled && pnlButtons.RectangleToScreen(new Rectangle(btnOpen.Location, btnOpen.Size)).Contains(Cursor.Position))
                {
                    btnOpen_Click(null, null);
                    return;
                }
                if (btnProperties.Enabled && pnlButtons.RectangleToScreen(new Rectangle(btnProperties.Location, btnProperties.Size)).Contains(Cursor.Position))
                {
                    btnProperties_Click(null, null);
                    return;
                }
                // Delete and Remove from album are tested without an Enabled check; Load never
                // disables them. Button Locations are relative to pnlButtons: Delete at (0,70)
                // with size 184x35 covers panel y 70 to 104, so a cursor at panel y 80 runs
                // Delete.
                if (pnlButtons.RectangleToScreen(new Rectangle(btnDelete.Location, btnDelete.Size)).Contains(Cursor.Position))
                {
                    btnDelete_Click(null, null);
                    return;
                }
                if (btnShowInMoments.Enabled && pnlButtons.RectangleToScreen(new Rectangle(btnShowInMoments.Location, btnShowInMoments.Size)).Contains(Cursor.Position))
                {
                    btnShowInMoments_Click(null, null);
                    return;
                }
                if (btnMakeKeyPhoto.Enabled && pnlButtons.RectangleToScreen(new Rectangle(btnMakeKeyPhoto.Location, btnMakeKeyPhoto.Size)).Contains(Cursor.Position))
                {
                    btnMakeKeyPhoto_Click(null, null);
                    return;
                }
                if (pnlButtons.RectangleToScreen(new Rectangle(btnRemoveFromAlbum.Location, btnRemoveFromAlbum.Size)).Contains(Cursor.Position))
                {
                    btnRemoveFromAlbum_Click(null, null);
                }
            }
        }

        /// <summary>
        /// A click is handled once: the capture changes that its own action brings (a message box,
        /// Close and Dispose release the capture) are no new click, nor is any change once the
        /// menu is closing or disposed.
        /// </summary>
        private void mw_CaptureChangedOnce()
        {
            if (bInCaptureChanged || this.Disposing || this.IsDisposed)
            {
                return;
            }
            bInCaptureChanged = true;
            try { mw_CaptureChanged(); }
            finally { bInCaptureChanged = false; }
        }

        /// <summary>
        /// True only while mw_CaptureChanged runs. The finally block clears it even if an action
        /// throws, so the menu still responds afterwards.
        /// </summary>
        private bool bInCaptureChanged;

        /// <summary>
        /// Each handler calls the matching action on AppForms.oOptions with null sender and
        /// arguments, then closes. Because the action runs first, whatever it opens appears while
        /// the menu still exists.
        /// </summary>
        private void btnPreview_Click(object b, EventArgs e)
        {
            AppForms.oOptions.PreviewImage(null, null);
            this.Close();
        }

        private void btnDelete_Click(object b, EventArgs e)
        {
            AppForms.oOptions.DeleteImages(null, null);
            this.Close();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Taken once the click that opened the menu is done: under Mono the photo grid releases
            // the pointer grab at the end of that click, whoever holds it.
            this.BeginInvoke((Action)(() => this.Capture = true));
        }

        private void btnOpen_Click(object b, EventArgs e)
        {
            AppForms.oOptions.OpenImage(null, null);
            this.Close();
        }

        private void btnClose_Click(object b, EventArgs e)
        {
            this.Close();
        }

        private void btnProperties_Click(object b, EventArgs e)
        {
            AppForms.oOptions.ShowImageProperties(null, null);
            this.Close();
        }

        private void btnMakeKeyPhoto_Click(object b, EventArgs e)
        {
            AppForms.oOptions.SetAsKeyPhoto(null, null);
            this.Close();
        }

        private void btnShowInMoments_Click(object b, EventArgs e)
        {
            AppForms.oOptions.mnuShowInMoment_Click(null, null);
            this.Close();
        }

        private void btnRemoveFromAlbum_Click(object b, EventArgs e)
        {
            AppForms.oOptions.RemoveFromAlbum(null, null);
            this.Close();
        }

        /// <summary>
        /// Reads the selection from the result grid on AppForms.oOptions. With zero or one selected
        /// item every button stays enabled. With two or more, the five single-photo actions switch
        /// to the grey DisabledIcon and DisabledForeColor set up below.
        /// </summary>
        private void frmOptionsAlbumImages_Load(object b, EventArgs e)
        {
            if (AppForms.oOptions.oResult.imageListView1.SelectedItems.Count() > 1)
            {
                btnPreview.Enabled = false;
                btnProperties.Enabled = false;
                btnOpen.Enabled = false;
                btnMakeKeyPhoto.Enabled = false;
                btnShowInMoments.Enabled = false;
            }
        }//END EventHandler    

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The seven buttons are 35 pixels high and docked top, stacked from Preview at y 0 to
        /// Remove from album at y 210. That gives 7 × 35 = 245 pixels inside the 246-high panel,
        /// which sits at y 42 under the 41-high header. Together they make the 288-pixel client
        /// height.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlHeader = new Panel();
            this.lblTitle = new Label();
            this.pnlButtons = new Panel();
            this.btnRemoveFromAlbum = new cMultiResButton();
            this.btnShowInMoments = new cMultiResButton();
            this.btnMakeKeyPhoto = new cMultiResButton();
            this.btnProperties = new cMultiResButton();
            this.btnDelete = new cMultiResButton();
            this.btnOpen = new cMultiResButton();
            this.btnPreview = new cMultiResButton();
            this.pnlHeader.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            ((ISupportInitialize)(this.btnRemoveFromAlbum)).BeginInit();
            ((ISupportInitialize)(this.btnShowInMoments)).BeginInit();
            ((ISupportInitialize)(this.btnMakeKeyPhoto)).BeginInit();
            ((ISupportInitialize)(this.btnProperties)).BeginInit();
            ((ISupportInitialize)(this.btnDelete)).BeginInit();
            ((ISupportInitialize)(this.btnOpen)).BeginInit();
            ((ISupportInitialize)(this.btnPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Location = new Point(0, 0);
            this.pnlHeader.Name = "";
            this.pnlHeader.Size = new Size(187, 41);
            this.pnlHeader.TabIndex = 4;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = Color.White;
            this.lblTitle.Dock = DockStyle.Top;
            this.lblTitle.ForeColor = Color.FromArgb(162, 160, 161);
            this.lblTitle.Location = new Point(0, 0);
            this.lblTitle.Name = "";
            this.lblTitle.Size = new Size(187, 40);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "";
            this.lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnlButtons
            // 
            this.pnlButtons.AutoSize = true;
            this.pnlButtons.Controls.Add(this.btnRemoveFromAlbum);
            this.pnlButtons.Controls.Add(this.btnShowInMoments);
            this.pnlButtons.Controls.Add(this.btnMakeKeyPhoto);
            this.pnlButtons.Controls.Add(this.btnProperties);
            this.pnlButtons.Controls.Add(this.btnDelete);
            this.pnlButtons.Controls.Add(this.btnOpen);
            this.pnlButtons.Controls.Add(this.btnPreview);
            this.pnlButtons.Location = new Point(0, 42);
            this.pnlButtons.Name = "";
            this.pnlButtons.Size = new Size(184, 246);
            this.pnlButtons.TabIndex = 5;
            // 
            // btnRemoveFromAlbum
            // 
            this.btnRemoveFromAlbum.BackColor = Color.White;
            this.btnRemoveFromAlbum.DecreaseFontSizeAccordingToContent = true;
            this.btnRemoveFromAlbum.DialogResult = DialogResult.None;
            this.btnRemoveFromAlbum.DisabledFont = null;
            this.btnRemoveFromAlbum.DisabledForeColor = Color.Empty;
            this.btnRemoveFromAlbum.DisabledIcon = null;
            this.btnRemoveFromAlbum.Dock = DockStyle.Top;
            this.btnRemoveFromAlbum.DownFont = null;
            this.btnRemoveFromAlbum.DownForeColor = Color.Empty;
            this.btnRemoveFromAlbum.DownIcon = null;
            this.btnRemoveFromAlbum.HoverFont = null;
            this.btnRemoveFromAlbum.HoverForeColor = Color.Empty;
            this.btnRemoveFromAlbum.HoverIcon = null;
            this.btnRemoveFromAlbum.IconLeft = 12F;
            this.btnRemoveFromAlbum.IconTop = 0F;
            this.btnRemoveFromAlbum.ImageContainsDisableImage = false;
            this.btnRemoveFromAlbum.LeftImage = null;
            this.btnRemoveFromAlbum.Location = new Point(0, 210);
            this.btnRemoveFromAlbum.MiddleImage = null;
            this.btnRemoveFromAlbum.MinimumFontSize = 7F;
            this.btnRemoveFromAlbum.Name = "";
            this.btnRemoveFromAlbum.NormalFont = null;
            this.btnRemoveFromAlbum.NormalForeColor = Color.Empty;
            this.btnRemoveFromAlbum.NormalIcon = Resources.remove_from_album;
            this.btnRemoveFromAlbum.RightImage = null;
            this.btnRemoveFromAlbum.Size = new Size(184, 35);
            this.btnRemoveFromAlbum.TabIndex = 7;
            this.btnRemoveFromAlbum.TabStop = false;
            this.btnRemoveFromAlbum.Text = "";
            this.btnRemoveFromAlbum.TextLeft = 40F;
            this.btnRemoveFromAlbum.TextTop = 0F;
            this.btnRemoveFromAlbum.ThreePartImage = true;
            this.btnRemoveFromAlbum.UseIconLeft = true;
            this.btnRemoveFromAlbum.UseIconTop = false;
            this.btnRemoveFromAlbum.UseTextLeft = true;
            this.btnRemoveFromAlbum.UseTextTop = false;
            this.btnRemoveFromAlbum.Click += new EventHandler(this.btnRemoveFromAlbum_Click);
            // 
            // btnShowInMoments
            // 
            this.btnShowInMoments.BackColor = Color.White;
            this.btnShowInMoments.DecreaseFontSizeAccordingToContent = true;
            this.btnShowInMoments.DialogResult = DialogResult.None;
            this.btnShowInMoments.DisabledFont = new Font("", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnShowInMoments.DisabledForeColor = Color.FromArgb(200, 200, 200);
            this.btnShowInMoments.DisabledIcon = Resources.show_in_moments_disabled;
            this.btnShowInMoments.Dock = DockStyle.Top;
            this.btnShowInMoments.DownFont = null;
            this.btnShowInMoments.DownForeColor = Color.Empty;
            this.btnShowInMoments.DownIcon = null;
            this.btnShowInMoments.HoverFont = null;
            this.btnShowInMoments.HoverForeColor = Color.Empty;
            this.btnShowInMoments.HoverIcon = null;
            this.btnShowInMoments.IconLeft = 12F;
            this.btnShowInMoments.IconTop = 0F;
            this.btnShowInMoments.ImageContainsDisableImage = false;
            this.btnShowInMoments.LeftImage = null;
            this.btnShowInMoments.Location = new Point(0, 175);
            this.btnShowInMoments.MiddleImage = null;
            this.btnShowInMoments.MinimumFontSize = 7F;
            this.btnShowInMoments.Name = "";
            this.btnShowInMoments.NormalFont = null;
            this.btnShowInMoments.NormalForeColor = Color.Empty;
            this.btnShowInMoments.NormalIcon = Resources.show_in_moments;
            this.btnShowInMoments.RightImage = null;
            this.btnShowInMoments.Size = new Size(184, 35);
            this.btnShowInMoments.TabIndex = 6;
            this.btnShowInMoments.TabStop = false;
            this.btnShowInMoments.Text = "";
            this.btnShowInMoments.TextLeft = 40F;
            this.btnShowInMoments.TextTop = 0F;
            this.btnShowInMoments.ThreePartImage = true;
            this.btnShowInMoments.UseIconLeft = true;
            this.btnShowInMoments.UseIconTop = false;
            this.btnShowInMoments.UseTextLeft = true;
            this.btnShowInMoments.UseTextTop = false;
            this.btnShowInMoments.Click += new EventHandler(this.btnShowInMoments_Click);
            // 
            // btnMakeKeyPhoto
            // 
            this.btnMakeKeyPhoto.BackColor = Color.White;
            this.btnMakeKeyPhoto.DecreaseFontSizeAccordingToContent = true;
            this.btnMakeKeyPhoto.DialogResult = DialogResult.None;
            this.btnMakeKeyPhoto.DisabledFont = new Font("", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnMakeKeyPhoto.DisabledForeColor = Color.FromArgb(200, 200, 200);
            this.btnMakeKeyPhoto.DisabledIcon = Resources.make_key_photo_disabled;
            this.btnMakeKeyPhoto.Dock = DockStyle.Top;
            this.btnMakeKeyPhoto.DownFont = null;
            this.btnMakeKeyPhoto.DownForeColor = Color.Empty;
            this.btnMakeKeyPhoto.DownIcon = null;
            this.btnMakeKeyPhoto.HoverFont = null;
            this.btnMakeKeyPhoto.HoverForeColor = Color.Empty;
            this.btnMakeKeyPhoto.HoverIcon = null;
            this.btnMakeKeyPhoto.IconLeft = 12F;
            this.btnMakeKeyPhoto.IconTop = 0F;
            this.btnMakeKeyPhoto.ImageContainsDisableImage = false;
            this.btnMakeKeyPhoto.LeftImage = null;
            this.btnMakeKeyPhoto.Location = new Point(0, 140);
            this.btnMakeKeyPhoto.MiddleImage = null;
            this.btnMakeKeyPhoto.MinimumFontSize = 7F;
            this.btnMakeKeyPhoto.Name = "";
            this.btnMakeKeyPhoto.NormalFont = null;
            this.btnMakeKeyPhoto.NormalForeColor = Color.Empty;
            this.btnMakeKeyPhoto.NormalIcon = Resources.make_key_photo;
            this.btnMakeKeyPhoto.RightImage = null;
            this.btnMakeKeyPhoto.Size = new Size(184, 35);
            this.btnMakeKeyPhoto.TabIndex = 5;
            this.btnMakeKeyPhoto.TabStop = false;
            this.btnMakeKeyPhoto.Text = "";
            this.btnMakeKeyPhoto.TextLeft = 40F;
            this.btnMakeKeyPhoto.TextTop = 0F;
            this.btnMakeKeyPhoto.ThreePartImage = true;
            this.btnMakeKeyPhoto.UseIconLeft = true;
            this.btnMakeKeyPhoto.UseIconTop = false;
            this.btnMakeKeyPhoto.UseTextLeft = true;
            this.btnMakeKeyPhoto.UseTextTop = false;
            this.btnMakeKeyPhoto.Click += new EventHandler(this.btnMakeKeyPhoto_Click);
            // 
            // btnProperties
            // 
            this.btnProperties.BackColor = Color.White;
            this.btnProperties.DecreaseFontSizeAccordingToContent = true;
            this.btnProperties.DialogResult = DialogResult.None;
            this.btnProperties.DisabledFont = new Font("", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnProperties.DisabledForeColor = Color.FromArgb(200, 200, 200);
            this.btnProperties.DisabledIcon = Resources.properties_disabled;
            this.btnProperties.Dock = DockStyle.Top;
            this.btnProperties.DownFont = null;
            this.btnProperties.DownForeColor = Color.Empty;
            this.btnProperties.DownIcon = null;
            this.btnProperties.HoverFont = null;
            this.btnProperties.HoverForeColor = Color.Empty;
            this.btnProperties.HoverIcon = null;
            this.btnProperties.IconLeft = 12F;
            this.btnProperties.IconTop = 0F;
            this.btnProperties.ImageContainsDisableImage = false;
            this.btnProperties.LeftImage = null;
            this.btnProperties.Location = new Point(0, 105);
            this.btnProperties.MiddleImage = null;
            this.btnProperties.MinimumFontSize = 7F;
            this.btnProperties.Name = "";
            this.btnProperties.NormalFont = null;
            this.btnProperties.NormalForeColor = Color.Empty;
            this.btnProperties.NormalIcon = Resources.properties;
            this.btnProperties.RightImage = null;
            this.btnProperties.Size = new Size(184, 35);
            this.btnProperties.TabIndex = 4;
            this.btnProperties.TabStop = false;
            this.btnProperties.Text = "";
            this.btnProperties.TextLeft = 40F;
            this.btnProperties.TextTop = 0F;
            this.btnProperties.ThreePartImage = true;
            this.btnProperties.UseIconLeft = true;
            this.btnProperties.UseIconTop = false;
            this.btnProperties.UseTextLeft = true;
            this.btnProperties.UseTextTop = false;
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = Color.White;
            this.btnDelete.DecreaseFontSizeAccordingToContent = true;
            this.btnDelete.DialogResult = DialogResult.None;
            this.btnDelete.DisabledFont = null;
            this.btnDelete.DisabledForeColor = Color.Empty;
            this.btnDelete.DisabledIcon = null;
            this.btnDelete.Dock = DockStyle.Top;
            this.btnDelete.DownFont = null;
            this.btnDelete.DownForeColor = Color.Empty;
            this.btnDelete.DownIcon = null;
            this.btnDelete.HoverFont = null;
            this.btnDelete.HoverForeColor = Color.Empty;
            this.btnDelete.HoverIcon = null;
            this.btnDelete.IconLeft = 12F;
            this.btnDelete.IconTop = 0F;
            this.btnDelete.ImageContainsDisableImage = false;
            this.btnDelete.LeftImage = null;
            this.btnDelete.Location = new Point(0, 70);
            this.btnDelete.MiddleImage = null;
            this.btnDelete.MinimumFontSize = 7F;
            this.btnDelete.Name = "";
            this.btnDelete.NormalFont = null;
            this.btnDelete.NormalForeColor = Color.Empty;
            this.btnDelete.NormalIcon = Resources.delete1;
            this.btnDelete.RightImage = null;
            this.btnDelete.Size = new Size(184, 35);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.TabStop = false;
            this.btnDelete.Text = "";
            this.btnDelete.TextLeft = 40F;
            this.btnDelete.TextTop = 0F;
            this.btnDelete.ThreePartImage = true;
            this.btnDelete.UseIconLeft = true;
            this.btnDelete.UseIconTop = false;
            this.btnDelete.UseTextLeft = true;
            this.btnDelete.UseTextTop = false;
            // 
            // btnOpen
            // 
            this.btnOpen.BackColor = Color.White;
            this.btnOpen.DecreaseFontSizeAccordingToContent = true;
            this.btnOpen.DialogResult = DialogResult.None;
            this.btnOpen.DisabledFont = new Font("", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnOpen.DisabledForeColor = Color.FromArgb(200, 200, 200);
            this.btnOpen.DisabledIcon = Resources.open_disabled;
            this.btnOpen.Dock = DockStyle.Top;
            this.btnOpen.DownFont = null;
            this.btnOpen.DownForeColor = Color.Empty;
            this.btnOpen.DownIcon = null;
            this.btnOpen.HoverFont = null;
            this.btnOpen.HoverForeColor = Color.Empty;
            this.btnOpen.HoverIcon = null;
            this.btnOpen.IconLeft = 12F;
            this.btnOpen.IconTop = 0F;
            this.btnOpen.ImageContainsDisableImage = false;
            this.btnOpen.LeftImage = null;
            this.btnOpen.Location = new Point(0, 35);
            this.btnOpen.MiddleImage = null;
            this.btnOpen.MinimumFontSize = 7F;
            this.btnOpen.Name = "";
            this.btnOpen.NormalFont = null;
            this.btnOpen.NormalForeColor = Color.Empty;
            this.btnOpen.NormalIcon = Resources.open;
            this.btnOpen.RightImage = null;
            this.btnOpen.Size = new Size(184, 35);
            this.btnOpen.TabIndex = 1;
            this.btnOpen.TabStop = false;
            this.btnOpen.Text = "";
            this.btnOpen.TextLeft = 40F;
            this.btnOpen.TextTop = 0F;
            this.btnOpen.ThreePartImage = true;
            this.btnOpen.UseIconLeft = true;
            this.btnOpen.UseIconTop = false;
            this.btnOpen.UseTextLeft = true;
            this.btnOpen.UseTextTop = false;
            // 
            // btnPreview
            // 
            this.btnPreview.BackColor = Color.White;
            this.btnPreview.DecreaseFontSizeAccordingToContent = true;
            this.btnPreview.DialogResult = DialogResult.None;
            this.btnPreview.DisabledFont = new Font("", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnPreview.DisabledForeColor = Color.FromArgb(200, 200, 200);
            this.btnPreview.DisabledIcon = Resources.preview_disabled;
            this.btnPreview.Dock = DockStyle.Top;
            this.btnPreview.DownFont = null;
            this.btnPreview.DownForeColor = Color.Empty;
            this.btnPreview.DownIcon = null;
            this.btnPreview.DownShiftToBottom = 0;
            this.btnPreview.DownShiftToRight = 0;
            this.btnPreview.HoverFont = null;
            this.btnPreview.HoverForeColor = Color.Empty;
            this.btnPreview.HoverIcon = null;
            this.btnPreview.IconLeft = 12F;
            this.btnPreview.IconTop = 0F;
            this.btnPreview.ImageContainsDisableImage = false;
            this.btnPreview.LeftImage = null;
            this.btnPreview.Location = new Point(0, 0);
            this.btnPreview.MiddleImage = null;
            this.btnPreview.MinimumFontSize = 7F;
            this.btnPreview.Name = "";
            this.btnPreview.NormalFont = null;
            this.btnPreview.NormalForeColor = Color.Empty;
            this.btnPreview.NormalIcon = Resources.preview;
            this.btnPreview.RightImage = null;
            this.btnPreview.Size = new Size(184, 35);
            this.btnPreview.TabIndex = 0;
            this.btnPreview.TabStop = false;
            this.btnPreview.Text = "";
            this.btnPreview.TextLeft = 40F;
            this.btnPreview.TextTop = 0F;
            this.btnPreview.ThreePartImage = true;
            this.btnPreview.UseIconLeft = true;
            this.btnPreview.UseIconTop = false;
            this.btnPreview.UseTextLeft = true;
            this.btnPreview.UseTextTop = false;
            // 
            // frmOptionsAlbumImages
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new Size(187, 288);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "";
            this.Load += new EventHandler(this.frmOptionsAlbumImages_Load);
            this.pnlHeader.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            ((ISupportInitialize)(this.btnRemoveFromAlbum)).EndInit();
            ((ISupportInitialize)(this.btnShowInMoments)).EndInit();
            ((ISupportInitialize)(this.btnMakeKeyPhoto)).EndInit();
            ((ISupportInitialize)(this.btnProperties)).EndInit();
            ((ISupportInitialize)(this.btnDelete)).EndInit();
            ((ISupportInitialize)(this.btnOpen)).EndInit();
            ((ISupportInitialize)(this.btnPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //NativeWindow zum Erkennen von Mausklicks
        private class myNativeWindow : NativeWindow
        {
            /// <summary>
            /// Set by the form's constructor to mw_CaptureChangedOnce.
            /// </summary>
            public frmOptionsAlbumImages.CaptureChanged CaptureChanged;

            protected override void WndProc(ref Message m)
            {
                // Under Mono a mouse-up (WM_LBUTTONUP, WM_RBUTTONUP) comes here after the form has
                // released the capture, which Mono does not always report; on Windows it comes before.
                if (m.Msg == 0x0215 || m.Msg == 0x0202 || m.Msg == 0x0205)//WM_CAPTURECHANGED-Message
                {
                    // One click can bring both a capture change and a mouse-up. The second call
                    // finds Capture set again by the first and returns without acting, unless the
                    // first call closed the menu.
                    CaptureChanged();
                }
                base.WndProc(ref m);
            }

        }//END class
    }
}
