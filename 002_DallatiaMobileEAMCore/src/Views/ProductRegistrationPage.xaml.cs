/*
 * Builds a registration form at run time from element descriptions that the view model loads, then
 * checks the inputs and posts them. OnAppearing fetches the elements once, and createPageUI adds a
 * label plus an input control for each element to ParentStackLayout, giving each input the
 * element's Id as its ClassId. IsValid later finds those controls by ClassId, copies their values
 * back into each element's Value, and stops at the first missing or invalid entry. Multi-select
 * fields use a shared popup list whose ItemTapped handler writes the checked options into the
 * field's read-only editor. The submit button requires the consent checkbox to be ticked, posts
 * every element as a field value, and closes the page on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Dallatia.Mobile.EAM.Core.Views;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class ProductRegistrationPage : ContentPage
    {
        /// <summary>
        /// Holds the element list that drives the whole page; IsValid writes user input into these
        /// same element objects before submitButtonClick serializes them.
        /// </summary>
        public ProductRegistrationViewModel vm;
        /// <summary>
        /// Consent checkbox, created in the submit branch of createPageUI; its ticked state is kept
        /// only as the image file name, which submitButtonClick compares against.
        /// </summary>
        Button checkboxBtn;
        /// <summary>
        /// Set to 1 by createPageUI, so returning to this page later does not fetch the elements
        /// again or add a second copy of the controls.
        /// </summary>
        public int IsRefreshed { get; set; }
        /// <summary>
        /// Points at the option list of whichever multi-select field was tapped last, so toggling
        /// IsChecked in the popup changes that element's own option models.
        /// </summary>
        public List<ElementOptionModel> multiselectOptionsList = new List<ElementOptionModel>();
		
        /// <summary>
        /// The view model is created here and becomes the binding context; page elements are not
        /// loaded until OnAppearing.
        /// </summary>
        public ProductRegistrationPage()
        {

            InitializeComponent();
            vm = new ProductRegistrationViewModel();
            BindingContext = vm;
        }

        /// <summary>
        /// Only the first appearance loads and builds the form. The activity view is shown during
        /// the fetch, and a failed response pops the page.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            if (IsRefreshed == 0)
            {
                ActivityView.IsVisible = true;
                Dictionary<string, object> elementListResponse = await vm.GetPageElements();
                ActivityView.IsVisible = false;
                // A response without an "elements" key counts as failure, and its "errorMessage"
                // entry is shown before the page is closed.
                if(!elementListResponse.ContainsKey("elements"))
                {
                    await DisplayAlert("Error", elementListResponse["errorMessage"].ToString(), "Ok");
                    await Navigation.PopAsync();
                    return;
                }
                createPageUI();
                // Sizes the multi-select popup to 60% of the main page height; for example, an
                // 800-unit page gives a 480-unit popup.
                MultiselectPopupFrame.HeightRequest = (Application.Current.MainPage.Height) * 0.6;
		        Console.WriteLine("Elements Count : " + vm.elementsList.Count.ToString());
            }
        }

        /// <summary>
        /// Wired to the submit button's Clicked handler. Validation runs first, then the consent
        /// check, then the post.
        /// </summary>
        public async void submitButtonClick()
        {
            if (IsValid())
            {
                // The checkbox counts as ticked only while its image is the selected file that the
                // Clicked handler in createPageUI swaps in.
                if ((checkboxBtn.ImageSource as FileImageSource).File == "RememberMeSelected.png")
                {
                    // Payload shape is
                    // {"type":"FormData","fieldValues":[{"type":"FieldValue","id","name","value"},
                    // …]}, with one entry per element still in vm.elementsList.
                    Dictionary<string, object> PayloadDict = new Dictionary<string, object>();
                    PayloadDict.Add("type", "FormData");
                    List<Dictionary<string, string>> fieldValueList = new List<Dictionary<string, string>>();

                    // The submit element has already been removed from vm.elementsList in
                    // createPageUI, so it is not sent as a field.
                    foreach (PageElementModel element in vm.elementsList)
                    {
                        Dictionary<string, string> payloadElements = new Dictionary<string, string>();
                        payloadElements.Add("type", "FieldValue");
                        payloadElements.Add("id", element.Id);
                        payloadElements.Add("name", element.Name);
                        payloadElements.Add("value", element.Value);
                        fieldValueList.Add(payloadElements);
                    }

                    PayloadDict.Add("fieldValues", fieldValueList);
                    Console.WriteLine("RequestPayloadDict: " + (PayloadDict == null? null : PayloadDict.ToString()));
                    ActivityView.IsVisible = true;
                    Dictionary<string, string> addProductResponse = await vm.PostPageElementsValues(PayloadDict);
                    ActivityView.IsVisible = false;
                    // Success requires a "Success" entry equal to the string "true". Any other
                    // response is reported through its "errorMessage" entry, and the page stays
                    // open.
                    if(addProductResponse.ContainsKey("Success") && addProductResponse["Success"] == "true")
                    {
                        await DisplayAlert("Success", "Details have been submitted", "Ok");
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        await DisplayAlert("Error", addProductResponse["errorMessage"], "Ok");
                    }
                    
                }
                else
                {
                    await DisplayAlert("Alert", "Please accept Terms and Conditions to Submit the details.", "Ok");
                }

            }
        }
        /// <summary>
        /// Hides the popup only; options ticked while it was open stay ticked, and the editor text
        /// is left as ItemTapped last set it.
        /// </summary>
        void CloseClicked(object sender, EventArgs e)
        {
            MultiselectPopupView.IsVisible = false;
        }
        
        /// <summary>
        /// Checks elements in list order and returns false at the first failure after showing an
        /// alert. Each element's Value is overwritten from its control even when validation fails
        /// later. Display types with no input control are skipped.
        /// </summary>
        public bool IsValid()
        {
            foreach (PageElementModel element in vm.elementsList)
            {
                if (element.DisplayType == "text")
                {
                    // Matches the Entry that createPageUI tagged with this element's Id; the label
                    // before it has no ClassId, so it never matches.
                    foreach (var child in ParentStackLayout.Children.Where(x => x.ClassId == element.Id))
                    {
                        element.Value = (child as Entry).Text;
                        if (element.Value == null || element.Value.Length == 0)
                        {
                            // "Address 2" is the only optional text field, which matches
                            // createPageUI leaving the red asterisk off that label.
                            if(element.Name.Equals("Address 2",StringComparison.OrdinalIgnoreCase))
                            {
                            }
                            else
                            {
                                DisplayAlert("Alert!", "Please enter " + element.Name, "Ok");
                                return false;
                            }
                        }
                        // Any text field whose name contains "Email" in any casing must also pass
                        // CommonHelperUtility.ValidateEmail.
                        if(element.Name.IndexOf("Email", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            if(!CommonHelperUtility.ValidateEmail(element.Value))
                            {
                                DisplayAlert("Alert!", "Please enter valid " + element.Name, "Ok");
                                return false;
                            }
                        }
                    }
                }
                else if (element.DisplayType == "radio" || element.DisplayType == "singleSelect")
                {
                    foreach (var child in ParentStackLayout.Children.Where(x => x.ClassId == element.Id))
                    {
                        // Stores the option's display name as the value, since the Picker was
                        // filled with DisplayName strings.
                        element.Value = (string)(child as Picker).SelectedItem;
                        if (element.DisplayType == "singleSelect")
                        {
                            // For singleSelect the first option, which createPageUI preselects,
                            // counts as no choice. Radio fields accept it as a valid answer.
                            if ((child as Picker).SelectedIndex == 0)
                            {
                                DisplayAlert("Alert!", "Please select " + element.Name, "Ok");
                                return false;
                            }
                        }
                    }
                }
                else if (element.DisplayType == "multiSelect")
                {
                    foreach (var child in ParentStackLayout.Children.Where(x => x.ClassId == element.Id))
                    {
                        // The multi-select value is the semicolon-joined text that ItemTapped
                        // wrote into the grid's editor; an empty editor means nothing is checked.
                        element.Value = ((child as Grid).Children[0] as Editor).Text;
                        if (element.Value == null || element.Value.Length == 0)
                        {
                            DisplayAlert("Alert!", "Please select " + element.Name, "Ok");
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Handles a tap in the popup list by toggling that option. It then rebuilds the editor
        /// text of the field whose ClassId equals the option's ParentElementId.
        /// </summary>
        void ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var selectedElementOptionModel = (ElementOptionModel)e.Item;
            selectedElementOptionModel.IsChecked = !selectedElementOptionModel.IsChecked;
            string selectedMultiSelectOptions = "";
            // The text is rebuilt from every checked option in the list, not just the tapped one.
            // For example, with A and C checked, the result is "A;C", and unchecking A then gives
            // "C".
            foreach (var child in ParentStackLayout.Children.Where(x => x.ClassId == selectedElementOptionModel.ParentElementId))
            {
                var grid = (Grid)child;
                foreach (var subChild in grid.Children)
                {
                    foreach (ElementOptionModel optionModel in (List<ElementOptionModel>)listView.ItemsSource)
                    {
                        if (optionModel.IsChecked)
                        {
                            if (selectedMultiSelectOptions.Length > 0)
                            {
                                selectedMultiSelectOptions += ";" + optionModel.Value;
                            }
                            else
                            {
                                selectedMultiSelectOptions += optionModel.Value;
                            }
                        }
                    }
                    ((Editor)subChild).Text = selectedMultiSelectOptions;
                }
            }

        }

        /// <summary>
        /// Adds controls in element order, and each branch appends a styled label first. A red
        /// asterisk on a label marks a required field.
        /// </summary>
        void createPageUI()
        {
            // Marks the form as built, so later calls to OnAppearing skip this method.
            IsRefreshed = 1;
            // Loops over a copy because the submit branch removes its element from
            // vm.elementsList, which would break enumeration of the original list.
            List<PageElementModel> ElementsList = new List<PageElementModel>(vm.elementsList);
            foreach (PageElementModel element in ElementsList)
            {
                Console.WriteLine("element Creation :" + element.Name);
                if (element.DisplayType == "text")
                {
                    Label lbl = new Label();
                    var formattedString = new FormattedString();
                    formattedString.Spans.Add(new Span { Text = element.Name, ForegroundColor = (Color)Application.Current.Resources["PrimaryColor"] });
                    if(element.Name.Equals("Address 2", StringComparison.OrdinalIgnoreCase))
                    {}
                    else
                    {
                        formattedString.Spans.Add(new Span { Text = "*", ForegroundColor = Color.Red });
                    }
                    lbl.FormattedText = formattedString;
                    lbl.Style = (Style)Resources["LocalBodyStyle"];
                    Entry ent = new Entry();
                    ent.Placeholder = "Type " + element.Name;
                    // The ClassId links this Entry back to its element for IsValid; any existing
                    // Value is shown as the starting text.
                    ent.ClassId = element.Id;
                    if (element.Value != null && element.Value.Length > 0)
                    {
                        ent.Text = element.Value;
                    }
                    ParentStackLayout.Children.Add(lbl);
                    ParentStackLayout.Children.Add(ent);
                }
                else if (element.DisplayType == "singleSelect" || element.DisplayType == "radio")
                {
                    Label lbl = new Label();
                    var formattedString = new FormattedString();
                    formattedString.Spans.Add(new Span { Text = element.Name, ForegroundColor = (Color)Application.Current.Resources["PrimaryColor"] });
                    formattedString.Spans.Add(new Span { Text = "*", ForegroundColor = Color.Red });
                    lbl.FormattedText = formattedString;
                    lbl.Style = (Style)Resources["LocalBodyStyle"];
                    ParentStackLayout.Children.Add(lbl);
                    List<string> displayOptionValues = new List<string>();
                    foreach (ElementOptionModel optionModel in element.OptionList)
                    {
                        displayOptionValues.Add(optionModel.DisplayName);
                    }
                    Picker picker = new Picker { Title = element.Name,Style = (Style)Resources["LocalBodyStyle"]};
                    picker.ClassId = element.Id;
                    picker.ItemsSource = displayOptionValues;
                    // Preselects the first option. IsValid treats index 0 as unanswered for
                    // singleSelect fields.
                    picker.SelectedItem = displayOptionValues[0];
                    ParentStackLayout.Children.Add(picker);
                }
                else if (element.DisplayType == "multiSelect")
                {
                    Label lbl = new Label();
                    var formattedString = new FormattedString();
                    formattedString.Spans.Add(new Span { Text = element.Name, ForegroundColor = (Color)Application.Current.Resources["PrimaryColor"] });
                    formattedString.Spans.Add(new Span { Text = "*", ForegroundColor = Color.Red });
                    lbl.FormattedText = formattedString;
                    lbl.Style = (Style)Resources["LocalBodyStyle"];
                    ParentStackLayout.Children.Add(lbl);
                    Grid grid = new Grid();
                    grid.HorizontalOptions = LayoutOptions.Center;
                    // The grid carries the element Id, so both IsValid and ItemTapped can find the
                    // editor inside it.
                    grid.ClassId = element.Id;
                    Editor edt = new Editor();
                    edt.BackgroundColor = edt.BackgroundColor = Color.LightSteelBlue;
                    // The editor is disabled so that it only displays choices; selection happens
                    // through the tap gesture on the grid.
                    edt.IsEnabled = false;
                    edt.HeightRequest = 50;
                    TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.Tapped +=
                async (s, e) => {
                    // Points the shared popup list at this field's options and records the field's
                    // Id before showing the popup.
                    multiselectOptionsList = element.OptionList;
                    Console.WriteLine("tapped");
                    listView.ClassId = element.Id;
                    listView.ItemsSource = multiselectOptionsList;
                    HeadingMultiSelectPopup.Text = "Select" + element.Name;
                    MultiselectPopupView.IsVisible = true;
                };
                    grid.Children.Add(edt);
                    ParentStackLayout.Children.Add(grid);
                    grid.GestureRecognizers.Add(tapGestureRecognizer);
                }
                else if (element.DisplayType == "submit")
                {
                    StackLayout stackLayoutForCheckBox = new StackLayout();
                    stackLayoutForCheckBox.Orientation = StackOrientation.Horizontal;
                    // Only one submit element is expected; a later one would replace the reference
                    // that submitButtonClick reads.
                    if(checkboxBtn != null)
                    {
                        checkboxBtn = null;
                    }
                    checkboxBtn = new Button
                    {
                        ImageSource = "RememberMeUnselected.png",
                        VerticalOptions = LayoutOptions.Start,
                        BackgroundColor = Color.Transparent
                    };
                    // Toggles the consent state by swapping between the selected and unselected
                    // image files.
                    checkboxBtn.Clicked += (e, i) =>
                    {
                        if ((checkboxBtn.ImageSource as FileImageSource).File == "RememberMeUnselected.png")
                        {
                            checkboxBtn.ImageSource = "RememberMeSelected.png";
                        }
                        else
                        {
                            checkboxBtn.ImageSource = "RememberMeUnselected.png";
                        }
                    };
                    stackLayoutForCheckBox.Children.Add(checkboxBtn);
                    var dallatiaPrivacyPolicyGesture = new TapGestureRecognizer();
                    // The handler on the privacy-policy link only writes to the console.
                    dallatiaPrivacyPolicyGesture.Tapped +=
                async (s, e) => {
                    Console.WriteLine("Dallatia Privacy Policy Tapped");
                };
                    Label dallatiaPrivacyPolicyLabel = new Label();
                    var dallatiaPrivacyPolicyFormattedString = new FormattedString();
                    dallatiaPrivacyPolicyFormattedString.Spans.Add(new Span { Text = "I agree to be informed regularly about Dallatia products, promotions and news. I understand and agree that Dallatia will use my data to personalize marketing communications.  I agree that the personal data that I provide can be shared with Dallatia Corporation plc in Ireland, Dallatia Corporation in the United States of America and for storage in electronic marketing databases hosted in Canada. Any use of my personal data will take place in compliance with the relevant and applicable data privacy laws and the ", ForegroundColor = (Color)Application.Current.Resources["TertiaryColor"] });
                    dallatiaPrivacyPolicyFormattedString.Spans.Add(new Span { Text = "Dallatia Privacy Policy", ForegroundColor = (Color)Application.Current.Resources["PrimaryColor"] });
                    dallatiaPrivacyPolicyFormattedString.Spans.Add(new Span { Text = ". I can withdraw my consent to receive marketing communications at any time by contacting Dallatia.", ForegroundColor = (Color)Application.Current.Resources["TertiaryColor"] });
                    dallatiaPrivacyPolicyLabel.FormattedText = dallatiaPrivacyPolicyFormattedString;
                    dallatiaPrivacyPolicyLabel.GestureRecognizers.Add(dallatiaPrivacyPolicyGesture);
                    dallatiaPrivacyPolicyLabel.Style = (Style)Resources["LocalBodyStyle"];
                    dallatiaPrivacyPolicyLabel.Margin = new Thickness(0,0,0,10);
                    stackLayoutForCheckBox.Children.Add(dallatiaPrivacyPolicyLabel);
                    ParentStackLayout.Children.Add(stackLayoutForCheckBox);
                    Button btn = new Button { Text = element.Name, TextColor = Color.White, BackgroundColor = (Color)Application.Current.Resources["PrimaryColor"], WidthRequest = 150, CornerRadius = 10, HorizontalOptions = LayoutOptions.Center };
                    btn.ClassId = element.Id;
                    // Validation, consent checking and posting all run from this handler through
                    // submitButtonClick.
                    btn.Clicked += (e, i) =>
                    {
                        this.submitButtonClick();
                    };
                    ParentStackLayout.Children.Add(btn);
                    // Removing the submit element keeps it out of both validation and the posted
                    // fieldValues.
                    vm.elementsList.Remove(element);
                }
                else
                {
                    // Unknown display types get a required-style label but no input control, so
                    // IsValid checks nothing for them, and their existing Value is posted as is.
                    Label lbl = new Label();
                    var formattedString = new FormattedString();
                    formattedString.Spans.Add(new Span { Text = element.Name, ForegroundColor = (Color)Application.Current.Resources["PrimaryColor"] });
                    formattedString.Spans.Add(new Span { Text = "*", ForegroundColor = Color.Red });
                    lbl.FormattedText = formattedString;
                    lbl.Style = (Style)Resources["LocalBodyStyle"];
                    ParentStackLayout.Children.Add(lbl);
                }
            }
                
        }
    }
}
