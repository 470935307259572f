// Stand-in for the game's account server: answers accountData.php, findUser.php and findPass.php (whether passwordPost is the
// user's password) on a loopback port, from accounts.txt beside it, copied to the build's output ("name:password" a line).
// Point WWW_BASE_URL at Address so the scripts' requests reach it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public class AccountServer
{
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, string> passwords;
    public readonly string Address;

    public AccountServer()
    {
        passwords = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "stubs", "accounts", "accounts.txt")).Where(line => line.Contains(':'))
            .ToDictionary(line => line.Remove(line.IndexOf(':')), line => line.Substring(line.IndexOf(':') + 1));
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        listener.Prefixes.Add(Address);
        listener.Start();
        Task.Run(Serve);
    }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
            string user = form["usernamePost"] ?? "";
            string answer = context.Request.Url.AbsolutePath switch
            {
                "/accountData.php" => string.Join(";", passwords.Keys.Select(name => "Name:" + name)),
                "/findUser.php" => passwords.ContainsKey(user) ? user : "notfound",
                "/findPass.php" => passwords.TryGetValue(user, out string password) && password == form["passwordPost"] ? "correct" : "incorrect",
                _ => null,
            };
            if (answer == null) context.Response.StatusCode = 404;
            else context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer));
            context.Response.Close();
        }
    }
}
