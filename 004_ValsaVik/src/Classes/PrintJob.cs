namespace ValsaVik.Classes
{
    /// <summary>
    /// One photo waiting in PrintHelper's queue, with the printer chosen for it.
    /// </summary>
    public class PrintJob
    {
        public string Path { get; set; }
        public short Copies { get; set; }
        public PrinterSettings Printer { get; set; }
    }
}
