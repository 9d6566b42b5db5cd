using System;
using System.Net;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    /// <summary>
    /// One IP (v4) range of a location, with the brands allowed (white list) or refused (black
    /// list) in it. The addresses are written as text, e.g. start="10.1.0.0" end="10.1.255.255".
    /// </summary>
    [Serializable]
    public class CommonIPRange
    {
        private byte[] _startAddress = new byte[] { 0, 0, 0, 0 };
        private byte[] _endAddress = new byte[] { 0, 0, 0, 0 };
        private IpRange _ipRange = null;

        public CommonIPRange()
        {
            WhiteListBrand = new CommonSelectedList();
            BlackListBrand = new CommonSelectedList();
        }

        [XmlAttribute("start")]
        public string Start
        {
            get { return new IPAddress(_startAddress).ToString(); }
            set { StartAddress = IPAddress.Parse(value).GetAddressBytes(); }
        }

        [XmlAttribute("end")]
        public string End
        {
            get { return new IPAddress(_endAddress).ToString(); }
            set { EndAddress = IPAddress.Parse(value).GetAddressBytes(); }
        }

        [XmlIgnore]
        public byte[] StartAddress
        {
            get { return _startAddress; }
            set
            {
                _startAddress = value;
                _ipRange = null;
            }
        }

        [XmlIgnore]
        public byte[] EndAddress
        {
            get { return _endAddress; }
            set
            {
                _endAddress = value;
                _ipRange = null;
            }
        }

        [XmlElement("whitelistbrand")]
        public CommonSelectedList WhiteListBrand { get; set; }

        [XmlElement("blacklistbrand")]
        public CommonSelectedList BlackListBrand { get; set; }

        /// <summary>
        /// Built from the current addresses, and again after either of them changes.
        /// </summary>
        [XmlIgnore]
        public IpRange IpRangeObj
        {
            get
            {
                if (_ipRange == null)
                    _ipRange = new IpRange(new IPAddress(_startAddress), new IPAddress(_endAddress));
                return _ipRange;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Start, End);
        }
    }
}
