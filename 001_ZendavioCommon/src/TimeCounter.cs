/*
 * Measures elapsed wall-clock time since the last Start using DateTime.Now. Stop divides the
 * milliseconds by aDivider and formats them with the invariant culture, so 1234.56 ms gives
 * "1234.6 ms" by default. Stop does not reset the start, so repeated calls give running totals.
 */
using System;
using System.Globalization;

namespace Zendavio.Common
{
    public struct TimeCounter
    {
        private DateTime startTime;

        public void Start()
        {
            startTime = DateTime.Now;
        }

        public double StopMilliseconds()
        {
            return (DateTime.Now - startTime).TotalMilliseconds;
        }

        public string Stop()
        {
            return Stop("#0.0 'ms'", 1);
        }

        public string Stop(string aFormat, int aDivider)
        {
            TimeSpan dur = DateTime.Now - startTime;
            double ms = dur.TotalMilliseconds;
            string time = (ms / aDivider).ToString(aFormat, CultureInfo.InvariantCulture);
            return time;
        }
    }
}
