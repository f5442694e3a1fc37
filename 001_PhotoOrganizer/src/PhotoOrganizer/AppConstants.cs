/*
 * Holds fixed web addresses as compile-time constants that other code reads by name without
 * creating an instance.
 */
namespace PhotoOrganizer
{
    public class AppConstants
    {
        /// <summary>
        /// Because these are const, their values are copied into each assembly that uses them, so
        /// changing one means rebuilding those callers.
        /// </summary>
        public const string CompanyURL = "http://www.vendor.example/photo-organizer/";
        public const string HelpURL = "http://www.vendor.example/support";
        public const string BuyNowURL = "http://www.musicapp.example/price.asp";
        public const string RenewNowURL = "http://www.musicapp.example/renewal.aspx";
        public const string ContactURL = "http://musicapp.example/DuplicateMusicCleaner/contact.aspx";
        public const string UpdateURL = "http://musicapp.example/DuplicateMusicCleaner/update.aspx";
    }
}
