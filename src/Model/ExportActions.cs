/*
 * Renders a WPF Canvas into a raster image file through four static methods, one per format, that
 * follow the same steps. The user first sets the output width, unit and DPI in a modal
 * ExportPNGWindow, whose ExportPNGViewModel is read back from its DataContext. The user then picks
 * a path in a SaveFileDialog, and cancelling either dialog ends the method with nothing written.
 * The width is converted to inches and the height is derived from the canvas aspect ratio. The
 * canvas is then painted through a VisualBrush into a RenderTargetBitmap at the chosen DPI, and
 * only the encoder and file filter differ between the methods.
 */
using ProLEED.Model.Enums;
using ProLEED.View;
using ProLEED.ViewModel;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ProLEED.Model
{
    /// <summary>
    /// Has no fields and every method is static and self-contained, so the methods need no setup
    /// and can be called in any order.
    /// </summary>
    class ExportActions
    {
        /// <summary>
        /// Exports the LEED Plan to PNG File
        /// </summary>
        /// <param name="selectedCanvas">Export CAnvas Element which will be exportet to PNG File</param>
        public static void ExportSelectedCanvasPNG(Canvas selectedCanvas, string fileName)
        {

            // The outer try covers the dialogs, the size arithmetic and the rendering, while the
            // encoding and the file write have their own try further down.
            try
            {
                //Export Width Window
                ExportPNGWindow exportPNGWindow = new ExportPNGWindow();
               

                // ShowDialog blocks until the window closes and returns true only when it was
                // accepted, so false or null skips the whole export silently.
                if (exportPNGWindow.ShowDialog() == true)
                {
                    // The settings come from the window's DataContext, and if it is not an
                    // ExportPNGViewModel the method returns without any message.
                    ExportPNGViewModel exportPNGViewModel = exportPNGWindow.DataContext as ExportPNGViewModel;

                    if (exportPNGViewModel != null)
                    {
                        SaveFileDialog savefile = new SaveFileDialog();
                        // The second filter entry accepts any extension, and the bytes are always
                        // written in this method's format whatever extension the chosen name has.
                        savefile.Filter = "PNG (*.png)|*.png|All files (*.*)|*.*";
                        // fileName is only the suggested default, and the path actually written is
                        // whatever savefile.FileName holds after the dialog.
                        savefile.FileName = fileName;

                        if (savefile.ShowDialog() == true)
                        {
                            double width = exportPNGViewModel.ExportWidth;
                            double height = 0;

                            // Height keeps the canvas aspect ratio, so a 1000-wide export of an
                            // 800 by 600 canvas gets 1000 * 600 / 800 = 750. This needs
                            // Canvas.Width and Height to be set, because both default to NaN in
                            // WPF, and Width must be non-zero or the result is not a finite
                            // number.
                            height = width * selectedCanvas.Height / selectedCanvas.Width;

                            double exportDPI = exportPNGViewModel.ExportDPI;

                            

                            // These checks turn width and height into inches, because the bitmap
                            // size below is inches times DPI. A unit not tested here leaves the
                            // numbers unchanged, so they are taken as inches. For pixels, 1000 px
                            // at 300 DPI becomes 3.333 inches, which gives 1000 pixels again
                            // later.
                            if (exportPNGViewModel.ExportPNGunits == PNGunits.pixel)
                            {
                                width /= exportDPI;
                                height /= exportDPI;
                            }

                            if(exportPNGViewModel.ExportPNGunits == PNGunits.mm)
                            {
                                // There are 25.4 mm per inch.
                                width /= 25.4;
                                height /= 25.4;
                            }

                            if(exportPNGViewModel.ExportPNGunits == PNGunits.cm)
                            {
                                // There are 2.54 cm per inch.
                                width /= 2.54;
                                height /= 2.54;
                            }
                            // The bitmap's pixel size is inches times DPI, so in the example this
                            // is 3.333 * 300 = 1000 by 2.5 * 300 = 750.
                            Rect viewbox = new Rect(0, 0, exportDPI * width, exportDPI * height);
                            // The int casts truncate, so a product that lands a hair below a whole
                            // number loses one pixel.
                            RenderTargetBitmap renderBitmap = new RenderTargetBitmap((int)viewbox.Width, (int)viewbox.Height, exportDPI, exportDPI, PixelFormats.Default);

                            DrawingVisual drawingVisual = new DrawingVisual();
                            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                            {
                                
                                VisualBrush visualBrush = new VisualBrush(selectedCanvas);
                                // WPF units are 1/96 inch, so a rectangle of inches * 96 units
                                // exactly fills the bitmap at any DPI: 3.333 inches is 320 units,
                                // which renders at 300 DPI as 320 * 300 / 96 = 1000 pixels. The
                                // brush stretches the canvas's current appearance to fill the
                                // rectangle, and because the rectangle keeps the canvas ratio the
                                // image is not distorted.
                                drawingContext.DrawRectangle(visualBrush, null, new Rect(0, 0, width * 96, height * 96));
                            }

                            // The drawing is committed only when the using block closes the
                            // DrawingContext, so Render must come after it.
                            renderBitmap.Render(drawingVisual);

                            PngBitmapEncoder encoder = new PngBitmapEncoder();

                            // A single frame is added, made from the rendered bitmap.
                            encoder.Frames.Add(BitmapFrame.Create(renderBitmap));

                            //try to save Image to file
                            try
                            {
                                MemoryStream stream = new MemoryStream();
                                // The image is encoded into memory and then written in one call.
                                // ToArray still returns the bytes after Close, and WriteAllBytes
                                // replaces any existing file at that path.
                                encoder.Save(stream);
                                stream.Close();
                                File.WriteAllBytes(savefile.FileName, stream.ToArray());
                            }
                            catch (Exception e)
                            {
                                // Encoding or write failures, such as a locked or read-only path,
                                // show the full exception text instead of the generic warning.
                                MessageBox.Show(e.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            }

                        }
                    }
                }

            }

            catch (Exception)
            {
                // This message appears for any exception raised outside the inner try, whatever
                // its actual cause.
                MessageBox.Show("Cannot save in this format.", "Warning", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Follows the same steps and arithmetic as the PNG export and reuses the same size dialog,
        /// with only the filter and encoder changed to JPEG.
        /// </summary>
        public static void ExportSelectedCanvasJPEG(Canvas selectedCanvas, string fileName)
        {

            try
            {
                //Export Width Window
                ExportPNGWindow exportPNGWindow = new ExportPNGWindow();


                if (exportPNGWindow.ShowDialog() == true)
                {
                    ExportPNGViewModel exportPNGViewModel = exportPNGWindow.DataContext as ExportPNGViewModel;

                    if (exportPNGViewModel != null)
                    {
                        SaveFileDialog savefile = new SaveFileDialog();
                        // The filter lists only the .jpeg extension, so a .jpg name must be typed
                        // or chosen under All files.
                        savefile.Filter = "JPEG (*.jpeg)|*.jpeg|All files (*.*)|*.*";
                        savefile.FileName = fileName;

                        if (savefile.ShowDialog() == true)
                        {
                            double width = exportPNGViewModel.ExportWidth;
                            double height = 0;

                            // This takes the same aspect-ratio step as the PNG export, with the
                            // same need for a set, non-zero canvas Width.
                            height = width * selectedCanvas.Height / selectedCanvas.Width;

                            double exportDPI = exportPNGViewModel.ExportDPI;



                            if (exportPNGViewModel.ExportPNGunits == PNGunits.pixel)
                            {
                                width /= exportDPI;
                                height /= exportDPI;
                            }

                            if (exportPNGViewModel.ExportPNGunits == PNGunits.mm)
                            {
                                width /= 25.4;
                                height /= 25.4;
                            }

                            if (exportPNGViewModel.ExportPNGunits == PNGunits.cm)
                            {
                                width /= 2.54;
                                height /= 2.54;
                            }
                            Rect viewbox = new Rect(0, 0, exportDPI * width, exportDPI * height);
                            // The DPI is stored in the bitmap and passed on to the encoded file,
                            // so a 300 DPI export is also tagged 300 DPI.
                            RenderTargetBitmap renderBitmap = new RenderTargetBitmap((int)viewbox.Width, (int)viewbox.Height, exportDPI, exportDPI, PixelFormats.Default);

                            DrawingVisual drawingVisual = new DrawingVisual();
                            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                            {

                                VisualBrush visualBrush = new VisualBrush(selectedCanvas);
                                // The rectangle is again sized in 1/96-inch units so that it
                                // exactly covers the bitmap.
                                drawingContext.DrawRectangle(visualBrush, null, new Rect(0, 0, width * 96, height * 96));
                            }

                            renderBitmap.Render(drawingVisual);

                            // No quality is set on the encoder, so its default applies, and unlike
                            // the other three formats the result is lossy.
                            JpegBitmapEncoder encoder = new JpegBitmapEncoder();

                            encoder.Frames.Add(BitmapFrame.Create(renderBitmap));

                            //try to save Image to file
                            try
                            {
                                MemoryStream stream = new MemoryStream();
                                encoder.Save(stream);
                                stream.Close();
                                // The path comes from the save dialog, not from the suggested
                                // fileName.
                                File.WriteAllBytes(savefile.FileName, stream.ToArray());
                            }
                            catch (Exception e)
                            {
                                MessageBox.Show(e.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            }

                        }
                    }
                }

            }

            catch (Exception)
            {
                MessageBox.Show("Cannot save in this format.", "Warning", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Follows the same steps as the PNG export with a TIFF encoder and filter.
        /// </summary>
        public static void ExportSelectedCanvasTIFF(Canvas selectedCanvas, string fileName)
        {

            try
            {
                //Export Width Window
                ExportPNGWindow exportPNGWindow = new ExportPNGWindow();


                if (exportPNGWindow.ShowDialog() == true)
                {
                    ExportPNGViewModel exportPNGViewModel = exportPNGWindow.DataContext as ExportPNGViewModel;

                    if (exportPNGViewModel != null)
                    {
                        SaveFileDialog savefile = new SaveFileDialog();
                        // Only the .tiff extension is offered, so a .tif name must be typed or
                        // chosen under All files.
                        savefile.Filter = "TIFF (*.tiff)|*.tiff|All files (*.*)|*.*";
                        savefile.FileName = fileName;

                        if (savefile.ShowDialog() == true)
                        {
                            double width = exportPNGViewModel.ExportWidth;
                            double height = 0;

                            height = width * selectedCanvas.Height / selectedCanvas.Width;

                            double exportDPI = exportPNGViewModel.ExportDPI;



                            // Unit handling matches the other exports: pixels divide by DPI, mm by
                            // 25.4 and cm by 2.54, and anything else counts as inches.
                            if (exportPNGViewModel.ExportPNGunits == PNGunits.pixel)
                            {
                                width /= exportDPI;
                                height /= exportDPI;
                            }

                            if (exportPNGViewModel.ExportPNGunits == PNGunits.mm)
                            {
                                width /= 25.4;
                                height /= 25.4;
                            }

                            if (exportPNGViewModel.ExportPNGunits == PNGunits.cm)
                            {
                                width /= 2.54;
                                height /= 2.54;
                            }
                            Rect viewbox = new Rect(0, 0, exportDPI * width, exportDPI * height);
                            RenderTargetBitmap renderBitmap = new RenderTargetBitmap((int)viewbox.Width, (int)viewbox.Height, exportDPI, exportDPI, PixelFormats.Default);

                            DrawingVisual drawingVisual = new DrawingVisual();
                            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                            {

                                VisualBrush visualBrush = new VisualBrush(selectedCanvas);
                                // This covers the bitmap exactly because both sides are inches
                                // times 96 units.
                                drawingContext.DrawRectangle(visualBrush, null, new Rect(0, 0, width * 96, height * 96));
                            }

                            renderBitmap.Render(drawingVisual);

                            // No compression option is set on the encoder, so its default is used.
                            TiffBitmapEncoder encoder = new TiffBitmapEncoder();

                            encoder.Frames.Add(BitmapFrame.Create(renderBitmap));

                            //try to save Image to file
                            try
                            {
                                MemoryStream stream = new MemoryStream();
                                encoder.Save(stream);
                                stream.Close();
                                // An existing file at the path is overwritten without asking again
                                // from this code.
                                File.WriteAllBytes(savefile.FileName, stream.ToArray());
                            }
                            catch (Exception e)
                            {
                                MessageBox.Show(e.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            }

                        }
                    }
                }

            }

            catch (Exception)
            {
                MessageBox.Show("Cannot save in this format.", "Warning", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Follows the same steps as the PNG export with a BMP encoder and filter.
        /// </summary>
        public static void ExportSelectedCanvasBMP(Canvas selectedCanvas, string fileName)
        {

            try
            {
                //Export Width Window
                ExportPNGWindow exportPNGWindow = new ExportPNGWindow();


                if (exportPNGWindow.ShowDialog() == true)
                {
                    ExportPNGViewModel exportPNGViewModel = exportPNGWindow.DataContext as ExportPNGViewModel;

                    if (exportPNGViewModel != null)
                    {
                        SaveFileDialog savefile = new SaveFileDialog();
                        // Only .bmp is offered, along with All files.
                        savefile.Filter = "BMP (*.bmp)|*.bmp|All files (*.*)|*.*";
                        savefile.FileName = fileName;

                        if (savefile.ShowDialog() == true)
                        {
                            double width = exportPNGViewModel.ExportWidth;
                            double height = 0;

                            // The derived height still depends on the canvas having a set,
                            // non-zero Width.
                            height = width * selectedCanvas.Height / selectedCanvas.Width;

                            double exportDPI = exportPNGViewModel.ExportDPI;



                            if (exportPNGViewModel.ExportPNGunits == PNGunits.pixel)
                            {
                                width /= exportDPI;
                                height /= exportDPI;
                            }

                            if (exportPNGViewModel.ExportPNGunits == PNGunits.mm)
                            {
                                width /= 25.4;
                                height /= 25.4;
                            }

                            if (exportPNGViewModel.ExportPNGunits == PNGunits.cm)
                            {
                                width /= 2.54;
                                height /= 2.54;
                            }
                            Rect viewbox = new Rect(0, 0, exportDPI * width, exportDPI * height);
                            // The pixel size is inches times DPI, truncated to whole pixels.
                            RenderTargetBitmap renderBitmap = new RenderTargetBitmap((int)viewbox.Width, (int)viewbox.Height, exportDPI, exportDPI, PixelFormats.Default);

                            DrawingVisual drawingVisual = new DrawingVisual();
                            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                            {

                                VisualBrush visualBrush = new VisualBrush(selectedCanvas);
                                drawingContext.DrawRectangle(visualBrush, null, new Rect(0, 0, width * 96, height * 96));
                            }

                            renderBitmap.Render(drawingVisual);

                            // The bitmap is written with the BMP encoder's defaults, so any
                            // transparency depends on how that encoder handles the rendered
                            // pixels.
                            BmpBitmapEncoder encoder = new BmpBitmapEncoder();

                            encoder.Frames.Add(BitmapFrame.Create(renderBitmap));

                            //try to save Image to file
                            try
                            {
                                MemoryStream stream = new MemoryStream();
                                encoder.Save(stream);
                                stream.Close();
                                // The whole encoded image is held in memory before it is written.
                                File.WriteAllBytes(savefile.FileName, stream.ToArray());
                            }
                            catch (Exception e)
                            {
                                MessageBox.Show(e.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            }

                        }
                    }
                }

            }

            catch (Exception)
            {
                // Failures outside the inner try end here with the same generic warning as in the
                // other three methods.
                MessageBox.Show("Cannot save in this format.", "Warning", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
