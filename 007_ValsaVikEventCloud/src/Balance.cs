using Newtonsoft.Json;

namespace ValsaVik.EventCloud
{
    /// <summary>
    /// Company payment and text-credit balances as returned by company/balance. The recharge
    /// thresholds are in cents, while Funds is a double and its unit is not stated.
    /// </summary>
    public class Balance
    {
        /// <summary><c>auto_recharge</c> Automatic recharging</summary>
        [JsonProperty("auto_recharge")]
        public bool AutoRecharge { get; set; }

        /// <summary><c>auto_recharge_below_cents</c> Amount in cents below which our card is auto-charged</summary>
        [JsonProperty("auto_recharge_below_cents")]
        public int AutoRechargeBelowCents { get; set; }

        /// <summary><c>auto_recharge_by_cents</c> Amount in cents to autoload.</summary>
        [JsonProperty("auto_recharge_by_cents")]
        public int AutoRechargeByCents { get; set; }

        /// <summary><c>credits</c> Text credits</summary>
        [JsonProperty("credits")]
        public int Credits { get; set; }

        /// <summary><c>funds</c> Payment balance</summary>
        [JsonProperty("funds")]
        public double Funds { get; set; }
    }
}
