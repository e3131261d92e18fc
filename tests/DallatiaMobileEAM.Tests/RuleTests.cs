using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dallatia.Mobile.EAM.Core;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Services;
using Xunit;

namespace DallatiaMobileEAM.Tests
{
    public class RuleTests
    {
        [Fact]
        public void UserLookupIsSentInChunksOfThirty()
        {
            var ids = Enumerable.Range(1, 65).Select(i => "E" + i).ToList();

            List<List<string>> chunks = ids.SplitList<string>(30);

            Assert.Equal(new[] { 30, 30, 5 }, chunks.Select(c => c.Count));
            Assert.Equal(ids, chunks.SelectMany(c => c));
        }

        // Where a request goes: scheme, host, port and gateway path come from DevAppSettings.json.
        [Fact]
        public void GatewayRequestsGoToTheAddressInTheSettings()
        {
            App.APIKey = new GetKeys { APIKey = "key", APISecrete = "secret" };
            var service = new WebServices();

            Assert.Equal("http://127.0.0.1:5080/gpas/v1/app/SerialInfo?apiKey=key&apiSecret=secret", service.BuildUri("SerialInfo").ToString());
            Assert.Equal("http://127.0.0.1:5080/gpas/v1/validateSerial?apiKey=key&apiSecret=secret", service.BuildUri("validateSerial", false).ToString());
            Assert.Equal("http://127.0.0.1:5080/order-documents/enovia/v1/documents?order-number=4500",
                service.BuildUri("order-documents/enovia/@/documents?order-number=4500", true, true).ToString());
        }

        // How scanned text splits into a serial and a catalogue number.
        [Fact]
        public void ScannedTextSplitsIntoSerialAndCatalogueNumber()
        {
            var both = CommonHelperUtility.ParseScanResult("s=SER-0001&c=CAT-100");
            Assert.Equal("SER-0001", both["SerialNum"]);
            Assert.Equal("CAT-100", both["CatalogNum"]);

            var url = CommonHelperUtility.ParseScanResult("https://qr.example/?s=SER-0002");
            Assert.Equal("SER-0002", url["SerialNum"]);
            Assert.False(url.ContainsKey("CatalogNum"));

            Assert.Equal("CAT-200", CommonHelperUtility.ParseScanResult("CAT-200")["CatalogNum"]);
            Assert.Equal("SER-00000000000003", CommonHelperUtility.ParseScanResult("SER-00000000000003")["SerialNum"]);
            Assert.Empty(CommonHelperUtility.ParseScanResult("s=SER-0004"));
        }

        // A library product is stored in SQLite and read back with its specifications and resources.
        [Fact]
        public async Task ProductIsStoredAndReadBack()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            var database = new DatabaseService(Path.Combine(folder, "Epic.db3"));
            var product = new ProductModel { SerialNumber = "SER-0001", catalogNumber = "CAT-100", favoriteStatus = true };
            product.GeneralSpecifications["Product Name"] = "Breaker";
            product.Resources.Add(new ResourceModel { ResourceName = "Manuals" });

            await database.SaveProduct(product);
            ProductModel stored = database.GetProductWithCatNo("CAT-100");

            Assert.Equal("SER-0001", stored.SerialNumber);
            Assert.True(stored.favoriteStatus);
            Assert.Equal("Breaker", stored.GeneralSpecifications["Product Name"]);
            Assert.Equal("Manuals", stored.Resources.Single().ResourceName);
            Assert.Null(database.GetProductWithCatNo("CAT-999"));
        }
    }
}
