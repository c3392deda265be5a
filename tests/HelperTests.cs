/*
 * Tests GetHelper and PostHelper against a loopback HttpListener that starts once, when Url is
 * first initialized. The server answers with the request's method and body, keeps the body in a
 * shared static field, and returns 500 on /fail, so tests can check both what was sent and what
 * came back. Each failure case runs every helper and expects null or false.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using DataServiceUtils.Client.Request;
using Xunit;

public class HelperTests
{
    static string received;
    static readonly string Url = Serve();

    /// <summary>
    /// Binding to port 0 lets the OS pick an unused port; the listener is stopped at once so that
    /// only the number is kept.
    /// </summary>
    static int FreePort()
    {
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        int port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        return port;
    }

    // Replies "METHOD body", or 500 on /fail, and keeps the body it received.
    static string Serve()
    {
        string url = $"http://127.0.0.1:{FreePort()}/";
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(() =>
        {
            while (true)
            {
                // Requests are served one at a time on this background loop, and GetContext blocks
                // until the next one arrives.
                var context = listener.GetContext();
                received = new StreamReader(context.Request.InputStream).ReadToEnd();
                context.Response.StatusCode = context.Request.Url.AbsolutePath == "/fail" ? 500 : 200;
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(context.Request.HttpMethod + " " + received));
                context.Response.Close();
            }
        });
        return url;
    }

    [Fact]
    public void GetReturnsBody()
    {
        Assert.Equal("GET ", GetHelper.TryGetStringByHttp(Url));
        Assert.Equal("GET "u8.ToArray(), GetHelper.TryGetByteArrayByHttp(Url));
    }

    [Fact]
    public void PostSendsBodyAndReportsSuccess()
    {
        Assert.True(PostHelper.TryPostByteArrayByHttp(Url, "abc"u8.ToArray()));
        Assert.Equal("abc", received);
        Assert.True(PostHelper.TryPostContentByHttp(Url, new StringContent("def")));
        Assert.Equal("def", received);
        Assert.True(PostHelper.TryPostContentByHttp(Url, new StringContent("ghi"), out string reply));
        Assert.Equal("POST ghi", reply);
    }

    [Theory]
    [InlineData("{0}fail")]
    [InlineData("not a uri")]
    [InlineData("http://127.0.0.1:{1}/")]
    public void FailureGivesNullOrFalse(string pattern)
    {
        // {0} is the server's base URL and {1} is a freshly released port, so "{0}fail" becomes
        // the base URL plus "fail" and takes the 500 path, while the last case targets a port with
        // no listener.
        string uri = string.Format(pattern, Url, FreePort());
        Assert.Null(GetHelper.TryGetStringByHttp(uri));
        Assert.Null(GetHelper.TryGetByteArrayByHttp(uri));
        Assert.False(PostHelper.TryPostByteArrayByHttp(uri, new byte[1]));
        Assert.False(PostHelper.TryPostContentByHttp(uri, new StringContent("x")));
        Assert.False(PostHelper.TryPostContentByHttp(uri, new StringContent("x"), out string reply));
        Assert.Null(reply);
    }
}
