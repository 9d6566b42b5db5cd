/*
 * Describes an address range, given by a start and an end address, as a common bit prefix plus a
 * numeric span, and tests addresses or other ranges against it. The constructor first computes the
 * shared prefix (SubnetAddress and MaskLength), and then uses that prefix to compute the host
 * values of start and end as Minimum and Maximum. This order matters, because GetIpValue reads
 * SubnetAddress and MaskLength. IsIpInRange and IsRangeOverlap reuse the same prefix check and
 * host-value conversion on the addresses they are given.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class IpRange
    {
        /// <summary>
        /// Start address with every bit after the shared prefix cleared. It is set only when start
        /// and end have the same address family.
        /// </summary>
        public IPAddress SubnetAddress;
        public long MaskLength;
        /// <summary>
        /// Host-part values of start and end below the prefix, read as big-endian integers; 10 and
        /// 20 for the example above.
        /// </summary>
        public long Minimum;
        public long Maximum;
        public IPAddress StartAddress { get; private set; }
        public IPAddress EndAddress { get; private set; }

        public override string ToString()
        {
            if (this.SubnetAddress.AddressFamily == AddressFamily.InterNetwork)
            {
                byte[] arrMask = SubnetAddress.GetAddressBytes();

                return string.Format("{0}.{1}.{2}.{3}/{4} {5}-{6}", arrMask[0], arrMask[1], arrMask[2], arrMask[3], this.MaskLength, this.Minimum, this.Maximum);
            }
            else
            {
                return this.SubnetAddress.ToString() + " Unsupported AddressFamily!";
            }
        }

        public IpRange(IPAddress start, IPAddress end)
        {
            this.StartAddress = start;
            this.EndAddress = end;

            CalculateSubmask(start, end);
            CalculateRange(start, end);
        }
        
        public bool IsIpInRange(IPAddress ip)
        {
            var ret = false;
            byte[] result;

            ret = GetIpValue(ip, out result);

            var i = GetLong(result);

            if (i < this.Minimum ||
                i > this.Maximum)
            {
                ret = false;
            }

            return ret;
        }
        /// <summary>
        /// Checks whether either endpoint of one range lies inside the other, in both directions,
        /// which also covers one range containing the other. The same instance is reported as not
        /// overlapping itself.
        /// </summary>
        public bool IsRangeOverlap(IpRange ipRange)
        {
            var ret = false;

            if (ipRange != this)
            {
                if (this.IsIpInRange(ipRange.StartAddress) ||
                    this.IsIpInRange(ipRange.EndAddress) ||
                    ipRange.IsIpInRange(this.StartAddress) ||
                    ipRange.IsIpInRange(this.EndAddress))
                {
                    ret = true;
                }
            }

            return ret;
        }

        private void CalculateSubmask(IPAddress start, IPAddress end)
        {
            if (start.AddressFamily == end.AddressFamily)
            {
                var startBytes = start.GetAddressBytes();
                var endBytes = end.GetAddressBytes();

                var arrMask = new byte[startBytes.GetLength(0)];
                var arrMaskLength = 0;
                var finished = false;

                for (int i = 0; i < startBytes.GetLength(0); i++)
                {
                    if (!finished)
                    {
                        var length = GetByteMask(startBytes[i], endBytes[i], ref arrMask[i]);

                        arrMaskLength += length;

                        finished = (length < 8);
                    }
                    else
                    {
                        arrMask[i] = 0;
                    }
                }

                this.SubnetAddress = new IPAddress(arrMask);
                this.MaskLength = arrMaskLength;
            }
        }
        /// <summary>
        /// Returns how many leading bits two bytes share, and sets mask to value1 with the
        /// remaining bits cleared. The XOR marks the differing bits; each shift until it reaches
        /// zero removes one bit from the count and from mBase. For example, 10 ^ 15 = 5 (101b)
        /// takes 3 shifts, giving 5 bits, mBase 0xF8 and mask 0x08.
        /// </summary>
        private static int GetByteMask(byte value1, byte value2, ref byte mask)
        {
            var ret = 8;
            byte mBase = 0xFF;

            if (value1 != value2)
            {
                byte temp = (byte)(value1 ^ value2);

                while (temp >= 0x1)
                {
                    temp >>= 0x1;
                    mBase <<= 0x1;
                    ret -= 0x1;
                }
            }

            mask = (byte)(value1 & mBase);

            return ret;
        }
        /// <summary>
        /// Splits a byte into its top masklength bits and its remaining low bits. With masklength
        /// 3, mBase is 0xE0, so 10 splits into 0 and 10. The cast to byte drops the bits shifted
        /// past 8.
        /// </summary>
        private static byte[] SplitByteByMask(byte value, byte masklength)
        {
            var ret = new byte[2];
            byte mBase = (byte)(0xFF << (8 - masklength));

            ret[0] = (byte)(value & mBase);
            ret[1] = (byte)(value & ~mBase);

            return ret;
        }

        /// <summary>
        /// Leaves Minimum and Maximum at 0 unless both addresses are non-null, share one family and
        /// convert against the prefix. Maximum is set only when Minimum was.
        /// </summary>
        private void CalculateRange(IPAddress start, IPAddress end)
        {
            if (start != null &&
                end != null &&
                start.AddressFamily == end.AddressFamily &&
                start.AddressFamily == SubnetAddress.AddressFamily)
            {
                byte[] result;

                if (GetIpValue(start, out result))
                {
                    this.Minimum = GetLong(result);

                    if (GetIpValue(end, out result))
                    {
                        this.Maximum = GetLong(result);
                    }
                }
            }
        }
        /// <summary>
        /// Joins the bytes big-endian, so {1, 2} gives 258; an empty array gives 0.
        /// </summary>
        private long GetLong(byte[] value)
        {
            long ret = 0;

            for (int i = 0; i < value.Length; i++)
            {
                ret = (ret << 8) + value[i];
            }

            return ret;
        }
        /// <summary>
        /// Produces, byte by byte, the part of an address below the prefix; MaskLength - i*8 prefix
        /// bits remain for byte i. It returns false at the first byte that does not match the
        /// prefix, keeping the bytes filled so far. A null address also returns false, with an
        /// empty result.
        /// </summary>
        private bool GetIpValue(IPAddress value, out byte[] result)
        {
            var ret = true;
            result = new byte[0];

            if (value != null)
            {
                var arrMask = this.SubnetAddress.GetAddressBytes();
                var arrValue = value.GetAddressBytes();

                result = new byte[arrMask.Length];

                for (int i = 0; i < arrMask.Length; i++)
                {
                    ret = GetIpByteValue(arrValue[i], arrMask[i], this.MaskLength - i * 8, ref result[i]);

                    if (!ret)
                    {
                        break;
                    }
                }
            }
            else
            {
                ret = false;
            }
            
            return ret;
        }
        /// <summary>
        /// Handles three cases by the number of remaining prefix bits. With 8 or more, the whole
        /// byte must equal the mask byte and contributes 0. With 1 to 7, the high bits must match
        /// and the low bits are kept. With 0 or fewer, the byte is entirely host part and is kept
        /// whole. For example, byte 10 with 3 bits left and mask byte 0 keeps 10.
        /// </summary>
        private static bool GetIpByteValue(byte value, byte mask, long maskLength, ref byte result)
        {
            var ret = true;

            if (maskLength >= 8)
            {
                if (mask == value)
                {
                    result = 0;
                }
                else
                {
                    ret = false;
                }
            }
            else if (maskLength > 0 && maskLength < 8)
            {
                var arrValue = SplitByteByMask(value, (byte)maskLength);

                if (mask == arrValue[0])
                {
                    result = arrValue[1];
                }
                else
                {
                    ret = false;
                }
            }
            else
            {
                result = value;
            }

            return ret;
        }
    }
}
