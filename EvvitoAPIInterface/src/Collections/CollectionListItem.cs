/*
 * Pairs a Collection with a NoShipments count that nothing here keeps in step with it.
 */
using System.Xml.Serialization;

using Evvito.API.Interface.Collections;

namespace Evvito.API.Interface.Collections
{
	[XmlRoot(Namespace = Evvito.API.Interface.Constants.ns)]
	public class CollectionListItem
    {
        public Collection Collection { get; set; }
        public int NoShipments { get; set; }

    }
}
