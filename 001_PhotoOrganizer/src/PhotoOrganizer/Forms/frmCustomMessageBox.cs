/*
 * Shows a borderless modal dialog derived from cNagDialogue, with a heading, a message, OK and
 * Cancel buttons, a "keep my choice" checkbox and a settings link. Construction applies theme
 * fonts and resource strings, and the Load handler moves the control panel into a ucMainBorder
 * frame. The caller reads the outcome from the public fields ContinueProcess, KeepChoice and
 * MessageBoxTag, or from cGlobal.frmNagReturnCode when the settings link is used. KeepChoice only
 * follows the checkbox while MessageBoxTag has a value, and only SetStringsFor sets one.
 */
using PhotoOrganizerCore;
using QuareRel.Engine;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using photo.ClassDictionary;

namespace PhotoOrganizer.Forms
{
    // Summary:
    //     Represents a Microsoft Windows message box.
    /// <summary>
    /// Simillar to System.Windows.Forms.MessageBox
    /// </summary>
    public class frmCustomMessageBox : cNagDialogue
    {

        /// <summary>
        /// Some messags box need to perform further action based on there type
        /// </summary>
        public int? MessageBoxTag = null;
        /// <summary>
        /// communicates whether the User click ok button or not.*
        /// </summary>
        public bool ContinueProcess = false;
        /// <summary>
        /// whether "Remember my choice" was ticked while the message was up.
        /// </summary>
        public bool KeepChoice = false;

        /// <summary>Creates the params.</summary>
        /// <value>The params.</value>
        protected override CreateParams CreateParams => base.CreateParams;
        #region ctor
        /// <summary>
        /// Common clause for both constructors
        /// </summary>
        public frmCustomMessageBox()
        {
            // InitializeComponent has to run first, because SetFonts and SetThreeStateButtonText
            // work on controls that it creates.
            InitializeComponent();
            SetFonts();
            SetThreeStateButtonText();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="frmCustomMessageBox"/> class.
        /// </summary>
        /// <param name="msgHeading">Heading of message box</param>
        /// <param name="message">Message written in message box</param>
        public frmCustomMessageBox(string msgHeading, string message)
        {
            InitializeComponent();
            SetFonts();
            SetThreeStateButtonText();
            // Replaces the designer's SystemColors.Control background with white, but only for
            // this constructor.
            BackColor = Color.White;

            // Runs only in the two-argument constructor; the parameterless one leaves control text
            // untranslated and BackColor at the designer value. msgHeading and message are applied
            // after translation so the caller's text is shown as given.
            foreach (Control ctrl in panelMainControls.Controls)
            {
                ctrl.ToTranslate();
            }
            Text = msgHeading;
            lbl_message.Text = message;
        }
        #endregion

        /// <summary>Set strings and displayed buttons according to the MessageType</summary>
        public void SetStringsFor(cClientEnum.MessageBoxType messageBoxType)
        {
            // Only ScanInterruptMessage changes anything; any other type leaves the dialog as it
            // was built.
            if (messageBoxType.Equals(cClientEnum.MessageBoxType.ScanInterruptMessage))
            {
                btn_OpenSettings.Visible = false;
                // MinimumSize is 390x190, so WinForms clamps the requested 140 height up to 190
                // and the form ends up 400x190.
                Size = new Size(400, 140);
                // Storing the tag lets checkBox_CheckedChanged copy the checkbox into KeepChoice,
                // so this call must come before the user can tick the box.
                MessageBoxTag = (int)messageBoxType;
            }
        }

        public void SetFonts()
        {
            //Set label's font acc to theme
            lbl_message.Font = cGlobal.AppFontNormalRegular;
            checkBox.Font = cGlobal.AppFontNormalRegular;

            // SetThreeStateButtonFonts styles the buttons' font states, and btn_cancel also gets
            // Font set directly.
            btn_cancel.SetThreeStateButtonFonts(cGlobal.AppFontNormalRegular);
            btn_ok.SetThreeStateButtonFonts(cGlobal.AppFontNormalRegular);
            btn_cancel.Font = cGlobal.AppFontNormalRegular;
            btn_OpenSettings.Font = cGlobal.AppFontNormalRegular;
        }

        private void SetThreeStateButtonText()
        {
            checkBox.Text = cResourceManager.LoadString("lblKeepChoice");
            btn_OpenSettings.Text = cResourceManager.LoadString("navigateToSetting");
            btn_cancel.Text = cResourceManager.LoadString("cancel");
            // The OK button is labelled from the "Retry" resource key, so the designer text "OK"
            // is replaced as soon as the form is built.
            btn_ok.Text = cResourceManager.LoadString("Retry");
        }

        /// <summary>
        /// Releasing mouse capture and sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat
        /// a left press as a press on a title bar, so the borderless form can be dragged.
        /// </summary>
        public void header1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                cWin32APIs.ReleaseCapture();
                #pragma warning disable CS0618 // Type or member is obsolete
                cWin32APIs.SendMessage(Handle, cWin32APIs.WM_NCLBUTTONDOWN, cWin32APIs.HT_CAPTION, 0);
                #pragma warning restore CS0618 // Type or member is obsolete
            }
        }

