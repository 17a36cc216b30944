/*
 * Changes a text-based shape's fill color as an undoable step; SetContext must run first, then
 * Execute or Unexecute applies the new or prior color and redraws.
 */
using System.Drawing;

namespace ImageEditor.Commands
{
	class SetFillColor : Command
	{
		private Shapes.TextBased _shape;
		private Color _newColor;
		private Color _oldColor;

		public SetFillColor(View view) : base(view, UndoOptions.AddToStack)
		{
		}

		public override void SetContext(Commands.ICommandContext context)
		{
			var c = context as SetColorContext;
			_shape = c.Shape as Shapes.TextBased;
			_newColor = c.NewColor;
			// Captured before Execute runs, so undo restores the earlier color.
			_oldColor = _shape.FillColor;
		}

		protected override void Execute()
		{
			_shape.FillColor = _newColor;
			_view.Invalidate(_shape);
		}

		protected override void Unexecute()
		{
			_shape.FillColor = _oldColor;
			_view.Invalidate(_shape);
		}
	}
}
