// The view models name the rectangle and diffraction-image helpers by their last namespace part.
global using Rectangles = ProLEED.Model.Rectangles;
global using DiffractionImage = ProLEED.Model.DiffractionImage;
