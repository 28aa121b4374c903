/*
 * Writes WPF canvas shapes into an SVG 1.1 file through one XmlTextWriter opened by the
 * constructor. Begin must run first: it switches the thread to the invariant culture and opens the
 * svg root. The other write methods follow, then EndGrouping and End, and finally Dispose, which
 * restores the culture. Each shape method reads solid-brush colours, multiplies canvas values by
 * the shared Scale and mirrors y, so a canvas y becomes Scale × (Height − y). Reciprocal methods
 * cover spots, unit cells and arrows of domains A to F; real methods cover grids, gradient-filled
 * ellipses, unit cells and arrows of a substrate and a superlattice.
 */
using ProLEED.Model;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ProLEED.Model
{
    /// <summary>
    /// Owns its XmlTextWriter from construction until End or Dispose. Wrapping the renderer in a
    /// using block therefore closes the file and restores the thread culture even when a write
    /// method throws partway through.
    /// </summary>
    class SVGRenderer : IDisposable
    {
        /// <summary>
        /// Every write method appends at the writer's current nesting position, so each one must
        /// close exactly the elements it opens. The background methods and the two scalebar methods
        /// are the ones that leave the nesting changed when they return.
        /// </summary>
        private readonly System.Xml.XmlTextWriter m_writer;
        /// <summary>
        /// Captured when the renderer is constructed, before Begin replaces the thread culture, so
        /// Dispose can put the original back.
        /// </summary>
        private readonly CultureInfo m_culture = CultureInfo.CurrentCulture;

        /// <summary>
        /// Multiplier from canvas units to SVG user units, applied to every coordinate, radius,
        /// stroke width and font size. It holds desiredExportWidth / Width after construction, and
        /// in mm mode it holds 3.78 times that after Begin. Values scaled before Begin would
        /// therefore differ from those scaled after it.
        /// </summary>
        public double Scale { get; private set; } = 1d;
        /// <summary>
        /// Canvas width in canvas units. Scale × Width is the exported width, and the scalebar
        /// methods use Width / 2 as the horizontal centre for their labels.
        /// </summary>
        public double Width { get; private set; }
        /// <summary>
        /// Canvas height in canvas units. Every y value written is mirrored about it, and the
        /// background rectangle is Scale × Height tall.
        /// </summary>
        public double Height { get; private set; }
        /// <summary>
        /// When true, Begin puts a clip-path on the svg root that points at the clip-rectangle
        /// definition. The initial true is replaced by the constructor argument.
        /// </summary>
        public bool IsClipped { get; private set; } = true;
        /// <summary>
        /// When true, a background method opens a group that stays open after it returns, and
        /// EndGrouping closes it.
        /// </summary>
        public bool GroupObjects { get; private set; }
        /// <summary>
        /// mm writes the root size in millimetres and enlarges Scale in Begin. Any other value
        /// writes unitless numbers.
        /// </summary>
        public SVGunits Units { get; private set; }


        private System.Xml.XmlTextWriter Writer
        {
            get { return m_writer; }
        }
        /// <summary>
        /// Creates the output file immediately, so a bad path throws here and there is no renderer
        /// to dispose. Scale is the export width over the canvas width: a canvas 800 wide exported
        /// at 1600 gives 2. A Width of 0 makes Scale infinite, or NaN when the export width is also
        /// 0, and every scaled number written afterwards follows.
        /// </summary>
        public SVGRenderer(double width, double height, string filename, bool isClipped, double desiredExportWidth, SVGunits units, bool groupObjects)
        {
            // Building an XmlTextWriter on a file name opens that file for writing and replaces
            // any file already at the path.
            m_writer = new System.Xml.XmlTextWriter(filename, Encoding.UTF8);
            // Indentation only adds whitespace between elements. Attribute values and text content
            // are written unchanged.
            m_writer.Formatting = System.Xml.Formatting.Indented;
            Width = width;
            Height = height;
            IsClipped = isClipped;
            Scale = desiredExportWidth / Width;
            Units = units;
            GroupObjects = groupObjects;
        }

        /// <summary>
        /// Must be the first write. The clip-path attribute belongs on the svg root, and attributes
        /// can only be added before the root's first child. The culture switch also has to happen
        /// before the width and height are turned into text.
        /// </summary>
        public void Begin()
        {
            // In mm mode the size gets a suffix, as in 100mm. The empty suffix leaves the size
            // unitless, which SVG reads as user units.
            string units = Units == SVGunits.mm ? "mm" : string.Empty;
            // SVG numbers take a decimal point, so every number is written in the invariant
            // culture until Dispose gives the user's culture back.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // Writes the XML declaration; the DOCTYPE and the root element must follow it in this
            // order.
            Writer.WriteStartDocument();
            // Declares the SVG 1.1 DTD by its public and system identifiers. The null last
            // argument means the DOCTYPE has no internal subset.
            Writer.WriteDocType("svg", "-//W3C//DTD SVG 1.1//EN", "http://www.w3.org/Graphics/SVG/1.1/DTD/svg11.dtd", null);
            // Opens the root element in the SVG namespace. It stays open through all later methods
            // until WriteEndDocument in End closes it, unless an extra WriteEndElement has closed
            // it first.
            Writer.WriteStartElement("svg", "http://www.w3.org/2000/svg");
            Writer.WriteAttributeString("version", "1.1");
            // Joining a double to a string formats it in the current culture, which is now
            // invariant, so the decimal separator is a dot. With Width 500 and an export width of
            // 100, Scale is 0.2. This writes 100mm in mm mode and 100 otherwise.
            Writer.WriteAttributeString("width", Scale * Width + units);
            Writer.WriteAttributeString("height", Scale * Height + units);
            // The clip-path refers to the id clip-rectangle. Both SVGWriteReciprocalDefinitions
            // and SVGWriteRealDefinitions write a clipPath with that id.
            if (IsClipped)
            {
                Writer.WriteAttributeString("clip-path", "url(#clip-rectangle)");
            }
            // Scale is enlarged only after width and height have been written. The root therefore
            // keeps the requested millimetre number, while all later coordinates use 3.78 times
            // the scale. With Scale 0.2 it becomes 0.756, and canvas x 500 is written as 378. Each
            // call to Begin multiplies again, so Begin runs once per renderer.
            if(Units == SVGunits.mm)
            {
                Scale = 3.78 * Scale;
            }
        }

        /// <summary>
        /// WriteEndDocument closes every element still open, including an unclosed group. The
        /// writer is then closed, which flushes it and releases the file.
        /// </summary>
        public void End()
        {
            Writer.WriteEndDocument();
            Writer.Close();
        }

        /// <summary>
        /// Closes the file also when writing failed before End, and gives back the user's culture.
        /// </summary>
        public void Dispose()
        {
            Writer.Close();
            // CurrentCulture belongs to a thread, so this restores only the thread that calls
            // Dispose; Begin and Dispose need to run on the same thread. If Begin never ran, this
            // writes back the same culture that was captured at construction.
            CultureInfo.CurrentCulture = m_culture;
        }

        /// <summary>
        /// Writes the defs block for the reciprocal export. It holds only the clip-rectangle that
        /// Begin's clip-path names. The rectangle uses percentages, so it matches the root's width
        /// and height in both pixel and mm exports without repeating the numbers.
        /// </summary>
        public void SVGWriteReciprocalDefinitions()
        {
            m_writer.WriteStartElement("defs");
            // Create rectangluar clipping area of same size as svg.
            m_writer.WriteStartElement("clipPath");
            // Must match url(#clip-rectangle) in Begin. SVGWriteRealDefinitions writes the same id
            // for the lattice export.
            m_writer.WriteAttributeString("id", "clip-rectangle");

            m_writer.WriteStartElement("rect");
            m_writer.WriteAttributeString("x", "0");
            m_writer.WriteAttributeString("y", "0");
            m_writer.WriteAttributeString("width", "100%");
            m_writer.WriteAttributeString("height", "100%");
            m_writer.WriteEndElement(); // end rect
            m_writer.WriteEndElement(); // end clipPath
            m_writer.WriteEndElement(); // end defs
        }
        /// <summary>
        /// Writes a full-size rectangle in the canvas background colour. As the first drawn
        /// element, every later shape paints over it. With GroupObjects set, it first opens a group
        /// with id Diffraction and leaves it open, so all later elements nest inside that group
        /// until an end call closes it.
        /// </summary>
        public void SVGWriteReciprocalBackground(Canvas reciprocalCanvas)
        {
            // The background must be a SolidColorBrush. A gradient or image brush throws
            // InvalidCastException, and a null background throws NullReferenceException when Color
            // is read.
            var background = ((SolidColorBrush)reciprocalCanvas.Background).Color;
            if (GroupObjects)
            {
                m_writer.WriteStartElement("g");
                m_writer.WriteAttributeString("id", "Diffraction");
            }

            m_writer.WriteStartElement("rect");
            m_writer.WriteAttributeString("x", "0");
            m_writer.WriteAttributeString("y", "0");
            // double.ToString uses the current culture, which Begin set to invariant. Called
            // before Begin in a comma-decimal locale, the same value would be written as 1234,5.
            m_writer.WriteAttributeString("width", (Scale * Width).ToString());
            m_writer.WriteAttributeString("height", (Scale * Height).ToString());
            // SVG 1.1 rgb() carries no alpha, so the alpha goes into a separate fill-opacity. ScA
            // is that alpha as a fraction from 0 to 1; byte alpha 128 gives about 0.502.
            m_writer.WriteAttributeString("fill", $"rgb({background.R},{background.G},{background.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{background.ScA}");
            m_writer.WriteAttributeString("id", "Background");
            m_writer.WriteEndElement(); // end rect
        }
        /// <summary>
        /// Writes one group holding an ellipse for each canvas child of type ReciprocalSubstrate,
        /// in child order. With no such children, an empty Substrate group is still written.
        /// </summary>
        public void SVGWriteSubstrateSpots(Canvas reciprocalCanvas)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Substrate");
            // OfType keeps only ReciprocalSubstrate children and skips every other element on the
            // canvas.
            var reciprocalSubstrates = reciprocalCanvas.Children.OfType<ReciprocalSubstrate>();
            foreach (var ellipse in reciprocalSubstrates)
            {
                // The fill must be a SolidColorBrush. Only its R, G and B are written, because
                // spots get no fill-opacity.
                var fill_color = ((SolidColorBrush)ellipse.Fill).Color;
                // This value is the same for every spot. A mirrored y is this height minus Scale ×
                // canvas y.
                double sCanvasHeight = Scale * Height;
                m_writer.WriteStartElement("ellipse");
                m_writer.WriteAttributeString("fill", $"rgb({fill_color.R},{fill_color.G},{fill_color.B})");
                // The attached Left and Top are written as the ellipse centre as they stand, with
                // no half width or height added. With Scale 2, Height 400, Left 150 and Top 100,
                // cx is 300 and cy is −200 + 800 = 600. An unset Left or Top reads as NaN and is
                // written as NaN.
                m_writer.WriteAttributeString("cx", (Scale * Canvas.GetLeft(ellipse)).ToString());
                m_writer.WriteAttributeString("cy", (-Scale * Canvas.GetTop(ellipse) + sCanvasHeight).ToString());
                // Radii are half the element's Width and Height times Scale. A spot 10 wide and 6
                // high at Scale 2 gets rx 10 and ry 6.
                m_writer.WriteAttributeString("rx", (Scale * ellipse.Width / 2d).ToString());
                m_writer.WriteAttributeString("ry", (Scale * ellipse.Height / 2d).ToString());
                // Interpolating the tuple (I, J) gives text such as Substrate (1, -2), so each
                // spot's id carries its indices.
                m_writer.WriteAttributeString("id", $"Substrate {(ellipse.I, ellipse.J)}");
                m_writer.WriteEndElement(); // end ellipse
            }
            // Closes the Substrate group, whose only children are the spot ellipses.
            m_writer.WriteEndElement(); // end g
        }

        /// <summary>
        /// Uses the same layout as SVGWriteSubstrateSpots, but takes its spots from the canvas
        /// helper GetReciprocalEllipsesHex for Domain.F. The group id and each spot id carry the
        /// letter F.
        /// </summary>
        public void SVGWriteDomainFSpotsHex(Canvas reciprocalCanvas)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Domain F");
            // The helper decides which canvas elements belong to domain F. This method writes only
            // what the helper yields, in that order, and an empty result leaves an empty group.
            var reciprocalEllipseHexes = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.F);
            foreach (var ellipse in reciprocalEllipseHexes)
            {
                // Only R, G and B of the fill are written, with no fill-opacity, as for the
                // substrate spots.
                var fill_color = ((SolidColorBrush)ellipse.Fill).Color;
                double sCanvasHeight = Scale * Height;
                m_writer.WriteStartElement("ellipse");
                m_writer.WriteAttributeString("fill", $"rgb({fill_color.R},{fill_color.G},{fill_color.B})");
                m_writer.WriteAttributeString("cx", (Scale * Canvas.GetLeft(ellipse)).ToString());
                // Uses the same mirroring as the substrate spots: with Scale 1 and Height 500, Top
                // 120 gives cy 380.
                m_writer.WriteAttributeString("cy", (-Scale * Canvas.GetTop(ellipse) + sCanvasHeight).ToString());
                m_writer.WriteAttributeString("rx", (Scale * ellipse.Width / 2d).ToString());
                m_writer.WriteAttributeString("ry", (Scale * ellipse.Height / 2d).ToString());
                // Ids such as Domain F (2, 0) keep spots of different domains apart even when
                // their indices are equal.
                m_writer.WriteAttributeString("id", $"Domain F {(ellipse.I, ellipse.J)}");
                m_writer.WriteEndElement(); // end ellipse
            }
            // Each domain method closes its own group, so the domain groups sit side by side
            // rather than nested.
            m_writer.WriteEndElement(); // end g
        }

        /// <summary>
        /// Domain E counterpart of SVGWriteDomainFSpotsHex. Only the Domain value passed to the
        /// helper and the letter in the ids differ.
        /// </summary>
        public void SVGWriteDomainESpotsHex(Canvas reciprocalCanvas)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Domain E");
            // An empty collection from the helper still produces an empty Domain E group.
            var reciprocalEllipseHexes = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.E);
            foreach (var ellipse in reciprocalEllipseHexes)
            {
                // The fill must be a SolidColorBrush, or the cast throws and stops the export
                // partway through the document.
                var fill_color = ((SolidColorBrush)ellipse.Fill).Color;
                double sCanvasHeight = Scale * Height;
                m_writer.WriteStartElement("ellipse");
                m_writer.WriteAttributeString("fill", $"rgb({fill_color.R},{fill_color.G},{fill_color.B})");
                m_writer.WriteAttributeString("cx", (Scale * Canvas.GetLeft(ellipse)).ToString());
                // y is mirrored about the canvas height, so a spot at the canvas's top value 0
                // lands at Scale × Height, the bottom edge of the SVG.
                m_writer.WriteAttributeString("cy", (-Scale * Canvas.GetTop(ellipse) + sCanvasHeight).ToString());
                m_writer.WriteAttributeString("rx", (Scale * ellipse.Width / 2d).ToString());
                m_writer.WriteAttributeString("ry", (Scale * ellipse.Height / 2d).ToString());
                m_writer.WriteAttributeString("id", $"Domain E {(ellipse.I, ellipse.J)}");
                m_writer.WriteEndElement(); // end ellipse
            }
            m_writer.WriteEndElement(); // end g
        }
        /// <summary>
        /// Domain D counterpart of SVGWriteDomainFSpotsHex, reading the domain D set from
        /// GetReciprocalEllipsesHex.
        /// </summary>
        public void SVGWriteDomainDSpotsHex(Canvas reciprocalCanvas)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Domain D");
            // The helper's Domain argument alone picks which spots are written here.
            var reciprocalEllipseHexes = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.D);
            foreach (var ellipse in reciprocalEllipseHexes)
            {
                // As for the other spots, only the colour channels of the fill are exported.
                var fill_color = ((SolidColorBrush)ellipse.Fill).Color;
                double sCanvasHeight = Scale * Height;
                m_writer.WriteStartElement("ellipse");
                m_writer.WriteAttributeString("fill", $"rgb({fill_color.R},{fill_color.G},{fill_color.B})");
                // With Scale 0.5 and Left 300, cx is 150. x is not mirrored, only y.
                m_writer.WriteAttributeString("cx", (Scale * Canvas.GetLeft(ellipse)).ToString());
                m_writer.WriteAttributeString("cy", (-Scale * Canvas.GetTop(ellipse) + sCanvasHeight).ToString());
                m_writer.WriteAttributeString("rx", (Scale * ellipse.Width / 2d).ToString());
                // ry uses Height and rx uses Width, so an elliptical spot keeps its aspect ratio
                // at any Scale.
                m_writer.WriteAttributeString("ry", (Scale * ellipse.Height / 2d).ToString());
                m_writer.WriteAttributeString("id", $"Domain D {(ellipse.I, ellipse.J)}");
                m_writer.WriteEndElement(); // end ellipse
            }
            m_writer.WriteEndElement(); // end g
        }

        /// <summary>
        /// Domain C counterpart of SVGWriteDomainFSpotsHex. The spot geometry, colour and id rules
        /// are identical.
        /// </summary>
        public void SVGWriteDomainCSpotsHex(Canvas reciprocalCanvas)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Domain C");
            // Reads the domain C set. Its order, and so the order of elements in the file, is the
            // helper's order.
            var reciprocalEllipseHexes = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.C);
            foreach (var ellipse in reciprocalEllipseHexes)
            {
                // A spot whose fill is not a SolidColorBrush throws here.
                var fill_color = ((SolidColorBrush)ellipse.Fill).Color;
                double sCanvasHeight = Scale * Height;
                m_writer.WriteStartElement("ellipse");
                m_writer.WriteAttributeString("fill", $"rgb({fill_color.R},{fill_color.G},{fill_color.B})");
                // Left and Top are treated as the centre, as for every spot method.
                m_writer.WriteAttributeString("cx", (Scale * Canvas.GetLeft(ellipse)).ToString());
                m_writer.WriteAttributeString("cy", (-Scale * Canvas.GetTop(ellipse) + sCanvasHeight).ToString());
                m_writer.WriteAttributeString("rx", (Scale * ellipse.Width / 2d).ToString());
                m_writer.WriteAttributeString("ry", (Scale * ellipse.Height / 2d).ToString());
                // The id joins the domain letter with the spot's indices, for example Domain C (3,
                // -1).
                m_writer.WriteAttributeString("id", $"Domain C {(ellipse.I, ellipse.J)}");
                m_writer.WriteEndElement(); // end ellipse
            }
            m_writer.WriteEndElement(); // end g
        }
        /// <summary>
        /// Domain B counterpart of SVGWriteDomainFSpotsHex.
        /// </summary>
        public void SVGWriteDomainBSpotsHex(Canvas reciprocalCanvas)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Domain B");
            // Reads the domain B set through the Hex helper.
            var reciprocalEllipseHexes = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.B);
            foreach (var ellipse in reciprocalEllipseHexes)
            {
                // The fill alpha is not exported for spots; only R, G and B appear in the rgb()
                // value.
                var fill_color = ((SolidColorBrush)ellipse.Fill).Color;
                double sCanvasHeight = Scale * Height;
                m_writer.WriteStartElement("ellipse");
                m_writer.WriteAttributeString("fill", $"rgb({fill_color.R},{fill_color.G},{fill_color.B})");
                m_writer.WriteAttributeString("cx", (Scale * Canvas.GetLeft(ellipse)).ToString());
                // Mirroring example: Scale 3, Height 200, Top 50 gives cy = −150 + 600 = 450.
                m_writer.WriteAttributeString("cy", (-Scale * Canvas.GetTop(ellipse) + sCanvasHeight).ToString());
                m_writer.WriteAttributeString("rx", (Scale * ellipse.Width / 2d).ToString());
                m_writer.WriteAttributeString("ry", (Scale * ellipse.Height / 2d).ToString());
                m_writer.WriteAttributeString("id", $"Domain B {(ellipse.I, ellipse.J)}");
                m_writer.WriteEndElement(); // end ellipse
            }
            m_writer.WriteEndElement(); // end g
        }
        /// <summary>
        /// Domain A counterpart of SVGWriteDomainFSpotsHex.
        /// </summary>
        public void SVGWriteDomainASpotsHex(Canvas reciprocalCanvas)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Domain A");
            var reciprocalEllipseHexes = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.A);
            foreach (var ellipse in reciprocalEllipseHexes)
            {
                // Only the colour channels are taken from the brush.
                var fill_color = ((SolidColorBrush)ellipse.Fill).Color;
                double sCanvasHeight = Scale * Height;
                m_writer.WriteStartElement("ellipse");
                m_writer.WriteAttributeString("fill", $"rgb({fill_color.R},{fill_color.G},{fill_color.B})");
                m_writer.WriteAttributeString("cx", (Scale * Canvas.GetLeft(ellipse)).ToString());
                m_writer.WriteAttributeString("cy", (-Scale * Canvas.GetTop(ellipse) + sCanvasHeight).ToString());
                // Radii scale with Scale, so the mm mode's larger Scale enlarges radii by the same
                // 3.78 factor as the positions.
                m_writer.WriteAttributeString("rx", (Scale * ellipse.Width / 2d).ToString());
                m_writer.WriteAttributeString("ry", (Scale * ellipse.Height / 2d).ToString());
                m_writer.WriteAttributeString("id", $"Domain A {(ellipse.I, ellipse.J)}");
                m_writer.WriteEndElement(); // end ellipse
            }
            m_writer.WriteEndElement(); // end g
        }
        /// <summary>
        /// Writes domain D spots read through GetReciprocalEllipses instead of the Hex helper. The
        /// group id Domain D and spot ids such as Domain D (1, 0) are the same as those
        /// SVGWriteDomainDSpotsHex writes, so the file does not record which of the two sets it
        /// came from.
        /// </summary>
        public void SVGWriteDomainDSpots(Canvas reciprocalCanvas)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Domain D");
            // The Domain argument picks the set; an empty result leaves an empty group.
            var reciprocalEllipses = reciprocalCanvas.GetReciprocalEllipses(Domain.D);
            foreach (var ellipse in reciprocalEllipses)
            {
                // The fill must be a SolidColorBrush; its alpha is dropped.
                var fill_color = ((SolidColorBrush)ellipse.Fill).Color;
                double sCanvasHeight = Scale * Height;
                m_writer.WriteStartElement("ellipse");
                m_writer.WriteAttributeString("fill", $"rgb({fill_color.R},{fill_color.G},{fill_color.B})");
                m_writer.WriteAttributeString("cx", (Scale * Canvas.GetLeft(ellipse)).ToString());
                // cy is Scale × (Height − Top); with Scale 1, Height 400 and Top 400, the spot
                // sits at cy 0, the top of the SVG.
                m_writer.WriteAttributeString("cy", (-Scale * Canvas.GetTop(ellipse) + sCanvasHeight).ToString());
                m_writer.WriteAttributeString("rx", (Scale * ellipse.Width / 2d).ToString());
                m_writer.WriteAttributeString("ry", (Scale * ellipse.Height / 2d).ToString());
                m_writer.WriteAttributeString("id", $"Domain D {(ellipse.I, ellipse.J)}");
                m_writer.WriteEndElement(); // end ellipse
            }
            m_writer.WriteEndElement(); // end g
        }
        /// <summary>
        /// Domain C counterpart of SVGWriteDomainDSpots, using the same non-Hex helper and the same
        /// ids as the Hex variant for domain C.
        /// </summary>
        public void SVGWriteDomainCSpots(Canvas reciprocalCanvas)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Domain C");
            // Reads the domain C set from GetReciprocalEllipses.
            var reciprocalEllipses = reciprocalCanvas.GetReciprocalEllipses(Domain.C);
            foreach (var ellipse in reciprocalEllipses)
            {
                var fill_color = ((SolidColorBrush)ellipse.Fill).Color;
                double sCanvasHeight = Scale * Height;
                m_writer.WriteStartElement("ellipse");
                m_writer.WriteAttributeString("fill", $"rgb({fill_color.R},{fill_color.G},{fill_color.B})");
                // Positions are written with the invariant culture set in Begin, so fractional
                // values use a dot.
                m_writer.WriteAttributeString("cx", (Scale * Canvas.GetLeft(ellipse)).ToString());
                m_writer.WriteAttributeString("cy", (-Scale * Canvas.GetTop(ellipse) + sCanvasHeight).ToString());
                m_writer.WriteAttributeString("rx", (Scale * ellipse.Width / 2d).ToString());
                m_writer.WriteAttributeString("ry", (Scale * ellipse.Height / 2d).ToString());
                // Ids match those of SVGWriteDomainCSpotsHex for equal indices.
                m_writer.WriteAttributeString("id", $"Domain C {(ellipse.I, ellipse.J)}");
                m_writer.WriteEndElement(); // end ellipse
            }
            m_writer.WriteEndElement(); // end g
        }
        /// <summary>
        /// Domain B counterpart of SVGWriteDomainDSpots.
        /// </summary>
        public void SVGWriteDomainBSpots(Canvas reciprocalCanvas)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Domain B");
            // Reads the domain B set from GetReciprocalEllipses.
            var reciprocalEllipses = reciprocalCanvas.GetReciprocalEllipses(Domain.B);
            foreach (var ellipse in reciprocalEllipses)
            {
                var fill_color = ((SolidColorBrush)ellipse.Fill).Color;
                double sCanvasHeight = Scale * Height;
                m_writer.WriteStartElement("ellipse");
                m_writer.WriteAttributeString("fill", $"rgb({fill_color.R},{fill_color.G},{fill_color.B})");
                m_writer.WriteAttributeString("cx", (Scale * Canvas.GetLeft(ellipse)).ToString());
                m_writer.WriteAttributeString("cy", (-Scale * Canvas.GetTop(ellipse) + sCanvasHeight).ToString());
                // Half the element width times Scale: a width of 8 at Scale 1.25 gives rx 5.
                m_writer.WriteAttributeString("rx", (Scale * ellipse.Width / 2d).ToString());
                m_writer.WriteAttributeString("ry", (Scale * ellipse.Height / 2d).ToString());
                m_writer.WriteAttributeString("id", $"Domain B {(ellipse.I, ellipse.J)}");
                m_writer.WriteEndElement(); // end ellipse
            }
            m_writer.WriteEndElement(); // end g
        }
        /// <summary>
        /// Domain A counterpart of SVGWriteDomainDSpots.
        /// </summary>
        public void SVGWriteDomainASpots(Canvas reciprocalCanvas)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Domain A");
            // Reads the domain A set from GetReciprocalEllipses; the helper's order becomes the
            // file order.
            var reciprocalEllipses = reciprocalCanvas.GetReciprocalEllipses(Domain.A);
            foreach (var ellipse in reciprocalEllipses)
            {
                var fill_color = ((SolidColorBrush)ellipse.Fill).Color;
                double sCanvasHeight = Scale * Height;
                m_writer.WriteStartElement("ellipse");
                m_writer.WriteAttributeString("fill", $"rgb({fill_color.R},{fill_color.G},{fill_color.B})");
                m_writer.WriteAttributeString("cx", (Scale * Canvas.GetLeft(ellipse)).ToString());
                m_writer.WriteAttributeString("cy", (-Scale * Canvas.GetTop(ellipse) + sCanvasHeight).ToString());
                m_writer.WriteAttributeString("rx", (Scale * ellipse.Width / 2d).ToString());
                // Same radius rule as every spot: half the height times Scale.
                m_writer.WriteAttributeString("ry", (Scale * ellipse.Height / 2d).ToString());
                m_writer.WriteAttributeString("id", $"Domain A {(ellipse.I, ellipse.J)}");
                m_writer.WriteEndElement(); // end ellipse
            }
            m_writer.WriteEndElement(); // end g
        }

        /// <summary>
        /// Writes the substrate unit cell as one closed polygon made from the first four points of
        /// the WPF polygon. Each point becomes a pair x,y with x = Scale × X and y = Scale ×
        /// (Height − Y). With Scale 1.5 and Height 400, point (100, 300) is written as 150,150. A
        /// polygon with fewer than four points throws ArgumentOutOfRangeException, and points past
        /// the fourth are not written.
        /// </summary>
        public void SVGWriteReciprocalUnitCellSubstrate(Polygon reciprocalSubstrateUnitCell)
        {
            // Fill and stroke both need to be SolidColorBrush. Unlike spots, the cell keeps both
            // alphas through fill-opacity and stroke-opacity.
            var fillColorSubUnitCell = ((SolidColorBrush)reciprocalSubstrateUnitCell.Fill).Color;
            var strokeColorSubUCell = ((SolidColorBrush)reciprocalSubstrateUnitCell.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("polygon");
            m_writer.WriteAttributeString("id", "Substrate unit cell");
            // Pairs are separated by spaces, and the trailing space after the last pair is
            // allowed, because the SVG points grammar accepts whitespace around pairs.
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalSubstrateUnitCell.Points[0].X},{-Scale * reciprocalSubstrateUnitCell.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSubstrateUnitCell.Points[1].X},{-Scale * reciprocalSubstrateUnitCell.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSubstrateUnitCell.Points[2].X},{-Scale * reciprocalSubstrateUnitCell.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSubstrateUnitCell.Points[3].X},{-Scale * reciprocalSubstrateUnitCell.Points[3].Y + sCanvasHeight} ");

            m_writer.WriteAttributeString("fill", $"rgb({fillColorSubUnitCell.R},{fillColorSubUnitCell.G},{fillColorSubUnitCell.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{fillColorSubUnitCell.ScA}");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorSubUCell.R},{strokeColorSubUCell.G},{strokeColorSubUCell.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorSubUCell.ScA}");
            // Stroke width scales with the geometry, so a 2-unit outline at Scale 1.5 exports as
            // 3.
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalSubstrateUnitCell.StrokeThickness}");
            // Round joins are fixed here; the WPF polygon's own line-join setting is not read.
            m_writer.WriteAttributeString("stroke-linejoin", "round");

            m_writer.WriteEndElement(); // end polygon
        }
        /// <summary>
        /// Writes the domain F reciprocal unit cell with the same four-corner mapping and styling
        /// as SVGWriteReciprocalUnitCellDomainF's substrate counterpart,
        /// SVGWriteReciprocalUnitCellSubstrate. Only the source polygon and the id differ.
        /// </summary>
        public void SVGWriteReciprocalUnitCellDomainF(Polygon reciprocalSuperlatticeFUnitCell)
        {
            // Both brushes must be solid; a transparent fill still yields an element, with
            // fill-opacity 0.
            var fillColorSupUnitCell = ((SolidColorBrush)reciprocalSuperlatticeFUnitCell.Fill).Color;
            var strokeColorSupUCell = ((SolidColorBrush)reciprocalSuperlatticeFUnitCell.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("polygon");
            m_writer.WriteAttributeString("id", "Domain F unit cell");
            // Corner example: Scale 2 and Height 300 turn (40, 100) into 80,400.
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalSuperlatticeFUnitCell.Points[0].X},{-Scale * reciprocalSuperlatticeFUnitCell.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeFUnitCell.Points[1].X},{-Scale * reciprocalSuperlatticeFUnitCell.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeFUnitCell.Points[2].X},{-Scale * reciprocalSuperlatticeFUnitCell.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeFUnitCell.Points[3].X},{-Scale * reciprocalSuperlatticeFUnitCell.Points[3].Y + sCanvasHeight} ");

            m_writer.WriteAttributeString("fill", $"rgb({fillColorSupUnitCell.R},{fillColorSupUnitCell.G},{fillColorSupUnitCell.B})");
            // ScA is written with a dot because of Begin's culture switch.
            m_writer.WriteAttributeString("fill-opacity", $"{fillColorSupUnitCell.ScA}");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorSupUCell.R},{strokeColorSupUCell.G},{strokeColorSupUCell.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorSupUCell.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalSuperlatticeFUnitCell.StrokeThickness}");
            m_writer.WriteAttributeString("stroke-linejoin", "round");

            m_writer.WriteEndElement(); // end polygon
        }
        /// <summary>
        /// Domain E unit cell, mapped and styled exactly like the other unit cells.
        /// </summary>
        public void SVGWriteReciprocalUnitCellDomainE(Polygon reciprocalSuperlatticeEUnitCell)
        {
            // The fill and stroke colours are read once and shared by all four corners.
            var fillColorSupUnitCell = ((SolidColorBrush)reciprocalSuperlatticeEUnitCell.Fill).Color;
            var strokeColorSupUCell = ((SolidColorBrush)reciprocalSuperlatticeEUnitCell.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("polygon");
            m_writer.WriteAttributeString("id", "Domain E unit cell");
            // Only Points[0] to Points[3] are read, in that order, so the corner order of the WPF
            // polygon is kept.
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalSuperlatticeEUnitCell.Points[0].X},{-Scale * reciprocalSuperlatticeEUnitCell.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeEUnitCell.Points[1].X},{-Scale * reciprocalSuperlatticeEUnitCell.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeEUnitCell.Points[2].X},{-Scale * reciprocalSuperlatticeEUnitCell.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeEUnitCell.Points[3].X},{-Scale * reciprocalSuperlatticeEUnitCell.Points[3].Y + sCanvasHeight} ");

            m_writer.WriteAttributeString("fill", $"rgb({fillColorSupUnitCell.R},{fillColorSupUnitCell.G},{fillColorSupUnitCell.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{fillColorSupUnitCell.ScA}");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorSupUCell.R},{strokeColorSupUCell.G},{strokeColorSupUCell.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorSupUCell.ScA}");
            // Stroke thickness 1 at Scale 0.756 becomes 0.756.
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalSuperlatticeEUnitCell.StrokeThickness}");
            m_writer.WriteAttributeString("stroke-linejoin", "round");

            m_writer.WriteEndElement(); // end polygon
        }
        /// <summary>
        /// Domain D unit cell, mapped and styled like the other unit cells.
        /// </summary>
        public void SVGWriteReciprocalUnitCellDomainD(Polygon reciprocalSuperlatticeDUnitCell)
        {
            // A non-solid fill or stroke brush throws InvalidCastException before any element is
            // started, so no half-written polygon is left open.
            var fillColorSupUnitCell = ((SolidColorBrush)reciprocalSuperlatticeDUnitCell.Fill).Color;
            var strokeColorSupUCell = ((SolidColorBrush)reciprocalSuperlatticeDUnitCell.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("polygon");
            m_writer.WriteAttributeString("id", "Domain D unit cell");
            // Each y is mirrored: with Height 250 and Scale 1, Y 250 becomes 0.
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalSuperlatticeDUnitCell.Points[0].X},{-Scale * reciprocalSuperlatticeDUnitCell.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeDUnitCell.Points[1].X},{-Scale * reciprocalSuperlatticeDUnitCell.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeDUnitCell.Points[2].X},{-Scale * reciprocalSuperlatticeDUnitCell.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeDUnitCell.Points[3].X},{-Scale * reciprocalSuperlatticeDUnitCell.Points[3].Y + sCanvasHeight} ");

            m_writer.WriteAttributeString("fill", $"rgb({fillColorSupUnitCell.R},{fillColorSupUnitCell.G},{fillColorSupUnitCell.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{fillColorSupUnitCell.ScA}");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorSupUCell.R},{strokeColorSupUCell.G},{strokeColorSupUCell.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorSupUCell.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalSuperlatticeDUnitCell.StrokeThickness}");
            m_writer.WriteAttributeString("stroke-linejoin", "round");

            m_writer.WriteEndElement(); // end polygon
        }
        /// <summary>
        /// Domain C unit cell, mapped and styled like the other unit cells.
        /// </summary>
        public void SVGWriteReciprocalUnitCellDomainC(Polygon reciprocalSuperlatticeCUnitCell)
        {
            var fillColorSupUnitCell = ((SolidColorBrush)reciprocalSuperlatticeCUnitCell.Fill).Color;
            var strokeColorSupUCell = ((SolidColorBrush)reciprocalSuperlatticeCUnitCell.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("polygon");
            m_writer.WriteAttributeString("id", "Domain C unit cell");
            // A polygon with more than four points loses the extra ones; one with fewer throws.
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalSuperlatticeCUnitCell.Points[0].X},{-Scale * reciprocalSuperlatticeCUnitCell.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeCUnitCell.Points[1].X},{-Scale * reciprocalSuperlatticeCUnitCell.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeCUnitCell.Points[2].X},{-Scale * reciprocalSuperlatticeCUnitCell.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeCUnitCell.Points[3].X},{-Scale * reciprocalSuperlatticeCUnitCell.Points[3].Y + sCanvasHeight} ");

            m_writer.WriteAttributeString("fill", $"rgb({fillColorSupUnitCell.R},{fillColorSupUnitCell.G},{fillColorSupUnitCell.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{fillColorSupUnitCell.ScA}");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorSupUCell.R},{strokeColorSupUCell.G},{strokeColorSupUCell.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorSupUCell.ScA}");
            // Stroke width follows Scale, including the mm enlargement made in Begin.
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalSuperlatticeCUnitCell.StrokeThickness}");
            m_writer.WriteAttributeString("stroke-linejoin", "round");

            m_writer.WriteEndElement(); // end polygon
        }
        /// <summary>
        /// Domain B unit cell, mapped and styled like the other unit cells.
        /// </summary>
        public void SVGWriteReciprocalUnitCellDomainB(Polygon reciprocalSuperlatticeBUnitCell)
        {
            var fillColorSupUnitCell = ((SolidColorBrush)reciprocalSuperlatticeBUnitCell.Fill).Color;
            var strokeColorSupUCell = ((SolidColorBrush)reciprocalSuperlatticeBUnitCell.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("polygon");
            m_writer.WriteAttributeString("id", "Domain B unit cell");
            // Corner example: Scale 0.5, Height 600, (200, 100) becomes 100,250.
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalSuperlatticeBUnitCell.Points[0].X},{-Scale * reciprocalSuperlatticeBUnitCell.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeBUnitCell.Points[1].X},{-Scale * reciprocalSuperlatticeBUnitCell.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeBUnitCell.Points[2].X},{-Scale * reciprocalSuperlatticeBUnitCell.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeBUnitCell.Points[3].X},{-Scale * reciprocalSuperlatticeBUnitCell.Points[3].Y + sCanvasHeight} ");

            m_writer.WriteAttributeString("fill", $"rgb({fillColorSupUnitCell.R},{fillColorSupUnitCell.G},{fillColorSupUnitCell.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{fillColorSupUnitCell.ScA}");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorSupUCell.R},{strokeColorSupUCell.G},{strokeColorSupUCell.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorSupUCell.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalSuperlatticeBUnitCell.StrokeThickness}");
            m_writer.WriteAttributeString("stroke-linejoin", "round");

            m_writer.WriteEndElement(); // end polygon
        }
        /// <summary>
        /// Domain A unit cell, mapped and styled like the other unit cells.
        /// </summary>
        public void SVGWriteReciprocalUnitCellDomainA(Polygon reciprocalSuperlatticeAUnitCell)
        {
            var fillColorSupUnitCell = ((SolidColorBrush)reciprocalSuperlatticeAUnitCell.Fill).Color;
            var strokeColorSupUCell = ((SolidColorBrush)reciprocalSuperlatticeAUnitCell.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("polygon");
            m_writer.WriteAttributeString("id", "Domain A unit cell");
            // Points are written in the invariant culture, so pairs such as 12.5,30 keep a dot
            // inside each number and a comma between x and y.
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalSuperlatticeAUnitCell.Points[0].X},{-Scale * reciprocalSuperlatticeAUnitCell.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeAUnitCell.Points[1].X},{-Scale * reciprocalSuperlatticeAUnitCell.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeAUnitCell.Points[2].X},{-Scale * reciprocalSuperlatticeAUnitCell.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalSuperlatticeAUnitCell.Points[3].X},{-Scale * reciprocalSuperlatticeAUnitCell.Points[3].Y + sCanvasHeight} ");

            m_writer.WriteAttributeString("fill", $"rgb({fillColorSupUnitCell.R},{fillColorSupUnitCell.G},{fillColorSupUnitCell.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{fillColorSupUnitCell.ScA}");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorSupUCell.R},{strokeColorSupUCell.G},{strokeColorSupUCell.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorSupUCell.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalSuperlatticeAUnitCell.StrokeThickness}");
            m_writer.WriteAttributeString("stroke-linejoin", "round");

            m_writer.WriteEndElement(); // end polygon
        }

        /// <summary>
        /// Writes both substrate arrows as open polylines inside one group. Each arrow must have at
        /// least five points, and exactly the first five are written, mapped like unit-cell
        /// corners. The first arrow's stroke colour is used for both arrows, while each keeps its
        /// own stroke thickness.
        /// </summary>
        public void SVGWriteReciprocalArrowSubstrate(Polyline reciprocalB1sArrow, Polyline reciprocalB2sArrow)
        {
            // Only the first arrow's Stroke is read, so a different colour on the second arrow
            // does not appear in the file.
            var strokeColorArrows = ((SolidColorBrush)reciprocalB1sArrow.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Substrate arrows");
            // Arrow 1, a1*
            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Substrate a1* arrow");
            // With Scale 2 and Height 300, a point (50, 250) becomes 100,100; fewer than five
            // points throws ArgumentOutOfRangeException.
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalB1sArrow.Points[0].X},{-Scale * reciprocalB1sArrow.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1sArrow.Points[1].X},{-Scale * reciprocalB1sArrow.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1sArrow.Points[2].X},{-Scale * reciprocalB1sArrow.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1sArrow.Points[3].X},{-Scale * reciprocalB1sArrow.Points[3].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1sArrow.Points[4].X},{-Scale * reciprocalB1sArrow.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalB1sArrow.StrokeThickness}");
            // SVG fills polylines by default, so fill none keeps the area between the arrow's
            // lines empty.
            m_writer.WriteAttributeString("fill", "none");
            // Round caps and joins are fixed here rather than read from the WPF polyline.
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            // Arrow 2, a2*

            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Substrate a2* arrow");
            // The second arrow uses the same five-point mapping but its own points and thickness.
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalB2sArrow.Points[0].X},{-Scale * reciprocalB2sArrow.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2sArrow.Points[1].X},{-Scale * reciprocalB2sArrow.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2sArrow.Points[2].X},{-Scale * reciprocalB2sArrow.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2sArrow.Points[3].X},{-Scale * reciprocalB2sArrow.Points[3].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2sArrow.Points[4].X},{-Scale * reciprocalB2sArrow.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalB2sArrow.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline


            m_writer.WriteEndElement(); // end g
        }

        /// <summary>
        /// Writes the two domain F superlattice arrows in one group, with the same five-point
        /// mapping, shared colour and round styling as the substrate arrows.
        /// </summary>
        public void SVGWriteReciprocalArrowDomainF(Polyline reciprocalB1ArrowF, Polyline reciprocalB2ArrowF)
        {
            // The colour comes from the first arrow alone and is applied to both polylines.
            var strokeColorArrows = ((SolidColorBrush)reciprocalB1ArrowF.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Superlattice F arrows");
            // Arrow 1, s1*
            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Superlattice F s1* arrow");
            // Point example: Scale 1, Height 400, (120, 380) becomes 120,20.
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalB1ArrowF.Points[0].X},{-Scale * reciprocalB1ArrowF.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowF.Points[1].X},{-Scale * reciprocalB1ArrowF.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowF.Points[2].X},{-Scale * reciprocalB1ArrowF.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowF.Points[3].X},{-Scale * reciprocalB1ArrowF.Points[3].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowF.Points[4].X},{-Scale * reciprocalB1ArrowF.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            // Each arrow's own StrokeThickness is scaled separately.
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalB1ArrowF.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            // Arrow 2, s2*

            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Superlattice F s2* arrow");
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalB2ArrowF.Points[0].X},{-Scale * reciprocalB2ArrowF.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowF.Points[1].X},{-Scale * reciprocalB2ArrowF.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowF.Points[2].X},{-Scale * reciprocalB2ArrowF.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowF.Points[3].X},{-Scale * reciprocalB2ArrowF.Points[3].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowF.Points[4].X},{-Scale * reciprocalB2ArrowF.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalB2ArrowF.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            m_writer.WriteEndElement(); // end g
        }

        /// <summary>
        /// Domain E superlattice arrows, written like the domain F pair.
        /// </summary>
        public void SVGWriteReciprocalArrowDomainE(Polyline reciprocalB1ArrowE, Polyline reciprocalB2ArrowE)
        {
            // Colour is taken from the first arrow and reused for the second.
            var strokeColorArrows = ((SolidColorBrush)reciprocalB1ArrowE.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Superlattice E arrows");
            // Arrow 1, s1*
            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Superlattice E s1* arrow");
            // A polyline with fewer than five points throws before this attribute is written,
            // leaving the group and polyline open in the writer.
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalB1ArrowE.Points[0].X},{-Scale * reciprocalB1ArrowE.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowE.Points[1].X},{-Scale * reciprocalB1ArrowE.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowE.Points[2].X},{-Scale * reciprocalB1ArrowE.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowE.Points[3].X},{-Scale * reciprocalB1ArrowE.Points[3].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowE.Points[4].X},{-Scale * reciprocalB1ArrowE.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalB1ArrowE.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            // Arrow 2, s2*

            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Superlattice E s2* arrow");
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalB2ArrowE.Points[0].X},{-Scale * reciprocalB2ArrowE.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowE.Points[1].X},{-Scale * reciprocalB2ArrowE.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowE.Points[2].X},{-Scale * reciprocalB2ArrowE.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowE.Points[3].X},{-Scale * reciprocalB2ArrowE.Points[3].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowE.Points[4].X},{-Scale * reciprocalB2ArrowE.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalB2ArrowE.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            m_writer.WriteEndElement(); // end g
        }
        /// <summary>
        /// Domain D superlattice arrows, written like the domain F pair.
        /// </summary>
        public void SVGWriteReciprocalArrowDomainD(Polyline reciprocalB1ArrowD, Polyline reciprocalB2ArrowD)
        {
            var strokeColorArrows = ((SolidColorBrush)reciprocalB1ArrowD.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Superlattice D arrows");
            // Arrow 1, s1*
            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Superlattice D s1* arrow");
            // Coordinates use the shared mirror: Scale × X and Scale × (Height − Y).
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalB1ArrowD.Points[0].X},{-Scale * reciprocalB1ArrowD.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowD.Points[1].X},{-Scale * reciprocalB1ArrowD.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowD.Points[2].X},{-Scale * reciprocalB1ArrowD.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowD.Points[3].X},{-Scale * reciprocalB1ArrowD.Points[3].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowD.Points[4].X},{-Scale * reciprocalB1ArrowD.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalB1ArrowD.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            // Arrow 2, s2*

            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Superlattice D s2* arrow");
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalB2ArrowD.Points[0].X},{-Scale * reciprocalB2ArrowD.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowD.Points[1].X},{-Scale * reciprocalB2ArrowD.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowD.Points[2].X},{-Scale * reciprocalB2ArrowD.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowD.Points[3].X},{-Scale * reciprocalB2ArrowD.Points[3].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowD.Points[4].X},{-Scale * reciprocalB2ArrowD.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalB2ArrowD.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            m_writer.WriteEndElement(); // end g
        }
        /// <summary>
        /// Domain C superlattice arrows, written like the domain F pair.
        /// </summary>
        public void SVGWriteReciprocalArrowDomainC(Polyline reciprocalB1ArrowC, Polyline reciprocalB2ArrowC)
        {
            var strokeColorArrows = ((SolidColorBrush)reciprocalB1ArrowC.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Superlattice C arrows");
            // Arrow 1, s1*
            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Superlattice C s1* arrow");
            // Five pairs are written; any sixth point and beyond is not exported.
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalB1ArrowC.Points[0].X},{-Scale * reciprocalB1ArrowC.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowC.Points[1].X},{-Scale * reciprocalB1ArrowC.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowC.Points[2].X},{-Scale * reciprocalB1ArrowC.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowC.Points[3].X},{-Scale * reciprocalB1ArrowC.Points[3].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowC.Points[4].X},{-Scale * reciprocalB1ArrowC.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalB1ArrowC.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            // Arrow 2, s2*

            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Superlattice C s2* arrow");
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalB2ArrowC.Points[0].X},{-Scale * reciprocalB2ArrowC.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowC.Points[1].X},{-Scale * reciprocalB2ArrowC.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowC.Points[2].X},{-Scale * reciprocalB2ArrowC.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowC.Points[3].X},{-Scale * reciprocalB2ArrowC.Points[3].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowC.Points[4].X},{-Scale * reciprocalB2ArrowC.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalB2ArrowC.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            m_writer.WriteEndElement(); // end g
        }
        /// <summary>
        /// Domain B superlattice arrows, written like the domain F pair.
        /// </summary>
        public void SVGWriteReciprocalArrowDomainB(Polyline reciprocalB1ArrowB, Polyline reciprocalB2ArrowB)
        {
            var strokeColorArrows = ((SolidColorBrush)reciprocalB1ArrowB.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Superlattice B arrows");
            // Arrow 1, s1*
            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Superlattice B s1* arrow");
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalB1ArrowB.Points[0].X},{-Scale * reciprocalB1ArrowB.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowB.Points[1].X},{-Scale * reciprocalB1ArrowB.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowB.Points[2].X},{-Scale * reciprocalB1ArrowB.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowB.Points[3].X},{-Scale * reciprocalB1ArrowB.Points[3].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowB.Points[4].X},{-Scale * reciprocalB1ArrowB.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            // Thickness 1.5 at Scale 2 is written as 3.
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalB1ArrowB.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            // Arrow 2, s2*

            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Superlattice B s2* arrow");
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalB2ArrowB.Points[0].X},{-Scale * reciprocalB2ArrowB.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowB.Points[1].X},{-Scale * reciprocalB2ArrowB.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowB.Points[2].X},{-Scale * reciprocalB2ArrowB.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowB.Points[3].X},{-Scale * reciprocalB2ArrowB.Points[3].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowB.Points[4].X},{-Scale * reciprocalB2ArrowB.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalB2ArrowB.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            m_writer.WriteEndElement(); // end g
        }
        /// <summary>
        /// Domain A superlattice arrows, written like the domain F pair.
        /// </summary>
        public void SVGWriteReciprocalArrowDomainA(Polyline reciprocalB1ArrowA, Polyline reciprocalB2ArrowA)
        {
            var strokeColorArrows = ((SolidColorBrush)reciprocalB1ArrowA.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Superlattice A arrows");
            // Arrow 1, s1*
            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Superlattice A s1* arrow");
            // Points past the fifth are not written, so an arrow head drawn with more points would
            // be cut short in the export.
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalB1ArrowA.Points[0].X},{-Scale * reciprocalB1ArrowA.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowA.Points[1].X},{-Scale * reciprocalB1ArrowA.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowA.Points[2].X},{-Scale * reciprocalB1ArrowA.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowA.Points[3].X},{-Scale * reciprocalB1ArrowA.Points[3].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB1ArrowA.Points[4].X},{-Scale * reciprocalB1ArrowA.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalB1ArrowA.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            // Arrow 2, s2*

            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Superlattice A s2* arrow");
            m_writer.WriteAttributeString("points", $"{Scale * reciprocalB2ArrowA.Points[0].X},{-Scale * reciprocalB2ArrowA.Points[0].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowA.Points[1].X},{-Scale * reciprocalB2ArrowA.Points[1].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowA.Points[2].X},{-Scale * reciprocalB2ArrowA.Points[2].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowA.Points[3].X},{-Scale * reciprocalB2ArrowA.Points[3].Y + sCanvasHeight} " +
                $"{Scale * reciprocalB2ArrowA.Points[4].X},{-Scale * reciprocalB2ArrowA.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * reciprocalB2ArrowA.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            m_writer.WriteEndElement(); // end g
        }

        /// <summary>
        /// Writes the a1* and a2* labels as text elements with fixed text. The Label controls
        /// supply only the positions and ActualHeight, while the colour and font size come from the
        /// arguments.
        /// </summary>
        public void SVGWriteRecArrowSubstrateLabels(Label a1ArrowRecLabel, Label a2ArrowRecLabel, Color arrowRecSubstrateLabelColor, double arrowRecSubstrateFontSize)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Substrate arrow labels");
            m_writer.WriteStartElement("text");
            m_writer.WriteAttributeString("id", "a1* label");
            // Font size is multiplied by Scale, so text keeps its size relative to the shapes.
            m_writer.WriteAttributeString("font-size", (Scale * arrowRecSubstrateFontSize).ToString());
            // x is Scale × Left, the label's left edge on the canvas.
            m_writer.WriteAttributeString("x", (Scale * Canvas.GetLeft(a1ArrowRecLabel)).ToString());
            // y is Scale × (Height − Top + a2 height), and both labels add the ActualHeight of the
            // second label. With Scale 1, Height 400, Top 100 and ActualHeight 20, y is 320.
            // ActualHeight is 0 until WPF has laid the label out.
            m_writer.WriteAttributeString("y", (-Scale * (Canvas.GetTop(a1ArrowRecLabel) - Height - a2ArrowRecLabel.ActualHeight)).ToString());
            m_writer.WriteAttributeString("fill", $"rgb({arrowRecSubstrateLabelColor.R},{arrowRecSubstrateLabelColor.G},{arrowRecSubstrateLabelColor.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{arrowRecSubstrateLabelColor.ScA}");
            // WriteValue escapes the text. The subscript digit is an ordinary Unicode character,
            // stored as UTF-8.
            m_writer.WriteValue("a₁*");
            m_writer.WriteEndElement(); // end text

            m_writer.WriteStartElement("text");
            m_writer.WriteAttributeString("id", "a2* label");
            m_writer.WriteAttributeString("font-size", (Scale * arrowRecSubstrateFontSize).ToString());
            m_writer.WriteAttributeString("x", (Scale * Canvas.GetLeft(a2ArrowRecLabel)).ToString());
            m_writer.WriteAttributeString("y", (-Scale * (Canvas.GetTop(a2ArrowRecLabel) - Height - a2ArrowRecLabel.ActualHeight)).ToString());
            m_writer.WriteAttributeString("fill", $"rgb({arrowRecSubstrateLabelColor.R},{arrowRecSubstrateLabelColor.G},{arrowRecSubstrateLabelColor.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{arrowRecSubstrateLabelColor.ScA}");
            m_writer.WriteValue("a₂*");
            m_writer.WriteEndElement(); // end text
            m_writer.WriteEndElement(); // end g
        }
        /// <summary>
        /// Writes the s1* and s2* labels using the same placement and styling rules as
        /// SVGWriteRecArrowSubstrateLabels.
        /// </summary>
        public void SVGWriteRecArrowSuperlatticeLabels(Label s1ArrowRecLabel, Label s2ArrowRecLabel, Color arrowRecSuperlatticeLabelColor, double arrowRecSuperlatticeFontSize)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Superlattice arrow labels");
            m_writer.WriteStartElement("text");
            m_writer.WriteAttributeString("id", "s1* label");
            m_writer.WriteAttributeString("font-size", (Scale * arrowRecSuperlatticeFontSize).ToString());
            m_writer.WriteAttributeString("x", (Scale * Canvas.GetLeft(s1ArrowRecLabel)).ToString());
            // The second label's ActualHeight is added for both labels: with Scale 2, Height 300,
            // Top 50 and height 15, y is 530.
            m_writer.WriteAttributeString("y", (-Scale * (Canvas.GetTop(s1ArrowRecLabel) - Height - s2ArrowRecLabel.ActualHeight)).ToString());
            m_writer.WriteAttributeString("fill", $"rgb({arrowRecSuperlatticeLabelColor.R},{arrowRecSuperlatticeLabelColor.G},{arrowRecSuperlatticeLabelColor.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{arrowRecSuperlatticeLabelColor.ScA}");
            m_writer.WriteValue("s₁*");
            m_writer.WriteEndElement(); // end text

            m_writer.WriteStartElement("text");
            m_writer.WriteAttributeString("id", "s2* label");
            m_writer.WriteAttributeString("font-size", (Scale * arrowRecSuperlatticeFontSize).ToString());
            m_writer.WriteAttributeString("x", (Scale * Canvas.GetLeft(s2ArrowRecLabel)).ToString());
            m_writer.WriteAttributeString("y", (-Scale * (Canvas.GetTop(s2ArrowRecLabel) - Height - s2ArrowRecLabel.ActualHeight)).ToString());
            m_writer.WriteAttributeString("fill", $"rgb({arrowRecSuperlatticeLabelColor.R},{arrowRecSuperlatticeLabelColor.G},{arrowRecSuperlatticeLabelColor.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{arrowRecSuperlatticeLabelColor.ScA}");
            m_writer.WriteValue("s₂*");
            m_writer.WriteEndElement(); // end text
            m_writer.WriteEndElement(); // end g
        }

        /// <summary>
        /// Writes the diffraction scalebar as a text label and a line inside one group. The label
        /// is placed relative to the canvas centre, while the line uses absolute canvas
        /// coordinates. The colour argument styles both the text and the line.
        /// </summary>
        public void SVGWriteDiffractionScalebar(Label diffractionScaleBarLabel, Line diffractionScaleBar, double scaleBarDiffractionWidth, double scaleBarDiffractionHeight, double scaleBarDiffractionFontSize,
            double scaleBarDiffractionXPos, double scaleBarDiffractionYPos, Color scaleBarDiffractionColor)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Diffraction scalebar");
            // Label
            m_writer.WriteStartElement("text");
            m_writer.WriteAttributeString("id", "Label");
            // Font size scales with Scale, like every other text element.
            m_writer.WriteAttributeString("font-size", (Scale * scaleBarDiffractionFontSize).ToString());
            // Label x is measured from the canvas centre, and subtracting half the label width
            // centres the text on XPos. With Scale 1, Width 800, XPos 100 and ActualWidth 60, x is
            // 470.
            m_writer.WriteAttributeString("x", (Scale * (scaleBarDiffractionXPos + Width / 2d - diffractionScaleBarLabel.ActualWidth / 2d)).ToString());
            // Label y also counts from the centre, upward: Scale × (Height / 2 − YPos + label
            // height). With Scale 1, Height 600, YPos 50 and ActualHeight 20, y is 270.
            m_writer.WriteAttributeString("y", (-Scale * scaleBarDiffractionYPos + Scale * Height / 2d + Scale * diffractionScaleBarLabel.ActualHeight).ToString());
            m_writer.WriteAttributeString("fill", $"rgb({scaleBarDiffractionColor.R},{scaleBarDiffractionColor.G},{scaleBarDiffractionColor.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{scaleBarDiffractionColor.ScA}");
            // Content is turned into text with ToString, so a null Content throws
            // NullReferenceException.
            m_writer.WriteValue(diffractionScaleBarLabel.Content.ToString());
            m_writer.WriteEndElement(); // end text
            // Scalebar
            m_writer.WriteStartElement("line");
            m_writer.WriteAttributeString("id", "Line");
            // The endpoints are used as given and mirrored like every other shape: with Scale 1
            // and Height 600, Y1 550 becomes 50.
            m_writer.WriteAttributeString("x1", (Scale * diffractionScaleBar.X1).ToString());
            m_writer.WriteAttributeString("y1", (-Scale * diffractionScaleBar.Y1 + Scale * Height).ToString());
            m_writer.WriteAttributeString("x2", (Scale * diffractionScaleBar.X2).ToString());
            m_writer.WriteAttributeString("y2", (-Scale * diffractionScaleBar.Y2 + Scale * Height).ToString());
            m_writer.WriteAttributeString("stroke", $"rgb({scaleBarDiffractionColor.R},{scaleBarDiffractionColor.G},{scaleBarDiffractionColor.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{scaleBarDiffractionColor.ScA}");
            // The bar's thickness comes from the height argument times Scale; 4 at Scale 1.5 is
            // written as 6.
            m_writer.WriteAttributeString("stroke-width", $"{Scale * scaleBarDiffractionHeight}");
            m_writer.WriteEndElement(); // end line
            m_writer.WriteEndElement(); // end g
            // This third end call closes the element that was open before the scalebar group. That
            // is the Diffraction group when GroupObjects opened one, and otherwise the svg root
            // itself. A later EndGrouping then closes one level further out.
            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the lattice defs block: two radial gradients, gradSub and gradSup, used as
        /// ellipse fills, plus the same clip-rectangle as the reciprocal definitions. Each gradient
        /// runs from an inner colour at its focus to an outer colour at its edge. No gradientUnits
        /// is set, so the gradient is sized to each filled ellipse's bounding box.
        /// </summary>
        public void SVGWriteRealDefinitions(Color realSubstrateColorIn, Color realSubstrateColorOut, double originXOffsetSubstrate, double originYOffsetSubstrate,
            Color realSuperlatticeColorIn, Color realSuperlatticeColorOut, double OriginXOffsetSuperlattice, double OriginYOffsetSuperlattice)
        {
            m_writer.WriteStartElement("defs");
            // Radiant gradiant
            m_writer.WriteStartElement("radialGradient");
            m_writer.WriteAttributeString("id", "gradSub");
            // cx, cy and r at 50% put the gradient's circle exactly around the ellipse's bounding
            // box.
            m_writer.WriteAttributeString("cx", "50%");
            m_writer.WriteAttributeString("cy", "50%");
            m_writer.WriteAttributeString("r", "50%");
            // Offsets are fractions of the bounding box, turned into percentages; fy subtracts
            // from 100 to flip y like the shapes. Offsets 0.3 and 0.2 put the focus at 30% and
            // 80%.
            m_writer.WriteAttributeString("fx", $"{100 * originXOffsetSubstrate}%");
            m_writer.WriteAttributeString("fy", $"{100 - (100 * originYOffsetSubstrate)}%");

            m_writer.WriteStartElement("stop");
            m_writer.WriteAttributeString("offset", "0%");
            // Stop colour and opacity share one style string. stop-opacity is ScA, the alpha as a
            // fraction from 0 to 1.
            m_writer.WriteAttributeString("style", $"stop-color:rgb({realSubstrateColorIn.R},{realSubstrateColorIn.G},{realSubstrateColorIn.B});stop-opacity:" +
                $"{realSubstrateColorIn.ScA}");
            m_writer.WriteEndElement();

            m_writer.WriteStartElement("stop");
            m_writer.WriteAttributeString("offset", "100%");
            // The 100% stop gives the colour at the gradient's outer circle, which SVG keeps
            // beyond it.
            m_writer.WriteAttributeString("style", $"stop-color:rgb({realSubstrateColorOut.R},{realSubstrateColorOut.G},{realSubstrateColorOut.B});" +
                $"stop-opacity:{realSubstrateColorOut.ScA}");
            m_writer.WriteEndElement(); // end stop
            m_writer.WriteEndElement(); // end radialGradient

            m_writer.WriteStartElement("radialGradient");
            m_writer.WriteAttributeString("id", "gradSup");
            m_writer.WriteAttributeString("cx", "50%");
            m_writer.WriteAttributeString("cy", "50%");
            m_writer.WriteAttributeString("r", "50%");
            // The superlattice gradient takes its focus from its own pair of offsets, so the two
            // gradients can differ in focus as well as colour.
            m_writer.WriteAttributeString("fx", $"{100 * OriginXOffsetSuperlattice}%");
            m_writer.WriteAttributeString("fy", $"{100 - (100 * OriginYOffsetSuperlattice)}%");

            m_writer.WriteStartElement("stop");
            m_writer.WriteAttributeString("offset", "0%");
            // Inner and outer colours of the superlattice come from their own arguments,
            // independent of the substrate pair.
            m_writer.WriteAttributeString("style", $"stop-color:rgb({realSuperlatticeColorIn.R},{realSuperlatticeColorIn.G},{realSuperlatticeColorIn.B});stop-opacity:" +
                $"{realSuperlatticeColorIn.ScA}");
            m_writer.WriteEndElement();

            m_writer.WriteStartElement("stop");
            m_writer.WriteAttributeString("offset", "100%");
            m_writer.WriteAttributeString("style", $"stop-color:rgb({realSuperlatticeColorOut.R},{realSuperlatticeColorOut.G},{realSuperlatticeColorOut.B});" +
                $"stop-opacity:{realSuperlatticeColorOut.ScA}");
            m_writer.WriteEndElement(); // end stop
            m_writer.WriteEndElement(); // end radialGradient

            // Create rectangluar clipping area of same size as svg.
            m_writer.WriteStartElement("clipPath");
            // Same id as in SVGWriteReciprocalDefinitions, and matched by Begin's clip-path.
            m_writer.WriteAttributeString("id", "clip-rectangle");

            m_writer.WriteStartElement("rect");
            m_writer.WriteAttributeString("x", "0");
            m_writer.WriteAttributeString("y", "0");
            m_writer.WriteAttributeString("width", "100%");
            m_writer.WriteAttributeString("height", "100%");
            m_writer.WriteEndElement(); // end rect
            m_writer.WriteEndElement(); // end clipPath

            m_writer.WriteEndElement(); // end defs
        }

        /// <summary>
        /// Lattice counterpart of SVGWriteReciprocalBackground. With GroupObjects set, it opens a
        /// group with id Lattice and leaves it open for EndGrouping to close.
        /// </summary>
        public void SVGWriteRealBackground(Canvas realCanvas)
        {
            // The canvas background must be a SolidColorBrush, or this cast throws.
            var background = ((SolidColorBrush)realCanvas.Background).Color;
            if (GroupObjects)
            {
                m_writer.WriteStartElement("g");
                m_writer.WriteAttributeString("id", "Lattice");
            }

            m_writer.WriteStartElement("rect");
            m_writer.WriteAttributeString("x", "0");
            m_writer.WriteAttributeString("y", "0");
            // Interpolated numbers are formatted in the current culture, invariant since Begin,
            // just like ToString elsewhere.
            m_writer.WriteAttributeString("width", $"{Scale * Width}");
            m_writer.WriteAttributeString("height", $"{Scale * Height}");
            m_writer.WriteAttributeString("fill", $"rgb({background.R},{background.G},{background.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{background.ScA}");
            m_writer.WriteAttributeString("id", "Background");
            m_writer.WriteEndElement(); // end rect
        }

        /// <summary>
        /// Writes every Line on the canvas whose Tag text is Substrate grid, numbering them 0, 1, 2
        /// and so on, in child order, in their ids. Every Line child, grid or not, needs a non-null
        /// Tag, because the filter calls ToString on each one; a Line without a Tag throws
        /// NullReferenceException.
        /// </summary>
        public void SVGWriteRealGridSubstrate(Canvas realCanvas)
        {
            int lineNum = 0;
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Substrate grid");
            // ToList copies the Line children first; Where then filters that copy lazily while the
            // loop runs.
            var substrateGridLines = realCanvas.Children.OfType<Line>().ToList().Where(l => l.Tag.ToString() == "Substrate grid");
            foreach (Line gridLine in substrateGridLines)
            {
                // Grid lines keep their stroke alpha through stroke-opacity.
                var strokeColor = ((SolidColorBrush)gridLine.Stroke).Color;
                double sCanvasHeight = Scale * Height;
                m_writer.WriteStartElement("line");
                // Endpoints use X1, Y1, X2 and Y2 as given, mirrored in y. With Scale 2 and Height
                // 300, a line from (10, 20) to (10, 280) becomes 20,560 to 20,40.
                m_writer.WriteAttributeString("x1", (Scale * gridLine.X1).ToString());
                m_writer.WriteAttributeString("y1", (-Scale * gridLine.Y1 + sCanvasHeight).ToString());
                m_writer.WriteAttributeString("x2", (Scale * gridLine.X2).ToString());
                m_writer.WriteAttributeString("y2", (-Scale * gridLine.Y2 + sCanvasHeight).ToString());
                m_writer.WriteAttributeString("stroke", $"rgb({strokeColor.R},{strokeColor.G},{strokeColor.B})");
                m_writer.WriteAttributeString("stroke-opacity", $"{strokeColor.ScA}");
                m_writer.WriteAttributeString("stroke-width", $"{Scale * gridLine.StrokeThickness}");
                // lineNum counts only matching lines, so ids stay consecutive even when other
                // lines sit between them in Children.
                m_writer.WriteAttributeString("id", $"Substrate gridline {lineNum}");

                m_writer.WriteEndElement(); // end line
                lineNum++;
            }
            // Closes the Substrate grid group. An empty group remains when no line matches.
            m_writer.WriteEndElement();
        }
        /// <summary>
        /// Writes RealSubstrate children as outlined ellipses filled with the gradSub gradient from
        /// SVGWriteRealDefinitions. The centre, radii and ids follow the same scheme as the
        /// reciprocal spots.
        /// </summary>
        public void SVGWriteRealSubstrateEllipses(Canvas realCanvas)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Substrate");
            var realSubstrates = realCanvas.Children.OfType<RealSubstrate>();
            foreach (var ellipse in realSubstrates)
            {
                // The stroke must be a SolidColorBrush. The element's WPF Fill is not read,
                // because the fill is the shared gradient.
                var strokeColor = ((SolidColorBrush)ellipse.Stroke).Color;
                double sCanvasHeight = Scale * Height;
                m_writer.WriteStartElement("ellipse");
                // Every substrate ellipse refers to the same gradient, so each gets the same inner
                // and outer colours, scaled to its own size.
                m_writer.WriteAttributeString("fill", "url(#gradSub)");
                m_writer.WriteAttributeString("cx", (Scale * Canvas.GetLeft(ellipse)).ToString());
                // Mirrored centre: Scale 1, Height 300, Top 75 gives cy 225.
                m_writer.WriteAttributeString("cy", (-Scale * Canvas.GetTop(ellipse) + sCanvasHeight).ToString());
                m_writer.WriteAttributeString("rx", (Scale * ellipse.Width / 2d).ToString());
                m_writer.WriteAttributeString("ry", (Scale * ellipse.Height / 2d).ToString());
                m_writer.WriteAttributeString("stroke", $"rgb({strokeColor.R},{strokeColor.G},{strokeColor.B})");
                m_writer.WriteAttributeString("stroke-opacity", $"{strokeColor.ScA}");
                // Stroke thickness scales with Scale; 1 at Scale 0.756 is written as 0.756.
                m_writer.WriteAttributeString("stroke-width", $"{Scale * ellipse.StrokeThickness}");
                m_writer.WriteAttributeString("id", $"Substrate {(ellipse.I, ellipse.J)}");
                m_writer.WriteEndElement(); // end ellipse
            }
            m_writer.WriteEndElement(); // end g
        }

        /// <summary>
        /// Same as SVGWriteRealGridSubstrate, but for lines tagged Superlattice grid, and numbered
        /// from 0 again in their own ids.
        /// </summary>
        public void SVGWriteRealGridSuperlattice(Canvas realCanvas)
        {
            int lineNum = 0;
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Superlattice grid");
            // The Tag rule applies here too: any Line child with a null Tag throws in this filter.
            var superlatticeGridLines = realCanvas.Children.OfType<Line>().ToList().Where(l => l.Tag.ToString() == "Superlattice grid");
            foreach (Line gridLine in superlatticeGridLines)
            {
                var strokeColor = ((SolidColorBrush)gridLine.Stroke).Color;
                double sCanvasHeight = Scale * Height;
                m_writer.WriteStartElement("line");
                m_writer.WriteAttributeString("x1", (Scale * gridLine.X1).ToString());
                m_writer.WriteAttributeString("y1", (-Scale * gridLine.Y1 + sCanvasHeight).ToString());
                m_writer.WriteAttributeString("x2", (Scale * gridLine.X2).ToString());
                m_writer.WriteAttributeString("y2", (-Scale * gridLine.Y2 + sCanvasHeight).ToString());
                m_writer.WriteAttributeString("stroke", $"rgb({strokeColor.R},{strokeColor.G},{strokeColor.B})");
                m_writer.WriteAttributeString("stroke-opacity", $"{strokeColor.ScA}");
                m_writer.WriteAttributeString("stroke-width", $"{Scale * gridLine.StrokeThickness}");
                // Numbering restarts at 0, so a substrate gridline and a superlattice gridline can
                // share a number but not an id.
                m_writer.WriteAttributeString("id", $"Superlattice gridline {lineNum}");

                m_writer.WriteEndElement(); // end line
                lineNum++;
            }
            m_writer.WriteEndElement();
        }
        /// <summary>
        /// Writes RealEllipse children as outlined ellipses filled with the gradSup gradient,
        /// placed and sized like the substrate ellipses.
        /// </summary>
        public void SVGWriteRealSuperlatticeEllipses(Canvas realCanvas)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Superlattice");
            // Only RealEllipse children are taken; RealSubstrate elements are written by
            // SVGWriteRealSubstrateEllipses.
            var realEllipses = realCanvas.Children.OfType<RealEllipse>();
            foreach (var ellipse in realEllipses)
            {
                var strokeColor = ((SolidColorBrush)ellipse.Stroke).Color;
                double sCanvasHeight = Scale * Height;
                m_writer.WriteStartElement("ellipse");
                // The fill refers to gradSup from SVGWriteRealDefinitions, so it carries the
                // superlattice colours and focus.
                m_writer.WriteAttributeString("fill", "url(#gradSup)");
                m_writer.WriteAttributeString("cx", (Scale * Canvas.GetLeft(ellipse)).ToString());
                m_writer.WriteAttributeString("cy", (-Scale * Canvas.GetTop(ellipse) + sCanvasHeight).ToString());
                m_writer.WriteAttributeString("rx", (Scale * ellipse.Width / 2d).ToString());
                m_writer.WriteAttributeString("ry", (Scale * ellipse.Height / 2d).ToString());
                m_writer.WriteAttributeString("stroke", $"rgb({strokeColor.R},{strokeColor.G},{strokeColor.B})");
                m_writer.WriteAttributeString("stroke-opacity", $"{strokeColor.ScA}");
                m_writer.WriteAttributeString("stroke-width", $"{Scale * ellipse.StrokeThickness}");
                // Ids such as Superlattice (2, 1) carry the indices of the element.
                m_writer.WriteAttributeString("id", $"Superlattice {(ellipse.I, ellipse.J)}");

                m_writer.WriteEndElement(); // end ellipse
            }
            m_writer.WriteEndElement(); // end g
        }
        /// <summary>
        /// Writes the real-space substrate unit cell with the same four-point mapping and styling
        /// as the reciprocal unit cells. Fewer than four points throws, and extra points are not
        /// written.
        /// </summary>
        public void SVGWriteRealUnitCellSubstrate(Polygon realSubstrateUnitCell)
        {
            var fillColorSubUnitCell = ((SolidColorBrush)realSubstrateUnitCell.Fill).Color;
            var strokeColorSubUCell = ((SolidColorBrush)realSubstrateUnitCell.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("polygon");
            m_writer.WriteAttributeString("id", "Substrate unit cell");
            // Corner example: Scale 1, Height 500, (0, 500) becomes 0,0, the top-left of the SVG.
            m_writer.WriteAttributeString("points", $"{Scale * realSubstrateUnitCell.Points[0].X},{-Scale * realSubstrateUnitCell.Points[0].Y + sCanvasHeight} " +
                $"{Scale * realSubstrateUnitCell.Points[1].X},{-Scale * realSubstrateUnitCell.Points[1].Y + sCanvasHeight} " +
                $"{Scale * realSubstrateUnitCell.Points[2].X},{-Scale * realSubstrateUnitCell.Points[2].Y + sCanvasHeight} " +
                $"{Scale * realSubstrateUnitCell.Points[3].X},{-Scale * realSubstrateUnitCell.Points[3].Y + sCanvasHeight} ");

            m_writer.WriteAttributeString("fill", $"rgb({fillColorSubUnitCell.R},{fillColorSubUnitCell.G},{fillColorSubUnitCell.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{fillColorSubUnitCell.ScA}");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorSubUCell.R},{strokeColorSubUCell.G},{strokeColorSubUCell.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorSubUCell.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * realSubstrateUnitCell.StrokeThickness}");
            m_writer.WriteAttributeString("stroke-linejoin", "round");

            m_writer.WriteEndElement(); // end polygon
        }

        /// <summary>
        /// Writes the real-space superlattice unit cell with the same four-point mapping and
        /// styling as the substrate cell.
        /// </summary>
        public void SVGWriteRealUnitCellSuperlattice(Polygon realSuperlatticeUnitCell)
        {
            var fillColorSupUnitCell = ((SolidColorBrush)realSuperlatticeUnitCell.Fill).Color;
            var strokeColorSupUCell = ((SolidColorBrush)realSuperlatticeUnitCell.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("polygon");
            m_writer.WriteAttributeString("id", "Superlattice unit cell");
            // The polygon closes itself in SVG, so four corners outline the whole cell.
            m_writer.WriteAttributeString("points", $"{Scale * realSuperlatticeUnitCell.Points[0].X},{-Scale * realSuperlatticeUnitCell.Points[0].Y + sCanvasHeight} " +
                $"{Scale * realSuperlatticeUnitCell.Points[1].X},{-Scale * realSuperlatticeUnitCell.Points[1].Y + sCanvasHeight} " +
                $"{Scale * realSuperlatticeUnitCell.Points[2].X},{-Scale * realSuperlatticeUnitCell.Points[2].Y + sCanvasHeight} " +
                $"{Scale * realSuperlatticeUnitCell.Points[3].X},{-Scale * realSuperlatticeUnitCell.Points[3].Y + sCanvasHeight} ");

            m_writer.WriteAttributeString("fill", $"rgb({fillColorSupUnitCell.R},{fillColorSupUnitCell.G},{fillColorSupUnitCell.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{fillColorSupUnitCell.ScA}");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorSupUCell.R},{strokeColorSupUCell.G},{strokeColorSupUCell.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorSupUCell.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * realSuperlatticeUnitCell.StrokeThickness}");
            m_writer.WriteAttributeString("stroke-linejoin", "round");

            m_writer.WriteEndElement(); // end polygon
        }

        /// <summary>
        /// Writes the real-space a1 and a2 arrows with the five-point mapping, shared first-arrow
        /// colour and round styling of the reciprocal arrows.
        /// </summary>
        public void SVGWriteRealArrowSubstrate(Polyline realA1sArrow, Polyline realA2sArrow)
        {
            // Only the first arrow's stroke colour is read; the second arrow is drawn in the same
            // colour.
            var strokeColorArrows = ((SolidColorBrush)realA1sArrow.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Substrate arrows");
            // Arrow 1, a1
            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Substrate a1 arrow");
            // A point (30, 60) at Scale 2 and Height 200 becomes 60,280.
            m_writer.WriteAttributeString("points", $"{Scale * realA1sArrow.Points[0].X},{-Scale * realA1sArrow.Points[0].Y + sCanvasHeight} " +
                $"{Scale * realA1sArrow.Points[1].X},{-Scale * realA1sArrow.Points[1].Y + sCanvasHeight} " +
                $"{Scale * realA1sArrow.Points[2].X},{-Scale * realA1sArrow.Points[2].Y + sCanvasHeight} " +
                $"{Scale * realA1sArrow.Points[3].X},{-Scale * realA1sArrow.Points[3].Y + sCanvasHeight} " +
                $"{Scale * realA1sArrow.Points[4].X},{-Scale * realA1sArrow.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * realA1sArrow.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            // Arrow 2, a2

            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Substrate a2 arrow");
            m_writer.WriteAttributeString("points", $"{Scale * realA2sArrow.Points[0].X},{-Scale * realA2sArrow.Points[0].Y + sCanvasHeight} " +
                $"{Scale * realA2sArrow.Points[1].X},{-Scale * realA2sArrow.Points[1].Y + sCanvasHeight} " +
                $"{Scale * realA2sArrow.Points[2].X},{-Scale * realA2sArrow.Points[2].Y + sCanvasHeight} " +
                $"{Scale * realA2sArrow.Points[3].X},{-Scale * realA2sArrow.Points[3].Y + sCanvasHeight} " +
                $"{Scale * realA2sArrow.Points[4].X},{-Scale * realA2sArrow.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * realA2sArrow.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            m_writer.WriteEndElement(); // end g


        }

        /// <summary>
        /// Writes the real-space superlattice arrows s1 and s2, following the same rules as
        /// SVGWriteRealArrowSubstrate.
        /// </summary>
        public void SVGWriteRealArrowSuperlattice(Polyline realA1Arrow, Polyline realA2Arrow)
        {
            var strokeColorArrows = ((SolidColorBrush)realA1Arrow.Stroke).Color;
            double sCanvasHeight = Scale * Height;
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Superlattice arrows");
            // Arrow 1, s1
            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Superlattice s1 arrow");
            // Exactly five points per arrow are written; fewer throws ArgumentOutOfRangeException.
            m_writer.WriteAttributeString("points", $"{Scale * realA1Arrow.Points[0].X},{-Scale * realA1Arrow.Points[0].Y + sCanvasHeight} " +
                $"{Scale * realA1Arrow.Points[1].X},{-Scale * realA1Arrow.Points[1].Y + sCanvasHeight} " +
                $"{Scale * realA1Arrow.Points[2].X},{-Scale * realA1Arrow.Points[2].Y + sCanvasHeight} " +
                $"{Scale * realA1Arrow.Points[3].X},{-Scale * realA1Arrow.Points[3].Y + sCanvasHeight} " +
                $"{Scale * realA1Arrow.Points[4].X},{-Scale * realA1Arrow.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * realA1Arrow.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            // Arrow 2, s2

            m_writer.WriteStartElement("polyline");
            m_writer.WriteAttributeString("id", "Superlattice s2 arrow");
            m_writer.WriteAttributeString("points", $"{Scale * realA2Arrow.Points[0].X},{-Scale * realA2Arrow.Points[0].Y + sCanvasHeight} " +
                $"{Scale * realA2Arrow.Points[1].X},{-Scale * realA2Arrow.Points[1].Y + sCanvasHeight} " +
                $"{Scale * realA2Arrow.Points[2].X},{-Scale * realA2Arrow.Points[2].Y + sCanvasHeight} " +
                $"{Scale * realA2Arrow.Points[3].X},{-Scale * realA2Arrow.Points[3].Y + sCanvasHeight} " +
                $"{Scale * realA2Arrow.Points[4].X},{-Scale * realA2Arrow.Points[4].Y + sCanvasHeight} ");
            m_writer.WriteAttributeString("stroke", $"rgb({strokeColorArrows.R},{strokeColorArrows.G},{strokeColorArrows.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{strokeColorArrows.ScA}");
            m_writer.WriteAttributeString("stroke-width", $"{Scale * realA2Arrow.StrokeThickness}");
            m_writer.WriteAttributeString("fill", "none");
            m_writer.WriteAttributeString("stroke-linecap", "round");
            m_writer.WriteAttributeString("stroke-linejoin", "round");
            m_writer.WriteEndElement(); // end polyline

            m_writer.WriteEndElement(); // end g


        }

        /// <summary>
        /// Writes the real-space a1 and a2 labels. The placement rule is that of the reciprocal
        /// labels: y is Scale × (Height − Top + ActualHeight of the second label).
        /// </summary>
        public void SVGWriteRealArrowSubstrateLabels(Label a1ArrowLabel, Label a2ArrowLabel, Color arrowRealSubstrateLabelColor, double arrowRealSubstrateFontSize)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Substrate arrow labels");
            // a1
            m_writer.WriteStartElement("text");
            m_writer.WriteAttributeString("id", "a1 label");
            m_writer.WriteAttributeString("font-size", (Scale * arrowRealSubstrateFontSize).ToString());
            m_writer.WriteAttributeString("x", (Scale * Canvas.GetLeft(a1ArrowLabel)).ToString());
            // With Scale 1.5, Height 400, Top 200 and a second-label height of 20, y is 330.
            m_writer.WriteAttributeString("y", (-Scale * (Canvas.GetTop(a1ArrowLabel) - Height - a2ArrowLabel.ActualHeight)).ToString());
            m_writer.WriteAttributeString("fill", $"rgb({arrowRealSubstrateLabelColor.R},{arrowRealSubstrateLabelColor.G},{arrowRealSubstrateLabelColor.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{arrowRealSubstrateLabelColor.ScA}");
            // The text is fixed here; the Label's own Content is not exported.
            m_writer.WriteValue("a₁");
            m_writer.WriteEndElement(); // end text

            m_writer.WriteStartElement("text");
            m_writer.WriteAttributeString("id", "a2 label");
            m_writer.WriteAttributeString("font-size", (Scale * arrowRealSubstrateFontSize).ToString());
            m_writer.WriteAttributeString("x", (Scale * Canvas.GetLeft(a2ArrowLabel)).ToString());
            m_writer.WriteAttributeString("y", (-Scale * (Canvas.GetTop(a2ArrowLabel) - Height - a2ArrowLabel.ActualHeight)).ToString());
            m_writer.WriteAttributeString("fill", $"rgb({arrowRealSubstrateLabelColor.R},{arrowRealSubstrateLabelColor.G},{arrowRealSubstrateLabelColor.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{arrowRealSubstrateLabelColor.ScA}");
            m_writer.WriteValue("a₂");
            m_writer.WriteEndElement(); // end text
            m_writer.WriteEndElement(); // end g
        }

        /// <summary>
        /// Writes the real-space s1 and s2 labels with the same placement as the substrate labels.
        /// </summary>
        public void SVGWriteRealArrowSuperlatticeLabels(Label s1ArrowLabel, Label s2ArrowLabel, Color arrowRealSuperlatticeLabelColor, double arrowRealSuperlatticeFontSize)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Superlattice arrow labels");
            m_writer.WriteStartElement("text");
            m_writer.WriteAttributeString("id", "s1 label");
            m_writer.WriteAttributeString("font-size", (Scale * arrowRealSuperlatticeFontSize).ToString());
            m_writer.WriteAttributeString("x", (Scale * Canvas.GetLeft(s1ArrowLabel)).ToString());
            // The s2 label's ActualHeight is added for both texts, and is 0 if the label has not
            // been laid out.
            m_writer.WriteAttributeString("y", (-Scale * (Canvas.GetTop(s1ArrowLabel) - Height - s2ArrowLabel.ActualHeight)).ToString());
            m_writer.WriteAttributeString("fill", $"rgb({arrowRealSuperlatticeLabelColor.R},{arrowRealSuperlatticeLabelColor.G},{arrowRealSuperlatticeLabelColor.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{arrowRealSuperlatticeLabelColor.ScA}");
            m_writer.WriteValue("s₁");
            m_writer.WriteEndElement(); // end text

            m_writer.WriteStartElement("text");
            m_writer.WriteAttributeString("id", "s2 label");
            m_writer.WriteAttributeString("font-size", (Scale * arrowRealSuperlatticeFontSize).ToString());
            m_writer.WriteAttributeString("x", (Scale * Canvas.GetLeft(s2ArrowLabel)).ToString());
            m_writer.WriteAttributeString("y", (-Scale * (Canvas.GetTop(s2ArrowLabel) - Height - s2ArrowLabel.ActualHeight)).ToString());
            m_writer.WriteAttributeString("fill", $"rgb({arrowRealSuperlatticeLabelColor.R},{arrowRealSuperlatticeLabelColor.G},{arrowRealSuperlatticeLabelColor.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{arrowRealSuperlatticeLabelColor.ScA}");
            m_writer.WriteValue("s₂");
            m_writer.WriteEndElement(); // end text
            m_writer.WriteEndElement(); // end g
        }

        /// <summary>
        /// Writes the lattice scalebar as text and a line in one group, using the same centre-based
        /// label placement and absolute line coordinates as SVGWriteDiffractionScalebar.
        /// </summary>
        public void SVGWriteLatticeScalebar(Label latticeScaleBarLabel, Line latticeScaleBar, double scaleBarLatticeWidth, double scaleBarLatticeHeight, double scaleBarLatticeFontSize,
            double scaleBarLatticeXPos, double scaleBarLatticeYPos, Color scaleBarLatticeColor)
        {
            m_writer.WriteStartElement("g");
            m_writer.WriteAttributeString("id", "Lattice scalebar");
            // Label
            m_writer.WriteStartElement("text");
            m_writer.WriteAttributeString("id", "Label");
            m_writer.WriteAttributeString("font-size", (Scale * scaleBarLatticeFontSize).ToString());
            // With Scale 2, Width 600, XPos −50 and ActualWidth 40, x is 2 × (−50 + 300 − 20) =
            // 460.
            m_writer.WriteAttributeString("x", (Scale * (scaleBarLatticeXPos + Width / 2d - latticeScaleBarLabel.ActualWidth / 2d)).ToString());
            // With Scale 1, Height 400, YPos 100 and ActualHeight 18, y is 118.
            m_writer.WriteAttributeString("y", (-Scale * scaleBarLatticeYPos + Scale * Height / 2d + Scale * latticeScaleBarLabel.ActualHeight).ToString());
            m_writer.WriteAttributeString("fill", $"rgb({scaleBarLatticeColor.R},{scaleBarLatticeColor.G},{scaleBarLatticeColor.B})");
            m_writer.WriteAttributeString("fill-opacity", $"{scaleBarLatticeColor.ScA}");
            // A null Content makes ToString throw NullReferenceException.
            m_writer.WriteValue(latticeScaleBarLabel.Content.ToString());
            m_writer.WriteEndElement(); // end text
            // Scalebar
            m_writer.WriteStartElement("line");
            m_writer.WriteAttributeString("id", "Line");
            m_writer.WriteAttributeString("x1", (Scale * latticeScaleBar.X1).ToString());
            m_writer.WriteAttributeString("y1", (-Scale * latticeScaleBar.Y1 + Scale * Height).ToString());
            m_writer.WriteAttributeString("x2", (Scale * latticeScaleBar.X2).ToString());
            m_writer.WriteAttributeString("y2", (-Scale * latticeScaleBar.Y2 + Scale * Height).ToString());
            m_writer.WriteAttributeString("stroke", $"rgb({scaleBarLatticeColor.R},{scaleBarLatticeColor.G},{scaleBarLatticeColor.B})");
            m_writer.WriteAttributeString("stroke-opacity", $"{scaleBarLatticeColor.ScA}");
            // The bar's thickness argument, times Scale, gives the stroke width.
            m_writer.WriteAttributeString("stroke-width", $"{Scale * scaleBarLatticeHeight}");
            m_writer.WriteEndElement(); // end line
            m_writer.WriteEndElement(); // end g
            // As in the diffraction scalebar, this extra end call closes the element open before
            // the group: the Lattice group when GroupObjects opened one, and otherwise the svg
            // root.
            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Closes the group a background method opened when GroupObjects is set, and does nothing
        /// otherwise. It closes whatever element is innermost. After a scalebar method's extra end
        /// call has already closed the group, that is the svg root.
        /// </summary>
        public void EndGrouping()
        {
            if (GroupObjects)
            {
                m_writer.WriteEndElement();
            }
        }

    }
}
