using System;

namespace Evvito.API.Interface
{
    /// <summary>
    /// When the shipment is to be collected.
    /// </summary>
    public class CollectionDetails
    {
        public DateTime CollectionDate { get; set; }
    }
}
