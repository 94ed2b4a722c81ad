namespace UsbNfcBasicDeviceProgramming
{
    /// <summary>The byte that the reader reads and writes for this setting.</summary>
    public class AutoPiccPollingSettings
    {
        private byte _RawPollingSettings;
        public AutoPiccPollingSettings(byte raw)
        {
            _RawPollingSettings = raw;
        }
        public byte getRawPollingSettings()
        {
            return _RawPollingSettings;
        }
    }
}
