/*
 * Email delivery options, SMTP or Sendgrid, with SMTP as the default.
 */
namespace ValsaVik.SocialNetworking.SharingQueue
{
    public enum EmailServices { SMTP, Sendgrid }
}
