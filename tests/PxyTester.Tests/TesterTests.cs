using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using PxyTester.Tester;
using Xunit;

namespace PxyTester.Tests
{
    /// <summary>
    /// 改当前目录的测试放在同一集合，不并行
    /// </summary>
    [CollectionDefinition("CurrentDirectory", DisableParallelization = true)]
    public class CurrentDirectoryCollection
    {
    }

    public class TesterTests
    {
        static MainController NewController(TestWeb web, EProtocol protocol, EVerifyType verifyType = EVerifyType.WhiteIP, string user = "", string pass = "")
        {
            var controller = new MainController();
            controller.Config.ApiUrl = web.Url("api");
            controller.Config.VerifyUrl = web.Url("verify");
            controller.Config.VerifyText = "VERIFY-OK";
            controller.Config.ThreadsCount = 2;
            controller.Config.TimeOut = 5000;
            controller.Config.Protocol = protocol;
            controller.Config.VerifyType = verifyType;
            controller.Config.VerifyUser = user;
            controller.Config.VerifyPass = pass;
            return controller;
        }

        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++) Thread.Sleep(100);
        }

        [Fact]
        public void WholeRunCountsSuccessFailureRepeatAndAreas()
        {
            using (var web = new TestWeb())
            using (var proxy = new TestProxy(true))
            {
                int deadPort = TestWeb.FreePort();
                web.Pages["/verify"] = "<html>VERIFY-OK</html>";
                web.Pages["/api"] = string.Format("127.0.0.1:{0} 广东\r\n\r\nnot a proxy\r\n127.0.0.1:{1},北京\r\n127.0.0.1:{0}\t广东\r\n", proxy.Port, deadPort);
                var controller = NewController(web, EProtocol.HTTP);
                var results = new List<ProxyItemInformation>();
                var messages = new List<string>();
                controller.OnShowResult += p => { lock (results) results.Add(p); };
                controller.OnShowMessage += m => { lock (messages) messages.Add(m); };

                controller.StartTest();
                int total = 0, succ, failed, untest, repeat;
                string succrate;
                WaitFor(() => { controller.GetStatistics(out total, out succ, out failed, out untest, out succrate, out repeat); return total == 2; });
                controller.StopTest();
                int hits = web.Hits;
                Thread.Sleep(1500);
                Assert.Equal(hits, web.Hits);

                controller.GetStatistics(out total, out succ, out failed, out untest, out succrate, out repeat);
                Assert.Equal(new[] { 2, 1, 1, 0 }, new[] { total, succ, failed, untest });
                Assert.Equal("50.00%", succrate);
                Assert.True(repeat >= 1);
                Assert.Contains("提取到 3 个代理", messages);

                var good = results.Single(p => p.Successed);
                Assert.Equal(proxy.Port, good.ProxySvrPort);
                Assert.Equal("广东", good.Area);
                var bad = results.Single(p => !p.Successed);
                Assert.Equal(deadPort, bad.ProxySvrPort);
                Assert.NotEqual(string.Empty, bad.FailedReason);
                Assert.Equal(new[] { Tuple.Create("北京", 0, 1), Tuple.Create("广东", 1, 0) }, controller.GetStatisticsByArea().OrderBy(t => t.Item1));

                //重新开始时清空上次的数字
                web.Pages["/api"] = string.Empty;
                controller.StartTest();
                WaitFor(() => messages.Any(m => m.StartsWith("提取代理失败")));
                controller.StopTest();
                controller.GetStatistics(out total, out succ, out failed, out untest, out succrate, out repeat);
                Assert.Equal(new[] { 0, 0 }, new[] { total, repeat });
                Assert.Equal("0.00%", succrate);
                Assert.Empty(controller.GetStatisticsByArea());
            }
        }

        [Theory]
        [InlineData(true, "pass", true)]
        [InlineData(true, "wrong", false)]
        [InlineData(false, "pass", true)]
        [InlineData(false, "wrong", false)]
        public void UserPassReachesTheProxy(bool isHttp, string pass, bool successed)
        {
            var protocol = isHttp ? EProtocol.HTTP : EProtocol.SOCKS5;
            using (var web = new TestWeb())
            using (var proxy = new TestProxy(isHttp, "user", "pass"))
            {
                web.Pages["/verify"] = "VERIFY-OK";
                var controller = NewController(web, protocol, EVerifyType.UserPass, "user", pass);
                ProxyItemInformation result = null;
                controller.TestOne(new ProxyItemInformation(IPAddress.Loopback, proxy.Port), p => result = p);

                Assert.Equal(successed, result.Successed);
                Assert.Equal(new[] { "user:" + pass }, proxy.Logins);
                Assert.Equal(successed ? string.Empty : (isHttp ? "未找到判断文字: HTTP/1.0 407 Proxy Authentication Required" : "代理账号密码验证失败"), result.FailedReason);
                if (!isHttp)
                {
                    Assert.Equal(successed ? new[] { "127.0.0.1:" + web.Port } : new string[0], proxy.Targets);
                }
            }
        }

        [Fact]
        public void TextNotFoundFails()
        {
            using (var web = new TestWeb())
            using (var proxy = new TestProxy(false))
            {
                web.Pages["/verify"] = "some other page";
                var controller = NewController(web, EProtocol.SOCKS5);
                ProxyItemInformation result = null;
                controller.TestOne(new ProxyItemInformation(IPAddress.Loopback, proxy.Port), p => result = p);

                Assert.False(result.Successed);
                Assert.StartsWith("未找到判断文字", result.FailedReason);
            }
        }

        /// <summary>
        /// WebProxy 总是绕过本机网址，而测试的网页在本机，所以这里不绕过
        /// </summary>
        class LoopbackProxy : WebProxy, IWebProxy
        {
            public LoopbackProxy(string host, int port) : base(host, port) { }
            public new bool IsBypassed(Uri host) { return false; }
            public new Uri GetProxy(Uri destination) { return Address; }
        }

        [Fact]
        public void WebSessionPostsThroughItsProxy()
        {
            using (var web = new TestWeb())
            using (var proxy = new TestProxy(true))
            {
                web.Pages["/post"] = "POSTED";
                var session = new WebSession { WebProxy = new LoopbackProxy("127.0.0.1", proxy.Port) };
                Assert.Equal("POSTED", session.GetHtml("POST", web.Url("post"), "a=1", new Dictionary<string, string>(), System.Text.Encoding.UTF8));
                Assert.Equal(new[] { "application/x-www-form-urlencoded a=1" }, web.Posts);
                Assert.Equal(new[] { "127.0.0.1:" + web.Port }, proxy.Targets);
            }
        }

        [Collection("CurrentDirectory")]
        public class ConfigTests
        {
            [Fact]
            public void SaveAndLoadRoundTrip()
            {
                var old = Environment.CurrentDirectory;
                Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
                try
                {
                    var config = new Config { VerifyUrl = "http://127.0.0.1/v", VerifyText = "文字", ThreadsCount = 3, ApiUrl = "http://127.0.0.1/a", TimeOut = 1234, ApiPickDelay = 5, Protocol = EProtocol.SOCKS5, VerifyType = EVerifyType.UserPass, VerifyUser = "u", VerifyPass = "p" };
                    config.SaveToFile();
                    var loaded = new Config();
                    loaded.LoadFromFile();
                    Assert.Equal(
                        new object[] { config.VerifyUrl, config.VerifyText, 3, config.ApiUrl, 1234, 5, EProtocol.SOCKS5, EVerifyType.UserPass, "u", "p" },
                        new object[] { loaded.VerifyUrl, loaded.VerifyText, loaded.ThreadsCount, loaded.ApiUrl, loaded.TimeOut, loaded.ApiPickDelay, loaded.Protocol, loaded.VerifyType, loaded.VerifyUser, loaded.VerifyPass });
                }
                finally
                {
                    Environment.CurrentDirectory = old;
                }
            }
        }
    }
}
