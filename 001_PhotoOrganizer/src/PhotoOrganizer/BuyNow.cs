/*
 * Groups four settable strings in a holder class nested inside a partial class, with no logic
 * connecting them.
 */
namespace PhotoOrganizer
{
    internal partial class BuyNow
    {
        /// <summary>
        /// Each property reads and writes its backing field directly, with no checks. Values start
        /// as null, and any string, including null or empty, is accepted.
        /// </summary>
        public class ServerPaths
        {
            private string productCode;
            private string registerPage;
            private string requestPage;
            private string orderPage;

            public string ProductCode
            {
                get { return this.productCode; }
                set { this.productCode = value; }
            }

            public string RegisterPage
            {
                get { return this.registerPage; }
                set { this.registerPage = value; }
            }

            public string RequestPage
            {
                get { return this.requestPage; }
                set { this.requestPage = value; }
            }

            public string OrderPage
            {
                get { return this.orderPage; }
                set { this.orderPage = value; }
            }
        }
    }
}
