// Stand-in for Microsoft SQL Server, for tests and development only.
// It listens where the site expects SQL Server (127.0.0.1:1433), speaks the part of TDS 7.4 that
// Mono's managed System.Data.SqlClient uses (PRELOGIN without encryption, LOGIN7, SQL batches, RPC
// calls of stored procedures) and forwards the work to MariaDB through MySqlConnector.
//
// Usage: SqlServer [--host H] [--port P] [--database D] [--user U] [--password W] [--listen IP:PORT]
// Defaults (or env MARIADB_HOST, MARIADB_PORT, MARIADB_DATABASE, MARIADB_USER, MARIADB_PASSWORD,
// SQLSERVER_LISTEN): 127.0.0.1, 3306, classic, classic, classic, 127.0.0.1:1433.
// Set SQLSERVER_TRACE=1 to log each request's packet type and text/procedure name.
using System.Net;
using System.Net.Sockets;
using MySqlConnector;

namespace SqlServerStandIn;

static class Program
{
    static string Opt(string[] args, string name, string env, string def)
    {
        int i = Array.IndexOf(args, "--" + name);
        if (i >= 0 && i + 1 < args.Length) return args[i + 1];
        return Environment.GetEnvironmentVariable(env) is { Length: > 0 } v ? v : def;
    }

    static void Main(string[] args)
    {
        var csb = new MySqlConnectionStringBuilder
        {
            Server = Opt(args, "host", "MARIADB_HOST", "127.0.0.1"),
            Port = uint.Parse(Opt(args, "port", "MARIADB_PORT", "3306")),
            Database = Opt(args, "database", "MARIADB_DATABASE", "classic"),
            UserID = Opt(args, "user", "MARIADB_USER", "classic"),
            Password = Opt(args, "password", "MARIADB_PASSWORD", "classic"),
            AllowUserVariables = true,
            GuidFormat = MySqlGuidFormat.None,
            ConvertZeroDateTime = true,
            CharacterSet = "utf8mb4",
            SslMode = MySqlSslMode.None,
        };
        var listen = Opt(args, "listen", "SQLSERVER_LISTEN", "127.0.0.1:1433");
        Session.Trace = Environment.GetEnvironmentVariable("SQLSERVER_TRACE") == "1";

        var listener = new TcpListener(IPEndPoint.Parse(listen));
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on {listen}, forwarding to MariaDB {csb.Server}:{csb.Port}/{csb.Database}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client, csb).Run()) { IsBackground = true }.Start();
        }
    }
}
