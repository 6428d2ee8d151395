using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PxyTester.Proxyer;
using PxyTester.Proxyer.TServer;
using PxyTester.Tester;
using Xunit;

namespace PxyTester.Tests
{
    public class ProxyerTests
    {
        /// <summary>
        /// 像 LSP 那样连 TServer：先发 "ip:port"，收到 1 后发 HTTP 请求(Host 带端口)，读到结束
        /// </summary>
        static string GetThroughTServer(int tport, TestWeb web)
        {
            using (var client = new TcpClient("127.0.0.1", tport))
            {
                client.ReceiveTimeout = 10000;
                var s = client.GetStream();
                var target = Encoding.ASCII.GetBytes("127.0.0.1:" + web.Port);
                s.Write(target, 0, target.Length);
                Assert.Equal(1, TestProxy.Read(s, 1)[0]);
                var request = Encoding.ASCII.GetBytes("GET /page HTTP/1.1\r\nHost: 127.0.0.1:" + web.Port + "\r\nConnection: close\r\n\r\n");
                s.Write(request, 0, request.Length);
                return new StreamReader(s).ReadToEnd();
            }
        }

        [Collection("CurrentDirectory")]
        public class InitalizeTests
        {
            [Theory]
            [InlineData(false, "user", "pass")]
            [InlineData(true, "", "")]
            public void InitalizeRelaysAndHandsSettingsToLsp(bool isHttp, string user, string pass)
            {
                bool useUserPass = user != string.Empty;
                var old = Environment.CurrentDirectory;
                //LSP 替身和安装程序在测试程序的目录
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                try
                {
                    using (var web = new TestWeb())
                    using (var proxy = new TestProxy(isHttp, useUserPass ? user : null, pass))
                    {
                        web.Pages["/page"] = "PAGE-TEXT";
                        File.Delete("PxyTesterLsp.installed");
                        var config = new Proxyer.Config { Protocol = isHttp ? EProtocol.HTTP : EProtocol.SOCKS5, VerifyType = useUserPass ? EVerifyType.UserPass : EVerifyType.WhiteIP, ProxyAddress = "localhost:" + proxy.Port, User = user, Pass = pass };
                        config.PathArray.Add(@"C:\app.exe");
                        config.SaveToFile();

                        var controller = new Proxyer.MainController();
                        Assert.True(controller.Initalize());

                        Assert.Contains("PAGE-TEXT", GetThroughTServer(controller.TServer.TPort, web));
                        Assert.Equal(new[] { useUserPass ? "user:pass" : null }, proxy.Logins);
                        Assert.Equal(new[] { "127.0.0.1:" + web.Port }, proxy.Targets);
                        Assert.True(File.Exists("PxyTesterLsp.installed"));
                        Assert.Equal(new[] { "ProxySvrIP=localhost", "ProxySvrPort=" + proxy.Port, "TPort=" + controller.TServer.TPort, "IsHttp=" + (isHttp ? 1 : 0), "UseUsrPass=" + (useUserPass ? 1 : 0), "User=" + user, "Pass=" + pass, @"Path=C:\app.exe" },
                            File.ReadAllLines("PxyTesterLsp.txt"));
                    }
                }
                finally
                {
                    Environment.CurrentDirectory = old;
                }
            }
        }

        [Fact]
        public void TServerRelaysThroughHttpProxyAnsweringHttp10()
        {
            using (var web = new TestWeb())
            using (var proxy = new TestProxy(true, "user", "pass"))
            {
                web.Pages["/page"] = "PAGE-TEXT";
                var server = new TServer();
                server.ProxyInfo = new ProxyInfo { IsHttpProxy = true, ProxySvrIP = System.Net.IPAddress.Loopback, ProxySvrPort = proxy.Port, UseUsrPass = true, User = "user", Pass = "pass" };
                Assert.True(server.Start());

                Assert.Contains("PAGE-TEXT", GetThroughTServer(server.TPort, web));
                Assert.Equal(new[] { "user:pass" }, proxy.Logins);
                Assert.Equal(new[] { "127.0.0.1:" + web.Port }, proxy.Targets);
            }
        }

        [Fact]
        public unsafe void HttpdomainFindsHostInHttpAndTls()
        {
            string host;
            bool isLike;
            var http = Encoding.ASCII.GetBytes("GET /x HTTP/1.1\r\nHost: a.cn:8080\r\nAccept: */*\r\n\r\n");
            fixed (byte* p = http)
            {
                Assert.True(Httpdomain.IsHttp(p, http.Length, out host, out isLike));
                Assert.Equal("a.cn:8080", host);
            }

            //从 SslStream 截获真实的 ClientHello
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var client = new TcpClient("127.0.0.1", ((System.Net.IPEndPoint)listener.LocalEndpoint).Port);
            var ssl = new SslStream(client.GetStream(), false, (a, b, c, d) => true);
            ssl.AuthenticateAsClientAsync("sni.example.test");
            byte[] hello;
            using (var server = listener.AcceptTcpClient())
            {
                var s = server.GetStream();
                var head = TestProxy.Read(s, 5);
                var body = TestProxy.Read(s, head[3] << 8 | head[4]);
                hello = new byte[5 + body.Length];
                Buffer.BlockCopy(head, 0, hello, 0, 5);
                Buffer.BlockCopy(body, 0, hello, 5, body.Length);
            }
            listener.Stop();
            client.Close();

            fixed (byte* p = hello)
            {
                Assert.False(Httpdomain.IsHttp(p, hello.Length, out host, out isLike));
                Assert.True(Httpdomain.IsHttps(p, hello.Length, out host, out isLike));
                Assert.Equal("sni.example.test", host);
            }

            var neither = Encoding.ASCII.GetBytes("HELLO THERE, THIS IS NOT HTTP\r\n\r\n");
            fixed (byte* p = neither)
            {
                Assert.False(Httpdomain.IsHttp(p, neither.Length, out host, out isLike));
                Assert.False(Httpdomain.IsHttps(p, neither.Length, out host, out isLike));
                Assert.False(isLike);
            }
        }
    }
}