        #region events

        private void btn_ok_Click(object sender, EventArgs e)
        {
            //When restart button click
            ContinueProcess = true;
            MessageBoxTag = null;
            // Unchecking raises CheckedChanged, but MessageBoxTag is already null, so KeepChoice
            // keeps the value the user picked.
            checkBox.Checked = false;
            // The button's DialogResult has already closed the dialog (Mono enables its owner again
            // only then); Dispose drops its components; ContinueProcess, KeepChoice and
            // MessageBoxTag remain readable on the disposed instance for the caller.
            Dispose();
        }

        /// <summary>
        /// Handles the Load event for the frmCustomMessageBox 
        /// control.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">event arguments</param>
        private void frmCustomMessageBox_Load(object sender, EventArgs e)
        {
            // The frame's close button only brings the options form forward through Close_Click;
            // it does not set ContinueProcess or dispose this form.
            mainBorder.btn_close.Click += Close_Click;

            // CenterToParent runs in Load, once the owner is known, so the dialog opens centred
            // over it.
            CenterToParent();
            mainBorder.Name = "control150";
            mainBorder.BackColor = Color.White;
            // Of the frame's window buttons, only the first is shown, and the settings, help,
            // phone and live-help elements are hidden below.
            mainBorder.isShowWindowsButtons(true, false, false);
            mainBorder.BaseHandle = Handle;

            mainBorder.GetBtn_Settings.Visible = false;
            mainBorder.GetBtn_Help.Visible = false;

            mainBorder.lblPhoneNumber.Visible = false;
            mainBorder.lbl_liveHelp.Visible = false;
            mainBorder.picBoxPhoneNumber.Visible = false;

            Controls.Add(mainBorder);
            mainBorder.Dock = DockStyle.Fill;
            //add contols on commomPanel
            mainBorder.addContolsOnMainPanel(panelMainControls, null);
            mainBorder.pnl_main.BackColor = Color.White;
            panelMainControls.Dock = DockStyle.Fill;
            mainBorder.SetFlatBorderStyle(mainBorder);
        }

        private void Close_Click(object sender, EventArgs e)
        {
            // UIThread runs the activation on the form's UI thread, so the options form comes
            // forward even if the click reaches here from elsewhere.
            this.UIThread(() => { AppForms.oOptions.Activate(); });
        }

        /// <summary>
        /// Handles the Click event for the btn_OpenSettings 
        /// control.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">event arguments</param>
        private void btn_OpenSettings_Click(object sender, EventArgs e)
        {
            // The settings link reports its result through this global rather than
            // ContinueProcess, which stays false.
            cGlobal.frmNagReturnCode = cClientEnum.FORM_RETURN_CODES.NavigateToSetting;
            Dispose();
        }

        #endregion

        #region Display Message to user

        /// <summary>
        /// Handles the Click event for the btnCancel 
        /// control.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">event arguments</param>
        public void btnCancel_Click(object sender, EventArgs e)
        {
            ContinueProcess = false;
            MessageBoxTag = null;
            // Clearing MessageBoxTag before this uncheck stops the CheckedChanged handler from
            // overwriting KeepChoice.
            checkBox.Checked = false;
            Dispose();
            // Focus goes back to the options form after this dialog is torn down, as it does for
            // the frame's close button.
            AppForms.oOptions.Activate();
        }

