/*
 * Holds four settable strings describing an available update, with no validation or logic.
 */
namespace ValsaVik.Common.AutoUpdater
{
    public class AutoUpdateConfig
    {
        public string AvailableVersion { get; set; }

        public string AppFileURL { get; set; }

        public string LatestChanges { get; set; }

        public string ChangeLogURL { get; set; }
    }
}
