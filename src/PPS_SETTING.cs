namespace UsbNfcBasicDeviceProgramming
{
    /// <summary>The PPS modes of the "DL" setting: 00b, 01b and 11b.</summary>
    public enum PPS_SETTING
    {
        DEFAULT = 0,
        FASTEST_MODE = 1,
        FINAL_SETTING = 3
    }
}
