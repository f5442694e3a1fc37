/*
 * Shows the footer strip of a multi-step wizard and changes its buttons, message label and spinner
 * to match the wizard view held in the shared cGlobal.CurrentWizardView. ShowFooterButton runs on
 * Load and can be called again; each case sets visibility and text, then hands btnNext to one of
 * three helpers. ModifyToNextButton makes it green and 87 px wide, ModifyToDisabledButton greys
 * and disables it, and ModifyToOrganizeButton widens it to 135 px and moves it 40 px left.
 * DisplayPleaseWaitMsg replaces the action controls with the spinner and a message.
 */
using PhotoOrganizer.ClassDictionary;
using TalreLinUI.Properties;
using PhotoOrganizerCore;
using QuareRel.Engine;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PhotoOrganizer.UserControls.Wizard
{
    public class ucWizardFooter : UserControl
    {
        public ucWizardFooter()
        {            
            InitializeComponent();           
        }

        /// <summary>
        /// Load fires once, before the control is first shown, so later view changes only reach the
        /// footer through further calls to ShowFooterButton.
        /// </summary>
        private void ucWizardFooter_Load(object sender, EventArgs e)
        {
            ShowFooterButton();           
        }

        private void LoadLanguageText()
        {
            this.btnSkip.Text = cResourceManager.LoadString("strSkip");
            this.btnBack.Text = cResourceManager.LoadString("strBack");
            this.btnRunInBg.Text = cResourceManager.LoadString("strRunInBackground");
            this.btnNext.Text = cResourceManager.LoadString("strNext");
            this.chk_AlwaysBackup.Text = cResourceManager.LoadString("strAlwaysBackup");

            btnSkip.SetThreeStateButtonFonts(cGlobal.gfntSegoeUI13UL);
            this.btnBack.Font = cGlobal.gfntSegoeUI15;
            this.btnRunInBg.Font = cGlobal.gfntSegoeUI15;
            this.btnNext.Font = cGlobal.gfntSegoeUI15;
            this.chk_AlwaysBackup.Font = cGlobal.gfntSegoeUI13;
        }

        public void ShowFooterButton()
        { 
            // Views with no case here leave every control exactly as the previous call set it.
            switch (cGlobal.CurrentWizardView)
            {
                case cClientEnum.eWizardView.eViewImportPhotos:
                    btnViewOrganizeLog.Visible = false;
                    pic_Processing.Visible = false;
                    btnBack.Visible = false;
                    chk_AlwaysBackup.Visible = false;                   
                    btnSkip.Visible = false;
                    btnNext.Text = cResourceManager.LoadString("strOrganize");
                    lblFooterMessage.Visible = false;

                    // Next is enabled when the whole system is to be scanned, or when at least one
                    // selected path still exists as the kind it is recorded as. A selected folder
                    // path that now names a file counts as missing, and so does a file path that
                    // names a folder.
                    if (cGlobal.listScanPath.Where(p => p.isSelected).Count() > 0 || AppForms.oWizard.oWizardHome.rb_ScanSystem.Checked)
                    {
                        if (AppForms.oWizard.oWizardHome.rb_ScanSystem.Checked == false)
                        {
                            foreach (cScanPaths path in cGlobal.listScanPath.Where(p => p.isSelected))
                            {
                                if ((path.pathType == cEnums.ePathType.FOLDER_PATH && Directory.Exists(path.strPath)) || (path.pathType == cEnums.ePathType.FILE_PATH && File.Exists(path.strPath)))
                                {
                                    // The first existing path is enough, so the loop returns at
                                    // once. If the loop ends without a match, the button below is
                                    // disabled.
                                    ModifyToNextButton();
                                    return;
                                }
                            }

                            ModifyToDisabledButton();
                        }
                        else
                        {
                            ModifyToNextButton();
                        }
                    }
                    else
                    {
                        ModifyToDisabledButton();
                    }
                    break;

                case cClientEnum.eWizardView.eViewOrganizeMoveSettings:
                case cClientEnum.eWizardView.eViewExcludeSettings:
                case cClientEnum.eWizardView.eViewOrganizeSettings:
                    lblFooterMessage.Visible = false;
                    chk_AlwaysBackup.Visible = false;                    
                    btnSkip.Visible = false;
                    btnBack.Visible = true;                    
                    ModifyToNextButton();
                    break;

                case cClientEnum.eWizardView.ORGANIZE_LOG:
                case cClientEnum.eWizardView.REVERT_LOG:
                    lblFooterMessage.Visible = true;
                    chk_AlwaysBackup.Visible = false;                         
                    btnSkip.Visible = false;
                    btnBack.Visible = false;
                    ModifyToNextButton();
                    btnRunInBg.Visible = true;
                    btnNext.Visible = true;

                    btnNext.Text = cResourceManager.LoadString("strClose");
                    // This places Close 10 px to the right of Run in background. With the designer
                    // values (X 10, width 155), Close lands at X 175.
                    btnNext.Location = new Point(btnRunInBg.Location.X + btnRunInBg.Width + 10, btnNext.Location.Y);

                    if(cGlobal.CurrentWizardView == cClientEnum.eWizardView.ORGANIZE_LOG)
                    {                      
                        lblFooterMessage.Text = string.Format(cResourceManager.LoadString("strMessageAfterOrganizationCommands"), cResourceManager.LoadString("strOrganizeAndBackupNow"));
                    }
                    else
                    {
                        lblFooterMessage.Text = string.Format(cResourceManager.LoadString("strMessageAfterRevertCommands"), cResourceManager.LoadString("strRevertAndBackupNow"));
                    }                    
                    break;

                case cClientEnum.eWizardView.eVieworganizedResult:
                    btnViewOrganizeLog.Visible = true;

                    // This right-aligns Close with a 24 px margin, using the width it has before
                    // ModifyToOrganizeButton widens it. For a 588 px footer and an 87 px button, X
                    // is 588 - 111 = 477. The helper then makes the button 135 wide and sets X to
                    // 437, so its right edge sits at 572.
                    this.btnNext.Location = new Point((AppForms.oWizard.ucWizBorder.ucWizFooter.Width - (btnNext.Width + 24)), btnNext.Location.Y);

                    btnNext.Text = cResourceManager.LoadString("strClose");
                    chk_AlwaysBackup.Visible = false;                    
                    btnSkip.Visible = false;
                    lblFooterMessage.Visible = false;
                    btnBack.Visible = false;
                    btnRunInBg.Visible = false;                   
                    ModifyToOrganizeButton();
                    break;
            }
        }

        /// <summary>
        /// Only the listed controls are hidden; btnBack and btnRunInBg keep their current
        /// visibility. Any exception is logged and swallowed, which is the same pattern the three
        /// button helpers use.
        /// </summary>
        public void DisplayPleaseWaitMsg(String msg)
        {
            try
            {
                btnViewOrganizeLog.Visible = false;
                btnViewRevertLog.Visible = false;
                btnNext.Visible = false;
                chk_AlwaysBackup.Visible = false;                
                btnSkip.Visible = false;
                pic_Processing.Visible = true;
                lblFooterMessage.Visible = true;
                lblFooterMessage.Text = msg;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("DisplayPleaseWaitMsg", ex, false);
            }
        }

        /// <summary>
        /// The shift is relative to the current X, so each call moves btnNext a further 40 px left.
        /// ShowFooterButton sets an absolute X first, which keeps the result predictable there.
        /// </summary>
        public void ModifyToOrganizeButton()
        {
            try
            {              
                btnBack.Visible = false;
                // Layout is suspended while colour and size change together, so the button lays
                // out once on ResumeLayout.
                btnNext.SuspendLayout();
                btnNext.Enabled = true;
                btnNext.BackColor = Color.FromArgb(89, 155, 80);
                btnNext.Size = new Size(135, 33);
                btnNext.ResumeLayout();
                btnNext.Location = new Point((btnNext.Location.X - 40), btnNext.Location.Y);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ModifyToOrganizeButton", ex, false);
            }
        }

        public void ModifyToNextButton()
        {
            try
            {               
                btnNext.Enabled = true;
                // Resetting the width to 87 undoes the 135 px organize size, but the location is
                // left as it is.
                btnNext.Size = new Size(87, 33);
                btnNext.BackColor = Color.FromArgb(89, 155, 80);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ModifyToNextButton", ex, false);
            }
        }

        public void ModifyToDisabledButton()
        {
            try
            {
                // The size is only reset on the import view. On other views the button is greyed
                // out and keeps whatever width it had.
                if (cGlobal.CurrentWizardView == cClientEnum.eWizardView.eViewImportPhotos)
                {
                    btnNext.Size = new Size(87, 33);
                }

                btnNext.Enabled = false;
                btnNext.BackColor = Color.FromArgb(109, 109, 109);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ModifyToDisabledButton", ex, false);
            }
        }              

        private void btnViewOrganizeLog_Click(object sender, EventArgs e)
        {
            AppForms.oOptions.ViewOrganizeLog();
        }

        private void btnViewRevertLog_Click(object sender, EventArgs e)
        {
            AppForms.oOptions.ViewRevertLog();
        }

        /// <summary>
        /// The disposing flag separates a call to Dispose from finalization. Only in the first case
        /// are the designer's components released, and the base class then disposes the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnNext = new Button();
            this.btnBack = new Button();
            this.btnRunInBg = new Button();
            this.lblFooterMessage = new Label();
            this.chk_AlwaysBackup = new CheckBox();
            this.pic_Processing = new PictureBox();
            this.btnViewRevertLog = new cMultiResButton();
            this.btnViewOrganizeLog = new cMultiResButton();
            this.btnSkip = new cMultiResButton();
            this.btnFooter1 = new cMultiResButton();

            ((System.ComponentModel.ISupportInitialize)(this.pic_Processing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnViewRevertLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnViewOrganizeLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSkip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFooter1)).BeginInit();
            this.SuspendLayout();

            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Right;
            this.btnNext.BackColor = Color.FromArgb(89, 155, 80);
            this.btnNext.FlatAppearance.BorderColor = Color.FromArgb(174, 174, 174);
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatStyle = FlatStyle.Flat;
            this.btnNext.Font = new System.Drawing.Font("Segoe UI", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnNext.ForeColor = Color.White;
            this.btnNext.Location = new Point(487, 7);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(87, 33);
            this.btnNext.TabIndex = 34;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = false;

            // 
            // btnBack
            // 
            this.btnBack.Anchor = AnchorStyles.Right;
            this.btnBack.BackColor = Color.FromArgb(89, 155, 80);
            this.btnBack.FlatAppearance.BorderColor = Color.FromArgb(174, 174, 174);
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatStyle = FlatStyle.Flat;
            this.btnBack.Font = new System.Drawing.Font("Segoe UI", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnBack.ForeColor = Color.White;
            this.btnBack.Location = new Point(390, 7);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(87, 33);
            this.btnBack.TabIndex = 35;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Visible = false;

            // 
            // btnRunInBg
            // 
            this.btnRunInBg.Anchor = AnchorStyles.Left;
            this.btnRunInBg.BackColor = Color.FromArgb(89, 155, 80);
            this.btnRunInBg.FlatAppearance.BorderColor = Color.FromArgb(174, 174, 174);
            this.btnRunInBg.FlatAppearance.BorderSize = 0;
            this.btnRunInBg.FlatStyle = FlatStyle.Flat;
            this.btnRunInBg.Font = new System.Drawing.Font("Segoe UI", 15f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnRunInBg.ForeColor = Color.White;
            this.btnRunInBg.Location = new Point(10, 7);
            this.btnRunInBg.Name = "btnRunInBg";
            this.btnRunInBg.Size = new Size(155, 33);
            this.btnRunInBg.TabIndex = 37;
            this.btnRunInBg.Text = "Run in background";
            this.btnRunInBg.UseVisualStyleBackColor = false;
            this.btnRunInBg.Visible = false;

            // 
            // lblFooterMessage
            // 
            this.lblFooterMessage.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblFooterMessage.AutoSize = true;
            this.lblFooterMessage.Font = new System.Drawing.Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblFooterMessage.ForeColor = Color.FromArgb(120, 120, 120);
            this.lblFooterMessage.Location = new Point(247, 10);
            this.lblFooterMessage.Name = "lblFooterMessage";
            this.lblFooterMessage.Size = new Size(286, 17);
            this.lblFooterMessage.TabIndex = 38;
            this.lblFooterMessage.Text = "You can also view this log at any time from \"File\" > \"View Log\"";
            this.lblFooterMessage.TextAlign = ContentAlignment.MiddleCenter;

            // 
            // chk_AlwaysBackup
            // 
            this.chk_AlwaysBackup.AutoSize = true;
            this.chk_AlwaysBackup.Checked = true;
            this.chk_AlwaysBackup.CheckState = CheckState.Checked;
            this.chk_AlwaysBackup.Font = new System.Drawing.Font("Segoe UI", 13F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.chk_AlwaysBackup.ForeColor = Color.FromArgb(120, 120, 120);
            this.chk_AlwaysBackup.Location = new Point(21, 10);
            this.chk_AlwaysBackup.Name = "chk_AlwaysBackup";
            this.chk_AlwaysBackup.Size = new Size(282, 21);
            this.chk_AlwaysBackup.TabIndex = 39;
            this.chk_AlwaysBackup.Text = "Always back up organized files from this point";
            this.chk_AlwaysBackup.UseVisualStyleBackColor = true;            

            // 
            // pic_Processing
            // 
            this.pic_Processing.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pic_Processing.BackgroundImageLayout = ImageLayout.Center;
            this.pic_Processing.Image = Resources.processing;
            this.pic_Processing.Location = new Point(225, 12);
            this.pic_Processing.Margin = new Padding(0);           
            this.pic_Processing.Name = "pic_Processing";
            this.pic_Processing.Size = new Size(17, 17);
            this.pic_Processing.TabIndex = 50;
            this.pic_Processing.TabStop = false;
            this.pic_Processing.Visible = false;

            // 
            // btnViewRevertLog
            // 
            this.btnViewRevertLog.Anchor = AnchorStyles.Right;
            this.btnViewRevertLog.BackColor = Color.Transparent;
            this.btnViewRevertLog.Cursor = Cursors.Hand;
            this.btnViewRevertLog.DecreaseFontSizeAccordingToContent = true;
            this.btnViewRevertLog.DialogResult = DialogResult.None;
            this.btnViewRevertLog.DisabledFont = null;
            this.btnViewRevertLog.DisabledForeColor = Color.Empty;
            this.btnViewRevertLog.DisabledIcon = null;
            this.btnViewRevertLog.DownFont = null;
            this.btnViewRevertLog.DownForeColor = Color.FromArgb(89, 155, 80);
            this.btnViewRevertLog.DownIcon = null;
            this.btnViewRevertLog.Font = new System.Drawing.Font("Segoe UI", 9.75F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.btnViewRevertLog.ForeColor = Color.DarkGreen;
            this.btnViewRevertLog.HoverFont = null;
            this.btnViewRevertLog.HoverForeColor = Color.FromArgb(89, 155, 80);
            this.btnViewRevertLog.HoverIcon = null;
            this.btnViewRevertLog.IconLeft = 50;
            this.btnViewRevertLog.IconTop = 0;
            this.btnViewRevertLog.ImageContainsDisableImage = false;
            this.btnViewRevertLog.LeftImage = null;
            this.btnViewRevertLog.Location = new Point(337, 16);
            this.btnViewRevertLog.Margin = new Padding(2, 3, 2, 3);
            this.btnViewRevertLog.MiddleImage = null;
            this.btnViewRevertLog.MinimumFontSize = 7F;
            this.btnViewRevertLog.Name = "btnViewRevertLog";
            this.btnViewRevertLog.NormalFont = new System.Drawing.Font("Segoe UI", 9.75F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.btnViewRevertLog.NormalForeColor = Color.DarkGreen;
            this.btnViewRevertLog.NormalIcon = null;
            this.btnViewRevertLog.RightImage = null;
            this.btnViewRevertLog.Size = new Size(119, 24);
            this.btnViewRevertLog.TabIndex = 49;
            this.btnViewRevertLog.TabStop = false;
            this.btnViewRevertLog.Text = "Open Revert Log";
            this.btnViewRevertLog.TextLeft = 0;
            this.btnViewRevertLog.TextTop = 0;
            this.btnViewRevertLog.ThreePartImage = false;
            this.btnViewRevertLog.UseIconLeft = false;
            this.btnViewRevertLog.UseIconTop = false;
            this.btnViewRevertLog.UseTextLeft = false;
            this.btnViewRevertLog.UseTextTop = false;
            this.btnViewRevertLog.Visible = false;
            this.btnViewRevertLog.Click += btnViewRevertLog_Click;

            // 
            // btnViewOrganizeLog
            // 
            this.btnViewOrganizeLog.Anchor = AnchorStyles.Right;
            this.btnViewOrganizeLog.BackColor = Color.Transparent;
            this.btnViewOrganizeLog.Cursor = Cursors.Hand;
            this.btnViewOrganizeLog.DecreaseFontSizeAccordingToContent = true;
            this.btnViewOrganizeLog.DialogResult = DialogResult.None;
            this.btnViewOrganizeLog.DisabledFont = null;
            this.btnViewOrganizeLog.DisabledForeColor = Color.Empty;
            this.btnViewOrganizeLog.DisabledIcon = null;
            this.btnViewOrganizeLog.DownFont = null;
            this.btnViewOrganizeLog.DownForeColor = Color.FromArgb(89, 155, 80);
            this.btnViewOrganizeLog.DownIcon = null;
            this.btnViewOrganizeLog.Font = new System.Drawing.Font("Segoe UI", 9.75F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.btnViewOrganizeLog.ForeColor = Color.DarkGreen;
            this.btnViewOrganizeLog.HoverFont = null;
            this.btnViewOrganizeLog.HoverForeColor = Color.FromArgb(89, 155, 80);
            this.btnViewOrganizeLog.HoverIcon = null;
            this.btnViewOrganizeLog.IconLeft = 50;
            this.btnViewOrganizeLog.IconTop = 0;
            this.btnViewOrganizeLog.ImageContainsDisableImage = false;
            this.btnViewOrganizeLog.LeftImage = null;
            this.btnViewOrganizeLog.Location = new Point(316, 16);
            this.btnViewOrganizeLog.Margin = new Padding(2, 3, 2, 3);
            this.btnViewOrganizeLog.MiddleImage = null;
            this.btnViewOrganizeLog.MinimumFontSize = 7F;
            this.btnViewOrganizeLog.Name = "btnViewOrganizeLog";
            this.btnViewOrganizeLog.NormalFont = new System.Drawing.Font("Segoe UI", 9.75F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.btnViewOrganizeLog.NormalForeColor = Color.DarkGreen;
            this.btnViewOrganizeLog.NormalIcon = null;
            this.btnViewOrganizeLog.RightImage = null;
            this.btnViewOrganizeLog.Size = new Size(119, 24);
            this.btnViewOrganizeLog.TabIndex = 48;
            this.btnViewOrganizeLog.TabStop = false;
            this.btnViewOrganizeLog.Text = "Open Log File";
            this.btnViewOrganizeLog.TextLeft = 0;
            this.btnViewOrganizeLog.TextTop = 0;
            this.btnViewOrganizeLog.ThreePartImage = false;
            this.btnViewOrganizeLog.UseIconLeft = false;
            this.btnViewOrganizeLog.UseIconTop = false;
            this.btnViewOrganizeLog.UseTextLeft = false;
            this.btnViewOrganizeLog.UseTextTop = false;
            this.btnViewOrganizeLog.Visible = false;
            this.btnViewOrganizeLog.Click += btnViewOrganizeLog_Click;               
               
            // 
            // btnSkip
            // 
            this.btnSkip.Anchor = AnchorStyles.Right;
            this.btnSkip.BackColor = Color.Transparent;
            this.btnSkip.Cursor = Cursors.Hand;
            this.btnSkip.DecreaseFontSizeAccordingToContent = true;
            this.btnSkip.DialogResult = DialogResult.None;
            this.btnSkip.DisabledFont = null;
            this.btnSkip.DisabledForeColor = Color.Empty;
            this.btnSkip.DisabledIcon = null;
            this.btnSkip.DownFont = null;
            this.btnSkip.DownForeColor = Color.FromArgb(89, 155, 80);
            this.btnSkip.DownIcon = null;
            this.btnSkip.Font = new System.Drawing.Font("Segoe UI", 8.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.btnSkip.ForeColor = Color.FromArgb(89, 155, 80);
            this.btnSkip.HoverFont = null;
            this.btnSkip.HoverForeColor = Color.FromArgb(89, 155, 80);
            this.btnSkip.HoverIcon = null;
            this.btnSkip.IconLeft = 50;
            this.btnSkip.IconTop = 0;
            this.btnSkip.ImageContainsDisableImage = false;
            this.btnSkip.LeftImage = null;
            this.btnSkip.Location = new Point(350, 10);
            this.btnSkip.Margin = new Padding(2, 3, 2, 3);
            this.btnSkip.MiddleImage = null;
            this.btnSkip.MinimumFontSize = 7F;
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.NormalFont = new System.Drawing.Font("Segoe UI",8.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.btnSkip.NormalForeColor = Color.FromArgb(89, 155, 80);
            this.btnSkip.NormalIcon = null;
            this.btnSkip.RightImage = null;
            this.btnSkip.Size = new Size(76, 24);
            this.btnSkip.TabIndex = 32;
            this.btnSkip.TabStop = false;
            this.btnSkip.Text = "Skip Setup";
            this.btnSkip.TextLeft = 0;
            this.btnSkip.TextTop = 0;
            this.btnSkip.ThreePartImage = false;
            this.btnSkip.UseIconLeft = false;
            this.btnSkip.UseIconTop = false;
            this.btnSkip.UseTextLeft = false;
            this.btnSkip.UseTextTop = false;            

            // 
            // btnFooter1
            // 
            this.btnFooter1.Anchor = AnchorStyles.None;
            this.btnFooter1.DecreaseFontSizeAccordingToContent = true;
            this.btnFooter1.DialogResult = DialogResult.None;
            this.btnFooter1.DisabledFont = null;
            this.btnFooter1.DisabledForeColor = Color.Empty;
            this.btnFooter1.DisabledIcon = null;
            this.btnFooter1.DownFont = null;
            this.btnFooter1.DownForeColor = Color.White;
            this.btnFooter1.DownIcon = null;
            this.btnFooter1.ForeColor = Color.White;
            this.btnFooter1.HoverFont = null;
            this.btnFooter1.HoverForeColor = Color.White;
            this.btnFooter1.HoverIcon = null;
            this.btnFooter1.IconLeft = 0;
            this.btnFooter1.IconTop = 0;
            this.btnFooter1.ImageContainsDisableImage = false;
            this.btnFooter1.LeftImage = Resources.import_button_left;
            this.btnFooter1.Location = new Point(166, 5);
            this.btnFooter1.Margin = new Padding(2, 3, 2, 3);
            this.btnFooter1.MiddleImage = Resources.import_button_middile;
            this.btnFooter1.MinimumFontSize = 7F;
            this.btnFooter1.MinimumSize = new Size(116, 39);
            this.btnFooter1.Name = "btnFooter1";
            this.btnFooter1.NormalFont = null;
            this.btnFooter1.NormalForeColor = Color.White;
            this.btnFooter1.NormalIcon = null;
            this.btnFooter1.RightImage = Resources.import_button_right;
            this.btnFooter1.Size = new Size(214, 39);
            this.btnFooter1.TabIndex = 31;
            this.btnFooter1.TabStop = false;
            this.btnFooter1.Text = "Environment Variables";
            this.btnFooter1.TextLeft = 0;
            this.btnFooter1.TextTop = 0;
            this.btnFooter1.ThreePartImage = true;
            this.btnFooter1.Visible = false;
            this.btnFooter1.UseIconLeft = false;
            this.btnFooter1.UseIconTop = false;                   
            this.btnFooter1.UseTextLeft = false;
            this.btnFooter1.UseTextTop = false;

            // 
            // ucWizardFooter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.pic_Processing);
            this.Controls.Add(this.btnViewRevertLog);
            this.Controls.Add(this.btnViewOrganizeLog);
            this.Controls.Add(this.chk_AlwaysBackup);
            this.Controls.Add(this.lblFooterMessage);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnRunInBg);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnSkip);            
            this.Controls.Add(this.btnFooter1);
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "ucWizardFooter";
            this.Size = new Size(588, 54);            
            this.Load += ucWizardFooter_Load;
            
            ((System.ComponentModel.ISupportInitialize)(this.pic_Processing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnViewRevertLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnViewOrganizeLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSkip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFooter1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        /// <summary>
        /// This stays null unless the designer adds non-visual components, and Dispose checks for
        /// that.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These controls are public fields, so other wizard classes can read and change them
        /// directly, outside ShowFooterButton.
        /// </summary>
        public cMultiResButton btnFooter1;
        public cMultiResButton btnSkip;
        public System.Windows.Forms.Button btnNext;
        public System.Windows.Forms.Button btnBack;
        public System.Windows.Forms.Button btnRunInBg;
        public System.Windows.Forms.Label lblFooterMessage;
        public System.Windows.Forms.CheckBox chk_AlwaysBackup;
        /// <summary>
        /// The spinner is shown only by DisplayPleaseWaitMsg and hidden again on the import view.
        /// </summary>
        private System.Windows.Forms.PictureBox pic_Processing;
        public cMultiResButton btnViewOrganizeLog;
        public cMultiResButton btnViewRevertLog;
    }
}
