using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Services
{
    /// <summary>
    /// Database service class.
    /// </summary>
    public class DatabaseService
    {
        /// <summary>
        /// The db connection
        /// </summary>
        readonly SQLite.SQLiteAsyncConnection dbConnection;

        /// <summary>
        /// Used only to build the raw SQL in the purchase queries, so it must match the table name
        /// SQLite-net creates for PurchaseTransaction.
        /// </summary>
        string PurchaseTransactionsTableName = "PurchaseTransaction";

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseService" /> class.
        /// </summary>
        /// <param name="dbPath">The database path.</param>
        public DatabaseService(string dbPath)
        {
            // The second argument stores DateTime values as ticks, so dates written here must be
            // read back through this same setting.
            dbConnection = new SQLite.SQLiteAsyncConnection(dbPath, true);

            // Tables are created synchronously so every later query in this class can assume they
            // exist; CreateTableAsync adds any missing columns for a model but leaves existing
            // rows alone.
            dbConnection.CreateTableAsync<ProductDatabaseModel>().Wait();
            dbConnection.CreateTableAsync<ScanHistoryModel>().Wait();
            dbConnection.CreateTableAsync<DocumentModel>().Wait();
            dbConnection.CreateTableAsync<ProjectDatabaseModel>().Wait();
            dbConnection.CreateTableAsync<OfflineSyncModel>().Wait();
            dbConnection.CreateTableAsync<RecentProductDatabaseModel>().Wait();
            dbConnection.CreateTableAsync<PurchaseTransaction>().Wait();

            // Both alter methods are async void and are not awaited, so the constructor can return
            // before the ALTER statements finish, and any exception they raise does not reach the
            // caller.
            AlterScanHistoryTable();

            AlterTables();

        }

        /// <summary>
        /// Runs once per construction and is idempotent only through the column-count check, so a
        /// second run on an upgraded table does nothing.
        /// </summary>
        async void AlterScanHistoryTable()
        {
            //Adds the IsAssembly column if the Scan History table has the old schema.
            if (dbConnection.GetTableInfoAsync("ScanHistoryModel").Result.Count < 10)
            {
                // Rows that existed before the column was added read as 'N'.
                await dbConnection.ExecuteAsync("ALTER TABLE ScanHistoryModel ADD COLUMN IsAssembly varchar2(1) DEFAULT 'N';");
            }
        }

        /// <summary>
        /// The thresholds 39 and 5 are column counts of the current models; adding a property to
        /// ProductDatabaseModel or DocumentModel moves the count that a fresh table reports.
        /// </summary>
        async void AlterTables()
        {
            //Adds the regional and document language columns if the Product table has the old schema.
            if (dbConnection.GetTableInfoAsync("ProductDatabaseModel").Result.Count < 39)
            {
                // The two Product columns are added together, so a table that already has only one
                // of them would fail on the duplicate column and skip the other.
                await dbConnection.ExecuteAsync("ALTER TABLE ProductDatabaseModel ADD COLUMN IsRegional varchar2(1) DEFAULT 'N';");
                await dbConnection.ExecuteAsync("ALTER TABLE ProductDatabaseModel ADD COLUMN DocLanguageList varchar2(25);");
            }

            //Adds the Language column if the Document table has the old schema.
            if (dbConnection.GetTableInfoAsync("DocumentModel").Result.Count < 5)
            {
                // Existing documents default to 'en_US' so language filtering still finds them.
                await dbConnection.ExecuteAsync("ALTER TABLE DocumentModel ADD COLUMN Language varchar2(10) DEFAULT 'en_US';");
            }
        }

        /// <summary>
        /// Gets all the products as a list of ProductModel.
        /// </summary>
        /// <returns>The all products.</returns>
        public List<ProductModel> GetAllProducts()
        {
            // Blocks on .Result, so a call from the UI thread waits for the whole table to load.
            Task<List<ProductDatabaseModel>> task = dbConnection.Table<ProductDatabaseModel>().ToListAsync();
            List<ProductModel> products = new List<ProductModel>();
            foreach (ProductDatabaseModel product in task.Result)
            {
                products.Add(ProductModelConverter.DatabaseToProductModelConversion(product));
            }
            return products;
        }
        /// <summary>
        /// Gets a product from Products table with catNo
        /// </summary>
        /// <returns>The product with category number.</returns>
        /// <param name="catNo">Cat no.</param>
        public ProductModel GetProductWithCatNo(string catNo)
        {
            // FirstOrDefaultAsync yields null when no row matches, and that null is passed on to
            // the converter.
            return ProductModelConverter.DatabaseToProductModelConversion(dbConnection.Table<ProductDatabaseModel>().Where(product => product.catalogNumber == catNo).FirstOrDefaultAsync().Result);
        }

        /// <summary>
        /// Saves the product.
        /// </summary>
        /// <returns>The product.</returns>
        /// <param name="product">Product.</param>
        public async Task SaveProduct(ProductModel product)
        {
            ProductDatabaseModel databaseModel = ProductModelConverter.ProductToDatabaseModelConversion(product);
            // Inserts without checking for an existing catalog number, so saving the same product
            // twice leaves two rows.
            await dbConnection.InsertAsync(databaseModel);
        }

        /// <summary>
        /// Deletes all the products in Product Table..
        /// </summary>
        /// <returns>The all products.</returns>
        public async Task<int> DeleteAllProducts()
        {
            // The condition matches every row that has a catalog number; rows whose catalogNumber
            // is null stay.
            return await dbConnection.Table<ProductDatabaseModel>().DeleteAsync(product => product.catalogNumber != null);
        }

        /// <summary>
        /// Gets the scan history.
        /// </summary>
        /// <returns>The scan history of the current user.</returns>
        public List<ScanHistoryModel> GetScanHistory()
        {
            // Loads every user's history and filters in memory against App.CurrentUser.
            Task<List<ScanHistoryModel>> task = dbConnection.Table<ScanHistoryModel>().ToListAsync();
            List<ScanHistoryModel> scanHistoryModel = new List<ScanHistoryModel>();
            foreach (ScanHistoryModel scanHistory in task.Result)
            {
                // A signed-in user sees only their own rows, compared without case. Rows saved
                // with an empty UserId are skipped while someone is signed in.
                if (App.CurrentUser != null && scanHistory.UserId != null)
                {
                    if (scanHistory.UserId.Equals(App.CurrentUser.EpicId, StringComparison.OrdinalIgnoreCase))
                    {
                        scanHistoryModel.Add(scanHistory);
                    }
                }
                else if (scanHistory.UserId == null || scanHistory.UserId.Equals(string.Empty))
                {
                    scanHistoryModel.Add(scanHistory);
                }
            }
            return scanHistoryModel;
        }

        /// <summary>
        /// Gets the scan history with title.
        /// </summary>
        /// <returns>The scan history with title.</returns>
        /// <param name="title">Title.</param>
        public ScanHistoryModel GetScanHistoryWithTitle(string title)
        {
            // The returned Task is never null, so the else branch never runs; a missing title
            // gives null through Result.
            Task<ScanHistoryModel> scanHistory = dbConnection.Table<ScanHistoryModel>().Where(scanHistory => scanHistory.Title == title).FirstOrDefaultAsync();
            if (scanHistory != null)
                return scanHistory.Result;
            else
                return null;
        }

        /// <summary>
        /// Saves the scan history.
        /// </summary>
        /// <returns>The scan history.</returns>
        /// <param name="scanHistory">Scan history.</param>
        public string SaveScanHistory(ScanHistoryModel scanHistory)
        {
            // UserId is always set, to the EpicId or to empty, so GetScanHistory can tell owned
            // rows from anonymous ones.
            if (App.CurrentUser != null)
            {
                if (!string.IsNullOrEmpty(App.CurrentUser.EpicId))
                {
                    scanHistory.UserId = App.CurrentUser.EpicId;
                }
                else
                { scanHistory.UserId = string.Empty; }
            }
            else
            {
                scanHistory.UserId = string.Empty;
            }

            // Url, SerialNo and CatalogNo must be non-null here or this throws. A non-http value
            // is treated as raw scan text and moves into Title with Url cleared. For example, Url
            // "ABC123" gives Title "ABC123" and Url "".
            if (!scanHistory.Url.StartsWith("http", StringComparison.Ordinal))
            {
                scanHistory.Title = scanHistory.Url;
                scanHistory.Url = "";
            }
            else if (scanHistory.SerialNo.Length > 0)
            {
                scanHistory.Title = scanHistory.SerialNo;
                if (scanHistory.CatalogNo.Length > 0)
                {
                    scanHistory.SubTitle = scanHistory.CatalogNo;
                }
            }
            else if(scanHistory.SerialNo.Length == 0 && scanHistory.CatalogNo.Length > 0)
            {
                scanHistory.Title = scanHistory.CatalogNo;
            }
            else
            {
                scanHistory.Title = scanHistory.Url;
            }
            // The insert is not awaited, so the returned title can come back before the row is
            // written, and an insert failure goes unnoticed.
            dbConnection.InsertAsync(scanHistory);
            return scanHistory.Title;
        }

        /// <summary>
        /// Updates the scan history.
        /// </summary>
        /// <param name="scanHistory">Scan history.</param>
        public void UpdateScanHistory(ScanHistoryModel scanHistory)
        {
            // Not awaited either; callers get no completion or error signal.
            dbConnection.UpdateAsync(scanHistory);
        }

        /// <summary>
        /// Deletes all scan history.
        /// </summary>
        /// <returns>The all scan history.</returns>
        public async Task<int> DeleteAllScanHistory()
        {
            // Deletes all users' history, not just the current user's. Rows with a null Title
            // stay.
            return await dbConnection.Table<ScanHistoryModel>().DeleteAsync(scanHistory => scanHistory.Title != null);
        }

        /// <summary>
        /// Deletes the scan history.
        /// </summary>
        /// <param name="title">Title.</param>
        public async Task<int> DeleteScanHistory(string title)
        {
            // Deletes every row with this title, for every user.
            return await dbConnection.Table<ScanHistoryModel>().DeleteAsync(scanHistory => scanHistory.Title == title);
        }
        public async Task<int> DeleteScanHistoryWithUrl(string url)
        {
            return await dbConnection.Table<ScanHistoryModel>().DeleteAsync(scanHistory => scanHistory.Url == url);
        }

        /// <summary>
        /// Saves the document into Document Table.
        /// </summary>
        /// <returns>The document.</returns>
        /// <param name="document">Document.</param>
        public async Task SaveDocument(DocumentModel document)
        {
            // DocumentName acts as the unique key: a second document with the same name is
            // silently not stored.
            DocumentModel savedDocument = dbConnection.Table<DocumentModel>().Where(d => d.DocumentName == document.DocumentName).FirstOrDefaultAsync().Result;
            if (savedDocument == null)
            {
                await dbConnection.InsertAsync(document);
            }
        }

        /// <summary>
        /// Gets all the documents saved.
        /// </summary>
        /// <returns>The all documents.</returns>
        public List<DocumentModel> GetAllDocuments()
        {
            return dbConnection.Table<DocumentModel>().ToListAsync().Result;
        }

        /// <summary>
        /// Returns the remaining documents after the delete, so the caller can rebind without a
        /// second query.
        /// </summary>
        public async Task<List<DocumentModel>> DeleteDocumentAsyc(string DocumentName)
        {
            await dbConnection.Table<DocumentModel>().DeleteAsync(x => x.DocumentName == DocumentName);
            return dbConnection.Table<DocumentModel>().ToListAsync().Result;
        }

        /// <summary>
        /// Gets all the Projects as a list of ProjectModel.
        /// </summary>
        /// <returns>The all Projects.</returns>
        public List<ProjectModel> GetAllProjects()
        {
            Task<List<ProjectDatabaseModel>> task = dbConnection.Table<ProjectDatabaseModel>().ToListAsync();
            List<ProjectModel> projects = new List<ProjectModel>();
            foreach (ProjectDatabaseModel project in task.Result)
            {
                projects.Add(ProjectModelConverter.DatabaseToProjectModelConversion(project));
            }
            return projects;
        }

        /// <summary>
        /// Gets a project from Projects table with projectID
        /// </summary>
        /// <returns>The project with the id.</returns>
        /// <param name="projectID">Project id.</param>
        public ProjectModel GetProjectWithId(string projectID)
        {
            // A missing project id gives null through the converter, and SaveProject relies on
            // that null to decide whether to insert.
            return ProjectModelConverter.DatabaseToProjectModelConversion(dbConnection.Table<ProjectDatabaseModel>().Where(projects => projects.projectID == projectID).FirstOrDefaultAsync().Result);
        }

        /// <summary>
        /// Saves the project.
        /// </summary>
        /// <returns>The project.</returns>
        /// <param name="project">Project.</param>
        public async Task SaveProject(ProjectModel project)
        {
            // Projects are deduplicated by projectID; an existing project is not updated.
            if (GetProjectWithId(project.projectID) == null)
            {
                ProjectDatabaseModel databaseModel = ProjectModelConverter.ProjectToDatabaseModelConversion(project);
                await dbConnection.InsertAsync(databaseModel);
            }
        }

        /// <summary>
        /// Deletes all the projects in Projects Table..
        /// </summary>
        /// <returns>The all Projects.</returns>
        public async Task<int> DeleteAllProjects()
        {
            // Clears the table except rows with a null projectID.
            return await dbConnection.Table<ProjectDatabaseModel>().DeleteAsync(project => project.projectID != null);
        }

        #region OFFLINE SYNC

        /// <summary>
        /// Gets All Offline Data
        /// </summary>
        /// <returns>Offlinemodel list.</returns>
        public List<OfflineSyncModel> GetOfflineData()
        {
            return dbConnection.Table<OfflineSyncModel>().ToListAsync().Result;
        }

        /// <summary>
        /// Saves the offline data.
        /// </summary>
        /// <returns>task.</returns>
        /// <param name="offlineModel">Offline Model.</param>
        public async Task SaveOfflineData(OfflineSyncModel offlineModel)
        {
            await dbConnection.InsertAsync(offlineModel);
        }

        /// <summary>
        /// Deletes the offline data
        /// </summary>
        /// <returns>task.</returns>
        /// <param name="offlineModel">Offline model.</param>
        public async Task<int> DeleteOfflineData(OfflineSyncModel offlineModel)
        {
            return await dbConnection.DeleteAsync(offlineModel);
        }


        #endregion

        #region RECENT PRODUCTS
        /// <summary>
        /// Gets all recent the products as a list of ProductModel.
        /// </summary>
        /// <returns>The all recent products.</returns>
        public List<ProductModel> GetRecentProducts()
        {
            // Filtered per user the same way as GetScanHistory.
            Task<List<RecentProductDatabaseModel>> task = dbConnection.Table<RecentProductDatabaseModel>().ToListAsync();
            List<ProductModel> products = new List<ProductModel>();
            foreach (RecentProductDatabaseModel product in task.Result)
            {
                if (App.CurrentUser != null && product.UserId != null)
                {
                    if (product.UserId.Equals(App.CurrentUser.EpicId, StringComparison.OrdinalIgnoreCase))
                    {
                        products.Add(ProductModelConverter.RecentDatabaseToProductModelConversion(product));
                    }
                }
                else if (product.UserId == null || product.UserId.Equals(string.Empty))
                {
                    products.Add(ProductModelConverter.RecentDatabaseToProductModelConversion(product));
                }
            }
            return products;
        }
        /// <summary>
        /// Gets a recent product from RecentProducts table with catNo
        /// </summary>
        /// <returns>The recent product with category number.</returns>
        /// <param name="catNo">Cat no.</param>
        public ProductModel GetRecentProductWithCatNo(string catNo)
        {
            return ProductModelConverter.RecentDatabaseToProductModelConversion(dbConnection.Table<RecentProductDatabaseModel>().Where(product => product.catalogNumber == catNo).FirstOrDefaultAsync().Result);
        }

        /// <summary>
        /// Saves the recent product.
        /// </summary>
        /// <returns>The recent product.</returns>
        /// <param name="product">Product.</param>
        public async Task SaveRecentProduct(ProductModel product)
        {
            // Caps the current user's list at five. Once it is full without this product the oldest
            // entry, the first one returned, is removed before the new one is added.
            if (GetRecentProducts().Count(recent => recent.catalogNumber != product.catalogNumber) >= 5)
            {
                await DeleteRecentProduct(null);
            }

            // A product that is already in the list is removed and reinserted, so it moves to the
            // newest position.
            if (GetRecentProductWithCatNo(product.catalogNumber) != null)
            {
                await DeleteRecentProduct(product.catalogNumber);
            }

            RecentProductDatabaseModel databaseModel = ProductModelConverter.ProductToRecentDatabaseModelConversion(product);
            if (App.CurrentUser != null)
            {
                if (!string.IsNullOrEmpty(App.CurrentUser.EpicId))
                {
                    databaseModel.UserId = App.CurrentUser.EpicId;
                }
                else
                { databaseModel.UserId = string.Empty; }
            }
            else
            {
                databaseModel.UserId = string.Empty;
            }
            await dbConnection.InsertAsync(databaseModel);
            // Listeners subscribed to "RecentProductsChanged" on App refresh after every save.
            MessagingCenter.Send<App>(Application.Current as App, "RecentProductsChanged");
        }

        /// <summary>
        /// Deletes all recent products in RecentProducts Table based on data csae.
        /// </summary>
        /// <returns>The all recent products.</returns>
        public async Task<int> DeleteRecentProduct(string catlogNumber = null)
        {
            string catNo = catlogNumber;
            if (string.IsNullOrEmpty(catNo))
            {
                ProductModel product = GetRecentProducts().FirstOrDefault();
                catNo = product.catalogNumber;
            }
            // Matches on catalog number alone, so the same product is removed for all users.
            return await dbConnection.Table<RecentProductDatabaseModel>().DeleteAsync(prod => prod.catalogNumber == catNo);
        }
        #endregion

        /// <summary>
        /// Gets the new title for Scan history..
        /// </summary>
        /// <returns>The new title.</returns>
        string GetNewTitle()
        {
            string title = "Scan 1";
            ScanHistoryModel scanHistory = GetScanHistory().LastOrDefault();
            if (scanHistory != null)
            {
                int titleNumber = int.Parse(scanHistory.Title.Split(' ').LastOrDefault());
                title = "Scan " + (titleNumber + 1).ToString();
            }
            return title;
        }

        public List<PurchaseTransaction> GetAllPendingPurchases()
        {
            // The status literal is fixed in the code; only the table name is formatted in.
            string sqlCommand = string.Format("SELECT * FROM [{0}] WHERE [Status] = '{1}'", PurchaseTransactionsTableName, "ServerPending");
            Task<List<PurchaseTransaction>> purchaseTask = dbConnection.QueryAsync<PurchaseTransaction>(sqlCommand);
            List<PurchaseTransaction> purchaseTransactions = new List<PurchaseTransaction>();
            foreach (var purchase in purchaseTask.Result)
            {
                purchaseTransactions.Add(purchase);
            }
            return purchaseTransactions;
        }

        public async Task<List<PurchaseTransaction>> GetAllPendingPurchasesBySerialNumber(string SerialNumber) 
        {
            // Throws if App.CurrentUser is null, since EpicId is read inside the query.
            return await dbConnection.Table<PurchaseTransaction>().Where(p => p.SerialNumber == SerialNumber && p.UserID == App.CurrentUser.EpicId && p.Status == "ServerPending").ToListAsync();
        }

        public async Task<bool> SavePurchase(PurchaseTransaction purchase)
        {
            // InsertAsync returns the number of rows added, so 0 means nothing was stored.
            if (await dbConnection.InsertAsync(purchase) > 0)
            {
                return true;
            }
            return false;
        }

        public async Task<bool> UpdatePurchaseStatus(PurchaseTransaction purchase, string oldStatus, string newStatus)
        {
            // Matching on oldStatus makes this a compare-and-set: if the row has already moved to
            // another status, nothing changes and false is returned.
            string sqlCommand = string.Format("Update [{0}] Set [Status] = ? WHERE [SerialNumber] = ? AND [UserID] = ? AND [ReportID] = ? AND [Status] = ?", PurchaseTransactionsTableName);
            if (await dbConnection.ExecuteAsync(sqlCommand, newStatus, purchase.SerialNumber, purchase.UserID, purchase.ReportID, oldStatus) > 0)
            {
                return true;
            }
            return false;
        }

        public async Task<bool> DeletePurchase(PurchaseTransaction purchase)
        {
            // Removes the row whatever its status.
            string sqlCommand = string.Format("Delete from [{0}] WHERE [SerialNumber] = ? AND [UserID] = ? AND [ReportID] = ?", PurchaseTransactionsTableName);
            if (await dbConnection.ExecuteAsync(sqlCommand, purchase.SerialNumber, purchase.UserID, purchase.ReportID) > 0)
            {
                return true;
            }
            return false;
        }

        public async Task DeletePurchaseByStatus(string status)
        {
            string sqlCommand = string.Format("Delete from [{0}] WHERE [Status] = ? ", PurchaseTransactionsTableName);
            await dbConnection.ExecuteAsync(sqlCommand, status);
        }
        }
}
