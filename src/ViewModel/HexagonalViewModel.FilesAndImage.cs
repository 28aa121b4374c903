/*
 * Saves the hexagonal model to a .proleed XML file and restores it, loads a diffraction image onto
 * the reciprocal canvas, switches the colour scheme of the diffraction spots, and exports the
 * real-space canvas to SVG. Saving copies the view-model properties and the reciprocal spot sizes
 * into an ExportDataSquare, which XmlSerializer writes. Opening a model or dropping a file reads
 * that same type back and hands it to the shared SubstrateTypeViewModel resource, together with
 * the substrate kind stored in the file. Image loading sizes the picture from the canvas, records
 * that size in initialImageWidth and initialImageHeight, and calls OriginalImageViewAction, which
 * fills diffImageTransform. The flip actions rebuild that same transform.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ProLEED.Model;
using Brushes = System.Windows.Media.Brushes;
using System.Xml.Serialization;
using System.IO;
using System;
using Microsoft.Win32;
using System.Windows;
using System.Linq;

namespace ProLEED.ViewModel
{
    internal partial class HexagonalViewModel : ViewModelBase
    {
        #region Save/Export

        /// <summary>
        /// Builds the object that SaveAction serializes. The type is ExportDataSquare even for a
        /// hexagonal model. SubstrateType is set to Hexagonal, and OpenSpecificModel reads that
        /// field to decide which substrate kind to restore.
        /// </summary>
        private ExportDataSquare PopulateExportData()
        {
            // Copies the current property values one to one. Any setting that is not assigned here
            // is not written to the file, so a new view-model property needs a matching Exported
            // member here to survive a save and reload.
            var exportData = new ExportDataSquare
            {
                SubstrateType                       = Substrate.Hexagonal,
                A1sExported                         = A1s,
                A2sExported                         = A2s,
                A1Exported                          = A1,
                A2Exported                          = A2,
                OriginXOffsetSubstrateExported      = OriginXOffsetSubstrate, 
                OriginYOffsetSubstrateExported      = OriginYOffsetSubstrate,
                OriginXOffsetSuperlatticeExported   = OriginXOffsetSuperlattice, 
                OriginYOffsetSuperlatticeExported   = OriginYOffsetSuperlattice,

                OutlineUnitCellRealSubstrateThicknessExported           = OutlineUnitCellRealSubstrateThickness,
                OutlineUnitCellRealSuperlatticeThicknessExported        = OutlineUnitCellRealSuperlatticeThickness,
                OutlineUnitCellReciprocalSubstrateThicknessExported     = OutlineUnitCellReciprocalSubstrateThickness,
                OutlineUnitCellReciprocalSuperlatticeAThicknessExported = OutlineUnitCellReciprocalSuperlatticeAThickness,
                OutlineUnitCellReciprocalSuperlatticeBThicknessExported = OutlineUnitCellReciprocalSuperlatticeBThickness,
                OutlineUnitCellReciprocalSuperlatticeCThicknessExported = OutlineUnitCellReciprocalSuperlatticeCThickness,
                OutlineUnitCellReciprocalSuperlatticeDThicknessExported = OutlineUnitCellReciprocalSuperlatticeDThickness,
                OutlineUnitCellReciprocalSuperlatticeEThicknessExported = OutlineUnitCellReciprocalSuperlatticeEThickness,
                OutlineUnitCellReciprocalSuperlatticeFThicknessExported = OutlineUnitCellReciprocalSuperlatticeFThickness,
                OutlineSubstrateThicknessExported                       = OutlineSubstrateThickness,
                OutlineSuperlatticeThicknessExported                    = OutlineSuperlatticeThickness,

                RealCanvasWidthExported         = RealCanvasWidth, 
                RealCanvasHeightExported        = RealCanvasHeight, 
                ReciprocalCanvasWidthExported   = ReciprocalCanvasWidth,
                ReciprocalCanvasHeightExported  = ReciprocalCanvasHeight,

                RealSubstrateWidthExported  = RealSubstrateWidth, 
                RealSubstrateHeightExported = RealSubstrateHeight, 
                RealSubstrateAngleExported  = RealSubstrateAngle,
                RealSuperlatticeWidthExported = RealSuperlatticeWidth,
                RealSuperlatticeHeightExported = RealSuperlatticeHeight,
                RealSuperlatticeAngleExported = RealSuperlatticeAngle,

                ReciprocalSuperlatticeWidthExported  = ReciprocalSuperlatticeWidth,
                ReciprocalSuperlatticeHeightExported = ReciprocalSuperlatticeHeight,
                ReciprocalSubstrateWidthExported     = ReciprocalSubstrateWidth,
                ReciprocalSubstrateHeightExported    = ReciprocalSubstrateHeight,

                A1sArrowThicknessExported   = A1sArrowThickness,
                A1ArrowThicknessExported    = A1ArrowThickness,

                B1sArrowThicknessExported = B1sArrowThickness,
                B1ArrowThicknessAExported = B1ArrowThicknessA,
                B1ArrowThicknessBExported = B1ArrowThicknessB,
                B1ArrowThicknessCExported = B1ArrowThicknessC,
                B1ArrowThicknessDExported = B1ArrowThicknessD,
                B1ArrowThicknessEExported = B1ArrowThicknessE,
                B1ArrowThicknessFExported = B1ArrowThicknessF,

                GridSubstrateThicknessExported      = GridSubstrateThickness,
                GridSuperlatticeThicknessExported   = GridSuperlatticeThickness,

                ArrowRealSubstrateFontSizeExported      = ArrowRealSubstrateFontSize,
                ArrowRealSuperlatticeFontSizeExported   = ArrowRealSuperlatticeFontSize,
                ArrowRecSubstrateFontSizeExported       = ArrowRecSubstrateFontSize,
                ArrowRecSuperlatticeFontSizeExported    = ArrowRecSuperlatticeFontSize,

                ScaleBarLatticeWidthExported        = ScaleBarLatticeWidth,
                ScaleBarLatticeHeightExported       = ScaleBarLatticeHeight,
                ScaleBarLatticeFontSizeExported     = ScaleBarLatticeFontSize,
                ScaleBarDiffractionWidthExported    = ScaleBarDiffractionWidth,
                ScaleBarDiffractionHeightExported   = ScaleBarDiffractionHeight,
                ScaleBarDiffractionFontSizeExported = ScaleBarDiffractionFontSize,
                ScaleBarLatticeXPosExported         = ScaleBarLatticeXPos,
                ScaleBarLatticeYPosExported         = ScaleBarLatticeYPos,
                ScaleBarDiffractionXPosExported     = ScaleBarDiffractionXPos,
                ScaleBarDiffractionYPosExported     = ScaleBarDiffractionYPos,

                IsRatioFixedExported                        = IsRatioFixed,
                IsA1FixedExported                           = IsA1Fixed,
                ShowSuperlatticeExported                    = ShowSuperlattice,
                ShowDomainAExported                         = ShowDomainA,
                ShowDomainBExported                         = ShowDomainB,
                ShowDomainCExported                         = ShowDomainC,
                ShowDomainDExported                         = ShowDomainD,
                ShowDomainEExported                         = ShowDomainE,
                ShowDomainFExported                         = ShowDomainF,
                IsCommensurateExported                      = IsCommensurate,
                ShowRealSuperlatticeUnitCellExported        = ShowRealSuperlatticeUnitCell,
                ShowRealSubstrateUnitCellExported           = ShowRealSubstrateUnitCell,
                ShowReciprocalSubstrateUnitCellExported     = ShowReciprocalSubstrateUnitCell,
                ShowReciprocalSuperlatticeAUnitCellExported = ShowReciprocalSuperlatticeAUnitCell,
                ShowReciprocalSuperlatticeBUnitCellExported = ShowReciprocalSuperlatticeBUnitCell,
                ShowReciprocalSuperlatticeCUnitCellExported = ShowReciprocalSuperlatticeCUnitCell,
                ShowReciprocalSuperlatticeDUnitCellExported = ShowReciprocalSuperlatticeDUnitCell,
                ShowReciprocalSuperlatticeEUnitCellExported = ShowReciprocalSuperlatticeEUnitCell,
                ShowReciprocalSuperlatticeFUnitCellExported = ShowReciprocalSuperlatticeFUnitCell,
                ShowRealSubstrateArrowsExported             = ShowRealSubstrateArrows,
                ShowRealSuperlatticeArrowsExported          = ShowRealSuperlatticeArrows,
                ShowReciprocalSubstrateArrowsExported       = ShowReciprocalSubstrateArrows,
                ShowReciprocalSuperlatticeArrowsAExported   = ShowReciprocalSuperlatticeArrowsA,
                ShowReciprocalSuperlatticeArrowsBExported   = ShowReciprocalSuperlatticeArrowsB,
                ShowReciprocalSuperlatticeArrowsCExported   = ShowReciprocalSuperlatticeArrowsC,
                ShowReciprocalSuperlatticeArrowsDExported   = ShowReciprocalSuperlatticeArrowsD,
                ShowReciprocalSuperlatticeArrowsEExported   = ShowReciprocalSuperlatticeArrowsE,
                ShowReciprocalSuperlatticeArrowsFExported   = ShowReciprocalSuperlatticeArrowsF,
                ShowSubstrateGridExported                   = ShowSubstrateGrid,
                ShowSuperlatticeGridExported                = ShowSuperlatticeGrid,
                ShowBothSubstrateUnitCellsExported          = ShowBothSubstrateUnitCells,
                ShowBothSuperlatticeUnitCellsExported       = ShowBothSuperlatticeUnitCells,
                ShowBothSubstrateArrowsExported             = ShowBothSubstrateArrows,
                ShowBothSuperlatticeArrowsExported          = ShowBothSuperlatticeArrows,
                ShowRealSubstrateArrowsLabelExported        = ShowRealSubstrateArrowsLabel,
                ShowRealSuperlatticeArrowsLabelExported     = ShowRealSuperlatticeArrowsLabel,
                ShowRecSubstrateArrowsLabelExported         = ShowRecSubstrateArrowsLabel, 
                ShowRecSuperlatticeArrowsLabelExported      = ShowRecSuperlatticeArrowsLabel,
                ShowBothScalebarsExported					= ShowBothScalebars, 
                ShowLatticeScaleExported					= ShowLatticeScale, 
                ShowDiffractionScaleExported				= ShowDiffractionScale,

                RealSubstrateOrderExported          = RealSubstrateOrder, 
                RealSuperlatticeOrderExported       = RealSuperlatticeOrder, 
                ReciprocalSubstrateOrderExported    = ReciprocalSubstrateOrder, 
                ReciprocalSuperlatticeOrderExported = ReciprocalSuperlatticeOrder,

                RealSubstrateColorOutExported       = RealSubstrateColorOut, 
                RealSubstrateColorInExported        = RealSubstrateColorIn,
                RealSuperlatticeColorOutExported    = RealSuperlatticeColorOut, 
                RealSuperlatticeColorInExported     = RealSuperlatticeColorIn,

                SpotsColorAExported         = SpotsColorAHex,
                SpotsColorBExported         = SpotsColorBHex,
                SpotsColorCExported         = SpotsColorCHex,
                SpotsColorDExported         = SpotsColorDHex,
                SpotsColorEExported         = SpotsColorEHex,
                SpotsColorFExported         = SpotsColorFHex,
                SpotsColorSubstrateExported = SpotsColorSubstrate,

                RealSubstrateUnitCellColorExported                      = RealSubstrateUnitCellColor,
                RealSuperlatticeUnitCellColorExported                   = RealSuperlatticeUnitCellColor,
                ReciprocalSubstrateUnitCellColorExported                = ReciprocalSubstrateUnitCellColor,
                ReciprocalSuperlatticeAUnitCellColorExported            = ReciprocalSuperlatticeAUnitCellColor,
                ReciprocalSuperlatticeBUnitCellColorExported            = ReciprocalSuperlatticeBUnitCellColor,
                ReciprocalSuperlatticeCUnitCellColorExported            = ReciprocalSuperlatticeCUnitCellColor,
                ReciprocalSuperlatticeDUnitCellColorExported            = ReciprocalSuperlatticeDUnitCellColor,
                ReciprocalSuperlatticeEUnitCellColorExported            = ReciprocalSuperlatticeEUnitCellColor,
                ReciprocalSuperlatticeFUnitCellColorExported            = ReciprocalSuperlatticeFUnitCellColor,
                OutlineSubstrateColorExported                           = OutlineSubstrateColor,
                OutlineSuperlatticeColorExported                        = OutlineSuperlatticeColor,
                OutlineRealSubstrateUnitCellColorExported               = OutlineRealSubstrateUnitCellColor,
                OutlineRealSuperlatticeUnitCellColorExported            = OutlineRealSuperlatticeUnitCellColor,
                OutlineReciprocalSubstrateUnitCellColorExported         = OutlineReciprocalSubstrateUnitCellColor,
                OutlineReciprocalSuperlatticeAUnitCellColorExported     = OutlineReciprocalSuperlatticeAUnitCellColor,
                OutlineReciprocalSuperlatticeBUnitCellColorExported     = OutlineReciprocalSuperlatticeBUnitCellColor,
                OutlineReciprocalSuperlatticeCUnitCellColorExported     = OutlineReciprocalSuperlatticeCUnitCellColor,
                OutlineReciprocalSuperlatticeDUnitCellColorExported     = OutlineReciprocalSuperlatticeDUnitCellColor,
                OutlineReciprocalSuperlatticeEUnitCellColorExported     = OutlineReciprocalSuperlatticeEUnitCellColor,
                OutlineReciprocalSuperlatticeFUnitCellColorExported     = OutlineReciprocalSuperlatticeFUnitCellColor,
                ArrowA1sColorExported                                   = ArrowA1sColor,
                ArrowA1ColorExported                                    = ArrowA1Color,
                ArrowB1sColorExported                                   = ArrowB1sColor,
                ArrowB1ColorAExported                                   = ArrowB1ColorA,
                ArrowB1ColorBExported                                   = ArrowB1ColorB,
                ArrowB1ColorCExported                                   = ArrowB1ColorC,
                ArrowB1ColorDExported                                   = ArrowB1ColorD,
                ArrowB1ColorEExported                                   = ArrowB1ColorE,
                ArrowB1ColorFExported                                   = ArrowB1ColorF,
                RealCanvasColorExported                                 = RealCanvasColor,
                ReciprocalCanvasColorExported                           = ReciprocalCanvasColor,
                GridSubstrateColorExported                              = GridSubstrateColor,
                GridSuperlatticeColorExported                           = GridSuperlatticeColor,
                ArrowRealSubstrateLabelColorExported                    = ArrowRealSubstrateLabelColor,
                ArrowRealSuperlatticeLabelColorExported                 = ArrowRealSuperlatticeLabelColor,
                ArrowRecSubstrateLabelColorExported                     = ArrowRecSubstrateLabelColor,
                ArrowRecSuperlatticeLabelColorExported                  = ArrowRecSuperlatticeLabelColor,
                ScaleBarLatticeColorExported                            = ScaleBarLatticeColor,
                ScaleBarDiffractionColorExported						= ScaleBarDiffractionColor	
            };

            // Spot sizes are read from the ellipses on the reciprocal canvas rather than from
            // properties. Only Width and Height are kept, one list entry per ellipse in
            // enumeration order. Add requires ExportDataSquare to have created these lists
            // already.
            foreach (var ellipse in reciprocalCanvas.GetReciprocalSubstrateEllipses())
            {
                // Substrate spots go into their own list, separate from the six domain lists
                // below.
                exportData.ReciprocalEllipsesSubstrateExported.Add(new ReciprocalSubstrateEllipsesExport()
                {
                    Width  = ellipse.Width,
                    Height = ellipse.Height
                });
            }
            // Hexagonal domain A spots are stored in the list named Square because the export type
            // is shared. Domains B to F repeat the same pattern, each into its own list.
            foreach (var ellipse in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.A))
            {
                exportData.ReciprocalEllipsesSquareAExported.Add(new ReciprocalEllipsesSquareExport()
                {
                    Width  = ellipse.Width,
                    Height = ellipse.Height
                });
            }
            foreach (var ellipse in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.B))
            {
                exportData.ReciprocalEllipsesSquareBExported.Add(new ReciprocalEllipsesSquareExport()
                {
                    Width  = ellipse.Width,
                    Height = ellipse.Height
                });
            }
            foreach (var ellipse in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.C))
            {
                exportData.ReciprocalEllipsesSquareCExported.Add(new ReciprocalEllipsesSquareExport()
                {
                    Width  = ellipse.Width,
                    Height = ellipse.Height
                });
            }
            foreach (var ellipse in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.D))
            {
                exportData.ReciprocalEllipsesSquareDExported.Add(new ReciprocalEllipsesSquareExport()
                {
                    Width  = ellipse.Width,
                    Height = ellipse.Height
                });
            }
            foreach (var ellipse in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.E))
            {
                exportData.ReciprocalEllipsesSquareEExported.Add(new ReciprocalEllipsesSquareExport()
                {
                    Width  = ellipse.Width,
                    Height = ellipse.Height
                });
            }
            foreach (var ellipse in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.F))
            {
                exportData.ReciprocalEllipsesSquareFExported.Add(new ReciprocalEllipsesSquareExport()
                {
                    Width  = ellipse.Width,
                    Height = ellipse.Height
                });
            }

            // Returns the object with its scalar settings and all seven spot-size lists filled.
            return exportData;
        }
        /// <summary>
        /// Asks for a target path with "Model" as the suggested name and writes the XML only after
        /// the user confirms. The try block covers building the snapshot, opening the file and
        /// serializing, so any failure in those steps ends in the warning box.
        /// </summary>
        private void SaveAction(object obj)
        {
            try
            {
                var saveFileDialog = new SaveFileDialog
                {
                    Filter   = "Proleed file (*.proleed)|*.proleed|All files (*.*)|*.*",
                    FileName = "Model"
                };

                // ShowDialog returns bool?, and comparing with true treats both false and null as
                // a cancel, in which case nothing is written.
                if (saveFileDialog.ShowDialog() == true)
                {
                    // The snapshot is taken only after the dialog closes, so it reflects the state
                    // at the moment the user confirms.
                    var exportData = PopulateExportData();

                    // The serializer type must match the one in OpenSpecificModel, or saved files
                    // cannot be read back.
                    var serializer = new XmlSerializer(typeof(ExportDataSquare));
                    // StreamWriter creates or overwrites the chosen file, and disposing it at the
                    // end of the using block flushes the XML to disk.
                    using (var streamWriter = new StreamWriter(saveFileDialog.FileName))
                    {
                        serializer.Serialize(streamWriter, exportData);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from dialog, snapshot, file access or serialization is reported
                // with this single message.
                MessageBox.Show("Cannot save in this format.", "Warning", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
        /// <summary>
        /// Lets the user pick a model file and loads it through OpenSpecificModel. Cancelling does
        /// nothing.
        /// </summary>
        private void OpenAction(object obj)
        {
            var openFileDialog = new OpenFileDialog
            {
                Filter = "Proleed file (*.proleed)|*.proleed|All files (*.*)|*.*"
            };

            // The dialog result is nullable, so only an explicit true opens the file.
            if (openFileDialog.ShowDialog() == true)
            {
                // Only the load itself is guarded. A missing file, unreadable XML or a failed
                // resource lookup all end in the same warning.
                try
                {
                    OpenSpecificModel(openFileDialog.FileName);
                }
                catch (Exception)
                {
                    MessageBox.Show("Invalid image file.", "Input format", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        #endregion

        /// <summary>
        /// Handles a drag-and-drop onto the view. obj is expected to be the DragEventArgs of the
        /// drop, and only the first dropped file is used.
        /// </summary>
        private void FileDropAction(object obj)
        {
            try
            {
                // When the drop carries no file list, GetData returns null, and indexing it throws
                // a NullReferenceException. The catch below swallows that exception without a
                // message, so such drops are ignored.
                var filePath = ((string[])((DragEventArgs)obj).Data.GetData(DataFormats.FileDrop, false))[0];
                // Path.GetExtension returns the extension with its dot, and the comparison is
                // case-sensitive. For example, "a.proleed" is opened as a model, while "a.PROLEED"
                // or "a.png" goes to the image loader.
                if (System.IO.Path.GetExtension(filePath) == ".proleed")
                {
                    OpenSpecificModel(filePath);
                }
                else
                {
                    // Every other extension is treated as an image, so an unsupported file fails
                    // inside the bitmap decoder and reaches the catch below.
                    OpenSpecificImage(filePath);
                }
            }
            catch (Exception e)
            {
                // Null references, for example from a non-file drop, end silently. Every other
                // failure shows the warning.
                if (!(e is NullReferenceException))
                {
                    MessageBox.Show("Invalid input format.", "Input format", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// Reads a saved model and passes it on through the SubstrateTypeViewModel held as a
        /// resource of the main window. In each branch ExportData is assigned before Substrate, and
        /// the branches differ only in the Substrate value they set. A SubstrateType other than the
        /// three checked values leaves everything unchanged.
        /// </summary>
        private void OpenSpecificModel(string filePath)
        {
            var serializer = new XmlSerializer(typeof(ExportDataSquare));
            using (var streamReader = new StreamReader(filePath))
            {
                // Deserialize throws on malformed XML or a different root type. The exception
                // propagates to OpenAction or FileDropAction, which report it.
                var exportData  = (ExportDataSquare)serializer.Deserialize(streamReader);

                if (exportData.SubstrateType == Substrate.Square)
                {
                    // FindResource throws if the key is not present in the main window's resource
                    // lookup, so a model can only be loaded while that resource exists.
                    var substrateTypeVM    = (SubstrateTypeViewModel)Application.Current.MainWindow.FindResource("substrateTypeViewModel");
                    substrateTypeVM.ExportData = exportData;
                    substrateTypeVM.Substrate  = Substrate.Square;
                }
                else if (exportData.SubstrateType == Substrate.Hexagonal)
                {
                    // Restores a hexagonal model through the same resource. Like the other
                    // branches, it assigns ExportData before Substrate.
                    var substrateTypeVM = (SubstrateTypeViewModel)Application.Current.MainWindow.FindResource("substrateTypeViewModel");
                    substrateTypeVM.ExportData = exportData;
                    substrateTypeVM.Substrate  = Substrate.Hexagonal;

                }
                else if (exportData.SubstrateType == Substrate.Oblique)
                {
                    // An oblique model is routed the same way, with only the Substrate value
                    // changed.
                    var substrateTypeVM = (SubstrateTypeViewModel)Application.Current.MainWindow.FindResource("substrateTypeViewModel");
                    substrateTypeVM.ExportData = exportData;
                    substrateTypeVM.Substrate  = Substrate.Oblique;

                }
            }
        }

        /// <summary>
        /// Switches to black spots on a white background. It changes the colour of each spot's
        /// existing brush in place, so every spot's Fill must already be a SolidColorBrush or the
        /// cast throws.
        /// </summary>
        private void BrightDiffractionAction(object obj)
        {
            // OfType selects all hexagonal domain spots at once, regardless of domain. Substrate
            // spots are a separate element type and are handled next.
            foreach (var ellipse in reciprocalCanvas.Children.OfType<ReciprocalEllipseHex>())
            {
                ((SolidColorBrush)ellipse.Fill).Color = Colors.Black;
            }
            // Substrate spots are recoloured the same way so that the whole pattern matches.
            foreach (var ellipse in reciprocalCanvas.Children.OfType<ReciprocalSubstrate>())
            {
                ((SolidColorBrush)ellipse.Fill).Color = Colors.Black;
            }
            // SetCurrentValue changes the displayed background without replacing any binding set
            // on the property.
            reciprocalCanvas.SetCurrentValue(Panel.BackgroundProperty, Brushes.White);
        }
        /// <summary>
        /// The inverse of the bright scheme: white spots on a black background, again by mutating
        /// the existing brushes.
        /// </summary>
        private void DarkDiffractionAction(object obj)
        {

            // Every domain spot is turned white in one pass.
            foreach (var ellipse in reciprocalCanvas.Children.OfType<ReciprocalEllipseHex>())
            {
                ((SolidColorBrush)ellipse.Fill).Color = Colors.White;
            }
            // Substrate spots are turned white as well.
            foreach (var ellipse in reciprocalCanvas.Children.OfType<ReciprocalSubstrate>())
            {
                ((SolidColorBrush)ellipse.Fill).Color = Colors.White;
            }
            // Sets the black background through SetCurrentValue, so a binding on the property is
            // not replaced.
            reciprocalCanvas.SetCurrentValue(Panel.BackgroundProperty, Brushes.Black);
        }
        /// <summary>
        /// Restores the user's colours. Instead of mutating brushes, it gives each spot a new
        /// SolidColorBrush built from the domain's colour property. Later bright or dark switches
        /// then mutate these new brushes.
        /// </summary>
        private void ColoredDiffractionAction(object obj)
        {
            // Domain A spots take SpotsColorAHex. The following loops do the same for domains B to
            // F with their own colour properties.
            foreach (var ellipse in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.A))
            { 
                ellipse.Fill = new SolidColorBrush(SpotsColorAHex);
            }
            foreach (var ellipse in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.B))
            {
                ellipse.Fill = new SolidColorBrush(SpotsColorBHex);
            }
            foreach (var ellipse in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.C))
            {
                ellipse.Fill = new SolidColorBrush(SpotsColorCHex);
            }
            foreach (var ellipse in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.D))
            {
                ellipse.Fill = new SolidColorBrush(SpotsColorDHex);
            }
            foreach (var ellipse in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.E))
            {
                ellipse.Fill = new SolidColorBrush(SpotsColorEHex);
            }
            foreach (var ellipse in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.F))
            {
                ellipse.Fill = new SolidColorBrush(SpotsColorFHex);
            }
            // Substrate spots are matched by element type and take SpotsColorSubstrate.
            foreach (var ellipse in reciprocalCanvas.Children.OfType<ReciprocalSubstrate>())
            {
                ellipse.Fill = new SolidColorBrush(SpotsColorSubstrate);
            }
            // The background returns to the saved canvas colour, set through SetCurrentValue like
            // the other schemes.
            reciprocalCanvas.SetCurrentValue(Panel.BackgroundProperty, new SolidColorBrush(ReciprocalCanvasColor));
        }

        /// <summary>
        /// Loads an image file behind the reciprocal pattern. It sizes the image so its longer side
        /// fills 70 percent of the matching canvas side, then adds it to the canvas and resets its
        /// placement.
        /// </summary>
        private void OpenSpecificImage(string fileName)
        {
            // The image element is removed first because a WPF element can have only one parent,
            // and adding it a second time would throw.
            if (reciprocalCanvas.Children.Contains(diffractionImage))
            {
                reciprocalCanvas.Children.Remove(diffractionImage);
            }
            // BeginInit and EndInit group the property settings so the bitmap is created once with
            // all of them in place.
            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // new Uri requires an absolute path here. A relative path throws UriFormatException,
            // which the calling action reports.
            bitmapImage.UriSource = new Uri(fileName);
            // OnLoad reads the whole image into memory during EndInit, so the file is not kept
            // open after loading.
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;

            // ImageSrc receives the bitmap object before its initialisation finishes. Decoding
            // happens at EndInit on the next line, and a decode error propagates from there to the
            // caller.
            ImageSrc = bitmapImage;

            // After EndInit, Width and Height are available and are used for the sizing below.
            bitmapImage.EndInit();

            // For a landscape or square image, width is the constrained side. For example, an
            // 800-wide canvas and a 1000 by 500 image give ImageWidth 560 and height 560 * 500 /
            // 1000 = 280.
            if (bitmapImage.Width >= bitmapImage.Height)
            {
                ImageWidth = 0.7 * reciprocalCanvasWidth;
                // Writes the backing field and raises the change notification by hand, bypassing
                // the ImageHeight setter.
                imageHeight = ImageWidth * bitmapImage.Height / bitmapImage.Width;
                OnPropertyChanged(nameof(ImageHeight));
            }
            else
            {
                // For a portrait image, height is the constrained side. For example, a 600-high
                // canvas and a 400 by 800 image give ImageHeight 420 and width 420 * 400 / 800 =
                // 210.
                ImageHeight = 0.7 * reciprocalCanvasHeight;
                // As in the other branch, the dependent side goes to the backing field and only
                // the change notification is raised.
                imageWidth = ImageHeight * bitmapImage.Width / bitmapImage.Height;
                OnPropertyChanged(nameof(ImageWidth));
            }
            // These values are what OriginalImageViewAction returns the image to when the view is
            // reset.
            initialImageWidth = ImageWidth;
            initialImageHeight = ImageHeight;
            // The element's size is set before OriginalImageViewAction, which uses
            // diffractionImage.Width and Height to centre the image.
            diffractionImage.Width = ImageWidth;
            diffractionImage.Height = ImageHeight;

            // The image is added as the last child of the canvas.
            reciprocalCanvas.Children.Add(diffractionImage);
            // Resets angle, offsets, opacity and flips, and writes the resulting matrix into
            // diffImageTransform.
            OriginalImageViewAction(null);

            // Attaches the shared transform object. Later flip and reset actions change its
            // Matrix, which moves the image.
            diffractionImage.RenderTransform = diffImageTransform;

            
        }
        /// <summary>
        /// Lets the user pick an image and loads it with OpenSpecificImage. "All files" is the
        /// first filter, so it is the one selected when the dialog opens.
        /// </summary>
        private void UploadImageAction(object obj)
        {
            var openFileDialog = new OpenFileDialog
            {
                Filter = "All files (*.*)|*.*|PNG (*.png)|*.png|JPEG (*.jpeg)|*.jpeg|TIFF (*.tiff)|*.tiff|BMP (*.bmp)|*.bmp"
            };

            // Only an explicit true from the dialog continues, so cancelling leaves the current
            // image in place.
            if (openFileDialog.ShowDialog() == true)
            {
                // Decode or path errors from the loader are reported with a warning instead of
                // propagating.
                try
                {
                    OpenSpecificImage(openFileDialog.FileName);
                }
                catch (Exception)
                {
                    MessageBox.Show("Invalid inpur format.", "Input format", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// Returns the image to its loaded state: unrotated, initial size, centred, half
        /// transparent and not flipped. The matrix is then rebuilt from these values. ImageScaleX
        /// and ImageScaleY are read as they stand and are not assigned here.
        /// </summary>
        private void OriginalImageViewAction(object obj)
        {
            IsImageOnTop = false;
            ImageAngle = 0;
            ImageWidth = initialImageWidth;
            ImageHeight = initialImageHeight;
            // Centring uses the element's size. For example, on an 800 by 600 canvas a 560 by 280
            // image gets offsets 400 - 280 = 120 and 300 - 140 = 160.
            ImageXOff = reciprocalCanvasWidth / 2 - diffractionImage.Width / 2;
            ImageYOff = reciprocalCanvasHeight / 2 - diffractionImage.Height / 2;
            // Half opacity keeps both the image and the spots visible when the image overlays the
            // simulated pattern.
            ImageOpacity = 0.5;
            IsImageFlippedHorizontally = false;
            IsImageFlippedVertically = false;

            // The matrix is always rebuilt from the full parameter set rather than combined with
            // the previous one, so the order in which actions are applied does not accumulate.
            diffImageTransform.Matrix = DiffractionImage.DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
        }
        /// <summary>
        /// Toggles the horizontal flip and rebuilds the whole matrix from the current angle, scale,
        /// offsets and both flip flags.
        /// </summary>
        private void ImageFlipHorizontallyAction(object obj)
        {
            IsImageFlippedHorizontally = !IsImageFlippedHorizontally;
            diffImageTransform.Matrix = DiffractionImage.DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
        }
        /// <summary>
        /// Same as the horizontal flip, but for the vertical axis.
        /// </summary>
        private void ImageFlipVerticallyAction(object obj)
        {
            IsImageFlippedVertically = !IsImageFlippedVertically;
            diffImageTransform.Matrix = DiffractionImage.DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
        }
        /// <summary>
        /// Clears the image source and takes the element off the canvas. The initial size and the
        /// transform stay as they were, and the next load recomputes them.
        /// </summary>
        private void RemoveImageAction(object obj)
        {
            ImageSrc = null;
            reciprocalCanvas.Children.Remove(diffractionImage);
        }

        /// <summary>
        /// Writes the real-space view to an SVG file. It first asks for export options, then for a
        /// path, and then writes the layers in a fixed order. Because later SVG elements paint over
        /// earlier ones, this order sets which layer appears on top.
        /// </summary>
        private void ExportRealToSVGAction(object obj)
        {
            try
            {
                // Get export parameters from user
                var exportSVGWin = new View.ExportSVGWindow();

                // A cancelled options window ends the export before any file dialog is shown.
                if (exportSVGWin.ShowDialog() == true)
                {
                    // The options come from the window's view model. If the DataContext is any
                    // other type, the export stops without a message.
                    if (exportSVGWin.DataContext is ExportSVGViewModel exportSVGVM)
                    {
                        // Get path from user
                        var saveFileDialog = new SaveFileDialog
                        {
                            Filter   = "SVG (*.svg)|*.svg|All files (*.*)|*.*",
                            FileName = "Lattice"
                        };

                        if (saveFileDialog.ShowDialog() == true)
                        {
                            // Instantiate the writer
                            using var svgRenderer = new SVGRenderer(RealCanvasWidth, RealCanvasHeight, saveFileDialog.FileName, exportSVGVM.IsClipped, exportSVGVM.ExportWidth, exportSVGVM.ExportSVGunits, exportSVGVM.GroupObjects);
                            // The renderer is disposed when the enclosing block ends, after End
                            // has run. Begin is called before any content is written.
                            svgRenderer.Begin();
                            // Write the definitions
                            svgRenderer.SVGWriteRealDefinitions(RealSubstrateColorIn, RealSubstrateColorOut, OriginXOffsetSubstrate, OriginYOffsetSubstrate,
                                                                RealSuperlatticeColorIn, RealSuperlatticeColorOut, OriginXOffsetSuperlattice, OriginYOffsetSuperlattice);

                            // Write the background
                            svgRenderer.SVGWriteRealBackground(realCanvas);
                            // Write substrate Ellipses
                            if (ShowSubstrateGrid)
                            {
                                // The substrate grid is written before the substrate ellipses so
                                // that it lies beneath them.
                                svgRenderer.SVGWriteRealGridSubstrate(realCanvas);
                            }
                            // Substrate ellipses have no visibility flag here and are always
                            // written.
                            svgRenderer.SVGWriteRealSubstrateEllipses(realCanvas);
                            // Write superlattice Ellipses
                            if (ShowSuperlatticeGrid)
                            {
                                // The superlattice grid is written after the substrate spots, so
                                // it is drawn over them but under the superlattice spots.
                                svgRenderer.SVGWriteRealGridSuperlattice(realCanvas);
                            }
                            if (ShowSuperlattice)
                            {
                                // Superlattice spots appear only when the superlattice is shown,
                                // matching the on-screen view.
                                svgRenderer.SVGWriteRealSuperlatticeEllipses(realCanvas);
                            }
                            // Write substrate unit cell
                            if (ShowRealSubstrateUnitCell)
                            {
                                // Unit cells come after all the spots, so their outlines are drawn
                                // on top of them.
                                svgRenderer.SVGWriteRealUnitCellSubstrate(realSubstrateUnitCell);
                            }
                            // Write superlattice Unit cell
                            if (ShowRealSuperlatticeUnitCell)
                            {
                                // The superlattice cell is written after the substrate cell and
                                // overlaps it.
                                svgRenderer.SVGWriteRealUnitCellSuperlattice(realSuperlatticeUnitCell);
                            }
                            // Write the substrate arrows
                            if (ShowRealSubstrateArrows)
                            {
                                // Arrows come after the unit cells so they stay visible over the
                                // cell outlines.
                                svgRenderer.SVGWriteRealArrowSubstrate(realA1sArrow, realA2sArrow);
                            }
                            // Write the superlattice arrows
                            if (ShowRealSuperlatticeArrows)
                            {
                                // The superlattice arrows are written after the substrate arrows.
                                svgRenderer.SVGWriteRealArrowSuperlattice(realA1Arrow, realA2Arrow);
                            }
                            // Write the substrate arrows labels
                            if (ShowRealSubstrateArrows && ShowRealSubstrateArrowsLabel)
                            {
                                // Labels are written only when their arrows are also shown, so a
                                // label never appears without its arrow.
                                svgRenderer.SVGWriteRealArrowSubstrateLabels(a1ArrowLabel, a2ArrowLabel, ArrowRealSubstrateLabelColor, ArrowRealSubstrateFontSize);
                            }
                            // Write the superlattice arrows labels
                            if (ShowRealSuperlatticeArrows && ShowRealSuperlatticeArrowsLabel)
                            {
                                // The superlattice labels follow the same rule: they require both
                                // the arrow flag and the label flag.
                                svgRenderer.SVGWriteRealArrowSuperlatticeLabels(s1ArrowLabel, s2ArrowLabel, ArrowRealSuperlatticeLabelColor, ArrowRealSuperlatticeFontSize);
                            }
                            // Write the scalebar
                            if (ShowLatticeScale)
                            {
                                // The scale bar is written last among the content layers, so it is
                                // drawn over everything else.
                                svgRenderer.SVGWriteLatticeScalebar(latticeScaleBarLabel, latticeScaleBar, ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeFontSize,
                                                                    ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeColor);
                            }
                            // End grouping
                            svgRenderer.EndGrouping();
                            // Write the end of the svg file
                            svgRenderer.End();
                        }
                    }
                }


            }
            catch (Exception)
            {
                // Any exception from the windows, file creation or writing is reported with this
                // single message. Because the renderer is disposed by its using declaration, a
                // failure partway through still releases it.
                MessageBox.Show("Cannot save in this format.", "Warning", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
    }
}
