// Stand-in for the NX Open API (not NX): faceting. FacetSolid makes a faceted model of a solid in
// the solid's part, on the work layer; AskModelsOfSolid returns the faceted models of a solid.
using System.Collections.Generic;

namespace NXOpen.UF
{
    public class UFFacet
    {
        public struct Parameters
        {
            public int max_facet_edges;
            public bool specify_surface_tolerance;
            public double surface_dist_tolerance;
            public double surface_angular_tolerance;
            public bool specify_curve_tolerance;
            public double curve_dist_tolerance;
            public double curve_angular_tolerance;
            public double curve_max_length;
            public bool specify_convex_facets;
            public bool specify_max_facet_size;
            public double max_facet_size;
            public int number_storage_type;
            public bool specify_parameters;
            public bool specify_view_direction;
            public double[] silh_view_direction;
            public double silh_chord_tolerance;
            public bool store_face_tags;
        }

        internal UFFacet()
        {
        }

        /// <summary>
        /// The stand-in's own defaults: triangles, no tolerances given, view along Z.
        /// </summary>
        public void AskDefaultParameters(ref Parameters parameters)
        {
            parameters = new Parameters();
            parameters.max_facet_edges = 3;
            parameters.silh_view_direction = new double[] { 0, 0, 1 };
        }

        public void FacetSolid(Tag solid, ref Parameters parameters, out Tag facetedModel)
        {
            NXObject body = Model.Object(solid, Model.SolidType, "solid");
            if (body.Status != Model.AliveStatus || parameters.max_facet_edges < 3)
                throw new NXException("Solid " + (uint)solid + " cannot be faceted");
            // The stub checks only max_facet_edges and ignores every other parameter, so the
            // faceted model it adds is just an object linked to the solid and holds no facets. NX
            // instead builds the facets from these tolerances and settings.
            NXObject model = new NXObject(body.OwningPart, Model.FacetType, 0, true);
            model.Solid = body;
            model.LayerNumber = body.OwningPart.Layers.WorkLayer;
            body.OwningPart.Objects.Add(model);
            facetedModel = model.Tag;
        }

        public void AskModelsOfSolid(Tag solid, out int count, out Tag[] models)
        {
            NXObject body = Model.Object(solid, Model.SolidType, "solid");
            List<Tag> found = new List<Tag>();
            foreach (NXObject obj in body.OwningPart.Objects)
            {
                if (obj.Type == Model.FacetType && obj.Solid == body)
                    found.Add(obj.Tag);
            }
            models = found.ToArray();
            count = models.Length;
        }
    }
}
