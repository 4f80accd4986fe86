/*
 * Content with a fixed full width and height and a settable offset.
 */
namespace ValsaVik.Common.Controls
{
    public interface IVirtualContent
    {
        double FullWidth { get; }
        double FullHeight { get; }
        double Offset { get; set; }
    }
}
