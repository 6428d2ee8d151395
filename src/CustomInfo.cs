namespace PxyTester
{
    static class CustomInfo
    {
        public static string LinkUrl = "http://www.proxy-vendor.example"; //广告链接
    }
}
