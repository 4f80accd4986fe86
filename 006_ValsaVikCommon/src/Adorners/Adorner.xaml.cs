/*
 * A WPF control that draws move, resize and rotate handles over an object and changes the object's
 * position, size and angle as the handles are dragged. SetAdornedObject copies the object's X, Y,
 * Angle, Width and Height into private fields and into the trTranslate and trRotate transforms.
 * Each handle Thumb is mapped in the constructor to a DragData record. A drag-start handler
 * records the operation and the dragged thumb. thumbMove_DragDelta then measures the mouse
 * movement since its previous call and updates the fields, the transforms and the adorned object
 * together. DragCompleted or left-button-up sets the operation back to None.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ValsaVik.Common.Imaging;

namespace ValsaVik.Common.Adorners
{
    /// <summary>
    /// Interaction logic for adorner.xaml
    /// </summary>
    public partial class Adorner : UserControl
    {
        #region Private Members
        const double PI = Math.PI;

        /// <summary>
        /// Latest mouse position in this control's coordinates; each drag delta overwrites it from
        /// Mouse.GetPosition, and the rotate start stores an inverse-rotated start point in it.
        /// </summary>
        Point _mousePosRelativeToThis;
        /// <summary>
        /// Mouse position at the previous drag delta; every movement diff is measured against it.
        /// </summary>
        Point _lastMousePos;

        /// <summary>
        /// These three mirror trTranslate.X/Y and trRotate.Angle and are written back to the
        /// adorned object; SetAdornedObject replaces the starting values.
        /// </summary>
        double _x = 100;
        double _y = 0;
        double _angle = 0;

        /// <summary>
        /// Handle-to-behaviour table filled in the constructor; a lookup by a sender that was never
        /// registered throws KeyNotFoundException.
        /// </summary>
        Dictionary<Thumb, DragData> _dragData = new Dictionary<Thumb, DragData>();
        IAdornedObject _adornedObject = null;
        DragType _currentDragOperation = DragType.None;

        /// <summary>
        /// False right after a drag starts, so the first delta only records a position instead of
        /// measuring from a stale one.
        /// </summary>
        bool _lastMousePosInitialized = false;
        bool _preserveCenterOnResize = false;
        /// <summary>
        /// Null when no drag is running, which lets thumb_MouseLeave hide the cursors only outside
        /// a drag.
        /// </summary>
        Thumb _draggedThumb = null;

        #endregion


        #region Public Methods

        /// <summary>
        /// Also sets DataContext so bindings in the markup see the object; passing null hides the
        /// control and keeps the previous fields and transforms.
        /// </summary>
        public void SetAdornedObject(IAdornedObject notify)
        {
            _adornedObject = notify;
            DataContext = _adornedObject;

            if (notify != null)
            {
                _x = _adornedObject.X;
                _y = _adornedObject.Y;
                _angle = _adornedObject.Angle;
                Width = _adornedObject.Width;
                Height = _adornedObject.Height;
                trTranslate.X = _x;
                trTranslate.Y = _y;
                trRotate.Angle = _angle;
                Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// True from a drag start until DragCompleted or a left-button-up on the move thumb.
        /// </summary>
        public bool AdornerManipulation
        {
            get { return _currentDragOperation != DragType.None; }
        }

        public event EventHandler RotationChanged;
        #endregion


        public Adorner()
        {
            InitializeComponent();
            // WidthChange and HeightChange give the sign by which a local-axis movement changes
            // each dimension (0 keeps it fixed); for example, on the top-left handle, moving right
            // by 10 shrinks the width by 10. HSignInverse and VSign steer the origin correction in
            // the free resize.
            _dragData.Add(resize00, new DragData() { CursorAngle = 45, DragType = DragType.Size, WidthChange = -1, HeightChange = -1, HSignInverse = -1, VSign = +1 });
            _dragData.Add(resize10, new DragData() { CursorAngle = 135, DragType = DragType.Size, WidthChange = +1, HeightChange = -1, HSignInverse = +1, VSign = +1 });
            _dragData.Add(resize01, new DragData() { CursorAngle = 135, DragType = DragType.Size, WidthChange = -1, HeightChange = +1, HSignInverse = -1, VSign = -1 });
            _dragData.Add(resize11, new DragData() { CursorAngle = 45, DragType = DragType.Size, WidthChange = +1, HeightChange = +1, HSignInverse = +1, VSign = -1 });
            _dragData.Add(resizeTop, new DragData() { CursorAngle = 90, DragType = DragType.Size, WidthChange = 0, HeightChange = -1, HSignInverse = -1, VSign = +1 });
            _dragData.Add(resizeBottom, new DragData() { CursorAngle = 90, DragType = DragType.Size, WidthChange = 0, HeightChange = 1, HSignInverse = +1, VSign = -1 });
            _dragData.Add(resizeLeft, new DragData() { CursorAngle = 0, DragType = DragType.Size, WidthChange = -1, HeightChange = 0, HSignInverse = -1, VSign = +1 });
            _dragData.Add(resizeRight, new DragData() { CursorAngle = 0, DragType = DragType.Size, WidthChange = +1, HeightChange = 0, HSignInverse = +1, VSign = -1 });
            // RotateIsLeft and RotateIsTop pick the corner the handle sits at; this top handle
            // also uses RotateIsHorizontalCenter, so the handle is treated as sitting at the top
            // centre.
            _dragData.Add(rotate, new DragData() { CursorAngle = 0, DragType = DragType.Rotate, RotateIsLeft = false, RotateIsTop = true, RotateIsHorizontalCenter = true });
            _dragData.Add(rotate00, new DragData() { CursorAngle = 0, DragType = DragType.Rotate, RotateIsLeft = true, RotateIsTop = true });
            _dragData.Add(rotate10, new DragData() { CursorAngle = 90, DragType = DragType.Rotate, RotateIsLeft = false, RotateIsTop = true });
            _dragData.Add(rotate01, new DragData() { CursorAngle = 270, DragType = DragType.Rotate, RotateIsLeft = true, RotateIsTop = false });
            _dragData.Add(rotate11, new DragData() { CursorAngle = 180, DragType = DragType.Rotate, RotateIsLeft = false, RotateIsTop = false });
            _dragData.Add(thumbMove, new DragData() { CursorAngle = 0, DragType = DragType.Move });
        }


        /// <summary>
        /// Rotation uses the absolute mouse position rather than the movement diff, so this start
        /// handler does not reset _lastMousePosInitialized; it precomputes the handle's angle
        /// offset from the box centre.
        /// </summary>
        private void rotate_DragStarted(object sender, DragStartedEventArgs e)
        {
            _currentDragOperation = DragType.Rotate;
            _draggedThumb = (Thumb)sender;

            Point p = new Point(e.HorizontalOffset - _x, e.VerticalOffset - _y);
            var pos = trRotate.Inverse.Transform(p);
            _mousePosRelativeToThis.X = pos.X;
            _mousePosRelativeToThis.Y = pos.Y;
            var data = _dragData[_draggedThumb];
            // calculate fixed point "start" angle
            data.RotateAdornerAngleRad = GetRotateAdornerAngle(data, Width / 2, Height / 2);
        }

        /// <summary>
        /// Shows the cursor for this handle's drag type, tilted by the handle's CursorAngle.
        /// </summary>
        private void thumb_MouseEnter(object sender, MouseEventArgs e)
        {
            Thumb thumb = (Thumb)sender;
            var data = _dragData[thumb];
            ShowCursor(data.DragType, e.GetPosition(this), data.CursorAngle);
        }

        /// <summary>
        /// During a drag the cursor stays even when the pointer slides off the handle.
        /// </summary>
        private void thumb_MouseLeave(object sender, MouseEventArgs e)
        {
            if (_draggedThumb == null)
            {
                HideAllCursors();
            }
        }

        /// <summary>
        /// Angle of the handle's corner seen from the centre, minus PI. Example for the top-left
        /// handle on a 200x100 box: dx = 100, dy = 50, Atan2(100, 50) ≈ 1.107, result ≈ -2.034 rad;
        /// the top-centre handle gives Atan2(0, 50) - PI = -PI.
        /// </summary>
        private double GetRotateAdornerAngle(DragData data, double centerX, double centerY)
        {
            double dx;
            if (data.RotateIsLeft)
                dx = centerX;
            else
                dx = -centerX;
            if (data.RotateIsHorizontalCenter)
                dx = 0;

            double dy;
            if (data.RotateIsTop)
                dy = centerY;
            else
                dy = -centerY;

            return Math.Atan2(dx, dy) - PI;
        }

        double RadFromDeg(double angle)
        {
            return angle * Math.PI / 180;
        }

        double DegFromRad(double angle)
        {
            return angle * 180 / Math.PI;
        }

        private void thumb_MouseMove(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Ignores the event's own offsets and reads Mouse.GetPosition directly; a locked object
        /// returns before any tracking, so _lastMousePos is not updated while the lock is on.
        /// </summary>
        private void thumbMove_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_adornedObject.Locked) return;

            //get the Position mouse relative to this adorner with no transform applied (only the adorner, not the content).
            _mousePosRelativeToThis = Mouse.GetPosition(this);

            //when the drag operation just started, we have nothing interesting to do
            if (!_lastMousePosInitialized)
            {
                _lastMousePos.X = _mousePosRelativeToThis.X;
                _lastMousePos.Y = _mousePosRelativeToThis.Y;
                _lastMousePosInitialized = true;
                return;
            }

            //Calculate the amount the mouse has been moved (with no transform applied)
            //No need to apply any transformations, the delta is the same in any coordinate system.
            Point diff = new Point();
            diff.X = _mousePosRelativeToThis.X - _lastMousePos.X;
            diff.Y = _mousePosRelativeToThis.Y - _lastMousePos.Y;

            UpdateCursorPos(_mousePosRelativeToThis);

            switch (_currentDragOperation)
            {
                case DragType.Move:


                    //Update the position. 
                    _x += diff.X;
                    _y += diff.Y;

                    trTranslate.X = _x;
                    trTranslate.Y = _y;

                    if (_adornedObject != null)
                    {
                        _adornedObject.X = _x;
                        _adornedObject.Y = _y;
                    }

                    break;
                // Absolute angle from centre to mouse plus the start offset. Example: top-centre
                // handle with the mouse straight above the centre gives Atan2(0, negative) = PI,
                // plus -PI gives 0 degrees.
                case DragType.Rotate:
                    {


                        double cenX = Width / 2;
                        double cenY = Height / 2;
                        Point center = new Point(_x + cenX, _y + cenY);
                        var data = _dragData[_draggedThumb];

                        _angle = DegFromRad(Math.Atan2(center.X - _mousePosRelativeToThis.X,
                            -center.Y + _mousePosRelativeToThis.Y) + (data.RotateAdornerAngleRad));
                        trRotate.Angle = _angle;
                        if (_adornedObject != null)
                        {
                            _adornedObject.Angle = _angle;
                        }
                        UpdateCursorAngle();
                        if (RotationChanged != null) RotationChanged(this, EventArgs.Empty);
                        break;
                    }
                case DragType.Size:
                    {
                        // Rotates the screen movement back into the box's own axes, so a drag
                        // along one edge changes only one dimension; at 90 degrees a screen diff
                        // of (0, 10) becomes (10, 0).
                        Point translation = trRotate.Inverse.Transform(diff);
                        var data = _dragData[_draggedThumb];
                        double pX = translation.X;
                        double pY = translation.Y;

                        // Symmetric resize: the change is doubled, clamped so a dimension cannot
                        // go below zero, and the origin moves back by half. Example: right handle,
                        // pX = 5 becomes 10, Width grows by 10 and _x drops by 5.
                        if (_preserveCenterOnResize)
                        {
                            pX *= data.WidthChange * 2;
                            pY *= data.HeightChange * 2;

                            if (Width + pX < 0)
                                pX = -Width;
                            if (Height + pY < 0)
                                pY = -Height;

                            double pXc = pX / 2;
                            double pYc = pY / 2;
                            Width += pX;
                            Height += pY;

                            if (_adornedObject != null)
                            {
                                _adornedObject.Width = Width;
                                _adornedObject.Height = Height;
                            }

                            //move the x/y so the center stays in the center
                            _x -= pXc;
                            _y -= pYc;
                        }
                        else
                        {
                            pX *= data.WidthChange;
                            pY *= data.HeightChange;
                            // Corner handles keep the aspect ratio: pY follows pX. Example:
                            // 200x100 box, pX = 10 gives pY = 5. A zero Width keeps the unscaled
                            // pY.
                            if(data.WidthChange == -1 && data.HeightChange == -1 ||
                                data.WidthChange == +1 && data.HeightChange == -1 ||
                                data.WidthChange == -1 && data.HeightChange == +1 ||
                                data.WidthChange == +1 && data.HeightChange == +1)
                                pY = Width != 0 ? Height / Width * pX : pY;
                            // These breaks leave the size unchanged, but _lastMousePos is still
                            // updated after the switch, so the blocked movement is dropped rather
                            // than carried over.
                            if (Width + pX < 0)
                                break;
                            if (Height + pY < 0)
                                break;

                            double pXc = pX / 2;
                            double pYc = pY / 2;

                            //correct the shift when the aspect ratio is not maintained
                            Point pt = new Point(data.HSignInverse * pXc, data.VSign * pYc);
                            Point corrected = trRotate.Inverse.Transform(pt);
                            double pDx = corrected.X - pXc;
                            double pDy = corrected.Y + pYc;

                            Width += pX;
                            Height += pY;
                            if (_adornedObject != null)
                            {
                                _adornedObject.Width = Width;
                                _adornedObject.Height = Height;
                            }

                            _x += pDx;
                            _y -= pDy;
                        }

                        // Both resize branches reach here; only the too-small breaks skip this
                        // write-back.
                        trTranslate.X = _x;
                        trTranslate.Y = _y;
                        if (_adornedObject != null)
                        {
                            _adornedObject.X = _x;
                            _adornedObject.Y = _y;
                        }

                        break;
                    }
            }

            //Save the current mouse coordinates 
            _lastMousePos.X = _mousePosRelativeToThis.X;
            _lastMousePos.Y = _mousePosRelativeToThis.Y;
        }

        /// <summary>
        /// Starts a move drag from code, without a thumb DragStarted event; the null event args are
        /// fine because thumb_DragStarted does not read them.
        /// </summary>
        public void StartMoveDrag()
        {
            _lastMousePosInitialized = false;
            thumb_DragStarted(thumbMove, null);
        }

        /// <summary>
        /// Used for the move and resize handles; the handle's DragData decides the operation.
        /// </summary>
        private void thumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            _lastMousePosInitialized = false;
            _currentDragOperation = _dragData[(Thumb)sender].DragType;
            _draggedThumb = (Thumb)sender;
        }

        /// <summary>
        /// Ends any drag; AdornerManipulation becomes false.
        /// </summary>
        private void thumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            _currentDragOperation = DragType.None;
            _draggedThumb = null;
        }

        /// <summary>
        /// Also ends the drag on a left-button-up over the move thumb.
        /// </summary>
        private void thumbMove_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _currentDragOperation = DragType.None;
            _draggedThumb = null;
        }

        /// <summary>
        /// Transforms for a custom cursor; UpdateCursorPos does nothing while Translate is null.
        /// </summary>
        class CursorData
        {
            public double InitAngle = 0;
            public TranslateTransform Translate = null;
            public RotateTransform Rotate = null;
        }

        CursorData _currentCursorData = new CursorData();

        /// <summary>
        /// Per-handle settings; RotateAdornerAngleRad is the one field changed after construction,
        /// written at each rotate start.
        /// </summary>
        class DragData
        {
            public double CursorAngle;
            public DragType DragType;
            public bool RotateIsLeft = true;
            public bool RotateIsHorizontalCenter = false;
            public bool RotateIsTop = true;
            public double RotateAdornerAngleRad = 0;
            public double WidthChange = 0;
            public double HeightChange = 0;
            public double HSignInverse = 1;
            public double VSign = 0;
        }

        private void HideAllCursors()
        {
        }

        private void ShowCursor(DragType type, Point pos, double angle)
        {
        }
        private void UpdateCursorAngle()
        {
        }
        private void UpdateCursorPos(Point pos)
        {
            UpdateCursorPos(pos.X, pos.Y);
        }
        /// <summary>
        /// Moves the cursor transform to the given point in this control's coordinates.
        /// </summary>
        private void UpdateCursorPos(double x, double y)
        {
            if (_currentCursorData.Translate == null)
                return;

            _currentCursorData.Translate.X = x;
            _currentCursorData.Translate.Y = y;
        }

        /// <summary>
        /// Starts at (6, 6) with zero size; each SizeChanged of gridControl gives it the grid's new
        /// width and height.
        /// </summary>
        Rect _borderClipRect = new Rect(6, 6, 0, 0);
        private void gridControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _borderClipRect.Width = e.NewSize.Width;
            _borderClipRect.Height = e.NewSize.Height;
        }


        /// <summary>
        /// None means no drag is in progress.
        /// </summary>
        private enum DragType
        {
            None,
            Size,
            Rotate,
            Move
        }
    }
}
