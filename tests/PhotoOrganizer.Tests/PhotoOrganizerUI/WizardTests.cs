using System;
using System.Reflection;
using System.Windows.Forms;
using PhotoOrganizer;
using PhotoOrganizer.UserControls.Wizard;
using Xunit;

namespace PhotoOrganizer.Tests.PhotoOrganizerUI
{
    /// <summary>
    /// The organize wizard: it opens on its first page (where the photos come from), and the
    /// custom folder dialog turns the parts the user gives into the folder path.
    /// </summary>
    public class WizardTests
    {
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        [Fact]
        public void Wizard_opens_on_the_page_where_photos_come_from()
        {
            using (frmWizard wizard = new frmWizard())
            {
                wizard.Show();
                Application.DoEvents();

                Assert.Same(wizard, AppForms.oWizard);
                Assert.Equal(cClientEnum.eWizardView.eViewImportPhotos, cGlobal.CurrentWizardView);
                Assert.True(wizard.ucWizBorder.pnl_main.Controls.Contains(wizard.oWizardHome));
                Assert.False(string.IsNullOrEmpty(wizard.ucWizProgress.lblSelectLocation.Text));
                wizard.Close();
            }
        }

        [Fact]
        public void Custom_folder_parts_become_the_folder_path()
        {
            using (frmWizard wizard = new frmWizard())
            {
                wizard.Show();
                Application.DoEvents();
                using (frmWizardCustomFolder dialog = new frmWizardCustomFolder())
                {
                    wizard.oWizCustomFolder = dialog;
                    dialog.Show();
                    Application.DoEvents();

                    // A token part and a text part: the year the photo was taken, then "Trips".
                    Field<ComboBox>(dialog, "cb1_customFolder1").Text = "<<DateTakenYear:1>>";
                    Field<ComboBox>(dialog, "cb2_customFolder1").Text = " Trips ";

                    Assert.Equal(-1, wizard.localOrganizeSettings.CustomFolder1.Option1.OptionNumber);
                    Assert.Equal("<<DateTakenYear:1>>", wizard.localOrganizeSettings.CustomFolder1.Option1.Customtext);
                    Assert.Equal(DateTime.Now.ToString("yyyy") + "Trips", Field<Label>(dialog, "lblCustom1").Text);
                    dialog.Close();
                }
                wizard.Close();
            }
        }
    }
}
