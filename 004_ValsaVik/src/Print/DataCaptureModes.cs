namespace ValsaVik.Print
{
    /// <summary>
    /// Whether a kiosk asks for the guest's details before printing: Optional lets the guest skip
    /// the form, Required does not.
    /// </summary>
    public enum DataCaptureModes
    {
        Optional,
        Required
    }
}
