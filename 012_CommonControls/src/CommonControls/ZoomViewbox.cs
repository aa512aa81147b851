using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CommonControls
{
    /// <summary>
    /// Provides a mechanism that scales the content of controls by using zoom.
    /// </summary>
    public class ZoomViewbox : Decorator
    {
        /// <summary>
        /// Single visual child holding the content; its transform does the zooming and scrolling.
        /// </summary>
        private ContainerVisual _internalContainer;
        private bool _isPanning;
        private Point _panningStartPosition;
        private double _panningStartHorizontalOffset;
        private double _panningStartVerticalOffset;

        /// <summary>
        /// Identifies the <see cref="Scale"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScaleProperty;

        /// <summary>
        /// Identifies the <see cref="FitAsMinScale"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FitAsMinScaleProperty;

        /// <summary>
        /// Identifies the <see cref="FitSizeAsMaxScale"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FitSizeAsMaxScaleProperty;

        public static readonly DependencyProperty HorizontalOffsetProperty;
        public static readonly DependencyProperty VerticalOffsetProperty;

        static ZoomViewbox()
        {
            // Scale and both offsets change the arranged layout. Scale is clamped by the fit
            // settings, and the offsets by the scaled content size.
            ScaleProperty = DependencyProperty.Register("Scale", typeof(double), typeof(ZoomViewbox), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ZoomViewbox)d).OnScaleChanged(e), (d, baseValue) => ((ZoomViewbox)d).OnCoerceScale(baseValue)));

            FitAsMinScaleProperty = DependencyProperty.Register("FitAsMinScale", typeof(bool), typeof(ZoomViewbox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ZoomViewbox)d).OnFitAsMinScaleChanged(e)));

            FitSizeAsMaxScaleProperty = DependencyProperty.Register("FitSizeAsMaxScale", typeof(double), typeof(ZoomViewbox), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ZoomViewbox)d).OnFitSizeAsMaxScaleChanged(e), (d, baseValue) => ((ZoomViewbox)d).OnCoerceFitSizeAsMaxScale(baseValue)));

            HorizontalOffsetProperty = DependencyProperty.Register("HorizontalOffset", typeof(double), typeof(ZoomViewbox), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, (d, baseValue) => ((ZoomViewbox)d).OnCoerceHorizontalOffset(baseValue)));

            VerticalOffsetProperty = DependencyProperty.Register("VerticalOffset", typeof(double), typeof(ZoomViewbox), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, (d, baseValue) => ((ZoomViewbox)d).OnCoerceVerticalOffset(baseValue)));

            // Clips zoomed content at the box edges. Focusable is turned on so Focus() on mouse
            // enter can succeed.
            ClipToBoundsProperty.OverrideMetadata(typeof(ZoomViewbox), new FrameworkPropertyMetadata(true));
            FocusableProperty.OverrideMetadata(typeof(ZoomViewbox), new FrameworkPropertyMetadata(true));
        }

        /// <summary>
        /// The allowed offset range depends on the scaled child size, so the offsets are re-clamped
        /// whenever the scale changes.
        /// </summary>
        private void OnScaleChanged(DependencyPropertyChangedEventArgs e)
        {
            this.CoerceValue(HorizontalOffsetProperty);
            this.CoerceValue(VerticalOffsetProperty);
        }

        /// <summary>
        /// FitAsMinScale sets a floor at which the whole child just fits. For example, an 800x600
        /// box with a 400x300 child gives min(2, 2) = 2. FitSizeAsMaxScale then caps the scale, so
        /// the cap wins if the two conflict.
        /// </summary>
        private Object OnCoerceScale(Object baseValue)
        {
            double coercedScale = (double)baseValue;

            if (this.InternalChild != null)
            {
                if (this.FitAsMinScale == true)
                {
                    double horizontalScale = this.ActualWidth / this.InternalChild.DesiredSize.Width;
                    double verticalScale = this.ActualHeight / this.InternalChild.DesiredSize.Height;
                    double scale = Math.Min(horizontalScale, verticalScale);
                    if (coercedScale < scale)
                    {
                        coercedScale = scale;
                    }
                }
                // The cap makes a square of FitSizeAsMaxScale units fill the smaller box
                // dimension. For example, 100 in an 800x600 box gives min(8, 6) = 6.
                if (this.FitSizeAsMaxScale > 0.0)
                {
                    double horizontalScale = this.ActualWidth / this.FitSizeAsMaxScale;
                    double verticalScale = this.ActualHeight / this.FitSizeAsMaxScale;
                    double scale = Math.Min(horizontalScale, verticalScale);
                    if (coercedScale > scale)
                    {
                        coercedScale = scale;
                    }
                }
            }

            return coercedScale;
        }

        /// <summary>
        /// Only turning the flag on re-clamps; turning it off leaves the current scale until Scale
        /// is set again.
        /// </summary>
        private void OnFitAsMinScaleChanged(DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
            {
                this.CoerceValue(ScaleProperty);
            }
        }

        private void OnFitSizeAsMaxScaleChanged(DependencyPropertyChangedEventArgs e)
        {
            this.CoerceValue(ScaleProperty);
        }

        /// <summary>
        /// Negative sizes become 0, and 0 disables the cap.
        /// </summary>
        private Object OnCoerceFitSizeAsMaxScale(Object baseValue)
        {
            double coercedFitSizeAsMaxScale = (double)baseValue;

            if (coercedFitSizeAsMaxScale < 0.0)
            {
                coercedFitSizeAsMaxScale = 0.0;
            }

            return coercedFitSizeAsMaxScale;
        }

        /// <summary>
        /// If the scaled content is narrower than the box, the offset runs from width - ActualWidth
        /// up to 0, so the content can sit anywhere inside the box. If it is wider, the offset runs
        /// from 0 to the overflow. For example, a 400-wide child in an 800-wide box gives -400..0
        /// at scale 1 and 0..400 at scale 3.
        /// </summary>
        private Object OnCoerceHorizontalOffset(Object baseValue)
        {
            double coercedHorizontalOffset = (double)baseValue;

            if (this.InternalChild != null)
            {
                double width = this.InternalChild.DesiredSize.Width * this.Scale;

                double min, max;
                if (width < ActualWidth)
                {
                    min = width - ActualWidth;
                    max = 0.0;
                }
                else
                {
                    min = 0.0;
                    max = width - ActualWidth;
                }

                if (coercedHorizontalOffset < min)
                {
                    coercedHorizontalOffset = min;
                }
                if (coercedHorizontalOffset > max)
                {
                    coercedHorizontalOffset = max;
                }
            }
            else
            {
                coercedHorizontalOffset = 0.0;
            }

            return coercedHorizontalOffset;
        }

        /// <summary>
        /// Same clamping rule as the horizontal offset, applied to height.
        /// </summary>
        private Object OnCoerceVerticalOffset(Object baseValue)
        {
            double coercedVerticalOffset = (double)baseValue;

            if (this.InternalChild != null)
            {
                double height = this.InternalChild.DesiredSize.Height * this.Scale;

                double min, max;
                if (height < ActualHeight)
                {
                    min = height - ActualHeight;
                    max = 0.0;
                }
                else
                {
                    min = 0.0;
                    max = height - ActualHeight;
                }

                if (coercedVerticalOffset < min)
                {
                    coercedVerticalOffset = min;
                }
                if (coercedVerticalOffset > max)
                {
                    coercedVerticalOffset = max;
                }
            }
            else
            {
                coercedVerticalOffset = 0.0;
            }

            return coercedVerticalOffset;
        }

        /// <summary>
        /// Gets or sets the zoom scale of the content.
        /// </summary>
        public double Scale
        {
            get { return (double)GetValue(ScaleProperty); }
            set { SetValue(ScaleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the flag whether the content is always fit in minimum scale.
        /// </summary>
        public bool FitAsMinScale
        {
            get { return (bool)GetValue(FitAsMinScaleProperty); }
            set { SetValue(FitAsMinScaleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the size of the content to use as maximum scale.
        /// </summary>
        public double FitSizeAsMaxScale
        {
            get { return (double)GetValue(FitSizeAsMaxScaleProperty); }
            set { SetValue(FitSizeAsMaxScaleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the horizontal offset value of scroll position.
        /// </summary>
        public double HorizontalOffset
        {
            get { return (double)GetValue(HorizontalOffsetProperty); }
            set { SetValue(HorizontalOffsetProperty, value); }
        }

        /// <summary>
        /// Gets or sets the vertical offset value of scroll position.
        /// </summary>
        public double VerticalOffset
        {
            get { return (double)GetValue(VerticalOffsetProperty); }
            set { SetValue(VerticalOffsetProperty, value); }
        }

        /// <summary>
        /// Created on first use and registered once as this element's only visual child.
        /// </summary>
        private ContainerVisual InternalContainer
        {
            get
            {
                if (_internalContainer == null)
                {
                    _internalContainer = new ContainerVisual();
                    this.AddVisualChild(_internalContainer);
                }
                return _internalContainer;
            }
        }

        private Transform InternalTransform
        {
            get { return InternalContainer.Transform; }
            set { InternalContainer.Transform = value; }
        }

        /// <summary>
        /// The container holds at most one element; setting a new one clears the old.
        /// </summary>
        private UIElement InternalChild
        {
            get
            {
                var children = InternalContainer.Children;
                if (children.Count > 0)
                {
                    return children[0] as UIElement;
                }
                return null;
            }
            set
            {
                var children = InternalContainer.Children;
                if (children.Count > 0)
                {
                    children.Clear();
                }
                children.Add(value);
            }
        }

        /// <summary>
        /// Gets or sets the child element contained in Viewbox.
        /// </summary>
        public override UIElement Child
        {
            get
            {
                return this.InternalChild;
            }
            // The child is added to the logical tree, while its visual parent is the container.
            // Only a non-null new child requests an initial fit.
            set
            {
                var oldChild = this.InternalChild;
                if (oldChild != value)
                {
                    this.RemoveLogicalChild(oldChild);
                    if (value != null)
                    {
                        this.AddLogicalChild(value);
                        this.NeedFit = true;
                    }
                    this.InternalChild = value;

                    this.InvalidateMeasure();
                }
            }
        }

        /// <summary>
        /// Gets or sets the flag whether need fit the content to the view box.
        /// </summary>
        public bool NeedFit
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the number of visual child elements within this element.
        /// </summary>
        protected override int VisualChildrenCount
        {
            // Always 1, because the container exists even when there is no child.
            get { return 1; }
        }

        /// <summary>
        /// Overrides <see cref="FrameworkElement.GetVisualChild"/>, and returns a child at the specified index from a collection of child elements.
        /// </summary>
        /// <param name="index">The zero-based index of the requested child element in the collection.</param>
        /// <returns>The requested child element. This should not return null; if the provided index is out of range, an exception is thrown.</returns>
        protected override Visual GetVisualChild(int index)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index), index, "GetVisualChild() index out of range.");
            }
            return InternalContainer;
        }

        /// <summary>
        /// Measures the child element without size limits and takes the whole available size, or
        /// the child's natural size along an unbounded dimension.
        /// </summary>
        /// <param name="constraint">The maximum size that the method can return. </param>
        protected override Size MeasureOverride(Size constraint)
        {
            var internalChild = this.InternalChild;
            if (internalChild != null)
            {
                // Measuring without limits makes DesiredSize the child's natural size, which all
                // scale and offset math uses.
                internalChild.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            }

            var size = constraint;
            if (double.IsInfinity(size.Width))
            {
                size.Width = internalChild != null ? internalChild.DesiredSize.Width : 0.0;
            }
            if (double.IsInfinity(size.Height))
            {
                size.Height = internalChild != null ? internalChild.DesiredSize.Height : 0.0;
            }
            return size;
        }

        /// <summary>
        /// Arranges the child element and applies the current scale and scroll offsets to it.
        /// </summary>
        /// <param name="arrangeSize">The computed size that is used to determine the final size of the UI element.</param>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            var internalChild = this.InternalChild;
            if (internalChild != null)
            {
                // The fit waits for arrange because the box size is only known here. The flag is
                // cleared first so the Scale change made by Fit does not trigger a second fit.
                if (this.NeedFit == true)
                {
                    this.NeedFit = false;
                    this.Fit(arrangeSize, internalChild.DesiredSize);
                }

                // Scale is applied before the translate, so offsets are in scaled pixels. For
                // example, at scale 2 with offset 100, child point 60 lands at 120 - 100 = 20.
                var scaleTransform = new ScaleTransform(this.Scale, this.Scale);
                var translateTransform = new TranslateTransform(-this.HorizontalOffset, -this.VerticalOffset);
                var group = new TransformGroup();
                group.Children.Add(scaleTransform);
                group.Children.Add(translateTransform);
                this.InternalTransform = group;

                // The child is laid out at its natural size; only the transform resizes it.
                internalChild.Arrange(new Rect(new Point(), internalChild.DesiredSize));
            }

            return arrangeSize;
        }

        /// <summary>
        /// A new box size changes the scale and offset bounds, so the scale and offsets are re-clamped.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            this.CoerceValue(ScaleProperty);
            this.CoerceValue(HorizontalOffsetProperty);
            this.CoerceValue(VerticalOffsetProperty);
        }

        /// <summary>
        /// Called to determine whether the element can have hit test result.
        /// </summary>
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            // The whole area is hit-testable, so empty parts still receive wheel and mouse events
            // for zooming and panning.
            var rect = new Rect(0, 0, this.ActualWidth, this.ActualHeight);
            if (rect.Contains(hitTestParameters.HitPoint))
            {
                return new PointHitTestResult(this, hitTestParameters.HitPoint);
            }
            return null;
        }

        /// <summary>
        /// Gives the focus to the view box when the mouse enters it.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            this.Focus();
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever an unhandled MouseWheel attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);

            // One wheel notch is 120. Integer division turns a delta under 120 into 0, which means
            // no zoom. For example, 240 gives 2 steps, a factor of 1.21.
            int delta = e.Delta / 120;
            double factor = this.CalculateScale(delta);
            double oldScale = this.Scale;
            double oldHorizontalOffset = this.HorizontalOffset;
            double oldVerticalOffset = this.VerticalOffset;
            this.Scale *= factor;

            if (this.InternalContainer != null)
            {
                // The factor is recomputed from the clamped scale, so the offset math matches the
                // zoom that really happened.
                factor = this.Scale / oldScale;
                Point position = e.GetPosition(this);

                // Keeps the content point under the cursor fixed. For example, cursor X 100,
                // offset 0 and factor 1.1 give an offset of 10.
                this.HorizontalOffset = factor * (position.X + oldHorizontalOffset) - position.X;
                this.VerticalOffset = factor * (position.Y + oldVerticalOffset) - position.Y;
            }
        }

        /// <summary>
        /// Starts panning when the right mouse button is pressed.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            // Panning uses the right button. Capturing the mouse keeps moves and the release
            // delivered even outside the box.
            if (e.ChangedButton == MouseButton.Right)
            {
                this._isPanning = true;
                this._panningStartPosition = e.GetPosition(this);
                this._panningStartHorizontalOffset = this.HorizontalOffset;
                this._panningStartVerticalOffset = this.VerticalOffset;
                this.CaptureMouse();
            }
        }

        /// <summary>
        /// Moves the content while panning.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (this._isPanning == true)
            {
                var position = e.GetPosition(this);
                // Offsets come from the drag start rather than accumulating per move. Dragging
                // right lowers the offset, so the content follows the cursor.
                var deltaX = this._panningStartPosition.X - position.X;
                var deltaY = this._panningStartPosition.Y - position.Y;
                this.HorizontalOffset = this._panningStartHorizontalOffset + deltaX;
                this.VerticalOffset = this._panningStartVerticalOffset + deltaY;
            }
        }

        /// <summary>
        /// Stops panning when the right mouse button is released.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            // Only a right-button release ends panning; other buttons leave it running.
            if (this._isPanning == true && e.ChangedButton == MouseButton.Right)
            {
                this._isPanning = false;
                this.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// Each step zooms by 1.1; negative steps divide. For example, -2 gives 1 / 1.21 ≈ 0.826,
        /// and 0 gives 1.
        /// </summary>
        private double CalculateScale(int value)
        {
            if (value == 0)
            {
                return 1.0;
            }

            double result = 1.0;
            if (value > 0)
            {
                for (int i = 0; i < value; ++i)
                {
                    result *= 1.1;
                }
            }
            else
            {
                for (int i = 0; i < -value; ++i)
                {
                    result /= 1.1;
                }
            }

            return result;
        }

        /// <summary>
        /// Fit the content to the view box.
        /// </summary>
        public void Fit()
        {
            if (this.InternalChild != null)
            {
                this.NeedFit = true;
                this.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Scales the whole child to fit, then centers it. For example, an 800x600 box with a
        /// 400x400 child gives scale 1.5, horizontal offset (600 - 800) / 2 = -100 and vertical
        /// offset 0.
        /// </summary>
        private void Fit(Size viewboxSize, Size childSize)
        {
            this.Scale = Math.Min(viewboxSize.Width / childSize.Width, viewboxSize.Height / childSize.Height);
            this.HorizontalOffset = (childSize.Width * this.Scale - viewboxSize.Width) / 2.0;
            this.VerticalOffset = (childSize.Height * this.Scale - viewboxSize.Height) / 2.0;
        }
    }
}
