/*
 * Serializes a plain list of strings, each written under the element name PurchaseTax instead of
 * the default string element name.
 */
#region Using

using System.Collections.ObjectModel;
using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[CollectionDataContract(ItemName = "PurchaseTax", Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class PurchaseTaxCollection : Collection<string>
	{
	}
}
