/*
 * Keeps the two canvases of the oblique view in step with user-set orders, spot sizes, outline and
 * arrow thicknesses, origin offsets and rotation angles. UpdateReciprocalOrder rebuilds the
 * reciprocal canvas from scratch. It takes a snapshot of the current spot sizes through
 * PopulateExportData, clears the canvas and regenerates the substrate spots and the four
 * superlattice domains at the new orders. It then copies the old sizes onto the spots at the same
 * grid positions and re-adds the overlay elements that Clear removed. Each property setter stores
 * its backing field, pushes the value onto the matching canvas element or helper, then raises
 * OnPropertyChanged so bindings refresh. The size setters also honour IsRatioFixed and refit the
 * selection rectangle around the selected element.
 */
using Microsoft.Win32;
using ProLEED.Model;
using ProLEED.Properties;
using ProLEED.View;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;


namespace ProLEED.ViewModel
{
    partial class ObliqueViewModel : ViewModelBase
    {
        /// <summary>
        /// Regenerates every reciprocal-space spot for new substrate and superlattice orders while
        /// keeping the sizes the user gave individual spots. Spots are matched by their position
        /// relative to the grid centre, so a spot keeps its size when the grid grows or shrinks
        /// around it.
        /// </summary>
        private void UpdateReciprocalOrder(int newSubstrateReciprocalSpaceOrder, int previousSubstrateReciprocalSpaceOrder, 
                                        int newSuperlatticeReciprocalSpaceOrder, int previousSuperlatticeOrder)
        {
            // The prompt appears only when this order actually changed and exceeds 49. A value
            // that was already above 49 and is passed again is accepted silently.
            if (newSubstrateReciprocalSpaceOrder != previousSubstrateReciprocalSpaceOrder && newSubstrateReciprocalSpaceOrder > 49 &&
                MessageBox.Show($"High orders are resource demanding. Do you want to proceed with {newSubstrateReciprocalSpaceOrder}?", 
                $"Substrate order: {newSubstrateReciprocalSpaceOrder}", 
                MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                // Returning here leaves the canvas and both orders untouched. Declining either
                // prompt therefore cancels the whole update, including a change to the other
                // order.
                return;
            }
            if (newSuperlatticeReciprocalSpaceOrder != previousSuperlatticeOrder && newSuperlatticeReciprocalSpaceOrder > 49 &&
                MessageBox.Show($"High orders are resource demanding. Do you want to proceed with {newSuperlatticeReciprocalSpaceOrder}?", 
                $"Superlattice order: {newSuperlatticeReciprocalSpaceOrder}", 
                MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }

            // The snapshot must be taken before the canvas is cleared, because it is the only
            // remaining record of the per-spot sizes being carried over.
            ExportDataSquare exportData = PopulateExportData();
            // Clear removes the unit cells, arrows, labels, scale bar and image along with the
            // spots, which is why all of them are added back further down.
            reciprocalCanvas.Children?.Clear();

            // If nothing was exported, new spots start at 300 by 300. Otherwise every freshly
            // added spot starts at the size of the first exported substrate spot, and any spot
            // that gets no carried-over size keeps this value.
            double ellipseWidth = 300;
            double ellipseHeight = 300;
            if (exportData.ReciprocalEllipsesSubstrateExported.Count > 0)
            {
                ellipseWidth = exportData.ReciprocalEllipsesSubstrateExported[0].Width;
                ellipseHeight = exportData.ReciprocalEllipsesSubstrateExported[0].Height;
            }

            reciprocalCanvas.AddSubstrateSpots(newSubstrateReciprocalSpaceOrder, B1s, B2s, Domain.A, SpotsColorSubstrate, ellipseWidth, ellipseHeight);


            // All four superlattice domains take their starting size from domain A's first
            // exported spot. The sizes of domains B to D are applied only later, by the copy loop.
            double ellipseWidthSquare = 300;
            double ellipseHeightSquare = 300;
            if (exportData.ReciprocalEllipsesSquareAExported.Count > 0)
            {
                ellipseWidthSquare = exportData.ReciprocalEllipsesSquareAExported[0].Width;
                ellipseHeightSquare = exportData.ReciprocalEllipsesSquareAExported[0].Height;
            }
            // The domains are added in the order D, C, B, A. The domain filters below separate
            // them by SelectedDomain, so the index arithmetic does not depend on this insertion
            // order.
            reciprocalCanvas.AddReciprocalEllipsesSquare(newSuperlatticeReciprocalSpaceOrder, B1, B2, Domain.D, SpotsColorD, ellipseWidthSquare, ellipseHeightSquare);
            reciprocalCanvas.AddReciprocalEllipsesSquare(newSuperlatticeReciprocalSpaceOrder, B1, B2, Domain.C, SpotsColorC, ellipseWidthSquare, ellipseHeightSquare);
            reciprocalCanvas.AddReciprocalEllipsesSquare(newSuperlatticeReciprocalSpaceOrder, B1, B2, Domain.B, SpotsColorB, ellipseWidthSquare, ellipseHeightSquare);
            reciprocalCanvas.AddReciprocalEllipsesSquare(newSuperlatticeReciprocalSpaceOrder, B1, B2, Domain.A, SpotsColorA, ellipseWidthSquare, ellipseHeightSquare);

            // These are existing field instances being re-attached, not new objects. Any styling
            // or thickness already set on them through the properties below survives the rebuild.
            reciprocalCanvas.Children.Add(reciprocalSubstrateUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeDUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeCUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeBUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeAUnitCell);
            reciprocalCanvas.Children.Add(selectReciprocalRectangle);
            reciprocalCanvas.Children.Add(reciprocalSelectedRectangleSquare);
            // Visibility is reapplied from the ShowDomain flags because the freshly created spots
            // do not inherit the hidden state of the spots that were cleared.
            reciprocalCanvas.HideSquare(Domain.D, ShowDomainD);
            reciprocalCanvas.HideSquare(Domain.C, ShowDomainC);
            reciprocalCanvas.HideSquare(Domain.B, ShowDomainB);
            reciprocalCanvas.HideSquare(Domain.A, ShowDomainA);

            // The lists keep canvas child order. The index arithmetic below assumes each list
            // holds a (2n+1)-by-(2n+1) grid stored row by row, where n is the order used to build
            // it.
            List<ReciprocalSubstrate> lstReciprocalSubstrate = reciprocalCanvas.Children.OfType<ReciprocalSubstrate>().ToList();

            List<ReciprocalEllipseSquare> lstReciEllipseSquareD = reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>().Where(x => x.SelectedDomain == Domain.D).ToList();
            List<ReciprocalEllipseSquare> lstReciEllipseSquareC = reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>().Where(x => x.SelectedDomain == Domain.C).ToList();
            List<ReciprocalEllipseSquare> lstReciEllipseSquareB = reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>().Where(x => x.SelectedDomain == Domain.B).ToList();
            List<ReciprocalEllipseSquare> lstReciEllipseSquareA = reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>().Where(x => x.SelectedDomain == Domain.A).ToList();


            //substrate update
            if (previousSubstrateReciprocalSpaceOrder < newSubstrateReciprocalSpaceOrder)
            {
                // Growing the grid: indxComb walks the (2p+1)^2 old sizes in order, and indx
                // places each one in the centred block of the larger new grid. Spots outside that
                // block keep the starting size chosen above.
                int indxComb = 0;
                for (int j = 0; j < 2 * previousSubstrateReciprocalSpaceOrder + 1; j++)
                {
                    for (int i = 0; i < 2 * previousSubstrateReciprocalSpaceOrder + 1; i++)
                    {
                        // The offset (n-p)(2n+2) equals (n-p) full rows of 2n+1 plus (n-p)
                        // columns, which skips to the first cell of the centred block. For
                        // example, with p=1 and n=2 the offset is 1*6=6, so old cell (j=0,i=0)
                        // goes to new index 6 (row 1, column 1), and old cell (j=2,i=2) goes to
                        // 6+10+2=18 (row 3, column 3) of the 5-by-5 grid.
                        int indx = (newSubstrateReciprocalSpaceOrder - previousSubstrateReciprocalSpaceOrder) * (2 * newSubstrateReciprocalSpaceOrder + 2)
                                + (2 * newSubstrateReciprocalSpaceOrder + 1) * j + i;
                        lstReciprocalSubstrate[indx].Width = exportData.ReciprocalEllipsesSubstrateExported[indxComb].Width;
                        lstReciprocalSubstrate[indx].Height = exportData.ReciprocalEllipsesSubstrateExported[indxComb].Height;
                        indxComb++;
                    }
                }

            }
            else 
            {
                // Shrinking the grid, or keeping the same order: the roles swap. indxComb walks
                // the new grid, and indx reads the centred block out of the larger exported list.
                // When the two orders are equal the offset is 0 and the stride matches, so sizes
                // are copied one to one.
                int indxComb = 0;
                for (int j = 0; j < 2 * newSubstrateReciprocalSpaceOrder + 1; j++)
                {
                    for (int i = 0; i < 2 * newSubstrateReciprocalSpaceOrder + 1; i++)
                    {
                        // The worked example mirrors the growing case: with p=2 and n=1, new cell
                        // (j=1,i=1) reads old index 6+5+1=12, the centre of the old 5-by-5 grid.
                        // Sizes of the outer ring are discarded.
                        int indx = (previousSubstrateReciprocalSpaceOrder - newSubstrateReciprocalSpaceOrder) * (2 * previousSubstrateReciprocalSpaceOrder + 2)
                                + (2 * previousSubstrateReciprocalSpaceOrder + 1) * j + i;
                        lstReciprocalSubstrate[indxComb].Width = exportData.ReciprocalEllipsesSubstrateExported[indx].Width;
                        lstReciprocalSubstrate[indxComb].Height = exportData.ReciprocalEllipsesSubstrateExported[indx].Height;
                        indxComb++;
                    }
                }
            }

            //square update
            if (previousSuperlatticeOrder < newSuperlatticeReciprocalSpaceOrder)
            {
                // Same centred-block mapping as for the substrate, applied with the superlattice
                // orders to all four domains in one pass. The method relies on every domain list
                // and every exported list having the same length.
                int indxComb = 0;
                for (int j = 0; j < 2 * previousSuperlatticeOrder + 1; j++)
                {
                    for (int i = 0; i < 2 * previousSuperlatticeOrder + 1; i++)
                    {
                        // For example, with p=0 and n=1 the single old spot of each domain goes to
                        // index 1*4=4, the centre of the new 3-by-3 grid.
                        int indx = (newSuperlatticeReciprocalSpaceOrder - previousSuperlatticeOrder) * (2 * newSuperlatticeReciprocalSpaceOrder + 2)
                                + (2 * newSuperlatticeReciprocalSpaceOrder + 1) * j + i;
                        lstReciEllipseSquareD[indx].Width = exportData.ReciprocalEllipsesSquareDExported[indxComb].Width;
                        lstReciEllipseSquareD[indx].Height = exportData.ReciprocalEllipsesSquareDExported[indxComb].Height;
                        lstReciEllipseSquareC[indx].Width = exportData.ReciprocalEllipsesSquareCExported[indxComb].Width;
                        lstReciEllipseSquareC[indx].Height = exportData.ReciprocalEllipsesSquareCExported[indxComb].Height;
                        lstReciEllipseSquareB[indx].Width = exportData.ReciprocalEllipsesSquareBExported[indxComb].Width;
                        lstReciEllipseSquareB[indx].Height = exportData.ReciprocalEllipsesSquareBExported[indxComb].Height;
                        lstReciEllipseSquareA[indx].Width = exportData.ReciprocalEllipsesSquareAExported[indxComb].Width;
                        lstReciEllipseSquareA[indx].Height = exportData.ReciprocalEllipsesSquareAExported[indxComb].Height;
                        indxComb++;
                    }
                }

            }
            else
            {
                int indxComb = 0;
                for (int j = 0; j < 2 * newSuperlatticeReciprocalSpaceOrder + 1; j++)
                {
                    for (int i = 0; i < 2 * newSuperlatticeReciprocalSpaceOrder + 1; i++)
                    {
                        // The index reads from the previous, larger grid using its stride 2p+1.
                        // With p=1 and n=0 the single new spot takes old index 1*4=4, the centre
                        // of the old 3-by-3 grid.
                        int indx = (previousSuperlatticeOrder - newSuperlatticeReciprocalSpaceOrder) * (2 * previousSuperlatticeOrder + 2)
                                + (2 * previousSuperlatticeOrder + 1) * j + i;
                        lstReciEllipseSquareA[indxComb].Width = exportData.ReciprocalEllipsesSquareAExported[indx].Width;
                        lstReciEllipseSquareA[indxComb].Height = exportData.ReciprocalEllipsesSquareAExported[indx].Height;
                        lstReciEllipseSquareB[indxComb].Width = exportData.ReciprocalEllipsesSquareBExported[indx].Width;
                        lstReciEllipseSquareB[indxComb].Height = exportData.ReciprocalEllipsesSquareBExported[indx].Height;
                        lstReciEllipseSquareC[indxComb].Width = exportData.ReciprocalEllipsesSquareCExported[indx].Width;
                        lstReciEllipseSquareC[indxComb].Height = exportData.ReciprocalEllipsesSquareCExported[indx].Height;
                        lstReciEllipseSquareD[indxComb].Width = exportData.ReciprocalEllipsesSquareDExported[indx].Width;
                        lstReciEllipseSquareD[indxComb].Height = exportData.ReciprocalEllipsesSquareDExported[indx].Height;
                        indxComb++;
                    }
                }
            }
            // The arrows, labels and scale bar are added after all spots. With no ZIndex set,
            // later Canvas children draw above earlier ones, so these overlays stay visible over
            // the spots.
            reciprocalCanvas.Children.Add(reciprocalB1sArrow);
            reciprocalCanvas.Children.Add(reciprocalB2sArrow);

            reciprocalCanvas.Children.Add(reciprocalB1ArrowD);
            reciprocalCanvas.Children.Add(reciprocalB2ArrowD);
            reciprocalCanvas.Children.Add(reciprocalB1ArrowC);
            reciprocalCanvas.Children.Add(reciprocalB2ArrowC);
            reciprocalCanvas.Children.Add(reciprocalB1ArrowB);
            reciprocalCanvas.Children.Add(reciprocalB2ArrowB);
            reciprocalCanvas.Children.Add(reciprocalB1ArrowA);
            reciprocalCanvas.Children.Add(reciprocalB2ArrowA);

            reciprocalCanvas.Children.Add(a1ArrowRecLabel);
            reciprocalCanvas.Children.Add(a2ArrowRecLabel);
            reciprocalCanvas.Children.Add(s1ArrowRecLabel);
            reciprocalCanvas.Children.Add(s2ArrowRecLabel);

            reciprocalCanvas.Children.Add(diffractionScaleBar);
            reciprocalCanvas.Children.Add(diffractionScaleBarLabel);

            // The diffraction image is re-added only when an image source is set. With no source,
            // the canvas is left without the image element.
            if (ImageSrc != null)
            {
                reciprocalCanvas.Children.Add(diffractionImage);
            }
        }

        /// <summary>
        /// Only stores the mode and notifies. The mode takes effect when the next substrate width
        /// or height is set and is passed to UpdateSpotSizes.UpdateSubstrate.
        /// </summary>
        public SpotSizesSubstrate SpotSizesSubstrateMode
        {
            get => spotSizesSubstrateMode;
            set
            {
                spotSizesSubstrateMode = value;
                OnPropertyChanged("SpotSizesSubstrateMode");
            }
        }

        /// <summary>
        /// Read through its backing field by the superlattice size setters. Changing the mode alone
        /// does not resize any spot.
        /// </summary>
        public SpotSizes SpotSizesMode
        {
            get => spotSizesMode;
            set
            {
                spotSizesMode = value;
                OnPropertyChanged("SpotSizesMode");
            }
        }

        /// <summary>
        /// Both offsets are passed on every change, so setting X redraws the substrate origin with
        /// the Y value already stored, and the reverse for the Y setter.
        /// </summary>
        public double OriginXOffsetSubstrate
        {
            get => originXOffsetSubstrate;
            set
            {
                originXOffsetSubstrate = value;
                realCanvas.UpdateSubstrateOrigin(OriginXOffsetSubstrate, OriginYOffsetSubstrate);
                OnPropertyChanged("OriginXOffsetSubstrate");
            }
        }
        public double OriginYOffsetSubstrate
        {
            get => originYOffsetSubstrate;
            set
            {
                originYOffsetSubstrate = value;
                realCanvas.UpdateSubstrateOrigin(OriginXOffsetSubstrate, OriginYOffsetSubstrate);
                OnPropertyChanged("OriginYOffsetSubstrate");
            }
        }

        /// <summary>
        /// Mirrors the substrate offsets for the superlattice origin on the real-space canvas.
        /// </summary>
        public double OriginXOffsetSuperlattice
        {
            get => originXOffsetSuperlattice;
            set
            {
                originXOffsetSuperlattice = value;
                realCanvas.UpdateSuperlatticeOrigin(OriginXOffsetSuperlattice, OriginYOffsetSuperlattice);
                OnPropertyChanged("OriginXOffsetSuperlattice");
            }
        }
        public double OriginYOffsetSuperlattice
        {
            get => originYOffsetSuperlattice;
            set
            {
                originYOffsetSuperlattice = value;
                realCanvas.UpdateSuperlatticeOrigin(OriginXOffsetSuperlattice, OriginYOffsetSuperlattice);
                OnPropertyChanged("OriginYOffsetSuperlattice");
            }
        }

        /// <summary>
        /// Sets the stroke directly on the stored unit-cell shape. Because UpdateReciprocalOrder
        /// re-adds the same instances, the reciprocal thicknesses below also persist across a
        /// rebuild.
        /// </summary>
        public double OutlineUnitCellRealSubstrateThickness
        {
            get => outlineUnitCellRealSubstrateThickness;
            set
            {
                outlineUnitCellRealSubstrateThickness = value;
                realSubstrateUnitCell.StrokeThickness = OutlineUnitCellRealSubstrateThickness;
                OnPropertyChanged("OutlineUnitCellRealSubstrateThickness");
            }
        }
        public double OutlineUnitCellRealSuperlatticeThickness
        {
            get => outlineUnitCellRealSuperlatticeThickness;
            set
            {
                outlineUnitCellRealSuperlatticeThickness = value;
                realSuperlatticeUnitCell.StrokeThickness = OutlineUnitCellRealSuperlatticeThickness;
                OnPropertyChanged("OutlineUnitCellRealSuperlatticeThickness");
            }
        }
        public double OutlineUnitCellReciprocalSubstrateThickness
        {
            get => outlineUnitCellReciprocalSubstrateThickness;
            set
            {
                outlineUnitCellReciprocalSubstrateThickness = value;
                reciprocalSubstrateUnitCell.StrokeThickness = OutlineUnitCellReciprocalSubstrateThickness;
                OnPropertyChanged("OutlineUnitCellReciprocalSubstrateThickness");
            }
        }
        public double OutlineUnitCellReciprocalSuperlatticeAThickness
        {
            get => outlineUnitCellReciprocalSuperlatticeAThickness;
            set
            {
                outlineUnitCellReciprocalSuperlatticeAThickness = value;
                reciprocalSuperlatticeAUnitCell.StrokeThickness = OutlineUnitCellReciprocalSuperlatticeAThickness;
                OnPropertyChanged("OutlineUnitCellReciprocalSuperlatticeAThickness");
            }
        }
        public double OutlineUnitCellReciprocalSuperlatticeBThickness
        {
            get => outlineUnitCellReciprocalSuperlatticeBThickness;
            set
            {
                outlineUnitCellReciprocalSuperlatticeBThickness = value;
                reciprocalSuperlatticeBUnitCell.StrokeThickness = OutlineUnitCellReciprocalSuperlatticeBThickness;
                OnPropertyChanged("OutlineUnitCellReciprocalSuperlatticeBThickness");
            }
        }
        public double OutlineUnitCellReciprocalSuperlatticeCThickness
        {
            get => outlineUnitCellReciprocalSuperlatticeCThickness;
            set
            {
                outlineUnitCellReciprocalSuperlatticeCThickness = value;
                reciprocalSuperlatticeCUnitCell.StrokeThickness = OutlineUnitCellReciprocalSuperlatticeCThickness;
                OnPropertyChanged("OutlineUnitCellReciprocalSuperlatticeCThickness");
            }
        }
        public double OutlineUnitCellReciprocalSuperlatticeDThickness
        {
            get => outlineUnitCellReciprocalSuperlatticeDThickness;
            set
            {
                outlineUnitCellReciprocalSuperlatticeDThickness = value;
                reciprocalSuperlatticeDUnitCell.StrokeThickness = OutlineUnitCellReciprocalSuperlatticeDThickness;
                OnPropertyChanged("OutlineUnitCellReciprocalSuperlatticeDThickness");
            }
        }

        /// <summary>
        /// Unlike the unit-cell thicknesses, this goes through the real canvas, which applies it to
        /// the substrate outlines it holds.
        /// </summary>
        public double OutlineSubstrateThickness
        {
            get => outlineSubstrateThickness;
            set
            {
                outlineSubstrateThickness = value;
                realCanvas.ChangeSubstrateOutlineThickness(OutlineSubstrateThickness);
                OnPropertyChanged("OutlineSubstrateThickness");
            }
        }

        public double OutlineSuperlatticeThickness
        {
            get => outlineSuperlatticeThickness;
            set
            {
                outlineSuperlatticeThickness = value;
                realCanvas.ChangeSuperlatticeOutlineThickness(OutlineSuperlatticeThickness);
                OnPropertyChanged("OutlineSuperlatticeThickness");
            }
        }

        /// <summary>
        /// Despite the B1 in the name, this one value sets the stroke of both the B1 and B2 arrows
        /// of domain A. The B, C and D variants below do the same for their own domain.
        /// </summary>
        public double B1ArrowThicknessA
        {
            get => b1ArrowThicknessA;
            set
            {
                b1ArrowThicknessA = value;
                reciprocalB1ArrowA.StrokeThickness = b1ArrowThicknessA;
                reciprocalB2ArrowA.StrokeThickness = b1ArrowThicknessA;
                OnPropertyChanged("B1ArrowThicknessA");
            }
        }
        public double B1ArrowThicknessB
        {
            get => b1ArrowThicknessB;
            set
            {
                b1ArrowThicknessB = value;
                reciprocalB1ArrowB.StrokeThickness = b1ArrowThicknessB;
                reciprocalB2ArrowB.StrokeThickness = b1ArrowThicknessB;
                OnPropertyChanged("B1ArrowThicknessB");
            }
        }
        public double B1ArrowThicknessC
        {
            get => b1ArrowThicknessC;
            set
            {
                b1ArrowThicknessC = value;
                reciprocalB1ArrowC.StrokeThickness = b1ArrowThicknessC;
                reciprocalB2ArrowC.StrokeThickness = b1ArrowThicknessC;
                OnPropertyChanged("B1ArrowThicknessC");
            }
        }
        public double B1ArrowThicknessD
        {
            get => b1ArrowThicknessD;
            set
            {
                b1ArrowThicknessD = value;
                reciprocalB1ArrowD.StrokeThickness = b1ArrowThicknessD;
                reciprocalB2ArrowD.StrokeThickness = b1ArrowThicknessD;
                OnPropertyChanged("B1ArrowThicknessD");
            }
        }

        /// <summary>
        /// Sets the substrate reciprocal arrows B1s and B2s together from one value.
        /// </summary>
        public double B1sArrowThickness
        {
            get => b1sArrowThickness;
            set
            {
                b1sArrowThickness = value;
                reciprocalB1sArrow.StrokeThickness = b1sArrowThickness;
                reciprocalB2sArrow.StrokeThickness = b1sArrowThickness;
                OnPropertyChanged("B1sArrowThickness");
            }
        }

        /// <summary>
        /// Sets the real-space substrate arrows A1s and A2s together from one value, while
        /// A1ArrowThickness below does the same for A1 and A2.
        /// </summary>
        public double A1sArrowThickness
        {
            get => a1sArrowThickness;
            set
            {
                a1sArrowThickness = value;
                realA1sArrow.StrokeThickness = a1sArrowThickness;
                realA2sArrow.StrokeThickness = a1sArrowThickness;
                OnPropertyChanged("A1sArrowThickness");
            }
        }

        public double A1ArrowThickness
        {
            get => a1ArrowThickness;
            set
            {
                a1ArrowThickness = value;
                realA1Arrow.StrokeThickness = a1ArrowThickness;
                realA2Arrow.StrokeThickness = a1ArrowThickness;
                OnPropertyChanged("A1ArrowThickness");
            }
        }

        /// <summary>
        /// With IsRatioFixed the height field is written directly rather than through its setter,
        /// which avoids the two setters calling each other. Its change notification is raised here
        /// by hand instead.
        /// </summary>
        public double ReciprocalSubstrateWidth
        {
            get => reciprocalSubstrateWidth;
            set
            {
                reciprocalSubstrateWidth = value;
                if (IsRatioFixed)
                {
                    reciprocalSubstrateHeight = value;
                    OnPropertyChanged("ReciprocalSubstrateHeight");
                }
                // All resizing happens in UpdateSpotSizes, which decides from the mode whether to
                // change only the selected substrate spot or more of them. The selection rectangle
                // is refitted only afterwards, so it follows the already resized spot.
                UpdateSpotSizes.UpdateSubstrate(SpotSizesSubstrateMode, reciprocalCanvas, ReciprocalSubstrateWidth, ReciprocalSubstrateHeight, SelectedReciprocalSubstrate);
                OnPropertyChanged("ReciprocalSubstrateWidth");

                // The rectangle is refitted only when the current selection is a reciprocal
                // substrate spot. For any other selection the rectangle is left where it is.
                if (SelectedObject is ReciprocalSubstrate reciSub)
                {
                    Rectangles.ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciSub);
                }
            }
        }
        /// <summary>
        /// Mirror of ReciprocalSubstrateWidth, with width and height swapped under IsRatioFixed.
        /// </summary>
        public double ReciprocalSubstrateHeight
        {
            get => reciprocalSubstrateHeight;
            set
            {
                reciprocalSubstrateHeight = value;
                if (IsRatioFixed)
                {
                    reciprocalSubstrateWidth = value;
                    OnPropertyChanged("ReciprocalSubstrateWidth");
                }
                UpdateSpotSizes.UpdateSubstrate(SpotSizesSubstrateMode, reciprocalCanvas, ReciprocalSubstrateWidth,
                    ReciprocalSubstrateHeight, SelectedReciprocalSubstrate);

                OnPropertyChanged("ReciprocalSubstrateHeight");

                if (SelectedObject is ReciprocalSubstrate reciSub)
                {
                    Rectangles.ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciSub);
                }
            }
        }

