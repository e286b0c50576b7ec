using System;
using System.Linq;

namespace K2000DFB
{
    class ModBusDataManager
    {

        const UInt16 POLYNOMIAL = 0xA001;

        internal Byte[] buffer { get; set; }
        internal Int32 index { get; set; }
        internal Byte[] Packet { get; set; }
        internal UInt16 Register { get; set; } //the register number used in this packet
        internal Byte[] SentPacket { get; set; } //the sent packet



        internal ModBusDataManager()
        {
            buffer = new Byte[128];
            index = 0;
            Packet = null;
        }

        internal void Reset()
        {
            // Only index and Packet are cleared; old bytes remain in buffer and are overwritten as
            // index advances.
            index = 0;
            Packet = null;
        }

        internal UInt16 CRC
        {
            get
            {
                // Needs at least one data byte before the two CRC bytes; shorter input yields 0.
                if (index > 2)
                {
                    // Modbus sends the CRC low byte first, so bytes 0x41 then 0x12 give 0x1241.
                    return (UInt16)(buffer[index - 1] << 8 | buffer[index - 2]);
                }
                else
                {
                    return 0;
                }
            }
        }

        internal bool isEcho
        {
            get
            {
                // An echo must match the sent packet byte for byte, including its CRC; any length
                // difference means a real reply.
                if (Packet == null || SentPacket == null || SentPacket.Length != Packet.Length)
                {
                    return false;
                }
                else
                {
                    for (int i = 0; i < Packet.Length; i++)
                    {
                        if (SentPacket[i] != Packet[i])
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
        }

        //returns true if the packet resulted from this app making an allow TX/RX

        internal bool isAllowEcho
        {
            get
            {
                // SentPacket must not be null here.
                return SentPacket.Length > 2 && SentPacket[1] == ModBusController.WRITE_MULTI;
            }
        }

        /// <summary>
        /// Copies the first index bytes of buffer; the last two are taken as the received CRC. A
        /// packet of fewer than three bytes holds no data before its CRC and is never valid.
        /// </summary>
        internal bool makePacket()
        {
            Packet = new Byte[index];
            Array.Copy(buffer, Packet, Packet.Length);
            UInt16 calcCRC = calc_crc(Packet, Packet.Length - 2);
            if (calcCRC != CRC)
            {
                System.Diagnostics.Trace.WriteLine(String.Format("Invalid CRC Received got Got{1:x} Expected{0:x} PacketLen{2:d}", calcCRC, CRC, Packet.Length));
            }
            return (index > 2 && calcCRC == CRC);
        }

        //Calculates the CRC from Serial packet
        internal static UInt16 calc_crc(Byte[] packet, int len)
        {
            int i = 0;
            // Starts at 0xFFFF and shifts right with the reflected polynomial 0xA001, the
            // CRC-16/Modbus form, so the result compares directly with CRC.
            UInt16 crc = 0xFFFF;          // CRC start value
            Byte carry; //Flag for CRC calc

            // message crc calc
            if (len > 0)
            {
                do
                {
                    crc = (UInt16)(crc ^ packet[i]);

                    // Count 8 bits
                    for (Byte j = 0; j < 8; j++)
                    {
                        carry = (Byte)(crc & 0x01);
                        crc = (UInt16)(crc >> 1);
                        if (carry != 0)
                        {
                            crc = (UInt16)(crc ^ POLYNOMIAL);
                        }
                    }

                    i++;

                } while (i < len);
            }
            else
            {
                return 0;
            }

            return crc;
        }// end calc crc  
    }
}
