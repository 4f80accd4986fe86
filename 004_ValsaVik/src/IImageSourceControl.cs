/*
 * Contract for a control that shows image source settings and redraws on request.
 */
namespace ValsaVik
{
    interface IImageSourceControl
    {
        IImageSourceSettings Settings { get; set; }
        void RefreshControl();
        bool Enabled { get; set; }
    }
}
