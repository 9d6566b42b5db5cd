using System;
using System.Globalization;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Welnevik.Lib.Config;
using NXOpen;
using NXOpenUI;
using NXOpen.Layer;
using NXOpen.Preferences;

namespace Welnevik.NX
{
    /// <summary>
    /// Setzt den Arbeitslayer und stellt die Projectsprache wieder her
    /// </summary>
    public class SetLayer
    {
        #region Declarations

        /// <summary>
        /// Der log
        /// </summary>
        [NonSerialized]
        protected readonly static ILog _log = LogManager.GetLogger
            (MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Wrapper Klasse für NX6
        /// </summary>
        protected NXBasic _nxBasic = null;

        /// <summary>
        /// Die Configuration des aktuellen Prozesses.
        /// </summary>
        protected WelnevikConfig _config = null;

        #endregion

        #region Constructors

        /// <summary>
        /// kein Konstruktor.
        /// </summary>
        private SetLayer()
        {
            _config = WelnevikConfig.GetInstance();
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Inizialisiert alle Member
        /// </summary>
		public SetLayer(NXBasic nxBasic)
        {
            _config = WelnevikConfig.GetInstance();
            if (nxBasic != null)
            {
                _nxBasic = nxBasic;
                _log.Info("Init SetLayer!");
            }
            else
            {
                _log.Info("Init SetLayer without nxBasic!");
            }
        }

        #endregion

        #region Methods

        #region Public functions

        /// <summary>
        ///  Stell den Arbeitslayer so ein, dass dieser in der angegebenen Sprache funktinoiert.
        /// </summary>
        /// <returns> 
        ///  0 = Kein Fehler
        /// -4 = Fehler Aufruf. Scriptparameter, oder ein Fehler beim Setzen (z.B. ohne nxBasic
        ///      oder ein nicht numerischer Layer in der Konfiguration)
        /// </returns>
        public int Language(string langLCode, bool set2Work)
        {
            // Set to -4 when an exception is caught, so callers can tell a failure from success.
            int err = 0;
            try
            {
                CommonLanguage oneLang = null;
                int commonLayer = 0;
				int currentLayer = 0;
                bool setAllLayer = false;


				// Throws a NullReferenceException when the helper was built without nxBasic; the
				// catch below logs it and -4 is returned.
				Part workPart = _nxBasic.Session.Parts.Work; 
				if (workPart == null)
				{
					// With no work part nothing is changed and 0 is still returned.
					WarningMessageBox();
				}
				else
				{
			        if (!String.IsNullOrEmpty(langLCode) && _config != null)
			        {
			            _log.InfoFormat("Setlayer for {0}", langLCode);
		                oneLang = _config.Common.Languages.GetLanguageByLCode(langLCode);
			            if (oneLang != null)
			            {
			                _log.InfoFormat("Language: {0}", oneLang.Name);
			            }
			            else 
			            {
							// The invariant code shows only the common layer; every language layer
							// falls to the hidden branch below.
							if (langLCode == _config.Common.Languages.Invariant.LCode)
							{
							    _log.Info("None language identified! (common)");
							}
			            	else if (langLCode == "9999")
							{
								_log.Info("None language identified! (all)");
								setAllLayer = true;
							}
							else
							{
							    _log.Info("None language identified! Wrong language ID (e.g. 0409).");
							}
							          
			            }
			        
			            LayerManager setLayer = workPart.Layers;
						
			            // Layer numbers are stored as strings and parsed culture-invariantly; a
			            // non-numeric entry throws and ends the whole run in the catch with -4.
			            commonLayer = int.Parse(_config.Common.Languages.Invariant.Layer, CultureInfo.InvariantCulture);
			            // With no valid work layer the common layer becomes the work layer;
			            // otherwise it is only made selectable, unless it already is the work
			            // layer.
			            if (workPart.Layers.WorkLayer <= 0) 
			            {
			                _log.Info("Set commonlayer " + commonLayer + " to work.");
			                setLayer.WorkLayer = commonLayer;
			            }
			            else
			            {
				            if (setLayer.GetState(commonLayer) != State.WorkLayer) 
				            {
				                _log.Info("Set commonlayer " + commonLayer + " to visible.");
				                setLayer.SetState(commonLayer, State.Selectable);
				            }
			            }
			            
			            foreach (CommonLanguage lan in _config.Common.Languages.LanguageList)
			            {
			                currentLayer = int.Parse(lan.Layer, CultureInfo.InvariantCulture);
			                // The chosen language, or every language when setAllLayer is set, is
			                // made visible; with set2Work each one is made the work layer in turn,
			                // so the last one wins.
			                if (lan.LCode == langLCode || setAllLayer)
			                {
			                    _log.Info("Set layer " + lan.Layer + " to visible.");
			                    if (setLayer.GetState(currentLayer) != State.WorkLayer)
			                    {
			                        if (set2Work)
			                            setLayer.SetState(currentLayer, State.WorkLayer);
			                        else
			                            setLayer.SetState(currentLayer, State.Selectable);
			                    }
			                }
			                else
			                {
			                    _log.Info("Set layer " + lan.Layer + " to hidden.");
			                    // A layer that is the work layer cannot be hidden, so the work
			                    // layer moves to the common layer first.
			                    if (setLayer.GetState(currentLayer) == State.WorkLayer)
			                    {
			                        setLayer.SetState(commonLayer, State.WorkLayer);
			                    }
			                    setLayer.SetState(currentLayer, State.Hidden);
			                }
			            }
			        }
			        else
			        {
			            // Returned for an empty code or missing config; no layers are touched.
			            err = -4;
			        }
				}
            }
            catch (Exception ex)
            {
                _log.Fatal("SetLayer", ex);
                err = -4;
            }

            return err;
        }

		/// <summary>
		/// Worklayer auswählen um mit diesem zu arbeituen.
		/// </summary>
	    /// <param name="layer">Layerlist. Wenn eine Layer in der liste, dann wird dieser Layer als WorkLayer gesetzt Zero = OFF</param>
		/// <returns>0 = Kein Fehler, -4 = Fehler beim Setzen (z.B. ohne nxBasic)</returns>
		public int Worklayer(List<int> layer)
		{
			int err = 0;

			List<List<int>> layerSel = new List<List<int>>();

            try
            {
                Part workPart = _nxBasic.Session.Parts.Work; 
                if (workPart == null)
                {
                    WarningMessageBox();
                }
                else
                {
                    if (layer != null && layer.Count > 0)
                    {
                        LayerManager setLayer = workPart.Layers;
                        int selLayer = 0;

                        // Several layers go to paged menus; a single layer is used directly
                        // without asking.
                        if (layer.Count > 1)
                        {
                            // In jede einzelne Seite werden nur 13 elemente rein geschrieben jede nächste halb voll aufgefühlt.
                            List<int> tmp = new List<int>();
                            for (int i = 0; i < layer.Count; i++)
                            {
                                // Each page holds 13 layers; when more follow, a -1 marker is
                                // appended as a 14th "Next list" entry. For 30 layers: pages of
                                // 13+marker, 13+marker, 4.
                                if (tmp.Count < 13)
                                {
                                    tmp.Add(layer[i]);
                                }
                                else if (tmp.Count == 13)
                                {
                                    // Wenn ein nächste Element gibt dann ine Brücke zu den nächsten elemente machen das 14 eintrag wird "-1" eingefügt
                                    if ((layer.Count - (i + 1)) > 0)
                                    {
                                        tmp.Add(-1);
                                        layerSel.Add(tmp);
                                        tmp = new List<int>();
                                    }

                                    // This element opens the new page, or becomes a 14th plain
                                    // entry when it is the last one.
                                    tmp.Add(layer[i]);
                                }
                            }
                            // letzten eintrag muss immer eingefüght werden.
                            layerSel.Add(tmp);

                            // Auswahl einblenden bis ein Element gewählt wird oder mit cancel der Sachen canceled wird.
							int idx = 0;
							// Loops until a layer is chosen (selLayer > 0) or the dialog is left
							// (selLayer = -1).
							do
							{
								List<string> items = new List<string>();
								foreach (int sel in layerSel[idx])
								{
                                    // Liste kann nach dem auswählen eines Eintrags der liste vollständig gefüllt sein
								    if (items.Count < 14)
								    {
						                // elemente auf ds Menu bildschirm bringen
						                if (sel > 0)
						                {
						                    // Anzahl objekte auf den Layer auslesen
						                    NXObject[] objList = setLayer.GetAllObjectsOnLayer(sel);
						                    items.Add(string.Format("Layer = {0}  ( {1} Objects )", sel, objList.GetLength(0)));
						                }
                                            else if (sel == -1)
						                {
						                    // fals ein Nextbutton angezeigt werden muss den Text "next list" einfügen
						                    items.Add("Next list");
						                }
                                    }
								}
								
								// Die in Selecten elemente auf dem Menu bildschirm anzeigen
								int layerSelect = _nxBasic.UFSession.Ui.DisplayMenu("Page " + (idx + 1), 0, items.ToArray(), items.Count);
								
								// The return values 1 = back, 2 = cancel and 5 onwards = menu item
								// are how the loop reads the DisplayMenu result.
								if (layerSelect == 1)
								{
									_log.Debug("Back Button!");
									// Auf besher seite zurücksetzen, analog zu "PageUp" sich bewegen.
									if (idx > 0) 
									{
										idx--;
									}
								}
								else if (layerSelect == 2)
								{
									_log.Debug("Cancel Button!");
									// abbruch gedrückt, schleifen abbruch herbeeführen
									selLayer = -1;
								}
								else if (layerSelect >= 5 && layerSelect <= 5 + 13)
								{
									// button von 5 - 18 spegelt den eintrag in der Seitennummer wieder.
									int currItem = layerSelect - 5;
									
									// Item 13 means "Next list" only when another page exists; on
									// the last page it is a plain layer entry.
									if (currItem == 13 && ((idx + 1) < layerSel.Count))
									{
										// analog zu "Next" sich bewegen.
										idx++;
									}
									else
									{
										// Layer markiert
										selLayer = layerSel[idx][currItem];

										_log.Debug("Menuitem " + currItem + " selected (Layer = " + selLayer + ")");
									}
								}
								else
								{
									// Alle andere Buttos
									_log.Debug("Unknown Button!");
									// abbruch gedrückt, schleifen abbruch herbeeführen
									selLayer = -1;
								}
							}while (selLayer == 0 );
                        }
                        else
                        {
                            // aus der liste nur ein element gefunden kann direkt verwendet werden.
                            if (layer.Count == 1) selLayer = layer[0];
                        }

                        
						// Only layers 1 to 256 are set; 0 and -1 leave the work layer unchanged.
						if ((selLayer > 0) && (selLayer <= 256))
						{
							// Layer in worklayer einbinden
							setLayer.SetState(selLayer, State.WorkLayer);
                            _log.Info("Set layer " + selLayer + " to worklayer.");
						}
                    }
				}
			}
			catch (Exception ex)
			{
				_log.Fatal("Worklayer", ex);
				err = -4;
			}
			return err;
		}

		/// <summary>
		/// Message8box anzeigen
		/// </summary>
		protected void WarningMessageBox()
		{
			string msg = "";
			string head = "";

            // Message and title come from the NX text translation by key, each with a length of
            // 256.
            _nxBasic.UFSession.Text.TranslateString("LNG_WELNEVIK_BASE_0259", 256, ref msg);
            _nxBasic.UFSession.Text.TranslateString("LNG_WELNEVIK_BASE_0276", 256, ref head);

            MessageBox.Show(msg, head, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

        #endregion

        #endregion
    }
}
