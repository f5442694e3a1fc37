using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Manina.Windows.Forms;
using PhotoOrganizerCore;
using QuareRel.Engine;
using QuareRel;
using photo.ClassDictionary;
namespace PhotoOrganizer.Forms
{
    public class frmDateWiseGroup:Form
    {
        private System.ComponentModel.IContainer components = null;
        private FlowLayoutPanel flowLayoutPanel1;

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(198, 139);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // frmDateWiseGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(225, 225, 225);
            this.ClientSize = new System.Drawing.Size(198, 139);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmDateWiseGroup";
            this.ShowInTaskbar = false;
            this.Text = "DateTakenFilterForm";
            this.ResumeLayout(false);
        }

        #endregion

        int TotalTabsHeight = 0;

        public frmDateWiseGroup()
        {
            InitializeComponent();
            LoadDateGroups();
            this.Deactivate += new EventHandler(frmDateWiseGroup_Deactivate);

        }

        public void LoadDateGroups()
        {
            try
            {
                TotalTabsHeight = 0;
                new Thread(new ThreadStart(GenerateUIForDateSelection)) { Name = "frmDateWiseGroup.GenerateUIForDateSelection" }.Start();
            }
            catch (Exception ee)
            {
                cGlobalSettings.oLogger.WriteLogException("frmDateWiseGroup.LoadDateGroups", ee);
            }
        }

        public bool bNeedUpdateDateGroup = false;
        private List<Control> _controls;
        void frmDateWiseGroup_Deactivate(object sender, EventArgs e)
        {
            try
            {
                this.Hide();
                Application.DoEvents();
                Thread.Sleep(500);
                AppForms.oOptions.UIThread(() => AppForms.oOptions.BringToFront());
            }
            catch (Exception ee)
            {
                cGlobalSettings.oLogger.WriteLogException("frmDateWiseGroup.frmDateWiseGroup_Deactivate", ee);
            }
        }

        public void addDateGroup(csDatesInMonth monthDates)
        {
            try
            {
                Label lbl = new Label();
                if (monthDates.dateTime == DateTime.MinValue)
                {
                    lbl = new Label()
                    {
                        Text = "",
                        Name = cResourceManager.LoadString("ID_UNKNOWN"),
                        Font = cGlobal.gfntSegoeUI11,
                        Width = this.Width - 2,
                        Height = 5,
                        BackColor = Color.FromArgb(237, 237, 238),
                        Dock = DockStyle.Top,
                        TextAlign = ContentAlignment.MiddleLeft,
                        Margin = new Padding(0)
                    };
                }
                else
                {
                    lbl = new Label()
                    {
                        Text = monthDates.dateTime.ToString("MMM, yyyy"),
                        Name = monthDates.dateTime.ToString("MMM, yyyy"),
                        Font = cGlobal.gfntSegoeUI11,
                        Width = this.Width - 2,
                        Height = 21,
                        BackColor = Color.FromArgb(237, 237, 238),
                        Dock = DockStyle.Top,
                        TextAlign = ContentAlignment.MiddleLeft,
                        Margin = new Padding(0)
                    };
                }

                TotalTabsHeight = TotalTabsHeight + 21;
                _controls.Add(lbl);

                int i = 0;
                foreach (int calendarDay in monthDates.DatesListInMonth)
                {
                    Button btn = new Button();
                    if (monthDates.dateTime == DateTime.MinValue)
                    {
                        btn = new Button()
                        {
                            Text = cResourceManager.LoadString("ID_MORE"),
                            Tag = monthDates,
                            Height = 30,
                            Width = 70,
                            TextAlign = ContentAlignment.TopCenter,
                            Font = cGlobal.gfntSegoeUI11,
                            FlatStyle = FlatStyle.Flat,
                            FlatAppearance = { BorderSize = 0, MouseDownBackColor = Color.Transparent, MouseOverBackColor = Color.LightCyan }
                        };
                    }
                    else
                    {
                        btn = new Button()
                        {
                            Text = calendarDay.ToString(),
                            Tag = monthDates,
                            Height = 30,
                            Width = 30,
                            TextAlign = ContentAlignment.TopCenter,
                            Font = cGlobal.gfntSegoeUI11,
                            FlatStyle = FlatStyle.Flat,
                            FlatAppearance = { BorderSize = 0, MouseDownBackColor = Color.Transparent, MouseOverBackColor = Color.LightCyan }
                        };
                    }
                    btn.Click += new EventHandler(btn_Click);
                    if (i == 0 || (i > 0 && i % 5 == 0))
                        TotalTabsHeight = TotalTabsHeight + 36;

                    _controls.Add(btn);
                    i++;
                }
            }
            catch (Exception ee)
            {
                cGlobalSettings.oLogger.WriteLogException("frmDateWiseGroup.addDateGroup", ee);
            }
        }

