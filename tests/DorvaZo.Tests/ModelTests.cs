/*
 * Checks the Evvito API interface models on a sample shipment from TwoPackages, built fresh for
 * each test with two packages holding one and two labels, and with only the shipment itself
 * carrying ID 42. FixEvvitoShipmentIds copies that ID down and numbers the children; the XML and
 * summary tests call it first, so their asserts on child numbering and copied IDs depend on it.
 * Other tests cover packing shipment IDs, the plain-text integer list formatter, adding service
 * responses and numbering list and collection entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Text;
using System.Threading.Tasks;
using Evvito.API.Interface;
using Evvito.API.Interface.Collections;
using Evvito.API.Interface.ResponseObject;
using Evvito.API.Interface.ServiceSelection;
using Evvito.API.Interface.ShipmentList;
using Evvito.API.Interface.Utility;
using Evvito.API.Interface.Utility.MediaTypeFormatters;
using Xunit;

namespace DorvaZo.Tests
{
    public class ModelTests
    {
        private static Shipment TwoPackages()
        {
            // package(n) builds a package with n blank labels, an empty customs declaration and
            // two item declarations, none of them with IDs or order numbers.
            Func<int, Package> package = labels => new Package()
            {
                PackageShippingInfo = new PackageShippingInfo() { Labels = Enumerable.Range(0, labels).Select(_ => new ShipmentLabel()).ToList() },
                PackageCustomsDeclaration = new PackageCustomsDeclaration(),
                ItemLevelDeclarations = new List<ItemLevelDeclaration>() { new ItemLevelDeclaration(), new ItemLevelDeclaration() }
            };
            var shipment = new Shipment()
            {
                EvvitoShipmentId = 42,
                Account = "alice",
                Reference1 = "REF1",
                ContentsDescription = "Books",
                ServiceInfo = new ServiceIdTriple() { ServiceProviderId = 3, ServiceId = 7, ServiceCustomerUID = 9 },
                ShippingInfo = new ShippingInfo() { CourierTrackingNumber = "TRK1", ServiceName = "Next day" },
                DeliveryAddress = new Address() { ContactName = "Ann", CompanyName = "Acme", Postcode = "SW1A 1AA", Country = "GB" },
                CustomsDeclarationInfo = new ShipmentCustomsInfo(),
                Packages = new List<Package>() { package(1), package(2) },
                Enhancements = new List<Enhancement>() { new Enhancement() },
                ShipmentTags = new List<ShipmentTag>() { new ShipmentTag() { Tag = "urgent" }, new ShipmentTag() { Tag = "fragile" } }
            };
            // CollectionDetails is not set above, so this relies on Shipment creating it.
            shipment.CollectionDetails.CollectionDate = new DateTime(2026, 12, 14);
            return shipment;
        }

        [Fact]
        public void ShipmentSurvivesAnXmlRoundTripAndADtdIsRefused()
        {
            Shipment shipment = TwoPackages();
            // Numbering before serialising means the LabelOrder values checked after the round
            // trip come from FixEvvitoShipmentIds and must survive the XML.
            shipment.FixEvvitoShipmentIds();
            string xml = new ObjectToXMLString(shipment).XML;

            var back = (Shipment)new XMLStringToObject(new Shipment(), xml).MyObject;

            Assert.Equal(42, back.EvvitoShipmentId);
            Assert.Equal("SW1A 1AA", back.DeliveryAddress.Postcode);
            Assert.Equal(7, back.ServiceInfo.ServiceId);
            Assert.Equal(new[] { 1, 2 }, back.Packages.Select(p => p.PackageShippingInfo.Labels.Count));
            Assert.Equal(new[] { 0, 1 }, back.Packages[1].PackageShippingInfo.Labels.Select(l => l.LabelOrder));
            Assert.Equal(2, back.Packages[0].ItemLevelDeclarations.Count);
            Assert.Single(back.Enhancements);
            Assert.Equal(new[] { "urgent", "fragile" }, back.ShipmentTags.Select(t => t.Tag));
            Assert.Equal(new DateTime(2026, 12, 14), back.CollectionDetails.CollectionDate);

            // Puts a DOCTYPE with an internal entity before the root element; XMLStringToObject
            // must refuse it with InvalidOperationException rather than read it.
            string withDtd = xml.Replace("<Shipment ", "<!DOCTYPE Shipment [<!ENTITY x \"y\">]><Shipment ");
            Assert.Throws<InvalidOperationException>(() => new XMLStringToObject(new Shipment(), withDtd));
        }

        [Fact]
        public void FixEvvitoShipmentIdsNumbersEveryChild()
        {
            Shipment shipment = TwoPackages();

            // Expected numbering: package i gets Order i and ID 42, its shipping info and customs
            // declaration share that Order, and label j and item declaration j of package i both
            // become (42, i, j), so package 1's labels read (42, 1, 0) and (42, 1, 1).
            shipment.FixEvvitoShipmentIds();

            Assert.Equal(42, shipment.ServiceInfo.EvvitoShipmentId);
            Assert.Equal(42, shipment.ShippingInfo.EvvitoShipmentId);
            Assert.Equal(42, shipment.CustomsDeclarationInfo.EvvitoShipmentId);
            Assert.All(shipment.Enhancements, e => Assert.Equal(42, e.EvvitoShipmentId));
            Assert.All(shipment.ShipmentTags, t => Assert.Equal(42, t.EvvitoShipmentId));
            for (int i = 0; i < 2; i++)
            {
                Package p = shipment.Packages[i];
                Assert.Equal((42L, i), (p.EvvitoShipmentId, p.Order));
                Assert.Equal(i, p.PackageCustomsDeclaration.Order);
                Assert.Equal((42L, i), (p.PackageShippingInfo.EvvitoShipmentId, p.PackageShippingInfo.Order));
                Assert.Equal(Enumerable.Range(0, i + 1).Select(j => (42L, i, j)),
                    p.PackageShippingInfo.Labels.Select(l => (l.EvvitoShipmentId, l.Order, l.LabelOrder)));
                Assert.Equal(new[] { (42L, i, 0), (42L, i, 1) },
                    p.ItemLevelDeclarations.Select(d => (d.EvvitoShipmentId, d.Order, d.ItemLevelDeclarationOrder)));
            }
        }

        [Fact]
        public void SummaryCopiesTheShipmentAndItsServiceWithoutTheShipmentId()
        {
            Shipment shipment = TwoPackages();
            shipment.FixEvvitoShipmentIds();

            var summary = new ShipmentSummary(shipment);

            Assert.Equal((42L, "alice", "REF1", "Books"), (summary.EvvitoShipmentId, summary.Account, summary.Reference1, summary.ContentsDescription));
            Assert.Equal(("Ann", "Acme", "SW1A 1AA", "GB"), (summary.DeliveryContactName, summary.DeliveryCompanyName, summary.DeliveryPostcode, summary.DeliveryCountry));
            Assert.Equal((2, "TRK1", "Next day"), (summary.PackageCount, summary.CourierTrackingNumber, summary.ServiceName));
            Assert.Equal(new DateTime(2026, 12, 14), summary.CollectionDate);
            // ServiceInfo is a copy whose EvvitoShipmentId stays 0, although the shipment's own
            // ServiceInfo carries 42 after numbering; the tag list, by contrast, is the very same
            // object, so a change to either shows in both.
            Assert.Equal((3, 7, 9, 0L), (summary.ServiceInfo.ServiceProviderId, summary.ServiceInfo.ServiceId, summary.ServiceInfo.ServiceCustomerUID, summary.ServiceInfo.EvvitoShipmentId));
            Assert.Same(shipment.ShipmentTags, summary.ShipmentTags);

            shipment.ServiceInfo = null;
            // A shipment without ServiceInfo gives a summary without one rather than failing.
            Assert.Null(new ShipmentSummary(shipment).ServiceInfo);
        }

        [Fact]
        public void IdTranslatorPacksProviderServerAndBackendIdAndTakesThemApart()
        {
            // Worked: (3 << 48) | (1 << 40) | 5 is 845524441759749, and the two-argument call
            // equals the three-argument call with 1, so the third argument defaults to 1. The
            // second argument lands at bit 48, the third at bit 40 and the first in the low bits.
            Assert.Equal(845524441759749, EvvitoIdTranslator.MakeAPIEvvitoShipmentId(5, 3));
            Assert.Equal(845524441759749, EvvitoIdTranslator.MakeAPIEvvitoShipmentId(5, 3, 1));
            // A first argument of (1 << 40) + 5 loses its bit 40: the result holds 2 << 40, not 3
            // << 40, so only the low 40 bits of that argument are kept.
            Assert.Equal((3L << 48) | (2L << 40) | 5, EvvitoIdTranslator.MakeAPIEvvitoShipmentId((1L << 40) + 5, 3, 2));
            // Going back drops everything from bit 40 up, giving 5, while a value that uses bit 39
            // comes back whole.
            Assert.Equal(5, EvvitoIdTranslator.MakeBackendEvvitoShipmentId(845524441759749));
            Assert.Equal((1L << 39) + 5, EvvitoIdTranslator.MakeBackendEvvitoShipmentId(EvvitoIdTranslator.MakeAPIEvvitoShipmentId((1L << 39) + 5, 3, 2)));
        }

        [Fact]
        public async Task ListOfIntFormatterWritesAndReadsPlainTextListsAndRefusesABadLine()
        {
            var formatter = new ListOfIntMediaFormatter();
            var formatters = new MediaTypeFormatter[] { formatter };
            // 3000000000 is beyond int range, so writing a List<long> shows that the formatter
            // keeps the full value; it writes one number per line.
            var written = new ObjectContent<List<long>>(new List<long>() { 1, -2, 3000000000 }, formatter, "text/plain");
            string text = await written.ReadAsStringAsync();

            // Splitting on both '\r' and '\n' and dropping empty entries accepts either line
            // ending and any trailing newline.
            Assert.Equal(new[] { "1", "-2", "3000000000" }, text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            Assert.Equal(new List<long>() { 1, -2, 3000000000 }, await new StringContent(text, Encoding.UTF8, "text/plain").ReadAsAsync<List<long>>(formatters));
            // Reading parses each line into the list's element type: "4\n5" becomes shorts, a line
            // that is not a number raises InvalidDataException, 3000000000 read into int raises
            // OverflowException, and a list of strings is not readable at all.
            Assert.Equal(new List<short>() { 4, 5 }, await new StringContent("4\n5", Encoding.UTF8, "text/plain").ReadAsAsync<List<short>>(formatters));
            Assert.False(formatter.CanReadType(typeof(List<string>)));
            await Assert.ThrowsAsync<InvalidDataException>(() => new StringContent("4\nfive", Encoding.UTF8, "text/plain").ReadAsAsync<List<int>>(formatters));
            await Assert.ThrowsAsync<OverflowException>(() => new StringContent("3000000000", Encoding.UTF8, "text/plain").ReadAsAsync<List<int>>(formatters));
        }

        [Fact]
        public void AddingServiceResponsesKeepsTheOrderOfBothSides()
        {
            Service s1 = new Service(), s2 = new Service(), s3 = new Service();
            // The collection initializers add to Services and ServiceProviderWarnings, so both
            // lists must already exist on a new response.
            var a = new GetServicesResponse() { Services = { s1, s2 }, ServiceProviderWarnings = { new ServiceProviderWarning() { Warning = "a" } } };
            var b = new GetServicesResponse() { Services = { s3 }, ServiceProviderWarnings = { new ServiceProviderWarning() { Warning = "b" } } };

            // The sum is a new response with a's entries before b's; both operands keep their own
            // counts, so + does not append into a.
            GetServicesResponse sum = a + b;

            Assert.Equal(new[] { s1, s2, s3 }, sum.Services);
            Assert.Equal(new[] { "a", "b" }, sum.ServiceProviderWarnings.Select(w => w.Warning));
            Assert.Equal(2, a.Services.Count);
            Assert.Single(b.Services);
        }

        [Fact]
        public void ListsAndCollectionsNumberTheirEntries()
        {
            var list = new ShipmentList() { ShipmentListId = 8 };
            list.EvvitoShipmentIds.AddRange(new[] { new EvvitoShipmentIdInShipmentList(), new EvvitoShipmentIdInShipmentList() });
            // Each entry takes the list's ID, and its position becomes its Order, giving (8, 0)
            // and (8, 1).
            list.FixSubObjectIds();
            Assert.Equal(new[] { (8L, 0), (8L, 1) }, list.EvvitoShipmentIds.Select(e => (e.ShipmentListId, e.Order)));

            var preferences = new ServicePreferenceList() { Id = 4 };
            preferences.ServicePreferences.AddRange(new[] { new ServicePreference(), new ServicePreference() });
            preferences.FixSubIds();
            Assert.Equal(new[] { (4, 0), (4, 1) }, preferences.ServicePreferences.Select(p => (p.Id, p.Order)));

            var collection = new Collection() { CollectionId = 6 };
            collection.EvvitoShipmentIds.AddRange(new[] { new ShipmentIdInCollection(), new ShipmentIdInCollection() });
            // Collection entries only get the collection's ID.
            collection.PopulateIds();
            Assert.All(collection.EvvitoShipmentIds, e => Assert.Equal(6, e.CollectionId));
        }
    }
}
