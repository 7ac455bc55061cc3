using System.Data;

namespace PhoneConfig
{
    /// <summary>
    /// The database the provisioning code reads from. Parameters are given as all the names
    /// first and then their values in the same order, e.g. { "@Company", "@MAC", 1001, mac }.
    /// </summary>
    public interface ISQLProvider
    {
        void FillParameterizedQuery(DataTable table, string sql, params object[] parameters);

        object ExecuteParameterizedScalar(string sql, params object[] parameters);
    }
}
