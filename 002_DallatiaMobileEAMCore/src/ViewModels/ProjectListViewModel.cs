/*
 * Keeps the observable list of projects behind the project list screen. GetProjects fetches the
 * projects from the web service and mirrors them into the local database. It falls back to the
 * database when the service reports an error. The view must assign the public command fields
 * ShowActivityViewCommand, UpdateProjectsCount, ShowAlertCommand and CloseActionSheetCommand
 * before any method that invokes them runs. A "ProjectUpdated" message empties the list and
 * reloads it when a user is signed in. Sorting, selecting by name, adding a product and deleting a
 * project all work on the same ProjectModelCollection or report through ShowAlertCommand.
 */
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class ProjectListViewModel : BaseViewModel
    {
        #region
        private ProjectModel selectedProject;
        public ICommand CloseActionSheetCommand;
        public ICommand ShowAlertCommand;
        public ICommand UpdateProjectsCount;
        public ICommand ShowActivityViewCommand;
        public ObservableCollection<ProjectModel> ProjectModelCollection { get; set; }
        /// <summary>
        /// Each holds "Asc" or "Desc", the direction the next sort by that key will use;
        /// SortProjects flips the one it used.
        /// </summary>
        public string SortOrderProjName { get; set; }
        public string SortOrderLocation { get; set; }
        /// <summary>
        /// A new Command is built on every read of this property; its string parameter chooses the
        /// sort key.
        /// </summary>
        public ICommand SortCommand => new Command<string>(SortProjects);
        #endregion

        #region -------------Properties --------
        public ProjectModel SelectedProject {
            get { return selectedProject; }
            set {
                if (selectedProject != value) {
                    selectedProject = value; RaisePropertyChanged("SelectedProject");
                }
            }
        }
        #endregion
        #region-----  Constructor -------
        public ProjectListViewModel()
        {
            ProjectModelCollection = new ObservableCollection<ProjectModel>();
            SortOrderProjName = "Asc";
            SortOrderLocation = "Asc";
            // The list is emptied even when App.CurrentUser is null, so without a user it stays
            // empty until another load fills it.
            MessagingCenter.Subscribe<App>(this, "ProjectUpdated", async (App sender) => {
                ProjectModelCollection.Clear();
                if(App.CurrentUser != null) {
                    await GetProjects();
                }
            });
        }

        /// <summary>
        /// Shows the activity view, loads, then updates the count and hides the activity view;
        /// those two calls sit after the try/catch, so they also run when the load throws.
        /// </summary>
        public async Task GetProjects()
        {
            ShowActivityViewCommand.Execute(true);
            try {
                var projectResponse = await WebService.QueryProjects();
                // A response carrying an "errorMessage" key counts as a failed sync and sends
                // control to the database branch below.
                if (!projectResponse.ContainsKey("errorMessage")) {
                    // Stored projects are deleted before parsing, so if parsing or a row then
                    // throws, the catch ends the load with the database emptied and nothing saved.
                    await App.Database.DeleteAllProjects();
                    var projects = JsonConvert.DeserializeObject<Dictionary<string, object>[]>(projectResponse["projects"].ToString());
                    if (projects.Length != 0) {
                        //Added to only clear the collection if the new collection has elements. This will retain the data if the sync fails, and we display the data from database.
                        ProjectModelCollection.Clear();
                    }
                    // With an empty array nothing is cleared or added, so the rows already on
                    // screen are saved back into the emptied database below.
                    foreach (var row in projects) {
                        // Only "projectID" may be absent. Every other key is indexed directly, so
                        // a missing key throws KeyNotFoundException. A null startDate or endDate
                        // makes DateTime.Parse throw. Both are caught below, and the rows added so
                        // far stay in the list.
                        var project = new ProjectModel() {
                            projectID = row.ContainsKey("projectID") ? row["projectID"]?.ToString() : null,
                            projectName = row["projectName"]?.ToString(),
                            projectStatus = row["projectStatus"]?.ToString(),
                            description = row["description"]?.ToString(),
                            startDate = DateTime.Parse(row["startDate"]?.ToString()),
                            endDate = DateTime.Parse(row["endDate"]?.ToString()),
                            address1 = row["address1"]?.ToString(),
                            address2 = row["address2"]?.ToString(),
                            city = row["city"]?.ToString(),
                            country = row["country"]?.ToString(),
                            zip = row["zip"]?.ToString(),
                            latLong = row["latLong"]?.ToString(),
                            notes = row["notes"]?.ToString(),
                            type = row["type"]?.ToString()
                        };
                        if (row.ContainsKey("products")) {
                            // Products arrive as a JSON array of string-to-string objects, and
                            // each must carry every key read below.
                            var componentResponse = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(row["products"].ToString());
                            foreach (var component in componentResponse) {
                                var compObj = new ProductModel();

                                compObj.SerialNumber = component["serialNumber"];
                                compObj.catalogNumber = component["catalogNumber"];
                                compObj.libraryProductId = component["libraryProductId"];
                                compObj.productImage = component["productImage"];
                                // Every product loaded here is marked as a favorite.
                                compObj.favoriteStatus = true;
                                compObj.AssemblyFlag = component["assemblyFlag"];
                                // Only the exact string "Y" sets localAuthStatus; "y", "N" or any
                                // other value gives false.
                                compObj.localAuthStatus = ((component["localAuthStatus"] == "Y")) ? true : false;
                                project.products.Add(compObj);
                            }
                        }
                        ProjectModelCollection.Add(project);
                    }
                    // Saved once the list is filled, so that a second load running at the same time
                    // (the list reloads on appearing and on "ProjectUpdated") cannot interleave its
                    // rows with these.
                    foreach (var project in ProjectModelCollection.ToList()) {
                        await App.Database.SaveProject(project); //Save project to DB
                    }
                }
                else {
                    //Get data from DB
                    var projectsFromDB = App.Database.GetAllProjects();
                    // On a service error the list is replaced by the stored projects;
                    // GetAllProjects is called synchronously here.
                    ProjectModelCollection.Clear();
                    foreach (var project in projectsFromDB) {
                        ProjectModelCollection.Add(project);
                    }
                }
            }
            catch (Exception ex) {
                // Failures are only written to the console; no alert is shown.
                Console.WriteLine(" GetProjects :  " + ex.Message);
            }
            UpdateProjectsCount.Execute(null);
            ShowActivityViewCommand.Execute(false);
        }

        /// <summary>
        /// Any criterion other than "Location" sorts by projectName. Each call sorts in its key's
        /// current direction and then flips it. On a new view model, two "Location" calls give
        /// cities A to Z, then Z to A, while the name direction stays "Asc".
        /// </summary>
        private void SortProjects(string sortCriteria)
        {
            List<ProjectModel> lstProjects = new List<ProjectModel>();
            if (sortCriteria == "Location")
            {
                if (SortOrderLocation == "Asc")
                {
                    lstProjects = ProjectModelCollection.OrderBy(project => project.city).ToList();
                    SortOrderLocation = "Desc";
                } else
                {
                    lstProjects = ProjectModelCollection.OrderByDescending(project => project.city).ToList();
                    SortOrderLocation = "Asc";
                }
            } else if (SortOrderProjName == "Asc")
            {
                lstProjects = ProjectModelCollection.OrderBy(project => project.projectName).ToList();
                SortOrderProjName = "Desc";
            } else
            {
                lstProjects = ProjectModelCollection.OrderByDescending(project => project.projectName).ToList();
                SortOrderProjName = "Asc";
            }

            // Clearing and re-adding keeps the same ObservableCollection instance, so bindings to
            // it see the new order.
            ProjectModelCollection.Clear();
            foreach (var project in lstProjects)
            {
                ProjectModelCollection.Add(project);
            }

            // The sort action sheet is closed after every sort.
            CloseActionSheetCommand.Execute(null);
        }

        /// <summary>
        /// Matching is exact and case-sensitive, and every item is checked. With duplicate names
        /// the last match wins; with no match SelectedProject ends null.
        /// </summary>
        public void SetSelectedProject(string projectName) {
            SelectedProject = null;
            foreach(var project in ProjectModelCollection) {
                if(project.projectName == projectName) {
                    SelectedProject = project;
                }
            }
        }

        public async Task AddProductToProjectCall(ProjectModel project, ProductModel product)
        {
            try {
                // The flag is set before the call and stays true even when the service rejects the
                // product.
                product.IsSelectedToAddInProject = true;
                var lstComponents = new List<ProductModel>();
                lstComponents.Add(product);
                // The single product is sent to the service as a one-item list.
                var projectResponse = await WebService.UpdateEpasProjectsProducts(project, lstComponents);
                // Success means errorCode or statusCD equals "ERRCD00"; any other reply is treated
                // as an error.
                if ((projectResponse.ContainsKey("errorCode") && projectResponse["errorCode"].ToString() == "ERRCD00") || (projectResponse.ContainsKey("statusCD") && projectResponse["statusCD"].ToString() == "ERRCD00"))
                {
                    var alertData = new Dictionary<string, string> {
                        { "type", AppResource.SuccessText },
                        { "errorMessage", AppResource.ProjSuccAddProjText }
                    };
                    ShowAlertCommand.Execute(alertData);
                    // The product joins the local project only after a successful reply, and after
                    // the success alert is requested.
                    project.products.Add(product);
                }
                else {
                    // A reply without "errorMessage" throws here, and the catch turns that into
                    // the generic error alert.
                    var alertData = new Dictionary<string, string> {
                        { "type", AppResource.ErrorText },
                        { "errorMessage", projectResponse["errorMessage"].ToString() }
                    };
                    ShowAlertCommand.Execute(alertData);
                }
            }
            catch (Exception ex) {
                Console.WriteLine(" Add Product to Project :  " + ex.Message);
                var alertData = new Dictionary<string, string> {
                    { "type", AppResource.ErrorText },
                    { "errorMessage", AppResource.ErrorOccuredText }
                };
                ShowAlertCommand.Execute(alertData);
            }
        }

        /// <summary>
        /// Asks the service to apply action to the project and reports the outcome with an alert;
        /// ProjectModelCollection and the database are not changed here.
        /// </summary>
        public async Task DeleteMyProject(ProjectModel project, string action)
        {
            try {
                var projects = await WebService.UpdateEpasProjects(project, action);
                if ((projects.ContainsKey("errorCode") && projects["errorCode"].ToString() == "ERRCD00") || (projects.ContainsKey("statusCD") && projects["statusCD"].ToString() == "ERRCD00"))
                {
                    var alertData = new Dictionary<string, string> {
                        { "type", AppResource.SuccessText },
                        { "errorMessage", AppResource.ProjDelSuccText }
                    };
                    ShowAlertCommand.Execute(alertData);
                }
                else {
                    var alertData = new Dictionary<string, string> {
                        { "type", AppResource.ErrorText },
                        { "errorMessage", projects["errorMessage"].ToString() }
                    };
                    ShowAlertCommand.Execute(alertData);
                }
            }
            catch (Exception ex) {
                Console.WriteLine(" Delete My Project :  " + ex.Message);
                var alertData = new Dictionary<string, string> {
                    { "type", AppResource.ErrorText },
                    { "errorMessage", AppResource.ErrorOccuredText }
                };
                ShowAlertCommand.Execute(alertData);
            }
        }
        #endregion
    }
}
