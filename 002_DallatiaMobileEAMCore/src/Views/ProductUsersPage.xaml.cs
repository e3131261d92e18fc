/*
 * A page that only loads its XAML layout; its code adds no behavior.
 */
using System.Dynamic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Views
{
	public partial class ProductUsersPage : ContentPage
	{	
		public ProductUsersPage ()
		{
			InitializeComponent ();
		}
	}
}
