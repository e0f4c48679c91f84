// Stand-in for the two outside servers the site calls through its http_proxy setting (the site's
// own addresses stay as they are, nothing leaves this machine):
// - the licence server (www.regserver.example): always refuses a registration;
// - the theme market (www.theme-market.example): lists the templates it holds with install links
//   whose values are DES-encoded the way CommonLib.DesDecode reads them, and serves each
//   template's archive (a zip under the .rar name the site expects, packed from the shipped
//   default PC template) and icon (the site's blank placeholder).
// Usage: dotnet StandIn.dll <port> <site folder (src/)>
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

int port = int.Parse(args[0]);
string site = args[1];
const string Market = "http://www.theme-market.example";
// name, folder and logo size of each template the market holds
string[][] templates = { new[] { "商务蓝", "Blue", "200*60" } };

string DesEncode(string text)
{
    using DES des = DES.Create();
    des.Padding = PaddingMode.Zeros;
    byte[] key = Encoding.ASCII.GetBytes("CyTm2012");
    byte[] data = Encoding.UTF8.GetBytes(text);
    return Uri.EscapeDataString(Convert.ToBase64String(des.CreateEncryptor(key, key).TransformFinalBlock(data, 0, data.Length)));
}

byte[] Archive(string folder)
{
    using MemoryStream stream = new MemoryStream();
    using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
    {
        string source = Path.Combine(site, "Template", "Default");
        foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            zip.CreateEntryFromFile(file, folder + "/" + Path.GetRelativePath(source, file).Replace('\\', '/'));
    }
    return stream.ToArray();
}

(int, string, byte[]) Answer(Uri url)
{
    if (url.Host == "www.regserver.example")
        return (200, "text/plain", Encoding.UTF8.GetBytes("false"));
    if (url.Host != "www.theme-market.example")
        return (404, "text/plain", Array.Empty<byte>());
    if (url.AbsolutePath == "/User/TemplateAPI.aspx")
    {
        StringBuilder list = new StringBuilder("<ul>");
        foreach (string[] t in templates)
            list.Append($"<li>{t[0]} ({t[2]}) <a href=\"TemplateManage.aspx?Action=Setup&Setup={DesEncode(Market + "/Template/" + t[1] + ".rar")}&ICO={DesEncode(Market + "/Template/" + t[1] + ".jpg")}&TemplateName={DesEncode(t[0])}&LogoSize={DesEncode(t[2])}\">安装</a></li>");
        return (200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(list.Append("</ul>").ToString()));
    }
    foreach (string[] t in templates)
    {
        if (url.AbsolutePath == "/Template/" + t[1] + ".rar")
            return (200, "application/octet-stream", Archive(t[1]));
        if (url.AbsolutePath == "/Template/" + t[1] + ".jpg")
            return (200, "image/jpeg", File.ReadAllBytes(Path.Combine(site, "uploads", "TemplateICO", "index.jpg")));
    }
    return (404, "text/plain", Array.Empty<byte>());
}

TcpListener listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
while (true)
{
    using TcpClient client = listener.AcceptTcpClient();
    try
    {
        NetworkStream stream = client.GetStream();
        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
        string[] request = reader.ReadLine().Split(' ');
        string host = "";
        for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
            if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
                host = line.Substring(5).Trim();
        // a proxy request names the whole address; a direct one names only the path
        Uri url = request[1].StartsWith("http://") ? new Uri(request[1]) : new Uri("http://" + host + request[1]);
        var (status, type, body) = Answer(url);
        Console.WriteLine($"{status} {url}");
        byte[] head = Encoding.ASCII.GetBytes($"HTTP/1.0 {status} {(HttpStatusCode)status}\r\nContent-Type: {type}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n");
        stream.Write(head);
        stream.Write(body);
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
    }
}
