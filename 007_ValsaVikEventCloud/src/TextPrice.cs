/*
 * Prices a text message per prefix and country in whole cents; Price divides by 100, so 250 cents
 * gives 2.5.
 */
namespace ValsaVik.EventCloud
{
    public class TextPrice
    {
        public string Prefix { get; set; }

        public string Country { get; set; }

        public int PriceCents { get; set; }

        public double Price { get => (PriceCents/100d); }

        /// <summary>
        /// Builds a new price with a's prefix and country and a's cents times b, leaving a
        /// unchanged; 7 cents * 3 gives 21 cents, a Price of 0.21.
        /// </summary>
        public static TextPrice operator *(TextPrice a, int b)
        {
            return new TextPrice() { Prefix = a.Prefix, Country = a.Country, PriceCents = a.PriceCents * b };
        }
    }
}
