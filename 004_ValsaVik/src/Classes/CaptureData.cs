namespace ValsaVik.Classes
{
    /// <summary>
    /// The fields of a captured record. DataCaptureJob writes each as an XML element named after
    /// the member and parses it back by that name.
    /// </summary>
    public enum CaptureData
    {
        FirstName,
        LastName,
        FullName,
        Username,
        Email,
        MobileNumber,
        City,
        State,
        Gender,
        BirthDate,
        FriendCount,
        Opt_in,
        Response_id
    }
}
