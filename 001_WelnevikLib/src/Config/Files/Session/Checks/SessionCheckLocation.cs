/*
 * Checks whether one of the workstation's IP addresses falls in a configured location and whether
 * the session's brand may be used in that IP range, reporting the outcome as a CheckResult. Run
 * first resolves the location through GetCurrentLocation, then hands the location and range to
 * CheckBrand, which applies the range's brand whitelist and then its blacklist. Without a
 * location, the result is Info when the session's own location id is eo and a Warning otherwise.
 */
using log4net;
using System;
using System.Net;
using System.Reflection;
using System.Text;

namespace Welnevik.Lib.Config.Files.Session.Checks
{
    public class SessionCheckLocation : SessionCheckObject
    {
        [NonSerialized()]
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SessionCheckLocation(WelnevikConfig config) : base(config)
        {
        }

        public override CheckResult Run()
        {
            CheckResult result = new CheckResult();
            result.Title = "Location";

            result.HelpUrl = "";
            result.HelpUrl = "https://help.example/index.php?title=Umgebung_-_Einstellungen_de#Reiter_.22Base.22";

            CommonLocation location;
            CommonIPRange ipRange;
            IPAddress ip;
            // ip is null when only eo locations matched, so the text below falls back to the full
            // list of workstation IPs.
            GetCurrentLocation(out location, out ipRange, out ip);
            var infoText = GetInfoText();
            if (location != null)
            {
                this.CheckBrand(location, ipRange, ip == null ? infoText : ip.ToString(), ref result);
            }
            else
            {
                if (String.Compare(this.Config.Session.Location.Id, "eo") == 0)
                {
                    result.Status = CheckStatus.Info;
                    result.ResultText = String.Format("IP not found! ({0} !external office!)", infoText);
                }
                else
                {
                    result.Status = CheckStatus.Warning;
                    result.ResultText = String.Format("IP not found! ({0})", infoText);
                }
            }
            return result;
        }

        /// <summary>
        /// Writes Status and ResultText into result and also returns it. With a missing location or
        /// range it reports an incomplete configuration as Info instead of judging the brand.
        /// </summary>
        private CheckResult CheckBrand(CommonLocation location, CommonIPRange ipRange, string infoText, ref CheckResult result)
        {
            if (result != null && location != null && ipRange != null)
            {
                bool ipRangeAllowed = false;
                CommonBrand brand = this.Config.Session.Brand;

                // Order matters: the whitelist sets the starting verdict and the blacklist can
                // only revoke it. With the whitelist off and the brand code on the blacklist the
                // result is Error, and a code on both lists is Error too.
                ipRangeAllowed = this.CheckWhiteList(ipRange, ipRangeAllowed);
                ipRangeAllowed = this.CheckBlackList(ipRange, ipRangeAllowed);

                if (ipRangeAllowed)
                {
                    result.Status = CheckStatus.Ok;
                    result.ResultText = String.Format("Location by IP: {0} ({1})", location.Name, infoText);
                }
                else
                {
                    result.Status = CheckStatus.Error;
                    result.ResultText = String.Format("Your brand \"{0}\" is not allowed for your IP({1}), please change the configuration!", brand.Name, location.Name, infoText);
                }
            }
            else
            {
                result.Status = CheckStatus.Info;
                result.ResultText = String.Format("Your configuration is not complete!");
            }
            return result;
        }

        /// <summary>
        /// Applies only when the blacklist is in use and the range is still allowed; a
        /// case-insensitive match of the brand code turns the verdict to false, otherwise the
        /// incoming value is returned.
        /// </summary>
        private bool CheckBlackList(CommonIPRange ipRange, bool ipRangeAllowed)
        {
            CommonBrand brand = this.Config.Session.Brand;
            if (ipRange.BlackListBrand.Use == true && ipRangeAllowed)
            {
                foreach (string code in ipRange.BlackListBrand.Items)
                {
                    if (String.Compare(brand.Code, code, true) == 0)
                    {
                        ipRangeAllowed = false;
                        break;
                    }
                }
            }
            return ipRangeAllowed;
        }

        /// <summary>
        /// A whitelist not in use allows every brand. When in use, a case-insensitive match sets
        /// true, and no match returns the incoming value, which CheckBrand passes as false.
        /// </summary>
        private bool CheckWhiteList(CommonIPRange ipRange, bool ipRangeAllowed)
        {
            CommonBrand brand = this.Config.Session.Brand;
            if (ipRange.WhiteListBrand.Use == true)
            {
                foreach (string code in ipRange.WhiteListBrand.Items)
                {
                    if (String.Compare(brand.Code, code, true) == 0)
                    {
                        ipRangeAllowed = true;
                        break;
                    }
                }
            }
            else
            {
                ipRangeAllowed = true;
            }
            return ipRangeAllowed;
        }

        /// <summary>
        /// Joins every workstation IP with a trailing semicolon, so two addresses give "a;b;" and
        /// none gives an empty string.
        /// </summary>
        private string GetInfoText()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var ip in this.Config.Workstation.IPs)
            {
                sb.Append(ip.ToString() + ";");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Walks the workstation IPs in order and stops at the first one whose location id is not
        /// eo, returning that IP with its location and range. Matches on eo are kept but the search
        /// goes on, so if only eo matches, the last one wins and ip stays null. Example: IPs A
        /// (eo), B (no match), C (another location) give C's location and range with ip C.
        /// </summary>
        private void GetCurrentLocation(out CommonLocation location, out CommonIPRange ipRange, out IPAddress ip)
        {
            location = null;
            ip = null;
            ipRange = null;

            try
            {
                foreach (var ipTemp in this.Config.Workstation.IPs)
                {
                    // An IP that matches no range keeps the location and range found before.
                    CommonIPRange ipRangeTemp;
                    CommonLocation locationTemp = this.Config.Common.Locations.GetLocationByIP(ipTemp, out ipRangeTemp);
                    if (locationTemp == null)
                        continue;
                    location = locationTemp;
                    ipRange = ipRangeTemp;
                    if (location.Id != "eo")
                    {
                        ip = ipTemp;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Outputs set before the exception are kept, and Run carries on with them.
                _log.Warn("Exception GetCurrentLocation:" + ex.Message);
            }
        }
    }
}
