using System.Security.Cryptography.X509Certificates;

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

}
