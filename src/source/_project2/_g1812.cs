global using RectangularArrays = RectangularArrayHelper;
