/*
 * Timing constants whose unit is in each name's suffix: Sec, Minutes or Ms. For example the
 * telemetry flush interval of 300000 ms is five minutes, and its jitter value is 60000 ms, one
 * minute.
 */
namespace JalraTix.Tool
{
    internal static class Timeouts
    {
        public const int HttpDefaultSec = 10;
        public const int MsiDownloadMinutes = 5;
        public const int LicenseCheckTimeoutSec = 5;
        public const int TelemetryFlushIntervalMs = 300000;
        public const int TelemetryFlushJitterMs = 60000;
        public const int InitLicenseWaitSec = 3;
        public const int StartupStaggerMaxMs = 500;
        public const int LeaseRenewDedupeSec = 10;
        public const int LeaseRetryBackoffSec = 60;
        public const int LeaseReleaseTimeoutSec = 5;
        public const int FileLockRetrySleepMs = 50;
        public const int LongTaskWaitSec = 15;
    }
}
