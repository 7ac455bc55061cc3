#pragma warning disable 1591

namespace WebOrderDB
{
	using System.Data.Linq.Mapping;

	/// <summary>
	/// One order row. OrderReportData carries it; no caller reads a column.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Orders")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Order
	{
	}
}
#pragma warning restore 1591
