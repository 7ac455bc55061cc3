#pragma warning disable 1591

namespace WebOrderDB
{
	using System.Data.Linq.Mapping;

	/// <summary>
	/// One line of an order. OrderReportData carries it; no caller reads a column.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.OrderLines")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Orderline
	{
	}
}
#pragma warning restore 1591
