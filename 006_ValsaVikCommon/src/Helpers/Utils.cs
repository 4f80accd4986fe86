/*
 * Reports internet connectivity by requesting a configured URL. The answer is cached for 30
 * seconds so that repeated calls skip the network.
 */
using System;
using System.Net;
using System.Threading;

namespace ValsaVik.Common.Helpers
{
    public static class Utils
    {
        private static bool isOnline = false;

        private static DateTime lastCheck = DateTime.MinValue;

        private static object syncRoot = new object();

        public static bool IsOnline()
        {
            lock (syncRoot)
            {
                // lastCheck starts at MinValue, so the first call always performs a request.
                if (lastCheck < DateTime.UtcNow - TimeSpan.FromSeconds(30))
                {
                    isOnline = false;
                    try
                    {
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Properties.Settings.Default.OnlineCheckUrl);
                        request.Timeout = 10000;
                        request.ReadWriteTimeout = 10000;
                        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                        if (response.StatusCode == HttpStatusCode.OK)
                            isOnline = true;
                        response.Close();
                    }
                    catch
                    {
                    }
                    // Stamped even after a failure, so a failed result is also cached for 30
                    // seconds. The lock makes concurrent callers wait for a single request.
                    lastCheck = DateTime.UtcNow;
                }
            }
            return isOnline;
        }
    }
}
