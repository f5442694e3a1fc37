/*
 * Borderless sign-in dialog: the constructor builds the controls, masks the second field and wires
 * the button. A click sends the first two fields plus the machine name to the shared server's
 * UserLogin. SUCCESS closes the form with OK; any other code is shown by its enum name and the
 * form stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuareRel.RightBackupClient;
using PhotoOrganizer.UserControls;
using PhotoOrganizer.UserControls.Wizard;

namespace PhotoOrganizer.Forms
{
    using eErrorCodes = QuareRel.RightBackupClient.cEnums.eErrorCodes;

    public class frmRBLogin : Form
    {
        private IContainer components;
        private ucWizardBorder wizardBorder;
        private PictureBox pictureBoxSide;
        private Button btnLogin;
        private Panel pnlFields;
        private ucRBLoginCustomTextBox ucField4;
        private ucRBLoginCustomTextBox ucField3;
        private ucRBLoginCustomTextBox ucField2;
        private ucRBLoginCustomTextBox ucField1;
        private Label lblTabActive;
        private Label lblTabInactive;

        public frmRBLogin()
        {
            InitializeComponent();
            // Hides the typed characters of the second field, the one sent as the password.
            ucField2.txtValue.UseSystemPasswordChar = true;
            btnLogin.Click += btnLogin_Click;
        }

        /// <summary>
        /// Signs in through cServer.UserLogin with the email (first field) and password (second field); the
        /// login sends no user name. On success the form closes with OK, else the service's answer is shown.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The request also carries Environment.MachineName, the local computer's name, next to
            // the two typed values.
            eErrorCodes eRetVal = QuareRel.Engine.Settings.cGlobalSettings.oServer.UserLogin(new cUserDetail { eml = ucField1.txtValue.Text, pwd = ucField2.txtValue.Text, mcn = Environment.MachineName });
            if (eRetVal == eErrorCodes.SUCCESS)
            {
                // Setting DialogResult first lets a ShowDialog caller read OK once Close returns.
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBoxEx.Show(this, eRetVal.ToString(), cGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // InitializeComponent never assigns components, so this branch runs only if other
                // code sets it.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            wizardBorder = new ucWizardBorder();
            pictureBoxSide = new PictureBox();
            btnLogin = new Button();
            pnlFields = new Panel();
            ucField4 = new ucRBLoginCustomTextBox();
            ucField3 = new ucRBLoginCustomTextBox();
            ucField2 = new ucRBLoginCustomTextBox();
            ucField1 = new ucRBLoginCustomTextBox();
            lblTabActive = new Label();
            lblTabInactive = new Label();
            ((ISupportInitialize)pictureBoxSide).BeginInit();
            pnlFields.SuspendLayout();
            SuspendLayout();
            wizardBorder.BackColor = Color.White;
            wizardBorder.Dock = DockStyle.Fill;
            wizardBorder.Location = new Point(0, 0);
            wizardBorder.Name = "";
            wizardBorder.Size = new Size(729, 517);
            wizardBorder.TabIndex = 0;
            pictureBoxSide.Location = new Point(1, 1);
            pictureBoxSide.Name = "";
            pictureBoxSide.Size = new Size(273, 515);
            pictureBoxSide.TabIndex = 1;
            pictureBoxSide.TabStop = false;
            btnLogin.BackColor = Color.FromArgb(33, 105, 201);
            btnLogin.FlatAppearance.BorderSize = 0;
            btnLogin.FlatStyle = FlatStyle.Flat;
            btnLogin.Font = new Font("", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnLogin.ForeColor = Color.White;
            btnLogin.Location = new Point(407, 433);
            btnLogin.Name = "";
            btnLogin.Size = new Size(207, 42);
            btnLogin.TabIndex = 2;
            btnLogin.Text = "";
            btnLogin.UseVisualStyleBackColor = false;
            pnlFields.Controls.Add(ucField4);
            pnlFields.Controls.Add(ucField3);
            pnlFields.Controls.Add(ucField2);
            pnlFields.Controls.Add(ucField1);
            pnlFields.Location = new Point(313, 146);
            pnlFields.Name = "";
            pnlFields.Size = new Size(366, 271);
            pnlFields.TabIndex = 7;
            ucField4.BackColor = Color.White;
            ucField4.Location = new Point(1, 201);
            ucField4.Name = "";
            ucField4.Size = new Size(364, 60);
            ucField4.TabIndex = 10;
            ucField3.BackColor = Color.White;
            ucField3.Location = new Point(1, 135);
            ucField3.Name = "";
            ucField3.Size = new Size(364, 60);
            ucField3.TabIndex = 9;
            ucField2.BackColor = Color.White;
            ucField2.Location = new Point(1, 70);
            ucField2.Name = "";
            ucField2.Size = new Size(364, 60);
            ucField2.TabIndex = 8;
            ucField1.BackColor = Color.White;
            ucField1.Location = new Point(1, 5);
            ucField1.Name = "";
            ucField1.Size = new Size(364, 60);
            ucField1.TabIndex = 7;
            lblTabActive.AutoSize = true;
            lblTabActive.Font = new Font("", 17f, FontStyle.Regular, GraphicsUnit.Pixel);
            lblTabActive.ForeColor = Color.FromArgb(35, 105, 201);
            lblTabActive.Location = new Point(412, 54);
            lblTabActive.Name = "";
            lblTabActive.Size = new Size(83, 23);
            lblTabActive.TabIndex = 8;
            lblTabActive.Text = "";
            lblTabInactive.AutoSize = true;
            lblTabInactive.Font = new Font("", 17f, FontStyle.Regular, GraphicsUnit.Pixel);
            lblTabInactive.ForeColor = Color.Silver;
            lblTabInactive.Location = new Point(511, 54);
            lblTabInactive.Name = "";
            lblTabInactive.Size = new Size(61, 23);
            lblTabInactive.TabIndex = 9;
            lblTabInactive.Text = "";
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(729, 517);
            Controls.Add(lblTabInactive);
            Controls.Add(lblTabActive);
            Controls.Add(pnlFields);
            Controls.Add(btnLogin);
            Controls.Add(pictureBoxSide);
            Controls.Add(wizardBorder);
            FormBorderStyle = FormBorderStyle.None;
            Name = "";
            ShowInTaskbar = false;
            Text = "";
            ((ISupportInitialize)pictureBoxSide).EndInit();
            pnlFields.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
