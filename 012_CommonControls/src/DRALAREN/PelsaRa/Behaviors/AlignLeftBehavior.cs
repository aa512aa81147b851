/*
 * Shifts an element sideways so its left edge lines up with a peer element's left edge, with both
 * measured in a shared container. Attaching gives the element its own TranslateTransform. Changes
 * to Container or Peer, and width changes of the peer, rerun UpdateTransform, which adds the
 * remaining horizontal gap to that transform.
 */
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media;
using DRALAREN.PelsaRa.Utility;

namespace DRALAREN.PelsaRa.Behaviors
{
    public class AlignLeftBehavior : Behavior<FrameworkElement>
    {
        #region DependencyProperties 

        public static readonly DependencyProperty ContainerProperty = DependencyProperty.Register("Container", typeof(FrameworkElement), typeof(AlignLeftBehavior), new UIPropertyMetadata(null, OnContainerChanged));

        public FrameworkElement Container
        {
            get { return (FrameworkElement)GetValue(ContainerProperty); }
            set { SetValue(ContainerProperty, value); }
        }

        public static readonly DependencyProperty PeerProperty = DependencyProperty.Register("Peer", typeof(FrameworkElement), typeof(AlignLeftBehavior), new UIPropertyMetadata(null, OnPeerChanged));

        public FrameworkElement Peer
        {
            get { return (FrameworkElement)GetValue(PeerProperty); }
            set { SetValue(PeerProperty, value); }
        }

        #endregion

        private TranslateTransform _alignTransform;

        #region Behavior Implementation

        protected override void OnAttached()
        {
            base.OnAttached();                        

            _alignTransform = new TranslateTransform();
            // Replaces any RenderTransform already set on the element; OnDetaching sets it to null
            // rather than restoring the previous one.
            AssociatedObject.RenderTransform = _alignTransform;
            AssociatedObject.HorizontalAlignment = HorizontalAlignment.Left;

            UpdateTransform();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.RenderTransform = null;
            _alignTransform = null;

            base.OnDetaching();
        }

        #endregion

        #region Event Handlers

        private static void OnContainerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AlignLeftBehavior)d).UpdateTransform();
        }

        /// <summary>
        /// Moves the SizeChanged subscription from the old peer to the new one, so only the current
        /// peer's width changes trigger updates.
        /// </summary>
        private static void OnPeerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var _this = d as AlignLeftBehavior;
            if (_this == null)
            {
                return;
            }

            var oldPeer = e.OldValue as FrameworkElement;
            var newPeer = e.NewValue as FrameworkElement;

            if (oldPeer != null)
            {
                oldPeer.SizeChanged -= _this.Peer_SizeChanged;
            }

            if (newPeer != null)
            {
                newPeer.SizeChanged += _this.Peer_SizeChanged;
            }

            _this.UpdateTransform();
        }

        private void Peer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Height-only changes are ignored, because only X is adjusted.
            if (sender == Peer && e.WidthChanged)
            {
                UpdateTransform();
            }
        }

        #endregion

        #region Implementation

        private void UpdateTransform()
        {
            // Runs only once the behavior is attached and both Container and Peer are set; until
            // then the transform keeps its current offset.
            if (AssociatedObject == null || Container == null || Peer == null)
            {
                return;
            }

            var basePoint = new Point();
            
            var p = Peer.TranslatePoint(basePoint, Container);
            var o = AssociatedObject.TranslatePoint(basePoint, Container);

            // TranslatePoint includes the element's current render transform, so o already
            // contains earlier offsets, which is why the gap is added rather than assigned.
            // Example: with the peer at X=120 and the element at X=40, the first call adds 80; the
            // next call measures both at 120 and adds 0.
            _alignTransform.X += p.X - o.X;
        }

        #endregion
    }
}
