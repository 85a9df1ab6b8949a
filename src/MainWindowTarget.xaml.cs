/*
 * Code-behind for a second WPF user control, also defined in XAML.
 */
namespace SJ_FreeSoft_Main {
    using System.Windows.Controls;

    /// <summary>
    /// MainWindowTarget
    /// </summary>
    public partial class MainWindowTarget : UserControl {
        public MainWindowTarget() {
            // Without this call, the control shows none of its markup.
            InitializeComponent();
        }
    }
}
