using System;
using System.Windows;
using System.Windows.Media;

using ProLEED.Model;

namespace ProLEED.ViewModel
{
    /// <summary>
    /// The ViewModel implementation of the Lattice Simulator tool with hexagonal layout.
    /// </summary>
    partial class HexagonalViewModel : ViewModelBase
    {
        /// <summary>
        /// Obtains and sets the color of the reciprocal substrate unit in the diffraction space.
        /// </summary>
        public Color OutlineReciprocalSubstrateUnitCellColor
        {
            get { return outlineReciprocalSubstrateUnitCellColor; }
            set
            {
                outlineReciprocalSubstrateUnitCellColor = value;
                // A new brush is built on every set instead of recolouring the existing one. That
                // way the change does not depend on whether the current Stroke brush can be
                // modified.
                reciprocalSubstrateUnitCell.Stroke = new SolidColorBrush(OutlineReciprocalSubstrateUnitCellColor);
                OnPropertyChanged("OutlineReciprocalSubstrateUnitCellColor");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the reciprocal unit cell of the A domain in the diffraction space.
        /// </summary>
        public Color OutlineReciprocalSuperlatticeAUnitCellColor
        {
            get { return outlineReciprocalSuperlatticeAUnitCellColor; }
            set
            {
                outlineReciprocalSuperlatticeAUnitCellColor = value;
                reciprocalSuperlatticeAUnitCell.Stroke = new SolidColorBrush(OutlineReciprocalSuperlatticeAUnitCellColor);
                OnPropertyChanged("OutlineReciprocalSuperlatticeAUnitCellColor");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the reciprocal unit cell of the B domain in the diffraction space.
        /// </summary>
        public Color OutlineReciprocalSuperlatticeBUnitCellColor
        {
            get { return outlineReciprocalSuperlatticeBUnitCellColor; }
            set
            {
                outlineReciprocalSuperlatticeBUnitCellColor = value;
                reciprocalSuperlatticeBUnitCell.Stroke = new SolidColorBrush(OutlineReciprocalSuperlatticeBUnitCellColor);
                OnPropertyChanged("OutlineReciprocalSuperlatticeBUnitCellColor");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the reciprocal unit cell of the C domain in the diffraction space.
        /// </summary>
        public Color OutlineReciprocalSuperlatticeCUnitCellColor
        {
            get { return outlineReciprocalSuperlatticeCUnitCellColor; }
            set
            {
                outlineReciprocalSuperlatticeCUnitCellColor = value;
                reciprocalSuperlatticeCUnitCell.Stroke = new SolidColorBrush(OutlineReciprocalSuperlatticeCUnitCellColor);
                OnPropertyChanged("OutlineReciprocalSuperlatticeCUnitCellColor");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the reciprocal unit cell of the D domain in the diffraction space.
        /// </summary>
        public Color OutlineReciprocalSuperlatticeDUnitCellColor
        {
            get { return outlineReciprocalSuperlatticeDUnitCellColor; }
            set
            {
                outlineReciprocalSuperlatticeDUnitCellColor = value;
                reciprocalSuperlatticeDUnitCell.Stroke = new SolidColorBrush(OutlineReciprocalSuperlatticeDUnitCellColor);
                OnPropertyChanged("OutlineReciprocalSuperlatticeDUnitCellColor");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the reciprocal unit cell of the E domain in the diffraction space.
        /// </summary>
        public Color OutlineReciprocalSuperlatticeEUnitCellColor
        {
            get { return outlineReciprocalSuperlatticeEUnitCellColor; }
            set
            {
                outlineReciprocalSuperlatticeEUnitCellColor = value;
                reciprocalSuperlatticeEUnitCell.Stroke = new SolidColorBrush(OutlineReciprocalSuperlatticeEUnitCellColor);
                OnPropertyChanged("OutlineReciprocalSuperlatticeEUnitCellColor");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the reciprocal unit cell of the F domain in the diffraction space.
        /// </summary>
        public Color OutlineReciprocalSuperlatticeFUnitCellColor
        {
            get { return outlineReciprocalSuperlatticeFUnitCellColor; }
            set
            {
                outlineReciprocalSuperlatticeFUnitCellColor = value;
                reciprocalSuperlatticeFUnitCell.Stroke = new SolidColorBrush(OutlineReciprocalSuperlatticeFUnitCellColor);
                OnPropertyChanged("OutlineReciprocalSuperlatticeFUnitCellColor");
            }
        }

        /// <summary>
        /// Obtains and sets the text color of the real substrate vector labels in the real space.
        /// </summary>
        public Color ArrowRealSubstrateLabelColor
        {
            get { return arrowRealSubstrateLabelColor; }
            set
            {
                arrowRealSubstrateLabelColor = value;
                // Both labels of the pair share one colour, but each gets its own brush instance.
                a1ArrowLabel.Foreground = new SolidColorBrush(ArrowRealSubstrateLabelColor);
                a2ArrowLabel.Foreground = new SolidColorBrush(ArrowRealSubstrateLabelColor);
                OnPropertyChanged("ArrowRealSubstrateLabelColor");
            }
        
        }

        /// <summary>
        /// Obtains and sets the text color of the real superlattice vector labels in the real space.
        /// </summary>
        public Color ArrowRealSuperlatticeLabelColor
        {
            get { return arrowRealSuperlatticeLabelColor; }
            set
            {
                arrowRealSuperlatticeLabelColor = value;
                s1ArrowLabel.Foreground = new SolidColorBrush(ArrowRealSuperlatticeLabelColor);
                s2ArrowLabel.Foreground = new SolidColorBrush(ArrowRealSuperlatticeLabelColor);
                OnPropertyChanged("ArrowRealSuperlatticeLabelColor");
            }
        }

        /// <summary>
        /// Obtains and sets the text color of the reciprocal substrate vector labels in the diffraction space.
        /// </summary>
        public Color ArrowRecSubstrateLabelColor
        {
            get { return arrowRecSubstrateLabelColor; }
            set
            {
                arrowRecSubstrateLabelColor = value;
                a1ArrowRecLabel.Foreground = new SolidColorBrush(ArrowRecSubstrateLabelColor);
                a2ArrowRecLabel.Foreground = new SolidColorBrush(ArrowRecSubstrateLabelColor);
                OnPropertyChanged("ArrowRecSubstrateLabelColor");
            }
        }

        /// <summary>
        /// Obtains and sets the text color of the reciprocal superlattice vector labels in the diffraction space.
        /// </summary>
        public Color ArrowRecSuperlatticeLabelColor
        {
            get { return arrowRecSuperlatticeLabelColor; }
            set
            {
                arrowRecSuperlatticeLabelColor = value;
                s1ArrowRecLabel.Foreground = new SolidColorBrush(ArrowRecSuperlatticeLabelColor);
                s2ArrowRecLabel.Foreground = new SolidColorBrush(ArrowRecSuperlatticeLabelColor);
                OnPropertyChanged("ArrowRecSuperlatticeLabelColor");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the real substrate vector arrows in the real space.
        /// </summary>
        public Color ArrowA1sColor
        {
            get { return arrowA1sColor; }
            set
            {
                arrowA1sColor = value;
                // One colour drives both substrate arrows, realA1sArrow and realA2sArrow. The A1s
                // in the property name covers both of them.
                realA1sArrow.Stroke = new SolidColorBrush(arrowA1sColor);
                realA2sArrow.Stroke = new SolidColorBrush(arrowA1sColor);
                OnPropertyChanged("ArrowA1sColor");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the real superlattice vector arrows in the real space.
        /// </summary>
        public Color ArrowA1Color
        {
            get { return arrowA1Color; }
            set
            {
                arrowA1Color = value;
                // One colour drives both superlattice arrows, realA1Arrow and realA2Arrow.
                realA1Arrow.Stroke = new SolidColorBrush(arrowA1Color);
                realA2Arrow.Stroke = new SolidColorBrush(arrowA1Color);
                OnPropertyChanged("ArrowA1Color");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the reciprocal substrate vector arrows in the diffraction space.
        /// </summary>
        public Color ArrowB1sColor
        {
            get { return arrowB1sColor; }
            set
            {
                arrowB1sColor = value;
                // One colour drives both reciprocal substrate arrows.
                reciprocalB1sArrow.Stroke = new SolidColorBrush(arrowB1sColor);
                reciprocalB2sArrow.Stroke = new SolidColorBrush(arrowB1sColor);
                OnPropertyChanged("ArrowB1sColor");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the reciprocal vector arrows of the A domain in the diffraction space.
        /// </summary>
        public Color ArrowB1ColorA
        {
            get { return arrowB1ColorA; }
            set
            {
                arrowB1ColorA = value;
                // Only the domain A arrows get this colour. Each domain has its own colour
                // property.
                reciprocalB1ArrowA.Stroke = new SolidColorBrush(arrowB1ColorA);
                reciprocalB2ArrowA.Stroke = new SolidColorBrush(arrowB1ColorA);
                OnPropertyChanged("ArrowB1ColorA");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the reciprocal vector arrows of the B domain in the diffraction space.
        /// </summary>
        public Color ArrowB1ColorB
        {
            get { return arrowB1ColorB; }
            set
            {
                arrowB1ColorB = value;
                reciprocalB1ArrowB.Stroke = new SolidColorBrush(arrowB1ColorB);
                reciprocalB2ArrowB.Stroke = new SolidColorBrush(arrowB1ColorB);
                OnPropertyChanged("ArrowB1ColorB");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the reciprocal vector arrows of the C domain in the diffraction space.
        /// </summary>
        public Color ArrowB1ColorC
        {
            get { return arrowB1ColorC; }
            set
            {
                arrowB1ColorC = value;
                reciprocalB1ArrowC.Stroke = new SolidColorBrush(arrowB1ColorC);
                reciprocalB2ArrowC.Stroke = new SolidColorBrush(arrowB1ColorC);
                OnPropertyChanged("ArrowB1ColorC");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the reciprocal vector arrows of the D domain in the diffraction space.
        /// </summary>
        public Color ArrowB1ColorD
        {
            get { return arrowB1ColorD; }
            set
            {
                arrowB1ColorD = value;
                reciprocalB1ArrowD.Stroke = new SolidColorBrush(arrowB1ColorD);
                reciprocalB2ArrowD.Stroke = new SolidColorBrush(arrowB1ColorD);
                OnPropertyChanged("ArrowB1ColorD");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the reciprocal vector arrows of the E domain in the diffraction space.
        /// </summary>
        public Color ArrowB1ColorE
        {
            get { return arrowB1ColorE; }
            set
            {
                arrowB1ColorE = value;
                reciprocalB1ArrowE.Stroke = new SolidColorBrush(arrowB1ColorE);
                reciprocalB2ArrowE.Stroke = new SolidColorBrush(arrowB1ColorE);
                OnPropertyChanged("ArrowB1ColorE");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the reciprocal vector arrows of the F domain in the diffraction space.
        /// </summary>
        public Color ArrowB1ColorF
        {
            get { return arrowB1ColorF; }
            set
            {
                arrowB1ColorF = value;
                reciprocalB1ArrowF.Stroke = new SolidColorBrush(arrowB1ColorF);
                reciprocalB2ArrowF.Stroke = new SolidColorBrush(arrowB1ColorF);
                OnPropertyChanged("ArrowB1ColorF");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the background rectangle of the real space.
        /// </summary>
        public Color RealCanvasColor
        {
            get { return realCanvasColor; }
            set
            {
                realCanvasColor = value;
                realCanvas.Background = new SolidColorBrush(RealCanvasColor);
                OnPropertyChanged("RealCanvasColor");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the background rectangle of the diffraction space.
        /// </summary>
        public Color ReciprocalCanvasColor
        {
            get { return reciprocalCanvasColor; }
            set
            {
                reciprocalCanvasColor = value;
                reciprocalCanvas.Background = new SolidColorBrush(ReciprocalCanvasColor);
                OnPropertyChanged("ReciprocalCanvasColor");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the grid lines corresponding to the substrate unit cells in the real space.
        /// </summary>
        public Color GridSubstrateColor
        {
            get { return gridSubstrateColor; }
            set
            {
                gridSubstrateColor = value;
                // The colour is handed to the canvas, which recolours its own substrate grid
                // lines. No brush is set here.
                realCanvas.UpdateSubstrateGridColor(GridSubstrateColor);

                OnPropertyChanged("GridSubstrateColor");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the grid lines corresponding to the superlattice unit cells in the real space.
        /// </summary>
        public Color GridSuperlatticeColor
        {
            get { return gridSuperlatticeColor; }
            set
            {
                gridSuperlatticeColor = value;
                // The colour is handed to the canvas, which recolours its own superlattice grid
                // lines.
                realCanvas.UpdateSuperlatticeGridColor(GridSuperlatticeColor);
                OnPropertyChanged("GridSuperlatticeColor");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the scale bar corresponding to the lattice width in real space.
        /// </summary>
        public Color ScaleBarLatticeColor
        {
            get { return scaleBarLatticeColor; }
            set
            {
                scaleBarLatticeColor = value;
                // The bar and its label always share the same colour.
                latticeScaleBar.Stroke = new SolidColorBrush(ScaleBarLatticeColor);
                latticeScaleBarLabel.Foreground = new SolidColorBrush(ScaleBarLatticeColor);
                OnPropertyChanged("ScaleBarLatticeColor");
            }
        }

        /// <summary>
        /// Obtains and sets the color of the scale bar corresponding to the width of the first diffraction spot.
        /// </summary>
        public Color ScaleBarDiffractionColor
        {
            get { return scaleBarDiffractionColor; }
            set
            {
                scaleBarDiffractionColor = value;
                // The bar and its label always share the same colour.
                diffractionScaleBar.Stroke = new SolidColorBrush(ScaleBarDiffractionColor);
                diffractionScaleBarLabel.Foreground = new SolidColorBrush(ScaleBarDiffractionColor);
                OnPropertyChanged("ScaleBarDiffractionColor");
            }
        }

        /// <summary>
        /// Obtains and sets the real space vector of the substrate a1-vector in units of 0.1nm.
        /// </summary>
        public Vector A1s
        {
            get { return a1s; }
            set
            {
                a1s = value;

                // Any change to a substrate vector must recompute the reciprocal pair first,
                // because every drawing call below reads B1s and B2s through their getters. The
                // 10^7 factor rescales the result of GetReciprocalB1/B2 into the unit the B1s and
                // B2s properties document.
                b1s = Calculations.GetReciprocalB1(A1s, A2s) * Math.Pow(10, 7);
                b2s = Calculations.GetReciprocalB2(A1s, A2s) * Math.Pow(10, 7);

                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);

                // Drawing runs only after all vector fields are consistent, because the unit
                // cells, arrows and positions read both vectors of each pair.
                RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                ReciprocalSubstrateUnitCell.Update(
                    reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                // Only the arrow for A1s is redrawn on the real side, since A2s is unchanged. Both
                // reciprocal arrows are redrawn because each reciprocal vector depends on both
                // real vectors.
                RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel, ArrowRealSubstrateFontSize);
                // The substrate reciprocal arrows are always drawn with Domain.A. Only the
                // superlattice is drawn in the six rotational domains.
                ReciprocalArrow.UpdateHex(
                    reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A,
                    a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.UpdateHex(
                    reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A,
                    a2ArrowRecLabel, ArrowRecSubstrateFontSize);

                // Notifications go out for every value that changed, including the derived pair.
                // Their values are written to the fields directly, so those setters never raise
                // their own notifications.
                OnPropertyChanged("A1s");
                OnPropertyChanged("B1s");
                OnPropertyChanged("B2s");

                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");

                // This runs after the notifications. It repositions the substrate points on both
                // canvases from the pair that was just made consistent.
                Calculations.UpdateSubstratePositions(
                    realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);

                // The substrate grid depends only on the real vectors and RealSubstrateOrder. It
                // is rebuilt even when the change came through a reciprocal vector.
                Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s, A2s);

                // The length properties are derived for display and are divided by fixed powers of
                // ten. Real lengths are divided by 1e3 and reciprocal lengths by 1e4. Only the
                // lengths that can have changed are updated: A2sLength is not touched here because
                // A2s stays the same.
                A1sLength = A1s.Length / 1e3;
                B1sLength = B1s.Length / 1e4;
                B2sLength = B2s.Length / 1e4;
            }
        }

        /// <summary>
        /// Obtains and sets the real space vector of the substrate a2-vector in units of 0.1nm.
        /// </summary>
        public Vector A2s
        {
            get { return a2s; }
            set
            {
                a2s = value;

                // A2s is already stored, so the A1s and A2s getters used here return the new pair.
                // Assigning to the fields b1s and b2s directly, instead of through the B1s and B2s
                // setters, keeps the setters from calling each other back and forth.
                b1s = Calculations.GetReciprocalB1(A1s, A2s) * Math.Pow(10, 7);
                b2s = Calculations.GetReciprocalB2(A1s, A2s) * Math.Pow(10, 7);

                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);

                RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                ReciprocalSubstrateUnitCell.Update(
                    reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                // This mirrors the A1s setter. Only the A2s arrow changes in real space, while
                // both reciprocal arrows are redrawn.
                RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel, ArrowRealSubstrateFontSize);
                ReciprocalArrow.UpdateHex(
                    reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A,
                    a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.UpdateHex(
                    reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A,
                    a2ArrowRecLabel, ArrowRecSubstrateFontSize);

                OnPropertyChanged("A2s");
                OnPropertyChanged("B1s");
                OnPropertyChanged("B2s");

                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");

                Calculations.UpdateSubstratePositions(
                    realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);

                Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s, A2s);

                A2sLength = A2s.Length / 1e3;
                B1sLength = B1s.Length / 1e4;
                B2sLength = B2s.Length / 1e4;
            }
        }

        /// <summary>
        /// Obtains and sets the reciprocal space vector of the substrate b1-vector in units of 10 mm^-1.
        /// </summary>
        public Vector B1s
        {
            get { return b1s; }
            set
            {
                b1s = value;

                // This is the inverse of the A1s/A2s setters. Both real vectors are rebuilt from
                // the current reciprocal pair, so A1s and A2s never drift from B1s and B2s. The
                // same 10^7 factor is applied on the way back.
                a1s = Calculations.GetRealA1(B1s, B2s) * Math.Pow(10, 7);
                a2s = Calculations.GetRealA2(B1s, B2s) * Math.Pow(10, 7);

                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);

                RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                ReciprocalSubstrateUnitCell.Update(
                    reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                // Both real arrows are redrawn because both real vectors were recomputed from the
                // reciprocal pair.
                RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel, ArrowRealSubstrateFontSize);
                RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel, ArrowRealSubstrateFontSize);
                ReciprocalArrow.UpdateHex(
                    reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A,
                    a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.UpdateHex(
                    reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A,
                    a2ArrowRecLabel, ArrowRecSubstrateFontSize);

                OnPropertyChanged("B1s");
                OnPropertyChanged("A1s");
                OnPropertyChanged("A2s");

                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");

                Calculations.UpdateSubstratePositions(
                    realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);

                Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s, A2s);

                // B2sLength is left alone because b2s was only read, not changed, in this setter.
                A1sLength = A1s.Length / 1e3;
                A2sLength = A2s.Length / 1e3;
                B1sLength = B1s.Length / 1e4;
            }
        }

        /// <summary>
        /// Obtains and sets the reciprocal space vector of the substrate b2-vector in units of 10 mm^-1. 
        /// </summary>
        public Vector B2s
        {
            get { return b2s; }
            set
            {
                b2s = value;

                // Both real vectors are rebuilt here, even though only b2 changed, because each
                // real vector depends on both reciprocal vectors.
                a1s = Calculations.GetRealA1(B1s, B2s) * Math.Pow(10, 7);
                a2s = Calculations.GetRealA2(B1s, B2s) * Math.Pow(10, 7);

                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);

                RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel, ArrowRealSubstrateFontSize);
                RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel, ArrowRealSubstrateFontSize);
                ReciprocalArrow.UpdateHex(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A,
                    a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.UpdateHex(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A,
                    a2ArrowRecLabel, ArrowRecSubstrateFontSize);

                OnPropertyChanged("B2s");
                OnPropertyChanged("A1s");
                OnPropertyChanged("A2s");

                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");

                Calculations.UpdateSubstratePositions(
                    realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);

                Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s, A2s);

                // B1sLength is left alone here, mirroring the B1s setter.
                A1sLength = A1s.Length / 1e3;
                A2sLength = A2s.Length / 1e3;
                B2sLength = B2s.Length / 1e4;
            }
        }

        /// <summary>
        /// Obtains and sets the real space vector of the superlattice a1-vector in units of 0.1nm.
        /// </summary>
        public Vector A1
        {
            get { return a1; }
            set
            {
                a1 = value;

                // The fields b1 and b2 are written directly rather than through B1 and B2. The
                // superlattice setters therefore never re-enter each other, and this block is the
                // only place the derived pair changes when A1 changes.
                b1 = Calculations.GetReciprocalB1(A1, A2) * Math.Pow(10, 7);
                b2 = Calculations.GetReciprocalB2(A1, A2) * Math.Pow(10, 7);

                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);

                RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
                // All six domain unit cells get the same B1 and B2. Each object is passed along
                // with its own UpdateHex, which handles the rotation for its domain.
                ReciprocalSuperlatticeAUnitCell.UpdateHex(
                    reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeBUnitCell.UpdateHex(
                    reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeCUnitCell.UpdateHex(
                    reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeDUnitCell.UpdateHex(
                    reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeEUnitCell.UpdateHex(
                    reciprocalSuperlatticeEUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeFUnitCell.UpdateHex(
                    reciprocalSuperlatticeFUnitCell, reciprocalCanvas, B1, B2);
                RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel, ArrowRealSuperlatticeFontSize);
                // Only domain A arrows carry labels and font sizes. The arrows for domains B to F
                // are drawn without labels.
                ReciprocalArrow.UpdateHex(reciprocalB1ArrowA, B1, reciprocalCanvas,
                    Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.UpdateHex(reciprocalB2ArrowA, B2, reciprocalCanvas,
                    Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.UpdateHex(reciprocalB1ArrowB, B1, reciprocalCanvas,
                    Domain.B);
                ReciprocalArrow.UpdateHex(reciprocalB2ArrowB, B2, reciprocalCanvas,
                    Domain.B);
                ReciprocalArrow.UpdateHex(reciprocalB1ArrowC, B1, reciprocalCanvas,
                    Domain.C);
                ReciprocalArrow.UpdateHex(reciprocalB2ArrowC, B2, reciprocalCanvas,
                    Domain.C);
                ReciprocalArrow.UpdateHex(reciprocalB1ArrowD, B1, reciprocalCanvas,
                    Domain.D);
                ReciprocalArrow.UpdateHex(reciprocalB2ArrowD, B2, reciprocalCanvas,
                    Domain.D);
                ReciprocalArrow.UpdateHex(reciprocalB1ArrowE, B1, reciprocalCanvas,
                    Domain.E);
                ReciprocalArrow.UpdateHex(reciprocalB2ArrowE, B2, reciprocalCanvas,
                    Domain.E);
                ReciprocalArrow.UpdateHex(reciprocalB1ArrowF, B1, reciprocalCanvas,
                    Domain.F);
                ReciprocalArrow.UpdateHex(reciprocalB2ArrowF, B2, reciprocalCanvas,
                    Domain.F);

                OnPropertyChanged("A1");
                OnPropertyChanged("B1");
                OnPropertyChanged("B2");

                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");

                // The hexagonal variant is used so that the superlattice spots of all six domains
                // are positioned together.
                Calculations.UpdateSuperlatticePositionsHex(
                    realCanvas, reciprocalCanvas, A1, A2, B1, B2);

                // The superlattice grid is rebuilt from the real superlattice vectors and
                // RealSuperlatticeOrder.
                Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1, A2);

                // As with the substrate, only the lengths that can change are updated. A2Length is
                // not touched because A2 stays the same.
                A1Length = A1.Length / 1e3;
                B1Length = B1.Length / 1e4;
                B2Length = B2.Length / 1e4;
            }
        }

        /// <summary>
        /// Obtains and sets the real space vector of the superlattice a2-vector in units of 0.1nm.
        /// </summary>
        public Vector A2
        {
            get { return a2; }
            set
            {
                a2 = value;

                b1 = Calculations.GetReciprocalB1(A1, A2) * Math.Pow(10, 7);
                b2 = Calculations.GetReciprocalB2(A1, A2) * Math.Pow(10, 7);

                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);

                RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
                ReciprocalSuperlatticeAUnitCell.UpdateHex(
                    reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeBUnitCell.UpdateHex(
                    reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeCUnitCell.UpdateHex(
                    reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeDUnitCell.UpdateHex(
                    reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeEUnitCell.UpdateHex(
                    reciprocalSuperlatticeEUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeFUnitCell.UpdateHex(
                    reciprocalSuperlatticeFUnitCell, reciprocalCanvas, B1, B2);
                RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel, ArrowRealSuperlatticeFontSize);
                ReciprocalArrow.UpdateHex(reciprocalB1ArrowA, B1, reciprocalCanvas,
                    Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.UpdateHex(reciprocalB2ArrowA, B2, reciprocalCanvas,
                    Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.UpdateHex(reciprocalB1ArrowB, B1, reciprocalCanvas,
                    Domain.B);
                ReciprocalArrow.UpdateHex(reciprocalB2ArrowB, B2, reciprocalCanvas,
                    Domain.B);
                ReciprocalArrow.UpdateHex(reciprocalB1ArrowC, B1, reciprocalCanvas,
                    Domain.C);
                ReciprocalArrow.UpdateHex(reciprocalB2ArrowC, B2, reciprocalCanvas,
                    Domain.C);
                ReciprocalArrow.UpdateHex(reciprocalB1ArrowD, B1, reciprocalCanvas,
                    Domain.D);
                ReciprocalArrow.UpdateHex(reciprocalB2ArrowD, B2, reciprocalCanvas,
                    Domain.D);
                ReciprocalArrow.UpdateHex(reciprocalB1ArrowE, B1, reciprocalCanvas,
                    Domain.E);
                ReciprocalArrow.UpdateHex(reciprocalB2ArrowE, B2, reciprocalCanvas,
                    Domain.E);
                ReciprocalArrow.UpdateHex(reciprocalB1ArrowF, B1, reciprocalCanvas,
                    Domain.F);
                ReciprocalArrow.UpdateHex(reciprocalB2ArrowF, B2, reciprocalCanvas,
                    Domain.F);

                OnPropertyChanged("A2");
                OnPropertyChanged("B1");
                OnPropertyChanged("B2");

                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");

                Calculations.UpdateSuperlatticePositionsHex(realCanvas, reciprocalCanvas, A1, A2, B1, B2);

                Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1, A2);

                // A1Length stays as it is, mirroring the A1 setter.
                A2Length = A2.Length / 1e3;
                B1Length = B1.Length / 1e4;
                B2Length = B2.Length / 1e4;
            }
        }
    }
}