        #endregion

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // With no tag set, whether from never calling SetStringsFor or after OK or Cancel
                // cleared it, a tick on the box is ignored.
                if (MessageBoxTag.HasValue)
                {
                    int tag = MessageBoxTag.Value;
                    KeepChoice = checkBox.Checked;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so a tick on the checkbox never breaks
                // the dialog.
                cGlobalSettings.oLogger.WriteLogException(ex.Source, ex, false);
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged
        /// resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Whether or not components was set, base.Dispose still runs to release the form and
            // its child controls.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required mMethod for Designer support - do not modify
        /// the contents of this mMethod with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            btn_ok = new cMultiResButton();
            btn_cancel = new cMultiResButton();
            lbl_message = new System.Windows.Forms.Label();
            btn_OpenSettings = new cLinkLabel();
            checkBox = new CheckBox();
            panelMainControls = new System.Windows.Forms.Panel();
            mainBorder = new PhotoOrganizer.PhotoOrganizerUserControls.ucMainBorder();
            ((System.ComponentModel.ISupportInitialize)(btn_ok)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btn_cancel)).BeginInit();
            panelMainControls.SuspendLayout();
            SuspendLayout();
            // 
            // btn_ok
            // 
            btn_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btn_ok.DecreaseFontSizeAccordingToContent = true;
            btn_ok.DialogResult = DialogResult.OK;
            btn_ok.DisabledFont = null;
            btn_ok.DisabledForeColor = Color.Empty;
            btn_ok.DisabledIcon = null;
            btn_ok.DownFont = null;
            btn_ok.DownForeColor = Color.Empty;
            btn_ok.DownIcon = null;
            btn_ok.DownShiftToBottom = 0;
            btn_ok.DownShiftToRight = 0;
            btn_ok.ForeColor = Color.White;
            btn_ok.HoverFont = null;
            btn_ok.HoverForeColor = Color.White;
            btn_ok.HoverIcon = null;
            btn_ok.IconLeft = 0F;
            btn_ok.IconTop = 0F;
            btn_ok.ImageContainsDisableImage = false;
            btn_ok.LeftImage = TalreLinUI.Properties.Resources.blu_btn_sm_left;
            btn_ok.Location = new Point(303, 105);
            btn_ok.MiddleImage = TalreLinUI.Properties.Resources.blu_btn_sm_mid;
            btn_ok.MinimumFontSize = 7F;
            btn_ok.Name = "btn_ok";
            btn_ok.NormalFont = null;
            btn_ok.NormalForeColor = Color.White;
            btn_ok.NormalIcon = null;
            btn_ok.RightImage = TalreLinUI.Properties.Resources.blu_btn_sm_right;
            btn_ok.Size = new Size(75, 23);
            btn_ok.TabIndex = 0;
            btn_ok.TabStop = false;
            btn_ok.Text = "OK";
            btn_ok.TextLeft = 0F;
            btn_ok.TextTop = 0F;
            btn_ok.ThreePartImage = true;
            btn_ok.UseIconLeft = false;
            btn_ok.UseIconTop = false;
            btn_ok.UseTextLeft = false;
            btn_ok.UseTextTop = false;
            btn_ok.Click += btn_ok_Click;
            // 
            // btn_cancel
            // 
            btn_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btn_cancel.DecreaseFontSizeAccordingToContent = true;
            btn_cancel.DialogResult = DialogResult.Cancel;
            btn_cancel.DisabledFont = null;
            btn_cancel.DisabledForeColor = Color.Empty;
            btn_cancel.DisabledIcon = null;
            btn_cancel.DownFont = null;
            btn_cancel.DownForeColor = Color.Empty;
            btn_cancel.DownIcon = null;
            btn_cancel.DownShiftToBottom = 0;
            btn_cancel.DownShiftToRight = 0;
            btn_cancel.HoverFont = null;
            btn_cancel.HoverForeColor = Color.Empty;
            btn_cancel.HoverIcon = null;
            btn_cancel.IconLeft = 0F;
            btn_cancel.IconTop = 0F;
            btn_cancel.ImageContainsDisableImage = false;
            btn_cancel.LeftImage = TalreLinUI.Properties.Resources.grey_btn_sm_left;
            btn_cancel.Location = new Point(222, 105);
            btn_cancel.MiddleImage = TalreLinUI.Properties.Resources.grey_btn_sm_mid;
            btn_cancel.MinimumFontSize = 7F;
            btn_cancel.Name = "btn_cancel";
            btn_cancel.NormalFont = null;
            btn_cancel.NormalForeColor = Color.Empty;
            btn_cancel.NormalIcon = null;
            btn_cancel.RightImage = TalreLinUI.Properties.Resources.grey_btn_sm_right;
            btn_cancel.Size = new Size(75, 23);
            btn_cancel.TabIndex = 1;
            btn_cancel.TabStop = false;
            btn_cancel.Text = "Cancel";
            btn_cancel.TextLeft = 0F;
            btn_cancel.TextTop = 0F;
            btn_cancel.ThreePartImage = true;
            btn_cancel.UseIconLeft = false;
            btn_cancel.UseIconTop = false;
            btn_cancel.UseTextLeft = false;
            btn_cancel.UseTextTop = false;
            btn_cancel.Click += btnCancel_Click;
            // 
            // lbl_message
            // 
            lbl_message.AutoSize = true;
            lbl_message.Location = new Point(12, 9);
            lbl_message.MaximumSize = new Size(366, 0);
            lbl_message.MinimumSize = new Size(366, 0);
            lbl_message.Name = "lbl_message";
            lbl_message.Size = new Size(366, 13);
            lbl_message.TabIndex = 9;
            lbl_message.Text = "message";
            // 
            // btn_OpenSettings
            // 
            btn_OpenSettings.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btn_OpenSettings.AutoSize = true;
            btn_OpenSettings.Location = new Point(12, 66);
            btn_OpenSettings.Name = "btn_OpenSettings";
            btn_OpenSettings.Size = new Size(131, 17);
            btn_OpenSettings.TabIndex = 11;
            btn_OpenSettings.TabStop = true;
            btn_OpenSettings.Text = "UI Docking Settings";
            btn_OpenSettings.UseCompatibleTextRendering = true;
            btn_OpenSettings.LinkClicked += btn_OpenSettings_Click;
            // 
            // checkBox
            // 
            checkBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            checkBox.AutoSize = true;
            checkBox.Location = new Point(12, 105);
            checkBox.Name = "checkBox";
            checkBox.Size = new Size(108, 17);
            checkBox.TabIndex = 10;
            checkBox.Text = "Keep my choice";
            checkBox.UseVisualStyleBackColor = true;
            checkBox.CheckedChanged += checkBox_CheckedChanged;
            // 
            // panelMainControls
            // 
            panelMainControls.Controls.Add(lbl_message);
            panelMainControls.Controls.Add(btn_ok);
            panelMainControls.Controls.Add(btn_OpenSettings);
            panelMainControls.Controls.Add(btn_cancel);
            panelMainControls.Controls.Add(checkBox);
            panelMainControls.Location = new Point(0, 55);
            panelMainControls.Name = "panelMainControls";
            panelMainControls.Size = new Size(390, 140);
            panelMainControls.TabIndex = 12;
            // 
            // mainBorder
            // 
            mainBorder.BackColor = Color.Transparent;
            mainBorder.Dock = DockStyle.Fill;
            mainBorder.Font = new Font("Arial", 8.25F);
            mainBorder.Location = new Point(0, 0);
            mainBorder.Name = "mainBorder";
            mainBorder.Size = new Size(390, 195);
            mainBorder.TabIndex = 13;
            // 
            // frmCustomMessageBox
            // 
            AutoScaleMode = AutoScaleMode.None;
            AutoSize = true;
            BackColor = SystemColors.Control;
            CancelButton = btn_cancel;
            ClientSize = new Size(390, 195);
            Controls.Add(panelMainControls);
            Controls.Add(mainBorder);
            FormBorderStyle = FormBorderStyle.None;
            MinimumSize = new Size(390, 190);
            Name = "frmCustomMessageBox";
            Text = "Message";
            Load += frmCustomMessageBox_Load;
            ((System.ComponentModel.ISupportInitialize)(btn_ok)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btn_cancel)).EndInit();
            panelMainControls.ResumeLayout(false);
            panelMainControls.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The buttons, label and link are public so callers can change their text or visibility
        /// after construction; the checkbox is private, and its state reaches callers only through
        /// KeepChoice.
        /// </summary>
        public cMultiResButton btn_ok;
        public cMultiResButton btn_cancel;
        public System.Windows.Forms.Label lbl_message;
        public cLinkLabel btn_OpenSettings;
        private CheckBox checkBox;
        private System.Windows.Forms.Panel panelMainControls;
        private PhotoOrganizer.PhotoOrganizerUserControls.ucMainBorder mainBorder;
    }
}
