/*
 * Holds one feed entry: version, expiration date, download URL, change text and pre-release flag.
 */
using System;

namespace ValsaVik.Common.AutoUpdater
{
   public class Update
    {
        public Version Version { get; set; }
        public DateTime Expiration { get; set; }
        public string URL { get; set; }
        public string Description { get; set; }
        public bool PreRelease { get; set; }
    }
}