        /// <summary>
        /// When the selection is not a superlattice spot, the value is dropped: the field keeps its
        /// old value and no change is notified, so a bound control can show a number the view model
        /// did not store.
        /// </summary>
        public double ReciprocalSuperlatticeWidth
        {
            get => reciprocalSuperlatticeWidth;
            set
            {
                if (SelectedObject is ReciprocalEllipseSquare reciEllipse)
                {
                    reciprocalSuperlatticeWidth = value;
                    if (IsRatioFixed)
                    {
                        reciprocalSuperlatticeHeight = value;
                        OnPropertyChanged("ReciprocalSuperlatticeHeight");
                    }

                    // The selected ellipse is passed as the reference spot, and spotSizesMode
                    // decides how far beyond it the new size is applied.
                    UpdateSpotSizes.UpdateSuperlattice(spotSizesMode, reciprocalCanvas, ReciprocalSuperlatticeWidth, 
                                                        ReciprocalSuperlatticeHeight, reciEllipse);
                    OnPropertyChanged("ReciprocalSuperlatticeWidth");

                    if (SelectedObject is ReciprocalEllipseSquare reciEllipseSq)
                    {
                        Rectangles.ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciEllipseSq);
                    }
                }
            }
        }

        /// <summary>
        /// Same guard and ratio handling as the width setter, with the roles of width and height
        /// swapped.
        /// </summary>
        public double ReciprocalSuperlatticeHeight
        {
            get => reciprocalSuperlatticeHeight;
            set
            {
                if (SelectedObject is ReciprocalEllipseSquare reciEllipse)
                {
                    reciprocalSuperlatticeHeight = value;
                    if (IsRatioFixed)
                    {
                        reciprocalSuperlatticeWidth = value;
                        OnPropertyChanged("ReciprocalSuperlatticeWidth");
                    }

                    UpdateSpotSizes.UpdateSuperlattice(spotSizesMode, reciprocalCanvas, ReciprocalSuperlatticeWidth,
                                                        ReciprocalSuperlatticeHeight, reciEllipse);
                    OnPropertyChanged("ReciprocalSuperlatticeHeight");

                    if (SelectedObject is ReciprocalEllipseSquare reciEllipseSq)
                    {
                        Rectangles.ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciEllipseSq);
                    }
                }
            }
        }

        /// <summary>
        /// Real-space sizes are applied through UpdateLatticeSizes for the whole superlattice, with
        /// no mode and no selection needed. Only the refit of the selection rectangle depends on
        /// SelectedRealEllipse.
        /// </summary>
        public double RealSuperlatticeWidth
        {
            get => realSuperlatticeWidth;
            set
            {
                realSuperlatticeWidth = value;
                if (IsRatioFixed)
                {
                    realSuperlatticeHeight = value;
                    OnPropertyChanged("RealSuperlatticeHeight");
                }
                UpdateLatticeSizes.UpdateSuperlattice(realCanvas, RealSuperlatticeWidth, RealSuperlatticeHeight);
                OnPropertyChanged("RealSuperlatticeWidth");

                if (SelectedRealEllipse != null)
                {
                    Rectangles.RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, SelectedRealEllipse);
                }
            }
        }
        /// <summary>
        /// Mirror of RealSuperlatticeWidth. Under IsRatioFixed both dimensions become this value
        /// before the canvas is updated.
        /// </summary>
        public double RealSuperlatticeHeight
        {
            get => realSuperlatticeHeight;
            set
            {
                realSuperlatticeHeight = value;
                if (IsRatioFixed)
                {
                    realSuperlatticeWidth = value;
                    OnPropertyChanged("RealSuperlatticeWidth");
                }
                UpdateLatticeSizes.UpdateSuperlattice(realCanvas, RealSuperlatticeWidth, RealSuperlatticeHeight);
                OnPropertyChanged("RealSuperlatticeHeight");

                if (SelectedRealEllipse != null)
                {
                    Rectangles.RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, SelectedRealEllipse);
                }
            }
        }

        /// <summary>
        /// Same pattern for the real-space substrate. The selection rectangle is refitted only when
        /// a real substrate element is selected.
        /// </summary>
        public double RealSubstrateWidth
        {
            get => realSubstrateWidth;
            set
            {
                realSubstrateWidth = value;
                if (IsRatioFixed)
                {
                    realSubstrateHeight = value;
                    OnPropertyChanged("RealSubstrateHeight");
                }

                UpdateLatticeSizes.UpdateSubstrate(realCanvas, RealSubstrateWidth, RealSubstrateHeight);
                OnPropertyChanged("RealSubstrateWidth");

                if (SelectedRealSubstrate != null)
                {
                    Rectangles.RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, SelectedRealSubstrate);
                }
            }
        }

        /// <summary>
        /// Mirror of RealSubstrateWidth, with width and height swapped under IsRatioFixed.
        /// </summary>
        public double RealSubstrateHeight
        {
            get => realSubstrateHeight;
            set
            {
                realSubstrateHeight = value;
                if (IsRatioFixed)
                {
                    realSubstrateWidth = value;
                    OnPropertyChanged("RealSubstrateWidth");
                }

                UpdateLatticeSizes.UpdateSubstrate(realCanvas, RealSubstrateWidth, RealSubstrateHeight);
                OnPropertyChanged("RealSubstrateHeight");
                
                if (SelectedRealSubstrate != null)
                {
                    Rectangles.RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, SelectedRealSubstrate);
                }
            }
        }

        /// <summary>
        /// A new RotateTransform is assigned to every substrate element on the canvas at that
        /// moment, replacing any render transform it had. The angle is absolute, not added to the
        /// previous one.
        /// </summary>
        public double RealSubstrateAngle
        {
            get => realSubstrateAngle;
            set
            {
                realSubstrateAngle = value;

                foreach (RealSubstrate realSubstrate in realCanvas.Children.OfType<RealSubstrate>())
                {
                    // Substrate elements added to the canvas later are not rotated by this setter.
                    realSubstrate.RenderTransform = new RotateTransform(RealSubstrateAngle);
                }
                OnPropertyChanged("RealSubstrateAngle");
            }
        }

        /// <summary>
        /// Same absolute rotation for every real-space superlattice ellipse currently on the
        /// canvas, replacing its existing render transform.
        /// </summary>
        public double RealSuperlatticeAngle
        {
            get => realSuperlatticeAngle;
            set
            {
                realSuperlatticeAngle = value;

                foreach (RealEllipse realEllipse in realCanvas.Children.OfType<RealEllipse>())
                {
                    realEllipse.RenderTransform = new RotateTransform(RealSuperlatticeAngle);
                }
                OnPropertyChanged("RealSuperlatticeAngle");
            }
        }
    }
}
