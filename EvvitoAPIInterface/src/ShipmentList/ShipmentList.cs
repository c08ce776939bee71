/*
 * Named, per-account list of shipment ids with tags, plus an XML list-of-lists wrapper and the tag
 * entity. The constructor starts both child lists empty so entries can be added at once.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Evvito.API.Interface.RequestObject;
using Evvito.API.Interface.ResponseObject;

namespace Evvito.API.Interface.ShipmentList
{
	[XmlRoot(Namespace = Evvito.API.Interface.Constants.ns)]
	public class ShipmentList
	{
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public long ShipmentListId { get; set; }

		[MaxLength(128)]
		public string Account { get; set; }

		[XmlArrayItem("EvvitoShipmentId")]
		
		public virtual List<EvvitoShipmentIdInShipmentList> EvvitoShipmentIds { get; set; }

		public string Name { get; set; }
		public bool Mutable { get; set; }
		public DateTime CreationDate { get; set; }
		public DateTime ModifiedDate { get; set; }

		public virtual List<ShipmentListTag> ShipmentListTags { get; set; }

		public string UserAgent  {get;set;}

		public ShipmentList()
		{
			ShipmentListTags = new List<ShipmentListTag>();
			EvvitoShipmentIds = new List<EvvitoShipmentIdInShipmentList>();
		}

		/// <summary>
		/// Example: ShipmentListId 12 with two ids sets their ShipmentListId to 12 and their Order
		/// to 0 and 1; tags are left untouched, so their ShipmentListId is set elsewhere.
		/// </summary>
		public void FixSubObjectIds()
		{
			for(int i = 0; i < EvvitoShipmentIds.Count; i++)
			{
				EvvitoShipmentIds[i].ShipmentListId = ShipmentListId;
				EvvitoShipmentIds[i].Order = i;
			}
		}
	}

	[XmlRoot(Namespace = Evvito.API.Interface.Constants.ns)]
	public class ShipmentListList : List<ShipmentList>
	{
		public ShipmentListList()
		{
		}
	}
	
	
	/// <summary>
	/// Keyed on ShipmentListId then the Tag text, so one list cannot hold the same tag twice; only
	/// Tag is serialized, as element text.
	/// </summary>
	public class ShipmentListTag
	{
		[XmlIgnore]
		public virtual ShipmentList owner { get; set; }
		
		[XmlIgnore]
		[Key]
		[Column(Order = 0)]
		[ForeignKey("owner")] // This is the objects foreign key
		
		public long ShipmentListId { get; set; }
		 
		// Key
		[Key]
		[Column(Order = 1)]
		[XmlText]
		public string Tag { get; set; }
	}
}
