using System.Net;

namespace PxyTester.Tester
{
    /// <summary>
    /// 一个代理及其测试结果
    /// </summary>
    class ProxyItemInformation
    {
        public IPAddress ProxySvrIP;
        public int ProxySvrPort;
        public string Area = string.Empty; //所属地区
        public bool Successed; //是否成功
        public int CostMS; //耗时(毫秒)
        public string FailedReason = string.Empty; //失败原因

        public ProxyItemInformation(IPAddress proxySvrIP, int proxySvrPort)
        {
            ProxySvrIP = proxySvrIP;
            ProxySvrPort = proxySvrPort;
        }
    }
}
