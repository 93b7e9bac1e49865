// A small stand-in for the online forms, which can't be reached here: it takes form posts on
// http://127.0.0.1:PORT/, answers each with 200 and prints its path and decoded fields.
using System.Net;

public class FormServer
{
    /// <summary>Each post received, as its path, then each field as name=value.</summary>
    public readonly List<string> Posts = new();
    readonly HttpListener listener = new();

    public FormServer(int port)
    {
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (true)
        {
            var context = listener.GetContext();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            string post = context.Request.Url.AbsolutePath + " " + string.Join(" ", body.Split('&').Select(WebUtility.UrlDecode));
            lock (Posts) Posts.Add(post);
            Console.WriteLine(post);
            context.Response.Close();
        }
    }

    static void Main(string[] args)
    {
        new FormServer(int.Parse(args[0]));
        Thread.Sleep(Timeout.Infinite);
    }
}
