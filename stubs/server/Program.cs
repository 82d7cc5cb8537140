// Stand-in for the web endpoints the scripts post to (licence check, version check, store results,
// update progress): not the real servers, which can't be had here. Usage: Server <port> [version].
// The licence check always refuses. Posted results and progress are kept in posts.txt.
using System.Net;
using System.Web;

int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
string version = args.Length > 1 ? args[1] : "1.0";
var listener = new HttpListener();
listener.Prefixes.Add($"http://localhost:{port}/");
listener.Start();
Console.WriteLine($"stand-in server on http://localhost:{port}/ (version {version})");
while (true)
{
    HttpListenerContext context = listener.GetContext();
    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
    var form = HttpUtility.ParseQueryString(body);
    string path = context.Request.Url!.AbsolutePath.Trim('/');
    string reply = Answer(path, form);
    Console.WriteLine($"{path} {body} -> {reply}");
    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(reply);
    context.Response.OutputStream.Write(bytes);
    context.Response.Close();
}

string Answer(string path, System.Collections.Specialized.NameValueCollection form)
{
    switch (path)
    {
        case "licence": return "Active=FALSE|Error=This licence could not be verified.";
        case "version": return "Version=" + version;
        case "results":
        case "progress":
            string[] needed = path == "results" ? new[] { "UserId", "Test", "Type", "Code", "Question", "Result" } : new[] { "Progress", "UserId", "Test" };
            if (needed.Any(k => string.IsNullOrEmpty(form[k]))) return "Error";
            File.AppendAllText("posts.txt", path + " " + string.Join("&", needed.Select(k => k + "=" + form[k])) + Environment.NewLine);
            return "Success";
        default: return "404 Not Found";
    }
}
