/*
 * Groups a config string, per-destination text prices and one MMS price, each price a TextPrice.
 */
using System.Collections.Generic;

namespace ValsaVik.EventCloud
{
    public class GlobalSettings
    {
        public string Config { get; set; }

        public List<TextPrice> TextPrices { get; set; }

        public TextPrice MMSPrice { get; set; }
    }
}
