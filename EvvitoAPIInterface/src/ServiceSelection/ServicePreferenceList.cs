/*
 * Ordered, named lists of service preferences per account, plus an XML list-of-lists wrapper. Each
 * ServicePreference is keyed on the owning list's Id and its position Order, and both fields are
 * XML-ignored, so they arrive unset from XML. FixSubIds must run once Id is known and after any
 * reordering, copying Id into every entry and setting Order from its index.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Evvito.API.Interface.ResponseObject;

namespace Evvito.API.Interface.ServiceSelection
{
	public class ServicePreference
	{
		[XmlIgnore]
		[Key]
		[Column(Order = 0)]
		public int Id { get; set; }

		[XmlIgnore]
		[Key]
		[Column(Order = 1)]
		public int Order { get; set; }

		public int ServiceId{ get; set; }
		public int ServiceProviderId{ get; set; }
		public int ServiceCustomerUID{ get; set; } // could be 0 - restricted to one service that matches ServiceId

		public ServicePreference()
		{
		}
	}

	[XmlRoot(Namespace = Evvito.API.Interface.Constants.ns)]
	public class ServicePreferenceList
	{
		public ServicePreferenceList()
		{
			ServicePreferences = new List<ServicePreference>();
		}

		[Key]
		public int Id { get; set; }
		public string Account{ get; set; }
		public string Name { get; set; }
		public DateTime CreationDate { get; set; }
		public DateTime ModifiedTime { get; set; }

		public string UserAgent  {get;set;}

		public List<ServicePreference> ServicePreferences { get; set; }

		[MaxLength(256)]
		public string ClientPreferenceId { get; set; }

		/// <summary>
		/// Example: with Id 7 and three entries, the entries get keys (7,0), (7,1) and (7,2); an
		/// empty list leaves nothing to change.
		/// </summary>
		public void FixSubIds()
		{
			for(int i = 0; i < ServicePreferences.Count; i++)
			{
				ServicePreferences[i].Id = Id;
				ServicePreferences[i].Order = i;
			}
		}
	}

	[XmlRoot(Namespace = Evvito.API.Interface.Constants.ns)]
	public class ServicePreferenceListList : List<ServicePreferenceList>
	{
		public ServicePreferenceListList()
		{
		}
	}

}
