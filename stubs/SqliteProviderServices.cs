// Stand-in for EF's SQL Server provider, which can't be had here: EF's own SQL Server
// generator writes each command, and Mono's SQLite provider runs it on MoviesDB.sqlite.
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.SqlServer;
using System.Text.RegularExpressions;

namespace MoviesWcf
{
    public class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // Returns a fixed 2008 token without querying the connection, unlike EF's SQL Server
            // provider, which derives it from the server version.
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            DbCommand sql = SqlProviderServices.Instance.CreateCommandDefinition(commandTree).CreateCommand();
            DbCommand command = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateCommand();
            string text = Regex.Replace(sql.CommandText, @"^SELECT TOP \((\d+)\)(.*)$", "SELECT$2 LIMIT $1", RegexOptions.Singleline);
            command.CommandText = text.Replace("INSERT [", "INSERT INTO [").Replace("DELETE [", "DELETE FROM [");
            foreach (DbParameter p in sql.Parameters)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = p.ParameterName;
                parameter.Value = p.Value;
                command.Parameters.Add(parameter);
            }
            return CreateCommandDefinition(command);
        }
    }
}
