/*
 * Returns a list of carrier services and defines the types that make up one service. These cover
 * size, weight and package limits, feature flags, enhancements with their values, carrier service
 * and account fields, countries, a tracking range and key-value metadata. Only
 * ServicesResponseModel and ServiceModel build lists in their constructors; the other types here
 * have none, so their lists and strings start null. Field lists can nest, because a FieldModel can
 * hold a ComplexType that holds further FieldModel entries.
 */
using PacmanAPI.Models.Common;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PacmanAPI.Models.Carrier
{
    public class ServicesResponseModel : IResponse
    {
        public ServicesResponseModel()
        {
            ServiceResult = new ResponseResultModel();
            Services = new List<ServiceModel>();
        }

        public ResponseResultModel ServiceResult { get; set; }
        public List<ServiceModel> Services { get; set; }
    }

    public class ServiceModel
    {
        /// <summary>
        /// Only the three lists are created here; CarrierService, Account and TrackingRange start
        /// null, and every string starts null rather than empty.
        /// </summary>
        public ServiceModel()
        {
            Enhancements = new List<Enhancement>();
            Countries = new List<string>();
            MetaData = new List<MetaData>();
        }

        public int id { get; set; }
        public int PHServiceId { get; set; }
        public int ServiceProviderId { get; set; }
        public string ServiceProviderName { get; set; }
        public string ServiceName { get; set; }
        public string ServiceDescription { get; set; }
        public string AdditionalServiceDescription { get; set; }
        public string ServiceType { get; set; }
        /// <summary>
        /// Each Min/Max pair starts at 0, and nothing here checks that a minimum stays at or below
        /// its maximum.
        /// </summary>
        public decimal MinLength { get; set; }
        public decimal MaxLength { get; set; }
        public decimal MinWidth { get; set; }
        public decimal MaxWidth { get; set; }
        public decimal MinHeight { get; set; }
        public decimal MaxHeight { get; set; }
        public decimal MinWeight { get; set; }
        public decimal MaxWeight { get; set; }
        public decimal MinVolume { get; set; }
        public decimal MaxVolume { get; set; }
        public decimal MinCube { get; set; }
        public decimal MaxCube { get; set; }
        public decimal MinGirth { get; set; }
        public decimal MaxGirth { get; set; }
        public decimal MinCombinedDims { get; set; }
        public decimal MaxCombinedDims { get; set; }
        public int MinPackages { get; set; }
        public int MaxPackages { get; set; }
        public bool Multi_Package { get; set; }
        public bool Restricted_Vehicle { get; set; }
        public bool Restricted_Access { get; set; }
        public bool Saturday_Service { get; set; }
        public bool Timed_Service { get; set; }
        public bool Business_Address { get; set; }
        public bool Residential_Address { get; set; }
        /// <summary>
        /// Created_Date starts as DateTime.MinValue when it isn't set.
        /// </summary>
        public DateTime Created_Date { get; set; }
        public List<Enhancement> Enhancements { get; set; }
        public ServiceProviderServiceModel CarrierService { get; set; }
        public ServiceProviderAccountModel Account { get; set; }
        public List<string> Countries { get; set; }
        public TrackingRange TrackingRange { get; set; }
        public bool isHidden { get; set; }
        public List<MetaData> MetaData { get; set; }
    }

    public class ServiceProviderAccountModel
    {
        /// <summary>
        /// With XmlSerializer, each entry is written as a Field element; the list starts null
        /// because this type has no constructor.
        /// </summary>
        [XmlArrayItem(ElementName = "Field")]
        public List<FieldModel> Fields { get; set; }
    }

    public class Enhancement
    {
        public string Key { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// ValueKey holds EnhancementValue entries, each with its own key, data type, regex and
        /// flags.
        /// </summary>
        public List<EnhancementValue> ValueKey { get; set; }
    }

    public class EnhancementValue
    {
        public string Key { get; set; }
        public string DataType { get; set; }
        /// <summary>
        /// ValidationRegex is only a string here, and nothing in this type compiles or applies it.
        /// </summary>
        public string ValidationRegex { get; set; }
        public bool Mandatory { get; set; }
        public bool MustUseValue { get; set; }
        public string Value { get; set; }
    }

    public class ServiceProviderServiceModel
    {
        /// <summary>
        /// This uses the same Field element naming as ServiceProviderAccountModel; the two types
        /// have the same shape but are separate.
        /// </summary>
        [XmlArrayItem(ElementName = "Field")]
        public List<FieldModel> Fields { get; set; }
    }

    public class ComplexType
    {
        public string Name { get; set; }
        public List<FieldModel> Fields { get; set; }
    }

    public class FieldModel
    {
        public string Key { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// A field can carry a plain Value, a ComplexType or both, because nothing here requires
        /// just one, and a ComplexType's Fields can nest to any depth.
        /// </summary>
        public ComplexType ComplexType { get; set; }
    }

    public class TrackingRange
    {
        public string Identifier { get; set; }
        /// <summary>
        /// StartNumber and EndNumber are strings, so comparing them as numbers requires parsing
        /// them first.
        /// </summary>
        public string StartNumber { get; set; }
        public string EndNumber { get; set; }
    }

    public class MetaData
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
