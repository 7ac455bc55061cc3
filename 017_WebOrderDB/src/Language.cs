#pragma warning disable 1591

namespace WebOrderDB
{
	using System.Data.Linq.Mapping;

	/// <summary>
	/// One language a user can choose. LoginResult carries it; no caller reads a column.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Languages")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Language
	{
	}
}
#pragma warning restore 1591
