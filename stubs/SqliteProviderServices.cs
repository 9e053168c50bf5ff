// Stand-in: an Entity Framework 6 provider for SQLite, through Mono.Data.Sqlite.
// No EF6 provider that NuGet serves reaches a database that runs on this machine, so this one
// writes SQLite SQL for the command trees that the site's queries and saves produce, and no others.
// Every constant goes in as a parameter.
using System;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml;
using Mono.Data.Sqlite;

public class SqliteProviderServices : DbProviderServices
{
    public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

    protected override string GetDbProviderManifestToken(DbConnection connection)
    {
        // The same token is returned whatever the connection, where published SQLite providers
        // read it from the connection.
        return "SQLite";
    }

    protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
    {
        return new SqliteProviderManifest();
    }

    protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
    {
        SqliteCommand command = new SqliteCommand();
        foreach (var parameter in commandTree.Parameters)
        {
            command.Parameters.Add(new SqliteParameter(parameter.Key));
        }
        command.CommandText = new SqliteSqlWriter { Command = command }.Write(commandTree);
        return CreateCommandDefinition(command);
    }
}

class SqliteProviderManifest : DbXmlEnabledProviderManifest
{
    /// <summary>
    /// Only int, text and datetime are mapped, so any other column type has no store type here.
    /// </summary>
    const string Xml = "<ProviderManifest Namespace='SQLite' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'><Types>"
        + "<Type Name='int' PrimitiveTypeKind='Int32' /><Type Name='text' PrimitiveTypeKind='String'><FacetDescriptions><MaxLength Constant='false' /><Unicode Constant='true' DefaultValue='true' />"
        + "<FixedLength Constant='true' DefaultValue='false' /></FacetDescriptions></Type>"
        + "<Type Name='datetime' PrimitiveTypeKind='DateTime'><FacetDescriptions><Precision Constant='false' /></FacetDescriptions></Type>"
        + "</Types></ProviderManifest>";

    public SqliteProviderManifest()
        : base(XmlReader.Create(new StringReader(Xml)))
    {
    }

    public override TypeUsage GetEdmType(TypeUsage storeType)
    {
        return TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind));
    }

    public override TypeUsage GetStoreType(TypeUsage edmType)
    {
        return TypeUsage.CreateDefaultTypeUsage(GetStoreTypes().First(t => t.PrimitiveTypeKind == ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind));
    }

    protected override XmlReader GetDbInformation(string informationType)
    {
        // Every information request throws, so features that ask the provider for store
        // information fail here.
        throw new NotSupportedException(informationType);
    }
}

class SqliteSqlWriter
{
    public SqliteCommand Command;
    bool dml;

    public string Write(DbCommandTree tree)
    {
        dml = !(tree is DbQueryCommandTree);
        var insert = tree as DbInsertCommandTree;
        var update = tree as DbUpdateCommandTree;
        var delete = tree as DbDeleteCommandTree;
        if (insert != null)
        {
            var set = insert.SetClauses.Cast<DbSetClause>();
            return "INSERT INTO " + Source(insert.Target.Expression) + " (" + string.Join(", ", set.Select(c => Sql(c.Property)))
                + ") VALUES (" + string.Join(", ", set.Select(c => Sql(c.Value))) + ")"
                + " RETURNING " + Columns(insert.Returning);
        }
        if (update != null)
        {
            return "UPDATE " + Source(update.Target.Expression) + " SET "
                + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => Sql(c.Property) + " = " + Sql(c.Value)))
                + " WHERE " + Sql(update.Predicate);
        }
        if (delete != null)
        {
            return "DELETE FROM " + Source(delete.Target.Expression) + " WHERE " + Sql(delete.Predicate);
        }
        return Sql(((DbQueryCommandTree)tree).Query);
    }

    static string Quote(string name)
    {
        return "\"" + name + "\"";
    }

    string Source(DbExpression e)
    {
        var scan = e as DbScanExpression;
        return scan != null ? Quote(scan.Target.Table) : "(" + Sql(e) + ")";
    }

    string From(DbExpressionBinding binding)
    {
        return " FROM " + Source(binding.Expression) + " AS " + Quote(binding.VariableName);
    }

    string Columns(DbExpression row)
    {
        var properties = ((RowType)row.ResultType.EdmType).Properties;
        return string.Join(", ", ((DbNewInstanceExpression)row).Arguments.Select((a, i) => Sql(a) + " AS " + Quote(properties[i].Name)));
    }

    string Sql(DbExpression e)
    {
        switch (e.ExpressionKind)
        {
            case DbExpressionKind.Project:
                var project = (DbProjectExpression)e;
                return "SELECT " + Columns(project.Projection) + From(project.Input);
            case DbExpressionKind.Filter:
                var filter = (DbFilterExpression)e;
                return "SELECT *" + From(filter.Input) + " WHERE " + Sql(filter.Predicate);
            case DbExpressionKind.Skip:
                var skip = (DbSkipExpression)e;
                return "SELECT *" + From(skip.Input) + " ORDER BY "
                    + string.Join(", ", skip.SortOrder.Select(k => Sql(k.Expression) + (k.Ascending ? "" : " DESC"))) + " LIMIT -1 OFFSET " + Sql(skip.Count);
            case DbExpressionKind.Limit:
                var limit = (DbLimitExpression)e;
                return "SELECT * FROM " + Source(limit.Argument) + " LIMIT " + Sql(limit.Limit);
            case DbExpressionKind.GroupBy:
                var group = (DbGroupByExpression)e;
                var names = ((RowType)((CollectionType)e.ResultType.EdmType).TypeUsage.EdmType).Properties;
                if (group.Keys.Count == 0)
                {
                    return "SELECT " + string.Join(", ", group.Aggregates.Select((a, i) => ((DbFunctionAggregate)a).Function.Name.ToUpperInvariant()
                        + "(" + Sql(a.Arguments[0]) + ") AS " + Quote(names[i].Name))) + " FROM " + Source(group.Input.Expression) + " AS " + Quote(group.Input.VariableName);
                }
                break;
            case DbExpressionKind.Property:
                var property = (DbPropertyExpression)e;
                var variable = (DbVariableReferenceExpression)property.Instance;
                return (dml ? "" : Quote(variable.VariableName) + ".") + Quote(property.Property.Name);
            case DbExpressionKind.Equals:
                var comparison = (DbComparisonExpression)e;
                return "(" + Sql(comparison.Left) + " = " + Sql(comparison.Right) + ")";
            case DbExpressionKind.ParameterReference:
                return "@" + ((DbParameterReferenceExpression)e).ParameterName;
            case DbExpressionKind.Null:
                return "NULL";
            case DbExpressionKind.Constant:
                // Constants become parameters named from the current parameter count, which
                // already includes the tree's own parameters.
                string name = "c" + Command.Parameters.Count;
                Command.Parameters.Add(new SqliteParameter(name, ((DbConstantExpression)e).Value));
                return "@" + name;
        }
        // Expression kinds not listed above throw, unlike full SQLite providers, which translate
        // the whole command tree set.
        throw new NotSupportedException(e.ExpressionKind.ToString());
    }
}
