/*
 * Checks a proxy by fetching a configured URL through it and looking for configured text in the
 * response body. Test times the attempt and records success, reason and cost on the proxy item.
 * GetResponse connects to the proxy and opens a tunnel through SOCKS5 or HTTP CONNECT when needed.
 * It then adds TLS for https URLs, sends a GET and reads until the server closes. Failures come
 * back as exceptions, which Test turns into a failure reason.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace PxyTester.Tester
{
    enum EProtocol
    {
        HTTP,
        SOCKS5,
    }

    enum EVerifyType
    {
        WhiteIP,
        UserPass,
    }//验证方式，分为IP白名单和 账号密码 两种

    /// <summary>
    /// 通过代理访问验证网址，响应中含有判断文字即为成功
    /// </summary>
    class SSlTester
    {
        public static void Test(ProxyItemInformation proxy, Config config)
        {
            var watch = Stopwatch.StartNew();
            try
            {
                var response = GetResponse(proxy, config);
                // The search starts at the first blank line, so the text must be in the body; a
                // response with no blank line fails even if it contains the text.
                int bodyIndex = response.IndexOf("\r\n\r\n");
                proxy.Successed = bodyIndex != -1 && response.IndexOf(config.VerifyText, bodyIndex, StringComparison.Ordinal) != -1;
                // On failure the reason adds the response text up to the first CR, its status
                // line.
                proxy.FailedReason = proxy.Successed ? string.Empty : "未找到判断文字: " + response.Split('\r')[0];
            }
            catch (Exception ex)
            {
                proxy.Successed = false;
                // Prefers the inner message, which holds the socket error when the waited connect
                // task fails.
                proxy.FailedReason = ex.InnerException?.Message ?? ex.Message;
            }
            // The cost covers the whole attempt, success or failure: connect, handshakes and
            // reading the body.
            proxy.CostMS = (int)watch.ElapsedMilliseconds;
        }

        static string GetResponse(ProxyItemInformation proxy, Config config)
        {
            var uri = new Uri(config.VerifyUrl);
            bool isHttps = uri.Scheme == Uri.UriSchemeHttps;
            bool isHttp = config.Protocol == EProtocol.HTTP;
            // The Basic auth line is built only for UserPass and is sent either with CONNECT or
            // with a plain-HTTP GET.
            string auth = config.VerifyType == EVerifyType.UserPass
                ? "Proxy-Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(config.VerifyUser + ":" + config.VerifyPass)) + "\r\n"
                : string.Empty;

            using (var client = new TcpClient())
            {
                //连接代理
                if (!client.ConnectAsync(proxy.ProxySvrIP, proxy.ProxySvrPort).Wait(config.TimeOut))
                {
                    // Wait returns false when the connect has not finished within TimeOut
                    // milliseconds.
                    throw new TimeoutException("连接代理超时");
                }
                // The same TimeOut then limits each single read and write, not the whole exchange.
                client.ReceiveTimeout = client.SendTimeout = config.TimeOut;
                Stream stream = client.GetStream();

                //建立到目标的隧道
                if (!isHttp)
                {
                    Socks5Connect(stream, uri, config);
                }
                else if (isHttps)
                {
                    // For an https URL through an HTTP proxy, CONNECT host:port goes first, with
                    // the auth line placed before the closing blank line.
                    Write(stream, string.Format("CONNECT {0}:{1} HTTP/1.1\r\nHost: {0}:{1}\r\n{2}\r\n", uri.Host, uri.Port, auth));
                    var reply = ReadHeader(stream);
                    // The second space-separated token must be exactly 200, e.g. 'HTTP/1.1 200
                    // Connection established'.
                    if (reply.Split(' ').Length < 2 || reply.Split(' ')[1] != "200")
                    {
                        throw new Exception("代理拒绝连接: " + reply.Split('\r')[0]);
                    }
                }

                if (isHttps)
                {
                    var ssl = new SslStream(stream, false, (sender, cert, chain, errors) => true);
                    // The URL host is used as the server name in the TLS handshake.
                    ssl.AuthenticateAsClient(uri.Host);
                    stream = ssl;
                }

                //HTTP代理访问 http:// 时用绝对网址，其余走隧道
                var target = (isHttp && !isHttps) ? uri.AbsoluteUri : uri.PathAndQuery;
                // Plain HTTP through an HTTP proxy sends the absolute URL and the auth line; every
                // tunnelled case sends only path and query. HTTP/1.0 with Connection: close lets
                // the server end the stream, which CopyTo needs.
                Write(stream, string.Format("GET {0} HTTP/1.0\r\nHost: {1}\r\nConnection: close\r\n{2}\r\n", target, uri.Authority, (isHttp && !isHttps) ? auth : string.Empty));

                using (var ms = new MemoryStream())
                {
                    // Reads until the far side closes; a server that keeps the connection open
                    // makes this wait until the read timeout.
                    stream.CopyTo(ms);
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// SOCKS5 握手(RFC 1928)，账号密码验证(RFC 1929)，再请求连接目标
        /// </summary>
        static void Socks5Connect(Stream stream, Uri uri, Config config)
        {
            bool useUserPass = config.VerifyType == EVerifyType.UserPass;
            // Offers exactly one method, 2 or 0, and requires the proxy to choose that same one.
            stream.Write(new byte[] { 5, 1, (byte)(useUserPass ? 2 : 0) }, 0, 3);
            var reply = ReadBytes(stream, 2);
            if (reply[1] != (useUserPass ? 2 : 0))
            {
                throw new Exception("代理不支持此验证方式");
            }

            if (useUserPass)
            {
                var user = Encoding.UTF8.GetBytes(config.VerifyUser);
                var pass = Encoding.UTF8.GetBytes(config.VerifyPass);
                var ms = new MemoryStream();
                ms.WriteByte(1);
                ms.WriteByte((byte)user.Length);
                ms.Write(user, 0, user.Length);
                ms.WriteByte((byte)pass.Length);
                ms.Write(pass, 0, pass.Length);
                stream.Write(ms.ToArray(), 0, (int)ms.Length);
                if (ReadBytes(stream, 2)[1] != 0)
                {
                    throw new Exception("代理账号密码验证失败");
                }
            }

            //5 1 0 3 后面是域名的长度(1字节)+域名bytes+2字节端口
            var host = Encoding.ASCII.GetBytes(uri.Host);
            // The target always goes as a domain name (type 3), e.g. host 'a.cn' with port 80
            // gives 5, 1, 0, 3, 4, 'a.cn', 0, 80.
            var request = new byte[7 + host.Length];
            request[0] = 5;
            request[1] = 1;
            request[3] = 3;
            request[4] = (byte)host.Length;
            Buffer.BlockCopy(host, 0, request, 5, host.Length);
            request[5 + host.Length] = (byte)(uri.Port >> 8);
            request[6 + host.Length] = (byte)uri.Port;
            stream.Write(request, 0, request.Length);

            reply = ReadBytes(stream, 4);
            // Status 0 is success; the bound address after it is skipped: 4 bytes for type 1, 16
            // for type 4, otherwise a length byte and that many bytes, then 2 port bytes.
            if (reply[1] != 0)
            {
                throw new Exception("代理连接目标失败，错误码 " + reply[1]);
            }
            //跳过绑定地址和端口
            ReadBytes(stream, (reply[3] == 1 ? 4 : reply[3] == 4 ? 16 : ReadBytes(stream, 1)[0]) + 2);
        }

        static void Write(Stream stream, string text)
        {
            var data = Encoding.ASCII.GetBytes(text);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Loops because a Read may return fewer bytes than asked for; 0 means the peer closed
        /// before count bytes arrived.
        /// </summary>
        static byte[] ReadBytes(Stream stream, int count)
        {
            var data = new byte[count];
            for (int offset = 0; offset < count;)
            {
                int n = stream.Read(data, offset, count - offset);
                if (n <= 0)
                {
                    throw new Exception("代理关闭了连接");
                }
                offset += n;
            }
            return data;
        }

        /// <summary>
        /// 逐字节读到空行，不多读隧道里的数据
        /// </summary>
        static string ReadHeader(Stream stream)
        {
            // Each byte becomes one char directly, which fits the ASCII status line the caller
            // checks.
            var sb = new StringBuilder();
            while (!sb.ToString().EndsWith("\r\n\r\n"))
            {
                sb.Append((char)ReadBytes(stream, 1)[0]);
            }
            return sb.ToString();
        }
    }
}
