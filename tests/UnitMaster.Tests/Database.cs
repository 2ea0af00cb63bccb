using MySqlConnector;

namespace UnitMaster.Tests;

/// <summary>The site's MariaDB, for laying out units before a test and reading them after it.</summary>
public static class Database
{
    private const string ConnectionString = "Server=127.0.0.1;Port=3306;Database=UnitMaster;User ID=unitmaster;Password=unitmaster";

    /// <summary>
    /// Items are emptied first since their rows refer to units by UnitId.
    /// </summary>
    public static void Clear() => Execute("DELETE FROM tbItemMaster; DELETE FROM tbUnitMaster;");

    /// <summary>
    /// The INSERT returns no rows, so ExecuteScalar gives the SELECT's value: the new UnitId.
    /// </summary>
    public static int AddUnit(string name, string description = "") =>
        Convert.ToInt32(Execute("INSERT INTO tbUnitMaster (UnitNm, Description) VALUES (@n, @d); SELECT LAST_INSERT_ID();", ("@n", name), ("@d", description)));

    public static void AddItem(int unitId) => Execute("INSERT INTO tbItemMaster (ItemNm, UnitId) VALUES ('item', @u)", ("@u", unitId));

    /// <summary>Every unit, oldest first, as "name|description".</summary>
    public static List<string> Units()
    {
        var units = new List<string>();
        using var connection = new MySqlConnection(ConnectionString);
        connection.Open();
        // UnitId order is insertion order.
        using var reader = new MySqlCommand("SELECT UnitNm, Description FROM tbUnitMaster ORDER BY UnitId", connection).ExecuteReader();
        while (reader.Read())
        {
            // GetString throws on a NULL description; AddUnit always stores a string, "" by
            // default.
            units.Add(reader.GetString(0) + "|" + reader.GetString(1));
        }
        return units;
    }

    /// <summary>How many connections the site holds open, in use or pooled: one, when each is given back.</summary>
    public static int SiteConnections() =>
        Convert.ToInt32(Execute("SELECT COUNT(*) FROM information_schema.PROCESSLIST WHERE ID <> CONNECTION_ID()"));

    private static object? Execute(string sql, params (string Name, object Value)[] parameters)
    {
        using var connection = new MySqlConnection(ConnectionString);
        connection.Open();
        using var command = new MySqlCommand(sql, connection);
        foreach (var (name, value) in parameters)
        {
            command.Parameters.AddWithValue(name, value);
        }
        return command.ExecuteScalar();
    }
}
