/*
 * Holds a bindable collection of test names and descriptions read from the key "TestNameDescList".
 */
using Newtonsoft.Json;
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class TestNameDescListModel : BindableBase
    {
        #region Properties

        ObservableCollection<TestNameDescModel> testNameDescList;
        [JsonProperty("TestNameDescList")]
        public ObservableCollection<TestNameDescModel> TestNameDescList
        {
            get { return testNameDescList; }
            set
            {
                // Compares references, so only assigning a different collection raises this event;
                // adding to the existing collection is announced by ObservableCollection itself.
                if (value != testNameDescList)
                {
                    testNameDescList = value;
                    RaisePropertyChanged("TestNameDescList");
                }
            }
        }
        #endregion
    }
}
