/*
 * Code-behind only loads the markup, with no events, properties or state of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// VJProgress.xaml の相互作用ロジック
    /// </summary>
    public partial class VJProgress : UserControl
    {
        public VJProgress()
        {
            InitializeComponent();
        }
    }
}
