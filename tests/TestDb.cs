using MySqlConnector;

/// <summary>A fresh utf8mb4 database on the project's MariaDB (scripts/mariadb-start.sh) for one test class.</summary>
public static class TestDb
{
    // Without pooling the driver keeps no pool timers: with two or more timers alive, Mono 6.8 now and then hangs
    // unloading the test AppDomain (its timer thread is aborted while sorting them).
    public const string Server = "Server=127.0.0.1;Port=3306;User ID=calnovia;Password=calnovia;Pooling=false;";

    public static string Create(string name)
    {
        using (var conn = new MySqlConnection(Server))
        {
            conn.Open();
            new MySqlCommand("DROP DATABASE IF EXISTS " + name, conn).ExecuteNonQuery();
            new MySqlCommand("CREATE DATABASE " + name + " CHARACTER SET utf8mb4", conn).ExecuteNonQuery();
        }
        return Server + "Database=" + name + ";";
    }
}
