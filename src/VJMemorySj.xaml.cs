/*
 * Hosts radio-button content that binds to two dependency properties of this control, and
 * re-raises radio clicks as the control's own bubbling Click event.
 */
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// Interaction logic for VJMemorySj.xaml
    /// </summary>
    public partial class VJMemorySj : UserControl
    {
        /// <summary>
        /// Registered under the names Connect and Progress with a boxed int 0 as default, so
        /// bindings read 0 until a value is set.
        /// </summary>
        public static readonly DependencyProperty MethodParameterPropertyConnect = DependencyProperty.Register("Connect", typeof(object), typeof(VJMemorySj), new PropertyMetadata(0));
        public static readonly DependencyProperty MethodParameterPropertyProgress = DependencyProperty.Register("Progress", typeof(object), typeof(VJMemorySj), new PropertyMetadata(0));

        public object Connect
        {
            get { return GetValue(MethodParameterPropertyConnect); }
            set { SetValue(MethodParameterPropertyConnect, value); }
        }

        public object Progress
        {
            get { return GetValue(MethodParameterPropertyProgress); }
            set { SetValue(MethodParameterPropertyProgress, value); }
        }
        
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent
            ("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(VJMemorySj));
        
        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        public VJMemorySj()
        {
            // Making the root content's DataContext this control lets the XAML bindings inside
            // reach Connect and Progress without naming a source.
            InitializeComponent();
            (this.Content as FrameworkElement).DataContext = this;
        }

        private void Radio_Click(object sender, RoutedEventArgs e)
        {
            // RaiseEvent makes this control the event's source, so outer handlers of Click see the
            // control rather than the inner radio button.
            RoutedEventArgs bubbleEvent = new RoutedEventArgs(ClickEvent);
            RaiseEvent(bubbleEvent);
        }
    }
}
