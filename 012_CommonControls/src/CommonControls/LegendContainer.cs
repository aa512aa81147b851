/*
 * A content control that the user can drag inside its parent with the left mouse button, shown in
 * the template's Normal or MouseOver state. Its position is an offset held in a TranslateTransform
 * set as its RenderTransform. Mouse down records the pointer position minus the current offset,
 * and later moves set the offset to the pointer minus that origin. AdjustMoveTransform clamps the
 * offset so the control stays inside the parent, and it runs again after each move and whenever
 * the control or its parent changes size. The parent must be a FrameworkElement.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CommonControls
{
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    public class LegendContainer : ContentControl
    {
        static LegendContainer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LegendContainer),
                new FrameworkPropertyMetadata(typeof(LegendContainer)));
        }

        public LegendContainer()
        {
            MoveTransform = new TranslateTransform();
            this.RenderTransform = MoveTransform;
            // The parent is known only after loading; its SizeChanged handler re-clamps the offset
            // when the parent shrinks.
            this.Loaded += (sender, e) =>
            {
                ((FrameworkElement)this.Parent).SizeChanged += (s, args) => AdjustMoveTransform();
            };
            this.SizeChanged += (sender, e) => AdjustMoveTransform();
        }

        private TranslateTransform MoveTransform { get; set; }
        private bool IsDragging { get; set; }
        private Point OriginDragPosition { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            UpdateStates(false);
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            UpdateStates(true);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            UpdateStates(true);
        }

        /// <summary>
        /// Mouse enter and leave both call this, and it reads IsMouseOver to pick the state.
        /// </summary>
        private void UpdateStates(bool useTransitions)
        {
            if (IsMouseOver)
            {
                VisualStateManager.GoToState(this, "MouseOver", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "Normal", useTransitions);
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            OriginDragPosition = e.GetPosition(this.Parent as UIElement);
            // Taking away the current offset makes the drag continue from where the control
            // already sits: with offset (10, 5) and a click at (50, 40), the origin is (40, 35).
            OriginDragPosition -= new Vector(MoveTransform.X, MoveTransform.Y);
            e.Handled = true;
            IsDragging = true;
            // Capture keeps mouse moves and the button release coming to this control even when
            // the pointer leaves it during a drag.
            this.CaptureMouse();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (IsDragging)
            {
                Trace.WriteLine("OnMouseLeftButtonUp");
                var point = e.GetPosition(this.Parent as UIElement);
                Move(point);
                IsDragging = false;
                this.ReleaseMouseCapture();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (IsDragging)
            {
                Trace.WriteLine("OnMouseMove " + DateTime.Now);
                var point = e.GetPosition(this.Parent as UIElement);
                Move(point);
            }
        }

        /// <summary>
        /// With origin (40, 35), a pointer at (60, 45) gives an offset of (20, 10), which is then
        /// clamped.
        /// </summary>
        private void Move(Point point)
        {
            double x = point.X - OriginDragPosition.X;
            double y = point.Y - OriginDragPosition.Y;
            MoveTransform.X = x;
            MoveTransform.Y = y;
            AdjustMoveTransform();
        }

        private void AdjustMoveTransform()
        {
            var parent = (FrameworkElement)this.Parent;
            var x = MoveTransform.X;
            var y = MoveTransform.Y;
            // Limits the offset to the range 0 to (parent size - own size): with a parent 300 wide
            // and a control 100 wide, an x of 250 becomes 200.
            x = Math.Min(x, parent.ActualWidth - this.ActualWidth);
            y = Math.Min(y, parent.ActualHeight - this.ActualHeight);
            // The lower bound is applied last, so a control larger than its parent is pinned at 0.
            x = Math.Max(0, x);
            y = Math.Max(0, y);
            MoveTransform.X = x;
            MoveTransform.Y = y;
        }
    }
}
