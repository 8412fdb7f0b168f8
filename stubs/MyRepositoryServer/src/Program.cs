// A stand-in for the repository server, which the project does not hold: it serves the
// client's protocol on 127.0.0.1 from a repository kept in memory.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Raltanex.MyRepositoryServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                options[args[i]] = args[i + 1];
            }
            int port;
            string user;
            string password;
            string fullName;
            if (args.Length % 2 != 0 || options.Count * 2 != args.Length
                || !options.TryGetValue("--port", out user) || !int.TryParse(user, out port) || port < 0 || port > 65535
                || !options.TryGetValue("--user", out user) || !options.TryGetValue("--password", out password))
            {
                Console.Error.WriteLine("Usage: MyRepositoryServer.exe --port <port> --user <name> --password <password> [--fullname <full name>]");
                return 2;
            }
            options.TryGetValue("--fullname", out fullName);
            RepositoryServer server = new RepositoryServer(port, user, password, fullName);
            server.Start();
            Console.WriteLine("Listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
