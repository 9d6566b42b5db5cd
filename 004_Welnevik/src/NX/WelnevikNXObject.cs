/*
 * Wraps one NX object, looked up by its tag, and reads its name, type, status, display properties
 * and assembly facts from the UF session only when they are first needed. Each group of values is
 * cached behind its own flag, so repeated property reads cost one session call. CheckRule matches
 * the cached values against a reference-set rule. ReportNXObject writes them to the debug log,
 * either as indented lines or as a semicolon-separated row. The reference-set members read or
 * replace the reference set of an object that is an assembly component. Most failed session calls
 * become -1, false, an empty string or null instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Reflection;

using NXOpen;
using NXOpen.Assemblies;
using NXOpen.Utilities;
using NXOpen.UF;
using log4net;

using Welnevik;


namespace Welnevik.NX
{
    public class WelnevikNXObject
    {
        /// <summary>
        /// One logger shared by every instance, named after the declaring type.
        /// </summary>
        [NonSerialized]
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Supplies the UFSession used for the session lookups; it is set in the constructor and
        /// handed on to the wrappers created for part occurrences and group members.
        /// </summary>
        private NXBasic _nxBasic = null;
        /// <summary>
        /// The part whose root part occurrence NXPartOccOfInst searches from.
        /// </summary>
        private Part _workPart = null;

        /// <summary>
        /// The wrapped object, resolved from the tag in the constructor; the constructor throws
        /// rather than leave it null.
        /// </summary>
        private NXObject _obj = null;
        /// <summary>
        /// Each *Readed flag records whether the cached value or values after it have been fetched;
        /// until then the cached value is only its default (-1, false or empty).
        /// </summary>
        private bool _nxNameReaded = false;
        private string _nxName = "";
        private bool _nxTypeReaded = false;
        private int _nxType = -1;
        private int _nxSubtype = -1;
        /// <summary>
        /// One flag covers the five display values below, because a single AskDisplayProperties
        /// call fills all of them.
        /// </summary>
        private bool _nxDisplayPropReaded = false;

        /// <summary>
        /// -1 means not read yet, or that the read failed.
        /// </summary>
        private int _nxLayer = -1;
        private int _nxLineWidth = -1;
        private int _nxColor = -1;
        private int _nxBlankStatus = -1;
        private int _nxFont = -1;

        /// <summary>
        /// -1 until AskStatus has run, and also after it failed.
        /// </summary>
        private bool _nxObjStatusReaded = false;
        private int _nxObjStatus = -1;

        private bool _nxIsDisplayableReaded = false;
        private bool _nxIsDisplayable = false;

        private bool _nxIsOccurrenceReaded = false;
        private bool _nxIsOccurrence = false;

        private bool _nxIsLinkedFeatureReaded = false;
        private bool _nxIsLinkedFeature = false;


        /// <summary>
        /// Cached part occurrence wrapper for an instance; it stays null when there is no root
        /// occurrence, no part occurrence, or the lookup failed.
        /// </summary>
        private bool _nxPartOccOfInstReaded = false;
        private WelnevikNXObject _nxPartOccOfInst = null;

        /// <summary>
        /// CurrentReferenceSet reads this whenever the wrapped object has a Part prototype, so a
        /// wrapper used there needs a non-null configuration; the constructor accepts it without a
        /// check.
        /// </summary>
        private XmlRefSetMgr _xmlConfig = null;

        /// <summary>
        /// Components whose reference-set attribute this wrapper has already written, so the
        /// CurrentReferenceSet getter writes each one once rather than on every read.
        /// </summary>
        List<Component> _listCompAttributeUpdated = new List<Component>();


        /// <summary>
        /// Checks the inputs in this order: NXBasic, tag, object lookup, then work part. Any
        /// failure throws a plain Exception, and NXGroupMembers relies on this to skip members it
        /// cannot wrap.
        /// </summary>
        public WelnevikNXObject(NXBasic nxBasic, Tag tag, Part workPart, XmlRefSetMgr xmlConfig)
        {
            if (nxBasic == null) throw new Exception("No NXBasic assigned!");
            if (tag == Tag.Null) throw new Exception("No Tag assigned!");
            try
            {
                // The cast throws if the tag resolves to something that is not an NXObject; the
                // catch below rewraps that error as well, adding its message.
                _obj = (NXObject)NXObjectManager.Get(tag);
            }
            catch (Exception e)
            {
                throw new Exception("NXObject not found!" + e.Message);
            }
            // A null result is rejected separately from a thrown one.
            if (_obj == null) throw new Exception("NXObject not found!");
            if (workPart == null) throw new Exception("No WorkPart assigned!");

            _nxBasic = nxBasic;
            _workPart = workPart;
            _xmlConfig = xmlConfig;
        }


        public override string ToString()
        {
            string nxname = base.ToString();
            // NXName is empty both for unnamed objects and when the name read failed, so both
            // cases print as 'TAG:n'; otherwise the output is 'Name (TAG:n)'.
            if (String.IsNullOrEmpty(NXName)) nxname = "TAG:" + NXTag;
            else nxname = NXName + " (TAG:" + NXTag + ")";
            return nxname;
        }

        /// <summary>
        /// Applies the rule's filters in sequence. Each later test is guarded by retVal, so the
        /// checks stop at the first failure. A rule field set to -1 acts as a wildcard. Example:
        /// take a rule with NXType 70, NXSubType -1 and Color 6, and an alive, non-occurrence,
        /// displayable object of type 70 with color 6. The object passes the type test, skips the
        /// subtype test and passes the color test.
        /// </summary>
        public bool CheckRule(XmlRefSetRule rule)
        {
            bool retVal = true;
            // Only objects with status 3 can match at all; ReportNXObject logs any other status as
            // 'Is not alive!'.
            if (NXStatus != 3) retVal = false;
            // Occurrences are excluded unless the rule sets UseOcc.
            if (retVal && !rule.UseOcc && NXIsOccurrence) retVal = false;
            if (retVal && rule.NXType != -1 && rule.NXType != NXType) retVal = false;
            if (retVal && rule.NXSubType != -1 && rule.NXSubType != NXSubtype) retVal = false;

            // Display filters apply only to displayable objects. For a non-displayable object, the
            // rule's layer, blank status, font, line width and color values are ignored, so the
            // object can still pass.
            if (retVal && NXIsDisplayable)
            {
                // Layer matching is left to the rule's CheckLayer instead of the -1 wildcard test
                // used for the other display values.
                if (retVal) retVal = rule.CheckLayer(NXLayer);
                if (retVal && rule.BlankStatus != -1 && rule.BlankStatus != NXBlankStatus) retVal = false;
                if (retVal && rule.Font != -1 && rule.Font != NXFont) retVal = false;
                if (retVal && rule.LineWidth != -1 && rule.LineWidth != NXLineWidth) retVal = false;
                if (retVal && rule.Color != -1 && rule.Color != NXColor) retVal = false;
            }

            // A non-empty rule name goes through CheckName's wildcard matching; an empty rule name
            // matches any object name.
            if (retVal && !String.IsNullOrEmpty(rule.Name)) retVal = CheckName(rule.Name, NXName);
            return retVal;
        }

        /// <summary>
        /// Case-insensitive name match. A '*' at the start gives a suffix match and a '*' at the
        /// end gives a prefix match; a '*' anywhere else is compared literally. Either string being
        /// empty gives false. When '*' is both first and last, only the leading one acts as a
        /// wildcard. Example: '*_ASM' against 'body_asm' compares '_ASM' with the last 4 characters
        /// '_asm' and returns true. 'PIN*' against 'PI' fails the length check and returns false. A
        /// lone '*' matches any non-empty name.
        /// </summary>
        private bool CheckName(string name, string checkname)
        {
            bool retVal = false;
            if (!String.IsNullOrEmpty(name) && !String.IsNullOrEmpty(checkname))
            {
                // The wildcard branch is entered only if a '*' is first or last; a '*' in the
                // middle falls through to the exact comparison below.
                if (name.IndexOf('*') == 0 || name.LastIndexOf('*') == (name.Length - 1))
                {
                    int index = name.IndexOf('*');
                    string chkStr = "";
                    string nameStr = "";
                    if (index == 0)
                    {
                        chkStr = name.Substring(1);
                        // A name shorter than the pattern text cannot match and leaves retVal
                        // false; the check also keeps Substring from getting a negative start.
                        if (checkname.Length >= chkStr.Length)
                        {
                            nameStr = checkname.Substring(checkname.Length - chkStr.Length);
                            retVal = (String.Compare(chkStr, nameStr, true, System.Globalization.CultureInfo.CurrentCulture) == 0);
                        }
                    }
                    else
                    {
                        index = name.LastIndexOf('*');
                        if (index == (name.Length - 1))
                        {
                            chkStr = name.Substring(0, name.Length - 1);
                            if (checkname.Length >= chkStr.Length)
                            {
                                nameStr = checkname.Substring(0, chkStr.Length);
                                retVal = (String.Compare(chkStr, nameStr, true, System.Globalization.CultureInfo.CurrentCulture) == 0);
                            }
                        }
                    }
                }
                else
                {
                    // Without a wildcard, the whole name must match, ignoring case under the
                    // current culture.
                    retVal = (String.Compare(name, checkname, true, System.Globalization.CultureInfo.CurrentCulture) == 0);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Writes this object's properties to the debug log, either as indented lines or as one
        /// CSV-style row; when debug logging is off, nothing is written and no NX property is read.
        /// withCsvHeader is passed by ref, so a caller reporting many objects gets the header line
        /// once: the first call prints it and clears the flag. additionalText fills the last
        /// column.
        /// </summary>
        public void ReportNXObject(bool csvReport, ref bool withCsvHeader, string additionalText = "")
        {
            if (_log.IsDebugEnabled)
            {

                if (!csvReport)
                {
                    _log.Debug("  Tag: " + NXTag);
                    // GetTypeName and GetSubTypeName output is logged next to the raw number;
                    // numbers use the invariant culture, so log lines read the same on any locale.
                    _log.Debug("     Type: " + NXObjectTypes.GetTypeName(NXType) + "(" + NXType.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
                    _log.Debug("     Subtype: " + NXObjectTypes.GetSubTypeName(NXType, NXSubtype) + "(" + NXSubtype.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
                    _log.Debug("     Status: " + NXStatus.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    // Name, display and assembly details are read only for status 3; other objects
                    // get only tag, type and status.
                    if (NXStatus == 3)
                    {
                        _log.Debug("     Name: " + NXName);
                        _log.Debug("     IsDisplayable: " + NXIsDisplayable.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        if (NXIsDisplayable)
                        {
                            _log.Debug("        Layer: " + NXLayer.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            _log.Debug("        LineWidth: " + NXLineWidth.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            _log.Debug("        Color: " + NXColor.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            _log.Debug("        BlankStatus: " + NXBlankStatus.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            _log.Debug("        Font: " + NXFont.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        }
                        _log.Debug("     IsSolidBody: " + NXIsSolidBody.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        _log.Debug("     IsInstance: " + NXIsInstance.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        // The part occurrence is looked up only for instances, and printed only
                        // when one was found.
                        if (NXIsInstance && NXPartOccOfInst != null)
                        {
                            _log.Debug("        PartOccOfInst: " + NXPartOccOfInst.ToString());
                        }
                    }
                    else _log.Debug("     Is not alive!");
                }
                else
                {
                    if (withCsvHeader)
                    {
                        StringBuilder sbHeader = new StringBuilder();
                        // Header widths match the row format below, column for column: negative
                        // widths left-align, and the width 20 right-aligns the type names.
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-6};", "Tag");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-6};", "Type");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,20};", "TypeName");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-8};", "SubType");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,20};", "SubTypeName");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-7};", "Status");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-20};", "Name");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-14};", "IsDisplayable");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-6};", "Layer");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-10};", "LineWidth");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-6};", "Color");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-12};", "BlankStatus");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-5};", "Font");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-12};", "IsSolidBody");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-11};", "IsInstance");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-12};", "IsOccurence");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-14};", "PartOccOfInst");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-16};", "IsLinkedFeature");
                        sbHeader.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0};", "AdditionalText");
                        _log.Debug(sbHeader.ToString());

                        // Cleared, so later calls sharing the same flag print rows only.
                        withCsvHeader = false;
                    }


                    // Columns stay empty strings for objects that are not alive or not
                    // displayable, which keeps the column count fixed.
                    string sNxNameC = "";
                    string sIsDisplayableC = "";
                    string sLayerC = "";
                    string sLineWidthC = "";
                    string sColorC = "";
                    string sBlankStatusC = "";
                    string sFontC = "";
                    string sIsSolidBodyC = "";
                    string sIsInstanceC = "";
                    string sIsOccurrenceC = "";
                    string sPartOccOfInstC = "";
                    string sIsLinkedFeatureC = "";


                    if (NXStatus == 3)
                    {
                        sNxNameC = NXName;
                        if (sNxNameC.Length > 20)
                        {
                            // Names longer than 20 characters are cut to 17 plus '...', which is
                            // exactly 20 and fits the Name column; for example, a 25-character
                            // name keeps its first 17 characters.
                            sNxNameC = sNxNameC.Substring(0, 17) + "...";
                        }
                        // bool.ToString gives 'True' or 'False' whatever the culture.
                        sIsDisplayableC = NXIsDisplayable.ToString();
                        if (NXIsDisplayable)
                        {
                            sLayerC = NXLayer.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            sLineWidthC = NXLineWidth.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            sColorC = NXColor.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            sBlankStatusC = NXBlankStatus.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            sFontC = NXFont.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        }
                        sIsSolidBodyC = NXIsSolidBody.ToString();
                        sIsInstanceC = NXIsInstance.ToString();
                        // IsOccurence and IsLinkedFeature appear only in the CSV row, not in the
                        // indented form.
                        sIsOccurrenceC = NXIsOccurrence.ToString();
                        if (NXIsInstance && NXPartOccOfInst != null)
                        {
                            sPartOccOfInstC = NXPartOccOfInst.ToString();
                        }
                        sIsLinkedFeatureC = NXIsLinkedFeature.ToString();
                    }



                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-6};", NXTag);
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-6};", NXType);
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,20};", NXObjectTypes.GetTypeName(NXType));
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-8};", NXSubtype);
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,20};", NXObjectTypes.GetSubTypeName(NXType, NXSubtype));
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-7};", NXStatus);
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-20};", sNxNameC);
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-14};", sIsDisplayableC);
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-6};", sLayerC);
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-10};", sLineWidthC);
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-6};", sColorC);
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-12};", sBlankStatusC);
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-5};", sFontC);
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-12};", sIsSolidBodyC);
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-11};", sIsInstanceC);
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-12};", sIsOccurrenceC);
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-14};", sPartOccOfInstC);
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0,-16};", sIsLinkedFeatureC);
                    // additionalText goes unpadded into the last column and is still followed by
                    // ';'.
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0};", additionalText);
                    _log.Debug(sb.ToString());
                }
            }
        }





        /// <summary>
        /// Read from the wrapped object on every call; not cached.
        /// </summary>
        public Tag NXTag
        {
            get
            {
                return _obj.Tag;
            }
        }

        /// <summary>
        /// Reads obj.Name on first access and caches it. An NXException leaves the name empty, and
        /// the flag is set after either outcome, so a failed read is not retried.
        /// </summary>
        public string NXName
        {
            get
            {
                if (!_nxNameReaded)
                {
                    try
                    {
                        NXObject obj = _obj;
                        if (obj != null)
                        {
                            _nxName = obj.Name;
                        }
                    }
                    catch (NXOpen.NXException)
                    {
                        _nxName = "";
                    }
                }
                _nxNameReaded = true;

                return _nxName;
            }
        }



        /// <summary>
        /// Resets type and subtype to -1 first, so a failed AskTypeAndSubtype leaves both at -1. It
        /// then marks them read; the return value is always true.
        /// </summary>
        private bool ReadType()
        {
            _nxType = -1;
            _nxSubtype = -1;
            try
            {
                // On NXException, the catch sets both values back to -1.
                _nxBasic.UFSession.Obj.AskTypeAndSubtype(_obj.Tag, out _nxType, out _nxSubtype);
            }
            catch (NXOpen.NXException)
            {
                _nxType = -1;
                _nxSubtype = -1;
            }
            _nxTypeReaded = true;
            return _nxTypeReaded;
        }

        /// <summary>
        /// Fetches layer, line width, color, blank status and font in one AskDisplayProperties call
        /// and caches them together. On NXException all five become -1, so the object fails any
        /// rule that names a specific blank status, font, line width or color.
        /// </summary>
        private bool ReadDisplayProp()
        {
            UFObj.DispProps dispProps = new UFObj.DispProps();
            try
            {
                _nxBasic.UFSession.Obj.AskDisplayProperties(_obj.Tag, out dispProps);
                _nxLayer = dispProps.layer;
                _nxLineWidth = dispProps.line_width;
                _nxColor = dispProps.color;
                _nxBlankStatus = dispProps.blank_status;
                _nxFont = dispProps.font;
            }
            catch (NXOpen.NXException)
            {
                _nxLayer = -1;
                _nxLineWidth = -1;
                _nxColor = -1;
                _nxBlankStatus = -1;
                _nxFont = -1;
            }
            _nxDisplayPropReaded = true;
            return _nxDisplayPropReaded;
        }




        /// <summary>
        /// Type and subtype share one flag, so reading either one fetches both.
        /// </summary>
        public int NXType
        {
            get
            {
                if (!_nxTypeReaded) ReadType();
                return _nxType;
            }
        }

        public int NXSubtype
        {
            get
            {
                if (!_nxTypeReaded) ReadType();
                return _nxSubtype;
            }
        }
        
        /// <summary>
        /// All five display getters share the single fetch in ReadDisplayProp.
        /// </summary>
        public int NXLayer
        {
            get
            {
                if (!_nxDisplayPropReaded) ReadDisplayProp();
                return _nxLayer;
            }
        }

        public int NXLineWidth
        {
            get
            {
                if (!_nxDisplayPropReaded) ReadDisplayProp();
                return _nxLineWidth;
            }
        }

        public int NXColor
        {
            get
            {
                if (!_nxDisplayPropReaded) ReadDisplayProp();
                return _nxColor;
            }
        }

        public int NXBlankStatus
        {
            get
            {
                if (!_nxDisplayPropReaded) ReadDisplayProp();
                return _nxBlankStatus;
            }
        }

        public int NXFont
        {
            get
            {
                if (!_nxDisplayPropReaded) ReadDisplayProp();
                return _nxFont;
            }
        }

        /// <summary>
        /// Cached AskStatus result. Any exception, not only NXException, gives -1, which every
        /// status-3 check treats as not alive.
        /// </summary>
        public int NXStatus
        {
            get
            {
                if (!_nxObjStatusReaded)
                {
                    try
                    {
                        _nxObjStatus = _nxBasic.UFSession.Obj.AskStatus(_obj.Tag);
                    }
                    catch (System.Exception)
                    {
                        _nxObjStatus = -1;
                    }
                    _nxObjStatusReaded = true;
                }

                return _nxObjStatus;
            }
        }

        /// <summary>
        /// Cached; false on NXException, which makes CheckRule skip the display filters and
        /// ReportNXObject leave the display columns empty.
        /// </summary>
        public bool NXIsDisplayable
        {
            get
            {
                if (!_nxIsDisplayableReaded)
                {
                    try
                    {
                        _nxBasic.UFSession.Obj.IsDisplayable(_obj.Tag, out _nxIsDisplayable);
                    }
                    catch (NXOpen.NXException)
                    {
                        _nxIsDisplayable = false;
                    }
                    _nxIsDisplayableReaded = true;
                }

                return _nxIsDisplayable;
            }
        }


        /// <summary>
        /// Worked out on each call from the cached type and subtype: true only for type 68 with
        /// subtype 0. No extra session call is made after the first type read.
        /// </summary>
        public bool NXIsInstance
        {
            get
            {
                bool retVal = false;
                if (NXType == 68 && NXSubtype == 0)
                {
                    retVal = true;
                }
                return retVal;
            }
        }

        /// <summary>
        /// Worked out on each call from the cached type and subtype, compared against the
        /// UFConstants solid type and solid body subtype.
        /// </summary>
        public bool NXIsSolidBody
        {
            get
            {
                bool retVal = false;
                if (NXType == UFConstants.UF_solid_type && NXSubtype == UFConstants.UF_solid_body_subtype)
                {
                    retVal = true;
                }
                return retVal;
            }
        }


        /// <summary>
        /// For an instance, finds its part occurrence under the work part's root part occurrence
        /// and wraps it in a new WelnevikNXObject that shares this one's session, work part and
        /// configuration. The result is cached after the first attempt, including null, which comes
        /// from a missing root occurrence, a null occurrence or any exception (the wrapper
        /// constructor's own included). For a non-instance the flag is never set, so each call
        /// returns null without a session call.
        /// </summary>
        public WelnevikNXObject NXPartOccOfInst
        {
            get
            {
                if (!_nxPartOccOfInstReaded && NXIsInstance)
                {
                    Tag partOccTag = Tag.Null;
                    try
                    {
                        // When the work part has no root part occurrence (Tag.Null), the lookup is
                        // skipped and null is cached.
                        Tag rootPartOcc = _nxBasic.UFSession.Assem.AskRootPartOcc(_workPart.Tag);
                        if (rootPartOcc != Tag.Null)
                        {
                            // The occurrence is found relative to the root occurrence of the work
                            // part, not of the object's owning part.
                            partOccTag = _nxBasic.UFSession.Assem.AskPartOccOfInst(rootPartOcc, _obj.Tag);
                            if (partOccTag != Tag.Null) _nxPartOccOfInst = new WelnevikNXObject(_nxBasic, partOccTag, _workPart, _xmlConfig);
                        }
                    }
                    catch (System.Exception)
                    {
                        _nxPartOccOfInst = null;
                    }
                    _nxPartOccOfInstReaded = true;
                }
                return _nxPartOccOfInst;
            }
        }

        /// <summary>
        /// Switches the reference set of a component whose prototype is a Part and whose direct
        /// owner is a ComponentAssembly, then returns the component's reference set name. Choice
        /// order: newRefsetName if the component part has it; else, when ReplaceUseList is set, the
        /// first name in rule.ReplaceRefsetList that exists; else the entire-part reference set
        /// name. Example: 'MODEL' is missing and the list is ['LIGHT','BODY'] with only 'BODY'
        /// present, so 'BODY' is used. It returns empty for any other object or on NX errors.
        /// </summary>
        public string ReplaceComponentRefset(string newRefsetName, XmlRefSetRule rule)
        {
            Component comp = null;
            string refSetName = "";
            try
            {
                NXObject obj = (NXObject)NXObjectManager.Get(NXTag);
                if (obj != null && obj.Prototype != null)
                {
                    // These are exact type checks: subclasses of Part, Component or
                    // ComponentAssembly do not pass.
                    if (obj.Prototype.GetType() == typeof(Part))
                    {
                        Part compPart = (Part)obj.Prototype;
                        if (obj.GetType() == typeof(Component))
                        {
                            comp = (Component)obj;
                            // Only components directly owned by a ComponentAssembly are changed,
                            // and that owner performs the replacement.
                            if (comp.DirectOwner.GetType() == typeof(ComponentAssembly))
                            {
                                string sRefsetReplace = "";

                                if (!String.IsNullOrEmpty(newRefsetName) || rule.ReplaceUseList)
                                {
                                    NXReferenceSets compPartReferenceSets = new NXReferenceSets(_nxBasic, compPart);
                                    if (compPartReferenceSets.IsReferencecSetExist(newRefsetName))
                                    {
                                        sRefsetReplace = newRefsetName;
                                    }
                                    else
                                    {
                                        if (rule.ReplaceUseList)
                                        {
                                            // List order sets priority; the first name that exists
                                            // wins.
                                            foreach (string checkRefSetName in rule.ReplaceRefsetList)
                                            {
                                                if (compPartReferenceSets.IsReferencecSetExist(checkRefSetName))
                                                {
                                                    sRefsetReplace = checkRefSetName;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Fallback when nothing matched, including when neither a new name
                                // nor a list was given.
                                if (String.IsNullOrEmpty(sRefsetReplace)) sRefsetReplace = comp.EntirePartRefsetName;



                                if (!String.IsNullOrEmpty(sRefsetReplace))
                                {
                                    ComponentAssembly compAssy = comp.DirectOwner;
                                    compAssy.ReplaceReferenceSet(comp, sRefsetReplace);
                                    // Reads the name back from the component, so the caller gets
                                    // the value the component reports after the replacement, not
                                    // the requested name.
                                    refSetName = comp.ReferenceSet;
                                }
                            }
                        }
                    }
                }
            }
            catch (NXOpen.NXException ex)
            {
                // Logged as fatal here, unlike the debug-level logging in CurrentReferenceSet.
                _log.Fatal("ReplaceComponentRefset: " + ex.Message, ex);
                refSetName = "";
            }
            return refSetName;
        }




        /// <summary>
        /// For a Component with a Part prototype, the getter returns the current reference set
        /// name. When the configuration enables writing, it also stores that name, once per
        /// wrapper, in the instance user attribute named by the configured title, with an immediate
        /// update. When the prototype is not a Part and reading is enabled, it returns the name
        /// stored in that attribute instead. NX errors are logged at debug level and give an empty
        /// string.
        /// </summary>
        public string CurrentReferenceSet
        {
            get
            {
                Component comp = null;
                string refSetName = "";

                try
                {
                    if (_obj != null && _obj.Prototype != null)
                    {
                        if (_obj.Prototype.GetType() == typeof(Part))
                        {
                            // For a Part prototype that is not a Component, refSetName stays
                            // empty.
                            if (_obj.GetType() == typeof(Component))
                            {
                                comp = (Component)_obj;
                                refSetName = comp.ReferenceSet;
                            }
                            // The list keeps the same component from being written again on
                            // repeated reads of this property.
                            if (_xmlConfig.WriteComponentAttribute && !_listCompAttributeUpdated.Contains(comp))
                            {
                                comp.SetInstanceUserAttribute(_xmlConfig.ComponentAttributeTitle, -1, refSetName, NXOpen.Update.Option.Now);
                                _listCompAttributeUpdated.Add(comp);
                            }
                        }
                        else if (_xmlConfig.ReadComponentAttribute && _obj.GetType() == typeof(Component))
                        {
                            // Reached only when the prototype is not a Part: the stored attribute
                            // value replaces the live reference set name.
                            comp = (Component)_obj;
                            refSetName = comp.GetInstanceUserAttributeAsString(_xmlConfig.ComponentAttributeTitle, NXObject.AttributeType.Any, -1);
                        }
                    }
                }
                catch (NXOpen.NXException ex)
                {
                    _log.Debug("CurrentReferenceSet(get): " + ex.Message);
                    refSetName = "";
                }
                return refSetName;
            }
            // Replaces the component's reference set with value only if the component part lists
            // that name, or if value equals the entire-part name ignoring case; if the part
            // reports no reference sets at all, value is applied unchecked. An empty value or an
            // unmatched name changes nothing. Unlike ReplaceComponentRefset there is no fallback,
            // and NX errors are logged at debug level and swallowed.
            set
            {
                Component comp = null;

                try
                {
                    if (_obj != null && _obj.Prototype != null)
                    {
                        if (_obj.Prototype.GetType() == typeof(Part))
                        {
                            Part compPart = (Part)_obj.Prototype;
                            if (_obj.GetType() == typeof(Component))
                            {
                                comp = (Component)_obj;
                                if (comp.DirectOwner.GetType() == typeof(ComponentAssembly))
                                {
                                    string sRefsetReplace = "";

                                    if (!String.IsNullOrEmpty(value))
                                    {
                                        NXReferenceSets compPartReferenceSets = new NXReferenceSets(_nxBasic, compPart);
                                        if (compPartReferenceSets.ReferenceSets.Count > 0)
                                        {
                                            if (compPartReferenceSets.IsReferencecSetExist(value))
                                            {
                                                sRefsetReplace = value;
                                            }
                                            // The entire-part name is accepted even when it is not
                                            // among the listed reference sets, and the component's
                                            // own spelling of it is used.
                                            if (String.Compare(comp.EntirePartRefsetName, value, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                                            {
                                                sRefsetReplace = comp.EntirePartRefsetName;
                                            }
                                        }
                                        else sRefsetReplace = value;
                                    }

                                    if (!String.IsNullOrEmpty(sRefsetReplace))
                                    {
                                        ComponentAssembly compAssy = comp.DirectOwner;
                                        compAssy.ReplaceReferenceSet(comp, sRefsetReplace);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (NXOpen.NXException ex)
                {
                    _log.Debug("CurrentReferenceSet(set): " + ex.Message);
                }
            }
        }

        /// <summary>
        /// True when the current reference set name equals the component's empty-part reference set
        /// name, ignoring case; any object that is not a Component gives false. Reading
        /// CurrentReferenceSet here may also write or read the component attribute, as configured.
        /// </summary>
        public bool IsCurrentRefSetEmpty()
        {
            bool retVal = false;
            string refsetName = this.CurrentReferenceSet;
            if (_obj.GetType() == typeof(Component))
            {
                // Compared under the current culture here, while the setter compares under the
                // invariant culture.
                if (String.Compare(refsetName, ((Component)_obj).EmptyPartRefsetName, true, System.Globalization.CultureInfo.CurrentCulture) == 0) retVal = true;
            }
            return retVal;
        }





        /// <summary>
        /// Cached IsOccurrence result; false on NXException, which lets the object pass CheckRule's
        /// occurrence filter.
        /// </summary>
        public bool NXIsOccurrence
        {
            get
            {
                if (!_nxIsOccurrenceReaded)
                {
                    try
                    {
                        _nxIsOccurrence = _nxBasic.UFSession.Assem.IsOccurrence(_obj.Tag);
                    }
                    catch (NXOpen.NXException)
                    {
                        _nxIsOccurrence = false;
                    }
                    _nxIsOccurrenceReaded = true;
                }

                return _nxIsOccurrence;
            }
        }


        /// <summary>
        /// True for any subtype of the group type.
        /// </summary>
        public bool NXIsGroupObject
        {
            get
            {
                bool retVal = false;
                if (NXType == UFConstants.UF_group_type) retVal = true;
                return retVal;
            }
        }

        /// <summary>
        /// Builds a fresh list on every access (not cached), wrapping each tag that AskGroupData
        /// returns. A member whose wrapper constructor throws is skipped without notice, so the
        /// result can be shorter than the group. A non-group object gives an empty collection.
        /// </summary>
        public ReadOnlyCollection<WelnevikNXObject> NXGroupMembers
        {
            get
            {
                List<WelnevikNXObject> groupMembers = new List<WelnevikNXObject>();
                if (NXIsGroupObject)
                {
                    try
                    {
                        Tag[] tagArray;
                        int count;
                        // An exception from AskGroupData itself reaches the outer catch, which
                        // rethrows it unchanged to the caller.
                        _nxBasic.UFSession.Group.AskGroupData(_obj.Tag, out tagArray, out count);
                        for (int i = 0; i < tagArray.Length; i++)
                        {
                            try
                            {
                                // Each member is a new wrapper with empty caches, sharing this
                                // one's session, work part and configuration.
                                WelnevikNXObject member = new WelnevikNXObject(_nxBasic, tagArray[i], _workPart, _xmlConfig);
                                groupMembers.Add(member);
                            }
                            catch (System.Exception)
                            { }
                        }
                    }
                    catch (System.Exception)
                    {
                        throw;
                    }
                }
                return new ReadOnlyCollection<WelnevikNXObject>(groupMembers);
            }
        }

        /// <summary>
        /// For feature objects, caches true when the feature type is one of the listed EXTRACT_ or
        /// LINKED_ types, or when it is a SKETCH whose feature name starts with 'LINKED:', all
        /// compared ignoring case. Non-features and NXException give false. Both the type and the
        /// name are fetched before the test, so a failing AskFeatName makes even a matching type
        /// report false.
        /// </summary>
        public bool NXIsLinkedFeature
        {
            get
            {
                if (!_nxIsLinkedFeatureReaded)
                {
                    try
                    {
                        if (NXType == UFConstants.UF_feature_type)
                        {
                            string featType;
                            _nxBasic.UFSession.Modl.AskFeatType(_obj.Tag, out featType);
                            string featName;
                            _nxBasic.UFSession.Modl.AskFeatName(_obj.Tag, out featName);
                            // Example: type 'sketch' with name 'linked:edge' counts, but type
                            // 'SKETCH' with name 'Sketch1' does not.
                            if (String.Compare(featType, "EXTRACT_DATUM_AXIS", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
                                String.Compare(featType, "EXTRACT_DATUM_PLANE", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
                                String.Compare(featType, "EXTRACT_STRING", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
                                String.Compare(featType, "EXTRACT_BODY", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
                                String.Compare(featType, "EXTRACT_FACE", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
                                String.Compare(featType, "EXTRACT_REGION", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
                                String.Compare(featType, "LINKED_POINT", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
                                String.Compare(featType, "LINKED_CURVE", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
                                String.Compare(featType, "LINKED_FACE", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
                                String.Compare(featType, "LINKED_REGION", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
                                String.Compare(featType, "LINKED_BODY", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
                                String.Compare(featType, "LINKED_MIRROR", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
                                String.Compare(featType, "LINKED_PORT", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
                                (String.Compare(featType, "SKETCH", true, System.Globalization.CultureInfo.InvariantCulture) == 0 && featName.StartsWith("LINKED:", true, System.Globalization.CultureInfo.InvariantCulture)))
                            {
                                _nxIsLinkedFeature = true;
                            }
                        }
                    }
                    catch (NXOpen.NXException)
                    {
                        _nxIsLinkedFeature = false;
                    }
                    _nxIsLinkedFeatureReaded = true;
                }

                return _nxIsLinkedFeature;
            }
        }


        /// <summary>
        /// Walks a chain of WAVE and assembly queries. Each step runs only if the previous ones
        /// succeeded and gave a non-null or non-empty result. The chain goes: link transform and
        /// owning part, smart-object test, root part occurrence, assembly-context test, context
        /// part occurrence, component data for both occurrences, the prototype, and finally the
        /// reference-set members. Returns true only if every step passes; the values gathered on
        /// the way stay in locals. An NXException is logged at debug level and gives false.
        /// </summary>
        private bool GetLinkedData()
        {
            bool isOk = true;
            Tag linkXform = Tag.Null;
            bool isSO = false;
            bool isContex = false;
            Tag rootPartOcc = Tag.Null;
            Tag ctxtPartOcc = Tag.Null;
            Tag partTag = Tag.Null;
            string occDesc = "";
            string partDesc = "";
            string occPartNumber = "";
            string partPartNumber = "";
            string partRevisionID = "";
            double[] partOrigin = new double[3];
            double[] partxForm = new double[9];
            double[,] partTransform = new double[4, 4];
            double[] occOrigin = new double[3];
            double[] occxForm = new double[9];
            double[,] occTransform = new double[4, 4];
            Tag owningPart = Tag.Null;
            int count;
            Tag[] objects;

            try
            {
                if (isOk)
                {
                    // The owning part is fetched together with the link transform; both must be
                    // non-null for the chain to continue.
                    _nxBasic.UFSession.Wave.AskLinkXform(_obj.Tag, out linkXform);
                    _nxBasic.UFSession.Obj.AskOwningPart(_obj.Tag, out owningPart);
                }

                if (isOk && linkXform != Tag.Null && owningPart != Tag.Null)
                {
                    _nxBasic.UFSession.So.IsSo(linkXform, out isSO);
                    rootPartOcc = _nxBasic.UFSession.Assem.AskRootPartOcc(owningPart);
                }
                else isOk = false;

                // isOk & isSO evaluates both operands, but since both are plain bools the result
                // is the same as with &&.
                if (isOk & isSO && rootPartOcc != Tag.Null)
                {
                    _nxBasic.UFSession.So.IsAssyCtxtXform(linkXform, out isContex);
                }
                else isOk = false;

                if (isOk & isContex)
                {
                    // The context occurrence is resolved relative to the owning part's root
                    // occurrence.
                    _nxBasic.UFSession.So.AskAssyCtxtPartOcc(linkXform, rootPartOcc, out ctxtPartOcc);
                }
                else isOk = false;

                if (isOk && ctxtPartOcc != Tag.Null)
                {
                    _nxBasic.UFSession.Assem.AskComponentData(ctxtPartOcc, out occDesc, out occPartNumber, out partRevisionID, occOrigin, occxForm, occTransform);
                    _nxBasic.UFSession.Assem.AskComponentData(rootPartOcc, out partDesc, out partPartNumber, out partRevisionID, partOrigin, partxForm, partTransform);
                }
                else isOk = false;

                // Both component descriptions must be non-empty to continue.
                if (isOk && !String.IsNullOrEmpty(occDesc) && !String.IsNullOrEmpty(partDesc))
                {
                    partTag = _nxBasic.UFSession.Assem.AskPrototypeOfOcc(ctxtPartOcc);
                }
                else isOk = false;

                if (isOk && partTag != Tag.Null)
                {
                    // Final query; reaching it without an exception is what makes the method
                    // return true.
                    _nxBasic.UFSession.Assem.AskRefSetMembers(ctxtPartOcc, out count, out objects);
                }
                else isOk = false;
            }
            catch (NXException ex)
            {
                _log.Debug("GetLinkedData: " + ex.Message);
                isOk = false;
            }




            return isOk;
        }

    }




}
