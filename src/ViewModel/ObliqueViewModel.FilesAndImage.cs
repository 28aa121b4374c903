/*
 * Saves and loads the oblique lattice model as XML, switches the diffraction pattern between color
 * schemes, manages an image overlaid on the reciprocal canvas, and writes the real-space lattice
 * to SVG. Saving copies the view-model settings and the per-domain spot sizes into one
 * ExportDataSquare and serializes it. Loading deserializes that same type and hands it to the
 * shared SubstrateTypeViewModel resource, routed by the substrate type stored in the file. File
 * drops go either to model loading or to image loading, depending on the extension. The image
 * methods share diffractionImage, diffImageTransform and the initial size fields:
 * OpenSpecificImage fits the size, then OriginalImageViewAction rebuilds the transform matrix,
 * which the flip actions also rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using ProLEED.Model;
using ProLEED.View;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace ProLEED.ViewModel
{
    partial class ObliqueViewModel : ViewModelBase  //This class contains all the commands that are used when using oblique substrate only
    {
        #region Save Open First
        /// <summary>
        /// Builds the object that SaveAction serializes. Each drawing setting of the view model is
        /// assigned one-to-one to an ExportDataSquare member, and then the reciprocal canvas's spot
        /// ellipses are appended as lists of sizes.
        /// </summary>
        private ExportDataSquare PopulateExportData()
        {
            // SubstrateType is fixed to Oblique here; OpenSpecificModel reads it back to decide
            // which substrate type receives the loaded model.
            var data = new ExportDataSquare
            {
                SubstrateType = Substrate.Oblique,
                A1sExported = A1s,
                A2sExported = A2s,
                A1Exported = A1,
                A2Exported = A2,
                OriginXOffsetSubstrateExported = OriginXOffsetSubstrate,
                OriginYOffsetSubstrateExported = OriginYOffsetSubstrate,
                OriginXOffsetSuperlatticeExported = OriginXOffsetSuperlattice,
                OriginYOffsetSuperlatticeExported = OriginYOffsetSuperlattice,
                OutlineUnitCellRealSubstrateThicknessExported = OutlineUnitCellRealSubstrateThickness,
                OutlineUnitCellRealSuperlatticeThicknessExported = OutlineUnitCellRealSuperlatticeThickness,
                OutlineUnitCellReciprocalSubstrateThicknessExported = OutlineUnitCellReciprocalSubstrateThickness,
                OutlineUnitCellReciprocalSuperlatticeAThicknessExported = OutlineUnitCellReciprocalSuperlatticeAThickness,
                OutlineUnitCellReciprocalSuperlatticeBThicknessExported = OutlineUnitCellReciprocalSuperlatticeBThickness,
                OutlineUnitCellReciprocalSuperlatticeCThicknessExported = OutlineUnitCellReciprocalSuperlatticeCThickness,
                OutlineUnitCellReciprocalSuperlatticeDThicknessExported = OutlineUnitCellReciprocalSuperlatticeDThickness,
                OutlineSubstrateThicknessExported = OutlineSubstrateThickness,
                OutlineSuperlatticeThicknessExported = OutlineSuperlatticeThickness,
                RealCanvasWidthExported = RealCanvasWidth,
                RealCanvasHeightExported = RealCanvasHeight,
                ReciprocalCanvasWidthExported = ReciprocalCanvasWidth,
                ReciprocalCanvasHeightExported = ReciprocalCanvasHeight,
                RealSubstrateWidthExported = RealSubstrateWidth,
                RealSubstrateHeightExported = RealSubstrateHeight,
                RealSubstrateAngleExported = RealSubstrateAngle,
                RealSuperlatticeWidthExported = RealSuperlatticeWidth,
                RealSuperlatticeHeightExported = RealSuperlatticeHeight,
                RealSuperlatticeAngleExported = RealSuperlatticeAngle,
                ReciprocalSuperlatticeWidthExported = ReciprocalSuperlatticeWidth,
                ReciprocalSuperlatticeHeightExported = ReciprocalSuperlatticeHeight,
                ReciprocalSubstrateWidthExported = ReciprocalSubstrateWidth,
                ReciprocalSubstrateHeightExported = ReciprocalSubstrateHeight,
                A1sArrowThicknessExported = A1sArrowThickness,
                A1ArrowThicknessExported = A1ArrowThickness,
                B1sArrowThicknessExported = B1sArrowThickness,
                B1ArrowThicknessAExported = B1ArrowThicknessA,
                B1ArrowThicknessBExported = B1ArrowThicknessB,
                B1ArrowThicknessCExported = B1ArrowThicknessC,
                B1ArrowThicknessDExported = B1ArrowThicknessD,
                GridSubstrateThicknessExported = GridSubstrateThickness,
                GridSuperlatticeThicknessExported = GridSuperlatticeThickness,
                ArrowRealSubstrateFontSizeExported = ArrowRealSubstrateFontSize,
                ArrowRealSuperlatticeFontSizeExported = ArrowRealSuperlatticeFontSize,
                ArrowRecSubstrateFontSizeExported = ArrowRecSubstrateFontSize,
                ArrowRecSuperlatticeFontSizeExported = ArrowRecSuperlatticeFontSize,
                ScaleBarLatticeWidthExported = ScaleBarLatticeWidth,
                ScaleBarLatticeHeightExported = ScaleBarLatticeHeight,
                ScaleBarLatticeFontSizeExported = ScaleBarLatticeFontSize,
                ScaleBarDiffractionWidthExported = ScaleBarDiffractionWidth,
                ScaleBarDiffractionHeightExported = ScaleBarDiffractionHeight,
                ScaleBarDiffractionFontSizeExported = ScaleBarDiffractionFontSize,
                ScaleBarLatticeXPosExported = ScaleBarLatticeXPos,
                ScaleBarLatticeYPosExported = ScaleBarLatticeYPos,
                ScaleBarDiffractionXPosExported = ScaleBarDiffractionXPos,
                ScaleBarDiffractionYPosExported = ScaleBarDiffractionYPos,
                ShowSuperlatticeExported = ShowSuperlattice,
                IsRatioFixedExported = IsRatioFixed,
                IsA1FixedExported = IsA1Fixed,
                ShowDomainAExported = ShowDomainA,
                ShowDomainBExported = ShowDomainB,
                ShowDomainCExported = ShowDomainC,
                ShowDomainDExported = ShowDomainD,
                IsCommensurateExported = IsCommensurate,
                ShowRealSuperlatticeUnitCellExported = ShowRealSuperlatticeUnitCell,
                ShowRealSubstrateUnitCellExported = ShowRealSubstrateUnitCell,
                ShowReciprocalSubstrateUnitCellExported = ShowReciprocalSubstrateUnitCell,
                ShowReciprocalSuperlatticeAUnitCellExported = ShowReciprocalSuperlatticeAUnitCell,
                ShowReciprocalSuperlatticeBUnitCellExported = ShowReciprocalSuperlatticeBUnitCell,
                ShowReciprocalSuperlatticeCUnitCellExported = ShowReciprocalSuperlatticeCUnitCell,
                ShowReciprocalSuperlatticeDUnitCellExported = ShowReciprocalSuperlatticeDUnitCell,
                ShowRealSubstrateArrowsExported = ShowRealSubstrateArrows,
                ShowRealSuperlatticeArrowsExported = ShowRealSuperlatticeArrows,
                ShowReciprocalSubstrateArrowsExported = ShowReciprocalSubstrateArrows,
                ShowReciprocalSuperlatticeArrowsAExported = ShowReciprocalSuperlatticeArrowsA,
                ShowReciprocalSuperlatticeArrowsBExported = ShowReciprocalSuperlatticeArrowsB,
                ShowReciprocalSuperlatticeArrowsCExported = ShowReciprocalSuperlatticeArrowsC,
                ShowReciprocalSuperlatticeArrowsDExported = ShowReciprocalSuperlatticeArrowsD,
                ShowSubstrateGridExported = ShowSubstrateGrid,
                ShowSuperlatticeGridExported = ShowSuperlatticeGrid,
                ShowBothSubstrateUnitCellsExported = ShowBothSubstrateUnitCells,
                ShowBothSuperlatticeUnitCellsExported = ShowBothSuperlatticeUnitCells,
                ShowBothSubstrateArrowsExported = ShowBothSubstrateArrows,
                ShowBothSuperlatticeArrowsExported = ShowBothSuperlatticeArrows,
                ShowRealSubstrateArrowsLabelExported = ShowRealSubstrateArrowsLabel,
                ShowRealSuperlatticeArrowsLabelExported = ShowRealSuperlatticeArrowsLabel,
                ShowRecSubstrateArrowsLabelExported = ShowRecSubstrateArrowsLabel,
                ShowRecSuperlatticeArrowsLabelExported = ShowRecSuperlatticeArrowsLabel,
                ShowBothScalebarsExported = ShowBothScalebars,
                ShowLatticeScaleExported = ShowLatticeScale,
                ShowDiffractionScaleExported = ShowDiffractionScale,
                RealSubstrateOrderExported = RealSubstrateOrder,
                RealSuperlatticeOrderExported = RealSuperlatticeOrder,
                ReciprocalSubstrateOrderExported = ReciprocalSubstrateOrder,
                ReciprocalSuperlatticeOrderExported = ReciprocalSuperlatticeOrder,
                RealSubstrateColorOutExported = RealSubstrateColorOut,
                RealSubstrateColorInExported = RealSubstrateColorIn,
                RealSuperlatticeColorOutExported = RealSuperlatticeColorOut,
                RealSuperlatticeColorInExported = RealSuperlatticeColorIn,
                SpotsColorAExported = SpotsColorA,
                SpotsColorBExported = SpotsColorB,
                SpotsColorCExported = SpotsColorC,
                SpotsColorDExported = SpotsColorD,
                SpotsColorSubstrateExported = SpotsColorSubstrate,
                RealSubstrateUnitCellColorExported = RealSubstrateUnitCellColor,
                RealSuperlatticeUnitCellColorExported = RealSuperlatticeUnitCellColor,
                ReciprocalSubstrateUnitCellColorExported = ReciprocalSubstrateUnitCellColor,
                ReciprocalSuperlatticeAUnitCellColorExported = ReciprocalSuperlatticeAUnitCellColor,
                ReciprocalSuperlatticeBUnitCellColorExported = ReciprocalSuperlatticeBUnitCellColor,
                ReciprocalSuperlatticeCUnitCellColorExported = ReciprocalSuperlatticeCUnitCellColor,
                ReciprocalSuperlatticeDUnitCellColorExported = ReciprocalSuperlatticeDUnitCellColor,
                OutlineSubstrateColorExported = OutlineSubstrateColor,
                OutlineSuperlatticeColorExported = OutlineSuperlatticeColor,
                OutlineRealSubstrateUnitCellColorExported = OutlineRealSubstrateUnitCellColor,
                OutlineRealSuperlatticeUnitCellColorExported = OutlineRealSuperlatticeUnitCellColor,
                OutlineReciprocalSubstrateUnitCellColorExported = OutlineReciprocalSubstrateUnitCellColor,
                OutlineReciprocalSuperlatticeAUnitCellColorExported = OutlineReciprocalSuperlatticeAUnitCellColor,
                OutlineReciprocalSuperlatticeBUnitCellColorExported = OutlineReciprocalSuperlatticeBUnitCellColor,
                OutlineReciprocalSuperlatticeCUnitCellColorExported = OutlineReciprocalSuperlatticeCUnitCellColor,
                OutlineReciprocalSuperlatticeDUnitCellColorExported = OutlineReciprocalSuperlatticeDUnitCellColor,
                ArrowA1sColorExported = ArrowA1sColor,
                ArrowA1ColorExported = ArrowA1Color,
                ArrowB1sColorExported = ArrowB1sColor,
                ArrowB1ColorAExported = ArrowB1ColorA,
                ArrowB1ColorBExported = ArrowB1ColorB,
                ArrowB1ColorCExported = ArrowB1ColorC,
                ArrowB1ColorDExported = ArrowB1ColorD,
                RealCanvasColorExported = RealCanvasColor,
                ReciprocalCanvasColorExported = ReciprocalCanvasColor,
                GridSubstrateColorExported = GridSubstrateColor,
                GridSuperlatticeColorExported = GridSuperlatticeColor,
                ArrowRealSubstrateLabelColorExported = ArrowRealSubstrateLabelColor,
                ArrowRealSuperlatticeLabelColorExported = ArrowRealSuperlatticeLabelColor,
                ArrowRecSubstrateLabelColorExported = ArrowRecSubstrateLabelColor,
                ArrowRecSuperlatticeLabelColorExported = ArrowRecSuperlatticeLabelColor,
                ScaleBarLatticeColorExported = ScaleBarLatticeColor,
                ScaleBarDiffractionColorExported = ScaleBarDiffractionColor
            };
            // Only the Width and Height of each substrate spot are kept, and entries are appended
            // in the order the canvas yields them.
            foreach (ReciprocalSubstrate ellipse in reciprocalCanvas.GetReciprocalSubstrateEllipses())
            {
                data.ReciprocalEllipsesSubstrateExported.Add(new ReciprocalSubstrateEllipsesExport()
                {
                    Width = ellipse.Width,
                    Height = ellipse.Height
                });
            }
            // Each superlattice domain gets its own list. For example, 12 spots returned for
            // domain A add exactly 12 Width and Height entries to the A list.
            foreach (ReciprocalEllipseSquare ellipse in reciprocalCanvas.GetReciprocalEllipses(Domain.A))
            {
                data.ReciprocalEllipsesSquareAExported.Add(new ReciprocalEllipsesSquareExport()
                {
                    Width = ellipse.Width,
                    Height = ellipse.Height
                });
            }

            // Domains B, C and D repeat the same pattern into separate lists, so the four domains
            // stay distinguishable in the saved file.
            foreach (ReciprocalEllipseSquare ellipse in reciprocalCanvas.GetReciprocalEllipses(Domain.B))
            {
                data.ReciprocalEllipsesSquareBExported.Add(new ReciprocalEllipsesSquareExport()
                {
                    Width = ellipse.Width,
                    Height = ellipse.Height
                });
            }

            foreach (ReciprocalEllipseSquare ellipse in reciprocalCanvas.GetReciprocalEllipses(Domain.C))
            {
                data.ReciprocalEllipsesSquareCExported.Add(new ReciprocalEllipsesSquareExport()
                {
                    Width = ellipse.Width,
                    Height = ellipse.Height
                });
            }
            foreach (ReciprocalEllipseSquare ellipse in reciprocalCanvas.GetReciprocalEllipses(Domain.D))
            {
                data.ReciprocalEllipsesSquareDExported.Add(new ReciprocalEllipsesSquareExport()
                {
                    Width = ellipse.Width,
                    Height = ellipse.Height
                });
            }

            return data;
        }

        /// <summary>
        /// Asks for a target path and only builds and writes the XML when the dialog returns true.
        /// A cancelled or closed dialog returns false or null, which fails the == true test, so
        /// nothing is written.
        /// </summary>
        private void SaveAction(object obj)
        {
            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                // The .proleed entry is first, so it is the type preselected in the dialog;
                // "Model" is only the suggested file name.
                dialog.Filter = "Proleed file (*.proleed)|*.proleed|" + "All files (*.*)|*.*";
                dialog.FileName = "Model";
                var result = dialog.ShowDialog();
                if (result == true)
                {
                    var model = PopulateExportData();
                    // The serializer type must match the one in OpenSpecificModel, because a file
                    // written as ExportDataSquare can only be read back by a serializer for that
                    // same type.
                    XmlSerializer serializer = new XmlSerializer(typeof(ExportDataSquare));
                    // The using block disposes the writer, which flushes and closes the file even
                    // if Serialize throws. A StreamWriter opened on an existing path overwrites
                    // that file.
                    using (StreamWriter writer = new StreamWriter(dialog.FileName))
                    {
                        serializer.Serialize(writer, model);
                    }
                }
            }
            catch (Exception)
            {
                // The same warning covers any failure in the dialog, the snapshot, file access or
                // serialization.
                MessageBox.Show("Cannot save in this format.", "Warning", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Only the loading step is inside the try; the dialog runs outside it, and a cancelled
        /// dialog does nothing.
        /// </summary>
        private void OpenAction(object obj)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Proleed file (*.proleed)|*.proleed|" + "All files (*.*)|*.*";
            var result = dialog.ShowDialog();
            if (result == true)
            {
                try
                {
                    OpenSpecificModel(dialog.FileName);
                }
                catch (Exception)
                {
                    // Any exception from reading or deserializing the chosen file ends here.
                    MessageBox.Show("Invalid image file.", "Input format", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        /// <summary>
        /// Handles a file dropped on the view. obj must be a DragEventArgs; any other object makes
        /// the cast throw InvalidCastException, which the catch below reports.
        /// </summary>
        private void FileDropAction(object obj)
        {
            try
            {
                DragEventArgs e = (DragEventArgs)obj;

                // Only the first dropped path is used. If GetData returns null because the drop
                // carries no file list, indexing that null throws NullReferenceException, which is
                // swallowed below.
                string filePath = ((string[])e.Data.GetData(DataFormats.FileDrop, false))[0];
                // The string comparison is ordinal and case-sensitive, so only a lowercase
                // .proleed extension loads a model. A name ending in .PROLEED, or any other path,
                // goes to the image loader.
                if (Path.GetExtension(filePath) == ".proleed")
                {
                    OpenSpecificModel(filePath);
                }
                else
                {
                    OpenSpecificImage(filePath);
                }
            }
            catch (Exception e)
            {
                // A NullReferenceException, such as one from a drop with no file data, ends
                // silently with no message. Any other exception, such as an undecodable image or
                // invalid model XML, shows the warning.
                if (e is NullReferenceException != true)
                {
                    MessageBox.Show("Invalid input format.", "Input format", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        /// <summary>
        /// Deserializes a saved model and passes it to the shared SubstrateTypeViewModel.
        /// Exceptions are not caught here, so each caller supplies its own handling. A model whose
        /// SubstrateType matches none of the three branches is read and then dropped.
        /// </summary>
        private void OpenSpecificModel(string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ExportDataSquare));
            using (StreamReader reader = new StreamReader(filePath))
            {
                // DTD processing is prohibited and no XmlResolver is set. A file containing a
                // DOCTYPE therefore throws an XmlException instead of being processed, and no
                // external resources are fetched.
                var model = (ExportDataSquare)serializer.Deserialize(XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));

                // The three branches differ only in the Substrate value assigned. A file saved
                // from a square or hexagonal view is handed over with its own type rather than
                // Oblique.
                if (model.SubstrateType == Substrate.Square)
                {
                    // The view model is looked up as a resource of the main window under this key;
                    // FindResource throws if the key is missing, and that exception reaches the
                    // caller's catch.
                    SubstrateTypeViewModel vm = (SubstrateTypeViewModel)Application.Current.MainWindow.FindResource("substrateTypeViewModel");
                    vm.ExportData = model;
                    // ExportData is assigned before Substrate, so the loaded model is already in
                    // place when the Substrate value changes.
                    vm.Substrate = Substrate.Square;
                }
                else if (model.SubstrateType == Substrate.Hexagonal)
                {
                    SubstrateTypeViewModel vm = (SubstrateTypeViewModel)Application.Current.MainWindow.FindResource("substrateTypeViewModel");
                    vm.ExportData = model;
                    vm.Substrate = Substrate.Hexagonal;
                }
                else if (model.SubstrateType == Substrate.Oblique)
                {
                    SubstrateTypeViewModel vm = (SubstrateTypeViewModel)Application.Current.MainWindow.FindResource("substrateTypeViewModel");
                    vm.ExportData = model;
                    vm.Substrate = Substrate.Oblique;
                }
            }
        }
        #endregion

        #region Diffraction Toolbar
        /// <summary>
        /// Switches the pattern to black spots on a white background. The spot brushes are changed
        /// in place rather than replaced, so a brush shared by several ellipses recolors all of
        /// them. A Fill that is not a SolidColorBrush makes the cast throw, and a frozen brush
        /// throws when modified.
        /// </summary>
        private void BrightDiffractionAction(object obj)
        {
            // OfType takes every child of this type regardless of domain, whereas
            // ColoredDiffractionAction goes through the domains one by one.
            foreach (ReciprocalEllipseSquare ellipse in reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>())
            {
                ((SolidColorBrush)ellipse.Fill).Color = Colors.Black;
            }
            foreach (ReciprocalSubstrate ellipse in reciprocalCanvas.Children.OfType<ReciprocalSubstrate>())
            {
                ((SolidColorBrush)ellipse.Fill).Color = Colors.Black;
            }
            // SetCurrentValue changes the background without replacing its value source, so a
            // binding on Background stays in effect.
            reciprocalCanvas.SetCurrentValue(Panel.BackgroundProperty, Brushes.White);
        }

        /// <summary>
        /// The inverse of BrightDiffractionAction: white spots on a black background, using the
        /// same in-place brush changes.
        /// </summary>
        private void DarkDiffractionAction(object obj)
        {
            foreach (ReciprocalEllipseSquare ellipse in reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>())
            {
                ((SolidColorBrush)ellipse.Fill).Color = Colors.White;
            }
            foreach (ReciprocalSubstrate ellipse in reciprocalCanvas.Children.OfType<ReciprocalSubstrate>())
            {
                ((SolidColorBrush)ellipse.Fill).Color = Colors.White;
            }
            reciprocalCanvas.SetCurrentValue(Panel.BackgroundProperty, Brushes.Black);
        }

        /// <summary>
        /// Restores the user's colors by giving each spot a new SolidColorBrush of its domain
        /// color. Because each brush is new and unshared, a later bright or dark switch changes
        /// each spot separately.
        /// </summary>
        private void ColoredDiffractionAction(object obj)
        {
            foreach (ReciprocalEllipseSquare ellipse in reciprocalCanvas.GetReciprocalEllipses(Domain.A))
            {
                ellipse.Fill = new SolidColorBrush(SpotsColorA);
            }
            foreach (ReciprocalEllipseSquare ellipse in reciprocalCanvas.GetReciprocalEllipses(Domain.B))
            {
                ellipse.Fill = new SolidColorBrush(SpotsColorB);
            }
            foreach (ReciprocalEllipseSquare ellipse in reciprocalCanvas.GetReciprocalEllipses(Domain.C))
            {
                ellipse.Fill = new SolidColorBrush(SpotsColorC);
            }
            foreach (ReciprocalEllipseSquare ellipse in reciprocalCanvas.GetReciprocalEllipses(Domain.D))
            {
                ellipse.Fill = new SolidColorBrush(SpotsColorD);
            }
            // All substrate spots take SpotsColorSubstrate, and each gets its own brush instance.
            foreach (ReciprocalSubstrate ellipse in reciprocalCanvas.Children.OfType<ReciprocalSubstrate>())
            {
                ellipse.Fill = new SolidColorBrush(SpotsColorSubstrate);
            }
            // The background returns to ReciprocalCanvasColor, again through SetCurrentValue so
            // that any binding is kept.
            reciprocalCanvas.SetCurrentValue(Panel.BackgroundProperty, new SolidColorBrush(ReciprocalCanvasColor));
        }
        #endregion

        #region Add Image Diffraction
        /// <summary>
        /// Loads an image file as the overlay on the reciprocal canvas, fits its size, and resets
        /// its position and transform. Errors from the Uri or from decoding propagate to the
        /// caller.
        /// </summary>
        private void OpenSpecificImage(string fileName)
        {
            // A UIElement can have only one parent panel. The existing overlay is therefore
            // removed first; otherwise the Add below would throw when an image is replaced.
            if (reciprocalCanvas.Children.Contains(diffractionImage))
            {
                reciprocalCanvas.Children.Remove(diffractionImage);
            }
            BitmapImage DiffractionImageBitMap = new BitmapImage();
            DiffractionImageBitMap.BeginInit();
            // new Uri(fileName) needs an absolute path; a relative path throws UriFormatException.
            DiffractionImageBitMap.UriSource = new Uri(fileName);
            // OnLoad decodes the whole file at EndInit and keeps the pixels in memory, so the file
            // is not held open after loading.
            DiffractionImageBitMap.CacheOption = BitmapCacheOption.OnLoad;
            ImageSrc = DiffractionImageBitMap;
            DiffractionImageBitMap.EndInit();
            // The longer side is fitted to 70 percent of the matching canvas side, and the other
            // side follows the aspect ratio. For a 1000 by 500 image on a 600-wide canvas,
            // ImageWidth becomes 420 and the height 420 * 500 / 1000 = 210. A square image takes
            // this branch.
            if (DiffractionImageBitMap.Width >= DiffractionImageBitMap.Height)
            {
                ImageWidth = 0.7 * reciprocalCanvasWidth;
                // The height is written to the backing field and the change is announced by hand.
                // This bypasses the ImageHeight setter while still updating bindings.
                imageHeight = ImageWidth * DiffractionImageBitMap.Height / DiffractionImageBitMap.Width;
                OnPropertyChanged(nameof(ImageHeight));
            }
            else
            {
                // For taller images, a 400 by 800 image on a 500-high canvas gets height 350 and
                // width 350 * 400 / 800 = 175.
                ImageHeight = 0.7 * reciprocalCanvasHeight;
                imageWidth = ImageHeight * DiffractionImageBitMap.Width / DiffractionImageBitMap.Height;
                OnPropertyChanged(nameof(ImageWidth));
            }
            // OriginalImageViewAction restores these fitted sizes, so they must be set before it
            // is called below.
            initialImageWidth = ImageWidth;
            initialImageHeight = ImageHeight;
            diffractionImage.Width = ImageWidth;
            diffractionImage.Height = ImageHeight;
            // diffractionImage.Width and Height are set before the reset call, because
            // OriginalImageViewAction centers the image using them.
            reciprocalCanvas.Children.Add(diffractionImage);
            // Resets the angle, offsets, opacity and flips and writes the matrix into
            // diffImageTransform. That transform is then attached as the image's render transform.
            OriginalImageViewAction(null);
            diffractionImage.RenderTransform = diffImageTransform;
        }

        /// <summary>
        /// Lets the user pick a diffraction image. "All files" is the first filter, so files of any
        /// extension are listed by default.
        /// </summary>
        private void UploadImageAction(object obj)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "All files (*.*)|*.*|" + "PNG (*.png)|*.png|" + "JPEG (*.jpeg)|*.jpeg|" + "TIFF (*.tiff)|*.tiff|" + "BMP (*.bmp)|*.bmp";
            var result = dialog.ShowDialog();
            if (result == true)
            {
                try
                {
                    OpenSpecificImage(dialog.FileName);
                }
                catch (Exception)
                {
                    MessageBox.Show("Invalid inpur format.", "Input format", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        /// <summary>
        /// Returns the overlay to its initial placement: unrotated, unflipped, at half opacity, at
        /// the fitted size and centered on the canvas. ImageScaleX and ImageScaleY are used as they
        /// are and are not reset here.
        /// </summary>
        private void OriginalImageViewAction(object obj)
        {
            IsImageOnTop = false;
            ImageAngle = 0;
            ImageWidth = initialImageWidth;
            ImageHeight = initialImageHeight;
            // Centering subtracts half the image size from half the canvas size. A 420 by 210
            // image on a 600 by 500 canvas gets offsets 90 and 145. The element's own Width and
            // Height are read here, and OpenSpecificImage sets them.
            ImageXOff = reciprocalCanvasWidth / 2 - diffractionImage.Width / 2;
            ImageYOff = reciprocalCanvasHeight / 2 - diffractionImage.Height / 2;
            ImageOpacity = 0.5;
            IsImageFlippedHorizontally = false;
            IsImageFlippedVertically = false;
            // The whole matrix is rebuilt from the current angle, scales, offsets and flip flags
            // rather than adjusted step by step.
            diffImageTransform.Matrix = DiffractionImage.DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
        }

        /// <summary>
        /// Toggles the horizontal flip and rebuilds the whole matrix; running it twice restores the
        /// earlier orientation.
        /// </summary>
        private void ImageFlipHorizontallyAction(object obj)
        {
            IsImageFlippedHorizontally = !IsImageFlippedHorizontally;
            diffImageTransform.Matrix = DiffractionImage.DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
        }

        /// <summary>
        /// Same as the horizontal case, for the vertical flip flag.
        /// </summary>
        private void ImageFlipVerticallyAction(object obj)
        {
            IsImageFlippedVertically = !IsImageFlippedVertically;
            diffImageTransform.Matrix = DiffractionImage.DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
        }

        /// <summary>
        /// Clears the bound image source and detaches the overlay. The diffractionImage element
        /// itself is kept, so the next OpenSpecificImage can reuse it.
        /// </summary>
        private void RemoveImageAction(object obj)
        {
            ImageSrc = null;
            reciprocalCanvas.Children.Remove(diffractionImage);
        }
        #endregion

        /// <summary>
        /// Exports the real-space lattice to SVG in two steps: an options window, then a save
        /// dialog. Cancelling either one writes nothing. Later SVG elements paint over earlier
        /// ones, so the order of the write calls below sets the layering.
        /// </summary>
        private void ExportRealToSVGAction(object obj)
        {
            try
            {
                var window = new ExportSVGWindow();
                bool? result = window.ShowDialog();
                // The pattern match checks and casts the options window's DataContext in one step;
                // any other DataContext type skips the export without a message.
                if (result == true && window.DataContext is ExportSVGViewModel vm)
                {
                    SaveFileDialog dialog = new SaveFileDialog();
                    dialog.Filter = "SVG (*.svg)|*.svg|" + "All files (*.*)|*.*";
                    dialog.FileName = "Lattice";
                    result = dialog.ShowDialog();
                    if (result == true)
                    {
                        using SVGRenderer svgRenderer = new SVGRenderer(RealCanvasWidth, RealCanvasHeight, dialog.FileName, vm.IsClipped, vm.ExportWidth, vm.ExportSVGunits, vm.GroupObjects);

                        // The renderer is a using declaration, so it is disposed when this block
                        // ends, after End has run.
                        svgRenderer.Begin();
                        svgRenderer.SVGWriteRealDefinitions(RealSubstrateColorIn, RealSubstrateColorOut, OriginXOffsetSubstrate, OriginYOffsetSubstrate, RealSuperlatticeColorIn, RealSuperlatticeColorOut, OriginXOffsetSuperlattice, OriginYOffsetSuperlattice);

                        // The background is written before any shapes so that it lies underneath
                        // them.
                        svgRenderer.SVGWriteRealBackground(realCanvas);

                        if (ShowSubstrateGrid)
                        {
                            svgRenderer.SVGWriteRealGridSubstrate(realCanvas);
                        }

                        // Substrate spots are written on every export, while grids, superlattice
                        // spots, unit cells, arrows, labels and the scale bar each depend on their
                        // Show flag.
                        svgRenderer.SVGWriteRealSubstrateEllipses(realCanvas);

                        // The superlattice grid is written after the substrate spots, so it is
                        // drawn above them.
                        if (ShowSuperlatticeGrid)
                        {
                            svgRenderer.SVGWriteRealGridSuperlattice(realCanvas);
                        }

                        if (ShowSuperlattice)
                        {
                            svgRenderer.SVGWriteRealSuperlatticeEllipses(realCanvas);
                        }

                        if (ShowRealSubstrateUnitCell)
                        {
                            svgRenderer.SVGWriteRealUnitCellSubstrate(realSubstrateUnitCell);
                        }

                        if (ShowRealSuperlatticeUnitCell)
                        {
                            svgRenderer.SVGWriteRealUnitCellSuperlattice(realSuperlatticeUnitCell);
                        }

                        if (ShowRealSubstrateArrows)
                        {
                            svgRenderer.SVGWriteRealArrowSubstrate(realA1sArrow, realA2sArrow);
                        }

                        if (ShowRealSuperlatticeArrows)
                        {
                            svgRenderer.SVGWriteRealArrowSuperlattice(realA1Arrow, realA2Arrow);
                        }

                        // Labels need both their arrows and their label flag to be enabled, so
                        // hiding the arrows also drops the labels.
                        if (ShowRealSubstrateArrows && ShowRealSubstrateArrowsLabel)
                        {
                            svgRenderer.SVGWriteRealArrowSubstrateLabels(a1ArrowLabel, a2ArrowLabel, ArrowRealSubstrateLabelColor, ArrowRealSubstrateFontSize);
                        }

                        if (ShowRealSuperlatticeArrows && ShowRealSuperlatticeArrowsLabel)
                        {
                            svgRenderer.SVGWriteRealArrowSuperlatticeLabels(s1ArrowLabel, s2ArrowLabel, ArrowRealSuperlatticeLabelColor, ArrowRealSuperlatticeFontSize);
                        }

                        // The lattice scale bar is written last, so it lies on top of everything
                        // else.
                        if (ShowLatticeScale)
                        {
                            svgRenderer.SVGWriteLatticeScalebar(latticeScaleBarLabel, latticeScaleBar, ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeFontSize, ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeColor);
                        }

                        // EndGrouping is called before End, in this order.
                        svgRenderer.EndGrouping();

                        svgRenderer.End();
                    }
                }
            }
            catch (Exception)
            {
                // Failures from the options window, the save dialog or any write step all end here
                // with the same warning.
                MessageBox.Show("Cannot save in this format.", "Warning", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
