/*
 * Fetches the fields of a product registration form and pre-fills the ones it recognises, then
 * submits the values the user entered. ProductRegFormId must be set before either call. For each
 * element that names an option list, the options are loaded one request at a time. Known fields
 * are filled from the current user and from the product's serial and catalog numbers.
 */
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class ProductRegistrationViewModel : BaseViewModel
    {
        public string ProductSerialNo;
        public string ProductCatNo;
        public string ProductRegFormId;
        public List<PageElementModel> elementsList = new List<PageElementModel>();
        public ProductRegistrationViewModel()
        {
        }
        public async Task<Dictionary<string, object>> GetPageElements()
        {
            var responseDict = await WebService.GetProductRegistrationPageElements(ProductRegFormId);
            if (responseDict.ContainsKey("elements"))
            {
                // The service must return a sequence of PageElementModel, or the cast throws.
                // Without "elements", the previous list is kept, which starts empty.
                elementsList = new List<PageElementModel>((IEnumerable<PageElementModel>)responseDict["elements"]);
            }

            foreach (PageElementModel item in elementsList)
            {
                if (item.OptionListId != null && item.OptionListId.Length > 0)
                {
                    // One request per element that has an option list, awaited in turn.
                    var optionResponseDict = await WebService.GetPageElementsOptionsList(item.OptionListId, item.Id);
                    if (optionResponseDict.ContainsKey("elements"))
                    {
                        // This becomes null if the options are not a List<ElementOptionModel>.
                        item.OptionList = optionResponseDict["elements"] as List<ElementOptionModel>;
                    }
                }

                switch (item.HtmlName)
                {
                    case "C_FirstName":
                        item.Value = App.CurrentUser.GivenName;
                        break;
                    case "C_LastName":
                        item.Value = App.CurrentUser.LastName;
                        break;
                    case "C_EmailAddress":
                        item.Value = App.CurrentUser.Email;
                        break;
                    case "productSerialNumber":
                        item.Value = ProductSerialNo;
                        break;
                    case "productCatNum":
                        item.Value = ProductCatNo;
                        break;
                    default:
                        break;

                }
            }

            // The new list refers to the same element objects, so the returned response carries
            // the filled values and options.
            return responseDict;
        }

        public async Task<Dictionary<string, string>> PostPageElementsValues(Dictionary<string, object> payloadDict)
        {

            var responseDict = await WebService.SubmitProductRegistration(payloadDict, ProductRegFormId);
            return responseDict;
        }

    }
}
