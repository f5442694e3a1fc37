namespace PhotoOrganizer
{
    public partial class cNagDialogue
    {
        /// <summary>
        /// The discount offer the dialogue currently shows; none is running, so the purchase goes
        /// at the full price.
        /// </summary>
        public static eDiscountOffers SetDiscountPercent()
        {
            return eDiscountOffers.None;
        }
    }
}
