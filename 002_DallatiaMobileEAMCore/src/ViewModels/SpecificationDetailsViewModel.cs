/*
 * Declares a view model that holds no state and whose only member is an empty parameterless
 * constructor.
 */
using Xamarin.Forms;
using Xamarin.Essentials;
using Dallatia.Mobile.EAM.Core.Helpers;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class SpecificationDetailsViewModel
    {
        public SpecificationDetailsViewModel()
        {           
        }        
    }
}
