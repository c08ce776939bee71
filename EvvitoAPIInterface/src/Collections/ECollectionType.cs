/*
 * Collection kinds; Collection stores one of these names as a string.
 */
using System.Xml.Serialization;

namespace Evvito.API.Interface.Collections
{
	public enum ECollectionType
	{
		Scheduled, AdHoc, Bulk, ThirdParty
	}
}
