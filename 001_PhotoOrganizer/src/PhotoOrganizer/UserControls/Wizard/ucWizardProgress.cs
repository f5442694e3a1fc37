/*
 * Builds the four-step wizard progress strip from the designer layout, then overwrites each step
 * label's designer text and font with a looked-up string and a shared font.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PhotoOrganizer.UserControls.Wizard
{
    public partial class ucWizardProgress : UserControl
    {
        public ucWizardProgress()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the labels it sets are only created there.
            LoadResources();
        }

        private void LoadResources()
        {       
            // Each key's result replaces the label's designer placeholder text.
            lblSelectLocation.Text =QuareRel.Engine.cResourceManager.LoadString("WIZARD_SELECT_LOCATION");
            lblImportPhotos.Text = QuareRel.Engine.cResourceManager.LoadString("WIZARD_IMPORT_PHOTOS");
            lblOrganizeSettings.Text = QuareRel.Engine.cResourceManager.LoadString("WIZARD_ORGANIZER_SETTINGS");
            lblOrganizePhotos.Text = QuareRel.Engine.cResourceManager.LoadString("WIZARD_ORGANIZE_PHOTOS");
            // Replaces the bold font set in the designer for all four labels.
            lblSelectLocation.Font = cGlobal.gfntSegoeUI15SemiBold;
            lblImportPhotos.Font = cGlobal.gfntSegoeUI15SemiBold;
            lblOrganizeSettings.Font = cGlobal.gfntSegoeUI15SemiBold;
            lblOrganizePhotos.Font = cGlobal.gfntSegoeUI15SemiBold;

        }
    }
}
