/*
 * Row shape for an error result: most columns are fixed literals ("PH" and four "FALSE" flags),
 * and RowNumberA repeats RowNumber, so only RowNumber, Reference1, Error and CourierTrackingNumber
 * vary.
 */
using System.Xml.Serialization;

namespace Evvito.API.Interface.CSV
{
	public class EvvitoErrorFile
	{
		public string PH { get { return "PH"; } }
        public string RowNumber{ get; set; }
		public string Reference1 { get; set; }
		public string AlwaysFalseA { get { return "FALSE"; } }
		public string Error { get; set; }
		public string CourierTrackingNumber { get; set; }
        public string ServiceValid { get { return "FALSE"; } }
        public string ShipmentCreated { get { return "FALSE"; } }
        public string LabelPrinted { get { return "FALSE"; } }
        public string RowNumberA {get{ return RowNumber; }}
        
	}
}
