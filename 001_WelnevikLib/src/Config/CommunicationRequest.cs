/*
 * Builds the text a workstation sends to a service: an nxdata XML document describing the current
 * user, the session's location, brand and department, the machine's hardware, network addresses,
 * installed .NET versions and selected applications. Text values go through
 * SecurityElement.Escape, so characters such as < and & cannot break the markup. CryptoService
 * then encrypts the finished document as a single string and places it inside a request/data
 * wrapper, which is all the caller receives.
 */
using System;
using System.Security;
using System.Text;
using Welnevik.Lib;

namespace Welnevik.Lib.Config
{
    class CommunicationRequest
    {
		/// <summary>
		/// Reads everything from config and the ping time passed in, and caches nothing, so each
		/// call reflects the workstation values at that moment. Workstation, Session and OS must be
		/// set before the call, because the lines above dereference them without checks.
		/// </summary>
		static internal string CreateRequest(WelnevikConfig config, int wsPingTime)
		{
			StringBuilder buff = new StringBuilder();
			buff.Append("<nxdata>\n");
			buff.AppendFormat(" <infover>2</infover>\n");
			// The "u" pattern gives a sortable, culture-independent text with the UTC marker, so the
			// time is taken in UTC.
			buff.AppendFormat(" <date>{0}</date>\n", SecurityElement.Escape(DateTime.UtcNow.ToString("u")));
			// Logon is written as domain and login joined by a backslash, e.g. "DOMAIN\login"; the
			// backslash is plain text in XML and passes through the escaping unchanged.
			string user = string.Format("{0}\\{1}", config.Workstation.CurrentLoginDomain, config.Workstation.CurrentLogin);
			string name = config.Workstation.CurrentUserName;
			buff.AppendFormat(" <user>{0}</user>\n", SecurityElement.Escape(user));
			buff.AppendFormat(" <name>{0}</name>\n", SecurityElement.Escape(name));
			buff.AppendFormat(" <location>{0}</location>\n", SecurityElement.Escape(config.Session.Location.Id));
			buff.AppendFormat(" <brand>{0}</brand>\n", SecurityElement.Escape(config.Session.Brand.Id));
			buff.AppendFormat(" <department>{0}</department>\n", SecurityElement.Escape(config.Session.Department.Id));
			// Only the first address becomes wsip, and with no addresses the element is left out.
			// The wsips element below still appears and is empty, because string.Join of an empty
			// list gives an empty string.
			if (config.Workstation.IPs.Length > 0)
				buff.AppendFormat(" <wsip>{0}</wsip>\n", SecurityElement.Escape(config.Workstation.IPs[0].ToString()));
			buff.AppendFormat(" <wsname>{0}</wsname>\n", SecurityElement.Escape(config.Workstation.Nodename));
			// The ping time is written as given, without escaping, as are the numeric and flag
			// values that follow.
			buff.AppendFormat(" <wspingtime>{0}</wspingtime>\n", wsPingTime);
			buff.AppendFormat(" <customizationversion>{0}</customizationversion>\n", SecurityElement.Escape(config.Workstation.CustomizationVersion));
			buff.AppendFormat(" <wsos>{0}</wsos>\n", SecurityElement.Escape(config.Workstation.OS.FullOSName));
			buff.AppendFormat(" <wsbitwidth>{0}</wsbitwidth>\n", config.Workstation.OS.Bitwith);
			// All addresses are joined with a comma and a space, e.g. two addresses become "a, b".
			buff.AppendFormat(" <wsips>{0}</wsips>\n", string.Join<System.Net.IPAddress>(", ", config.Workstation.IPs));
			buff.AppendFormat(" <wsrealmem>{0}</wsrealmem>\n", config.Workstation.MemRealSize);
			buff.AppendFormat(" <wscores>{0}</wscores>\n", config.Workstation.LogicalCores);
			buff.AppendFormat(" <wsdotnet1_1>{0}</wsdotnet1_1>\n",config.Workstation.DotNet_1_1);
			buff.AppendFormat(" <wsdotnet2_0>{0}</wsdotnet2_0>\n",config.Workstation.DotNet_2_0);
			buff.AppendFormat(" <wsdotnet3_0>{0}</wsdotnet3_0>\n",config.Workstation.DotNet_3_0);
			buff.AppendFormat(" <wsdotnet3_5>{0}</wsdotnet3_5>\n", config.Workstation.DotNet_3_5);
			buff.AppendFormat(" <wsdotnet4_0c>{0}</wsdotnet4_0c>\n", config.Workstation.DotNet_4_0_Client);
			buff.AppendFormat(" <wsdotnet4_0f>{0}</wsdotnet4_0f>\n", config.Workstation.DotNet_4_0_Full);
			buff.AppendFormat(" <sm>{0}</sm>\n", SecurityElement.Escape(config.Workstation.SystemManufacturer));
			buff.AppendFormat(" <sp>{0}</sp>\n", SecurityElement.Escape(config.Workstation.SystemProductName));
			buff.AppendFormat(" <videocard>{0}</videocard>\n", SecurityElement.Escape(config.Workstation.VideocardInfo));
			// The installation date uses the same "u" pattern as the request date, but it is
			// formatted as stored; "u" itself does no UTC conversion.
			buff.AppendFormat(" <wsosinst>{0}</wsosinst>\n", config.Workstation.OS.InstallationDate.ToString("u"));

			// Each application below is handled the same way: when the software config or that
			// entry is null, the element still appears with the text "not found", so the receiver
			// always gets every sw_ element.
			if (config.Workstation != null && config.Workstation.SoftwareConfig != null && config.Workstation.SoftwareConfig.Word != null)
				buff.AppendFormat(" <sw_word>{0}</sw_word>\n", SecurityElement.Escape(config.Workstation.SoftwareConfig.Word.ToString()));
			else
				buff.AppendFormat(" <sw_word>not found</sw_word>\n");

			if (config.Workstation != null && config.Workstation.SoftwareConfig != null && config.Workstation.SoftwareConfig.Excel != null)
				buff.AppendFormat(" <sw_excel>{0}</sw_excel>\n", SecurityElement.Escape(config.Workstation.SoftwareConfig.Excel.ToString()));
			else
				buff.AppendFormat(" <sw_excel>not found</sw_excel>\n");

			if (config.Workstation != null && config.Workstation.SoftwareConfig != null && config.Workstation.SoftwareConfig.Powerpoint != null)
				buff.AppendFormat(" <sw_ppt>{0}</sw_ppt>\n", SecurityElement.Escape(config.Workstation.SoftwareConfig.Powerpoint.ToString()));
			else
				buff.AppendFormat(" <sw_ppt>not found</sw_ppt>\n");

			if (config.Workstation != null && config.Workstation.SoftwareConfig != null && config.Workstation.SoftwareConfig.Outlook != null)
				buff.AppendFormat(" <sw_outlook>{0}</sw_outlook>\n", SecurityElement.Escape(config.Workstation.SoftwareConfig.Outlook.ToString()));
			else
				buff.AppendFormat(" <sw_outlook>not found</sw_outlook>\n");

			if (config.Workstation != null && config.Workstation.SoftwareConfig != null && config.Workstation.SoftwareConfig.DefaultBrowser != null)
				buff.AppendFormat(" <sw_defb>{0}</sw_defb>\n", SecurityElement.Escape(config.Workstation.SoftwareConfig.DefaultBrowser.ToString()));
			else
				buff.AppendFormat(" <sw_defb>not found</sw_defb>\n");

			if (config.Workstation != null && config.Workstation.SoftwareConfig != null && config.Workstation.SoftwareConfig.Dameware != null)
				buff.AppendFormat(" <sw_dw>{0}</sw_dw>\n", SecurityElement.Escape(config.Workstation.SoftwareConfig.Dameware.ToString()));
			else
				buff.AppendFormat(" <sw_dw>not found</sw_dw>\n");

			if (config.Workstation != null && config.Workstation.SoftwareConfig != null && config.Workstation.SoftwareConfig.Microstation != null)
				buff.AppendFormat(" <sw_ms>{0}</sw_ms>\n", SecurityElement.Escape(config.Workstation.SoftwareConfig.Microstation.ToString()));
			else
				buff.AppendFormat(" <sw_ms>not found</sw_ms>\n");

			if (config.Workstation != null && config.Workstation.SoftwareConfig != null && config.Workstation.SoftwareConfig.OpenPdf != null)
				buff.AppendFormat(" <sw_openpdf>{0}</sw_openpdf>\n", SecurityElement.Escape(config.Workstation.SoftwareConfig.OpenPdf.ToString()));
			else
				buff.AppendFormat(" <sw_openpdf>not found</sw_openpdf>\n");

			if (config.Workstation != null && config.Workstation.SoftwareConfig != null && config.Workstation.SoftwareConfig.OpenTif != null)
				buff.AppendFormat(" <sw_opentif>{0}</sw_opentif>\n", SecurityElement.Escape(config.Workstation.SoftwareConfig.OpenTif.ToString()));
			else
				buff.AppendFormat(" <sw_opentif>not found</sw_opentif>\n");


			buff.Append("</nxdata>");			

			// Encryption covers the whole nxdata document at once, so the receiver must decrypt
			// data before it can read any field.
			string request = buff.ToString();
			string data = CryptoService.EncryptString(request);
			StringBuilder xmlRequest = new StringBuilder();
			xmlRequest.Append("<request>\r\n");
			xmlRequest.AppendFormat(" <data>{0}</data>\r\n", data);
			xmlRequest.Append("</request>\r\n");

			return xmlRequest.ToString();
		}
	}
}
