/*
 * XML-rooted list of CollectionListItem entries in the shared API namespace.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Evvito.API.Interface.Collections
{
	[XmlRoot(Namespace = Evvito.API.Interface.Constants.ns)]
	public class CollectionList : List<CollectionListItem>
	{
		public CollectionList(){}
	}
}
