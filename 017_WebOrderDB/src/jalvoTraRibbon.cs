#pragma warning disable 1591

namespace WebOrderDB
{
	using System.Data.Linq.Mapping;

	/// <summary>
	/// One ribbon control of a program. LoginResult carries it; no caller reads a column.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.jalvoTraRibbons")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class jalvoTraRibbon
	{
	}
}
#pragma warning restore 1591
