/*
 * Window code-behind that only loads its XAML-defined content and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pack
{
    /// <summary>
    /// WinConnectInfo.xaml 的交互逻辑
    /// </summary>
    public partial class WinConnectInfo : Window
    {
        public WinConnectInfo()
        {
            InitializeComponent();
        }
    }
}
