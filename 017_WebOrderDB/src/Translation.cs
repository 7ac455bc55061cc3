#pragma warning disable 1591

namespace WebOrderDB
{
	using System.Data.Linq.Mapping;

	/// <summary>
	/// One translated text of one language. LoginResult and GetTranslations carry it; no caller reads a column.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Translations")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Translation
	{
	}
}
#pragma warning restore 1591
