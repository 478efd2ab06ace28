/*
 * Code-behind for a WPF window whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pack
{
	/// <summary>
	/// ProgressWin.xaml 的交互逻辑
	/// </summary>
	public partial class ProgressWin : Window
	{
		public ProgressWin()
		{
			this.InitializeComponent();
		}
	}
}
