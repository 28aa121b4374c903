/*
 * Holds a flat snapshot of a square-lattice view's settings in a shape XmlSerializer can write to
 * and read from one XML document whose root element is ProLEEDdata. The settings cover lattice
 * vectors, canvas offsets and sizes, stroke thicknesses, font sizes, colors, on/off switches,
 * orders and the sizes of reciprocal spots. Most members are public read/write properties and a
 * few scale-bar values are public fields; XmlSerializer handles both, and each member's short
 * XmlElement name becomes its tag. The class has no logic of its own, so any copying between these
 * members and the drawing state happens outside it. The two small classes at the end give the
 * element shape of each spot stored in the seven ellipse lists.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;


namespace ProLEED.Model
{
    /// <summary>
    /// XmlSerializer creates instances through the implicit public parameterless constructor, so
    /// adding a constructor with parameters without also keeping a parameterless one would stop
    /// files from loading. XmlRoot fixes the document element name independently of the class name,
    /// so renaming the class leaves the file format unchanged.
    /// </summary>
    [Serializable]
    [XmlRoot("ProLEEDdata")]
    public class ExportDataSquare
    {
        /// <summary>
        /// Tags, not property names, define the file format: XmlSerializer skips elements it does
        /// not recognize. If a tag is renamed, older files still load, but that member keeps its
        /// default value.
        /// </summary>
        [XmlElement("sub")]
        public Substrate SubstrateType { get; set; }

        // square lattice basis vectors for substrate and superlattice in real and reciprocal space
        [XmlElement("a1v")]
        public Vector A1sExported { get; set; }
        /// <summary>
        /// Vector is a struct with settable X and Y, so each vector is written as an element
        /// holding X and Y children; for example, (2.5, 0) becomes a2v containing X 2.5 and Y 0. An
        /// absent element leaves (0, 0).
        /// </summary>
        [XmlElement("a2v")]
        public Vector A2sExported { get; set; }
        /// <summary>
        /// The letters in these tags do not follow the property names: A1sExported and A2sExported
        /// use a1v and a2v, while A1Exported and A2Exported use s1v and s2v. When editing a file by
        /// hand, look up each tag from its property.
        /// </summary>
        [XmlElement("s1v")]
        public Vector A1Exported { get; set; }
        [XmlElement("s2v")]
        public Vector A2Exported { get; set; }

        // overlay x and y offset to the origin of the canvases
        [XmlElement("a")]
        public double OriginXOffsetSubstrateExported { get; set; }
        /// <summary>
        /// XmlSerializer writes doubles in invariant culture, for example 12.5 and never 12,5, so a
        /// file reads back the same on machines with any regional number format.
        /// </summary>
        [XmlElement("b")]
        public double OriginYOffsetSubstrateExported { get; set; }
        [XmlElement("c")]
        public double OriginXOffsetSuperlatticeExported { get; set; }
        [XmlElement("d")]
        public double OriginYOffsetSuperlatticeExported { get; set; }

        // binding variables for stroke thickness of lines in cavas
        [XmlElement("e")]
        public double OutlineUnitCellRealSubstrateThicknessExported { get; set; }
        /// <summary>
        /// Tags from a to s run in declaration order, but the sequence continues further down with
        /// t to z and then with two- and three-character tags such as a1, s2, uu1 and pp21. A new
        /// member needs a tag not used anywhere in this class, because two members with the same
        /// element name make XmlSerializer fail when it builds the type mapping.
        /// </summary>
        [XmlElement("f")]
        public double OutlineUnitCellRealSuperlatticeThicknessExported { get; set; }
        [XmlElement("g")]
        public double OutlineUnitCellReciprocalSubstrateThicknessExported { get; set; }
        [XmlElement("h")]
        public double OutlineUnitCellReciprocalSuperlatticeAThicknessExported { get; set; }
        [XmlElement("i")]
        public double OutlineUnitCellReciprocalSuperlatticeBThicknessExported { get; set; }
        [XmlElement("j")]
        public double OutlineUnitCellReciprocalSuperlatticeCThicknessExported { get; set; }
        [XmlElement("k")]
        public double OutlineUnitCellReciprocalSuperlatticeDThicknessExported { get; set; }
        [XmlElement("l")]
        public double OutlineUnitCellReciprocalSuperlatticeEThicknessExported { get; set; }
        [XmlElement("m")]
        public double OutlineUnitCellReciprocalSuperlatticeFThicknessExported { get; set; }

        [XmlElement("n")]
        public double OutlineSubstrateThicknessExported { get; set; }
        [XmlElement("o")]
        public double OutlineSuperlatticeThicknessExported { get; set; }

        [XmlElement("p")]
        public double RealCanvasWidthExported { get; set; }
        [XmlElement("q")]
        public double RealCanvasHeightExported { get; set; }

        [XmlElement("r")]
        public double ReciprocalCanvasWidthExported { get; set; }
        [XmlElement("s")]
        public double ReciprocalCanvasHeightExported { get; set; }

        // borders of reciprocal spots
        [XmlElement("D0")]
        public List<ReciprocalSubstrateEllipsesExport> ReciprocalEllipsesSubstrateExported { get; set; } = new List<ReciprocalSubstrateEllipsesExport>();
        
        /// <summary>
        /// XmlElement on a list writes each item as its own repeated sibling element with no
        /// wrapping element: three ellipses here produce three D1 elements, each holding w and h.
        /// The initializer means a file with no D1 elements loads as an empty list rather than
        /// null, so iterating after loading needs no null check.
        /// </summary>
        [XmlElement("D1")]
        public List<ReciprocalEllipsesSquareExport> ReciprocalEllipsesSquareAExported { get; set; } = new List<ReciprocalEllipsesSquareExport>();
        /// <summary>
        /// When reading, items are appended in document order, so each loaded list keeps the order
        /// in which its items were written. D1 to D6 share one item type, while D0 uses
        /// ReciprocalSubstrateEllipsesExport.
        /// </summary>
        [XmlElement("D2")]
        public List<ReciprocalEllipsesSquareExport> ReciprocalEllipsesSquareBExported { get; set; } = new List<ReciprocalEllipsesSquareExport>();
        [XmlElement("D3")]
        public List<ReciprocalEllipsesSquareExport> ReciprocalEllipsesSquareCExported { get; set; } = new List<ReciprocalEllipsesSquareExport>();
        [XmlElement("D4")]
        public List<ReciprocalEllipsesSquareExport> ReciprocalEllipsesSquareDExported { get; set; } = new List<ReciprocalEllipsesSquareExport>();
        [XmlElement("D5")]
        public List<ReciprocalEllipsesSquareExport> ReciprocalEllipsesSquareEExported { get; set; } = new List<ReciprocalEllipsesSquareExport>();
        [XmlElement("D6")]
        public List<ReciprocalEllipsesSquareExport> ReciprocalEllipsesSquareFExported { get; set; } = new List<ReciprocalEllipsesSquareExport>();


        // rectangle size of real and reciprocal space
        [XmlElement("t")]
        public double RealSubstrateWidthExported { get; set; }
        [XmlElement("u")]
        public double RealSubstrateHeightExported { get; set; }
        /// <summary>
        /// Tag uu1 is distinct from u1 further down, which belongs to ShowDomainFExported. The two
        /// differ by one letter, so hand edits must keep them apart.
        /// </summary>
        [XmlElement("uu1")]
        public double RealSubstrateAngleExported { get; set; }
        [XmlElement("v")]
        public double RealSuperlatticeWidthExported { get; set; }
        [XmlElement("w")]
        public double RealSuperlatticeHeightExported { get; set; }
        [XmlElement("ww1")]
        public double RealSuperlatticeAngleExported { get; set; }
        [XmlElement("x")]
        public double ReciprocalSubstrateWidthExported { get; set; }
        [XmlElement("y")]
        public double ReciprocalSubstrateHeightExported { get; set; }
        [XmlElement("z")]
        public double ReciprocalSuperlatticeWidthExported { get; set; }
        /// <summary>
        /// Tag a1 here is a different name from a1v on A1sExported; XmlSerializer matches names
        /// exactly, so the two never collide.
        /// </summary>
        [XmlElement("a1")]
        public double ReciprocalSuperlatticeHeightExported { get; set; }

        [XmlElement("b1")]
        public double A1sArrowThicknessExported { get; set; }
        [XmlElement("c1")]
        public double A1ArrowThicknessExported { get; set; }
        [XmlElement("d1")]
        public double B1sArrowThicknessExported { get; set; }
        
        /// <summary>
        /// The six thicknesses from e1 to j1 match, letter for letter, the A to F suffixes used by
        /// the ellipse lists, spot colors, unit-cell colors and domain switches in this class.
        /// </summary>
        [XmlElement("e1")]
        public double B1ArrowThicknessAExported { get; set; }
        [XmlElement("f1")]
        public double B1ArrowThicknessBExported { get; set; }
        [XmlElement("g1")]
        public double B1ArrowThicknessCExported { get; set; }
        [XmlElement("h1")]
        public double B1ArrowThicknessDExported { get; set; }
        [XmlElement("i1")]
        public double B1ArrowThicknessEExported { get; set; }
        [XmlElement("j1")]
        public double B1ArrowThicknessFExported { get; set; }

        [XmlElement("k1")]
        public double GridSubstrateThicknessExported { get; set; }
        [XmlElement("l1")]
        public double GridSuperlatticeThicknessExported { get; set; }

        /// <summary>
        /// Tags ll1 to ll4 sit apart from the l1 and l2 used for grid thickness and a domain arrow
        /// switch, so all six can coexist.
        /// </summary>
        [XmlElement("ll1")]
        public double ArrowRealSubstrateFontSizeExported { get; set; }
        [XmlElement("ll2")]
        public double ArrowRealSuperlatticeFontSizeExported { get; set; }
        [XmlElement("ll3")]
        public double ArrowRecSubstrateFontSizeExported { get; set; }
        [XmlElement("ll4")]
        public double ArrowRecSuperlatticeFontSizeExported { get; set; }


        // border / fill color real and reciprocal space
        [XmlElement("u2")]
        public Color RealSubstrateColorOutExported { get; set; }
        /// <summary>
        /// Color is a struct whose settable channel properties are written as child elements. A
        /// missing color element therefore loads as the default Color, with every channel zero,
        /// which is fully transparent black.
        /// </summary>
        [XmlElement("v2")]
        public Color RealSubstrateColorInExported { get; set; }
        [XmlElement("w2")]
        public Color RealSuperlatticeColorOutExported { get; set; }
        [XmlElement("x2")]
        public Color RealSuperlatticeColorInExported { get; set; }

        /// <summary>
        /// Spot colors y2 to d3 cover the six lettered sets A to F; e3 holds the substrate spot
        /// color separately.
        /// </summary>
        [XmlElement("y2")]
        public Color SpotsColorAExported { get; set; }
        [XmlElement("z2")]
        public Color SpotsColorBExported { get; set; }
        [XmlElement("a3")]
        public Color SpotsColorCExported { get; set; }
        [XmlElement("b3")]
        public Color SpotsColorDExported { get; set; }
        [XmlElement("c3")]
        public Color SpotsColorEExported { get; set; }
        [XmlElement("d3")]
        public Color SpotsColorFExported { get; set; }
        [XmlElement("e3")]
        public Color SpotsColorSubstrateExported { get; set; }

        [XmlElement("f3")]
        public Color RealSubstrateUnitCellColorExported { get; set; }
        [XmlElement("g3")]
        public Color RealSuperlatticeUnitCellColorExported { get; set; }
        [XmlElement("h3")]
        public Color ReciprocalSubstrateUnitCellColorExported { get; set; }
        [XmlElement("i3")]
        public Color ReciprocalSuperlatticeAUnitCellColorExported { get; set; }
        [XmlElement("j3")]
        public Color ReciprocalSuperlatticeBUnitCellColorExported { get; set; }
        [XmlElement("k3")]
        public Color ReciprocalSuperlatticeCUnitCellColorExported { get; set; }
        [XmlElement("l3")]
        public Color ReciprocalSuperlatticeDUnitCellColorExported { get; set; }
        [XmlElement("m3")]
        public Color ReciprocalSuperlatticeEUnitCellColorExported { get; set; }
        [XmlElement("n3")]
        public Color ReciprocalSuperlatticeFUnitCellColorExported { get; set; }

        [XmlElement("o3")]
        public Color OutlineSubstrateColorExported { get; set; }
        [XmlElement("p3")]
        public Color OutlineSuperlatticeColorExported { get; set; }
        [XmlElement("q3")]
        public Color OutlineRealSubstrateUnitCellColorExported { get; set; }
        [XmlElement("r3")]
        public Color OutlineRealSuperlatticeUnitCellColorExported { get; set; }
        [XmlElement("s3")]
        public Color OutlineReciprocalSubstrateUnitCellColorExported { get; set; }
        [XmlElement("t3")]
        public Color OutlineReciprocalSuperlatticeAUnitCellColorExported { get; set; }
        [XmlElement("u3")]
        public Color OutlineReciprocalSuperlatticeBUnitCellColorExported { get; set; }
        [XmlElement("v3")]
        public Color OutlineReciprocalSuperlatticeCUnitCellColorExported { get; set; }
        [XmlElement("w3")]
        public Color OutlineReciprocalSuperlatticeDUnitCellColorExported { get; set; }
        [XmlElement("x3")]
        public Color OutlineReciprocalSuperlatticeEUnitCellColorExported { get; set; }
        [XmlElement("y3")]
        public Color OutlineReciprocalSuperlatticeFUnitCellColorExported { get; set; }

        [XmlElement("z3")]
        public Color ArrowA1sColorExported { get; set; }
        [XmlElement("a4")]
        public Color ArrowA1ColorExported { get; set; }
        [XmlElement("b4")]
        public Color ArrowB1sColorExported { get; set; }
        [XmlElement("c4")]
        public Color ArrowB1ColorAExported { get; set; }
        [XmlElement("d4")]
        public Color ArrowB1ColorBExported { get; set; }
        [XmlElement("e4")]
        public Color ArrowB1ColorCExported { get; set; }
        [XmlElement("f4")]
        public Color ArrowB1ColorDExported { get; set; }
        [XmlElement("g4")]
        public Color ArrowB1ColorEExported { get; set; }
        [XmlElement("h4")]
        public Color ArrowB1ColorFExported { get; set; }

        /// <summary>
        /// The canvas background colors use i4 and j4, while the canvas sizes use p to s earlier; a
        /// value that loads only partly for one canvas can come from either group.
        /// </summary>
        [XmlElement("i4")]
        public Color RealCanvasColorExported { get; set; }
        [XmlElement("j4")]
        public Color ReciprocalCanvasColorExported { get; set; }
        [XmlElement("k4")]
        public Color GridSubstrateColorExported { get; set; }
        [XmlElement("l4")]
        public Color GridSuperlatticeColorExported { get; set; }

        [XmlElement("m4")]
        public Color ArrowRealSubstrateLabelColorExported { get; set; }
        [XmlElement("n4")]
        public Color ArrowRealSuperlatticeLabelColorExported { get; set; }
        [XmlElement("o4")]
        public Color ArrowRecSubstrateLabelColorExported { get; set; }
        [XmlElement("p4")]
        public Color ArrowRecSuperlatticeLabelColorExported { get; set; }

        [XmlElement("q4")]
        public Color ScaleBarLatticeColorExported { get; set; }
        /// <summary>
        /// This and the other scale-bar numbers are public fields rather than properties.
        /// XmlSerializer reads and writes public fields the same way, so they appear in the file
        /// alongside the properties. Their colors use q4 and r4, but their numbers use pp12 to
        /// pp21.
        /// </summary>
        [XmlElement("pp12")]
        public double ScaleBarLatticeWidthExported;
        [XmlElement("pp13")]
        public double ScaleBarLatticeHeightExported;
        [XmlElement("pp14")]
        public double ScaleBarLatticeFontSizeExported;
        [XmlElement("r4")]
        public Color ScaleBarDiffractionColorExported { get; set; }
        [XmlElement("pp15")]
        public double ScaleBarDiffractionWidthExported;
        [XmlElement("pp16")]
        public double ScaleBarDiffractionHeightExported;
        [XmlElement("pp17")]
        public double ScaleBarDiffractionFontSizeExported;
        /// <summary>
        /// The four scale-bar positions, pp18 to pp21, are plain doubles, like the offsets at the
        /// top. An absent element leaves 0 for that coordinate.
        /// </summary>
        [XmlElement("pp18")]
        public double ScaleBarLatticeXPosExported;
        [XmlElement("pp19")]
        public double ScaleBarLatticeYPosExported;
        [XmlElement("pp20")]
        public double ScaleBarDiffractionXPosExported;
        [XmlElement("pp21")]
        public double ScaleBarDiffractionYPosExported;

        // booleans - shows/properties: grids, unit cells, arrows with labels
        [XmlElement("m1")]
        public bool ShowSuperlatticeExported { get; set; }
        [XmlElement("n1")]
        public bool IsRatioFixedExported { get; set; }
        [XmlElement("o1")]
        public bool IsA1FixedExported { get; set; }
        /// <summary>
        /// A bool is written as true or false. When its element is absent, the member stays false,
        /// so a file without p1 loads with ShowDomainAExported false.
        /// </summary>
        [XmlElement("p1")]
        public bool ShowDomainAExported { get; set; }
        [XmlElement("q1")]
        public bool ShowDomainBExported { get; set; }
        [XmlElement("r1")]
        public bool ShowDomainCExported { get; set; }
        [XmlElement("s1")]
        public bool ShowDomainDExported { get; set; }
        [XmlElement("t1")]
        public bool ShowDomainEExported { get; set; }
        [XmlElement("u1")]
        public bool ShowDomainFExported { get; set; }
        /// <summary>
        /// Every switch in this block loads independently of the others. Nothing in this class
        /// keeps related flags consistent, such as IsCommensurateExported with
        /// ShowSuperlatticeExported, or the pp1 to pp4 flags with the separate per-space flags.
        /// </summary>
        [XmlElement("v1")]
        public bool IsCommensurateExported { get; set; }
        [XmlElement("w1")]
        public bool ShowRealSuperlatticeUnitCellExported { get; set; }
        [XmlElement("x1")]
        public bool ShowRealSubstrateUnitCellExported { get; set; }
        [XmlElement("y1")]
        public bool ShowReciprocalSubstrateUnitCellExported { get; set; }
        [XmlElement("z1")]
        public bool ShowReciprocalSuperlatticeAUnitCellExported { get; set; }
        [XmlElement("a2")]
        public bool ShowReciprocalSuperlatticeBUnitCellExported { get; set; }
        [XmlElement("b2")]
        public bool ShowReciprocalSuperlatticeCUnitCellExported { get; set; }
        [XmlElement("c2")]
        public bool ShowReciprocalSuperlatticeDUnitCellExported { get; set; }
        [XmlElement("d2")]
        public bool ShowReciprocalSuperlatticeEUnitCellExported { get; set; }
        [XmlElement("e2")]
        public bool ShowReciprocalSuperlatticeFUnitCellExported { get; set; }
        [XmlElement("f2")]
        public bool ShowRealSubstrateArrowsExported { get; set; }
        [XmlElement("g2")]
        public bool ShowRealSuperlatticeArrowsExported { get; set; }
        [XmlElement("h2")]
        public bool ShowReciprocalSubstrateArrowsExported { get; set; }
        [XmlElement("i2")]
        public bool ShowReciprocalSuperlatticeArrowsAExported { get; set; }
        [XmlElement("j2")]
        public bool ShowReciprocalSuperlatticeArrowsBExported { get; set; }
        [XmlElement("k2")]
        public bool ShowReciprocalSuperlatticeArrowsCExported { get; set; }
        [XmlElement("l2")]
        public bool ShowReciprocalSuperlatticeArrowsDExported { get; set; }
        [XmlElement("m2")]
        public bool ShowReciprocalSuperlatticeArrowsEExported { get; set; }
        [XmlElement("n2")]
        public bool ShowReciprocalSuperlatticeArrowsFExported { get; set; }

        [XmlElement("o2")]
        public bool ShowSubstrateGridExported { get; set; }
        [XmlElement("p2")]
        public bool ShowSuperlatticeGridExported { get; set; }

        /// <summary>
        /// Tags pp1 to pp11 continue the naming after p2 and share the pp prefix with the scale-bar
        /// numbers from pp12 to pp21. The next free tag in that run is pp22.
        /// </summary>
        [XmlElement("pp1")]
        public bool ShowBothSubstrateUnitCellsExported { get; set; }
        [XmlElement("pp2")]
        public bool ShowBothSuperlatticeUnitCellsExported { get; set; }
        [XmlElement("pp3")]
        public bool ShowBothSubstrateArrowsExported { get; set; }
        [XmlElement("pp4")]
        public bool ShowBothSuperlatticeArrowsExported { get; set; }
        [XmlElement("pp5")]
        public bool ShowRealSubstrateArrowsLabelExported { get; set; }
        [XmlElement("pp6")]
        public bool ShowRealSuperlatticeArrowsLabelExported { get; set; }
        [XmlElement("pp7")]
        public bool ShowRecSubstrateArrowsLabelExported { get; set; }
        [XmlElement("pp8")]
        public bool ShowRecSuperlatticeArrowsLabelExported { get; set; }
        [XmlElement("pp9")]
        public bool ShowBothScalebarsExported { get; set; }
        [XmlElement("pp10")]
        public bool ShowLatticeScaleExported { get; set; }
        [XmlElement("pp11")]
        public bool ShowDiffractionScaleExported { get; set; }



        // orders
        [XmlElement("q2")]
        public int RealSubstrateOrderExported { get; set; }
        /// <summary>
        /// These orders are ints, so an element holding text that is not a whole number, such as
        /// 2.5, or a value outside the int range makes deserialization throw rather than round or
        /// clamp.
        /// </summary>
        [XmlElement("r2")]
        public int RealSuperlatticeOrderExported { get; set; }
        [XmlElement("s2")]
        public int ReciprocalSubstrateOrderExported { get; set; }
        [XmlElement("t2")]
        public int ReciprocalSuperlatticeOrderExported { get; set; }
    }

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor for each list item, which this class
    /// has implicitly. Its w and h tags are scoped to the item element, so they do not clash with
    /// the w and h tags of the outer class, which hold RealSuperlatticeHeightExported and an
    /// outline thickness.
    /// </summary>
    public class ReciprocalEllipsesSquareExport
    {
        [XmlElement("w")]
        public double Width { get; set; }

        /// <summary>
        /// Width and height are written as independent doubles; a spot stored as w 4 and h 2 loads
        /// back as that exact pair, with nothing in this class checking for non-negative values.
        /// </summary>
        [XmlElement("h")]
        public double Height { get; set; }
    }

    /// <summary>
    /// Matches ReciprocalEllipsesSquareExport member for member, so a D0 item and a D1 item produce
    /// identical XML. Changing the tags of one class without the other makes their items differ in
    /// the file.
    /// </summary>
    public class ReciprocalSubstrateEllipsesExport
    {
        [XmlElement("w")]
        public double Width { get; set; }

        /// <summary>
        /// A D0 item missing its h element loads with Height 0, while its Width is still read from
        /// w.
        /// </summary>
        [XmlElement("h")]
        public double Height { get; set; }
    }
}
