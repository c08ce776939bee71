using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;
using System.ComponentModel;
using Evvito.API.Interface.Client;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Evvito.API.Interface.ResponseObject;
using Evvito.API.Interface.Collections;

namespace Evvito.API.Interface.Collections
{
	[XmlRoot(Namespace = Evvito.API.Interface.Constants.ns)]
	public class Collection
	{

		/// <summary>
		/// All MaxLength limits bound the stored column; longer values fail validation.
		/// </summary>
		[MaxLength(250)]
		public string UserAgent { get; set; }

		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public long CollectionId { get; set; }

		[Required]
		public int ServiceProviderId { get; set; }

		[Required]
		[MaxLength(50)]
		public string Account { get; set; }

		// All collections we solicit should have the type determined by the service provider - try to consume any that they volunteer
		// Collection type of UNKNOWN means rely on service provider's isScheduled
		// machines also need to read this type so that we can support Evvito 'direct' test integration without special configuration
		[MaxLength(50)]
		public string CollectionType { get; set; } // ECollectionType

		[Required(AllowEmptyStrings = false, ErrorMessage = "A description is required.")]
		[MaxLength(250, ErrorMessage = "Maximum length is 250 characters.")]
		public string Description { get; set; }

		[MaxLength(50, ErrorMessage = "Maximum length is 50 characters.")]
		[Display(Name = "Special Instructions")]
		public string SpecialInstructions { get; set; }

		[Required]
		public DateTime CollectionDateFrom { get; set; }

		/// <summary>
		/// Not required, unlike CollectionDateFrom, so it may be left at the default DateTime.
		/// </summary>
		public DateTime CollectionDateUntil { get; set; }

		[Required]
		public Address CollectionAddress { get; set; }

		[XmlArrayItem("EvvitoShipmentId")]
		public virtual List<ShipmentIdInCollection> EvvitoShipmentIds { get; set; }

		public bool ReadyToBook { get; set; }

		/// <summary>
		/// The booking fields are marked non-editable and are set by the booking process, not by
		/// the caller.
		/// </summary>
		[MaxLength(255)]
		[Display(Name="Booking Status")]
		[Editable(false)]
		public string BookingStatus { get; set; }

		[Display(Name = "Collection reference")]
		[Editable(false)]
		[MaxLength(20)]
		public string CollectionReference { get; set; }

		[Display(Name = "Date booked")]
		[Editable(false)]
		public DateTime? BookedDate { get; set; }

		[Display(Name = "Courier Message")]
		[MaxLength(255)]
		public string CourierMessage { get; set; } 

		public bool Mutable { get; set; }

		public DateTime CreationDate { get; set; }
		public DateTime ModifiedDate { get; set; }

		/// <summary>
		/// The address starts as an empty object and the id list empty, so Required on
		/// CollectionAddress is met even before filling it in.
		/// </summary>
		public Collection()
		{
			CollectionAddress = new Address();
			EvvitoShipmentIds = new List<ShipmentIdInCollection>();
		}

		/// <summary>
		/// Sets every shipment row's CollectionId to this collection's id; call it after
		/// CollectionId is generated, or rows keep zero and break the composite key.
		/// </summary>
		public void PopulateIds()
		{
			EvvitoShipmentIds.ForEach(a => { a.CollectionId = this.CollectionId; } );
		}


	}

}
