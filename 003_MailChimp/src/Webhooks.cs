using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using MailChimp.Types;
using MailChimp.Types.Webhooks;

namespace MailChimp.Types.Webhooks
{
  /// <summary>
  /// The "type" of a MailChimp webhook POST. Parsed by name, ignoring case.
  /// </summary>
  public enum WebhookType
  {
    Subscribe,
    Unsubscribe,
    Profile,
    UpEmail,
    Cleaned,
    Campaign
  }

  /// <summary>
  /// One webhook fire: its type, when MailChimp fired it (GMT) and its data fields. A form key
  /// data[email] appears in Data as "email", data[merges][FNAME] as "merges[FNAME]".
  /// </summary>
  [Serializable]
  public class WebhooksEventArgs : EventArgs
  {
    public WebhooksEventArgs(WebhookType type, DateTime firedAt, IDictionary<string, string> data)
    {
      Type = type;
      FiredAt = firedAt;
      Data = data;
    }

    public WebhookType Type { get; private set; }
    public DateTime FiredAt { get; private set; }
    public IDictionary<string, string> Data { get; private set; }
  }
}

namespace MailChimp
{
  internal static partial class WebhooksHelper
  {
    /// <summary>
    /// Reads the form body (type, fired_at, data[...]) into event data. Null when the type is
    /// missing or unknown, or fired_at is missing or not a date.
    /// </summary>
    internal static Opt<WebhooksEventArgs> parseData(HttpListenerRequest req)
    {
      string body;
      using (var reader = new StreamReader(req.InputStream, req.ContentEncoding ?? System.Text.Encoding.UTF8))
        body = reader.ReadToEnd();
      string typeText = null, firedAtText = null;
      var data = new Dictionary<string, string>();
      foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
      {
        int eq = pair.IndexOf('=');
        string name = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
        string value = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
        if (name == "type")
          typeText = value;
        else if (name == "fired_at")
          firedAtText = value;
        else if (name.StartsWith("data[", StringComparison.Ordinal))
        {
          // "data[merges][FNAME]" -> "merges[FNAME]": drop the "data[" prefix and the first "]".
          string key = name.Substring(5);
          int close = key.IndexOf(']');
          data[close < 0 ? key : key.Remove(close, 1)] = value;
        }
      }
      Opt<WebhookType> type = parseType(typeText);
      DateTime firedAt;
      if (type == null || !DateTime.TryParse(firedAtText, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out firedAt))
        return null;
      return new Opt<WebhooksEventArgs>(new WebhooksEventArgs(type.item, firedAt, data));
    }
  }
}
