using Ralnono.Readers.Pcsc;
using System;
using System.Resources;
using System.Windows.Forms;

namespace UsbNfcBasicDeviceProgramming
{
    /// <summary>
    /// Each device command builds a fresh Apdu of the form E0 00 00, then a command code, a payload
    /// length and the payload, and sends it through sendCardControl. Reads send length 0 and writes
    /// send the payload length, so one code serves both directions. Every call replaces the
    /// apduCommand field and reads the reply from it afterwards, so calls on one instance must not
    /// overlap.
    /// </summary>
    public class Acr1251U_1252U : PcscReader
    {
        private bool _IsDeviceConnected;
        private PPS_SETTING _CurrentPPSSetting;
        private PPSSetting _PPSSetting = new PPSSetting();
        private bool _Is1252;
        public Acr1251U_1252U()
        {
            // Both constructors must set the same control code. This one leaves readerName at its
            // default.
            operationControlCode = 3225264u;
        }
        public Acr1251U_1252U(string selectedReader)
        {
            readerName = selectedReader;
            operationControlCode = 3225264u;
        }

        public override byte[] getFirmwareVersion()
        {
            apduCommand = new Apdu();
            // The whole reply, up to 256 bytes, is returned without parsing.
            apduCommand.lengthExpected = 256;
            apduCommand.data = new byte[5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x18;
            apduCommand.data[4] = Constant.ZERO;
            sendCardControl();
            return apduCommand.response;
        }


        /// <summary>
        /// Set the LED status of the connected device.<br>
        /// NOTE: 2 colors cannot be blinking and solidon atthe same time. <br>
        /// </summary>
        /// <param name="ledStatus">Desired Led Status</param>
        /// <returns>Indicates LED status set befor setting the new one</returns>
        public LedStatus setLedStatus(LedStatus ledStatus)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 6;
            apduCommand.data = new byte[6];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x29;
            // A length byte of 1 with one payload byte writes the LED state. getLedStatus sends
            // the same code 0x29 with length 0 to read it.
            apduCommand.data[4] = Constant.ONE;
            apduCommand.data[5] = ledStatus.getRawLedStatus();
            sendCardControl();
            // The returned status is taken from offset 5 of the reply. The reply must be at least
            // six bytes long, or IndexOutOfRangeException is thrown.
            return new LedStatus(apduCommand.response[5]);
        }

        /// <summary>Get the current LED status of the connected device. </summary>
        /// <returns>Returns the current status of the LED</returns>
        public LedStatus getLedStatus()
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 6;
            apduCommand.data = new byte[5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x29;
            // A length of 0 with no payload makes this a read of code 0x29.
            apduCommand.data[4] = Constant.ZERO;
            sendCardControl();
            return new LedStatus(apduCommand.response[5]);
        }


        /// <summary>Set the duration of the buzzer upon tag polling.</summary>
        /// <param name="duration">Time the buzzer will sound in multiples of 100ms</param>
        public void setBuzzerStatus(byte duration)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 6;
            apduCommand.data = new byte[6];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x28;
            apduCommand.data[4] = Constant.ONE;
            // With the 100 ms unit documented above, 5 gives half a second. The byte's maximum of
            // 255 gives 25.5 seconds.
            apduCommand.data[5] = duration;
            sendCardControl();
        }

        /// <summary>Read the duration of the buzzer upon tag polling.</summary>
        /// <returns>Returns the duration of the buzzer</returns>
        public byte getBuzzerStatus()
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 6;
            apduCommand.data = new byte[5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x28;
            apduCommand.data[4] = Constant.ZERO;
            sendCardControl();
            // The same six-byte minimum applies here and to every method that reads response[5].
            return apduCommand.response[5];
        }


        /// <summary>
        /// Read the behavior of the LED and Buzzer during powerOn, Standby,
        /// Polling, and Card Detected.
        /// </summary>
        /// <returns>Returns the current behavior of the device</returns>
        public LedBuzzerBehaviorPicc readLedBuzzerBehaviorPicc()
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 6;
            apduCommand.data = new byte[5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x21;
            apduCommand.data[4] = Constant.ZERO;
            sendCardControl();
            return new LedBuzzerBehaviorPicc(apduCommand.response[5]);
        }

