/*
 * Faceting settings of a rule, read from lower-case XML elements inside FacetParams.
 * CreateFacetSolid copies every field onto UFFacet.Parameters over the NX defaults. Because of
 * this, an element omitted from the file still replaces its default, with 0 or false.
 */
using System.Xml.Serialization;

namespace Welnevik {
	public class XmlRefSetFacetParams {

        [XmlElement("maxfacetedges")]
        public int MaxFacetEdges;

        [XmlElement("specifysurfacetolerance")]
        public bool SpecifySurfaceTolerance;

        [XmlElement("surfacedisttolerance")]
        public double SurfaceDistTolerance;

        [XmlElement("surfaceangulartolerance")]
        public double SurfaceAngularTolerance;

        [XmlElement("specifycurvetolerance")]
        public bool SpecifyCurveTolerance;

        [XmlElement("curvedisttolerance")]
        public double CurveDistTolerance;

        [XmlElement("curveangulartolerance")]
        public double CurveAngularTolerance;

        [XmlElement("curvemaxlength")]
        public double CurveMaxLength;

        [XmlElement("specifyconvexfacets")]
        public bool SpecifyConvexFacets;

        [XmlElement("specifymaxfacetsize")]
        public bool SpecifyMaxFacetSize;

        [XmlElement("maxfacetsize")]
        public double MaxFacetSize;

        [XmlElement("numberstoragetype")]
        public int NumberStorageType;

        [XmlElement("specifyparameters")]
        public bool SpecifyParameters;

        [XmlElement("specifyviewdirection")]
        public bool SpecifyViewDirection;

        /// <summary>
        /// SilhViewDirectionI, J and K fill silh_view_direction[0], [1] and [2].
        /// </summary>
        [XmlElement("silhviewdirectioni")]
        public double SilhViewDirectionI;

        [XmlElement("silhviewdirectionj")]
        public double SilhViewDirectionJ;

        [XmlElement("silhviewdirectionk")]
        public double SilhViewDirectionK;

        [XmlElement("silhchordtolerance")]
        public double SilhChordTolerance;

        [XmlElement("storefacetags")]
        public bool StoreFaceTags;

	}
}
