using System.Windows.Forms;

namespace PhotoOrganizer
{
    /// <summary>
    /// Base of the program's dialogues (frmCustomMessageBox and the nag messages): a form that also
    /// holds the discount offer these dialogues show.
    /// </summary>
    public class cNagDialogue : Form
    {
        /// <summary>The discount offer the nag dialogues currently show; none until an offer is set.</summary>
        public static eDiscountOffers oCurrentDiscountOffer = eDiscountOffers.None;

        /// <summary>
        /// Gives the discount offer the nag dialogue currently shows, for a purchase started without
        /// one of its own.
        /// </summary>
        public static eDiscountOffers SetDiscountPercent()
        {
            return oCurrentDiscountOffer;
        }
    }
}
