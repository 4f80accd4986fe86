/*
 * Lays out panel children in a grid of equal-width cells whose column count is either fixed by
 * Columns or derived from the available width divided by MinSize. MeasureOverride works out the
 * column and row counts, stores them in _columns and _rows and reports the size of the measured
 * rows; ArrangeOverride reuses those counts, so it relies on the measure pass running first.
 * Collapsed children take no cell, and children whose content presenter holds an IVirtualContent
 * get a height scaled to that content's aspect ratio instead of the full cell height. With
 * Inversed set, the default, children fill cells in reverse order.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System;

namespace ValsaVik.Common.Controls
{
    public class DynamicUniformGrid : Panel
    {
        public DynamicUniformGrid() { }

        // Using a DependencyProperty as the backing store for MinSize.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MinSizeProperty =
            DependencyProperty.Register("MinSize", typeof(int), typeof(DynamicUniformGrid), new FrameworkPropertyMetadata(1), ValidateMinSize);    

        /// <summary>
        /// Minimum cell width used to derive the column count when Columns is null; ValidateMinSize
        /// rejects values below 1.
        /// </summary>
        public int MinSize
        {
            get { return (int)GetValue(MinSizeProperty); }
            set { SetValue(MinSizeProperty, value); }
        }


        public static readonly DependencyProperty InversedProperty =
            System.Windows.DependencyProperty.Register("Inversed", typeof(bool), typeof(DynamicUniformGrid), new PropertyMetadata(true));

        /// <summary>
        /// True by default, in which case the last child takes the top-left cell.
        /// </summary>
        public bool Inversed
        {
            get { return (bool)GetValue(InversedProperty); }
            set { SetValue(InversedProperty, value); }
        }


        public static readonly DependencyProperty ColumnsProperty =
            System.Windows.DependencyProperty.Register("Columns", typeof(int?), typeof(DynamicUniformGrid), new PropertyMetadata(default(int?), ColumnsChanged));

        /// <summary>
        /// When set, overrides the width-based column count; zero or negative values end up as one
        /// column.
        /// </summary>
        public int? Columns
        {
            get { return (int?)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }


        /// <summary>
        /// Forces a new measure pass, since the column count is computed there and only reused by
        /// arrange.
        /// </summary>
        private static void ColumnsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           ((DynamicUniformGrid)d).InvalidateMeasure();
        }

        /// <summary>
        /// Computed in MeasureOverride and read by ArrangeOverride; both are at least 1 once
        /// measure has run.
        /// </summary>
        private int _rows = 0;
        private int _columns = 0;

        protected override Size MeasureOverride(Size constraint)
        {
            //main properties
            int actualChildrenCount = 0;
            Size childConstraint;
            double accumWidth, accumHeight, rowWidth, rowHeight;

            //calc actual visible children count
            foreach (UIElement child in InternalChildren)
                if (child.Visibility != Visibility.Collapsed)
                    actualChildrenCount++;

            // With no visible children the count is raised to 1, so at least one row is computed
            // and the cell height is not divided by zero rows.
            if (actualChildrenCount == 0) actualChildrenCount = 1;

            //calc column and row counts
            if (Columns != null)
            {
                _columns = Columns.Value;
            }
            else
            {
                // Infinite width gives one column; otherwise the width is cut down to whole
                // MinSize cells, for example width 500 with MinSize 120 gives 4 columns.
                if (double.IsInfinity(constraint.Width)) _columns = 1;
                else _columns = (int)(constraint.Width / MinSize);
            }

            if (!(_columns > 0)) _columns = 1;

            // Example: 10 visible children in 4 columns give ceiling(2.5) = 3 rows; each cell then
            // gets the width and height divided by these counts.
            _rows = (int)Math.Ceiling(actualChildrenCount / (double)_columns);
   
            //calc child size
            childConstraint = new Size(constraint.Width / _columns, constraint.Height / _rows);

            //measure children
            accumWidth = 0;
            accumHeight = 0;
            rowWidth = 0;
            rowHeight = 0;
            int rowCount = 0;


            // Both passes use the same order, so the rows measured here match the rows arranged
            // later.
            var internalCh = Inversed ? InternalChildren.OfType<UIElement>().Reverse() : InternalChildren.OfType<UIElement>();


            foreach (UIElement child in internalCh)
            {
                if (child.Visibility == Visibility.Collapsed) continue;                   

                Size desiredSize = Size.Empty;
                IVirtualContent convertedElement = GetVirtualContent(child);
                if (convertedElement != null)
                {
                    // Content with its own full size is measured at the cell width with its height
                    // kept in proportion: cell width 125 and full size 250 by 100 give height 50.
                    desiredSize = new Size(childConstraint.Width,  (childConstraint.Width / convertedElement.FullWidth) * convertedElement.FullHeight);                    
                    child.Measure(desiredSize);
                }
                else
                {
                    child.Measure(childConstraint);
                    desiredSize = child.DesiredSize;
                }

                if (desiredSize.Height > rowHeight) rowHeight = desiredSize.Height;

                rowWidth += desiredSize.Width;
                rowCount++;

                // A row is complete after _columns visible children; the widest row and the summed
                // row heights form the desired size, and the height of a last, partial row is
                // added on return.
                if (rowCount == _columns)
                {
                    if (rowWidth > accumWidth) accumWidth = rowWidth;
                    accumHeight += rowHeight;
                    rowWidth = 0;
                    rowHeight = 0;
                    rowCount = 0;
                }
            }

            return new Size(accumWidth, accumHeight + rowHeight);
        }

        private IVirtualContent GetVirtualContent(UIElement uiElement)
        {
            if (uiElement != null  && uiElement is ContentPresenter && ((ContentPresenter)uiElement).Content is IVirtualContent)
                return ((ContentPresenter)uiElement).Content as IVirtualContent;
            return null;
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            //define vars
            double accumWidth, accumHeight, rowWidth, rowHeight;
            // One cell rectangle per visible child, in enumeration order and filled row by row,
            // consumed by index in the second loop.
            var childrenOffset = new System.Collections.Generic.List<Rect>();
            int idxChild;
            int actualCount;
            Size childConstraint;

            //calc child size
            childConstraint = new Size(arrangeSize.Width / _columns, arrangeSize.Height / _rows);

            //calc children offsets
            accumWidth = 0;
            accumHeight = 0;
            rowWidth = 0;
            rowHeight = 0;
            actualCount = 0;


            var internalCh = Inversed ? InternalChildren.OfType<UIElement>().Reverse() : InternalChildren.OfType<UIElement>();

            
            // Counts down over all children, collapsed ones included, so it reaches zero at the
            // last child of the enumeration and closes a partial last row there.
            int internalChLength = InternalChildren.Count;
            foreach (UIElement child in internalCh)
            {
                internalChLength--;
                if (child.Visibility == Visibility.Collapsed) continue;

                Size finalChildSize = Size.Empty;
                IVirtualContent convertedElement = GetVirtualContent(child);
                if (convertedElement != null)
                {
                    finalChildSize = new Size(childConstraint.Width, (childConstraint.Width / convertedElement.FullWidth) * convertedElement.FullHeight);                   
                }
                else
                {
                    finalChildSize = childConstraint;
                }

                actualCount++;
                rowWidth += finalChildSize.Width;

                if (finalChildSize.Height > rowHeight) rowHeight = finalChildSize.Height;

                if (actualCount == _columns || internalChLength == 0)
                {
                    // Every cell in a row sits at its column's x, keeps the full cell width and
                    // shares the tallest height in that row.
                    for (int i = 0; i < actualCount; i++)
                        childrenOffset.Add(new Rect(i * childConstraint.Width, accumHeight, childConstraint.Width, rowHeight));

                    rowWidth = 0;
                    accumHeight += rowHeight;
                    rowHeight = 0;
                    accumWidth++;
                    actualCount = 0;
                }
            }

            // Closes a partial row left open when the last children in the enumeration are
            // collapsed.
            if (actualCount > 0)
            {
                for (int i = 0; i < actualCount; i++)
                    childrenOffset.Add(new Rect(i * childConstraint.Width, accumHeight, childConstraint.Width, rowHeight));
            }

            //arrange children
            idxChild = 0;
           
            foreach (UIElement child in internalCh)
            {
                if (child.Visibility == Visibility.Collapsed) continue;
                var convertedElement = GetVirtualContent(child);
                if (convertedElement != null)
                {
                    child.Arrange(childrenOffset[idxChild]);
                    // The content learns the vertical position of its cell through Offset.
                    convertedElement.Offset = childrenOffset[idxChild].Y;
                }
                else
                {
                    child.Arrange(childrenOffset[idxChild]);
                }
                idxChild++;
            }
            return arrangeSize;
        }

        /// <summary>
        /// Validation callback for MinSize, keeping the width-based column count from dividing by
        /// zero or a negative size.
        /// </summary>
        private static bool ValidateMinSize(object o)
        {
            return (int)o >= 1;
        }


    }
}
