/*
 * Reads the first bytes a client sends to find the target host name. The name comes either from
 * the Host header of a plain HTTP request or from the server-name extension of a TLS ClientHello.
 * Both parsers move a raw pointer forward while counting down length, return false at the first
 * mismatch or shortage, and fill host only on success. The isLike outputs report a looser match, a
 * known method word or a handshake record header, even when full parsing then fails.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace PxyTester.Proxyer.TServer
{ 
    class Httpdomain
    {
        /// <summary>
        /// Needs at least 16 bytes, then one of seven method words followed by a space; any other
        /// start returns false with isLikeHttp false.
        /// </summary>
        static unsafe public bool IsHttp(byte* pData, int length, out string host, out bool isLikeHttp)
        {
            host = string.Empty;
            isLikeHttp = false;

            if(length < 16)
            {
                return false;
            }

            //1、解析第一行 CONNECT a.cn:80 HTTP/1.1
            byte* p = pData;
            if (((p[0] == 'G') && (p[1] == 'E') && (p[2] == 'T')) && (p[3] == ' '))//GET 
            {
                // Each branch moves p past the method word and its space, e.g. "POST " moves 5
                // bytes, so p lands on the request target.
                p += 4;
                length -= 4;
                isLikeHttp = true;
            }
            else if (((p[0] == 'P') && (p[1] == 'O') && (p[2] == 'S') && (p[3] == 'T') && (p[4] == ' ')))//POST 
            {
                p += 5;
                length -= 5;
                isLikeHttp = true;
            }
            else if(((p[0] == 'O') && (p[1] == 'P') && (p[2] == 'T') && (p[3] == 'I') && (p[4] == 'O') && (p[5] == 'N') && (p[6] == 'S') && (p[7] == ' ')))//OPTIONS 
            {
                p += 8;
                length -= 8;
                isLikeHttp = true;
            }
            else if (((p[0] == 'P') && (p[1] == 'U') && (p[2] == 'T') && (p[3] == ' ')))//PUT 
            {
                p += 4;
                length -= 4;
                isLikeHttp = true;
            }
            else if (((p[0] == 'D') && (p[1] == 'E') && (p[2] == 'L') && (p[3] == 'E') && (p[4] == 'T') && (p[5] == 'E') && (p[6] == ' ')))//DELETE 
            {
                p += 7;
                length -= 7;
                isLikeHttp = true;
            }
            else if (((p[0] == 'P') && (p[1] == 'A') && (p[2] == 'T') && (p[3] == 'C') && (p[4] == 'H') && (p[5] == ' ')))//PATCH 
            {
                p += 6;
                length -= 6;
                isLikeHttp = true;
            }
            else if (((p[0] == 'C') && (p[1] == 'O') && (p[2] == 'N') && (p[3] == 'N') && (p[4] == 'E') && (p[5] == 'C') && (p[6] == 'T') && (p[7] == ' ')))//CONNECT 
            {
                p += 8;
                length -= 8;
                isLikeHttp = true;
                //TRACE 不用去处理，因为没有域名
            }
            else
            {
                return false;
            }

            //跳过 URL
            byte* pURLEnd = p;
            // Scans to the space that ends the request target; length counts down each step, and
            // running out leaves it at 0, which rejects the buffer.
            do
            {
                if (--length <= 0)
                {
                    break;
                }
            }
            while (*(++pURLEnd) != 32); //32为空格
            if (length <= 0)
            {
                //没有空格，肯定非 Http 协议
                return false;
            }


            // The version check reads up to pURLEnd[10], so fewer than 11 remaining bytes rejects
            // the request.
            if (length < 11)
            {
                return false;
            }

            //到这里，pURLEnd 指向 空格

            //判断是否 "HTTP/x.x"
            if ((pURLEnd[1] != 'H') || (pURLEnd[2] != 'T') || (pURLEnd[3] != 'T') || (pURLEnd[4] != 'P') || (pURLEnd[5] != '/') || (pURLEnd[7] != '.') || (pURLEnd[9] != 13) || (pURLEnd[10] != 10))
            {
                // Reached unless the target is followed by ' HTTP/', a digit, '.', a digit, then
                // CR LF; the two digits themselves are not compared.
                return false;
            }
            

            //2、解析第二行 Host:a.cn:80
            length -= 5;

            // The search starts just after ' HTTP', so it covers the end of the request line and
            // every later header line.
            p = pURLEnd + 5; // 5为 " HTTP"
            byte* pHost = null;
            byte* pHostEnd = null;
            // The match is case-sensitive and needs exactly one space, so 'host: a.cn' or
            // 'Host:a.cn' is missed and the request is rejected.
            for (; length > 7; length--)
            {
                if ((p[0] == 13) && (p[1] == 10) && (p[2] == 'H') && (p[3] == 'o') && (p[4] == 's') && (p[5] == 't') && (p[6] == ':') && (p[7] == ' '))
                {
                    // Skips 8 bytes (CR LF, 'Host:' and the space) so that pHost points at the
                    // first character of the value.
                    pHost = p + 2 + 5 + 1;// 2为 \r\n 5 为 "Host:" 1为 " "
                    length -= 2 + 5 + 1;
                    break;
                }
                p++;
            }
            if (pHost == null)
            {
                return false;
            }

            p = pHost;
            // The value ends at the next CR; if the bytes run out first, the request is rejected.
            for (; length > 0; length--)
            {
                if (p[0] == 13)
                {
                    pHostEnd = p;
                    break;
                }
                p++;
            }
            if (pHostEnd == null)
            {
                return false;
            }

            //3、构造 host
            byte[] hosterchars = new byte[(int)(pHostEnd - pHost)];
            // Copies the bytes from pHost up to the CR and decodes them as UTF-8, so any port
            // stays attached, e.g. 'a.cn:8080'.
            Marshal.Copy((IntPtr)pHost, hosterchars, 0, hosterchars.Length);
            host = Encoding.UTF8.GetString(hosterchars);

            return true;
        }

        /// <summary>
        /// Walks a TLS record and its ClientHello field by field, checking each declared length
        /// against the bytes left, and returns the first server-name entry. isLikeHttps is set from
        /// the first three bytes alone (0x16, 0x03, then a minor version of at most 0x03) before
        /// any other parsing.
        /// </summary>
        static unsafe public bool IsHttps(byte* pData, int length, out string host, out bool isLikeHttps)
        {
            host = string.Empty;

            isLikeHttps = (length > 5) && (*pData == 0x16) && (pData[1] == 0x03) && (pData[2] <= 0x03);

            //SSL聚合
            //22        第一字节固定 0x16表示ssl聚合
            //3 1       版本
            //01 7b     长度
            //
            //
            //01        Client Hello
            //00 01 77  Length 377
            //1         版本号
            //sss       随机数
            //
            //
            //ss         8                 长度
            //k          随机数
            //00 02 00 2f      23           cipher suite
            //00       01                 compress msg
            //00 76                       扩展总长度
            //00 06 其他的忽略


            byte* p = pData;
            //1、 第1字节固定 0x16表示ssl聚合
            if ((length < 1) || (*(p++) != 0x16))
            {
                return false;
            }
            length--;

            //2、 jump 2 byte    版本

            if (length < 2)
            {
                return false;
            }
            // The two record version bytes are skipped without being checked.
            p += 2;
            length -= 2;

            //3、 2 byte   ssl聚合长度            

            if (length < 2)
            {
                return false;
            }
            // The big-endian record length must equal exactly the bytes still left, so a hello
            // split across reads, or followed by more data, is rejected.
            int luSSLGroup = *(p++) << 8 | *(p++);
            length -= 2;
            if (luSSLGroup != length)
            {
                return false;
            }

            //ssl聚合头为 5 字节
            //消息类型（Content Type）：用来表示将要被封装的first level报文协议，长度为1字节。取值如下：
            //      +  20（change_cipher_spec）
            //      +  21（alert）
            //      + 22（ handshake）
            //      +  23( application_data)
            //      +  其他值保留
            //           协议版本（Protocol Version）：用来表示SSL/TLS协议的版本信息，长度为2字节，指定发送该SSL记录的版本，与整个SSL报文的版本意义不同
            //长度（length）：用来表示将要被封装的first level报文协议的长度，长度为2字节
            //数据（ fragment）：将要被封装的first level 报文（比如握手报文）的具体指。它的最大长度可以达到214


            //4、第1字节为 01 hello
            if ((length < 1) || (*(p++) != 1))
            {
                return false;
            }
            length--;


            //5、3字节长度
            //6、2字节版本
            if (length < 3)
            {
                return false;
            }                      
            // The three-byte big-endian handshake length must also match the remaining bytes.
            ushort luTotalLength = (ushort)(*(p++) << 16 | *(p++) << 8 | *(p++));
            length -= 3;
            if (luTotalLength != length)
            {
                return false;
            }

            if (length < 2)
            {
                return false;
            }
            // Skips the two client version bytes.
            p += 2;
            length -= 2;

            //7、32字节 random
            if (length < 33)
            {
                return false;
            }
            // Skips the 32-byte random; the check above asked for 33 bytes so that the session-id
            // length byte read next is present too.
            p += 32;
            length -= 32;

            //8、1字节长度
            byte lSessionIDLength = *(p++);
            length--;
            // The session id has a variable length of 0 to 255 bytes, set by the byte just read.
            if (length < lSessionIDLength)
            {
                return false;
            }

            //9、跳过SessionID
            p += lSessionIDLength;
            length -= lSessionIDLength;

            //10、2字节长度      
            if (length < 2)
            {
                return false;
            }
            // Cipher suites and compression methods are skipped unread; only their length prefixes
            // are used to step over them.
            ushort cipherSuitesLength = (ushort)(*(p++) << 8 | *(p++));
            length -= 2;

            //11、跳过 CipherSuites           
            if (length < cipherSuitesLength)
            {
                return false;
            }
            p += cipherSuitesLength;
            length -= cipherSuitesLength;

            //12、1字节长度      
            if (length < 1)
            {
                return false;
            }
            byte lCompressMethodsLength = *(p++);
            length--;

            //13、跳过 CompressMethods            
            if (length < lCompressMethodsLength)
            {
                return false;
            }
            p += lCompressMethodsLength;
            length -= lCompressMethodsLength;

            //14、2字节扩展总长度
            if (length < 2)
            {
                return false;
            }
            ushort luExtensionTotalLength = (ushort)(*(p++) << 8 | *(p++));
            length -= 2;

            // The extensions block must fill the rest exactly, so extra bytes after it reject the
            // hello.
            if (length != luExtensionTotalLength)
            {
                return false;
            }

            // Each extension starts with a big-endian 2-byte id and 2-byte length; the loop needs
            // more than 4 bytes left to read one, and skips every extension that is not id 0 by
            // its length.
            while (length > 4)
            {
                //2字节ID   2字节长度
                ushort luExtentionID = (ushort)(*(p++) << 8 | *(p++));
                ushort luExtentionLength = (ushort)(*(p++) << 8 | *(p++));
                length -= 4;
                if (length < luExtentionLength)
                {
                    return false;
                }

                //查找 Host 域名
                if (luExtentionID == 0)
                {
                    // Extension 0 is server name. Its body holds a 2-byte list length, a 1-byte
                    // name type and a 2-byte name length, read at p+3 and p+4. That name length
                    // plus these 5 bytes must equal the extension length, e.g. 'a.cn' gives 4 + 5
                    // = 9.
                    if(luExtentionLength < 5)
                    {
                        return false;
                    }
                    
                    ushort lusni_request_length = (ushort)(*(p + 3) << 8 | *(p + 4));
                    if ((lusni_request_length + 5) != luExtentionLength)
                    {
                        return false;
                    }

                    // Only the first name in the list is taken, decoded as UTF-8 from the sixth
                    // byte of the body, and its name type is not checked.
                    byte[] hosterchars = new byte[luExtentionLength - 5];
                    p += 5;
                    length -= 5;
                    Marshal.Copy((IntPtr)p, hosterchars, 0, hosterchars.Length);
                    host = Encoding.UTF8.GetString(hosterchars);
                    return true;
                }
                //跳过此扩展
                p += luExtentionLength;
                length -= luExtentionLength;
            }


            // Reached when no server-name extension appears before 4 or fewer bytes remain; host
            // stays empty.
            return false;
        }
    }

}
