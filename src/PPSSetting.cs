/*
 * Declares an empty public class with no state or members.
 */
namespace UsbNfcBasicDeviceProgramming
{
    public class PPSSetting
    {
    }
}
