using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// Reply of TestReportNames. AvailableTokens "-1" marks a user without group credits;
    /// TestNames notifies when the list is replaced, as the page binds it.
    /// </summary>
    public class TestNameListModel : BindableBase
    {
        #region Properties

        public string ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        public string AvailableTokens { get; set; }

        ObservableCollection<TestNameModel> testNames;
        public ObservableCollection<TestNameModel> TestNames
        {
            get { return testNames; }
            set
            {
                if (value != testNames)
                {
                    testNames = value;
                    RaisePropertyChanged("TestNames");
                }
            }
        }
        #endregion
    }
}
