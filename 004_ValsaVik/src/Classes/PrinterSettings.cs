/*
 * A settings holder for one printer: its name, paper size, print mode and an on/off flag, with no
 * logic of its own.
 */
namespace ValsaVik.Classes
{
    public class PrinterSettings
    {
        #region Public Properties

        public string Printer { get; set; }
        public string PaperSize { get; set; }
        public SocialNetworking.Print.PrintModes Mode { get; set; }
        public bool Enabled {get;set;}
        #endregion
        
    }
}
