/*
 * Fills reference sets of the open NX work part from rules in an XML file. The constructor loads
 * the add-in configuration and the rule file. Run reads an optional Substitution argument and
 * checks that a part is open. If any definition still needs work, it makes two passes:
 * CheckObjects cycles the objects of the work part and collects, per rule, the objects that match
 * it; ProcessObjects walks the definitions again, resolves each target reference set by its mode,
 * adds the collected members and commits them. Instances are added through their part occurrences,
 * and the original non-empty reference set of each such occurrence is restored at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using Welnevik.Lib.Config;
using Welnevik.NX;
using log4net;
using NXOpen;
using NXOpen.Assemblies;
using NXOpen.UF;

namespace Welnevik
{
    public class RefSetMgrWorker : INXDllWorker
    {
        /// <summary>
        /// Static, so the Debug flag of the most recently constructed worker's rule file applies to
        /// every instance. It gates the extra logging, the component tree dump and the final
        /// reference set reports.
        /// </summary>
        private static bool _debugWELNEVIK = false;
        [NonSerialized]
        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private WelnevikConfig _config;
        private NXBasic _nxBasic;
        private XmlRefSetMgr _xmlConfig;
        /// <summary>
        /// Upper-cased value of the Substitution argument, or empty when none is given. GetMode
        /// uses it to choose each definition's mode, both in Run and in ProcessObjects.
        /// </summary>
        private string _substitution = "";

        public RefSetMgrWorker()
        {
            _config = WelnevikConfig.GetInstance();
            _config.LoadDllConfig();

            _nxBasic = new NXBasic();

            // Any exception from ReadConfig is logged as fatal and rethrown, so construction fails
            // rather than leaving a worker without _xmlConfig.
            try
            {
                _xmlConfig = ReadConfig();
            }
            catch (Exception ex)
            {
                _log.Fatal("RefSetMgrWorker.RefSetMgrWorker", ex);
                throw;
            }

            _debugWELNEVIK = _xmlConfig.DebugMessages;
        }

        public void Run(string[] args)
        {
            _nxBasic.Init();

            DateTime start = DateTime.Now;

            _log.Debug("--------------------------------------------------------");
            _log.InfoFormat("Start Welnevik.RefSetMgr");
            _log.Debug("--------------");

            // Cleared first so that a substitution from an earlier Run does not carry over. With
            // no matching argument it stays empty, and GetMode then falls back to the entries that
            // have no substitution.
            _substitution = "";
            if (args != null)
            {
                foreach (string argvalue in args)
                {
                    // The prefix match ignores case. Example: 'substitution=abc' becomes
                    // 'SUBSTITUTION=ABC' after ToUpper and 'ABC' after Replace. If several such
                    // arguments are given, the last one wins; all other arguments are only logged.
                    if (argvalue.StartsWith("Substitution=", true, CultureInfo.InvariantCulture))
                    {
                        _substitution = argvalue.ToUpper().Replace("SUBSTITUTION=", "");
                        _log.DebugFormat("Substitution = " + _substitution);
                    }
                    else
                    {
                        _log.DebugFormat("ARG " + argvalue + " not found!");
                    }
                }
            }

            // Read once at the start. Processing works on the work part throughout; the display
            // part is only compared and logged.
            Part workPart = _nxBasic.Session.Parts.Work;
            Component workComp = _nxBasic.Session.Parts.WorkComponent;
            Part displayPart = _nxBasic.Session.Parts.Display;
            
            try
            {
                // Without a work part nothing is processed: only the message box is shown and the
                // end of the run is logged.
                if (workPart == null)
                {
                    System.Windows.Forms.MessageBox.Show("Please open a Part.", "Information",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk,
                        System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
                else
                {
                    // Display updates are switched off for the whole run and switched on again in the
                    // finally at the end of Run, also when an exception is thrown in between.
                    _nxBasic.UFSession.Disp.SetDisplay(0);

                    if (_debugWELNEVIK)
                    {
                        _log.DebugFormat("WorkPart: {0} (TAG: {1})", workPart.Name, workPart.Tag.ToString());
                        _log.DebugFormat("DisplayPart: {0} (TAG: {1})", displayPart.Name, displayPart.Tag.ToString());
                        _log.DebugFormat("  Full: {0}", workPart.FullPath);
                    }

                    // A missing work component counts as zero children, so the warning below needs
                    // a work component that has children.
                    int compChilds = workComp == null ? 0 : workComp.GetChildren().GetLength(0);
               
                    // This is only a warning. Processing of the work part still continues after
                    // the message box is closed.
                    if (workPart != displayPart && compChilds > 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Warning! Please change the Workpart to Displaypart or Set the ReferenceSet of the Workpart to \"Entire Part\".", "Warning",
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1);

                        if (_debugWELNEVIK)
                        {
                            _log.DebugFormat("WorkComponent: Tag:{0} Name:{1}({2}) RefSet:{3} Childrens:{4}",
                                workComp.Tag, workComp.Name, workComp.DisplayName, workComp.ReferenceSet, compChilds);
                            // workComp cannot be null here, because compChilds > 0 requires a work
                            // component.
                            ShowTree(workComp, 1);
                        }
                    }

                    // 1. Query ReferenceSets
                    NXReferenceSets nxReferenceSets = new NXReferenceSets(_nxBasic, workPart);

                    // Work is needed if any definition is not in Create mode or its reference set
                    // is missing. Example: two definitions, both Create and both already present
                    // in the part, leave process false and skip both passes; a single Update
                    // definition is enough to run them.
                    bool process = false;
                    foreach (XmlRefSet refSet in _xmlConfig.RefSetDefs)
                    {
                        XmlRefSetMode.RefSetMode mode = refSet.GetMode(_substitution);
                        if (mode != XmlRefSetMode.RefSetMode.Create || !nxReferenceSets.IsReferencecSetExist(refSet.Name))
                        {
                            process = true;
                            break;
                        }
                    }
                    if (process)
                    {
                        // 2. Check Objecs
                        Dictionary<XmlRefSetRule, List<WelnevikNXObject>> refsetMembers = new Dictionary<XmlRefSetRule, List<WelnevikNXObject>>();
                        // Keys are the XmlRefSetRule instances of _xmlConfig. XmlRefSetRule does
                        // not override Equals, so ProcessObjects finds them only because it
                        // iterates the same config objects. A rule that matched nothing gets no
                        // key.
                        CheckObjects(_xmlConfig, workPart, refsetMembers);

                        if (_debugWELNEVIK)
                        {
                            DateTime end = DateTime.Now;
                            TimeSpan diff = end - start;
                            _log.Debug("   * Time: " + diff.TotalSeconds + "s");
                        }

                        // 3. Process Objects
                        ProcessObjects(_xmlConfig, nxReferenceSets, refsetMembers);

                        if (_debugWELNEVIK)
                        {
                            foreach (NXReferenceSet refSet in nxReferenceSets.ReferenceSets)
                            {
                                refSet.ReportReferenceSet();
                            }
                        }
                    }
                    else
                    {
                        _log.Info("Nothing to do, all referencsets all ready exist!");
                    }

                }
                DateTime termination = DateTime.Now;
                TimeSpan diffTotal = termination - start;
                _log.Info("End Welnevik.RefSetMgr (Time: " + diffTotal.TotalSeconds + "s)");
                _log.Debug("--------------------------------------------------------");

                // Redraws once while display updates are still off; the finally then switches them
                // back on.
                _nxBasic.UFSession.Disp.RegenerateDisplay();
            }
            finally
            {
                // Runs even when no part was open or the run failed. SetDisplay(1) undoes the
                // SetDisplay(0) issued above.
                _nxBasic.UFSession.Disp.SetDisplay(1);
            }
        }

        /// <summary>
        /// The rule file must lie next to the add-in assembly and be named
        /// Welnevik.RefSetMgr.cfg.xml.
        /// </summary>
        private static XmlRefSetMgr ReadConfig()
        {
            // The rule file is looked up in the folder of the executing assembly.
            Assembly _assembly = Assembly.GetExecutingAssembly();
            String _path = "";
            if (_assembly != null)
            {
                _path = System.IO.Path.GetDirectoryName(_assembly.Location);
            }
            XmlRefSetMgr config = XmlRefSetMgr.LoadFile(_path + System.IO.Path.DirectorySeparatorChar + "Welnevik.RefSetMgr.cfg.xml");
            _log.InfoFormat("Configfile: {0}", config.XmlFileName);

            return config;
        }

        /// <summary>
        /// Logs the component tree depth first, indenting each child by one space per level. Run
        /// starts at level 1, so direct children get one space and grandchildren two.
        /// </summary>
        private void ShowTree(Component _comp, int level)
        {
            string s = new string(' ', level);

            foreach (Component child in _comp.GetChildren())
            {
                _log.DebugFormat("{0}Tag:{1} Name:{2}({3}) RefSet:{4}",
                    s, child.Tag.ToString(), child.Name, child.DisplayName, child.ReferenceSet);

                ShowTree(child, level + 1);
            }
        }

        /// <summary>
        /// Builds or updates every defined reference set from the collected members. Any exception
        /// ends the whole pass and is logged; the components' original reference sets are put back
        /// in either case. success is false after an exception, else it reflects the last
        /// SetNXNewMembers call.
        /// </summary>
        private bool ProcessObjects(XmlRefSetMgr _xmlConfig, NXReferenceSets _nxReferenceSets, Dictionary<XmlRefSetRule, List<WelnevikNXObject>> _refsetMembers)
        {
            bool success = true;
            if (_debugWELNEVIK) _log.Debug("Process Objects");
            // Holds the reference set each instance's part occurrence had before it was first
            // touched, so it can be restored after all sets are done, also after an exception.
            // Only the first sighting is stored, so later rules cannot overwrite the original.
            Dictionary<WelnevikNXObject, String> occFoundRefset = new Dictionary<WelnevikNXObject, string>();
            try
            {
                // process all refSets
                foreach (XmlRefSet refSetDef in _xmlConfig.RefSetDefs)
                {
                    // Stays null when no reference set is resolved, for example in Create mode for
                    // a set that already exists.
                    NXReferenceSet refSet = null;

                    // mode and exist are computed once per definition for the logs and the null
                    // check. The switch calls GetMode again with the same substitution and
                    // therefore gets the same mode.
                    XmlRefSetMode.RefSetMode mode = refSetDef.GetMode(_substitution);
                    bool exist = _nxReferenceSets.IsReferencecSetExist(refSetDef.Name);
                    _log.DebugFormat("RefSet " + refSetDef.Name + "  exist=" + exist);
                    _log.DebugFormat("Mode = " + mode + " (" + _substitution + ")");
                    // None passes (false, false) to GetReferenceSet. Create and Update both pass
                    // (true, false), but Create does so only when the set is missing. Always
                    // passes (true, true).
                    switch (refSetDef.GetMode(_substitution))
                    {
                        case XmlRefSetMode.RefSetMode.None:
                            refSet = _nxReferenceSets.GetReferenceSet(refSetDef.Name, false, false);
                            break;
                        case XmlRefSetMode.RefSetMode.Create:
                            if (!exist) // ReferenceSet does not exist
                            {
                                refSet = _nxReferenceSets.GetReferenceSet(refSetDef.Name, true, false);
                            }
                            break;
                        case XmlRefSetMode.RefSetMode.Update:
                            refSet = _nxReferenceSets.GetReferenceSet(refSetDef.Name, true, false);
                            break;
                        case XmlRefSetMode.RefSetMode.Always:
                            refSet = _nxReferenceSets.GetReferenceSet(refSetDef.Name, true, true);
                            break;
                    }

                    if (refSet == null)
                    {
                        // Create on an existing set is logged as info. Any other null result is
                        // logged as a warning.
                        if(mode == XmlRefSetMode.RefSetMode.Create & exist)
                        {
                            _log.InfoFormat("   RefSet " + refSetDef.Name + " not created is still exist.");
                        }
                        else
                            _log.WarnFormat("   RefSet " + refSetDef.Name + " not exist and not created!");
                    }
                    else
                    {
                        // Reference Set exist
                        _log.DebugFormat("   RefSet " + refSetDef.Name);

                        // process all rules of this refSet
                        foreach (XmlRefSetRule rule in refSetDef.Rules)
                        {
                            // Starts true for each rule and is passed by ref to every
                            // ReportNXObject call for that rule's members.
                            bool withCsvHeader = true;
                            StringBuilder extendedInformation = new StringBuilder();
                            _log.DebugFormat("   Rulename: " + rule.RuleId);

                            // Rules that matched no object in CheckObjects have no key and are
                            // skipped.
                            if (_refsetMembers.ContainsKey(rule))
                            {
                                List<WelnevikNXObject> refsetMembersList = _refsetMembers[rule];
                                
                                foreach (WelnevikNXObject memberObj in refsetMembersList)
                                {
                                    // Cleared for each member, so each report carries only that
                                    // member's notes.
                                    extendedInformation.Length = 0;

                                    if (rule.FacetSolid)
                                    {
                                        extendedInformation.Append("FacetSolid=true;");
                                        // check Facet exist, if yes add existing faceting otherwise facetit
                                        int facetedModelCount = 0;
                                        Tag[] facetedModels = null;
                                        // Faceted models already made from this solid are queried
                                        // first. A new one is created only if none exists, so
                                        // running again reuses the earlier model.
                                        _nxBasic.UFSession.Facet.AskModelsOfSolid(memberObj.NXTag, out facetedModelCount, out facetedModels);

                                        if (_debugWELNEVIK) _log.DebugFormat("      Count: " + facetedModelCount);

                                        if (facetedModelCount > 0) // Facetsolid exist
                                        {
                                            // Only the first existing faceted model is added.
                                            if (refSet.AddNXNewMember(facetedModels[0]))
                                                _log.InfoFormat("         Add exist faceted Model: " + facetedModels[0]);
                                        }
                                        else
                                        {
                                            Tag facetedModel = CreateFacetSolid(rule, memberObj);
                                            // Tag.Null means faceting produced no model, and
                                            // nothing is added in that case.
                                            if (facetedModel != Tag.Null)
                                            {
                                                if (refSet.AddNXNewMember(facetedModel))
                                                    _log.InfoFormat("         Add new faceted Model: " + facetedModel);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For a non-instance object, memberObj2use stays the
                                        // object itself and is added directly.
                                        WelnevikNXObject memberObj2use = memberObj;
                                        string refSetName = "";

                                        // Instances are not added themselves. The member becomes
                                        // the part occurrence of the instance, or null when no
                                        // occurrence is found, in which case nothing is added.
                                        if (memberObj.NXIsInstance)
                                        {
                                            extendedInformation.Append("Instance=true;");
                                            memberObj2use = memberObj.NXPartOccOfInst;
                                            if (memberObj2use != null)
                                            {
                                                // Only the first sighting records the original name.
                                                // This happens before any ReplaceComponentRefset
                                                // call below can change it, and it is the value the
                                                // finally restores.
                                                if (!occFoundRefset.ContainsKey(memberObj2use))
                                                {
                                                    refSetName = memberObj2use.CurrentReferenceSet;
                                                    occFoundRefset.Add(memberObj2use, refSetName);
                                                    extendedInformation.AppendFormat("OldRefset={0};", refSetName);
                                                }

                                                // The checks are tried in this order and only the
                                                // first that applies is used. An empty current
                                                // reference set drops the occurrence. Otherwise a
                                                // non-empty ValidCompRefsetList keeps it only if it
                                                // lists the current name. Otherwise a non-empty
                                                // FilterCompRefsetList drops it if it lists the
                                                // name. Only when both lists are empty can
                                                // ReplaceRefset act. Example: Valid = [MODEL] with
                                                // current BODY drops the occurrence.
                                                if (memberObj2use.IsCurrentRefSetEmpty())
                                                {
                                                    // Entire Part 
                                                    extendedInformation.Append("RefSet is Empty!;");
                                                    memberObj2use = null;
                                                }
                                                else if (rule.ValidCompRefsetList.Count > 0)
                                                {
                                                    // component refset name must exist in the validcomprefsetlist
                                                    if (!rule.ValidCompRefsetList.Contains(memberObj2use.CurrentReferenceSet))
                                                    {
                                                        extendedInformation.Append("RefSet is not valid!;");
                                                        memberObj2use = null;
                                                    }
                                                }
                                                else if (rule.FilterCompRefsetList.Count > 0)
                                                {
                                                    // component refset name must exist in the filteredcomprefsetlist
                                                    if (rule.FilterCompRefsetList.Contains(memberObj2use.CurrentReferenceSet))
                                                    {
                                                        extendedInformation.Append("RefSet is not valid!;");
                                                        memberObj2use = null;
                                                    }
                                                }
                                                else
                                                {
                                                    if (rule.ReplaceRefset)
                                                    {
                                                        // Receives the target set's name and the rule. The
                                                        // returned value is only recorded in the report as
                                                        // NewRefset.
                                                        extendedInformation.AppendFormat("NewRefset={0};", memberObj2use.ReplaceComponentRefset(refSetDef.Name, rule));
                                                    }
                                                }

                                            }
                                            else
                                                _log.InfoFormat("         Object: " + memberObj.ToString() + ": Occurence of Instance not found)");
                                        }

                                        // add member to refset
                                        if (memberObj2use != null)
                                        {
                                            // A false result is logged as the object being already
                                            // included in the set.
                                            if (refSet.AddNXNewMember(memberObj2use.NXTag))
                                                _log.InfoFormat("         Add Object: " + memberObj2use.ToString() + " (RefSet:" + refSetDef.Name + " - Rule:" + rule.RuleId + ")");
                                            else
                                                _log.InfoFormat("         Object: " + memberObj2use.ToString() + " is already included! (RefSet:" + refSetDef.Name + " - Rule:" + rule.RuleId + ")");
                                        }
                                    }

                                    // report nxobject
                                    memberObj.ReportNXObject(true, ref withCsvHeader, extendedInformation.ToString());
                                }

                                _log.DebugFormat("      Count: " + refsetMembersList.Count);
                            }
                        }

                        // The members gathered from all rules of this definition are committed in
                        // one call, after every rule has been handled.
                        success = refSet.SetNXNewMembers();
                    }
                }
            }
            catch (Exception ex)
            {
                // A single exception stops all remaining definitions, not just the current one.
                // Restoring in the finally still runs.
                _log.Fatal(" Exception: " + ex.Message, ex);
                success = false;
            }
            finally
            {
                // We have found occurences over prototypes, set the refset back to original ...
                foreach (KeyValuePair<WelnevikNXObject, string> kvp in occFoundRefset)
                {
                    // Occurrences whose original reference set was empty are left as they are.
                    if (!String.IsNullOrEmpty(kvp.Value))
                    {
                        WelnevikNXObject partoccOfPrototype = kvp.Key;
                        _log.DebugFormat("      Reset Refset from Object (Tag=" + partoccOfPrototype.NXTag + ") to Refset=" + kvp.Value);
                        partoccOfPrototype.CurrentReferenceSet = kvp.Value;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Cycles the objects of the work part for each type from 1 to 0xFF and files each object
        /// under every rule it matches, across all definitions. An exception while handling one
        /// object is logged and cycling goes on. An exception from a cycling call ends the whole
        /// pass.
        /// </summary>
        private bool CheckObjects(XmlRefSetMgr _xmlConfig, Part _workPart, Dictionary<XmlRefSetRule, List<WelnevikNXObject>> _refsetMembers)
        {
            bool success = true;
            if (_debugWELNEVIK) _log.DebugFormat("Check Objects ");
            int createdObjects = 0;

            bool withCsvHeader = true;

            try
            {
                // objTag must be Tag.Null when a type starts. The while loop below ends only on
                // Tag.Null, so every type's cycle begins from the start.
                Tag objTag = Tag.Null;

                for (int type = 1; type <= 0xFF; type++)
                {
                    // Type 68 is walked with CycleInstOfPart instead of CycleObjsInPart, again
                    // starting from Tag.Null.
                    if (type == 68)
                        objTag = _nxBasic.UFSession.Assem.CycleInstOfPart(_workPart.Tag, Tag.Null);
                    else
                        _nxBasic.UFSession.Obj.CycleObjsInPart(_workPart.Tag, type, ref objTag);

                    while (objTag != Tag.Null)
                    {
                        try
                        {
                            WelnevikNXObject obj = new WelnevikNXObject(_nxBasic, objTag, _workPart, _xmlConfig);
                            List<string> matchingRuleIds = new List<string>();

                            // has to be checked against all refset rules
                            foreach (XmlRefSet refSet in _xmlConfig.RefSetDefs)
                            {
                                foreach (XmlRefSetRule rule in refSet.Rules)
                                {
                                    // An object can match several rules, including rules of
                                    // different definitions, and is filed under each of them.
                                    if (obj.CheckRule(rule))
                                    {
                                        // Add group member separately
                                        if (obj.NXIsGroupObject)
                                        {
                                            System.Collections.ObjectModel.ReadOnlyCollection<WelnevikNXObject> members = obj.NXGroupMembers;
                                            foreach (WelnevikNXObject groupmember in members)
                                            {
                                                // report nxobject
                                                groupmember.ReportNXObject(true, ref withCsvHeader, "GroupMember!");
                                                AddObject2List(_refsetMembers, groupmember, rule);
                                            }
                                        }
                                        else
                                        {
                                            // matchingRuleIds is filled but never read.
                                            matchingRuleIds.Add(rule.RuleId);
                                            AddObject2List(_refsetMembers, obj, rule);
                                        }
                                    }
                                }
                            }

                            // report nxobject
                            if (_debugWELNEVIK) obj.ReportNXObject(true, ref withCsvHeader);
                        }
                        catch (Exception ex)
                        {
                            _log.Fatal("   Exception: " + ex.Message, ex);
                        }

                        // The next tag is fetched outside the try, so an object that fails does
                        // not stop the cycle.
                        if (type == 68)
                            objTag = _nxBasic.UFSession.Assem.CycleInstOfPart(_workPart.Tag, objTag);
                        else
                            _nxBasic.UFSession.Obj.CycleObjsInPart(_workPart.Tag, type, ref objTag);

                        // Counts every tag visited, including those whose handling threw.
                        createdObjects++;
                    }
                }

                _log.DebugFormat("   Objects: " + createdObjects);
            }
            catch (Exception ex)
            {
                _log.Fatal(" Exception: " + ex.Message, ex);
            }
            return success;
        }

        /// <summary>
        /// Creates the rule's list on first use and adds the object unless List.Contains already
        /// finds it, so an object appears at most once per rule. Always returns true.
        /// </summary>
        private static bool AddObject2List(Dictionary<XmlRefSetRule, List<WelnevikNXObject>> _refsetMembers, WelnevikNXObject _obj, XmlRefSetRule _rule)
        {
            bool success = true;
            if (!_refsetMembers.ContainsKey(_rule))
            {
                List<WelnevikNXObject> list = new List<WelnevikNXObject>();
                _refsetMembers.Add(_rule, list);
            }

            if (!_refsetMembers[_rule].Contains(_obj))
            {
                _refsetMembers[_rule].Add(_obj);
            }

            return success;
        }

		/**
         * Facetsolid der Komponente
         * 
         * @param _rule Regel
         * @param _obj Objekt 
         * @return Tag des facetted Model
         */
	    private Tag CreateFacetSolid(XmlRefSetRule _rule, WelnevikNXObject _obj) {
	        Tag facetedModel = Tag.Null;

            // Init Faceting Parameter
            UFFacet.Parameters param = new UFFacet.Parameters();

	        try {
				// The NX defaults are read first. Then every parameter, flags included, is
				// overwritten from the rule's FacetParams.
				_nxBasic.UFSession.Facet.AskDefaultParameters(ref param);

	            param.curve_angular_tolerance = _rule.FacetParams.CurveAngularTolerance;
                param.curve_dist_tolerance = _rule.FacetParams.CurveDistTolerance;
                param.curve_max_length = _rule.FacetParams.CurveMaxLength;
                param.max_facet_edges = _rule.FacetParams.MaxFacetEdges;
                param.max_facet_size = _rule.FacetParams.MaxFacetSize;
                param.number_storage_type = _rule.FacetParams.NumberStorageType;
                param.silh_chord_tolerance = _rule.FacetParams.SilhChordTolerance;
                // The three direction entries are taken in I, J, K order.
                param.silh_view_direction = new double[3];
                param.silh_view_direction[0] = _rule.FacetParams.SilhViewDirectionI;
                param.silh_view_direction[1] = _rule.FacetParams.SilhViewDirectionJ;
                param.silh_view_direction[2] = _rule.FacetParams.SilhViewDirectionK;
                param.specify_convex_facets = _rule.FacetParams.SpecifyConvexFacets;
                param.specify_curve_tolerance = _rule.FacetParams.SpecifyCurveTolerance;
                param.specify_max_facet_size = _rule.FacetParams.SpecifyMaxFacetSize;
                param.specify_parameters = _rule.FacetParams.SpecifyParameters;
                param.specify_surface_tolerance = _rule.FacetParams.SpecifySurfaceTolerance;
                param.specify_view_direction = _rule.FacetParams.SpecifyViewDirection;
                param.store_face_tags = _rule.FacetParams.StoreFaceTags;
                param.surface_angular_tolerance = _rule.FacetParams.SurfaceAngularTolerance;
                param.surface_dist_tolerance = _rule.FacetParams.SurfaceDistTolerance;

				// facetedModel is assigned here. If a later display call throws, this tag is still
				// returned and added by the caller.
				_nxBasic.UFSession.Facet.FacetSolid(_obj.NXTag, ref param, out facetedModel);
			    
				// copy the display properties of the original object!
			    UFObj.DispProps ufDispPropFrameSrc, ufDispPropFrameTar;
                _nxBasic.UFSession.Obj.AskDisplayProperties(_obj.NXTag, out ufDispPropFrameSrc);
                _nxBasic.UFSession.Obj.AskDisplayProperties(facetedModel, out ufDispPropFrameTar);
				// Blank status, color, font, layer and line width are each copied from the solid
				// only where they differ.
				if(ufDispPropFrameSrc.blank_status != ufDispPropFrameTar.blank_status)
					_nxBasic.UFSession.Obj.SetBlankStatus(facetedModel, ufDispPropFrameSrc.blank_status);
				if(ufDispPropFrameSrc.color != ufDispPropFrameTar.color)
					_nxBasic.UFSession.Obj.SetColor(facetedModel, ufDispPropFrameSrc.color);
				if(ufDispPropFrameSrc.font != ufDispPropFrameTar.font)
					_nxBasic.UFSession.Obj.SetFont(facetedModel, ufDispPropFrameSrc.font);
				if(ufDispPropFrameSrc.layer != ufDispPropFrameTar.layer)
					_nxBasic.UFSession.Obj.SetLayer(facetedModel, ufDispPropFrameSrc.layer);
				if(ufDispPropFrameSrc.line_width != ufDispPropFrameTar.line_width)
					_nxBasic.UFSession.Obj.SetLineWidth(facetedModel, ufDispPropFrameSrc.line_width);
			} catch (NXOpen.NXException ex) {
				 // Only NXException is caught here. Any other exception propagates to
				 // ProcessObjects, which ends the pass.
				 _log.Fatal(" Exception: " + ex.Message, ex);
			}

	        return facetedModel;
	    }

        #region INXDllWorker Member

        /// <summary>
        /// Both interface members are empty; all work happens in the constructor and in Run.
        /// </summary>
        public void RunStartup()
        {
        }

        public void Close()
        {
        }

        #endregion
	}
}