        /// <summary>
        /// Set the behavior of the LED and Buzzer during powerOn, Standby,
        /// Polling, and Card Detected.
        /// </summary>
        /// <param name="behaviorSettings">Required behavior</param>
        /// <returns>Returns the current behavior of the device</returns>
        public LedBuzzerBehaviorPicc setLedBuzzerBehaviorPicc(LedBuzzerBehaviorPicc behaviorSettings)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 6;
            apduCommand.data = new byte[6];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x21;
            apduCommand.data[4] = Constant.ONE;
            apduCommand.data[5] = behaviorSettings.getRawLedBuzzerBehaviorPicc();
            sendCardControl();
            return new LedBuzzerBehaviorPicc(apduCommand.response[5]);
        }

        /// <summary>
        /// Read the defined configuration for communication and tag types.
        /// </summary>
        /// <returns>Enabled Communication and tag type</returns>
        public PiccOperatingParameter readPiccOperatingParameter()
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 6;
            apduCommand.data = new byte[5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x20;
            apduCommand.data[4] = Constant.ZERO;
            sendCardControl();
            return new PiccOperatingParameter(apduCommand.response[5]);
        }

        /// <summary>
        /// Defines the parameters of communication and tag selection.
        /// </summary>
        /// <param name="operatingParameter">Communication and tag selections</param>
        /// <returns>Returns the resulting enabled communication baud rate and tag tyoe.</returns>
        public PiccOperatingParameter setPiccOperatingParameter(PiccOperatingParameter operatingParameter)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 6;
            apduCommand.data = new byte[6];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x20;
            apduCommand.data[4] = Constant.ONE;
            // The single payload byte comes from the settings object. The reply's offset 5 is
            // wrapped back into a new object rather than returning the argument.
            apduCommand.data[5] = operatingParameter.getRawOperatingParameter();
            sendCardControl();
            return new PiccOperatingParameter(apduCommand.response[5]);
        }


        /// <summary>
        /// Defines some parameters for automatic PICC polling function.
        /// </summary>
        /// <param name="pollingSetting">Set polling time and auto polling control</param>
        /// <returns>Current setting of automatic PICC polling</returns>
        public AutoPiccPollingSettings setAutomaticPiccPolling(AutoPiccPollingSettings pollingSetting)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 6;
            apduCommand.data = new byte[6];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x23;
            apduCommand.data[4] = Constant.ONE;
            // As with the other set methods, the returned settings come from the reply, not from
            // the argument passed in.
            apduCommand.data[5] = pollingSetting.getRawPollingSettings();
            sendCardControl();
            return new AutoPiccPollingSettings(apduCommand.response[5]);
        }

        /// <summary>
        /// Read the Automatic polling function
        /// </summary>
        /// <returns>Returns settings of the Automatic polling function</returns>
        public AutoPiccPollingSettings readAutomaticPiccPolling()
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 6;
            apduCommand.data = new byte[5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x23;
            apduCommand.data[4] = Constant.ZERO;
            sendCardControl();
            return new AutoPiccPollingSettings(apduCommand.response[5]);
        }


        /// <summary>
        /// Defines the serial number of the reader.
        /// </summary>
        /// <param name="serialNumber">Serial Number to define</param>
        public void setSerialNumber(byte[] serialNumber)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 255;
            // The buffer is five header bytes plus the serial number. For example, an 8-byte
            // serial gives a 13-byte command with 8 in the length byte.
            apduCommand.data = new byte[serialNumber.Length + 5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0xDA;
            // The length is cast to a byte, so the serial number must be at most 255 bytes for the
            // length byte to match the payload. A 256-byte serial would be announced as length 0.
            // A null array throws NullReferenceException before the buffer is built.
            apduCommand.data[4] = (byte)serialNumber.Length;
            Array.Copy(serialNumber, 0, apduCommand.data, 5, serialNumber.Length);
            // The reply is not returned. It stays in apduCommand until the next call replaces it.
            sendCardControl();
        }

        /// <summary>
        /// Defines the serial number of the reader then lock it.
        /// </summary>
        /// <param name="serialNumber">Serial Number to define</param>
        public void setAndLockSerialNumber(byte[] serialNumber)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 255;
            apduCommand.data = new byte[serialNumber.Length + 5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0xD9;
            // The same 255-byte limit as setSerialNumber applies. Only the command code byte
            // differs between the two methods.
            apduCommand.data[4] = (byte)serialNumber.Length;
            Array.Copy(serialNumber, 0, apduCommand.data, 5, serialNumber.Length);
            sendCardControl();
        }


        /// <summary>
        /// Reads the current serial number of the device
        /// </summary>
        /// <returns>Updated serial number and it's length</returns>
        public byte[] readSerialNumber()
        {
            apduCommand = new Apdu();
            // The raw reply of up to 25 bytes is returned unparsed.
            apduCommand.lengthExpected = 25;
            apduCommand.data = new byte[5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x33;
            apduCommand.data[4] = Constant.ZERO;
            sendCardControl();
            return apduCommand.response;
        }



        /// <summary>
        /// Unlocks the Serial Number. Allows the serial number to be change again.
        /// </summary>
        public void unlockSerialNumber()
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 7;
            apduCommand.data = new byte[5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x3E;
            apduCommand.data[4] = Constant.ZERO;
            // This sends no payload and returns nothing. The reply stays only in apduCommand until
            // the next call replaces it.
            sendCardControl();
        }
        /// <summary>
        /// This command will set the PPS settings before any line operation occurs. <br>
        /// If a non-acceptable value is set, the APDU will return the error code 63 00. <br>
        /// If not set, it will operate normally like a regular PC/SC reader. <br>
        /// Data: One byte PPS value
        /// <br>
        /// Bit 7-2 reserved for ACR1552U-M1 (upcoming)<br>
        /// Bit 1 indicates whether the  "PPS_value" field will be included<br>
        /// Bit 0 indicates whether "No_change" setting in "PPS_value" is applied to PPS1<br>
        /// Bits 4-5 indicate the "DL" setting (00b=Default,01b-FastestMode,11b-Final_setting)<br>
        /// Bits 0-3 indicate the "DI" setting (0000b=RCLK/372, 0001b=RCLK/372,0100b=RCLK/32,0000b=RCLK/372)<br>
        /// </summary>
        /// <param name="pps_setting">PPS aspects according to above</param>
        /// <returns>APDU response</returns>
        public byte[] setDevicePPSSetting(byte pps_setting)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 7;
            apduCommand.data = new byte[6];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x24;
            apduCommand.data[4] = Constant.ONE;
            // The reply is returned unparsed, so the caller sees any status bytes the reader sends
            // back, such as the 63 00 noted above.
            apduCommand.data[5] = pps_setting;
            sendCardControl();
            return apduCommand.response;
        }
        public byte[] setDevicePPSSetting1252(byte pps_setting)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 9;
            apduCommand.data = new byte[7];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x24;
            apduCommand.data[4] = Constant.TWO;
            // The same PPS byte is sent twice with a payload length of two. The reply is expected
            // to be 9 bytes rather than the 7 of setDevicePPSSetting.
            apduCommand.data[5] = pps_setting;
            apduCommand.data[6] = pps_setting;
            sendCardControl();
            return apduCommand.response;
        }
        public byte[] readPPSSetting()
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 7;
            apduCommand.data = new byte[5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x24;
            apduCommand.data[4] = Constant.ZERO;
            sendCardControl();
            return apduCommand.response;
        }
        public byte[] readPPSSetting1252()
        {
            apduCommand = new Apdu();
            // The command bytes are identical to readPPSSetting. Only the expected reply length
            // differs, 9 against 7.
            apduCommand.lengthExpected = 9;
            apduCommand.data = new byte[5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x24;
            apduCommand.data[4] = Constant.ZERO;
            sendCardControl();
            return apduCommand.response;
        }
        public PPSSetting getPPSSetting()
        {
            // This returns the object created when this instance was constructed, never a fresh
            // one.
            return _PPSSetting;
        }
        /// <summary>
        /// This only stores the value in this object and sends nothing to the device. The same
        /// holds for setDeviceConnected and setIs1252.
        /// </summary>
        public void setCurerntPPSSetting(PPS_SETTING ppsSetting)
        {
            _CurrentPPSSetting = ppsSetting;

        }
        public PPS_SETTING getCurrentPPSSetting()
        {
            return _CurrentPPSSetting;
        }
        public bool isDeviceConnected()
        {
            return _IsDeviceConnected;
        }
        public void setDeviceConnected(bool connected)
        {
            _IsDeviceConnected = connected;
        }
        public bool getIs1252()
        {
            return _Is1252;
        }
        public void setIs1252(bool is1252)
        {
            _Is1252 = is1252;
        }
        /// <summary>
        /// Read the C2`Output` Format` Control Parameter.<br>
        /// This command will read the output format and the order of PICC serial number.
        /// <returns>APDU response
        /// </returns>
        /// </summary>
        public byte[] readC2OutputFormat()
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 9;
            apduCommand.data = new byte[5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x90;
            apduCommand.data[4] = Constant.ZERO;
            sendCardControl();
            return apduCommand.response;
        }

        /// <summary>
        /// Send the C2`Output` Format` Control Parameter.<br>
        /// This command will set the output format and the order of PICC serial number.<br>
        /// Byte 06:<br>
        /// One byte value to indicate the Output Format value (More info below). Others are reserved.<br>
        /// 00 – HEX<br>
        /// 01 – DEC<br>
        /// 10 – UNICODE<br>
        /// Byte 07:<br>
        /// One byte value to indicate the Serial Number Order (More info below). Others are reserved.<br>
        /// 00 - MSB --> LSB<br>
        /// 01 - LSB --> MSB<br>
        /// </summary>
        /// <param name="format">Set the output format</param>
        /// <param name="order">Serial Number Order </param>
        /// <returns>APDU response</returns>
        public byte[] sendC2OutputFormat(uint format, uint order)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 9;
            apduCommand.data = new byte[7];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x90;
            apduCommand.data[4] = Constant.TWO;
            // Casting uint to byte keeps only the low eight bits, so 256 is sent as 0 and 257 as
            // 1. Both format and order take effect only within 0 to 255.
            apduCommand.data[5] = (byte)format;
            apduCommand.data[6] = (byte)order;
            sendCardControl();
            return apduCommand.response;
        }


        /// <summary>
        /// Read the C2`Keyboard` Layout` Control Parameter.<br>
        /// This command will read the keyboard layout for the reader.<br>
        /// <returns>APDU response
        /// </returns>
        /// </summary>
        public byte[] readC2KeyboardLayout()
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 9;
            apduCommand.data = new byte[5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x92;
            apduCommand.data[4] = Constant.ZERO;
            sendCardControl();
            return apduCommand.response;
        }

        /// <summary>
        /// Send the C2`Keyboard` Layout` Control Parameter.<br>
        /// This command will set the keyboard layout for the card UID.<br>
        /// Byte 06:<br>
        /// 00 - US<br>
        /// 01 - French<br>
        /// 02 - German<br>
        /// 03 - Italian<br>
        /// 04 - Spanish<br>
        /// 05 - Belgian <br>
        /// 06 - UK<br>
        /// 07 - Canada Multilingual<br>
        /// 08 - Switzerland<br>
        /// </summary>
        /// <param name="layout"> Indicate the Keyboard Layout</param>
        /// <returns>APDU response</returns>
        public byte[] sendC2KeyboardLayout(byte layout)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 9;
            apduCommand.data = new byte[6];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x92;
            apduCommand.data[4] = Constant.ONE;
            // The layout byte is sent as given, without checking against the values listed above.
            apduCommand.data[5] = layout;
            sendCardControl();
            return apduCommand.response;
        }
        /// <summary>
        /// Read the C2`Characters` to `add` Control Parameter.<br>
        /// This command will read the characters to be added to the card UID. <br>
        /// <returns>APDU response
        /// APDU response is 20 bytes. The first bytes are:<br>
        /// Byte 00: Value to be added as the first International Code<br>
        /// Byte 01: Value to be added as the Character between each UID's UBs<br>
        /// Byte 02: Value to be added as the Character at the end of the UID<br>
        /// </returns>
        public byte[] readC2Characters2Add()
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 20;
            apduCommand.data = new byte[5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x91;
            apduCommand.data[4] = Constant.ZERO;
            sendCardControl();
            return apduCommand.response;
        }
        /// <summary>
        /// Send the C2`Characters` to `add` Control Parameter.<br>
        /// This command will set the characters to be added to the Card UID.<br>
        /// Byte 06:<br>
        /// This byte value will be added between each UID's UBs.<br>
        /// Byte 07:<br>
        /// This byte value will be added at the end of the UID.<br>
        /// <returns>APDU response</returns>
        /// </summary>
        public byte[] SendC2Characters2Add(byte prefix, byte between, byte end)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 9;
            apduCommand.data = new byte[8];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x91;
            apduCommand.data[4] = Constant.THREE;
            // The prefix goes last in the payload even though it is the first parameter. Keep this
            // byte order when changing the signature.
            apduCommand.data[5] = between;
            apduCommand.data[6] = end;
            apduCommand.data[7] = prefix;
            sendCardControl();
            return apduCommand.response;
        }
        /// <summary>
        /// Send the C2`Characters` to `add` Control Parameter.<br>
        /// This command will set the characters to be added to the Card UID.<br>
        /// </summary>
        public byte[] SendC2CharactersCus(byte prefix, byte between, byte end, byte[] CusStart, byte[] CusBetween, byte[] CusEnd)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 20;
            apduCommand.data = new byte[20];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x91;
            // The length byte counts the payload after the five header bytes: three single
            // characters plus three groups of four, 3 + 4 * 3 = 15. With the header that makes the
            // 20-byte buffer.
            apduCommand.data[4] = 15;
            // The payload order is between, end, prefix, then the between, end and start groups.
            // This differs from the parameter order, and the byte order here is what reaches the
            // reader.
            apduCommand.data[5] = between;
            apduCommand.data[6] = end;
            apduCommand.data[7] = prefix;
            // Each custom array must hold at least four bytes, since indices 0 to 3 are read. A
            // shorter array throws IndexOutOfRangeException before anything is sent, and bytes
            // past index 3 are ignored.
            apduCommand.data[8] = CusBetween[0];
            apduCommand.data[9] = CusBetween[1];
            apduCommand.data[10] = CusBetween[2];
            apduCommand.data[11] = CusBetween[3];
            apduCommand.data[12] = CusEnd[0];
            apduCommand.data[13] = CusEnd[1];
            apduCommand.data[14] = CusEnd[2];
            apduCommand.data[15] = CusEnd[3];
            apduCommand.data[16] = CusStart[0];
            apduCommand.data[17] = CusStart[1];
            apduCommand.data[18] = CusStart[2];
            apduCommand.data[19] = CusStart[3];
            sendCardControl();
            return apduCommand.response;
        }

        /// <summary>
        /// Send the C2`Characters` to `add` Control Parameter.<br>
        /// This command will set the characters to be added to the Card UID.<br>
        /// <param name="between">This byte value will be added between each UID's UBs.</param>
        /// <param name="end">This byte value will be added at the end of the UID.</param>
        /// <returns>APDU response</returns>
        /// </summary>
        public byte[] SendC2Characters2Add(byte between, byte end)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 9;
            // This is the two-byte form without a prefix. The length byte must equal the two
            // payload bytes that follow.
            apduCommand.data = new byte[7];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x91;
            apduCommand.data[4] = Constant.TWO;
            apduCommand.data[5] = between;
            apduCommand.data[6] = end;
            sendCardControl();
            return apduCommand.response;
        }
        /// <summary>Read the C2`Buzzer/LED` Control.<br>
        /// This command will control the listening method of the reader.<br>
        /// Byte 06:<br>
        /// 00 - Bit[1:0] 01b  After each card interaction (successful action or unsuccessful action) will go back to Polling process<br>
        /// 01 - Bit[2] 1b  Beep sound is ON<br>
        /// 02 - Bit[3] 1b  Beep sound at each status change<br>
        /// 03 - Bit[4] 1b  Flash LED is ON<br>
        /// 04 - Bit[5] 1b  LED status change at each event<br>
        /// <returns>APDU response</returns></summary>
        public byte[] readC2BuzzerLEDCtrl()
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 9;
            apduCommand.data = new byte[5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            // This uses the same command code 0x21 as readLedBuzzerBehaviorPicc. It expects up to
            // 9 reply bytes and returns the raw reply instead of parsing offset 5.
            apduCommand.data[3] = 0x21;
            apduCommand.data[4] = Constant.ZERO;
            sendCardControl();
            return apduCommand.response;
        }
        /// <summary>Send the C2`Buzzer/LED` Control Parameter.<br>This command will control the listening method of the reader.<br />
        /// Byte 06:<br>
        /// 00 - Bit[1:0] 01b  After each card interaction (successful action or unsuccessful action) will go back to Polling process<br>
        /// 01 - Bit[2] 1b  Beep sound is ON<br>
        /// 02 - Bit[3] 1b  Beep sound at each status change<br> 03 - Bit[4] 1b  Flash LED is ON<br>
        /// 04 - Bit[5] 1b  LED status change at each event
        /// <returns>APDU response</returns>
        /// </summary>
        /// <param name="BuzzerLEDCtrl">Characters to be added</param>
        public byte[] sendC2BuzzerLEDCtrl(byte BuzzerLEDCtrl)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 9;
            apduCommand.data = new byte[6];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            // This is the write form of code 0x21, the same code setLedBuzzerBehaviorPicc writes.
            apduCommand.data[3] = 0x21;
            apduCommand.data[4] = Constant.ONE;
            apduCommand.data[5] = BuzzerLEDCtrl;
            sendCardControl();
            return apduCommand.response;
        }
        /// <summary>
        /// Read the C2`Host` mode` Selection.<br>
        /// This command will control the host OS type to be used in HID keyboard data injection, FF disables host OS detection logic<br>
        /// <returns>APDU response</returns></summary>
        public byte[] readC2HostMode()
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 9;
            apduCommand.data = new byte[5];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x93;
            apduCommand.data[4] = Constant.ZERO;
            sendCardControl();
            return apduCommand.response;
        }
        /// <summary>
        /// Send the C2 `Host` Mode` selection.<br>
        /// This command will control the host OS type to be used in HID keyboard data injection, FF disables host OS detection logic<br>
        /// Byte 06: One byte value to indicate the HOST mode value<br>
        /// FF - Disable Host OS detection<br>
        /// 00 - Windows<br>
        /// 01 - Android/Linux<br>
        /// 02 - MAC-OS<br>
        /// <returns>APDU response</returns>
        /// </summary>
        /// <param name="mode">Indicate the host mode selection</param>
        public byte[] sendC2HostMode(byte mode)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 9;
            apduCommand.data = new byte[6];
            apduCommand.data[0] = 0xE0;
            apduCommand.data[1] = Constant.ZERO;
            apduCommand.data[2] = Constant.ZERO;
            apduCommand.data[3] = 0x93;
            apduCommand.data[4] = Constant.ONE;
            // The mode byte is sent as given, so FF and any other value reach the reader
            // unchanged.
            apduCommand.data[5] = mode;
            sendCardControl();
            return apduCommand.response;
        }
        /// <summary>
        /// Send the ACR1552Bluetooth HID Control Parameter.<br>
        /// This command will control Bluetooth HID connection of ACR1552Bluetooth<br>
        /// Byte 05: Class variable, always 02<br>
        /// Byte 06: Register number in accordance to datasheet, always 06,<br>
        /// Byte 07: Register Value<br>
        /// FF - Disables scanning & connectable<br>
        /// 03 - Enables scanning & connectable<br>
        /// <returns>APDU response</returns>
        /// </summary>
        public byte[] sendACR1552BLEHID(byte enable)
        {
            apduCommand = new Apdu();
            apduCommand.lengthExpected = 7; //reply has 7 bytes 
            apduCommand.data = new byte[7];

            apduCommand.data[0] = 0xE0; //CLA
            // This differs from every other command here, where the second header byte is zero.
            apduCommand.data[1] = Constant.ONE; //INS
            apduCommand.data[2] = Constant.ZERO; //P1
            apduCommand.data[3] = 0x4B; //P2
            apduCommand.data[4] = Constant.TWO; //Data Length //Lc
            apduCommand.data[5] = Constant.SIX; //Command to change BLE HID registry
            apduCommand.data[6] = enable; //Lc **** FF = Disable Scanning & Connectable,0x03 = Enable Scanning & Connectable 
            // The reply is expected to be 7 bytes, per the comment on lengthExpected above, and is
            // returned unparsed.
            sendCardControl();
            return apduCommand.response;
        }
        public byte[] sendEscapeCommand(byte[] command2Send)
        {
            apduCommand = new Apdu();
            // This allows a reply of up to 512 bytes, more than any fixed command here requests.
            apduCommand.lengthExpected = 512;
            // The bytes are sent exactly as given. No E0 header or length byte is added, so the
            // caller supplies the whole command. A null array throws on Length before anything is
            // sent.
            apduCommand.data = new byte[command2Send.Length];

            for (int i = 0; i < command2Send.Length; i++)
            {
                apduCommand.data[i] = command2Send[i];
            }
            sendCardControl();
            return apduCommand.response;
        }
    }
}
