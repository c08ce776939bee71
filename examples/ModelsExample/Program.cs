// Example of the model libraries: builds a shipment with two packages and their labels, fixes its
// ids, writes it as XML, reads it back, and prints its summary, its API shipment id and a list of
// ids written through ListOfIntMediaFormatter.
using System;
using System.Collections.Generic;
using System.Net.Http;
using Evvito.API.Interface;
using Evvito.API.Interface.Utility;
using Evvito.API.Interface.Utility.MediaTypeFormatters;
using PacmanAPI.Models.Authentication;

namespace ModelsExample
{
    public static class Program
    {
        public static void Main()
        {
            // The packages and labels get no ids or order values here; FixEvvitoShipmentIds fills
            // them in once the whole tree exists.
            var shipment = new Shipment()
            {
                EvvitoShipmentId = 1234,
                Account = "alice",
                Reference1 = "ORDER-1",
                ContentsDescription = "Books",
                DeliveryAddress = new Address() { ContactName = "Ann Smith", CompanyName = "Acme Ltd", Postcode = "SW1A 1AA", Country = "GB" },
                Packages = new List<Package>()
                {
                    new Package() { PackageShippingInfo = new PackageShippingInfo() { Labels = new List<ShipmentLabel>() { new ShipmentLabel() } } },
                    new Package() { PackageShippingInfo = new PackageShippingInfo() { Labels = new List<ShipmentLabel>() { new ShipmentLabel(), new ShipmentLabel() } } }
                }
            };
            // This sets the date on the existing CollectionDetails object rather than creating
            // one, so the line needs Shipment to have created that object itself.
            shipment.CollectionDetails.CollectionDate = new DateTime(2026, 12, 14);
            // This must come after every package and label has been added, or the later ones would
            // miss their ids. The Package keys it fills are XmlIgnore'd, so they do not reach the
            // XML written next.
            shipment.FixEvvitoShipmentIds();

            string xml = new ObjectToXMLString(shipment).XML;
            Console.WriteLine(xml);
            // A fresh Shipment is passed as the target of deserialization. Because the package
            // keys are not in the XML, the packages of back do not carry them.
            var back = (Shipment)new XMLStringToObject(new Shipment(), xml).MyObject;

            var summary = new ShipmentSummary(back);
            Console.WriteLine();
            Console.WriteLine("Summary: shipment " + summary.EvvitoShipmentId + " for " + summary.Account + ", " + summary.Reference1
                + ", " + summary.PackageCount + " packages to " + summary.DeliveryContactName + ", " + summary.DeliveryCompanyName
                + ", " + summary.DeliveryPostcode + " " + summary.DeliveryCountry + ", collected " + summary.CollectionDate.ToString("yyyy-MM-dd"));
            // This loop reads the original shipment, not back, because package Order is
            // XmlIgnore'd and only survives in memory.
            for (int i = 0; i < shipment.Packages.Count; i++)
                Console.WriteLine("Package " + shipment.Packages[i].Order + ": labels " + string.Join(", ", shipment.Packages[i].PackageShippingInfo.Labels.ConvertAll(l => l.Order + "." + l.LabelOrder)));

            // The backend id is computed from the API id just made, so the printed pair shows the
            // conversion both ways.
            long apiId = EvvitoIdTranslator.MakeAPIEvvitoShipmentId(back.EvvitoShipmentId, 3);
            Console.WriteLine("API shipment id (provider 3, server 1): " + apiId + ", backend id " + EvvitoIdTranslator.MakeBackendEvvitoShipmentId(apiId));

            var ids = new List<long>() { back.EvvitoShipmentId, apiId };
            // The ObjectContent constructor refuses a formatter that cannot write List<long>.
            // Blocking on Result is fine in a console program, which has no synchronization
            // context to deadlock on.
            string text = new ObjectContent<List<long>>(ids, new ListOfIntMediaFormatter(), "text/plain").ReadAsStringAsync().Result;
            Console.WriteLine("List<long> as text/plain:");
            Console.Write(text);

            // Password and ClientSecret are left unset; the request is only built and printed,
            // never sent.
            var login = new GetTokenRequestModel() { Username = "alice", ClientName = "ModelsExample" };
            Console.WriteLine("A token request (002) for " + login.Username + " from " + login.ClientName);
        }
    }
}
