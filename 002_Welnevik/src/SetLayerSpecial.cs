/*
 * Applies a special layer setting to the current NX work part: a work layer, layers to hide and
 * layers to make selectable, matching the values XmlNXStartupSetLayerSpecial reads from the
 * startup file. The session comes from the NXBasic handed to the base SetLayer class, and logging
 * and the warning box are inherited from it. The steps run in a fixed order: work layer, then
 * hide, then show.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using NXOpen;
using NXOpen.Assemblies;
using NXOpen.BlockStyler;
using NXOpen.UF;
using NXOpen.Utilities;
using Layer = NXOpen.Layer;

using Welnevik.Lib.Xml;

namespace Welnevik
{
    public class SetLayerSpecial : NX.SetLayer
    {
        public SetLayerSpecial(NX.NXBasic nxBasic)
            : base(nxBasic)
        {

        }

        /// <summary>
        /// Applies one special layer action to the current work part: optionally set the work
        /// layer, then hide, then show. Returns 0, or -4 when it failed; failures are logged.
        /// </summary>
        public int Special(
            List<int> show,
            List<int> hide,
            int worklayer,
            XmlNXStartupSetLayerSpecial.WorklayerMode worklayerMode
        )
        {
            int result = 0;
            try
            {
                Part workPart = _nxBasic.Session.Parts.Work;
                if (workPart != null)
                {
                    Layer.LayerManager layer = workPart.Layers;

                    // The work layer is set first so that the hide step below skips it instead of
                    // trying to hide the old work layer. Only Set does this here; Default acts
                    // later, and only when a layer to hide is the current work layer. worklayer is
                    // checked only against a lower bound in this method.
                    if (worklayerMode == XmlNXStartupSetLayerSpecial.WorklayerMode.Set)
                    {
                        if (worklayer > 0)
                        {
                            layer.SetState(worklayer, Layer.State.WorkLayer);
                            _log.Info("Set layer " + worklayer + " to worklayer.");
                        }
                    }

                    if (hide != null)
                    {
                        foreach (int l in hide)
                        {
                            // The current work layer is never set to Hidden here.
                            if (layer.GetState(l) != Layer.State.WorkLayer)
                            {
                                layer.SetState(l, Layer.State.Hidden);
                                _log.Info("Set layer " + l + " to hidden.");
                            }
                            else
                            {
                                // Example: work layer 10, hide [10], worklayer 1, mode Default:
                                // layer 1 becomes the work layer and layer 10 is then hidden. With
                                // worklayer 0 or 10, or with mode None or Set, layer 10 stays as
                                // it is and a message is logged.
                                if (worklayerMode == XmlNXStartupSetLayerSpecial.WorklayerMode.Default)
                                {
                                    if (worklayer > 0 && worklayer != l)
                                    {
                                        layer.SetState(worklayer, Layer.State.WorkLayer);
                                        _log.Info("Set layer " + worklayer + " to worklayer (default).");
                                        if (layer.GetState(l) != Layer.State.WorkLayer)
                                        {
                                            layer.SetState(l, Layer.State.Hidden);
                                            _log.Info("Set layer " + l + " to hidden.");
                                        }
                                        else
                                            _log.Info("Can't set layer " + l + " to hidden, it is the worklayer.");
                                    }
                                    else
                                        _log.Info("Can't set layer " + l + " to hidden, it is the worklayer.");
                                }
                                else
                                    _log.Info("Can't set layer " + l + " to hidden, it is the worklayer.");
                            }
                        }
                    }

                    // Showing runs after hiding, so a layer in both lists ends up Selectable.
                    if (show != null)
                    {
                        foreach (int l in show)
                        {
                            if (layer.GetState(l) != Layer.State.WorkLayer)
                            {
                                layer.SetState(l, Layer.State.Selectable);
                                _log.Info("Set layer " + l + " to visible.");
                            }
                            else
                            {
                                _log.Info("Can't set layer " + l + " to selectable, it is the worklayer.");
                            }
                        }
                    }
                }
                else
                {
                    // Without a work part only the warning is shown, and the result stays 0.
                    WarningMessageBox();
                }
            }
            catch (System.Exception ex)
            {
                // Any NX error is logged and -4 returned; earlier state changes stay applied.
                _log.Fatal("Special", ex);
                result = -4;
            }

            return result;
        }

    }
}
