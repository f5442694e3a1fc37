using ResourceStringResolver = Codec.ResourceStringResolver;

namespace PhotoOrganizer
{
    partial class frmWizardCustomFile
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWizardCustomFile));
            this.cb4_customFile1 = new System.Windows.Forms.ComboBox();
            this.lblCustomFile2 = new System.Windows.Forms.Label();
            this.lblFileNameInfo3 = new System.Windows.Forms.Label();
            this.lblExample3 = new System.Windows.Forms.Label();
            this.lblFileNameInfo2 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.lblCustomFile3 = new System.Windows.Forms.Label();
            this.btnClear_File3 = new System.Windows.Forms.Button();
            this.cb4_customFile3 = new System.Windows.Forms.ComboBox();
            this.cb2_customFile3 = new System.Windows.Forms.ComboBox();
            this.cb6_customFile3 = new System.Windows.Forms.ComboBox();
            this.cb5_customFile3 = new System.Windows.Forms.ComboBox();
            this.cb3_customFile3 = new System.Windows.Forms.ComboBox();
            this.cb1_customFile3 = new System.Windows.Forms.ComboBox();
            this.btnClear_File2 = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblExample2 = new System.Windows.Forms.Label();
            this.lblCustomFile1 = new System.Windows.Forms.Label();
            this.lblExample = new System.Windows.Forms.Label();
            this.btnClear_File1 = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.cb4_customFile2 = new System.Windows.Forms.ComboBox();
            this.cb2_customFile2 = new System.Windows.Forms.ComboBox();
            this.cb6_customFile2 = new System.Windows.Forms.ComboBox();
            this.cb5_customFile2 = new System.Windows.Forms.ComboBox();
            this.cb3_customFile2 = new System.Windows.Forms.ComboBox();
            this.cb1_customFile2 = new System.Windows.Forms.ComboBox();
            this.lblFileNameInfo = new System.Windows.Forms.Label();
            this.cb2_customFile1 = new System.Windows.Forms.ComboBox();
            this.tabCtrl_file = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.cb6_customFile1 = new System.Windows.Forms.ComboBox();
            this.cb5_customFile1 = new System.Windows.Forms.ComboBox();
            this.cb3_customFile1 = new System.Windows.Forms.ComboBox();
            this.cb1_customFile1 = new System.Windows.Forms.ComboBox();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.lblError = new System.Windows.Forms.Label();
            this.tabPage3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabCtrl_file.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cb4_customFile1
            // 
            this.cb4_customFile1.FormattingEnabled = true;
            this.cb4_customFile1.Location = new System.Drawing.Point(49, 218);
            this.cb4_customFile1.MaxLength = 40;
            this.cb4_customFile1.Name = ResourceStringResolver.Resolve(808914140 ^ 808962518);
            this.cb4_customFile1.Size = new System.Drawing.Size(265, 21);
            this.cb4_customFile1.TabIndex = 3;
            this.cb4_customFile1.TextChanged += new System.EventHandler(this.cb4_customFile1_textchanged);
            this.cb4_customFile1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // lblCustomFile2
            // 
            this.lblCustomFile2.AutoEllipsis = true;
            this.lblCustomFile2.Location = new System.Drawing.Point(29, 80);
            this.lblCustomFile2.Name = ResourceStringResolver.Resolve(-13594811 << 2 ^ -54331336);
            this.lblCustomFile2.Size = new System.Drawing.Size(302, 23);
            this.lblCustomFile2.TabIndex = 18;
            // 
            // lblFileNameInfo3
            // 
            this.lblFileNameInfo3.Location = new System.Drawing.Point(20, 19);
            this.lblFileNameInfo3.Name = ResourceStringResolver.Resolve(-1047948310 ^ -1047963994);
            this.lblFileNameInfo3.Size = new System.Drawing.Size(306, 32);
            this.lblFileNameInfo3.TabIndex = 16;
            this.lblFileNameInfo3.Text = ResourceStringResolver.Resolve(-1891605427 ^ -1468979519 ^ 657557500);
            // 
            // lblExample3
            // 
            this.lblExample3.AutoSize = true;
            this.lblExample3.Location = new System.Drawing.Point(23, 58);
            this.lblExample3.Name = ResourceStringResolver.Resolve(1437805067 >> 6 ^ 22415684);
            this.lblExample3.Size = new System.Drawing.Size(49, 13);
            this.lblExample3.TabIndex = 17;
            this.lblExample3.Text = ResourceStringResolver.Resolve(-549559951 ^ -549542771);
            // 
            // lblFileNameInfo2
            // 
            this.lblFileNameInfo2.Location = new System.Drawing.Point(20, 19);
            this.lblFileNameInfo2.Name = ResourceStringResolver.Resolve(-419593478 ^ -419609356);
            this.lblFileNameInfo2.Size = new System.Drawing.Size(306, 32);
            this.lblFileNameInfo2.TabIndex = 16;
            this.lblFileNameInfo2.Text = ResourceStringResolver.Resolve(unchecked(-339050399 - 2130907387) ^ 1825024534);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.lblCustomFile3);
            this.tabPage3.Controls.Add(this.lblExample3);
            this.tabPage3.Controls.Add(this.lblFileNameInfo3);
            this.tabPage3.Controls.Add(this.btnClear_File3);
            this.tabPage3.Controls.Add(this.cb4_customFile3);
            this.tabPage3.Controls.Add(this.cb2_customFile3);
            this.tabPage3.Controls.Add(this.cb6_customFile3);
            this.tabPage3.Controls.Add(this.cb5_customFile3);
            this.tabPage3.Controls.Add(this.cb3_customFile3);
            this.tabPage3.Controls.Add(this.cb1_customFile3);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = ResourceStringResolver.Resolve(-1072213457 ^ -1072196579);
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(358, 349);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = ResourceStringResolver.Resolve(1998360640 ^ 1998345734);
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // lblCustomFile3
            // 
            this.lblCustomFile3.AutoEllipsis = true;
            this.lblCustomFile3.Location = new System.Drawing.Point(29, 80);
            this.lblCustomFile3.Name = ResourceStringResolver.Resolve(533291657 ^ 533308653);
            this.lblCustomFile3.Size = new System.Drawing.Size(302, 23);
            this.lblCustomFile3.TabIndex = 18;
            // 
            // btnClear_File3
            // 
            this.btnClear_File3.Location = new System.Drawing.Point(240, 316);
            this.btnClear_File3.Name = ResourceStringResolver.Resolve(-579142269 << 3 ^ -338220388);
            this.btnClear_File3.Size = new System.Drawing.Size(75, 23);
            this.btnClear_File3.TabIndex = 6;
            this.btnClear_File3.Text = ResourceStringResolver.Resolve(~-1840171934 ^ 1840123193);
            this.btnClear_File3.UseVisualStyleBackColor = true;
            this.btnClear_File3.Click += new System.EventHandler(this.btnPresetFileName3_Click);
            // 
            // cb4_customFile3
            // 
            this.cb4_customFile3.FormattingEnabled = true;
            this.cb4_customFile3.Location = new System.Drawing.Point(49, 218);
            this.cb4_customFile3.MaxLength = 40;
            this.cb4_customFile3.Name = ResourceStringResolver.Resolve(160397467 - -1151024012 ^ 1311404693);
            this.cb4_customFile3.Size = new System.Drawing.Size(265, 21);
            this.cb4_customFile3.TabIndex = 3;
            this.cb4_customFile3.TextChanged += new System.EventHandler(this.cb4_customFile3_textchanged);
            this.cb4_customFile3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // cb2_customFile3
            // 
            this.cb2_customFile3.FormattingEnabled = true;
            this.cb2_customFile3.Location = new System.Drawing.Point(49, 148);
            this.cb2_customFile3.MaxLength = 40;
            this.cb2_customFile3.Name = ResourceStringResolver.Resolve(-419593478 ^ -419609554);
            this.cb2_customFile3.Size = new System.Drawing.Size(265, 21);
            this.cb2_customFile3.TabIndex = 1;
            this.cb2_customFile3.TextChanged += new System.EventHandler(this.cb2_customFile3_textchanged);
            this.cb2_customFile3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // cb6_customFile3
            // 
            this.cb6_customFile3.FormattingEnabled = true;
            this.cb6_customFile3.Location = new System.Drawing.Point(49, 282);
            this.cb6_customFile3.MaxLength = 40;
            this.cb6_customFile3.Name = ResourceStringResolver.Resolve(-254765498 ^ -254783312);
            this.cb6_customFile3.Size = new System.Drawing.Size(265, 21);
            this.cb6_customFile3.TabIndex = 5;
            this.cb6_customFile3.TextChanged += new System.EventHandler(this.cb6_customFile3_textchanged);
            this.cb6_customFile3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // cb5_customFile3
            // 
            this.cb5_customFile3.FormattingEnabled = true;
            this.cb5_customFile3.Location = new System.Drawing.Point(49, 249);
            this.cb5_customFile3.MaxLength = 40;
            this.cb5_customFile3.Name = ResourceStringResolver.Resolve(-1257063578 ^ -1257079682);
            this.cb5_customFile3.Size = new System.Drawing.Size(265, 21);
            this.cb5_customFile3.TabIndex = 4;
            this.cb5_customFile3.TextChanged += new System.EventHandler(this.cb5_customFile3_textchanged);
            this.cb5_customFile3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // cb3_customFile3
            // 
            this.cb3_customFile3.FormattingEnabled = true;
            this.cb3_customFile3.Location = new System.Drawing.Point(49, 184);
            this.cb3_customFile3.MaxLength = 40;
            this.cb3_customFile3.Name = ResourceStringResolver.Resolve(1388418382 << 1 ^ -1518080602);
            this.cb3_customFile3.Size = new System.Drawing.Size(265, 21);
            this.cb3_customFile3.TabIndex = 2;
            this.cb3_customFile3.TextChanged += new System.EventHandler(this.cb3_customFile3_textchanged);
            this.cb3_customFile3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // cb1_customFile3
            // 
            this.cb1_customFile3.FormattingEnabled = true;
            this.cb1_customFile3.Location = new System.Drawing.Point(49, 108);
            this.cb1_customFile3.MaxLength = 40;
            this.cb1_customFile3.Name = ResourceStringResolver.Resolve(1592888900 ^ 1592871192);
            this.cb1_customFile3.Size = new System.Drawing.Size(265, 21);
            this.cb1_customFile3.TabIndex = 0;
            this.cb1_customFile3.TextChanged += new System.EventHandler(this.cb1_customFile3_textchanged);
            this.cb1_customFile3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // btnClear_File2
            // 
            this.btnClear_File2.Location = new System.Drawing.Point(240, 316);
            this.btnClear_File2.Name = ResourceStringResolver.Resolve(-780905049 ^ -780889383);
            this.btnClear_File2.Size = new System.Drawing.Size(75, 23);
            this.btnClear_File2.TabIndex = 6;
            this.btnClear_File2.Text = ResourceStringResolver.Resolve(-1404029845 ^ -1403981105);
            this.btnClear_File2.UseVisualStyleBackColor = true;
            this.btnClear_File2.Click += new System.EventHandler(this.btnPresetFileName2_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(317, 420);
            this.btnOk.Name = ResourceStringResolver.Resolve(-1068317589 ^ -1068366859);
            this.btnOk.Size = new System.Drawing.Size(67, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = ResourceStringResolver.Resolve(-1257782943 ^ -1257830707);
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.ok);
            // 
            // lblExample2
            // 
            this.lblExample2.AutoSize = true;
            this.lblExample2.Location = new System.Drawing.Point(23, 58);
            this.lblExample2.Name = ResourceStringResolver.Resolve(160668280 >> 5 ^ 4985423);
            this.lblExample2.Size = new System.Drawing.Size(49, 13);
            this.lblExample2.TabIndex = 17;
            this.lblExample2.Text = ResourceStringResolver.Resolve(-1891605427 ^ -1468979519 ^ 657557360);
            // 
            // lblCustomFile1
            // 
            this.lblCustomFile1.AutoEllipsis = true;
            this.lblCustomFile1.Location = new System.Drawing.Point(29, 80);
            this.lblCustomFile1.Name = ResourceStringResolver.Resolve(-1956003399 << 5 ^ 1832448148);
            this.lblCustomFile1.Size = new System.Drawing.Size(302, 23);
            this.lblCustomFile1.TabIndex = 9;
            // 
            // lblExample
            // 
            this.lblExample.AutoSize = true;
            this.lblExample.Location = new System.Drawing.Point(23, 58);
            this.lblExample.Name = ResourceStringResolver.Resolve(1192910219 + 517613405 ^ 1710506812);
            this.lblExample.Size = new System.Drawing.Size(49, 13);
            this.lblExample.TabIndex = 8;
            this.lblExample.Text = ResourceStringResolver.Resolve(1542269827 ^ 1542319743);
            // 
            // btnClear_File1
            // 
            this.btnClear_File1.Location = new System.Drawing.Point(240, 316);
            this.btnClear_File1.Name = ResourceStringResolver.Resolve(766448285 ^ 766498161);
            this.btnClear_File1.Size = new System.Drawing.Size(75, 23);
            this.btnClear_File1.TabIndex = 6;
            this.btnClear_File1.Text = ResourceStringResolver.Resolve(-1635286515 >> 2 ^ -408869337);
            this.btnClear_File1.UseVisualStyleBackColor = true;
            this.btnClear_File1.Click += new System.EventHandler(this.btnPresetFileName1_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.lblCustomFile2);
            this.tabPage2.Controls.Add(this.lblExample2);
            this.tabPage2.Controls.Add(this.lblFileNameInfo2);
            this.tabPage2.Controls.Add(this.btnClear_File2);
            this.tabPage2.Controls.Add(this.cb4_customFile2);
            this.tabPage2.Controls.Add(this.cb2_customFile2);
            this.tabPage2.Controls.Add(this.cb6_customFile2);
            this.tabPage2.Controls.Add(this.cb5_customFile2);
            this.tabPage2.Controls.Add(this.cb3_customFile2);
            this.tabPage2.Controls.Add(this.cb1_customFile2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = ResourceStringResolver.Resolve(-314530164 ^ -314544512);
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(358, 349);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = ResourceStringResolver.Resolve(-1404029845 ^ -1403978677);
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // cb4_customFile2
            // 
            this.cb4_customFile2.FormattingEnabled = true;
            this.cb4_customFile2.Location = new System.Drawing.Point(49, 218);
            this.cb4_customFile2.MaxLength = 40;
            this.cb4_customFile2.Name = ResourceStringResolver.Resolve(2115096842 << 5 ^ -1036326530);
            this.cb4_customFile2.Size = new System.Drawing.Size(265, 21);
            this.cb4_customFile2.TabIndex = 3;
            this.cb4_customFile2.TextChanged += new System.EventHandler(this.cb4_customFile2_textchanged);
            this.cb4_customFile2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // cb2_customFile2
            // 
            this.cb2_customFile2.FormattingEnabled = true;
            this.cb2_customFile2.Location = new System.Drawing.Point(49, 148);
            this.cb2_customFile2.MaxLength = 40;
            this.cb2_customFile2.Name = ResourceStringResolver.Resolve(51006710 ^ 51020950);
            this.cb2_customFile2.Size = new System.Drawing.Size(265, 21);
            this.cb2_customFile2.TabIndex = 1;
            this.cb2_customFile2.TextChanged += new System.EventHandler(this.cb2_customFile2_textchanged);
            this.cb2_customFile2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // cb6_customFile2
            // 
            this.cb6_customFile2.FormattingEnabled = true;
            this.cb6_customFile2.Location = new System.Drawing.Point(49, 282);
            this.cb6_customFile2.MaxLength = 40;
            this.cb6_customFile2.Name = ResourceStringResolver.Resolve(832948807 - 275483617 ^ 557512420);
            this.cb6_customFile2.Size = new System.Drawing.Size(265, 21);
            this.cb6_customFile2.TabIndex = 5;
            this.cb6_customFile2.TextChanged += new System.EventHandler(this.cb6_customFile2_textchanged);
            this.cb6_customFile2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // cb5_customFile2
            // 
            this.cb5_customFile2.FormattingEnabled = true;
            this.cb5_customFile2.Location = new System.Drawing.Point(49, 249);
            this.cb5_customFile2.MaxLength = 40;
            this.cb5_customFile2.Name = ResourceStringResolver.Resolve(-964267992 ^ -964249460);
            this.cb5_customFile2.Size = new System.Drawing.Size(265, 21);
            this.cb5_customFile2.TabIndex = 4;
            this.cb5_customFile2.TextChanged += new System.EventHandler(this.cb5_customFile2_textchanged);
            this.cb5_customFile2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // cb3_customFile2
            // 
            this.cb3_customFile2.FormattingEnabled = true;
            this.cb3_customFile2.Location = new System.Drawing.Point(49, 184);
            this.cb3_customFile2.MaxLength = 40;
            this.cb3_customFile2.Name = ResourceStringResolver.Resolve(1482622887 + -1098995699 ^ 383608690);
            this.cb3_customFile2.Size = new System.Drawing.Size(265, 21);
            this.cb3_customFile2.TabIndex = 2;
            this.cb3_customFile2.TextChanged += new System.EventHandler(this.cb3_customFile2_textchanged);
            this.cb3_customFile2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // cb1_customFile2
            // 
            this.cb1_customFile2.FormattingEnabled = true;
            this.cb1_customFile2.Location = new System.Drawing.Point(49, 108);
            this.cb1_customFile2.MaxLength = 40;
            this.cb1_customFile2.Name = ResourceStringResolver.Resolve(-1285428251 >> 4 ^ -80292266);
            this.cb1_customFile2.Size = new System.Drawing.Size(265, 21);
            this.cb1_customFile2.TabIndex = 0;
            this.cb1_customFile2.TextChanged += new System.EventHandler(this.cb1_customFile2_textchanged);
            this.cb1_customFile2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // lblFileNameInfo
            // 
            this.lblFileNameInfo.Location = new System.Drawing.Point(20, 19);
            this.lblFileNameInfo.Name = ResourceStringResolver.Resolve(-2003215304 >> 4 ^ -125215543);
            this.lblFileNameInfo.Size = new System.Drawing.Size(306, 32);
            this.lblFileNameInfo.TabIndex = 7;
            this.lblFileNameInfo.Text = ResourceStringResolver.Resolve(-1307256995 ^ -1307307475);
            // 
            // cb2_customFile1
            // 
            this.cb2_customFile1.FormattingEnabled = true;
            this.cb2_customFile1.Location = new System.Drawing.Point(49, 148);
            this.cb2_customFile1.MaxLength = 40;
            this.cb2_customFile1.Name = ResourceStringResolver.Resolve(-1240387217 - 346336280 ^ -1586738053);
            this.cb2_customFile1.Size = new System.Drawing.Size(265, 21);
            this.cb2_customFile1.TabIndex = 1;
            this.cb2_customFile1.TextChanged += new System.EventHandler(this.cb2_customFile1_textchanged);
            this.cb2_customFile1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // tabCtrl_file
            // 
            this.tabCtrl_file.Controls.Add(this.tabPage1);
            this.tabCtrl_file.Controls.Add(this.tabPage2);
            this.tabCtrl_file.Controls.Add(this.tabPage3);
            this.tabCtrl_file.Location = new System.Drawing.Point(20, 36);
            this.tabCtrl_file.Name = ResourceStringResolver.Resolve(~-344389768 ^ 344338889);
            this.tabCtrl_file.SelectedIndex = 0;
            this.tabCtrl_file.Size = new System.Drawing.Size(366, 375);
            this.tabCtrl_file.TabIndex = 8;
            this.tabCtrl_file.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabCtrl_file_Deselecting);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.lblCustomFile1);
            this.tabPage1.Controls.Add(this.lblExample);
            this.tabPage1.Controls.Add(this.lblFileNameInfo);
            this.tabPage1.Controls.Add(this.btnClear_File1);
            this.tabPage1.Controls.Add(this.cb4_customFile1);
            this.tabPage1.Controls.Add(this.cb2_customFile1);
            this.tabPage1.Controls.Add(this.cb6_customFile1);
            this.tabPage1.Controls.Add(this.cb5_customFile1);
            this.tabPage1.Controls.Add(this.cb3_customFile1);
            this.tabPage1.Controls.Add(this.cb1_customFile1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = ResourceStringResolver.Resolve(-1899440198 ^ -1899487536);
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(358, 349);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = ResourceStringResolver.Resolve(409673246 ^ 409720672);
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // cb6_customFile1
            // 
            this.cb6_customFile1.FormattingEnabled = true;
            this.cb6_customFile1.Location = new System.Drawing.Point(49, 282);
            this.cb6_customFile1.MaxLength = 40;
            this.cb6_customFile1.Name = ResourceStringResolver.Resolve(-701882733 ^ -2112304736 ^ 1412570799);
            this.cb6_customFile1.Size = new System.Drawing.Size(265, 21);
            this.cb6_customFile1.TabIndex = 5;
            this.cb6_customFile1.TextChanged += new System.EventHandler(this.cb6_customFile1_textchanged);
            this.cb6_customFile1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // cb5_customFile1
            // 
            this.cb5_customFile1.FormattingEnabled = true;
            this.cb5_customFile1.Location = new System.Drawing.Point(49, 249);
            this.cb5_customFile1.MaxLength = 40;
            this.cb5_customFile1.Name = ResourceStringResolver.Resolve(533291657 ^ 533310263);
            this.cb5_customFile1.Size = new System.Drawing.Size(265, 21);
            this.cb5_customFile1.TabIndex = 4;
            this.cb5_customFile1.TextChanged += new System.EventHandler(this.cb5_customFile1_textchanged);
            this.cb5_customFile1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // cb3_customFile1
            // 
            this.cb3_customFile1.FormattingEnabled = true;
            this.cb3_customFile1.Location = new System.Drawing.Point(49, 184);
            this.cb3_customFile1.MaxLength = 40;
            this.cb3_customFile1.Name = ResourceStringResolver.Resolve(unchecked(-1814484548 - 465440626) ^ 2015089578);
            this.cb3_customFile1.Size = new System.Drawing.Size(265, 21);
            this.cb3_customFile1.TabIndex = 2;
            this.cb3_customFile1.TextChanged += new System.EventHandler(this.cb3_customFile1_textchanged);
            this.cb3_customFile1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // cb1_customFile1
            // 
            this.cb1_customFile1.Location = new System.Drawing.Point(49, 108);
            this.cb1_customFile1.MaxLength = 40;
            this.cb1_customFile1.Name = ResourceStringResolver.Resolve(-803870527 ^ -2064777226 ^ 1425595701);
            this.cb1_customFile1.Size = new System.Drawing.Size(265, 21);
            this.cb1_customFile1.TabIndex = 0;
            this.cb1_customFile1.TextChanged += new System.EventHandler(this.cb1_customFile1_textchanged);
            this.cb1_customFile1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxFile_KeyPress);
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(220, 420);
            this.btn_cancel.Name = ResourceStringResolver.Resolve(~-344389768 ^ 344346719);
            this.btn_cancel.Size = new System.Drawing.Size(78, 23);
            this.btn_cancel.TabIndex = 7;
            this.btn_cancel.Text = ResourceStringResolver.Resolve(234994766 - -76742482 ^ 311694160);
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.cancel_button_Click);
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.Font = new System.Drawing.Font(ResourceStringResolver.Resolve(-1072213457 ^ -1072233223), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblError.Location = new System.Drawing.Point(2, 425);
            this.lblError.Name = ResourceStringResolver.Resolve(~1821360175 ^ -1821313548);
            this.lblError.Size = new System.Drawing.Size(209, 13);
            this.lblError.TabIndex = 11;
            this.lblError.Text = ResourceStringResolver.Resolve(-1306704102 ^ -1306686174);
            this.lblError.Visible = false;
            // 
            // frmWizardCustomFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 479);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabCtrl_file);
            this.Controls.Add(this.btn_cancel);
            this.Font = new System.Drawing.Font(ResourceStringResolver.Resolve(~-1257741136 ^ 1257754009), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStringResolver.Resolve(-776326499 ^ 139395502 ^ -638216313))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceStringResolver.Resolve(-2115637885 - -1238040313 ^ -877648140);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = ResourceStringResolver.Resolve(282863859 ^ 282911297);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWizardCustomFile_FormClosing);
            this.Load += new System.EventHandler(this.frmWizardCustomFile_Load);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabCtrl_file.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.ComboBox cb4_customFile1;
        public System.Windows.Forms.Label lblCustomFile2;
        private System.Windows.Forms.Label lblFileNameInfo3;
        private System.Windows.Forms.Label lblExample3;
        private System.Windows.Forms.Label lblFileNameInfo2;
        public System.Windows.Forms.TabPage tabPage3;
        public System.Windows.Forms.Label lblCustomFile3;
        public System.Windows.Forms.Button btnClear_File3;
        public System.Windows.Forms.ComboBox cb4_customFile3;
        public System.Windows.Forms.ComboBox cb2_customFile3;
        public System.Windows.Forms.ComboBox cb6_customFile3;
        public System.Windows.Forms.ComboBox cb5_customFile3;
        public System.Windows.Forms.ComboBox cb3_customFile3;
        public System.Windows.Forms.ComboBox cb1_customFile3;
        public System.Windows.Forms.Button btnClear_File2;
        public System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblExample2;
        public System.Windows.Forms.Label lblCustomFile1;
        public System.Windows.Forms.Label lblExample;
        public System.Windows.Forms.Button btnClear_File1;
        public System.Windows.Forms.TabPage tabPage2;
        public System.Windows.Forms.ComboBox cb4_customFile2;
        public System.Windows.Forms.ComboBox cb2_customFile2;
        public System.Windows.Forms.ComboBox cb6_customFile2;
        public System.Windows.Forms.ComboBox cb5_customFile2;
        public System.Windows.Forms.ComboBox cb3_customFile2;
        public System.Windows.Forms.ComboBox cb1_customFile2;
        public System.Windows.Forms.Label lblFileNameInfo;
        public System.Windows.Forms.ComboBox cb2_customFile1;
        public System.Windows.Forms.TabControl tabCtrl_file;
        public System.Windows.Forms.TabPage tabPage1;
        public System.Windows.Forms.ComboBox cb6_customFile1;
        public System.Windows.Forms.ComboBox cb5_customFile1;
        public System.Windows.Forms.ComboBox cb3_customFile1;
        public System.Windows.Forms.ComboBox cb1_customFile1;
        public System.Windows.Forms.Button btn_cancel;
        public System.Windows.Forms.Label lblError;
    }
}
