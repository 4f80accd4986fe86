/*
 * Two ways an image can be placed on a print: Fill or Fit.
 */
namespace ValsaVik.SocialNetworking.Print
{
    public enum PrintModes
    {
        Fill,
        Fit
    }
}
