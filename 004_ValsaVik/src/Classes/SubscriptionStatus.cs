namespace ValsaVik.Classes
{
    /// <summary>
    /// Trial is the state without a known subscription; PerEvent pays with credits; Active has a
    /// running subscription.
    /// </summary>
    public enum SubscriptionStatus
    {
        Trial,
        PerEvent,
        Active
    }
}
