using System;

namespace ValsaVik.Classes
{
    /// <summary>
    /// The Event Cloud account's subscription as the program uses it: its status, renewal date and
    /// credits.
    /// </summary>
    public class Subscription
    {
        /// <summary>
        /// The state used when no subscription could be read: a trial with no credits.
        /// </summary>
        public static Subscription NoSubscription
        {
            get { return new Subscription(); }
        }

        public Subscription()
            : this(SubscriptionStatus.Trial, null, 0, 0, false)
        {
        }

        public Subscription(SubscriptionStatus status, DateTime? renewDate, int usedCredits, int availableCredits, bool unlimitedEvents)
        {
            Status = status;
            RenewDate = renewDate;
            UsedCredits = usedCredits;
            AvailableCredits = availableCredits;
            UnlimitedEvents = unlimitedEvents;
        }

        public SubscriptionStatus Status { get; private set; }

        /// <summary>
        /// Null when the account has no running subscription.
        /// </summary>
        public DateTime? RenewDate { get; private set; }

        public int UsedCredits { get; private set; }

        public int AvailableCredits { get; private set; }

        public bool UnlimitedEvents { get; private set; }
    }
}
