/*
 * Defines nine named custom cursor kinds as a plain enumeration.
 */
using System.Drawing;

namespace ImageEditor
{
	enum CustomCursorType { Rotation, TextArrow, Arrow, Ellipse, Rectangle, Text, Crop, Cut, Copy }
}