        void btn_Click(object sender, EventArgs e)
        {
            ImageListViewItem FirstFilteredImageItem = null;
            try
            {
                DateTime CalendarDateTime;

                Button btn = (Button)sender;
                csDatesInMonth btnManageDates = (csDatesInMonth)btn.Tag;
                if (btnManageDates.dateTime == DateTime.MinValue)
                    CalendarDateTime = new DateTime(btnManageDates.dateTime.Year, btnManageDates.dateTime.Month, 1);
                else
                    CalendarDateTime = new DateTime(btnManageDates.dateTime.Year, btnManageDates.dateTime.Month, Convert.ToInt32(btn.Text));

                if (AppForms.oOptions.oResult.imageListView1.CurrentView == PhotoOrganizerView.Details)
                {
                    FirstFilteredImageItem = cGlobal.ImageItemsList.Where(p => (p.DateTaken.Date == CalendarDateTime.Date)
                            || (p.DateModified.Date == CalendarDateTime.Date)).FirstOrDefault();
                    if (FirstFilteredImageItem != null)
                    {
                        AppForms.oOptions.oResult.imageListView1.ScrollToItem(FirstFilteredImageItem.FileName);
                    }
                    else
                    {
                        KeyValuePair<int, cImageFileInfo> FirstKeyPair = cGlobal.listImageFileInfo
                            .Where(p => (p.Value.exifInfo.CaptureDate.Date == CalendarDateTime.Date) ||
                                (p.Value.fileItem.LastWriteTime.Date == CalendarDateTime.Date)).FirstOrDefault();

                        if (FirstKeyPair.Value != null)
                        {
                            AppForms.oOptions.oResult.imageListView1.ScrollToItem(PathEx.Combine(FirstKeyPair.Value.folderPath,
                                FirstKeyPair.Value.FileName));
                        }
                    }
                }
                else
                {
                    AppForms.oOptions.oOptionsTree.SelectDateTakenNode(CalendarDateTime, 
                        csDateTakenNodeInfo.eDatePartType.Day);
                }
                this.Hide();
                AppForms.oOptions.UIThread(() =>
                    AppForms.oOptions.oResult.imageListView1.Focus());
            }
            catch (Exception ee)
            {
                cGlobalSettings.oLogger.WriteLogException("frmDateWiseGroup.btn_Click", ee);
            }
            finally
            {
                FirstFilteredImageItem = null;
            }
        }

        private void GenerateUIForDateSelection()
        {
            try
            {
                if (_controls == null)
                    _controls = new List<Control>();

                _controls.Clear();
                cGlobal.ListDatetakenNodes.ForEach(p => { addDateGroup(p);});
                
                this.UIThread(() =>
                {
                    flowLayoutPanel1.Controls.Clear();

                    if (_controls != null && _controls.Count > 0)
                    {
                        if (TotalTabsHeight > AppForms.oOptions.oResult.Height)
                        {
                            TotalTabsHeight = AppForms.oOptions.oResult.Height;
                            flowLayoutPanel1.AutoScroll = true;
                        }

                        this.Height = TotalTabsHeight;
                        flowLayoutPanel1.Height = TotalTabsHeight;
                        flowLayoutPanel1.Controls.AddRange(_controls.ToArray());
                    }
                    //Adjust width if there is vertical scrollbar
                    if (flowLayoutPanel1.VerticalScroll.Visible == true)
                        this.Width = flowLayoutPanel1.Width + 19;
                });
                bNeedUpdateDateGroup = false;
            }
            catch (Exception ee)
            {
                cGlobalSettings.oLogger.WriteLogException("frmDateWiseGroup.GenerateUIForDateSelection", ee);
            }
            finally
            {
                _controls = null;
            }
        }
    }
}
