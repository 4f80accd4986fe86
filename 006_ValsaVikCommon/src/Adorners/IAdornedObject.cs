/*
 * Position, size, rotation angle and lock flag of an object that the adorner moves, resizes and
 * rotates.
 */
namespace ValsaVik.Common.Adorners
{
    public interface IAdornedObject
    {
        #region Properties

        double Angle
        {
            get;
            set;
        }

        double X
        {
            get;
            set;
        }

        double Y
        {
            get;
            set;
        }

        double Width
        {
            get;
            set;
        }

        double Height
        {
            get;
            set;
        }

        /// <summary>
        /// When true, the adorner's drag handler returns before changing anything.
        /// </summary>
        bool Locked
        {
            get;
        }

        #endregion
    }

}
