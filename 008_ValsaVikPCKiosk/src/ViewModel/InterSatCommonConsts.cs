/*
 * Declares the screens the kiosk can show and the DPI kinds, fixed at values 0 to 2.
 */
namespace ValsaVik.PCKiosk.ViewModel
{
    public enum ScreenType
    {
        None, SplashScreen, Loading, WaitingOnService, Login, Home, SharingScreen, Exit
    }

    public enum DpiType
    {
        Effective = 0,
        Angular = 1,
        Raw = 2,
    }
}
